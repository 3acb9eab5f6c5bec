/*
 * Builds a two-button choice dialog on top of the message dialog. The constructor creates a grid
 * holding two styled buttons and passes it to the base class as Nav. Bindable properties then
 * relabel, recolour or re-lay out those buttons through static change callbacks. Each callback
 * casts the bindable back to this class and writes straight into the private _left, _right or
 * _buttonGrid, so the constructor must have built them before any property is set. Clicks never
 * reach a bound command directly: each button runs a wrapper command that reads the current
 * LeftButtonCommand or RightButtonCommand, and its parameter, at click time.
 */
using System;
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;
using GarmeRia.UI.Common.Extensions;
using System.Windows.Input;
using GarmeRia.Core;
using GarmeRia.UI.Common.Dialogs;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// Inherits the message body from DialogQuaviVioMessage and adds only the button row; the base
    /// constructor runs first, so Body is set before Nav.
    /// </summary>
    public class DialogQuaviVioChoose : DialogQuaviVioMessage
    {
        /// <summary>
        /// Stored as the enum member's name because ButtonAlignmentProperty is a string property,
        /// and its callback turns the string back into the enum with Enum.Parse.
        /// </summary>
        public static readonly string DefaultButtonAlignment = GarmeRia.UI.Common.Dialogs.ButtonAlignment.SideBySideCenter.ToString();
        /// <summary>
        /// String form of DefaultButtonMarginValue; with two numbers the Thickness converter reads
        /// horizontal then vertical, so this is 0 left and right and 15 top and bottom.
        /// </summary>
        public static readonly string DefaultButtonMargin = "0,15";
        /// <summary>
        /// Applied to both buttons in the constructor because a property's default never triggers
        /// its change callback; keep it equal to DefaultButtonMargin so the property and the
        /// buttons agree.
        /// </summary>
        private static readonly Thickness DefaultButtonMarginValue = new Thickness(0, 15);

        /// <summary>
        /// Change callbacks fire only when the value differs from the current one. Setting the
        /// default SideBySideCenter on a fresh dialog therefore does nothing, and the layout stays
        /// as the constructor built it, with the left button at Start and the right at End, not as
        /// the SideBySideCenter branch below sets it.
        /// </summary>
        public static readonly BindableProperty ButtonAlignmentProperty = 
            BindableProperty.Create("ButtonAlignment", typeof(string), typeof(DialogQuaviVioChoose),
                DefaultButtonAlignment, BindingMode.TwoWay, null, ButtonAlignmentChanged);

        public static readonly BindableProperty ButtonMarginProperty = 
            BindableProperty.Create("ButtonMargin", typeof(string), typeof(DialogQuaviVioChoose),
                DefaultButtonMargin, BindingMode.TwoWay, null, ButtonMarginChanged);

        /// <summary>
        /// Null by default, so the buttons show no text until a value is set.
        /// </summary>
        public static readonly BindableProperty LeftButtonTextProperty = 
            BindableProperty.Create("LeftButtonText", typeof(string), typeof(DialogQuaviVioChoose),
                null, BindingMode.TwoWay, null, LeftButtonTextChanged);

        public static readonly BindableProperty RightButtonTextProperty =
            BindableProperty.Create("RightButtonText", typeof(string), typeof(DialogQuaviVioChoose),
                null, BindingMode.TwoWay, null, RightButtonTextChanged);

        /// <summary>
        /// The colour callbacks fire only when a value differs from default(Color). Until a
        /// different colour is set, the buttons keep whatever the DialogQuaviVioButton style gives
        /// them.
        /// </summary>
        public static readonly BindableProperty LeftButtonTextColorProperty =
            BindableProperty.Create("LeftButtonTextColor", typeof(Color), typeof(DialogQuaviVioChoose),
                default(Color), BindingMode.TwoWay, null, LeftButtonTextColorChange);

        public static readonly BindableProperty RightButtonTextColorProperty =
            BindableProperty.Create("RightButtonTextColor", typeof(Color), typeof(DialogQuaviVioChoose),
                default(Color), BindingMode.TwoWay, null, RightButtonTextColorChange);

        public static readonly BindableProperty LeftButtonColorProperty =
            BindableProperty.Create("LeftButtonColor", typeof(Color), typeof(DialogQuaviVioChoose),
                default(Color), BindingMode.TwoWay, null, LeftButtonColorChanged);

        public static readonly BindableProperty RightButtonColorProperty =
            BindableProperty.Create("RightButtonColor", typeof(Color), typeof(DialogQuaviVioChoose),
                default(Color), BindingMode.TwoWay, null, RightButtonColorChanged);

        /// <summary>
        /// Commands and parameters have no callbacks; they are read only when a button is clicked,
        /// by the wrappers set up in the constructor.
        /// </summary>
        public static readonly BindableProperty LeftButtonCommandProperty =
            BindableProperty.Create("LeftButtonCommand", typeof(ICommand), typeof(DialogQuaviVioChoose),
                null, BindingMode.TwoWay);

        public static readonly BindableProperty RightButtonCommandProperty =
            BindableProperty.Create("RightButtonCommand", typeof(ICommand), typeof(DialogQuaviVioChoose),
                null, BindingMode.TwoWay);

        public static readonly BindableProperty LeftButtonParameterProperty =
            BindableProperty.Create("LeftButtonParameter", typeof(object), typeof(DialogQuaviVioChoose),
                null, BindingMode.TwoWay);

        public static readonly BindableProperty RightButtonParameterProperty =
            BindableProperty.Create("RightButtonParameter", typeof(object), typeof(DialogQuaviVioChoose),
                null, BindingMode.TwoWay);

        /// <summary>
        /// Row holding both buttons; column 0 is always _left and column 1 always _right, which
        /// ButtonAlignmentChanged relies on when it indexes ColumnDefinitions[0] and [1].
        /// </summary>
        private Grid _buttonGrid;
        private Button _left;
        private Button _right;
        
        public DialogQuaviVioChoose() : base()
        {
            // Center plus two Auto columns keeps the grid just as wide as both buttons and the
            // 5-unit gap, centred in its space.
            _buttonGrid = new Grid()
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                ColumnSpacing = 5
            };

            // The style is looked up in the application resources by key; Margin is a local value,
            // so it takes precedence over any margin the style sets.
            _left = new Button()
            {
                Style = Application.Current.GetResourceStyle("DialogQuaviVioButton"),
                HorizontalOptions = LayoutOptions.Start,
                Margin = DefaultButtonMarginValue
            };

            _right = new Button()
            {
                Style = Application.Current.GetResourceStyle("DialogQuaviVioButton"),
                HorizontalOptions = LayoutOptions.End,
                Margin = DefaultButtonMarginValue
            };

            // Both columns must exist before a child is added at column 1, and
            // ButtonAlignmentChanged expects exactly these two definitions.
            _buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() {Width = GridLength.Auto});
            _buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() {Width = GridLength.Auto});
            // The lambda reads LeftButtonCommand and LeftButtonParameter at click time, so a
            // command bound later still works and a null command makes the click do nothing. This
            // Command has no CanExecute, so the button stays enabled whatever the bound command
            // reports.
            _left.Command = new Command(() => LeftButtonCommand?.Execute(LeftButtonParameter));
            _buttonGrid.Children.Add(_left, 0, 0);
            _right.Command = new Command(() => RightButtonCommand?.Execute(RightButtonParameter));
            _buttonGrid.Children.Add(_right, 1, 0);
            
            // The grid goes to the base class's Nav, while this class keeps its own reference in
            // _buttonGrid for the alignment callback.
            Nav = _buttonGrid;
        }

        public string ButtonAlignment
        {
            get => (string) base.GetValue(ButtonAlignmentProperty);
            set => base.SetValue(ButtonAlignmentProperty, value);
        }

        /// <summary>
        /// Each case sets the same five values: both column widths, both buttons' HorizontalOptions
        /// and the grid's HorizontalOptions. Switching from one alignment to another therefore
        /// fully replaces the previous layout. Star columns share leftover width equally, while
        /// Auto columns fit their button.
        /// </summary>
        private static void ButtonAlignmentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;

            // Enum.Parse is case-sensitive and throws on null or an unknown name before the switch
            // is reached. The default branch is reached only by a numeric string such as "42",
            // which parses to an undefined value.
            switch ((GarmeRia.UI.Common.Dialogs.ButtonAlignment) Enum.Parse(typeof(GarmeRia.UI.Common.Dialogs.ButtonAlignment), (string) newValue))
            {
                // Two equal star columns across the full width, each button centred in its half.
                case GarmeRia.UI.Common.Dialogs.ButtonAlignment.Center:
                    dg._buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    dg._buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    dg._left.HorizontalOptions = LayoutOptions.Center;
                    dg._right.HorizontalOptions = LayoutOptions.Center;
                    dg._buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;
                // Auto columns with the left button pushed to End and the right to Start, so the
                // pair sits together in the middle of a centred grid.
                case GarmeRia.UI.Common.Dialogs.ButtonAlignment.SideBySideCenter:
                    dg._buttonGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                    dg._buttonGrid.ColumnDefinitions[1].Width = GridLength.Auto;
                    dg._left.HorizontalOptions = LayoutOptions.End;
                    dg._right.HorizontalOptions = LayoutOptions.Start;
                    dg._buttonGrid.HorizontalOptions = LayoutOptions.Center;
                    break;
                // Both buttons fill equal star columns, so they get the same width across the
                // dialog.
                case GarmeRia.UI.Common.Dialogs.ButtonAlignment.Balanced:
                    dg._buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    dg._buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    dg._left.HorizontalOptions = LayoutOptions.Fill;
                    dg._right.HorizontalOptions = LayoutOptions.Fill;
                    dg._buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;
                // Column 0 fits the left button and star column 1 takes the rest, with both
                // buttons at Start.
                case GarmeRia.UI.Common.Dialogs.ButtonAlignment.Left:
                    dg._buttonGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                    dg._buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    dg._left.HorizontalOptions = LayoutOptions.Start;
                    dg._right.HorizontalOptions = LayoutOptions.Start;
                    dg._buttonGrid.HorizontalOptions = LayoutOptions.Start;
                    break;
                // Mirror of Left: star column 0 takes the spare width and the right button's Auto
                // column sits at the end.
                case GarmeRia.UI.Common.Dialogs.ButtonAlignment.Right:
                    dg._buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    dg._buttonGrid.ColumnDefinitions[1].Width = GridLength.Auto;
                    dg._left.HorizontalOptions = LayoutOptions.End;
                    dg._right.HorizontalOptions = LayoutOptions.End;
                    dg._buttonGrid.HorizontalOptions = LayoutOptions.End;
                    break;
                // Equal halves across the full width, with the left button at the end of its half
                // and the right at the start of its half, so they meet at the centre line with the
                // 5-unit gap between them.
                case GarmeRia.UI.Common.Dialogs.ButtonAlignment.SideBySideRight:
                    dg._buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    dg._buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    dg._left.HorizontalOptions = LayoutOptions.End;
                    dg._right.HorizontalOptions = LayoutOptions.Start;
                    dg._buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;
                // The left button sits at the start of an Auto column and the right at the end of
                // the star column, so they end up at opposite edges.
                case GarmeRia.UI.Common.Dialogs.ButtonAlignment.SideBySideLeft:
                    dg._buttonGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                    dg._buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    dg._left.HorizontalOptions = LayoutOptions.Start;
                    dg._right.HorizontalOptions = LayoutOptions.End;
                    dg._buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;
                // Logs and leaves the layout unchanged, while the property still holds the
                // rejected value.
                default:
                    Log.Critical($"string value {newValue} is not a valid button alignment.");
                    break;
            }
        }

        public string ButtonMargin
        {
            get => (string) base.GetValue(ButtonMarginProperty);
            set => base.SetValue(ButtonMarginProperty, value);
        }

        /// <summary>
        /// Both buttons always share one margin. For example, "10" gives 10 on every side, "0,15"
        /// gives 0 horizontally and 15 vertically, and "1,2,3,4" gives left 1, top 2, right 3,
        /// bottom 4. A string the converter cannot parse is not caught here.
        /// </summary>
        private static void ButtonMarginChanged(BindableObject bindable, object oldValue, object newValue)
        {
            Thickness th = (Thickness) new ThicknessTypeConverter().ConvertFromInvariantString((string) newValue);
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;
            dg._left.Margin = th;
            dg._right.Margin = th;
        }

        public string LeftButtonText
        {
            get => (string) base.GetValue(LeftButtonTextProperty);
            set => base.SetValue(LeftButtonTextProperty, value);
        }

        /// <summary>
        /// A null value clears the button's text.
        /// </summary>
        private static void LeftButtonTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;
            dg._left.Text = (string) newValue;
        }

        public string RightButtonText
        {
            get => (string) base.GetValue(RightButtonTextProperty);
            set => base.SetValue(RightButtonTextProperty, value);
        }

        private static void RightButtonTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;
            dg._right.Text = (string) newValue;
        }

        public Color LeftButtonTextColor
        {
            get => (Color) base.GetValue(LeftButtonTextColorProperty);
            set => base.SetValue(LeftButtonTextColorProperty, value);
        }

        private static void LeftButtonTextColorChange(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;
            dg._left.TextColor = (Color) newValue;
        }

        public Color RightButtonTextColor
        {
            get => (Color) base.GetValue(RightButtonTextColorProperty);
            set => base.SetValue(RightButtonTextColorProperty, value);
        }

        private static void RightButtonTextColorChange(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;
            dg._right.TextColor = (Color) newValue;
        }

        public Color LeftButtonColor
        {
            get => (Color) base.GetValue(LeftButtonColorProperty);
            set => base.SetValue(LeftButtonColorProperty, value);
        }

        /// <summary>
        /// Replaces the style's background on the left button only; the text colour is a separate
        /// property and stays as it was.
        /// </summary>
        private static void LeftButtonColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;
            dg._left.BackgroundColor = (Color) newValue;
        }

        public Color RightButtonColor
        {
            get => (Color) base.GetValue(RightButtonColorProperty);
            set => base.SetValue(RightButtonColorProperty, value);
        }

        private static void RightButtonColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogQuaviVioChoose dg = (DialogQuaviVioChoose) bindable;
            dg._right.BackgroundColor = (Color) newValue;
        }

        public ICommand LeftButtonCommand
        {
            get => (ICommand) base.GetValue(LeftButtonCommandProperty);
            set => base.SetValue(LeftButtonCommandProperty, value);
        }

        public ICommand RightButtonCommand
        {
            get => (ICommand) base.GetValue(RightButtonCommandProperty);
            set => base.SetValue(RightButtonCommandProperty, value);
        }

        /// <summary>
        /// Passed as-is to LeftButtonCommand's Execute on click; null is allowed and simply passed
        /// on.
        /// </summary>
        public object LeftButtonParameter
        {
            get => base.GetValue(LeftButtonParameterProperty);
            set => base.SetValue(LeftButtonParameterProperty, value);
        }

        public object RightButtonParameter
        {
            get => base.GetValue(RightButtonParameterProperty);
            set => base.SetValue(RightButtonParameterProperty, value);
        }
    }
}
