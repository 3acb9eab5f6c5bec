using GarmeRia.Quavivio.ObneFen.Common.Models;
using System.Collections.Generic;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    /// <summary>
    /// Selects and evaluates the rules that decide the next question path.
    /// </summary>
    public interface IPathProcessor
    {
        /// <summary>
        /// Return list of rules for the next question path.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="languageQuestion"></param>
        /// <param name="question">The question whose paths is to be processed.</param>
        /// <returns></returns>
        List<RuleModel> GetUserQuestionPaths(QuavivioSurveyContext context, LanguageQuestionModel languageQuestion, QuestionModel question);
        /// <summary>
        /// Picks one rule out of the candidates produced by GetUserQuestionPaths.
        /// </summary>
        RuleModel ProcessQuestionPath(QuavivioSurveyContext context, QuestionRuleContext questionRuleContext, List<RuleModel> rules);
        /// <summary>
        /// matchedAnswer defaults to the empty string when no answer is matched.
        /// </summary>
        QuestionRuleContext GetQuestionRuleContext(QuavivioSurveyContext context, string matchedAnswer = "");
        string EvaluateExpression(QuavivioSurveyContext context, string expression);

        /// <summary>
        /// Returns the answered categories of the named question, keyed by string and filtered by
        /// the evoke-matrix option and its selections.
        /// </summary>
        Dictionary<string, string> GetAnsweredCategories(QuavivioSurveyContext context, string questionName,
            string evokeMatrixOption, List<string> evokeMatrixOptionSelections);
    }
}
