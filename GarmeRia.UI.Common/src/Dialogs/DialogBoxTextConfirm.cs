/*
 * Adds an accept button to the text dialog, with bindable properties for its label, text color and
 * background color. Each property is applied to the private _accept button by a change callback,
 * using the same cast-and-assign pattern as the base classes. A further bindable property holds an
 * Action but has no change callback, so nothing in this class calls or reacts to it.
 */
using System;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Dialogs
{
    public class DialogBoxTextConfirm : DialogBoxText
    {
        /// <summary>
        /// Like the other properties here, AcceptText has no CLR wrapper and is set through
        /// SetValue or a binding.
        /// </summary>
        public static readonly BindableProperty AcceptTextProperty =
            BindableProperty.Create("AcceptText",
                                    typeof(string),
                                    typeof(DialogBoxTextConfirm),
                                    propertyChanged: AcceptTextChanged);

        public static readonly BindableProperty AcceptTextColorProperty =
          BindableProperty.Create("AcceptTextColor",
                                  typeof(Color),
                                  typeof(DialogBoxTextConfirm),
                                  propertyChanged: AcceptTextColorChange);

        /// <summary>
        /// Colors the button itself, not the navigation or footer section around it.
        /// </summary>
        public static readonly BindableProperty AcceptButtonColorProperty =
            BindableProperty.Create("AcceptButtonColor",
                                    typeof(Color),
                                    typeof(DialogBoxTextConfirm),
                                    propertyChanged: AcceptButtonColorChanged);

        public static readonly BindableProperty ClosedActionProperty =
            BindableProperty.Create("CloseAction",
                                    typeof(Action),
                                    typeof(DialogBoxText));

        private Button _accept;

        static void AcceptTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxTextConfirm box = (DialogBoxTextConfirm)bindable;
            box._accept.Text = (string)newValue;
        }

        static void AcceptTextColorChange(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxTextConfirm box = (DialogBoxTextConfirm)bindable;
            box._accept.TextColor = (Color)newValue;
        }

        static void AcceptButtonColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            DialogBoxTextConfirm box = (DialogBoxTextConfirm)bindable;
            box._accept.BackgroundColor = (Color)newValue;
        }
    }
}
