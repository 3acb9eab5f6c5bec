/*
 * A host view model for a question screen whose real content is a View. Each lifecycle call first
 * runs the base handling and is then forwarded to the view model found in that view's
 * BindingContext. If there is no content, or its BindingContext is not a ViewModelBase, forwarding
 * is skipped.
 */
using System;
using Xamarin.Forms;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    public class TasksSurveyQuestionViewModel : ViewModelBase, ITasksSurveyQuestionViewModel
    {
        private View _questionContent;

        public View QuestionContent
        {
            get => _questionContent;
            set => SetProperty(ref _questionContent, value);
        }

        /// <summary>
        /// This is looked up again on every access, so replacing QuestionContent redirects all
        /// later forwarding at once.
        /// </summary>
        private ViewModelBase QuestionViewModelBase => ((BindableObject)QuestionContent)?.BindingContext as ViewModelBase;

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            QuestionViewModelBase?.OnLoad(page);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            QuestionViewModelBase?.OnAppearing();
        }

        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);
            // Changes to QuestionContent itself belong to this host, so they are not passed to the
            // child.
            if (null != QuestionViewModelBase && !"QuestionContent".Equals(propertyName))
            {
                QuestionViewModelBase.OnPropertyHasChanged(propertyName);
            }
        }

        public override bool OnBackButton()
        {
            // Unlike the other hooks, the child handles back first; if it returns true the press
            // counts as handled and the base is never consulted.
            if (null != QuestionViewModelBase && QuestionViewModelBase.OnBackButton())
            {
                return true;
            }
            return base.OnBackButton();
        }

        public override void OnHide()
        {
            base.OnHide();
            QuestionViewModelBase?.OnHide();
        }

        public override void OnShow()
        {
            base.OnShow();
            QuestionViewModelBase?.OnShow();
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            QuestionViewModelBase?.OnDisappearing();
        }

        public override void OnUnload()
        {
            base.OnUnload();
            QuestionViewModelBase?.OnUnload();
        }
    }
}
