using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// A title view, a stack of items made from StackSource with StackTemplate, and a footer view,
    /// one under the other. The stack shows only while Expanded; the item does not toggle itself,
    /// the TitleCommand (run on a tap on the title) decides. A tap on a stack item runs
    /// StackCommand with StackCommandParameter, or with the item when no parameter is set, and a
    /// tap on the footer runs FooterCommand.
    /// </summary>
    public class ExpandableItem : StackLayout
    {
        private readonly ContentView _title = new ContentView();
        private readonly StackLayout _stack = new StackLayout { IsVisible = false, Spacing = 0 };
        private readonly ContentView _footer = new ContentView();

        private IList _stackSource;
        private DataTemplate _stackTemplate;

        public ExpandableItem()
        {
            Spacing = 0;
            _title.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Run(TitleCommand, TitleCommandParameter)) });
            _footer.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Run(FooterCommand, FooterCommandParameter)) });
            Children.Add(_title);
            Children.Add(_stack);
            Children.Add(_footer);
        }

        public View Title
        {
            get => _title.Content;
            set => _title.Content = value;
        }

        public ICommand TitleCommand { get; set; }
        public object TitleCommandParameter { get; set; }

        /// <summary>
        /// Setting the list or the template rebuilds the stack from the list's current items.
        /// </summary>
        public IList StackSource
        {
            get => _stackSource;
            set
            {
                _stackSource = value;
                BuildStack();
            }
        }

        public DataTemplate StackTemplate
        {
            get => _stackTemplate;
            set
            {
                _stackTemplate = value;
                BuildStack();
            }
        }

        public ICommand StackCommand { get; set; }
        public object StackCommandParameter { get; set; }

        public View Footer
        {
            get => _footer.Content;
            set => _footer.Content = value;
        }

        public ICommand FooterCommand { get; set; }
        public object FooterCommandParameter { get; set; }

        public bool Expanded
        {
            get => _stack.IsVisible;
            set => _stack.IsVisible = value;
        }

        /// <summary>
        /// Each item gets its view from the template (a DataTemplateSelector picks per item) with
        /// the item as its binding context. Nothing is built until both list and template are set.
        /// </summary>
        private void BuildStack()
        {
            _stack.Children.Clear();
            if (_stackSource == null || _stackTemplate == null)
            {
                return;
            }

            foreach (var item in _stackSource)
            {
                var template = _stackTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : _stackTemplate;
                var content = template.CreateContent();
                var view = content is ViewCell cell ? cell.View : (View)content;
                view.BindingContext = item;
                view.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Run(StackCommand, StackCommandParameter ?? item)) });
                _stack.Children.Add(view);
            }
        }

        private static void Run(ICommand command, object parameter)
        {
            if (command?.CanExecute(parameter) ?? false)
            {
                command.Execute(parameter);
            }
        }
    }
}
