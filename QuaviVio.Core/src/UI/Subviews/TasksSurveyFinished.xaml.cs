/*
 * Code-behind for a XAML-compiled content view whose constructor only loads the layout defined in
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TasksSurveyFinished : ContentView
    {
        public TasksSurveyFinished()
        {
            InitializeComponent();
        }
    }
}
