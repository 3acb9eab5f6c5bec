/*
 * Picks the next question for a respondent when questions are served in random order. The poll's
 * questions are split into answered and unanswered by matching PollQuestionInstanceId against the
 * active responses, plus the current response once it is answered. Three sources are tried in
 * turn: an unanswered question in the current group, a question from a group with no answers yet,
 * and then any unanswered question. Within a group, questions whose responses were deleted come
 * first, then an anchored lead question, then an even-distribution filter before the shuffle.
 * Distribution data that loads with entries is stored on the context and reused on later calls.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
	public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
	{
		protected virtual QuestionModel GetNextRandomQuestion(NextAction action, QuavivioSurveyContext context, QuestionModel currentQuestion, LanguageQuestionModel lq)
		{
			Logger.Log("Entering GetNextRandomQuestion " + context?.UserPollState?.Id);
			QuestionModel nextQuestion = null;
			// Sorting by Order before DistinctBy keeps the lowest-order question for each Name,
			// because DistinctBy keeps the first occurrence.
			var questions = context.Questions.OrderBy(x => x.Order).DistinctBy(q => q.Name).ToList();

			
			var allAnswers = context.UserPollState.ActiveResponses.ToList();

			// The current response may not be in ActiveResponses yet; adding it here, unless one
			// with the same Id is already there, stops its question from being offered again.
			if(context.UserPollState.CurrentUserResponse.State == Answered_State
				&& !allAnswers.Any(a =>a.Id == context.UserPollState.CurrentUserResponse.Id))
			{
				allAnswers.Add(context.UserPollState.CurrentUserResponse);
			}

			// Both sets are deferred queries, re-evaluated each time they are enumerated below.
			var answeredQuestions = questions
					.Where(x => allAnswers
					.Any(a => x.PollQuestionInstanceId == a.PollQuestionInstanceId));
			
			var notAnsweredQuestions = questions
				.Where(x => !allAnswers
				.Any(a => x.PollQuestionInstanceId == a.PollQuestionInstanceId));

			//Work with question groups
			if (currentQuestion.QuestionGroup != null)
			{
				var notAnsweredGroupQuestions = notAnsweredQuestions
						.Where(q => q.QuestionGroup?.Id == currentQuestion.QuestionGroup.Id);

				if (notAnsweredGroupQuestions.Any() && currentQuestion.QuestionGroup.IsRandomQuestions == true)
				{
					Logger.Log("Looking for next random question " + context?.UserPollState?.Id);
					// Deleted responses are taken in ResponseOrder, skipping any whose question
					// and LoopId have an active response again, and mapped to unanswered questions
					// of this group, so earlier removed questions are re-asked in their original
					// order.
					var questionsInDeleted = 
						context.UserPollState.DeletedResponses.OrderBy(r => r.ResponseOrder)
						.Where(r => !context.UserPollState.ActiveResponses.Any(x => x.PollQuestionInstanceId == r.PollQuestionInstanceId && x.LoopId == r.LoopId))
						.Select(r => notAnsweredGroupQuestions.FirstOrDefault(q => q.PollQuestionInstanceId == r.PollQuestionInstanceId))
						.Where(q => q != null);

					// The anchored check looks only at the first unanswered question in sort
					// order; if it is anchored it is returned without shuffling.
					if (questionsInDeleted.Any())
					{
						nextQuestion = questionsInDeleted.FirstOrDefault();
					}
					else if (notAnsweredGroupQuestions.FirstOrDefault()?.IsAnchored == true)
					{
						nextQuestion = notAnsweredGroupQuestions.FirstOrDefault();
					}
					else
					{
						//Enhancement: even distribution of random questions
						if (currentQuestion.QuestionGroup.IsEvenDistribution == true)
						{
							// Data is loaded only when the context has none, and an empty result
							// is not stored, so the next call tries to load again.
							if (context.EvenDistributionData == null || !context.EvenDistributionData.Any())
							{
								var evenDistributionData = LoadDistributionDataFunc?.Invoke(context);
								if (evenDistributionData != null && evenDistributionData.Any())
								{
									context.EvenDistributionData = evenDistributionData;
								}
							}

							if (context.EvenDistributionData != null && context.EvenDistributionData.Any())
							{
								Logger.Log("EvenDistributionData has data");
								// Counts are looked up by question Name; a name with no entry maps
								// to null. Min over int? ignores nulls. For example, counts A=3,
								// B=1, C=1 give a minimum of 1, so only B and C stay. If no name
								// has a count, the minimum is null and every question is kept.
								Dictionary<QuestionModel, int?> distribution = notAnsweredGroupQuestions.ToDictionary(q => q, q =>
									context.EvenDistributionData?.Where(d => d.Key == q.Name).Select(d => d.Value).FirstOrDefault());
								var minDistribution = distribution.Values.Min();
								notAnsweredGroupQuestions = distribution.Where(d => d.Value == minDistribution).Select(d => d.Key);
							}
						}

						// The reduced pool goes through AnchoredShuffle keyed on IsAnchored, and
						// its first element is taken.
						nextQuestion = notAnsweredGroupQuestions.AnchoredShuffle(x => x.IsAnchored).FirstOrDefault();

						Logger.Log("nextQuestion is " + nextQuestion?.Name);
					}


					Logger.Log("Next Question in the group '{2}' is {0}, userpollstate {1}", LogSeverity.Debug, nextQuestion.Name, context.UserPollState.Id, nextQuestion.QuestionGroup.Name); 
					return nextQuestion;
				}

				//Get the groups in which no question was answered yet. If the current group is anchored, only groups with a greater order qualify.
				var allGroups = answeredQuestions.Select(x => x.QuestionGroup).Where(g => g != null).DistinctBy(x => x.Id).ToList();
				var answeredGpIds = allGroups.Select(gp2 => gp2.Id);
				var mustBeGreaterOrder = currentQuestion.QuestionGroup.IsAnchored.GetValueOrDefault();
				// Candidate groups are those with no answered question. If the current group is
				// anchored, only groups with a higher Order qualify, and anchored groups always
				// need a higher Order. For example, with the current group at Order 2 and not
				// anchored, an unanswered group at Order 1 qualifies, but an anchored one at Order
				// 1 does not.
				var notAnsweredGroup = questions
					.Select(x => x.QuestionGroup).Where(g => g != null).DistinctBy(x => x.Id)
					.Where(gp1 => !answeredGpIds.Contains(gp1.Id))
					.Where(gp1 => !mustBeGreaterOrder || (gp1.Order > currentQuestion.QuestionGroup.Order))
					.Where(gp1 => !gp1.IsAnchored.GetValueOrDefault() || (gp1.Order > currentQuestion.QuestionGroup.Order))
					.OrderBy(g => g.Order)
					.ToList();
				if (notAnsweredGroup.Any())
				{
					// Groups are sorted by Order before AnchoredShuffleBetween, and the first
					// result is used.
					var group = notAnsweredGroup.AnchoredShuffleBetween(x => x.IsAnchored == true).FirstOrDefault();

					// This reassignment points the deleted-response lookup and the options below
					// at the chosen group.
					notAnsweredGroupQuestions = notAnsweredQuestions.Where(x => x.QuestionGroup?.Id == group.Id);

					IEnumerable<QuestionModel> questionsInDeleted =
								context.UserPollState.DeletedResponses.OrderBy(r => r.ResponseOrder)
								.Where(r => !context.UserPollState.ActiveResponses.Any(x => x.PollQuestionInstanceId == r.PollQuestionInstanceId && x.LoopId == r.LoopId))
								.Select(r => notAnsweredGroupQuestions.FirstOrDefault(q => q.PollQuestionInstanceId == r.PollQuestionInstanceId))
								.Where(q => q != null);

					List<QuestionModel> questionOptions;
					if (questionsInDeleted.Any())
					{
						questionOptions = questionsInDeleted.ToList();
					}
					else if (group.IsRandomQuestions == true)
					{
						//Enhancement: even distribution of random questions
						if (group.IsEvenDistribution == true)
						{
							if (context.EvenDistributionData == null || !context.EvenDistributionData.Any())
							{
								var evenDistributionData = LoadDistributionDataFunc?.Invoke(context);
								if (evenDistributionData != null && evenDistributionData.Any())
								{
									context.EvenDistributionData = evenDistributionData;
								}
							}

							if (context.EvenDistributionData != null && context.EvenDistributionData.Any())
							{
								Dictionary<QuestionModel, int?> distribution = notAnsweredGroupQuestions.ToDictionary(q => q, q =>
									context.EvenDistributionData?.Where(d => d.Key == q.Name).Select(d => d.Value).FirstOrDefault());
								var minDistribution = distribution.Values.Min();
								notAnsweredGroupQuestions = distribution.Where(d => d.Value == minDistribution).Select(d => d.Key);
							}
						}

						questionOptions = notAnsweredGroupQuestions.AnchoredShuffle(x => x.IsAnchored).ToList();
					}
					else
					{
						// Groups that are not random keep their configured question Order.
						questionOptions = notAnsweredGroupQuestions.OrderBy(x => x.Order).ToList();
					}

					var questionsNames = string.Join("\r\n\t-", questionOptions.Select(x => $" [{x.Name};id={x.Id};isAnchored={x.IsAnchored};qOrder={x.Order}]").ToArray());
					Logger.Log("Random questions options are \r\n\t-{0}, \r\nCurrentPollQuestionInstance={1}, userid={2}", LogSeverity.Debug, questionsNames, currentQuestion.Id, context.User.MobileNumber);

					// Only the first option is used; the full list is built for the log line
					// above.
					nextQuestion = questionOptions.FirstOrDefault();

				}
				else
				{
					// The error is only logged. nextQuestion stays null, so the fallback below
					// still searches all unanswered questions.
					Logger.Log("Questions were not configured correctly for poll {0}. trying to execute next random question but all questions are answered", LogSeverity.Error, currentQuestion.PollId);
				}
			}

			//If we've got this far then there are no more questions in this group. Get the next 
			//unanswered question.
			if (nextQuestion == null)
			{
				// The fallback ignores groups and shuffles every unanswered question. If none are
				// left, the result is null.
				var notAnsweredRandonQuestions = notAnsweredQuestions.AnchoredShuffle(x => x.IsAnchored);
				string questionsNames = string.Join("\r\n\t-", notAnsweredRandonQuestions.Select(x => $" [{x.Name};id={x.Id};isAnchored={x.IsAnchored};qOrder={x.Order}]").ToArray());

				Logger.Log("Random questions are \r\n\t-{0}, CurrentPollQuestionInstance={1}, userid={2}", LogSeverity.Debug, questionsNames, currentQuestion.Id, context.User.MobileNumber);
				nextQuestion = notAnsweredRandonQuestions.FirstOrDefault();
			}

			// This check only logs; the already-answered question is still returned.
			if (answeredQuestions.Any(q => q.Id == nextQuestion?.Id))
			{
				Logger.Log(string.Format("Question {0} already answered!", nextQuestion?.Id), LogSeverity.Error);
			}

			return nextQuestion;
		}
	}
}
