using System;
using GarmeRia.UI.Common.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Bindable comment row; every setter raises change notification so the list updates in place.
    /// </summary>
    public class CommentItem : NotifyBase
    {
        private string _user;
        private DateTime _dateAdded;
        private string _comment;

        /// <summary>
        /// The comment author this comments belongs to.
        /// </summary>
        public string User
        {
            get => _user;
            set => SetProperty(ref _user, value, nameof(User));
        }

        /// <summary>
        /// The date of the comment was added.
        /// </summary>
        public DateTime DateAdded
        {
            // Stored exactly as given; no time zone conversion is made here, so display formatting
            // depends on the DateTime's Kind.
            get => _dateAdded;
            set => SetProperty(ref _dateAdded, value, nameof(DateAdded));
        }

        /// <summary>
        /// The comment made by the author.
        /// </summary>
        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value, nameof(Comment));
        }
    }
}
