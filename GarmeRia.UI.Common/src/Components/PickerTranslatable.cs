/*
 * A Picker subclass that keeps two button label strings in bindable properties. Each property's
 * change handler passes the new value through ToString and writes it back through the property's
 * wrapper. Nothing in this class reads the texts, so they are only held for bindings and other
 * code.
 */
using GarmeRia.UI.Common.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// Picker that holds Done and Cancel button texts as bindable properties, both two-way and
    /// empty by default.
    /// </summary>
    public class PickerTranslatable : Picker
	{
        /// <summary>
        /// With the two-way default, a binding on DoneButtonText also sends values set on the
        /// control back to the bound source.
        /// </summary>
        public static readonly BindableProperty DoneButtonTextProperty =
           BindableProperty.Create(propertyName: "DoneButtonText",
                                   returnType: typeof(string),
                                   declaringType: typeof(PickerTranslatable),
                                   defaultValue:string.Empty,
                                   defaultBindingMode:BindingMode.TwoWay,
                                   validateValue: null,
                                   propertyChanged: DoneButtonTextPropertyChanged);
        

        /// <summary>
        /// Set up like the Done property, with its own change handler.
        /// </summary>
        public static readonly BindableProperty CancelButtonTextProperty =
           BindableProperty.Create(propertyName: "CancelButtonText",
                                   returnType: typeof(string),
                                   declaringType: typeof(PickerTranslatable),
                                   defaultValue: string.Empty,
                                   defaultBindingMode: BindingMode.TwoWay,
                                   validateValue: null,
                                   propertyChanged: CancelButtonTextPropertyChanged
                                   );

        /// <summary>
        /// Setting the wrapper from code goes through the same bindable store as a binding, so both
        /// reach the change handler.
        /// </summary>
        public string DoneButtonText
        {
            get { return (string)GetValue(DoneButtonTextProperty); }
            set { SetValue(DoneButtonTextProperty, value); }
        }


        /// <summary>
        /// This writes the same value back. SetValue with an unchanged value raises no further
        /// change, so the handler does not recurse.
        /// </summary>
        private static void DoneButtonTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PickerTranslatable).DoneButtonText = newValue?.ToString();
        }

        public string CancelButtonText
        {
            get { return (string)GetValue(CancelButtonTextProperty); }
            set { SetValue(CancelButtonTextProperty, value); }
        }
        
        /// <summary>
        /// Works like the Done handler: it writes newValue?.ToString() back, and a null new value
        /// stays null.
        /// </summary>
        private static void CancelButtonTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PickerTranslatable).CancelButtonText = newValue?.ToString();
        }
    }
}
