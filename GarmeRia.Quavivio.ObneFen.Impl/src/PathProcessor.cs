/*
 * Decides survey routing. It filters a language question's answers down to the paths this
 * respondent may see, builds a QuestionRuleContext snapshot of matched answers and demographics,
 * and walks a rule list in Order, returning the first rule that holds. Expression rules read
 * values through that snapshot and compare them as numbers when both sides parse, otherwise as
 * case-insensitive text. EvaluateExpression and GetAnsweredCategories read the poll state directly
 * instead. An exception in one rule is logged and counts as not holding, so the walk moves on.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Rule = GarmeRia.Quavivio.ObneFen.Common.Models.Rule;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    /// <summary>
    /// Picks the answer paths a respondent sees and decides which rule of a path list holds. A rule
    /// holds through its script (run by the JavaScript interpreter) or its expression rule tree; a
    /// rule with neither never holds.
    /// </summary>
    public class PathProcessor : IPathProcessor
    {
        public IProcessorLogger Logger { get; set; }
        public IQuaviVioJavascriptInterpreter ScriptInterpreter { get; set; }

        public PathProcessor(IProcessorLogger logger, IQuaviVioJavascriptInterpreter scriptInterpreter)
        {
            Logger = logger;
            ScriptInterpreter = scriptInterpreter;
        }

        /// <summary>
        /// The answers of the language question, less the evoked ones whose category the evoking
        /// question did not get (or, for an exclude rule, did get).
        /// </summary>
        public List<RuleModel> GetUserQuestionPaths(QuavivioSurveyContext context, LanguageQuestionModel languageQuestion, QuestionModel question)
        {
            // A null language question gives no paths.
            var paths = languageQuestion?.Answers ?? new List<RuleModel>();
            // Paths that are not evoked are always kept.
            return paths.Where(p => !p.IsEvoked || IsEvoked(context, p)).ToList();
        }

        private bool IsEvoked(QuavivioSurveyContext context, RuleModel path)
        {
            // A path without its own EvokeRules list is checked by a single rule built from the
            // path's own evoke fields.
            var evokeRules = path.EvokeRules?.Any() == true
                ? path.EvokeRules
                : new List<EvokeRule> { new EvokeRule { QuestionName = path.QuestionName, IsExclude = path.IsExclude, EvokeMatrixOption = path.EvokeMatrixOption, EvokeMatrixOptionSelections = path.EvokeMatrixOptionSelections } };
            // Every evoke rule must pass. For example, for a path with category "B" and answered
            // categories {A, B} on the rule's question, a normal rule passes and an exclude rule
            // fails.
            return evokeRules.All(r =>
            {
                // A null category is looked up as "".
                var answered = GetAnsweredCategories(context, r.QuestionName, r.EvokeMatrixOption, r.EvokeMatrixOptionSelections).ContainsKey(path.Category ?? "");
                return r.IsExclude ? !answered : answered;
            });
        }

        /// <summary>
        /// The first rule, by Order, that holds for the context; null when none does.
        /// </summary>
        public RuleModel ProcessQuestionPath(QuavivioSurveyContext context, QuestionRuleContext questionRuleContext, List<RuleModel> rules)
        {
            // A null list gives null. OrderBy is stable, so rules with equal Order keep their list
            // order.
            foreach (var rule in (rules ?? new List<RuleModel>()).OrderBy(r => r.Order))
            {
                try
                {
                    // A script takes precedence: if it is present and evaluates false, the
                    // expression rule is not tried.
                    if (!string.IsNullOrEmpty(rule.ScriptRule))
                    {
                        if (ScriptInterpreter.Evaluate(rule.ScriptRule, context.ToQuaviVioJSContext(questionRuleContext?.MatchedValue ?? "")))
                        {
                            return rule;
                        }
                    }
                    else if (rule.ExpressionRule != null && IsTrue(rule.ExpressionRule, questionRuleContext))
                    {
                        return rule;
                    }
                }
                catch (Exception ex)
                {
                    // The rule is then treated as not holding, and the loop continues with the
                    // next one.
                    Logger?.Log("Error while processing path " + rule.Id, ex);
                }
            }
            return null;
        }

        private bool IsTrue(Rule rule, QuestionRuleContext ruleContext)
        {
            // A node with children is a group: "Or" and "OrElse" need any child to hold, and any
            // other operator needs all of them. A node with an empty or null child list is treated
            // as a leaf.
            if (rule.Rules?.Any() == true)
            {
                return rule.Operator == "Or" || rule.Operator == "OrElse"
                    ? rule.Rules.Any(r => IsTrue(r, ruleContext))
                    : rule.Rules.All(r => IsTrue(r, ruleContext));
            }

            var value = GetMemberValue(rule.MemberName, ruleContext);
            var target = rule.TargetValue ?? "";
            var isNumber = double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var number);
            var isTargetNumber = double.TryParse(target, NumberStyles.Any, CultureInfo.InvariantCulture, out var targetNumber);
            // Numbers compare numerically, so "10" is greater than "9", whereas as text "10" would
            // sort before "9".
            var compared = isNumber && isTargetNumber ? number.CompareTo(targetNumber) : string.Compare(value ?? "", target, StringComparison.OrdinalIgnoreCase);
            switch (rule.Operator)
            {
                case "Equal":
                    // A null value fails every comparison except NotEqual and NotContains.
                    return value != null && compared == 0;
                case "NotEqual":
                    return value == null || compared != 0;
                case "GreaterThan":
                    return value != null && compared > 0;
                case "GreaterThanOrEqual":
                    return value != null && compared >= 0;
                case "LessThan":
                    return value != null && compared < 0;
                case "LessThanOrEqual":
                    return value != null && compared <= 0;
                case "Contains":
                    // The value is split on '|' and needs an exact, case-insensitive item match.
                    // For example, "A|B" contains "b", but not "A|B".
                    return value != null && value.Split('|').Any(v => string.Equals(v, target, StringComparison.OrdinalIgnoreCase));
                case "NotContains":
                    return value == null || !value.Split('|').Any(v => string.Equals(v, target, StringComparison.OrdinalIgnoreCase));
                case "IsNull":
                    // An empty value counts as null here.
                    return string.IsNullOrEmpty(value);
                case "IsNotNull":
                    return !string.IsNullOrEmpty(value);
            }
            // An unknown operator makes the rule not hold.
            Logger?.Log("Unknown rule operator " + rule.Operator, LogSeverity.Warning);
            return false;
        }

        /// <summary>
        /// "MatchedValue" is the reply being matched; any other name is a demographic or else a
        /// question, whose matched categories are joined with '|'. Unknown names give null.
        /// </summary>
        private string GetMemberValue(string memberName, QuestionRuleContext ruleContext)
        {
            // This name is matched case-sensitively; demographic and question names ignore case.
            if (memberName == nameof(QuestionRuleContext.MatchedValue))
            {
                return ruleContext?.MatchedValue;
            }
            // A demographic shadows a question of the same name.
            var demographic = ruleContext?.DemographicRuleContexts?.FirstOrDefault(d => string.Equals(d.DemographicName, memberName, StringComparison.OrdinalIgnoreCase));
            if (demographic != null)
            {
                return demographic.DemographicValue;
            }
            // When a question was answered more than once, its last response is used.
            return ruleContext?.UserResponseRuleContexts?.LastOrDefault(r => string.Equals(r.QuestionName, memberName, StringComparison.OrdinalIgnoreCase))?.Answers;
        }

        public QuestionRuleContext GetQuestionRuleContext(QuavivioSurveyContext context, string matchedAnswer = "")
        {
            // Only responses with matches are included. Answers joins their categories, e.g.
            // matches B and C give "B|C", while Category holds only the first match's category.
            return new QuestionRuleContext
            {
                User = context.User,
                MatchedValue = matchedAnswer,
                UserResponseRuleContexts = context.UserPollState.ActiveResponses.Where(r => r.Matches?.Any() == true).Select(r => new UserResponseRuleContext
                {
                    QuestionName = r.QuestionName,
                    QuestionId = r.QuestionId,
                    QuestionType = r.QuestionType,
                    AnswerState = r.State,
                    Answers = string.Join("|", r.Matches.Select(m => m.Category)),
                    AnswerValues = string.Join("|", r.Matches.SelectMany(m => m.MatchedValues ?? new List<MatchedValue>()).Select(v => v.Value)),
                    OriginalCategory = string.Join("|", r.Matches.Select(m => m.OriginalCategory)),
                    AlteredQuestionName = r.Matches.Select(m => m.OriginalQuestionName).FirstOrDefault(n => n != null),
                    Category = r.Matches.FirstOrDefault()?.Category
                }).ToList(),
                DemographicRuleContexts = GetDemographics(context).Select(d => new DemographicRuleContext { DemographicName = d.Key, DemographicValue = d.Value }).ToList()
            };
        }

        /// <summary>
        /// Demographics set during this poll win over the user's stored ones.
        /// </summary>
        private static Dictionary<string, string> GetDemographics(QuavivioSurveyContext context)
        {
            // The stored dictionary is copied, so overlaying poll values does not change it. For
            // example, stored Age=30 with poll Age=31 gives 31.
            var demographics = new Dictionary<string, string>(context.UserPollState.UserExistingDemographics ?? new Dictionary<string, string>());
            foreach (var d in context.UserPollState.UserPollStateDemographics ?? new Dictionary<string, string>())
            {
                demographics[d.Key] = d.Value;
            }
            return demographics;
        }

        /// <summary>
        /// Replaces each demographic or answered question name in the expression by its value and
        /// computes the result; an expression that cannot be computed gives the replaced text.
        /// For example "Age + 1" with Age = 30 gives "31", and "City" gives the city.
        /// </summary>
        public string EvaluateExpression(QuavivioSurveyContext context, string expression)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(expression))
            {
                return expression;
            }
            var demographics = GetDemographics(context);
            // Tokens are identifier-like words, which may contain dots. Numbers are never tokens
            // because a token must start with a letter or underscore.
            var replaced = Regex.Replace(expression, @"[A-Za-z_][\w\.]*", token =>
            {
                // Demographics are checked first; both lookups are case-sensitive.
                if (demographics.TryGetValue(token.Value, out var value))
                {
                    return value;
                }
                var response = context.UserPollState.ActiveResponses.LastOrDefault(r => r.QuestionName == token.Value);
                // An unknown name stays as written. An answer gives its first matched value, or
                // else its answer text.
                return response == null ? token.Value : response.Matches?.FirstOrDefault()?.MatchedValues?.FirstOrDefault()?.Value ?? response.AnswerText;
            });
            try
            {
                // DataTable.Compute evaluates the replaced text. A text value such as a city name
                // is read as an unknown column and throws, so the catch returns that text.
                return Convert.ToString(new DataTable().Compute(replaced, null), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return replaced;
            }
        }

        /// <summary>
        /// Category to matched values ('|'-joined) of the question's answered responses. With a
        /// matrix option, only categories whose values include one of the selections are kept.
        /// </summary>
        public Dictionary<string, string> GetAnsweredCategories(QuavivioSurveyContext context, string questionName, string evokeMatrixOption, List<string> evokeMatrixOptionSelections)
        {
            var categories = new Dictionary<string, string>();
            // Only responses in the "Answered" state whose question name matches exactly are used.
            var matches = context.UserPollState.ActiveResponses
                .Where(r => r.QuestionName == questionName && r.State == "Answered")
                .SelectMany(r => r.Matches ?? new List<GarmeRia.Quavivio.ObneFen.Common.Client.Match>());
            foreach (var match in matches)
            {
                var values = (match.MatchedValues ?? new List<MatchedValue>()).Select(v => v.Value).ToList();
                // Filtering applies only when both a matrix option and a non-empty selection list
                // are given. For example, values [X, Y] with selections [Y] are kept, but with [Z]
                // they are skipped.
                if (!string.IsNullOrEmpty(evokeMatrixOption) && evokeMatrixOptionSelections?.Any() == true && !values.Intersect(evokeMatrixOptionSelections).Any())
                {
                    continue;
                }
                // The key is OriginalCategory, else Category, else "". A later match with the same
                // key overwrites an earlier one.
                categories[match.OriginalCategory ?? match.Category ?? ""] = string.Join("|", values);
            }
            return categories;
        }
    }
}
