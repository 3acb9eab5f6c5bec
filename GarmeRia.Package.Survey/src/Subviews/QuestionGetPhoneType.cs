/*
 * Hosts the phone-type question view, whose layout InitializeComponent builds from its XAML.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms; 

namespace GarmeRia.Package.Survey.Subviews
{
    public partial class QuestionGetPhoneType : ContentView       
    {
        public QuestionGetPhoneType()
        {
            InitializeComponent();
        }
    }
}
