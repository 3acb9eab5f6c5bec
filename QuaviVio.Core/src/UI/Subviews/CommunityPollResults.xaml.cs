/*
 * Registers itself with a CommunityPollResultsViewModel context, keeps the graph's height at two
 * thirds of the view's width, and exposes its web view and picker focus.
 */
using System.ComponentModel;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Mobile.Web.Components;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityPollResults : ContentView
    {
        public WebViewHybrid WebView => wvh;
        
        public CommunityPollResults()
        {
            InitializeComponent();

            // On iOS the picker commits a selection only when the user finishes scrolling.
            Picker.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUpdateMode(UpdateMode.WhenFinished);
            
            this.PropertyChanged += PropertyHasChanged;
        }
        
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            CommunityPollResultsViewModel viewModel = this.BindingContext as CommunityPollResultsViewModel;
            if (viewModel != null)
            {
                // Gives the view model a reference back to this view, such as for
                // SetFocusToPicker.
                viewModel.View = this;
            }
        }

        void PropertyHasChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skips widths not yet laid out; a width of 300 gives a graph height of 200.
            if (e.PropertyName == "Width" && Width > 0)
            {
                Graph.HeightRequest = Width * 2 / 3;
            }
        }

        public void SetFocusToPicker()
        {
            Picker.Focus();
        }
        
    }
}
