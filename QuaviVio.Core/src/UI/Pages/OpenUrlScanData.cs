/*
 * Watches a web page opened for an OpenUrl survey question and turns the data it returns into an
 * answer. The constructor maps each answer trigger string to that answer's category. UrlRequested
 * records every URL the page asks for. DataReceived looks for a trigger inside the incoming data
 * and, on the first match, sends a SendAnswer survey action carrying the category and all recorded
 * URLs. The recorded URL list is never cleared, so each answer includes every URL requested since
 * construction.
 */
using System.Collections.Generic;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Core;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.PagesWithSubviews;
using System;
using System.Text;

namespace QuaviVio.Core.UI.Pages
{
    public class OpenUrlScanData : IScanData
    {
        private readonly TaskPageController _controller;
        private readonly QuavivioSurveyContext _surveyContext;
        private readonly OutboundQuaviVioMessage _quaviVioMessage;
        private readonly IMessagingService _messagingService;
        /// <summary>
        /// Maps each trigger substring to its answer category; it is filled once, in the
        /// constructor.
        /// </summary>
        private readonly Dictionary<string, string> _exitKeys = new Dictionary<string, string>();
        private List<string> _urlRequests = new List<string>();

        public OpenUrlScanData(TaskPageController controller, QuavivioSurveyContext surveyContext,
            OutboundQuaviVioMessage quaviVioMessage, IMessagingService messagingService)
        {
            _controller = controller ?? throw new ArgumentNullException(nameof(controller));
            _surveyContext = surveyContext ?? throw new ArgumentNullException(nameof(surveyContext));
            _quaviVioMessage = quaviVioMessage ?? throw new ArgumentNullException(nameof(quaviVioMessage));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

            // With no answers the map stays empty, so every later DataReceived call logs an error
            // and sends nothing.
            if (_quaviVioMessage.Answers == null)
            {
                LogSurveyData.Critical($"No exit case for for the OpenUrl question {quaviVioMessage?.PollQuestionInstanceId} in survey {surveyContext?.Poll?.Id}");
                return;
            }
            foreach (Answer answer in _quaviVioMessage.Answers)
            {
                if(answer.Triggers != null)
                    foreach (string trigger in answer.Triggers)
                    {
                        // Add throws if the same trigger appears twice, even under different
                        // answers, so triggers must be unique across the question.
                        _exitKeys.Add(trigger, answer.Category);
                    }
            }
        }

        /// <summary>
        /// Joins the recorded URLs with a pipe in request order; for example, a then b gives a|b,
        /// and no URLs give an empty string.
        /// </summary>
        public string GetRedirectsString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string req in _urlRequests)
            {
                if(sb.Length > 0)
                {
                    sb.Append("|");
                }
                sb.Append(req);
            }

            return sb.ToString();
        }

        public void DataReceived(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                LogSurveyData.Error("No data passed back into OpenUrlScanData", null, _surveyContext);
                return;
            }

            if (_exitKeys.Count <= 0)
            {
                LogSurveyData.Error("No _exitKeys for the current question", null, _surveyContext);
                return;
            }

            foreach (string key in _exitKeys.Keys)
            {
                // Matching is substring containment, so a trigger found anywhere in the data
                // counts, and the return below means only one answer is sent per call.
                if (data.Contains(key))
                {
                    string category = _exitKeys[key];

                    // Busy is cleared before the answer is sent.
                    _controller.IsBusy = false;
                    string response = GetRedirectsString();

                    IDictionary<string, string> extraData = new Dictionary<string, string>
                    {
                        {"Redirects", response }
                    };

                    //// handle the answer
                    QuaviVioSurveyActionMessage message = new QuaviVioSurveyActionMessage(QuaviVioSurveyAction.SendAnswer, _surveyContext.UserPollState.Id,
                        _surveyContext.Poll.Id, 0, category, extraData, _surveyContext, _quaviVioMessage);
                    _messagingService.Send(message);

                    return;
                }
            }
        }

        /// <summary>
        /// Only logs the URL and always returns false.
        /// </summary>
        public bool OverrideUri(string url)
        {
            Log.Info("OverrideUri " + url);

            // return false, because we're not overriding the URI
            return false;
        }

        public void UrlRequested(string url)
        {
            Log.Info("UrlRequested: " + url);

            _urlRequests.Add(url);
        }
    }
}
