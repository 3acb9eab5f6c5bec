/*
 * Code-behind for a page body that passes the list item bound to a tapped tile on to its view
 * model, provided a view model is attached.
 */
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TasksHome : QuaviVioBody
    {
        #region Properties

        public TasksHomeViewModel ViewModel
        {
            get
            {
                // Returns null when the binding context is absent or of another type, so callers
                // check it before use.
                return this.BindingContext as TasksHomeViewModel;
            }
        }

        #endregion

        #region Constructors

        public TasksHome()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        public void OnItemSelected(object sender, EventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Senders that are not a Frame are ignored.
                var tile = sender as Frame;
                if (tile != null)
                {
                    // Unlike the as-casts above, this direct cast throws if the tile's context is
                    // another type.
                    var data = (TasksHomeViewModelListItem)tile.BindingContext;
                    this.ViewModel.SurveySelected(data);
                }
            }
        }
        #endregion
    }
}
