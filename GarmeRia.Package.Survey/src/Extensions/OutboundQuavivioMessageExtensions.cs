using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Quavivio.ObneFen.Common.Client;

namespace GarmeRia.Package.Survey.Extensions
{
    /// <summary>
    /// Extension methods that turn a question message into values for a web-rendered question, and
    /// check its answer ranges.
    /// </summary>
    public static class OutboundQuavivioMessageExtensions
    {
        /// <summary>
        /// Adds the range information to a dictionary that may be used by a javascript function. Returns true if range information was added
        /// </summary>
        /// <returns><c>true</c>, if range info was added, <c>false</c> otherwise.</returns>
        /// <param name="mobileQuestion">Mobile question.</param>
        /// <param name="dict">Dict.</param>
        /// <param name="minKey">Minimum key.</param>
        /// <param name="maxKey">Max key.</param>
        /// <param name="startKey">Start key.</param>
        public static bool AddRangeInfo(this OutboundQuaviVioMessage mobileQuestion, IDictionary<string, object> dict, string minKey, string maxKey, string startKey)
        {
            var answers = mobileQuestion?.Answers;
            // Empty or missing answers add nothing to the dictionary and return false.
            if (answers != null && answers.Count() > 0)
            {
                // Sorting is not needed to find the min and max, since every answer is compared
                // anyway.
                answers = answers.OrderBy(ans => ans.MinValue);
                var min = Int32.MaxValue;
                var max = Int32.MinValue;
                foreach (var ans in answers)
                {
                    // MinValue and MaxValue are cast to int, so any fractional part is dropped
                    // before comparing.
                    var minAns = (int)ans.MinValue;
                    if (minAns < min)
                    {
                        min = minAns;
                    }
                    var maxAns = (int)ans.MaxValue;
                    if (maxAns > max)
                    {
                        max = maxAns;
                    }
                }

                // Add throws if a key is already present, so each key may only be added once per
                // dictionary.
                dict.Add(minKey, min);
                dict.Add(maxKey, max);
                // Start is the midpoint rounded down, e.g. min 1 and max 10 give 5.5, so 5.
                // Dividing by 2.0 keeps the exact half until Floor.
                dict.Add(startKey, (int)Math.Floor((max + min) / 2.0));

                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the conjoint information.
        /// </summary>
        /// <returns><c>true</c>, if conjoint information was added, <c>false</c> otherwise.</returns>
        /// <param name="mobileQuestion">Mobile question.</param>
        /// <param name="dict">Dict.</param>
        /// <param name="setsKey">Sets key.</param>
        /// <param name="colNumKey">Col number key.</param>
        /// <param name="percentKey">Percent key.</param>
        public static bool AddConjointInfo(this OutboundQuaviVioMessage mobileQuestion, IDictionary<string, object> dict, string setsKey, string colNumKey, string percentKey)
        {
            // Answers must not be null here. An empty list returns false and adds nothing.
            if (mobileQuestion.Answers.Any())
            {
                // Only the first answer's sets are used.
                var sets = mobileQuestion.Answers.First().AnswerSets;

                if (sets.Count == 0)
                {
                    return false;
                }

                dict.Add(setsKey, sets);
                // Columns are capped at 4, e.g. 3 sets give colNum 4 (of a 12-unit row) and
                // percent 33. Zero sets add nothing and return false.
                var columns = Math.Min(4, sets.Count);
                var colNum = (int)Math.Floor(12.0 / columns);
                var percent = 100 / columns;

                dict.Add(colNumKey, colNum);
                dict.Add(percentKey, percent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the max diff info.
        /// </summary>
        /// <returns><c>true</c>, if max diff info was added, <c>false</c> otherwise.</returns>
        /// <param name="mobileQuestion">Mobile question.</param>
        /// <param name="dict">Dict.</param>
        /// <param name="styleKey">Style key.</param>
        /// <param name="bestKey">Best key.</param>
        /// <param name="worstKey">Worst key.</param>
        public static bool AddMaxDiffInfo(this OutboundQuaviVioMessage mobileQuestion, IDictionary<string, object> dict, string styleKey, string bestKey, string worstKey)
        {
            // Metadata that is null or empty adds nothing and returns false. Otherwise style, best
            // and worst are always added.
            if (mobileQuestion.QuestionMetadata != null && mobileQuestion.QuestionMetadata.Any())
            {
                if (mobileQuestion.QuestionMetadata.ContainsKey(styleKey))
                {
                    dict.Add(styleKey, mobileQuestion.QuestionMetadata[styleKey]);
                }
                else
                {
                    dict.Add(styleKey, "Style2");
                }

                if (mobileQuestion.QuestionMetadata.ContainsKey("LabelTexts"))
                {
                    var str = mobileQuestion.QuestionMetadata["LabelTexts"];
                    // LabelTexts is read as two '|'-separated parts, each with the label after the
                    // first ':'. For example "a:Most|b:Least" gives "Most" and "Least".
                    var arr = str.Split('|');
                    // Any other part count falls back to the translated default labels.
                    if (arr.Count() == 2)
                    {
                        dict.Add(bestKey, arr[0].Split(':')[1]);
                        dict.Add(worstKey, arr[1].Split(':')[1]);
                    }
                    else
                    {
                        var culture = mobileQuestion.Culture;
                        dict.Add(bestKey, Translator.Translate.GetTranslation("survey.most", "Most"));
                        dict.Add(worstKey, Translator.Translate.GetTranslation("survey.worst", "Worst"));
                    }
                }
                else
                {
                    var culture = mobileQuestion.Culture;
                    dict.Add(bestKey, Translator.Translate.GetTranslation("survey.most", "Most"));
                    dict.Add(worstKey, Translator.Translate.GetTranslation("survey.worst", "Worst"));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds metadata from the question metadata to a dictionary and returns true if found
        /// </summary>
        public static bool AddMetaDataFromMetaData(this OutboundQuaviVioMessage mobileQuestion, IDictionary<string, object> dict, string questionKey, string dictionaryKey = null)
        {
            var metadata = mobileQuestion?.QuestionMetadata;
            if (metadata != null && metadata.ContainsKey(questionKey))
            {
                // With no dictionary key given, the metadata key is reused.
                if (string.IsNullOrEmpty(dictionaryKey))
                {
                    dictionaryKey = questionKey;
                }
                // The indexer overwrites any earlier value instead of throwing on a duplicate key.
                dict[dictionaryKey] = metadata[questionKey];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the metadata from the answer metadata to a dictionary that is passed to a javascript function
        /// </summary>
        /// <returns><c>true</c>, if metadata array was added, <c>false</c> otherwise.</returns>
        /// <param name="mobileQuestion">Mobile question.</param>
        /// <param name="dict">Dict.</param>
        /// <param name="key">Key.</param>
        public static bool AddMetaDataArrayFromQuestionMetaData(this OutboundQuaviVioMessage mobileQuestion, IDictionary<string, object> dict, string key)
        {
            // Only the first answer's metadata is read, despite the method name.
            var metadata = mobileQuestion?.Answers?.FirstOrDefault()?.Metadata;
            if (metadata != null && metadata.ContainsKey(key))
            {
                // Values are '^'-separated, e.g. "a^b" becomes ["a", "b"].
                var arr = metadata[key].Split('^');

                dict[key] = arr;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts answers whose metadata has a "RequestUri" entry. The count is stored as a string,
        /// and "0" is written when there are no answers.
        /// </summary>
        public static void AddAnswerImageCount(this OutboundQuaviVioMessage mobileQuestion, IDictionary<string, object> dict, string key)
        {
            int answerImageCount = 0;
            var answers = mobileQuestion?.Answers;
            if (answers != null && answers.Count() > 0)
            {
                var answerWithImages = answers.Where(ans => ans?.Metadata?.ContainsKey("RequestUri") == true);
                answerImageCount = answerWithImages.Count();

            }
            dict[key] = answerImageCount.ToString();

        }

        /// <summary>
        /// Logs a critical message for each gap or overlap between consecutive ranges sorted by
        /// MinValue. Nothing is thrown or changed.
        /// </summary>
        public static void ValidateRangeInfo(this OutboundQuaviVioMessage mobileQuestion)
        {
            var answers = mobileQuestion?.Answers;
            if (answers != null && answers.Count() > 0)
            {
                answers = answers.OrderBy(ans => ans.MinValue);
                Answer lastAnswer = null;
                foreach (var ans in answers)
                {
                    if (lastAnswer != null)
                    {
                        // Ranges are integer-inclusive, so 1-5 followed by 6-10 is contiguous,
                        // while 1-5 then 7-10 is a gap.
                        if ((int)ans.MinValue > (int)lastAnswer.MaxValue + 1)
                        {
                            Core.Log.Critical($"There is a gap in the integer value in question {mobileQuestion.PollQuestionInstanceId} for categories {lastAnswer.Category} and {ans.Category}.");
                        }
                        else if ((int)ans.MinValue <= (int)lastAnswer.MaxValue)
                        {
                            Core.Log.Critical($"There is an overlap in integer values in question {mobileQuestion.PollQuestionInstanceId} for categories {lastAnswer.Category} and {ans.Category}.");
                        }

                    }
                    // Only neighbours in sorted order are compared, never every pair.
                    lastAnswer = ans;
                }

            }
            else
            {
                Core.Log.Critical($"Can not validate range info for question {mobileQuestion?.PollQuestionInstanceId} because it has no answers");
            }
        }

    }
}
