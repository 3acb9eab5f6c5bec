/*
 * Classifies a survey context by its Poll fields, pulls answers and settings out of the question
 * tree, and builds derived objects from user state. GetChangeLanguageAnswers relies on ToAnswer to
 * turn each rule of the chosen language into a numbered Answer. ToQuaviVioJSContext dereferences
 * UserPollState without a null check, so callers must have it set. GetPollTopupText instead
 * returns an empty string when the context, its questions or the state are missing. The methods
 * share no state and read only what they are given.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    /// <summary>
    /// Extension helpers that read an QuavivioSurveyContext; most compare Poll fields
    /// case-insensitively and treat a null Poll or field as no match.
    /// </summary>
    public static class ObneFenExtensions
    {
        public static IEnumerable<Answer> GetChangeLanguageAnswers(this QuavivioSurveyContext context)
        {
            var answers = new List<Answer>();

            // Picks the first question where some answer, in any of its languages, leads to
            // ChangeLanguage; a question whose LanguageQuestions is null counts as no match
            // through the ?? false.
            var question = context.Questions.FirstOrDefault(q =>
                q.LanguageQuestions?.SelectMany(lq => lq.Answers).Any(ans =>
                    ans?.NextAction?.NextActionType == ENextActionType.ChangeLanguage) ?? false);

            if (question != null)
            {
                // Tries the user's current language, then the poll default, then the first
                // language entry. Each answer's Order comes from its position, so three answers
                // get orders 1, 2 and 3.
                answers = (question.LanguageQuestions.FirstOrDefault(l =>
                               l.Language == context.UserPollState?.Language) ??
                           question.LanguageQuestions.FirstOrDefault(l => l.Language == context.Poll.DefaultLanguage) ??
                           question.LanguageQuestions.FirstOrDefault()).Answers
                    .Select((v, i) => v.ToAnswer(i + 1)).ToList();
            }

            // Returns an empty list, not null, when no question offers a language change.
            return answers;
        }

        /// <summary>
        /// True only for PollMethod "app" together with TaskType "survey", in any letter case; a
        /// null Poll becomes "" and fails both checks.
        /// </summary>
        public static bool IsEndUserApp(this QuavivioSurveyContext context) =>
            "app".Equals(context.Poll?.PollMethod ?? "", System.StringComparison.OrdinalIgnoreCase) &&
            "survey".Equals(context.Poll?.TaskType ?? "", System.StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// App polls run by interviewers, meaning TaskType "cati" or "capi" in any letter case.
        /// </summary>
        public static bool IsInterviewerApp(this QuavivioSurveyContext context) =>
            "app".Equals(context.Poll?.PollMethod ?? "", System.StringComparison.OrdinalIgnoreCase) &&
            ("cati".Equals(context.Poll?.TaskType ?? "", System.StringComparison.OrdinalIgnoreCase) ||
             "capi".Equals(context.Poll?.TaskType ?? "", System.StringComparison.OrdinalIgnoreCase));

        public static bool IsApp(this QuavivioSurveyContext context) =>
            "app".Equals(context.Poll?.PollMethod ?? "", System.StringComparison.OrdinalIgnoreCase);

        public static bool IsMW(this QuavivioSurveyContext context) =>
            "mobileweb".Equals(context.Poll?.PollMethod ?? "", System.StringComparison.OrdinalIgnoreCase);

        public static bool IsSMS(this QuavivioSurveyContext context) =>
            "sms".Equals(context.Poll?.PollMethod ?? "", System.StringComparison.OrdinalIgnoreCase);

        public static bool IsWhatsApp(this QuavivioSurveyContext context) =>
            "whatsapp".Equals(context.Poll?.PollMethod ?? "", System.StringComparison.OrdinalIgnoreCase);

        public static bool IsSMSOrWhatsApp(this QuavivioSurveyContext context) =>
            context.IsSMS() || context.IsWhatsApp();

        public static CallBackSettings GetCallBackSettings(this QuavivioSurveyContext context)
        {
            // The first question whose Metadata holds a non-empty CallBackSettings value wins, and
            // any later ones are ignored.
            var question = context.Questions.FirstOrDefault(x =>
                x.Metadata != null && x.Metadata.ContainsKey("CallBackSettings") &&
                !string.IsNullOrEmpty(x.Metadata["CallBackSettings"]));

            // Returns null when no question carries the key; otherwise the stored string is parsed
            // as JSON.
            return question == null
                ? null
                : Newtonsoft.Json.JsonConvert.DeserializeObject<CallBackSettings>(question.Metadata["CallBackSettings"]);
        }

        public static QuaviVioJSContext ToQuaviVioJSContext(this QuavivioSurveyContext context,
            string matchedAnswer = "")
        {
            var upsd = context.UserPollState.UserPollStateDemographics;
            var ud = context.UserPollState.UserExistingDemographics;

            // Poll-state demographics come before existing ones, and DistinctBy keeps the first
            // occurrence of each key. A key present in both therefore takes the poll-state value:
            // MCarrierId 5 in poll state and 7 in existing gives 5. Without DistinctBy,
            // ToDictionary would throw on the duplicate key.
            return new QuaviVioJSContext
            {
                MatchedValue = matchedAnswer,
                UserResponses = context.UserPollState.ActiveResponses.ToList(),
                UserDemographics = upsd.Concat(ud).DistinctBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value)
            };
        }

        public static string GetPollTopupText(this QuavivioSurveyContext context)
        {
            var topupText = string.Empty;

            if (context != null && context.Questions != null)
            {
                // UserPollState may be null here, as later steps also allow.
                if (!string.IsNullOrEmpty(context.UserPollState?.TopupText))
                {
                    // A topup text already stored on the user state takes precedence over anything
                    // in the question tree.
                    topupText = context.UserPollState.TopupText;
                }
                else
                {
                    List<BillUserActionCarrierTopupModel> models = null;
                    var found = false;
                    // Searches questions, then languages, then answers for the first
                    // BillUsersAction, either as the answer's direct NextAction or among its
                    // chained NextActions. The found flag stops all three loops once one is seen.
                    foreach (var qm in context.Questions)
                    {
                        if (found) break;
                        if (qm.LanguageQuestions != null)
                            foreach (var lqm in qm.LanguageQuestions)
                            {
                                if (found) break;
                                if (lqm.Answers != null)
                                    foreach (var a in lqm.Answers)
                                    {
                                        if (found) break;
                                        // When the direct action is not BillUsersAction, its
                                        // chained NextActions list is checked instead.
                                        if (a.NextAction != null)
                                            if (a.NextAction.NextActionType ==
                                                ENextActionType.BillUsersAction)
                                            {
                                                models = a.NextAction.CarrierTopups;
                                                found = true;
                                            }
                                            else if (a.NextAction.NextActions != null)
                                            {
                                                var s = a.NextAction.NextActions.FirstOrDefault(x =>
                                                    x.NextActionType == ENextActionType.BillUsersAction);

                                                if (s != null)
                                                {
                                                    models = s.CarrierTopups;
                                                    found = true;
                                                }
                                            }
                                    }
                            }
                    }

                    if (models != null && models.Any())
                    {
                        // Stays 0 if neither demographics source has MCarrierId.
                        var carrierid = 0;
                        // Poll-state demographics are checked first, and the existing-demographics
                        // branch runs only when poll state lacks the key. If the poll-state value
                        // does not parse, TryParse sets carrierid to 0 and the existing value is
                        // not tried.
                        if (context.UserPollState != null && context.UserPollState.UserPollStateDemographics != null &&
                            context.UserPollState.UserPollStateDemographics.ContainsKey("MCarrierId"))
                            int.TryParse(context.UserPollState.UserPollStateDemographics["MCarrierId"], out carrierid);
                        else if (carrierid == 0 && context.UserPollState != null &&
                                 context.UserPollState.UserExistingDemographics != null &&
                                 context.UserPollState.UserExistingDemographics.ContainsKey("MCarrierId"))
                            int.TryParse(context.UserPollState.UserExistingDemographics["MCarrierId"], out carrierid);

                        // Uses the topup for the user's carrier, else falls back to the first
                        // model's text. For example, carrier 3 with topups for carriers 1 and 2
                        // yields carrier 1's text.
                        var r = models.FirstOrDefault(x =>
                            x.CarrierId == carrierid);
                        if (r != null)
                            topupText = r.TopUpText;
                        else
                            topupText = models.First().TopUpText;
                    }
                }
            }

            return topupText;
        }

        public static double GetDeletedResponsesTime(this ContextUserPollState ups, ContextUserResponse response = null)
        {
            // Defaults to the current response. Sums TotalResponseTime over deleted responses with
            // the same question instance, answer loop and loop, so two matching entries of 4.5 and
            // 2 give 6.5.
            response = response ?? ups.CurrentUserResponse;

            return ups.DeletedResponses
                .Where(r => r.PollQuestionInstanceId == response.PollQuestionInstanceId &&
                            r.AnswerLoopId == response.AnswerLoopId &&
                            r.LoopId == response.LoopId)
                .Sum(r => r.TotalResponseTime);
        }

        public static Answer ToAnswer(this RuleModel questionPath, int order)
        {
            var answer = new Answer();
            // With DisplayResultCategory set, the displayed Category shows ResultCategory;
            // ResultCategory itself is copied unchanged either way.
            answer.Category = questionPath.DisplayResultCategory ? questionPath.ResultCategory : questionPath.Category;
            answer.ResultCategory = questionPath.ResultCategory;
            answer.Order = order;
            answer.AnswerType = questionPath.AnswerType.ToString();

            // Only ChangeLanguage actions carry a culture onto the answer.
            if (questionPath.NextAction != null &&
                questionPath.NextAction.NextActionType == ENextActionType.ChangeLanguage)
            {
                answer.Culture = questionPath.NextAction.Culture;
            }

            // Between rules put numeric bounds and AnyString rules put length bounds into the same
            // MaxValue and MinValue fields; other rule types leave them unset.
            if (questionPath.Discriminator == ERuleType.BetweenRule)
            {
                answer.RuleType = "BetweenRule";
                answer.MaxValue = questionPath.MaximumValue;
                answer.MinValue = questionPath.MinimumValue;
            }
            else if (questionPath.Discriminator == ERuleType.ContainsRule)
            {
                answer.RuleType = "ContainsRule";
                answer.Metadata = questionPath.ImageMetadata;
            }
            else if (questionPath.Discriminator == ERuleType.AnyStringRule)
            {
                answer.RuleType = "AnyStringRule";
                answer.MaxValue = questionPath?.MaxLength ?? 0;
                answer.MinValue = questionPath?.MinLength ?? 0;
            }

            // Metadata ends up as ImageMetadata or, when that is null, a new empty dictionary.
            // When ImageMetadata exists, the same dictionary instance is used, so the column keys
            // below are written into the rule's dictionary too.
            answer.Metadata = questionPath.ImageMetadata ?? new Dictionary<string, string>();

            if (questionPath.RuleColumns != null && questionPath.RuleColumns.Any())
            {
                // Columns are joined with ^ in RuleColumns order, so A, B and C give "A^B^C".
                // ColumnImage keeps one slot per column, left empty where no RequestUri exists, so
                // its positions line up with Columns, for example "^img^".
                answer.Metadata.AddOrUpdate("Columns", string.Join("^", questionPath.RuleColumns.Select(x => x.Column)));
                var isNoneColumns = questionPath.RuleColumns.Where(x => x.IsNone).Select(x => x.Column);

                // The IsNoneColumns key is written only when at least one column is flagged
                // IsNone.
                if (isNoneColumns.Any())
                    answer.Metadata.AddOrUpdate("IsNoneColumns",
                        string.Join("^", isNoneColumns));

                answer.Metadata.AddOrUpdate("ColumnImage",
                    string.Join("^", questionPath.RuleColumns.Select(x =>
                        x.ColumnImageMetadata != null && x.ColumnImageMetadata.ContainsKey("RequestUri")
                            ? x.ColumnImageMetadata["RequestUri"]
                            : "")));
            }

            if (questionPath.Triggers != null)
            {
                // Builds a new list holding the same trigger objects, so adding or removing
                // triggers on the answer leaves the rule's list unchanged.
                answer.Triggers = questionPath.Triggers.Select(x => x).ToList();
            }

            answer.IsEvoked = questionPath.IsEvoked;
            return answer;
        }
    }
}
