/*
 * Holds one editable poll answer for binding: its number, an error flag, the text, a translated
 * label and a countdown of characters left out of 50. Changing Id or Answer re-announces the
 * computed properties that depend on them. An attached Watcher is called back when a notification
 * named Answer passes through NotifyWatchers.
 */
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.Package.Translator;
using System.Collections.Generic;

namespace QuaviVio.Core.UI.ViewModels
{
    public class AnswerViewModel : NotifyBase
    {
        private int _id;
        private bool _hasError;
        private string _answer;

        public IAnswerWatcher Watcher { get; set; }

        public int Id
        {
            get => _id;
            set
            {
                if (SetProperty(ref _id, value))
                {
                    NotifyWatchers(nameof(IdString));
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read, with the current Id passed as the value for the Id placeholder of
        /// the translated label.
        /// </summary>
        public string IdString => Translate.GetTranslation("community.create_answer_id", "Answer ##Id#", new Dictionary<string, string>() { { "Id", Id.ToString() } });

        public bool HasError
        {
            get => _hasError;
            set
            {
                SetProperty(ref _hasError, value);
            }
        }

        public string Answer
        {
            get => _answer;
            set
            {
                if (SetProperty(ref _answer, value))
                {
                    NotifyWatchers(nameof(this.AnswerLength));
                    NotifyWatchers(nameof(this.RemainingMessage));
                }
            }
        }

        public int AnswerLength => Answer?.Length ?? 0;

        public string RemainingMessage
        {
            get
            {
                // Not clamped: 12 characters gives 38, and 55 characters gives -5.
                int remaining = 50 - this.AnswerLength;
                return Translate.GetTranslation("community.create_answer_count", "Characters left: #REMAINING_COUNT#", new Dictionary<string, string>() { { "REMAINING_COUNT", remaining.ToString() } });
            }
        }

        protected override void NotifyWatchers(string propertyName)
        {
            base.NotifyWatchers(propertyName);
            // Only the Answer name triggers the callback, so the AnswerLength and RemainingMessage
            // notifications sent by the Answer setter do not reach Watcher.
            if (nameof(Answer).Equals(propertyName))
            {
                Watcher?.Updated(this);
            }
        }
    }
}
