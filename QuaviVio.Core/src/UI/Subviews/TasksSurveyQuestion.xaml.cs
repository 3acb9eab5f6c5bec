/*
 * Content view loaded from compiled XAML that exposes its Question element's content as
 * QuestionView, or null if Question is absent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TasksSurveyQuestion : ContentView
    {
        public TasksSurveyQuestion()
        {
            InitializeComponent();
        }
        public View QuestionView => Question?.Content;
    }
}
