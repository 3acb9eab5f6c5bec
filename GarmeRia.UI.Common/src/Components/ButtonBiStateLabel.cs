/*
 * Adds tap-to-toggle behaviour to LabelBulletFont by choosing which of two icon strings goes into
 * its inherited Bullet property. A tap flips Selected and then calls StateChanged with the new
 * value. The Selected callback writes SelectedIcon or UnselectedIcon into Bullet. Each icon
 * callback writes only when its icon matches the current state. Unlike ButtonBiState, a null icon
 * is written through to Bullet as it is.
 */
using Xamarin.Forms;
using System;

namespace GarmeRia.UI.Common.Components
{
    public class ButtonBiStateLabel : LabelBulletFont
    {
        public delegate void StateChange(object sender, bool selected);
        /// <summary>
        /// This is a public delegate field, not an event; it receives the sender and the state
        /// after the toggle.
        /// </summary>
        public StateChange StateChanged;
        
        /// <summary>
        /// Because the binding mode is TwoWay, the toggle from a tap is also pushed back to a bound
        /// source.
        /// </summary>
        public static readonly BindableProperty SelectedProperty = BindableProperty.Create("Selected", typeof(bool), typeof(ButtonBiStateLabel), null, BindingMode.TwoWay, propertyChanged: SelectedPropertyChanged);
        public bool Selected { get => (bool)GetValue(SelectedProperty); set => SetValue(SelectedProperty, value); }

        public static readonly BindableProperty SelectedIconProperty = BindableProperty.Create("SelectedIcon", typeof(string), typeof(ButtonBiStateLabel), null, BindingMode.OneWay, 
            propertyChanged: SelectedIconPropertyChanged);
        public string SelectedIcon { get => (string)GetValue(SelectedIconProperty); set => SetValue(SelectedIconProperty, value); }

        public static readonly BindableProperty UnselectedIconProperty = BindableProperty.Create("UnselectedIcon", typeof(string), typeof(ButtonBiStateLabel), null, BindingMode.OneWay, 
            propertyChanged: UnselectedIconPropertyChanged);
        public string UnselectedIcon { get => (string)GetValue(UnselectedIconProperty); set => SetValue(UnselectedIconProperty, value); }

        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonBiStateLabel()
        {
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
            // The setter runs SelectedPropertyChanged, so Bullet already shows the new icon when
            // StateChanged is invoked.
            Selected = !Selected;
            StateChanged?.Invoke(this, Selected);
        }

        /// <summary>
        /// Occurs when the control is selected or de-selected which switches the shown icon between the selected and the unselected icon.
        /// </summary>
        /// <param name="bindable">The changed control.</param>
        /// <param name="oldValue">The old control values.</param>
        /// <param name="newValue">The new control values.</param>
        private static void SelectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiStateLabel control = bindable as ButtonBiStateLabel;

            // Example: with SelectedIcon = "X" and UnselectedIcon = null, deselecting sets Bullet
            // to null and selecting again restores "X".
            if ((bool)newValue)
            {
                control.Bullet = control.SelectedIcon;
            }
            else
            {
                control.Bullet = control.UnselectedIcon;
            }
        }

        private static void SelectedIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiStateLabel control = bindable as ButtonBiStateLabel;

            // While the control is unselected, a new SelectedIcon is only stored; it reaches
            // Bullet on the next switch to selected.
            if(control.Selected)
            {
                control.Bullet = (string)newValue;
            }
        }

        private static void UnselectedIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ButtonBiStateLabel control = bindable as ButtonBiStateLabel;

            // Mirror of the selected case: while selected, a new UnselectedIcon waits until
            // Selected turns false.
            if (!control.Selected)
            {
                control.Bullet = (string)newValue;
            }
        }

    }
}
