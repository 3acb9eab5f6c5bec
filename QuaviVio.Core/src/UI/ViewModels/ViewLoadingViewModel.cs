/*
 * An empty view model that adds nothing to ViewModelBase.
 */
using QuaviVio.Core.UI.Subviews;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    public class ViewLoadingViewModel : ViewModelBase
    {
        public ViewLoadingViewModel()
        {

        }
    }
}
