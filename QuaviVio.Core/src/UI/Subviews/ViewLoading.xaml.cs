/*
 * Grid whose layout comes entirely from compiled XAML; the constructor only calls
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewLoading : Grid
    {
        public ViewLoading()
        {
            InitializeComponent();
        }
    }
}
