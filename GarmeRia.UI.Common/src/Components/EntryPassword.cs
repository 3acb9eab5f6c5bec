/*
 * Builds a password field from a Grid holding an Entry and a two-state icon button that switches
 * whether the text is masked. The entry spans both grid columns, and the icon sits in the
 * auto-sized right column, on top of the entry's right end. Bindable properties push background,
 * placeholder and text into the entry and icon color into the button, while typed text flows back
 * through the two-way Text property. The icon starts selected, so the field opens masked.
 */
using GarmeRia.UI.Common.Resources.Fonts;
using System;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public class EntryPassword : Grid
    {
        #region Defaults
        public static readonly Color DefaultBackgroundColor = Color.White;
        public static readonly Color DefaultIconColor = Color.Black;
        #endregion

        #region BackgroundColor 
        /// <summary>
        /// Colors the inner entry, not the grid; the constructor sets the grid's own background to
        /// transparent through base.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(propertyName: "BackgroundColor", returnType: typeof(Color), declaringType: typeof(EntryPassword), defaultValue: DefaultBackgroundColor, BindingMode.OneWay, propertyChanged: BackgroundColorChanged);
        /// <summary>
        /// Write-only, and it hides Grid's BackgroundColor.
        /// </summary>
        public Color BackgroundColor
        {
            set { SetValue(BackgroundColorProperty, value); }
        }
        static void BackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryPassword ctrl = (EntryPassword)bindable;
            ctrl._entry.BackgroundColor = (Color)newValue;
        }
        #endregion

        #region IconColor
        /// <summary>
        /// Forwarded to the icon's BulletColor.
        /// </summary>
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(propertyName: "IconColor", returnType: typeof(Color), declaringType: typeof(EntryPassword), defaultValue: DefaultIconColor, BindingMode.OneWay, propertyChanged: IconColorChanged);
        static void IconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryPassword ctrl = (EntryPassword)bindable;
            ctrl._icon.BulletColor = (Color)newValue;
        }
        #endregion

        #region Text 
        public static readonly BindableProperty TextProperty = BindableProperty.Create(propertyName: "Text", returnType: typeof(string), declaringType: typeof(EntryPassword), defaultValue: default(string), BindingMode.TwoWay, propertyChanged: TextChanged);
        public string Text
        {
            set { SetValue(TextProperty, value); }
        }
        /// <summary>
        /// Writes to the entry only when the new value differs from the entry's text: null on one
        /// side and not the other, or two unequal strings. For example, typing "ab" sets Text to
        /// "ab" through EntryTextChanged; here the entry already holds "ab", so nothing is written
        /// back.
        /// </summary>
        static void TextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryPassword ctrl = (EntryPassword)bindable;
            if ((newValue == null && ctrl._entry.Text != null)
                || (newValue != null && ctrl._entry.Text == null)
                || (newValue != null && !((string)newValue).Equals(ctrl._entry.Text)))
            {
                ctrl._entry.Text = (string)newValue;
            }            
        }
        #endregion

        #region Placeholder
        public static readonly BindableProperty PlaceholderProperty =
                BindableProperty.Create(propertyName: "Placeholder", returnType: typeof(string),
                    declaringType: typeof(EntryPassword), defaultValue: default(string), BindingMode.OneWay, propertyChanged: PlaceholderChanged);
        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }
        static void PlaceholderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryPassword ctrl = (EntryPassword)bindable;
            ctrl._entry.Placeholder = (string)newValue;
        }
        #endregion

        private Entry _entry;
        private ButtonBiStateLabel _icon;

        public EntryPassword()
        {
            // Prediction, spell check and automatic capitalization are turned off for the secret
            // text.
            _entry = new Entry() { 
                HorizontalOptions =  LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                IsTextPredictionEnabled = false,
                IsSpellCheckEnabled = false,
                Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeNone),
                BackgroundColor = DefaultBackgroundColor,
            };

            // In the selected state the icon shows the crossed-out eye and the text is masked.
            _icon = new ButtonBiStateLabel()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                SelectedIcon = GarmeRia.UI.Common.Resources.Fonts.Font.EyeCrossedOut,
                UnselectedIcon = GarmeRia.UI.Common.Resources.Fonts.Font.Eye,
                BulletColor = DefaultIconColor,
                FontSize = 20,
                Selected = true
            };

            // Masking is taken from the icon's state, so the two start in step.
            _entry.IsPassword = _icon.Selected;
            _entry.TextChanged += EntryTextChanged;
            _icon.StateChanged += StateChanged;

            // The visible background belongs to the entry; the grid itself stays transparent.
            base.BackgroundColor = Color.Transparent;
            ColumnSpacing = 0;

            // Column 0 takes the remaining width, and column 1 is sized to the icon.
            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star),                
            });

            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Auto),
            });

            // The entry spans columns 0 to 2 in row 0, so it covers both columns; the icon is
            // added afterwards in column 1, row 0, so it sits over the entry's right end.
            Children.Add(_entry,0,2,0,1);
            Children.Add(_icon,1,0);
        }

        private void EntryTextChanged(object sender, TextChangedEventArgs e)
        {
            Text = e.NewTextValue;
        }

        /// <summary>
        /// Reads the caret position before the switch, sets masking to match the icon, keeps
        /// prediction off, returns focus to the entry after the tap on the icon, and then puts the
        /// caret back where it was.
        /// </summary>
        private void StateChanged(object sender, Boolean selected)
        {
            int cursorPos = _entry.CursorPosition;
            _entry.IsPassword = selected;
            _entry.IsTextPredictionEnabled = false;
            _entry.Focus();
            _entry.CursorPosition = cursorPos;
        }
    }
}
