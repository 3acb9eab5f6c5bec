/*
 * Implements a tappable toggle drawn as a Frame around a single Label that shows one of two icon
 * strings. Each tap flips Selected and then notifies StateChanged with the new value; because
 * Selected is TwoWay, the flip also flows back to a bound source. The property-changed callbacks
 * copy font and color settings onto the inner label. Icon text goes through SetIcon, which shows
 * only the icon that belongs to the current Selected state. An icon set for the other state is
 * stored but stays hidden until Selected changes.
 */
using Xamarin.Forms;
using System;

namespace GarmeRia.UI.Common.Components
{
    public class ButtonBiState: Frame
    {
        /// <summary>
        /// StateChanged is a public delegate field rather than an event, so outside code can add
        /// handlers with += or replace them all with =.
        /// </summary>
        public delegate void StateChange(object sender, bool selected);

        public StateChange StateChanged;
        public static FontAttributes DefaultFontAttributes => FontAttributes.None;        

        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(
            "FontAttributes", typeof(FontAttributes), typeof(ButtonBiState), DefaultFontAttributes, BindingMode.OneWay, propertyChanged: OnFontAttributesChanged);        

        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(
            "FontFamily", typeof(string), typeof(ButtonBiState), null, BindingMode.OneWay, propertyChanged: FontFamilyPropertyChanged);

        /// <summary>
        /// The default size is looked up once, when the static field is initialised. The label
        /// keeps its own default until FontSize is set, since the default value never runs the
        /// callback.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            "FontSize", typeof(double), typeof(ButtonBiState), Xamarin.Forms.Device.GetNamedSize(NamedSize.Default, typeof(Label)), BindingMode.OneWay, propertyChanged: FontSizePropertyChanged);

        /// <summary>
        /// This property drives the label's TextColor through BulletColorPropertyChanged.
        /// </summary>
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create("IconColor", typeof(Color), typeof(ButtonBiState), default(Color), BindingMode.OneWay, propertyChanged: BulletColorPropertyChanged);

        public static readonly BindableProperty IconSelectedProperty = BindableProperty.Create("IconSelected", typeof(string), typeof(ButtonBiState), null, BindingMode.OneWay, 
            propertyChanged: SelectedIconPropertyChanged);
        /// <summary>
        /// Read-only CLR access; values are assigned with SetValue or through bindings.
        /// </summary>
        public string IconSelected => (string)GetValue(IconSelectedProperty);

        public static readonly BindableProperty IconUnselectedProperty = BindableProperty.Create("IconUnselected", typeof(string), typeof(ButtonBiState), null, BindingMode.OneWay, 
            propertyChanged: UnselectedIconPropertyChanged);
        public string IconUnselected => (string)GetValue(IconUnselectedProperty);


        public static readonly BindableProperty SelectedProperty = BindableProperty.Create("Selected", typeof(bool), typeof(ButtonBiState), null, BindingMode.TwoWay, 
            propertyChanged: SelectedPropertyChanged);
        public bool Selected { get => (bool)GetValue(SelectedProperty); set => SetValue(SelectedProperty, value); }


        private readonly Label _iconLabel;

        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonBiState()
        {
            // FontAttributes is set here because the bindable property's default never passes
            // through OnFontAttributesChanged.
            _iconLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontAttributes = DefaultFontAttributes
            };

            Content = _iconLabel;
            
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.NumberOfTapsRequired = 1;
            tapGestureRecognizer.Tapped += ButtonTapped;
            
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Occurs when the button is tapped by a user.
        /// </summary>
        /// <param name="sender">Object that triggered the tapped event.</param>
        /// <param name="e">Parameters that relate to the tapped event.</param>
        private void ButtonTapped(object sender, EventArgs e)
        {
            // Toggling always changes the value, so SelectedPropertyChanged runs and swaps the
            // icon before StateChanged sees the new state.
            Selected = !Selected;
            StateChanged?.Invoke(this, Selected);
        }

        private static void OnFontAttributesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiState control = (ButtonBiState)bindable;
            FontAttributes fontAttributes = (FontAttributes)newValue;
            
            control._iconLabel.FontAttributes = fontAttributes;
        }

        private static void FontFamilyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonBiState)bindable)._iconLabel.FontFamily = (string)newValue;
        }

        private static void FontSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiState control = (ButtonBiState)bindable;
            double fontSize = (double)newValue;
            
            control._iconLabel.FontSize = fontSize;
        }

        private static void BulletColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiState control = bindable as ButtonBiState;
            Color color = (Color)newValue;

            if (control._iconLabel != null)
            {
                control._iconLabel.TextColor = color;
            }
        }

        private static void SelectedIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiState control = bindable as ButtonBiState;

            // The selected icon is shown only while Selected is true; otherwise it is stored and
            // picked up when SelectedPropertyChanged runs.
            if(control.Selected)
            {
                SetIcon(control, (string)oldValue, (string)newValue);
            }
        }

        private static void UnselectedIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiState control = bindable as ButtonBiState;

            if (!control.Selected)
            {
                SetIcon(control, (string)oldValue, (string)newValue);
            }
        }

        /// <summary>
        /// There are three cases: an old non-null value with a new null value clears the text; a
        /// new non-null value replaces the text; and when both are null the current text is left
        /// untouched.
        /// </summary>
        private static void SetIcon(ButtonBiState biState, string oldValue, string newValue)
        {
            if(oldValue != null && newValue == null)
            {
                biState._iconLabel.Text = null;
            } else if (newValue != null)
            {
                string fontFamily = newValue;
                biState._iconLabel.Text = fontFamily;
            } 
        }

        /// <summary>
        /// The icon of the state being left is passed as oldValue and the icon of the state being
        /// entered as newValue. Example: with IconSelected = "A" and IconUnselected = null,
        /// Selected turning false calls SetIcon("A", null), which clears the label. If both icons
        /// are null, the label keeps whatever text it had.
        /// </summary>
        private static void SelectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiState control = bindable as ButtonBiState;

            bool selected = (bool)newValue;

            if(selected)
            {
                SetIcon(control, control.IconUnselected, control.IconSelected);
            } else
            {
                SetIcon(control, control.IconSelected, control.IconUnselected);
            }
        }
    }
}
