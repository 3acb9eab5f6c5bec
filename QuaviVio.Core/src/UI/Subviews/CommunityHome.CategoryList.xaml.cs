/*
 * Defines the code side of a Xamarin.Forms content view whose layout comes from XAML compiled at
 * build time; the constructor only loads that markup.
 */
using QuaviVio.Core.Resources.Fonts;
using GarmeRia.Core.Helpers;
using GarmeRia.UI.Common.Resources.Fonts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeRia.Package.Translator.Processors;
using QuaviVio.Core.UI.Components;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.Common.ExtensionsXaml;
using GarmeRia.Package.Translator;

namespace QuaviVio.Core.UI.Subviews
{
    ///<Summary>
    ///CommunityHome Page
    ///</Summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityHome : ContentView
    {
 public CommunityHome()
 {
  // Builds the controls declared in the XAML, so any code that uses named elements must run after
  // this call.
  this.InitializeComponent ();
 }
    }
}
