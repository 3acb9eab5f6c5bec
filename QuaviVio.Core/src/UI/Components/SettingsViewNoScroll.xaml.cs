/*
 * Content view that shows whatever view is assigned to its Body bindable property inside its
 * SettingsBody element, swapping the content on each change.
 */
using GarmeRia.Package.Translator;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Components
{
    public partial class SettingsViewNoScroll : ContentView
    {
        /// <summary>
        /// Any change to Body, whether set directly, through a binding or through a style, flows
        /// through OnBodyChanged. The default of null leaves SettingsBody untouched until Body is
        /// first set.
        /// </summary>
        public static readonly BindableProperty BodyProperty =
          BindableProperty.Create(
            propertyName: "Body",
            returnType: typeof(View),
            declaringType: typeof(SettingsViewNoScroll),
            defaultValue: null,
            propertyChanged: OnBodyChanged);

        public View Body
        {
            get { return (View)GetValue(BodyProperty); }
            set { SetValue(BodyProperty, value); }
        }

        public SettingsViewNoScroll()
        {
            // Must run before any Body change reaches OnBodyChanged, which reads SettingsBody.
            InitializeComponent();
        }

        private static void OnBodyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SettingsViewNoScroll)bindable;
            // Setting Body back to null clears SettingsBody's content.
            control.SettingsBody.Content = (View)newValue;
        }
    }
}
