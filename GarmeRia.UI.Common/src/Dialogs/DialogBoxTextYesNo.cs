/*
 * Extends a text dialog with a two-button row whose labels, text colors, background colors and
 * horizontal layout are set through bindable properties. Each property's change callback casts the
 * bindable back to this class and writes the new value straight onto the matching button or grid.
 * Because of that, the grid and both buttons must exist before any of these properties changes.
 * Alignment arrives as an enum name in string form, is parsed in its callback and then applied as
 * one of seven fixed mixes of column widths and layout options.
 */
using System;
using Xamarin.Forms;
using GarmeRia.Core;

namespace GarmeRia.UI.Common.Dialogs
{
    public class DialogBoxTextYesNo: DialogBoxText
    {        
        /// <summary>
        /// The default is kept as an enum and also as its name, because the bindable property below
        /// stores the alignment as a string.
        /// </summary>
        private static readonly ButtonAlignment DefaultButtonAlignmentValue = ButtonAlignment.Centered;
        public static readonly string DefaultButtonAlignment = DefaultButtonAlignmentValue.ToString();

        /// <summary>
        /// The change callbacks write to these directly, so they must be set before any bindable
        /// property here changes.
        /// </summary>
        private Grid _buttonGrid;
        private Button _yesButton;
        private Button _noButton;

        
        /// <summary>
        /// Typed as string rather than the enum, so a binding supplies a name such as "Fill". The
        /// change callback runs only when the value differs from the current one, so the default
        /// "Centered" layout is not applied through this property until some other value has been
        /// set.
        /// </summary>
        public static readonly BindableProperty ButtonAlignmentProperty = BindableProperty.Create(nameof(ButtonAlignment),
            typeof(string), typeof(DialogBoxTextYesNo), DefaultButtonAlignment,
            BindingMode.OneWay, null, ButtonAlignmentChanged);

        private static void ButtonAlignmentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialogTextYesNo = (DialogBoxTextYesNo)bindable;
            // Enum.Parse is case-sensitive and throws for a null or unknown name. The default case
            // in AlignButtons is reached only by a numeric string such as "42", which parses to an
            // undefined value.
            var buttonAlign = (ButtonAlignment)Enum.Parse(typeof(ButtonAlignment), (string)newValue);
            dialogTextYesNo.AlignButtons(buttonAlign);
        }

        /// <summary>
        /// The grid needs at least two column definitions, or indexing [1] throws. Star columns
        /// split the leftover width equally, Auto columns shrink to their content, and the grid's
        /// own option decides whether the row spans the dialog or hugs one side.
        /// </summary>
        private void AlignButtons(ButtonAlignment alignment)
        {
            switch (alignment)
            {
                case ButtonAlignment.Centered:
                    _buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    _buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    _yesButton.HorizontalOptions = LayoutOptions.Center;
                    _noButton.HorizontalOptions = LayoutOptions.Center;
                    _buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;

                // Both columns shrink to their content and the grid is centered, so the pair sits
                // together in the middle; End on yes and Start on no press them toward each other.
                case ButtonAlignment.CombinedCenter:
                    _buttonGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                    _buttonGrid.ColumnDefinitions[1].Width = GridLength.Auto;
                    _yesButton.HorizontalOptions = LayoutOptions.End;
                    _noButton.HorizontalOptions = LayoutOptions.Start;
                    _buttonGrid.HorizontalOptions = LayoutOptions.Center;
                    break;

                case ButtonAlignment.Fill:
                    _buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    _buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    _yesButton.HorizontalOptions = LayoutOptions.Fill;
                    _noButton.HorizontalOptions = LayoutOptions.Fill;
                    _buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;

                // One Auto and one Star column, with the grid set to Start, packs the row to the
                // left; End below mirrors this with the Star column first.
                case ButtonAlignment.Start:
                    _buttonGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                    _buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    _yesButton.HorizontalOptions = LayoutOptions.Start;
                    _noButton.HorizontalOptions = LayoutOptions.Start;
                    _buttonGrid.HorizontalOptions = LayoutOptions.Start;
                    break;

                case ButtonAlignment.End:
                    _buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    _buttonGrid.ColumnDefinitions[1].Width = GridLength.Auto;
                    _yesButton.HorizontalOptions = LayoutOptions.End;
                    _noButton.HorizontalOptions = LayoutOptions.End;
                    _buttonGrid.HorizontalOptions = LayoutOptions.End;
                    break;

                // Equal star columns with the buttons pressed toward the shared border keep them
                // side by side at the center while the grid spans the full width, unlike
                // CombinedCenter, which centers a narrow grid.
                case ButtonAlignment.PushedIn:
                    _buttonGrid.ColumnDefinitions[0].Width = GridLength.Star;
                    _buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    _yesButton.HorizontalOptions = LayoutOptions.End;
                    _noButton.HorizontalOptions = LayoutOptions.Start;
                    _buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;

                // Yes is set to Start and no to End in a full-width grid, which pushes the two
                // buttons apart.
                case ButtonAlignment.PushedOut:
                    _buttonGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                    _buttonGrid.ColumnDefinitions[1].Width = GridLength.Star;
                    _yesButton.HorizontalOptions = LayoutOptions.Start;
                    _noButton.HorizontalOptions = LayoutOptions.End;
                    _buttonGrid.HorizontalOptions = LayoutOptions.Fill;
                    break;

                // Logs instead of throwing, so the previous layout stays in place.
                default:
                    Log.Critical($"string value {alignment} is not a valid button alignment.");
                    break;
            }
        }

        /// <summary>
        /// Declared without a change callback, so setting it changes nothing on the button itself.
        /// </summary>
        public static readonly BindableProperty NoActionProperty = BindableProperty.Create("NoAction",
            typeof(Action), typeof(DialogBoxTextYesNo), null);
        public static readonly BindableProperty NoTextProperty = BindableProperty.Create("NoText",
            typeof(String), typeof(DialogBoxTextYesNo), null,
            BindingMode.OneWay, null, NoTextChanged);

        private static void NoTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialogBoxTextYesNo = (DialogBoxTextYesNo) bindable;
            // A null value is passed to the button as it is.
            dialogBoxTextYesNo._noButton.Text = (string) newValue;
        }

        /// <summary>
        /// Each color property is forwarded one-to-one to its button; the yes properties below
        /// mirror these no properties.
        /// </summary>
        public static readonly BindableProperty NoTextColorProperty = BindableProperty.Create("NoTextColor",
            typeof(Color), typeof(DialogBoxTextYesNo), default(Color), BindingMode.OneWay, null,
            NoTextColorPropertyChanged);

        private static void NoTextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialogBoxTextYesNo = (DialogBoxTextYesNo) bindable;
            dialogBoxTextYesNo._noButton.TextColor = (Color) newValue;
        }

        public static readonly BindableProperty NoButtonColorProperty = BindableProperty.Create("NoButtonColor",
            typeof(Color), typeof(DialogBoxTextYesNo), default(Color),
            BindingMode.OneWay, null, NoButtonColorPropertyChanged);

        private static void NoButtonColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialogBoxTextYesNo = (DialogBoxTextYesNo) bindable;
            dialogBoxTextYesNo._noButton.BackgroundColor = (Color) newValue;
        }

        /// <summary>
        /// Like NoAction, it has no change callback and only stores the value.
        /// </summary>
        public static readonly BindableProperty YesActionProperty = BindableProperty.Create("YesAction",
            typeof(Action), typeof(DialogBoxTextYesNo), null);
        public static readonly BindableProperty YesTextProperty = BindableProperty.Create("YesText", typeof(string),
            typeof(DialogBoxTextYesNo), null, BindingMode.OneWay, null, YesTextChanged);

        private static void YesTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialogBoxTextYesNo = (DialogBoxTextYesNo)bindable;
            dialogBoxTextYesNo._yesButton.Text = (string)newValue;
        }

        public static readonly BindableProperty YesTextColorProperty = BindableProperty.Create("YesTextColor",
            typeof(Color), typeof(DialogBoxTextYesNo), default(Color), BindingMode.OneWay, null,
            YesTextColorChanged);

        private static void YesTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialogBoxTextYesNo = (DialogBoxTextYesNo)bindable;
            dialogBoxTextYesNo._yesButton.TextColor = (Color)newValue;
        }

        public static readonly BindableProperty YesButtonColorProperty = BindableProperty.Create("YesButtonColor",
            typeof(Color), typeof(DialogBoxTextYesNo), default(Color),
            BindingMode.OneWay, null, YesButtonColorChanged);

        private static void YesButtonColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialogBoxTextYesNo = (DialogBoxTextYesNo)bindable;
            dialogBoxTextYesNo._yesButton.BackgroundColor = (Color)newValue;
        }

    }
}
