using System.Windows.Input;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Asks whether to keep the language chosen while signing in or go back to the user's earlier
    /// one. The caller gives the message and what each choice does.
    /// </summary>
    public class DialogChangeLanguageViewModel : ViewModelBase
    {
        private string _message;
        private ICommand _changeNewLangCommand;
        private ICommand _keepPrevLangCommand;
        private ICommand _closeCommand;

        public string Message { get => _message; set => SetProperty(ref _message, value); }

        public ICommand ChangeNewLangCommand { get => _changeNewLangCommand; set => SetProperty(ref _changeNewLangCommand, value); }

        public ICommand KeepPrevLangCommand { get => _keepPrevLangCommand; set => SetProperty(ref _keepPrevLangCommand, value); }

        public ICommand CloseCommand { get => _closeCommand; set => SetProperty(ref _closeCommand, value); }

        public FlowDirection FlowDirection => Translate.FlowDirection;
    }
}
