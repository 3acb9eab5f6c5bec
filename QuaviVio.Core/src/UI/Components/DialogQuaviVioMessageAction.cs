/*
 * Extends the message dialog with a single button that is set as Nav. ButtonText and ButtonColor
 * are copied onto the button by change callbacks, while the command is looked up only when the
 * button is clicked. The button's own Command stays the one wrapper created in the constructor.
 */
using System.Windows.Input;
using GarmeRia.UI.Common.Extensions;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// Message dialog with one centred action button placed in Nav.
    /// </summary>
    public class DialogQuaviVioMessageAction : DialogQuaviVioMessage
    {
        public static readonly BindableProperty ButtonTextProperty =
            BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(DialogQuaviVioMessageAction),
                null, propertyChanged: (b, o, n) => ((DialogQuaviVioMessageAction)b)._button.Text = (string)n);

        /// <summary>
        /// The callback runs only on a change, so until a colour other than default(Color) is
        /// assigned, the button keeps the background its style gives it.
        /// </summary>
        public static readonly BindableProperty ButtonColorProperty =
            BindableProperty.Create(nameof(ButtonColor), typeof(Color), typeof(DialogQuaviVioMessageAction),
                default(Color), propertyChanged: (b, o, n) => ((DialogQuaviVioMessageAction)b)._button.BackgroundColor = (Color)n);

        /// <summary>
        /// Read at click time, so rebinding takes effect without touching the button.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty =
            BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(DialogQuaviVioMessageAction), null);

        private readonly Button _button;

        public DialogQuaviVioMessageAction() : base()
        {
            // Application.Current is read here, so this dialog can only be created once the
            // application object exists.
            _button = new Button()
            {
                Style = Application.Current.GetResourceStyle("DialogQuaviVioButton"),
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 15)
            };
            // Wrapping keeps the button's Command fixed; the bound ButtonCommand is looked up on
            // each click and run with a null parameter.
            _button.Command = new Command(() => ButtonCommand?.Execute(null));

            Nav = _button;
        }

        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        public Color ButtonColor
        {
            get => (Color)GetValue(ButtonColorProperty);
            set => SetValue(ButtonColorProperty, value);
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }
    }
}
