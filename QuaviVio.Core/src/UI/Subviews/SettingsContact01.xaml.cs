/*
 * Settings subview whose constructor builds its layout from the paired XAML markup.
 */
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class SettingsContact01 : QuaviVio.Core.UI.Components.SettingsView
    {
        public SettingsContact01() { InitializeComponent (); }
    }
}
