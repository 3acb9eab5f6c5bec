/*
 * Dialog built on DialogQuaviVio whose constructor only loads the layout declared in its XAML.
 */
using QuaviVio.Core.UI.Subviews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class DialogCashOut : QuaviVio.Core.UI.Components.DialogQuaviVio
    {        
        public DialogCashOut()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
