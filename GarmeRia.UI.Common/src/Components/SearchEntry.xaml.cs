/*
 * Wraps an editable Entry and an icon label in a Frame to make a search input. Styling properties
 * are stored in private fields by their change callbacks and forwarded to the Entry or the icon
 * label. The constructor applies them once, after the XAML has been loaded. Typing flows back out:
 * the Entry's TextChanged event updates the two-way Text property and then calls an optional
 * caller-supplied action. Unlike SearchAction, this control leaves placeholder display to the
 * Entry itself.
 */
using System;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public partial class SearchEntry : Frame
    {
        public static readonly Color DEFAULT_TEXT_COLOR                = Color.Black;
        public static readonly Color DEFAULT_PLACEHOLDER_TEXT_COLOR    = Color.Gray;
        public static readonly Color DEFAULT_ICON_COLOR                = Color.Black;

        public static readonly double DEFAULT_FONT_SIZE        = 12.0;
        public static readonly double DEFAULT_ICON_FONT_SIZE   = 20.0;

        /// <summary>
        /// The action lets a caller react to each keystroke with the Entry's own sender and event
        /// args, without a binding on Text.
        /// </summary>
        public static readonly BindableProperty TextChangedActionProperty =
            BindableProperty.Create("TextChangedAction", typeof(Action<object, TextChangedEventArgs>), typeof(SearchEntry));

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create("FontFamily", typeof(string), typeof(SearchEntry),
                                    defaultValue: null,
                                    propertyChanged: OnFontFamilyChanged);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create("FontSize", typeof(double), typeof(SearchEntry),
                                    defaultValue: DEFAULT_FONT_SIZE,
                                    propertyChanged: OnFontSizeChanged);

        /// <summary>
        /// TwoWay by default, so a bound source receives what the user types as well as supplying
        /// the initial value.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(SearchEntry),
                                    defaultValue: null,
                                    defaultBindingMode: BindingMode.TwoWay,
                                    propertyChanged: OnTextChanged);

        public static BindableProperty TextColorProperty =
            BindableProperty.Create("TextColor", typeof(Color), typeof(SearchEntry),
                                    defaultValue: DEFAULT_TEXT_COLOR,
                                    propertyChanged: TextColorChanged);

        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create("Text", typeof(string), typeof(SearchEntry),
                                    defaultValue: null,
                                    propertyChanged: OnPlaceholderTextChanged);

        public static readonly BindableProperty PlaceholderColorProperty =
            BindableProperty.Create("PlaceholderColor", typeof(Color), typeof(SearchEntry),
                                    defaultValue: DEFAULT_PLACEHOLDER_TEXT_COLOR,
                                    propertyChanged: OnPlaceholderTextColorChanged);

        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create("IconColor", typeof(Color), typeof(SearchEntry),
                                    defaultValue: DEFAULT_ICON_COLOR,
                                    propertyChanged: IconColorChanged);

        public static readonly BindableProperty IconFontFamilyProperty =
            BindableProperty.Create("IconFontFamily", typeof(string), typeof(SearchEntry),
                                    defaultValue: null,
                                    propertyChanged: OnIconFontFamilyChanged);

        public static readonly BindableProperty IconFontSizeProperty =
            BindableProperty.Create("IconFontFamily", typeof(double), typeof(SearchEntry),
                                    defaultValue: null,
                                    propertyChanged: OnIconFontSizeChanged);

        public static readonly BindableProperty IconTextProperty =
            BindableProperty.Create("IconText", typeof(string), typeof(SearchEntry),
                                    defaultValue: null,
                                    propertyChanged: OnIconTextChanged);

        /// <summary>
        /// These fields hold the bindable values until the Entry and icon label exist. The
        /// initializers match the property defaults, because no callback runs for a default.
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
        /// Each setting is copied from the backing fields into the controls that
        /// InitializeComponent creates.
        /// </summary>
        public SearchEntry()
        {
            // This must come first, because the following lines dereference EntrySearch and
            // LabelIcon.
            InitializeComponent();

            // Families
            EntrySearch.FontFamily   = _fontFamily;
            EntrySearch.FontSize     = _fontSize;

            // Texts
            EntrySearch.Placeholder       = _placeholderText;
            EntrySearch.PlaceholderColor  = _placeholderColor;
            EntrySearch.Text              = _text;
            EntrySearch.TextColor         = _textColor;
            // The handler is subscribed after the initial Text assignment, so that assignment does
            // not reach the handler or TextChangedAction.
            EntrySearch.TextChanged       += EntrySearch_TextChanged;

            // Icons
            LabelIcon.FontFamily   = _iconFontFamily;
            LabelIcon.FontSize     = _iconFontSize;
            LabelIcon.TextColor    = _iconColor;
            LabelIcon.Text         = _iconText;
        }


        /// <summary>
        /// Typing sets Text, which runs OnTextChanged and writes the same string back to the Entry.
        /// The round trip ends there, because setting a bindable property to its current value
        /// raises no change.
        /// </summary>
        private void EntrySearch_TextChanged(object sender, TextChangedEventArgs eventArgs)
        {
            this.Text = eventArgs.NewTextValue;
            // The action runs after Text has been updated, so a two-way bound source already holds
            // the new text when the action is called.
            TextChangedAction?.Invoke(sender, eventArgs);
        }

        public Action<object, TextChangedEventArgs> TextChangedAction
        {
            get => ((Action<object, TextChangedEventArgs>)GetValue(TextChangedActionProperty));
            set => SetValue(TextChangedActionProperty, value);
        }

        private static void OnFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._fontFamily = (string)newValue;

            if (control.EntrySearch != null)
            {
                control.EntrySearch.FontFamily = control._fontFamily;
            }
        }

        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._fontSize = (double)newValue;

            if (control.EntrySearch != null)
            {
                control.EntrySearch.FontSize = control._fontSize;
            }
        }

        /// <summary>
        /// The wrapper is setter-only. Reads go through the binding, or GetValue(TextProperty).
        /// </summary>
        public string Text
        {
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// This forwards external changes, such as a view model clearing the search, into the
        /// Entry. When the change came from typing, the Entry already holds the value.
        /// </summary>
        private static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._text = (string)newValue;

            if (control.EntrySearch != null)
            {
                control.EntrySearch.Text = control._text;
            }
        }

        private static void TextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._textColor = (Color)newValue;

            if (control.EntrySearch != null)
            {
                control.EntrySearch.TextColor = control._textColor;
            }
        }

        /// <summary>
        /// The Entry draws its placeholder itself, so the placeholder and its color are simply
        /// forwarded with no text-or-placeholder switching.
        /// </summary>
        private static void OnPlaceholderTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._placeholderText = (string)newValue;

            if (control.EntrySearch != null)
            {
                control.EntrySearch.Placeholder = control._placeholderText;
            }
        }

        private static void OnPlaceholderTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._placeholderColor = (Color)newValue;

            if (control.EntrySearch != null)
            {
                control.EntrySearch.PlaceholderColor = control._placeholderColor;
            }
        }

        /// <summary>
        /// The icon callbacks only touch LabelIcon, so restyling the icon never affects the Entry's
        /// text or events.
        /// </summary>
        private static void IconColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._iconColor = (Color)newValue;

            if (control.LabelIcon != null)
            {
                control.LabelIcon.TextColor = control._iconColor;
            }
        }

        private static void OnIconFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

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
            SearchEntry control = (SearchEntry)bindable;

            control._iconFontSize = (double)newValue;

            if (control.LabelIcon != null)
            {
                control.LabelIcon.FontSize = control._iconFontSize;
            }
        }

        /// <summary>
        /// As in SearchAction, the icon is drawn as label text in the icon font family.
        /// </summary>
        private static void OnIconTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SearchEntry control = (SearchEntry)bindable;

            control._iconText = (string)newValue;

            if (control.LabelIcon != null)
            {
                control.LabelIcon.Text = control._iconText;
            }
        }
    }
}
