/*
 * Declares a Xamarin.Forms content view whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityCreatePollReview : ContentView
    {
        #region Constructor

        public CommunityCreatePollReview()
        {
            // Builds the XAML-defined children; named elements stay null until this runs.
            InitializeComponent();
        }

        #endregion
    }
}
