/*
 * Defines a choice dialog whose content is declared in XAML compiled at build time.
 */
namespace QuaviVio.Core.UI.Subviews
{
    using UI.Components;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DialogChangeLanguage : DialogQuaviVioChoose
    {
        public DialogChangeLanguage() : base()
        {
            // Loads the XAML-declared elements after the base constructor has run.
            InitializeComponent();
        }
    }
}
