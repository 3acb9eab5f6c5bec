/*
 * A bindable row for a task or poll list. Each property with a backing field raises change
 * notifications through SetProperty from NotifyBase. ProjectCategory and CreatedDate are plain
 * auto-properties that notify nothing. Setting State also recomputes ShowState, so the state text
 * and its visibility stay in step.
 */
using System;
using Xamarin.Forms;
using GarmeRia.Package.Survey.Models;
using GarmeRia.UI.Common.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    public class TasksHomeViewModelListItem : NotifyBase
    {
        private string _title = string.Empty;
        private ImageSource _icon;
        private string _surveyValue;
        private string _state = string.Empty;
        /// <summary>
        /// Until a caller sets StateColor, the state text shows in pure red.
        /// </summary>
        private Color _stateColor = Color.FromRgb(255, 0, 0);
        private bool _showState;
        private string _id;
        private long _pollId;
        private PollStatus _pollStatus;
        private PollProgress _pollProgress;

        public string Title 
        { 
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public ImageSource Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }
      
        public string SurveyValue
        {
            get => _surveyValue;
            set => SetProperty(ref _surveyValue, value);
        }

        public string State
        {
            get => _state;
            set
            {
                // ShowState is recomputed only when SetProperty reports a change, so assigning the
                // same text again leaves ShowState untouched.
                if (SetProperty(ref _state, value))
                {
                    // For example, "Done" gives true, while null or "" gives false. This matches
                    // the initial pairing of an empty _state with a false _showState.
                    ShowState = !string.IsNullOrEmpty(value);
                }
            }
        }

        public Color StateColor
        {
            get => _stateColor;
            set => SetProperty(ref _stateColor, value);
        }
        public bool ShowState
        {
            get => _showState;
            set => SetProperty(ref _showState, value);
        }

        public string UserPollStateId
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }
        public long PollId
        {
            get => _pollId;
            set => SetProperty(ref _pollId, value);
        }

        public PollStatus PollStatus
        {
            get => _pollStatus;
            set => SetProperty(ref _pollStatus, value);
        }

        public PollProgress PollProgress
        {
            get => _pollProgress;
            set => SetProperty(ref _pollProgress, value);
        }

        /// <summary>
        /// Changing this or CreatedDate after binding does not refresh bound views, because neither
        /// raises a notification.
        /// </summary>
        public string ProjectCategory { get; set; }

        public DateTime? CreatedDate { get; set; }
    }
}
