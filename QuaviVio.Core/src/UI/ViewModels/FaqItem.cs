using System.Collections.Generic;
using System.Windows.Input;
using GarmeRia.UI.Common.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// One FAQ row. It is either a question with answers or the contact entry, which has only
    /// ButtonTextHtml and ButtonCommand set.
    /// </summary>
    public class FaqItem : NotifyBase
    {
        // Question
        private string _question;
        public string Question { get => _question; set => SetProperty(ref _question, value); }

        // Answers - needs to be an ICollection because we want to be able to search it and check its count
        private IList<AnswerItem> _answers;
        public IList<AnswerItem> Answers { get => _answers; set => SetProperty(ref _answers, value); }

        // If we should show the answer - used by the view to animate the answer into place
        private bool _showAnswer;
        public bool ShowAnswer { get => _showAnswer; set => SetProperty(ref _showAnswer, value); }

        // The Call to Action button
        private string _buttonTextHtml;
        public string ButtonTextHtml { get => _buttonTextHtml; set => SetProperty(ref _buttonTextHtml, value); }

        private ICommand _buttonCommand;
        public ICommand ButtonCommand { get => _buttonCommand; set => SetProperty(ref _buttonCommand, value); }
    }
}
