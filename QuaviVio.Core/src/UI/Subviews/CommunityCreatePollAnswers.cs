/*
 * A Xamarin.Forms content view whose layout and controls come from its paired XAML.
 */
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Subviews
{
    public partial class CommunityCreatePollAnswers : ContentView
    {
        public CommunityCreatePollAnswers()
        {
            InitializeComponent();
        }
    }
}
