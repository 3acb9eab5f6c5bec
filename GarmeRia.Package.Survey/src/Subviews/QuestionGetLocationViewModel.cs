/*
 * A question view model that asks the location service for a fix when its view appears, turns the
 * outcome into a single answer string and hands it to AnswerReceiver off the UI thread. Both
 * limits are read from moreData once, at construction. The _answered flag is set only when a
 * receiver exists, and it stops later appearances from asking again. If no receiver is set, the
 * failure is only logged, and the next appearance fetches the location again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Models;
using GarmeRia.Device.Services;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Package.Translator;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace GarmeRia.Package.Survey.Subviews
{
    /// <summary>
    /// Answers a location question with the device's position, "latitude|longitude|accuracy", as
    /// soon as the question is shown. MaxAgeInSeconds bounds how long the fix may take and how old
    /// it may be; a fix less accurate than MaxDistanceInMeters is not accepted. A failure is
    /// answered with the error's name, so the survey's rules decide what follows.
    /// </summary>
    public class QuestionGetLocationViewModel : ViewModelBase, IQuestionGetLocationViewModel, ISendQuestionAnswer
    {
        public const string MAX_AGE_IN_SECONDS = "MaxAgeInSeconds";
        public const string MAX_DISTANCE_IN_METERS = "MaxDistanceInMeters";

        readonly ILocationService _locationService;
        readonly double? _maxAgeInSeconds;
        readonly double? _maxDistanceInMeters;
        /// <summary>
        /// Set by SendAnswer just before the answer is dispatched; GetLocation returns at once
        /// while it is true.
        /// </summary>
        bool _answered;

        string _displayText;
        public string DisplayText
        {
            get { return _displayText; }
            set
            {
                SetProperty (ref _displayText, value);
            }
        }

        string _locationText;
        public string LocationText
        {
            get { return _locationText; }
            set
            {
                SetProperty (ref _locationText, value);
            }
        }

        public IReceieveQuestionAnswer AnswerReceiver { get; set; }

        public QuestionGetLocationViewModel(IInversionOfControl ioc, QuavivioSurveyContext surveyContext, OutboundQuaviVioMessage question, IDictionary<string, object> moreData)
        {
            if (ioc == null) throw new ArgumentNullException (nameof (ioc));
            _locationService = ioc.Get<ILocationService> ();
            // GetNumber gives null when the key is absent or its value does not parse, which turns
            // the matching check off.
            _maxAgeInSeconds = GetNumber (moreData, MAX_AGE_IN_SECONDS);
            _maxDistanceInMeters = GetNumber (moreData, MAX_DISTANCE_IN_METERS);
        }

        public override void OnAppearing ()
        {
            base.OnAppearing ();
            ThreadHelper.RunOnUiThread (() => GetLocation ());
        }

        async void GetLocation ()
        {
            if (_answered) return;
            DisplayText = Translate.GetTranslation ("survey.getting_location", "Getting your location...");

            // With no configured age, null is passed and the service's own timeout applies.
            TimeSpan? timeout = _maxAgeInSeconds.HasValue ? TimeSpan.FromSeconds (_maxAgeInSeconds.Value) : (TimeSpan?)null;
            var response = await _locationService.GetLocationAsync (LocationAccuracy.Default, timeout);
            var location = response?.Location;
            string answer;
            // A missing location or any error other than Success ends the checks here, and the
            // error's name becomes the answer.
            if (location == null || response.Error != LocationError.Success)
            {
                // A null response has no error to report, so LoadingException's name is used.
                answer = (response?.Error ?? LocationError.LoadingException).ToString ();
            }
            else if (_maxAgeInSeconds.HasValue && location.Time.HasValue && location.Time.Value.ToUniversalTime () < DateTime.UtcNow.AddSeconds (-_maxAgeInSeconds.Value))
            {
                answer = "LocationTooOld";
            }
            else if (_maxDistanceInMeters.HasValue && location.AccuracyMeters.HasValue && location.AccuracyMeters.Value > _maxDistanceInMeters.Value)
            {
                answer = "LocationNotAccurate";
            }
            else
            {
                // The invariant culture keeps '.' as the decimal mark. A null accuracy leaves the
                // third part empty, e.g. "52.1|4.3|".
                answer = string.Format (CultureInfo.InvariantCulture, "{0}|{1}|{2}", location.Latitude, location.Longitude, location.AccuracyMeters);
            }

            // Runs on every path, so a rejected fix is still shown; it is null when there was no
            // location.
            LocationText = location?.ToString ();
            DisplayText = string.Empty;
            SendAnswer (answer);
        }

        void SendAnswer (string answer)
        {
            if (AnswerReceiver != null)
            {
                _answered = true;
                // The second argument is always null here.
                ThreadHelper.RunOffUiThread (() => AnswerReceiver?.ReceiveAnswer?.Invoke (answer, null));
            }
            else
            {
                Log.Critical ("No AnswerReceiver set. Unable to invoke ReceiveAnswer");
            }
        }

        static double? GetNumber (IDictionary<string, object> moreData, string key)
        {
            // The value's text is parsed with the invariant culture, so "30" and 30.0 both give
            // 30, while "abc" or a missing key gives null.
            if (moreData != null && moreData.TryGetValue (key, out var value)
                && double.TryParse (value?.ToString (), NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                return number;
            }
            return null;
        }
    }
}
