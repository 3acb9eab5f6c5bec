using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Survey.Models;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using static GarmeRia.Package.Survey.Services.SurveyCacher;

namespace GarmeRia.Package.Survey.Extensions
{
    /// <summary>
    /// The media a survey shows (each language question's binary and its support files, such as a
    /// video poster), so it can be downloaded before the survey runs and then read from the device.
    /// </summary>
    public static class SurveyResourceExtensions
    {
        const string SUPPORT_FILES_KEY = "supportFiles";

        /// <summary>
        /// One entry per question, empty when the question shows no media; only http(s) addresses
        /// are listed, so a link already rewritten to a local file is not fetched again.
        /// </summary>
        public static Dictionary<long, IList<OfflineResource>> GetSurveyResources(this QuavivioSurveyContext context)
        {
            var result = new Dictionary<long, IList<OfflineResource>>();
            foreach (var question in context.Questions ?? new List<QuestionModel>())
            {
                var urls = new List<string>();
                foreach (var lqm in question.LanguageQuestions ?? new List<LanguageQuestionModel>())
                {
                    urls.Add(lqm.BinaryAddress);
                    if (lqm.BinaryMetadata != null && lqm.BinaryMetadata.TryGetValue(SUPPORT_FILES_KEY, out var supportFiles)
                        && !string.IsNullOrEmpty(supportFiles))
                    {
                        urls.AddRange(JsonSerializer.Deserialize<List<BinaryMetadataSupportFiles>>(supportFiles).Select(f => f?.RequestUri));
                    }
                }

                result[question.Id] = urls.Where(IsWebAddress).Distinct().Select(url => new OfflineResource(url)).ToList();
            }

            return result;
        }

        /// <summary>
        /// Points every place the language question names url (its binary, texts and binary
        /// metadata) at replacement.
        /// </summary>
        public static void ReplaceUrlLinks(this LanguageQuestionModel lqm, string url, string replacement)
        {
            lqm.BinaryAddress = lqm.BinaryAddress?.Replace(url, replacement);
            lqm.QuestionText = lqm.QuestionText?.Replace(url, replacement);
            lqm.AppQuestionText = lqm.AppQuestionText?.Replace(url, replacement);
            lqm.ComputedQuestionText = lqm.ComputedQuestionText?.Replace(url, replacement);
            if (lqm.BinaryMetadata != null)
            {
                foreach (var key in lqm.BinaryMetadata.Keys.ToList())
                {
                    lqm.BinaryMetadata[key] = lqm.BinaryMetadata[key]?.Replace(url, replacement);
                }
            }
        }

        static bool IsWebAddress(string url)
        {
            return !string.IsNullOrEmpty(url)
                && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }
    }
}
