/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time and shown in
 * designers.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using QuaviVio.Core;
using QuaviVio.Core.Language;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(true)]
    public partial class CommunityHome : ContentView
    {
        public CommunityHome()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
