/*
 * A content view with compiled XAML that does nothing beyond loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityHome : ContentView
    {
        public CommunityHome()
        {

            // Builds the children defined in XAML; named elements are null before this.
            InitializeComponent();
        }
    }
}
