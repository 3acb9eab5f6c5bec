/*
 * Builds a tappable search bar from a text label and an icon label inside a Frame. A tap runs a
 * bound command instead of opening an input. Each bindable property has a change callback that
 * copies the new value into a private field and then pushes it to the matching label. The
 * constructor applies those fields once, after InitializeComponent has created the labels. The
 * search label shows either the text or the placeholder, each in its own color, depending on
 * whether the text is empty.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public partial class SearchAction : Frame
    {
        /// <summary>
        /// These defaults seed both the bindable property defaults and the backing fields, so the
        /// labels start out matching what the properties report.
        /// </summary>
        public static readonly Color DEFAULT_TEXT_COLOR                = Color.Black;
        public static readonly Color DEFAULT_PLACEHOLDER_TEXT_COLOR    = Color.Gray;
        public static readonly Color DEFAULT_ICON_COLOR                = Color.Black;

        public static readonly double DEFAULT_FONT_SIZE        = 12.0;
        public static readonly double DEFAULT_ICON_FONT_SIZE   = 20.0;

        /// <summary>
        /// The CLR wrapper only has a getter, so the command comes in through a binding or
        /// SetValue. The tap handler reads it at tap time, so a command supplied after construction
        /// still runs.
        /// </summary>
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(
            "TappedCommand", typeof(ICommand), typeof(SearchAction));

        public static readonly BindableProperty TappedCommandParameterProperty = BindableProperty.Create(
            "TappedCommandParameter", typeof(object), typeof(SearchAction));

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create("FontFamily", typeof(string), typeof(SearchAction),
                                    defaultValue: null,
                                    propertyChanged: OnFontFamilyChanged);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create("FontSize", typeof(double), typeof(SearchAction),
                                    defaultValue: DEFAULT_FONT_SIZE,
                                    propertyChanged: OnFontSizeChanged);

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(SearchAction),
                                    defaultValue: null,
                                    propertyChanged: OnTextChanged);

        public static BindableProperty TextColorProperty =
            BindableProperty.Create("TextColor", typeof(Color), typeof(SearchAction),
                                    defaultValue: DEFAULT_TEXT_COLOR,
                                    propertyChanged: TextColorChanged);

        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create("Text", typeof(string), typeof(SearchAction),
                                    defaultValue: null,
                                    propertyChanged: OnPlaceholderTextChanged);

        public static readonly BindableProperty PlaceholderColorProperty =
            BindableProperty.Create("PlaceholderColor", typeof(Color), typeof(SearchAction),
                                    defaultValue: DEFAULT_PLACEHOLDER_TEXT_COLOR,
                                    propertyChanged: OnPlaceholderTextColorChanged);

        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create("IconColor", typeof(Color), typeof(SearchAction),
                                    defaultValue: DEFAULT_ICON_COLOR,
                                    propertyChanged: IconColorChanged);

        public static readonly BindableProperty IconFontFamilyProperty =
            BindableProperty.Create("IconFontFamily", typeof(string), typeof(SearchAction),
                                    defaultValue: null,
                                    propertyChanged: OnIconFontFamilyChanged);

        public static readonly BindableProperty IconFontSizeProperty =
            BindableProperty.Create("IconFontFamily", typeof(double), typeof(SearchAction),
                                    defaultValue: null,
                                    propertyChanged: OnIconFontSizeChanged);

        public static readonly BindableProperty IconTextProperty =
            BindableProperty.Create("IconText", typeof(string), typeof(SearchAction),
                                    defaultValue: null,
                                    propertyChanged: OnIconTextChanged);

        /// <summary>
        /// These fields mirror the bindable values and hold them until the labels exist.
        /// Property-changed callbacks do not fire for default values, so the initializers here are
        /// what the constructor applies when nothing has been set.
        /// </summary>
        private string _fontFamily;
        private double _fontSize           = DEFAULT_FONT_SIZE;
        private string _text;
        private string _placeholderText;
        private Color _textColor           = DEFAULT_TEXT_COLOR;
        private Color _placeholderColor    = DEFAULT_PLACEHOLDER_TEXT_COLOR;
        private Color _iconColor           = DEFAULT_ICON_COLOR;
        private string _iconFontFamily;
        private double _iconFontSize       = DEFAULT_ICON_FONT_SIZE;
        private string _iconText;


        /// <summary>
        /// Every label setting is applied from the backing fields. Later changes arrive through the
        /// static callbacks, which update both the field and the label.
        /// </summary>
        public SearchAction()
        {
            // This must run before the assignments below, because it creates LabelSearch and
            // LabelIcon from the XAML.
            InitializeComponent();

            // Families
            LabelSearch.FontFamily   = _fontFamily;
            LabelSearch.FontSize     = _fontSize;

            // Texts
            if (String.IsNullOrEmpty(_text))
            {
                LabelSearch.Text       = _placeholderText;
                LabelSearch.TextColor  = _placeholderColor;
            }
            else
            {
                LabelSearch.Text       = _text;
                LabelSearch.TextColor  = _textColor;
            }

            // Icons
            LabelIcon.FontFamily   = _iconFontFamily;
            LabelIcon.FontSize     = _iconFontSize;
            LabelIcon.TextColor    = _iconColor;
            LabelIcon.Text         = _iconText;

            // The recognizer is attached to the Frame itself, so a tap anywhere on the control,
            // icon included, triggers it.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // With no command bound, a tap does nothing. The parameter is passed as it is,
                    // even when it is null.
                    TappedCommand?.Execute(TappedCommandParameter);
                })
            }) ;
        }


        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
        }

        public object TappedCommandParameter
        {
            get => GetValue(TappedCommandParameterProperty);
        }

        /// <summary>
        /// All the callbacks follow one pattern: store the value in the field, then push it to the
        /// label only if the label exists. When a callback runs before InitializeComponent, the
        /// guard skips the label, and the constructor later applies the stored field.
        /// </summary>
        private static void OnFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._fontFamily = (string)newValue;

            if (control.LabelSearch != null)
            {
                control.LabelSearch.FontFamily = control._fontFamily;
            }
        }

        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._fontSize = (double)newValue;

            if (control.LabelSearch != null)
            {
                control.LabelSearch.FontSize = control._fontSize;
            }
        }

        /// <summary>
        /// Text is not written to the label directly. A change can switch the label between showing
        /// the text and showing the placeholder, so UpdateDisplayText decides both the string and
        /// the color.
        /// </summary>
        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._text = (string)newValue;

            control.UpdateDisplayText();
        }

        /// <summary>
        /// The wrapper is setter-only and writes through SetValue, so TextColorChanged runs for
        /// code-behind assignments as well as bindings.
        /// </summary>
        public Color TextColor
        {
            set
            {
                SetValue(TextColorProperty, value);
            }
        }

        /// <summary>
        /// The text color is visible only while the text is non-empty. It is stored anyway, so it
        /// takes effect as soon as text arrives.
        /// </summary>
        private static void TextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._textColor = (Color)newValue;

            control.UpdateDisplayText();
        }

        public string Placeholder
        {
            set
            {
                SetValue(PlaceholderProperty, value);
            }
        }

        /// <summary>
        /// This refreshes through UpdateDisplayText, so a new placeholder appears only while the
        /// text is empty.
        /// </summary>
        private static void OnPlaceholderTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._placeholderText = (string)newValue;

            control.UpdateDisplayText();
        }

        public Color PlaceholderColor
        {
            set
            {
                SetValue(PlaceholderColorProperty, value);
            }
        }

        /// <summary>
        /// The placeholder color is likewise stored even while text is showing, so it is ready when
        /// the text is cleared.
        /// </summary>
        private static void OnPlaceholderTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._placeholderColor = (Color)newValue;

            control.UpdateDisplayText();
        }

        /// <summary>
        /// The icon callbacks write straight to LabelIcon, because the icon has no placeholder
        /// state to choose between.
        /// </summary>
        private static void IconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._iconColor = (Color)newValue;

            if (control.LabelIcon != null)
            {
                control.LabelIcon.TextColor = control._iconColor;
            }
        }


        public string IconFontFamily
        {
            set
            {
                SetValue(IconFontFamilyProperty, value);
            }
        }

        private static void OnIconFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._iconFontFamily = (string)newValue;

            if (control.LabelIcon != null)
            {
                control.LabelIcon.FontFamily = control._iconFontFamily;
            }
        }

        /// <summary>
        /// The new value is cast to double, matching the type the property was created with.
        /// </summary>
        private static void OnIconFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._iconFontSize = (double)newValue;

            if (control.LabelIcon != null)
            {
                control.LabelIcon.FontSize = control._iconFontSize;
            }
        }

        /// <summary>
        /// The icon is plain label text, so its look depends on IconFontFamily and IconFontSize
        /// together.
        /// </summary>
        private static void OnIconTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchAction control = (SearchAction)bindable;

            control._iconText = (string)newValue;

            if (control.LabelIcon != null)
            {
                control.LabelIcon.Text = control._iconText;
            }
        }

        /// <summary>
        /// This chooses the label content from the current fields. For example, with _text "" and
        /// _placeholderText "Search", the label shows "Search" in _placeholderColor. Once _text
        /// becomes "shirts", it shows "shirts" in _textColor. It does nothing if LabelSearch has
        /// not been created yet.
        /// </summary>
        private void UpdateDisplayText()
        {
            if (LabelSearch != null)
            {
                if (String.IsNullOrEmpty(_text))
                {
                    LabelSearch.Text       = _placeholderText;
                    LabelSearch.TextColor  = _placeholderColor;
                }
                else
                {
                    LabelSearch.Text       = _text;
                    LabelSearch.TextColor  = _textColor;
                }
            }
        }
    }
}
