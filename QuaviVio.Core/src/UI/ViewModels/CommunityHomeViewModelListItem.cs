/*
 * Describes a survey entry and its answer choices as bindable items for a list view.
 * CommunityHomeViewModelListItem holds the entry's id, title, status text and colour, comments and
 * responses text, an expand flag, an answer-selected flag and its answers. AnswerListItem holds
 * one choice's text, numeric id and selection flag. Every setter except SurveyItem's goes through
 * the base SetProperty.
 */
using Xamarin.Forms;
using GarmeRia.UI.Common.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
	using System.Collections.Generic;
	using QuaviVio.Core.UI.Components;

	public class CommunityHomeViewModelListItem : NotifyBase
	{
		private string _id;
		private string _title;
		private string _status;
		private Color _statusColor;
		private string _comments;
		private string _responses;
	    private IList<AnswerListItem> _answers;
	    private bool _expand;
	    private bool _answerSelected;

        public string Id
		{
			get { return _id; }
			set { SetProperty(ref _id, value); }
		}

		public string Title    
		{
			get { return _title; }
			set { SetProperty(ref _title, value); }
		}

		public string Status
		{
			get { return _status; }
			set { SetProperty(ref _status, value); }
		}

		public Color StatusColor
		{
			get { return _statusColor; }
			set { SetProperty(ref _statusColor, value); }
		}

		public string Comments
		{
			get { return _comments; }
			set { SetProperty(ref _comments, value); }
		}

		public string Responses
		{
			get { return _responses; }
			set { SetProperty(ref _responses, value); }
		}

        /// <summary>
        /// Only replacing the whole list passes through SetProperty; adding or removing entries in
        /// the same list does not go through this setter.
        /// </summary>
        public IList<AnswerListItem> Answers
        {
            get { return _answers; }
            set { SetProperty(ref _answers, value); }
        }

        public bool Expand
	    {
	        get { return _expand; }
	        set { SetProperty(ref _expand, value); }
	    }

	    public bool AnswerSelected
	    {
            get { return _answerSelected; }
            set { SetProperty(ref _answerSelected, value); }
	    }

        /// <summary>
        /// SurveyItem is an auto-property, so setting it bypasses SetProperty, unlike every other
        /// property here.
        /// </summary>
        public GarmeRia.Package.CommunityPolls.Models.Survey SurveyItem { get; set; }
	}

    public class AnswerListItem : CommunityHomeListItem
    {
        private string _text;
        /// <summary>
        /// This Id is an int, while the parent item's Id is a string.
        /// </summary>
        private int _id;
        private bool _selected;

        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        public int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }
    }
}
