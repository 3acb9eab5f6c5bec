/*
 * Code-behind for the location question's view; its constructor only loads the compiled XAML
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeRia.Package.Survey.Subviews
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class QuestionGetLocation : ContentView
    {
        public QuestionGetLocation()
        {
            InitializeComponent();
        }
    }
}
