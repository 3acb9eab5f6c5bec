/*
 * Builds the object graph that describes a poll created by a user. CreateSurvey stamps one UTC
 * time and a fresh id, then wraps the question and its answer options in a single question with
 * one language version. It returns the result as a UserCreatedSurvey. Every other class here
 * supplies fixed values through get-only properties, so the caller sets only ids, dates, text,
 * language and country.
 */
using System;
using System.Collections.Generic;

namespace GarmeRia.Package.CommunityPolls.Models
{
    public static class UserPoll
    {
        /// <summary>
        /// Each answer string becomes one CreateAnswer, kept in the same order. An empty list gives
        /// a question with no answers, and a null list throws when it is enumerated. The question
        /// text is used twice: as Poll.Title and as the language question's text.
        /// </summary>
        public static UserCreatedSurvey CreateSurvey(string userId, string country, string language, string question, IList<string> answers)
        {
            // One timestamp for all three dates keeps CreatedDate, ModifiedDate and
            // Poll.CreatedDate equal. It also fixes Poll.ExpirationDate at ten days later.
            DateTime time = DateTime.UtcNow;
            string id = Guid.NewGuid().ToString();

            List<CreateAnswer> createAnswers = new List<CreateAnswer>();
            foreach (string answer in answers)
            {
                createAnswers.Add(new CreateAnswer()
                {
                    Category = answer
                });
            }

            return new UserCreatedSurvey()
            {
                _id = "communitysurvey-" + id,
                CreatedBy = userId,
                CreatedDate = time,
                ModifiedDate = time,

                Poll = new CreatePoll()
                {
                    CreatedDate = time,
                    Title = question,
                    DefaultLanguage = language,
                    Country = country
                },

                Questions = new List<CreateQuestion>
                {
                    new CreateQuestion()
                    {
                        LanguageQuestions = new List<CreateLanguageQuestion>
                        {
                            new CreateLanguageQuestion()
                            {
                                Language = language,
                                QuestionText = question,
                                Answers = createAnswers
                            }
                        }
                    }
                }

            };
        }
    }

    public class UserCreatedSurvey
    {
        public string _id { get; set; }
        public string CreatedBy { get; set; }

        public DateTime ModifiedDate { get; set; }
        public DateTime CreatedDate { get; set; }

        public CreatePoll Poll { get; set; }

        public List<CreateQuestion> Questions { get; set; }

        /// <summary>
        /// Fixed and equal to SurveyConstants.PENDING; it cannot be set per survey.
        /// </summary>
        public string State => "ReadyForApproval";
    }
    

    public class CreatePoll
    {
        public DateTime CreatedDate { get; set; }

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        public string DefaultLanguage { get; set; }
        public string Country { get; set; }

        public string PublicName => "templ";
        public string PollMethod => "MobileWeb";
        public string State => "Pending";
        /// <summary>
        /// Recomputed on every read from CreatedDate, so changing CreatedDate moves it. A poll
        /// created at 09:00 UTC expires at 09:00 UTC ten days later.
        /// </summary>
        public DateTime ExpirationDate => CreatedDate.AddDays(10);

    }

    public class CreateQuestion
    {
        public List<CreateLanguageQuestion> LanguageQuestions { get; set; }

        /// <summary>
        /// Returns a new CreateQuestionGroup on every read.
        /// </summary>
        public CreateQuestionGroup QuestionGroup => new CreateQuestionGroup();

        public string Name => "Q1";
        public string QuestionType => "MultiChoice";
        public string FormType => "Buttons";

    }

    

    public class CreateLanguageQuestion
    {
        public string Language { get; set; }
        public string QuestionText { get; set; }

        /// <summary>
        /// Each instance starts with exactly one default action. The list has no setter, but its
        /// contents can still be changed.
        /// </summary>
        public List<CreateDefaultAction> DefaultActions { get; } = new List<CreateDefaultAction> { new CreateDefaultAction() };

        public List<CreateAnswer> Answers { get; set; }
    }

    public class CreateAnswer
    {
        public string Category { get; set; }

        public string Discriminator => "ContainsRule";
        public string AnswerType => "RegularType";
        /// <summary>
        /// Always mirrors Category, so an answer's result category is its own text.
        /// </summary>
        public string ResultCategory => Category;

        public CreateNextAction NextAction { get; } = new CreateNextAction();
    }

    public class CreateQuestionGroup
    {
        public string Name => "New";
    }

    public class CreateNextAction
    {
        public string NextActionType => "SendQuaviVioMessage";
        public string Message => "Thank you";
        public bool IsEndPollMessage => true;

        public List<NextAction> NextActions { get; } = new List<NextAction>
            { new NextAction("EndPoll", "Completed")};
    }

    public class CreateDefaultAction
    {
        public int IntervalMin => 0;
        public int MaxCompletes => 0;
        public bool UseMatchedValue => false;
        public bool IsUnlimited => true;
        public int PollQuestionInstanceId => 0;

        /// <summary>
        /// Ends the poll as UnmatchedRejected, unlike the Completed state set by each answer's
        /// CreateNextAction.
        /// </summary>
        public List<NextAction> NextActions { get; } = new List<NextAction>
            { new NextAction("EndPoll", "UnmatchedRejected") };
    }

    public class NextAction
    {
        /// <summary>
        /// Immutable pair of action type and resulting instance state.
        /// </summary>
        public NextAction(string actionType, string userPollInstanceState)
        {
            NextActionType = actionType;
            UserPollInstanceState = userPollInstanceState;
        }

        public string NextActionType { get; }
        public string UserPollInstanceState { get; }
    }
}
