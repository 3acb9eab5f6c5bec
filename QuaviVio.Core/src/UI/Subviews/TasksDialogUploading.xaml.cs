/*
 * Code-behind for a XAML-defined dialog that adds no behavior to its DialogQuaviVio base.
 */
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TasksDialogUploading : UI.Components.DialogQuaviVio
    {
        public TasksDialogUploading()
        {
            // Builds the layout from the compiled XAML; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
