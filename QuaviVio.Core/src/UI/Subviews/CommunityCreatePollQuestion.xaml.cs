/*
 * Code-behind for a Xamarin.Forms view whose layout is declared in XAML.
 */
namespace QuaviVio.Core.UI.Subviews {
    public partial class CommunityCreatePollQuestion : global::Xamarin.Forms.ContentView {
        public CommunityCreatePollQuestion() {
            // Builds the XAML layout, so named child elements exist only after this call.
            InitializeComponent();
        }
    }
}
