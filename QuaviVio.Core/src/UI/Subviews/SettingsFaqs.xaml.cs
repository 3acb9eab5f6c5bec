/*
 * Settings subview based on SettingsViewNoScroll; its constructor loads the layout declared in
 * XAML.
 */
using QuaviVio.Core.UI.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class SettingsFaqs : SettingsViewNoScroll
    {
        
        public SettingsFaqs()
        {
            // Builds the elements declared in XAML, which stay null until this call.
            InitializeComponent();
        }
        
    }
}
