/*
 * A phone-number input made of a country-code Picker in a fixed-width left column and a
 * telephone-keyboard Entry filling the rest, with a ContentView behind both. Bindable properties
 * on the grid push values into the inner controls through static change callbacks. The picker's
 * and entry's own change events write back into SelectedCountryCode and Text, which are two-way
 * bindable. Each callback compares the incoming value with the control's current one before
 * writing, so a change travelling out to a binding and back in does not loop. Margin and Padding
 * are redirected to the inner controls rather than applied to the grid itself.
 */
using System;
using System.Collections;

using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// Exposes mostly write-only CLR properties; values are read by bindings through the
    /// BindableProperty fields, not through getters.
    /// </summary>
    public class EntryPhone : Grid
    {
        #region Properties.
        /// <summary>
        /// Fixed width, in device-independent units, of the picker column; the entry column takes
        /// all remaining width.
        /// </summary>
        public static readonly double DefaultPickerSize = 68.0;
        public static readonly Color DefaultBackgroundColor = Color.White;
        /// <summary>
        /// Declared with the same name as the inherited static field, so it hides it; its callback
        /// only runs when a value is set through this EntryPhone.BackgroundColorProperty field.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create( nameof (BackgroundColor),
                                                                                                   typeof (Color),
                                                                                                   typeof (EntryPhone),
                                                                                                   DefaultBackgroundColor,
                                                                                                   BindingMode.OneWay,
                                                                                                   propertyChanged: BackgroundColorChanged );
        /// <summary>
        /// Two-way, so text typed into the inner entry flows out to a bound view model through
        /// EntryTextChanged.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create( nameof (Text),
                                                                                        typeof (string),
                                                                                        typeof (EntryPhone),
                                                                                        null,
                                                                                        BindingMode.TwoWay,
                                                                                        propertyChanged: TextChanged );
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create( nameof (Placeholder),
                                                                                               typeof (string),
                                                                                               typeof (EntryPhone),
                                                                                               null,
                                                                                               BindingMode.OneWay,
                                                                                               propertyChanged: PlaceholderChanged );
        /// <summary>
        /// Registered without a matching CLR property, so it can only be set by binding or
        /// SetValue; the list becomes the picker's items.
        /// </summary>
        public static readonly BindableProperty CountryCodesProperty = BindableProperty.Create( "CountryCodes",
                                                                                                typeof (IList),
                                                                                                typeof (EntryPhone),
                                                                                                null,
                                                                                                BindingMode.OneWay,
                                                                                                propertyChanged: CountryCodesChanged );
        /// <summary>
        /// An index of -1 means no country code is selected, matching the picker's own convention.
        /// </summary>
        public static readonly int DefaultSelectedIndex = -1;
        public static readonly BindableProperty SelectedCountryCodeProperty = BindableProperty.Create( nameof (SelectedCountryCode),
                                                                                                       typeof (int),
                                                                                                       typeof (EntryPhone),
                                                                                                       DefaultSelectedIndex,
                                                                                                       BindingMode.TwoWay,
                                                                                                       propertyChanged: SelectedCountryCodeChanged );
        public static readonly Thickness DefaultMargin = new Thickness( 0.0 );
        /// <summary>
        /// Declared under the name Margin on this type; its value goes to the background view,
        /// while the grid's own inherited margin is left as the constructor sets it.
        /// </summary>
        public static readonly BindableProperty MarginProperty = BindableProperty.Create( nameof (Margin),
                                                                                          typeof (Thickness),
                                                                                          typeof (EntryPhone),
                                                                                          DefaultMargin,
                                                                                          propertyChanged: MarginChanged );
        public static readonly Thickness DefaultPadding = new Thickness( 0.0 );
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create( nameof (Padding),
                                                                                           typeof (Thickness),
                                                                                           typeof (EntryPhone),
                                                                                           DefaultPadding,
                                                                                           propertyChanged: PaddingChanged );
        /// <summary>
        /// Internal rather than private, so other code in the same assembly can reach the inner
        /// controls directly.
        /// </summary>
        internal Picker _picker;
        internal Entry _entry;
        private ContentView _view;
        #endregion

        #region Constructors.
        public EntryPhone()
        {
            _picker               = new Picker();
            _picker.HorizontalOptions = LayoutOptions.Center;
            _picker.VerticalOptions = LayoutOptions.Center;
            _picker.Margin = new Thickness( 0.0 );

            _entry                = new Entry();
            _entry.HorizontalOptions = LayoutOptions.Fill;
            _entry.VerticalOptions = LayoutOptions.Center;
            _entry.Keyboard = Keyboard.Telephone;
            _entry.Margin = new Thickness( 0, 0 ,1, 0 );

            _view                 = new ContentView();
            _view.HorizontalOptions = LayoutOptions.Fill;
            _view.VerticalOptions = LayoutOptions.Fill;
            _view.Margin = DefaultMargin;

            BackgroundColor = Color.Transparent;
            ColumnSpacing = 0.0;
            // Two columns: the picker's fixed 68-unit width and a star column that gets whatever
            // width is left over.
            ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( DefaultPickerSize ) });
            ColumnDefinitions.Add( new ColumnDefinition { Width = GridLength.Star} );

            // Only on Android does the background view take the white default colour; elsewhere it
            // stays transparent, and SetBackgroundColor keeps the same platform split.
            _view.BackgroundColor = Xamarin.Forms.Device.RuntimePlatform == "Android" ? DefaultBackgroundColor : Color.Transparent;

            _picker.BackgroundColor = DefaultBackgroundColor;
            _picker.SelectedIndex = -1;
            _picker.SelectedIndexChanged += PickerSelectedIndexChanged;

            _entry.BackgroundColor = DefaultBackgroundColor;
            _entry.TextChanged += EntryTextChanged;

            // The view is added first and spans columns 0 to 2, so it is drawn behind the picker
            // and the entry across the whole row.
            Children.Add( _view,   0, 2, 0, 1 ); 
            Children.Add( _picker, 0, 0 );
            Children.Add( _entry,  1, 0 );

            // These go to the hiding Margin and Padding properties; both values equal the
            // registered defaults, so no change callback runs and the margins set on each inner
            // control above stay in effect.
            Margin = new Thickness( 0.0 );
            Padding = new Thickness( 0.0 );
        }
        #endregion

        #region Eventhandlers.
        private void PickerSelectedIndexChanged( object    sender,
                                                 EventArgs e )
        {
            // Feeds the picker's choice back out through the two-way property;
            // SelectedCountryCodeChanged then sees equal indexes and does not write to the picker
            // again.
            SelectedCountryCode = _picker.SelectedIndex;
        }

        private void EntryTextChanged( object               sender,
                                       TextChangedEventArgs e )
        {
            // Example: typing "5" sets Text to "5"; TextChanged finds the entry already holds "5"
            // and skips the write, so the update does not bounce back into the entry.
            Text = e.NewTextValue;
        }
        #endregion

        #region Properties. 
        private static void BackgroundColorChanged( BindableObject bindable,
                                                    object         oldValue,
                                                    object         newValue )
        {
            SetBackgroundColor((EntryPhone)bindable, (Color)newValue);
        }

        /// <summary>
        /// Colours the picker and the entry on every platform, but the background view only on
        /// Android, so on other platforms it stays transparent.
        /// </summary>
        private static void SetBackgroundColor( EntryPhone entry, Color color )
        {
            entry._picker.BackgroundColor = color;
            entry._entry.BackgroundColor = color;
            if( Xamarin.Forms.Device.RuntimePlatform == "Android" ) entry._view.BackgroundColor = color;
        }
        
        public string Text
        {
            set => SetValue(TextProperty, value);
        }
        private static void TextChanged( BindableObject bindable,
                                         object         oldValue,
                                         object         newValue )
        {
            // A pattern check rather than a cast, so a different bindable object makes the
            // callback return quietly instead of throwing.
            if( !( bindable is EntryPhone entry ) ) return;
            
            // Writes only when the values differ, null included: null against "", "" against null,
            // and "1" against "12" all write, while equal strings or two nulls do not.
            if( ( newValue == null && entry._entry.Text != null ) 
             || ( newValue != null && entry._entry.Text == null ) 
             || ( newValue != null && ( (string)newValue ).Equals( entry._entry.Text ) == false ) )
            {
                entry._entry.Text = (string)newValue;
            }
        }
    
        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue( PlaceholderProperty, value );
        }
        
        private static void PlaceholderChanged( BindableObject bindable,
                                                object         oldValue,
                                                object         newValue )
        {
            ( (EntryPhone)bindable ).     _entry.Placeholder = (string)newValue;
        }

        /// <summary>
        /// Replacing the list swaps the picker's items; SelectedCountryCode is still an index into
        /// whichever list is current.
        /// </summary>
        private static void CountryCodesChanged( BindableObject bindable,
                                                object         oldValue,
                                                object         newValue )
        {
            ( (EntryPhone)bindable )._picker.ItemsSource =( IList )newValue;
        }

        public int SelectedCountryCode
        {
            set => SetValue( SelectedCountryCodeProperty, value );
        }

        private static void SelectedCountryCodeChanged( BindableObject bindable,
                                                        object         oldValue,
                                                        object         newValue )
        {
            EntryPhone entry = (EntryPhone)bindable;

            // Same guard as TextChanged: the picker is written to only when the index differs, so
            // its SelectedIndexChanged event is not raised again by a value that came from it.
            if(entry._picker.SelectedIndex != (int)newValue) entry._picker.SelectedIndex = (int)newValue;
        }

        public new Thickness Margin
        {
            set => SetValue( MarginProperty, value );
        }
        private static void MarginChanged( BindableObject bindable,
                                           object         oldValue,
                                           object         newValue )
        {
            SetMargin((EntryPhone)bindable, (Thickness)newValue);
        }

        private static void SetMargin(EntryPhone entry, Thickness margin)
        {
            // Only the background view gets the margin, so the picker and entry move with it but
            // are not inset from it.
            entry._view.Margin = margin;
        }

        public new Thickness Padding
        {
            set => SetValue( PaddingProperty, value );
        }
        
        private static void PaddingChanged( BindableObject bindable,
                                            object         oldValue,
                                            object         newValue )
        {
            SetPadding((EntryPhone)bindable, (Thickness)newValue);
        }

        /// <summary>
        /// Splits the padding between the inner controls: the picker gets every side except Left,
        /// and the entry gets Left, Top and Bottom with its right margin fixed at 1.
        /// </summary>
        private static void SetPadding( EntryPhone entry, Thickness padding )
        {
            // Example: padding (8,4,8,4) gives the picker margin (0,4,8,4) and the entry margin
            // (8,4,1,4).
            entry._picker.Margin = new Thickness( 0, padding.Top, padding.Right, padding.Bottom );
            entry._entry.Margin = new Thickness( padding.Left, padding.Top, 1, padding.Bottom );
        }

        #endregion
    }
}
