/*
 * Shows a question string in LabelQuestion and passes taps on a StackLayout to the bound list
 * item's selection command. The Question bindable property fires a change callback that caches the
 * text in a field and writes it to the label once the label exists. The constructor applies the
 * cached text after InitializeComponent builds the label.
 */
using System;
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityHomeItemBase : ExpandableItemCell
    {
        /// <summary>
        /// OneWay binding with a null default; every change runs QuestionChanged.
        /// </summary>
        public static readonly BindableProperty QuestionProperty = BindableProperty.Create(nameof(Question), typeof(string), typeof(CommunityHomeItemBase), null, BindingMode.OneWay, null,
                                                                                           QuestionChanged);
        string _question;
        public CommunityHomeItemBase()
        {
            InitializeComponent();
            LabelQuestion.Text = _question;
        }

        public string Question
        {
            get { return (string)GetValue(QuestionProperty); }
            set { SetValue(QuestionProperty, value); }
        }

        static void QuestionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var surveysHomeItem = (CommunityHomeItemBase)bindable;
            surveysHomeItem._question = (string)newValue;
            // LabelQuestion is null until InitializeComponent runs, so at that point the text is
            // only cached and the constructor applies it.
            if (surveysHomeItem.LabelQuestion != null)
            {
                surveysHomeItem.LabelQuestion.Text = surveysHomeItem._question;
            }
        }

        void StackTapped_Tapped(object sender, EventArgs e)
        {
            if (sender is StackLayout stack)
            {
                if (stack.BindingContext is CommunityHomeListItem bindingContext)
                {
                    if (bindingContext != null)
                    {
                        // The command runs only when the sender is a StackLayout bound to a
                        // CommunityHomeListItem and CanExecute accepts the same parameter.
                        if (bindingContext.ItemSelectedCommand.CanExecute(bindingContext?.ItemSelectedCommandParameter))
                        {
                            bindingContext.ItemSelectedCommand.Execute(bindingContext?.ItemSelectedCommandParameter);
                        }
                    }
                }
            }
        }
    }
}
