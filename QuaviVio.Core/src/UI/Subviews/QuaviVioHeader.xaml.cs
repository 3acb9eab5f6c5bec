/*
 * A header view built as a Grid whose content comes from its XAML, compiled at build time.
 */
using QuaviVio.Core.Resources.Fonts;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static GarmeRia.UI.Common.Resources.Fonts.Font;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuaviVioHeader : Grid
    {
        public QuaviVioHeader()
        {
            // Builds the children declared in the XAML; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
