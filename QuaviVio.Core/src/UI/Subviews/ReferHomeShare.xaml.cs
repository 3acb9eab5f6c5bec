/*
 * Content view whose whole layout comes from its paired XAML markup.
 */
using GarmeRia.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class ReferHomeShare : ContentView
    {
        public ReferHomeShare() {
            // Builds the XAML-declared child elements; this is all construction does.
            InitializeComponent();
        }
    }
}
