using Xamarin.Forms.Xaml;
using Xamarin.Forms; 

namespace GarmeRia.Package.Survey.Subviews
{
    [XamlFilePath(@"Subviews\QuestionGetPhoneType.xaml")]
    public partial class QuestionGetPhoneType : ContentView       
    {
        public QuestionGetPhoneType()
        {
            InitializeComponent();
        }
    }
}
