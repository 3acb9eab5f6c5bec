/*
 * Wraps one Xamarin.Forms Entry in a Frame, forwards bindable properties to it, and switches the
 * border and text to error colors when the validation state calls for it. Each property-changed
 * callback first stores the new value in a private field, then pushes it onto the inner entry if
 * one exists. Those stored values let RecreateEntryObj build a replacement entry that carries
 * every current setting. Color choice lives in EvaluateBorderColor and EvaluateTextColor, which
 * use the error colors only when ShowErrorWarning and HasError are both true. Typed text flows
 * back out through the two-way Text property and an optional callback.
 */
using System;
using GarmeRia.UI.Common.Resources.Fonts;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public class EntryBordered : Frame
    {
        /// <summary>
        /// The inner input, which RecreateEntryObj replaces with a new instance. SetNonEntryValues
        /// runs before the first entry is created, so any callback it triggers sees null here; that
        /// is why every callback checks _entry before touching it.
        /// </summary>
        protected Entry _entry;
        /// <summary>
        /// Copies of HasError and ShowErrorWarning kept by their callbacks; the two evaluation
        /// methods read the bindable properties instead.
        /// </summary>
        private bool _hasErrorWarning = false;
        private bool _showErrorWarning = false;

        /// <summary>
        /// Stored copies of the bindable values, used to seed each Entry built by RecreateEntryObj.
        /// Each starts at the same value as its bindable property's default, so a fresh control
        /// builds its entry from the defaults.
        /// </summary>
        private string _fontFamily;
        private string _text;
        private string _placeholderText;
        private Color _borderColor = Color.Black;
        private Color _errorBorderColor = Color.Red;
        private Keyboard _keyboard = Keyboard.Plain;
        private double _fontSize = DEFAULT_FONT_SIZE;
        private Color _errorTextColor = Color.Red;
        private Color _textColor = DEFAULT_TEXT_COLOR;
        private Color _placeholderColor = DEFAULT_PLACEHOLDER_TEXT_COLOR;

        #region Flat Properties of Entry
        /// <summary>
        /// Shared defaults, used both as bindable-property defaults and as the starting values of
        /// the stored fields.
        /// </summary>
        public static readonly Color DEFAULT_TEXT_COLOR = Color.Black;
        public static readonly Color DEFAULT_PLACEHOLDER_TEXT_COLOR = Color.Gray;
        public static readonly Color DEFAULT_ICON_COLOR = Color.Black;
        public static readonly double DEFAULT_FONT_SIZE = 12;
        #endregion

        #region Custom Actions
        /// <summary>
        /// Optional callback run on each text change of the entry, after Text has been updated;
        /// when it is null, nothing is called.
        /// </summary>
        public static readonly BindableProperty TextChangedActionProperty = BindableProperty.Create(propertyName: "TextChangedAction", returnType: typeof(Action<object, TextChangedEventArgs>), declaringType: typeof(EntryBordered), defaultValue: null, BindingMode.OneWay);
        public Action<object, TextChangedEventArgs> TextChangedAction
        {
            get
            {
                return (Action<object, TextChangedEventArgs>)GetValue(TextChangedActionProperty);
            }
        }
        #endregion

        #region Border Color
        /// <summary>
        /// Normal border color. A change is stored and, once the entry exists, EvaluateBorderColor
        /// runs again so that an active error state keeps the error border.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(propertyName: "BorderColor", returnType: typeof(Color), declaringType: typeof(EntryBordered), defaultValue: Color.Black, BindingMode.OneWay, propertyChanged: OnBorderColorChanged);
        /// <summary>
        /// Write-only, and it hides Frame's own BorderColor; the evaluation methods therefore write
        /// the real border through base.BorderColor.
        /// </summary>
        public Color BorderColor
        {
            set { SetValue(BorderColorProperty, value); }
        }
        private static void OnBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._borderColor = (Color)newValue;

            if (ctrl._entry != null)
            {
                ctrl.EvaluateBorderColor();
            }
        }
        #endregion

        #region Error Border Color
        /// <summary>
        /// Border color used only while both ShowErrorWarning and HasError are true; a change is
        /// re-evaluated the same way as BorderColor.
        /// </summary>
        public static readonly BindableProperty ErrorBorderColorProperty = BindableProperty.Create(propertyName: "ErrorBorderColor", returnType: typeof(Color), declaringType: typeof(EntryBordered), defaultValue: Color.Red, BindingMode.OneWay, propertyChanged: OnErrorBorderColorChanged);
        public Color ErrorBorderColor
        {
            set { SetValue(ErrorBorderColorProperty, value); }
        }
        private static void OnErrorBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._errorBorderColor = (Color)newValue;
            if (ctrl._entry != null)
            {
                ctrl.EvaluateBorderColor();
            }
        }
        #endregion

        #region Keyboard
        /// <summary>
        /// A keyboard change does not alter the existing entry: a new Entry is built from the
        /// stored fields and replaces the Frame content.
        /// </summary>
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(propertyName: "FontFamily", returnType: typeof(Keyboard), declaringType: typeof(EntryBordered), defaultValue: Keyboard.Plain, BindingMode.OneWay, propertyChanged: OnKeyboardChanged);
        private static void OnKeyboardChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._keyboard = (Keyboard)newValue;
            if (ctrl._entry != null)
            {
                // RecreateEntryObj sets TextColor to the normal color, so EvaluateEntryObj must
                // follow to restore the error colors when they apply.
                ctrl.RecreateEntryObj();
                ctrl.EvaluateEntryObj();
            }
        }
        #endregion

        #region HasError
        /// <summary>
        /// Validation result. A change re-evaluates both the border and the text color, because
        /// each depends on this flag together with ShowErrorWarning.
        /// </summary>
        public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(propertyName: "HasError", returnType: typeof(bool), declaringType: typeof(EntryBordered), defaultValue: false, BindingMode.OneWay, propertyChanged: OnHasErrorChanged);
        public bool HasError
        {
            get { return (bool)GetValue(HasErrorProperty); }
        }
        private static void OnHasErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._hasErrorWarning = (bool)newValue;

            if (ctrl._entry != null)
            {
                ctrl.EvaluateBorderColor();
                ctrl.EvaluateTextColor();
            }
        }
        #endregion

        #region Show Error Warning
        /// <summary>
        /// Gate for showing the error state: HasError alone changes no color. For example, HasError
        /// true with ShowErrorWarning false keeps the normal border and text colors, and setting
        /// this to true then switches both to the error colors.
        /// </summary>
        public static readonly BindableProperty ShowErrorWarningProperty = BindableProperty.Create(propertyName: "ShowErrorWarning", returnType: typeof(bool), declaringType: typeof(EntryBordered), defaultValue: false, BindingMode.OneWay, propertyChanged: OnShowErrorWarningChanged);
        public bool ShowErrorWarning
        {
            get { return (bool)GetValue(ShowErrorWarningProperty); }
        }
        private static void OnShowErrorWarningChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._showErrorWarning = (bool)newValue;

            if (ctrl._entry != null)
            {
                ctrl.EvaluateBorderColor();
                ctrl.EvaluateTextColor();
            }
        }
        #endregion

        #region FontFamily
        /// <summary>
        /// Applied directly to the entry; fonts have no error variant, so no evaluation method is
        /// involved.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(propertyName: "FontFamily", returnType: typeof(string), declaringType: typeof(EntryBordered), defaultValue: null, BindingMode.OneWay, propertyChanged: OnFontFamilyChanged);
        private static void OnFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._fontFamily = (string)newValue;
            if (ctrl._entry != null)
            {
                ctrl._entry.FontFamily = ctrl._fontFamily;
            }
        }
        #endregion

        #region FontSize
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(propertyName: "FontSize", returnType: typeof(double), declaringType: typeof(EntryBordered), defaultValue: DEFAULT_FONT_SIZE, BindingMode.OneWay, propertyChanged: OnFontSizeChanged);
        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._fontSize = (double)newValue;
            if (ctrl._entry != null)
            {
                ctrl._entry.FontSize = ctrl._fontSize;
            }
        }
        #endregion

        #region Text
        /// <summary>
        /// Two-way, so typed text reaches the bound source: EntryTextChanged writes Text, and this
        /// callback writes the same string back onto the entry.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(propertyName: "Text", returnType: typeof(string), declaringType: typeof(EntryBordered), defaultValue: null, BindingMode.TwoWay, propertyChanged: OnTextChanged);
        public string Text
        {
            set { SetValue(TextProperty, value); }
        }
        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._text = (string)newValue;
            if (ctrl._entry != null)
            {
                ctrl._entry.Text = ctrl._text;
            }
        }
        #endregion

        #region ErrorTextColors
        /// <summary>
        /// Text color used while the error state is shown. A change re-runs EvaluateTextColor,
        /// which reads this property through its getter.
        /// </summary>
        public static BindableProperty ErrorTextColorProperty = BindableProperty.Create(propertyName: "ErrorTextColor", returnType: typeof(Color), declaringType: typeof(EntryBordered), defaultValue: Color.Red, BindingMode.OneWay, propertyChanged: ErrorTextColorChanges);
        public Color ErrorTextColor
        {
            get
            {
                return (Color)GetValue(ErrorTextColorProperty);
            }
            set
            {
                SetValue(ErrorTextColorProperty, value);
            }
        }
        private static void ErrorTextColorChanges(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered entryBordered = (EntryBordered)bindable;
            entryBordered._errorTextColor = (Color)newValue;

            if (entryBordered._entry != null)
            {
                entryBordered.EvaluateTextColor();
            }
        }
        #endregion

        #region TextColor
        /// <summary>
        /// Normal text color. It is copied into each new Entry from the stored field, and
        /// EvaluateTextColor may then replace it with ErrorTextColor.
        /// </summary>
        public static BindableProperty TextColorProperty = BindableProperty.Create(propertyName: "TextColor", returnType: typeof(Color), declaringType: typeof(EntryBordered), defaultValue: DEFAULT_TEXT_COLOR, BindingMode.OneWay, propertyChanged: TextColorChanged);
        public Color TextColor
        {
            get
            {
                return (Color)GetValue(TextColorProperty);
            }
            set
            {
                SetValue(TextColorProperty, value);
            }
        }
        private static void TextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered entryBordered = (EntryBordered)bindable;
            entryBordered._textColor = (Color)newValue;

            if (entryBordered._entry != null)
            {
                entryBordered.EvaluateTextColor();
            }
        }
        #endregion

        #region Placeholder
        /// <summary>
        /// Placeholder text and placeholder color go straight to the entry and do not depend on the
        /// error state.
        /// </summary>
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(propertyName: "Text", returnType: typeof(string), declaringType: typeof(EntryBordered), defaultValue: null, BindingMode.OneWay, propertyChanged: OnPlaceholderTextChanged);
        private static void OnPlaceholderTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._placeholderText = (string)newValue;
            if (ctrl._entry != null)
            {
                ctrl._entry.Placeholder = ctrl._placeholderText;
            }
        }

        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(propertyName: "PlaceholderColor", returnType: typeof(Color), declaringType: typeof(EntryBordered), defaultValue: DEFAULT_PLACEHOLDER_TEXT_COLOR, BindingMode.OneWay, propertyChanged: OnPlaceholderTextColorChanged);
        private static void OnPlaceholderTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            EntryBordered ctrl = (EntryBordered)bindable;
            ctrl._placeholderColor = (Color)newValue;
            if (ctrl._entry != null)
            {
                ctrl._entry.PlaceholderColor = ctrl._placeholderColor;
            }
        }
        #endregion

        /// <summary>
        /// The order matters. SetNonEntryValues pushes the stored border colors through their
        /// bindable properties before any entry exists. RecreateEntryObj then creates the entry and
        /// makes it the Frame content. EvaluateEntryObj applies the colors last, because it writes
        /// to the entry.
        /// </summary>
        public EntryBordered()
        {
            SetNonEntryValues();
            RecreateEntryObj();
            EvaluateEntryObj();
        }

        /// <summary>
        /// Builds a fresh Entry from the stored fields, subscribes to its TextChanged, installs it
        /// as the Frame content and returns it. The 2-unit margin keeps the text off the border,
        /// and the transparent background lets the Frame show through.
        /// </summary>
        protected virtual Entry RecreateEntryObj()
        {
            _entry = new Entry()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(2, 2),
                FontFamily = _fontFamily,
                FontSize = _fontSize,
                Text = _text,
                TextColor = _textColor,
                Placeholder = _placeholderText,
                PlaceholderColor = _placeholderColor,
                Keyboard = _keyboard,
                Background = Color.Transparent,
            };
            // Each new entry needs this subscription; without it, typing would no longer update
            // Text or call TextChangedAction.
            _entry.TextChanged += EntryTextChanged;

            this.Content = _entry;
            return _entry;
        }

        /// <summary>
        /// Pushes the stored border colors into their bindable properties. A derived class can
        /// override it to set other values that do not live on the entry.
        /// </summary>
        protected virtual void SetNonEntryValues()
        {
            BorderColor = _borderColor;
            ErrorBorderColor = _errorBorderColor;
        }

        /// <summary>
        /// Re-applies every color that depends on the error state. Call it only once the entry
        /// exists, because EvaluateTextColor writes to _entry.
        /// </summary>
        protected virtual void EvaluateEntryObj()
        {
            EvaluateBorderColor();
            EvaluateTextColor();
        }

        /// <summary>
        /// Text is updated first, so a bound source already holds the new text when
        /// TextChangedAction runs with the entry's own sender and arguments.
        /// </summary>
        protected virtual void EntryTextChanged(object sender, TextChangedEventArgs eventArgs)
        {
            Text = eventArgs.NewTextValue;
            TextChangedAction?.Invoke(sender, eventArgs);
        }

        /// <summary>
        /// Chooses the border from the bindable ShowErrorWarning and HasError values and writes it
        /// to the Frame through base.
        /// </summary>
        protected void EvaluateBorderColor()
        {
            if (ShowErrorWarning && HasError)
            {
                base.BorderColor = _errorBorderColor;
            }
            else
            {
                base.BorderColor = _borderColor;
            }
        }

        /// <summary>
        /// Uses the same rule as the border, ErrorTextColor only when both flags are true and
        /// TextColor otherwise. It needs a non-null _entry.
        /// </summary>
        protected void EvaluateTextColor()
        {
            if (ShowErrorWarning && HasError)
            {
                _entry.TextColor = ErrorTextColor;
            }
            else
            {
                _entry.TextColor = TextColor;
            }
        }
    }
}
