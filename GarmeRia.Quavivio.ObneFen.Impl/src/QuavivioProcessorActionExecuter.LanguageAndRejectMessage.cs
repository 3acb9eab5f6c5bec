/*
 * Builds the outbound message that re-asks a question after a rejected reply, and merges user
 * demographics. GetLanguageQuestion picks the language variant of the question, and
 * CreateRejectOutMessage uses that variant for its text, answers and binary metadata. It takes the
 * culture, addresses and ids from the context's user poll state and user. GetAllUserDemographics
 * returns a new dictionary and leaves both of its inputs unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {


        /// <summary>
        /// Falls back in order: the user's current poll language, then the poll's default language,
        /// then the first variant. It returns null if the question or its LanguageQuestions list is
        /// null, or if the list is empty.
        /// </summary>
        protected virtual LanguageQuestionModel GetLanguageQuestion(QuavivioSurveyContext context,
            QuestionModel question)
        {
            return question?.LanguageQuestions?.FirstOrDefault(x => context.UserPollState.Language == x.Language)
                ?? question?.LanguageQuestions?.FirstOrDefault(x => context.Poll.DefaultLanguage == x.Language) ?? question?.LanguageQuestions?.FirstOrDefault();
        }

        protected virtual OutboundQuaviVioMessage CreateRejectOutMessage(QuavivioSurveyContext context,
            string msg, QuestionModel pqi, bool isLastMultimatchedResponse)
        {
            var pqiLang = GetLanguageQuestion(context, pqi);
            
            // The rejection text msg goes to BuildQuestionText together with the chosen variant.
            // Its result supplies the message text, the IsShuffled flag and any shuffled answer
            // order.
            var buildText = BuildQuestionText(pqiLang, pqi, context, msg);
            
            var outMsg = new OutboundQuaviVioMessage()
            {
                Culture = context.UserPollState.Language,
                PollQuestionInstanceId = pqi.PollQuestionInstanceId,
                ResponseType = "QuestionText",
                QuestionType = pqi.QuestionType,
                Answers = CreateAnswers(buildText.ShuffledAnswers?.Any() == true ? buildText.ShuffledAnswers : pqiLang.Answers, pqi),
                QuestionName = pqi.Name,
                BinaryMetadata = pqiLang.BinaryMetadata ?? new Dictionary<string, string>(),
                FormType = pqi.FormType,
                QuestionMetadata = pqi.Metadata ?? new Dictionary<string, string>(),
                Message = new QuavivioOutgoingMessage
                {
                    TransactionGUID = Guid.NewGuid(),
                    Text = buildText.Text,
                    MetaData = new Dictionary<string, string>
                    {
                        {"UserPollStateId", context.UserPollState.Id},
                        {"UserId", context.User.UserGuid},
                        {"IsShuffled" ,buildText.IsShuffled.ToString()}
                    },
                    SourceAddress = context.UserPollState.Source,
                    TargetAddress = context.User.MobileNumber,
                    TransmitDate = DateTime.UtcNow
                },
                ClientIdentifier = Guid.NewGuid(),
                SubmissionDate = DateTime.UtcNow
            };

            // Progress is added only after outMsg exists, because GetProgress receives the built
            // message as an argument.
            outMsg.Message.MetaData["Progress"] = GetProgress(context, outMsg).ToString();

            return outMsg;
        }



        /// <summary>
        /// Combine the demographics of the user as a whole and the ones recorded by this specific instance of recording.
        /// </summary>
        protected virtual Dictionary<string, string> GetAllUserDemographics(Dictionary<string, string> userExistingDemographics, Dictionary<string, string> userPollStateDemographics)
        {
            Dictionary<string, string> demographics = new Dictionary<string, string>();

            // Poll-state values are copied first so that they take precedence on key clashes. A
            // null dictionary on either side is skipped, so two nulls yield an empty dictionary.
            if (userPollStateDemographics != null)
            {
                foreach (var demoGr in userPollStateDemographics)
                {
                    demographics[demoGr.Key] = (demoGr.Value);
                }
            }
            if (userExistingDemographics != null)
            {
                foreach (var demoGr in userExistingDemographics)
                {
                    // Only keys missing from the poll-state values are filled in. For example,
                    // poll state {age: 30} and user {age: 25, city: X} give {age: 30, city: X}.
                    if (!demographics.ContainsKey(demoGr.Key))
                    {
                        demographics[demoGr.Key] = (demoGr.Value);
                    }
                }
            }

            return demographics;

        }
    }
}
