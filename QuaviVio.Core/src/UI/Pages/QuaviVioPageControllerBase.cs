/*
 * Shared controller behavior for header/body/footer pages. FlowDirection follows the translator's
 * current direction on construction, load, appearing and language change. While the page is
 * visible, between OnAppearing and OnDisappearing, it listens for NavActionMessage and
 * LanguageChangeMessage and pushes back and close flags into whichever header and footer view
 * models are bound. Dialogs are shown by putting a built view into a dialog background and
 * assigning it to PageHeaderBodyFooter.SystemMessage; setting it back to null from a close or
 * accept command dismisses them. Deep-link and refresh hooks are virtual, with defaults that
 * simply succeed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Services;
using GarmeRia.Package.Translator;
using Xamarin.Forms;
using GarmeRia.Core;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.Messaging.Common.Model;
using QuaviVio.Core.UI.Messages;

namespace QuaviVio.Core.UI.Pages
{
    public abstract class QuaviVioPageControllerBase : HeaderBodyFooterPageController, IDeepLinkController, ISystemInterruptController
    {
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private readonly QuaviVioService _quaviVioService;

        /// <summary>
        /// A null service throws ArgumentNullException. FlowDirection is set here and reapplied
        /// later, so a language switch while the controller exists still changes layout direction.
        /// </summary>
        public QuaviVioPageControllerBase(IMessagingService messagingService, IViewFactory viewFactory, QuaviVioService quaviVioService)
        {
            _messagingService = messagingService ?? throw new System.ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new System.ArgumentNullException(nameof(viewFactory));
            _quaviVioService = quaviVioService ?? throw new System.ArgumentNullException(nameof(quaviVioService));

            FlowDirection = Translate.FlowDirection;
        }

        public override void OnLoad()
        {
            base.OnLoad();
            FlowDirection = Translate.FlowDirection;
        }

        public override void OnAppearing()
        {
           base.OnAppearing();
            FlowDirection = Translate.FlowDirection;
            // These work for header and footer...
            _messagingService.Subscribe<NavActionMessage>(this, NavActionMessageHandler);
            _messagingService.Subscribe<LanguageChangeMessage>(this, LanguageChangeMessageHandler);
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            _messagingService.Unsubscribe<NavActionMessage>(this);
            _messagingService.Unsubscribe<LanguageChangeMessage>(this);
        }

        /// <summary>
        /// After updating ViewModels, need to refresh view
        /// </summary>
        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);

            // Besides BackButtonAvailable, footer navigation is shown only when neither close nor
            // back is showing. showClose starts false and is assigned inside the header's
            // UI-thread callback; the footer callback reads whatever value it holds when that
            // callback runs.
            if (propertyName == nameof(IsBackAvailable))
            {
                var showClose = false;
                var headerViewModel = PageHeaderBodyFooter?.Header?.BindingContext as QuaviVioHeaderViewModel;
                if (headerViewModel != null)
                {
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        headerViewModel.BackButtonAvailable = IsBackAvailable;
                        showClose = headerViewModel.ShowClose;
                    });
                }

                var footerViewModel = PageHeaderBodyFooter?.Footer?.BindingContext as QuaviVioFooterViewModel;
                if (footerViewModel != null)
                {
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        footerViewModel.BackButtonAvailable = IsBackAvailable;
                        footerViewModel.ShowNavigation = !showClose && !footerViewModel.BackButtonAvailable;
                    });
                }
            }
        }

        /// <summary>
        /// Virtual method to auto refresh when navigating backwards in RedeemPage
        /// </summary>
        /// <returns></returns>
        public virtual async Task RefreshPageDataAsync()
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// The header gets both the close and back flags; the footer gets back and shows navigation
        /// only when both are false. For example, ShowBack=false with ShowClose=false gives
        /// ShowNavigation=true, and either flag true hides it. QuaviVioFooterLoginViewModel is
        /// tried only when the footer is not a QuaviVioFooterViewModel.
        /// </summary>
        public virtual void NavActionMessageHandler(IMessagingService msgService, NavActionMessage msg)
        {
            var headerViewModel = PageHeaderBodyFooter?.Header?.BindingContext as QuaviVioHeaderViewModel;
            if (headerViewModel != null)
            {
                headerViewModel.ShowClose = msg.ShowClose;
                headerViewModel.BackButtonAvailable = msg.ShowBack;
            }

            var footerViewModel = PageHeaderBodyFooter?.Footer?.BindingContext as QuaviVioFooterViewModel;
            if (footerViewModel != null)
            {
                footerViewModel.BackButtonAvailable = msg.ShowBack;
                footerViewModel.ShowNavigation = !msg.ShowBack && !msg.ShowClose;
            }
            else
            {
                var footerLoginViewModel = PageHeaderBodyFooter?.Footer?.BindingContext as QuaviVioFooterLoginViewModel;
                if (footerLoginViewModel != null)
                { 
                    footerLoginViewModel.BackButtonAvailable = msg.ShowBack;
                    footerLoginViewModel.ShowNavigation = !msg.ShowBack && !msg.ShowClose;
                }
            }
        }

        private void LanguageChangeMessageHandler(IMessagingService msgService, LanguageChangeMessage msg)
        {
            FlowDirection = Translate.FlowDirection;
        }

        /// <summary>
        /// Only one system message is shown at a time: if one is already showing, it logs an error
        /// and returns false without replacing it, otherwise it returns true. A null title becomes
        /// a single space, and a null message or accept text falls back to the translated defaults.
        /// Accept clears the dialog before running the optional command with a null parameter.
        /// </summary>
        public virtual bool SystemInterruptMessage(string alertTitle, string alertMessage, string acceptText, ICommand acceptCommand = null)
        {
            if (PageHeaderBodyFooter.ShowingSystemMessage)
            {
                Log.Error($"PageHeaderBodyFooter.ShowingSystemMessage is true, should not display new alert message {alertMessage}");
                return false;
            }

            var layout = QuaviVioAlertExtensions.CreateDialogBackground();
            layout.Content = _viewFactory.GetView<SystemNotificationDialogViewModel>(vm =>
            {
                vm.CloseCommand = new Command(() =>
                {
                    PageHeaderBodyFooter.SystemMessage = null;
                });
                vm.Title = alertTitle ?? " ";
                vm.MessageHtml = alertMessage ?? QuickTranslate.DialogError;
                vm.AcceptText = acceptText ?? QuickTranslate.DialogOk;
                vm.AcceptCommand = new Command(() =>
                {
                    PageHeaderBodyFooter.SystemMessage = null;
                    acceptCommand?.Execute(null);
                });
            });
            PageHeaderBodyFooter.SystemMessage = layout;

            return true;
        }

        /// <summary>
        /// The default accepts every deep link by returning true; RedeemPageController overrides it
        /// to warn first while an alert is up.
        /// </summary>
        public virtual Task<bool> PerformDeepLinkAsync(string navRoute, IDictionary<string, string> info)
        {
            return Task.FromResult(true);
        }
        
        /// <summary>
        /// Does not check ShowingSystemMessage, so it replaces any message already set. Yes clears
        /// the dialog and then runs yesAction off the UI thread; No only clears it.
        /// </summary>
        public virtual void ShowGenericRedirectWarning(Action yesAction)
        {
            var layout = QuaviVioAlertExtensions.CreateDialogBackground();
            layout.Content = _viewFactory.GetView<SystemNotificationWarnDialogViewModel>(vm =>
            {
                vm.CloseCommand = new Command(() =>
                {
                    PageHeaderBodyFooter.SystemMessage = null;
                });
                vm.Title = Translate.GetTranslation("common.othertask_dialog_title", "Other Task / Redirect");
                vm.MessageHtml = Translate.GetTranslation("common.othertask_dialog_text", "You are being directed to another section of the app. Are you sure you would liketo proceed? Are you sure you would like to leave what you are currently doing?");
                vm.AcceptText = QuickTranslate.DialogYes;
                vm.AcceptCommand = new Command(() =>
                {
                    PageHeaderBodyFooter.SystemMessage = null;
                    ThreadHelper.RunOffUiThread(yesAction);
                }); ;
                vm.CloseText = QuickTranslate.DialogNo;
            });
            PageHeaderBodyFooter.SystemMessage = layout;
        }

        /// <summary>
        /// Closes through the view model's CloseDialog command, which clears SystemMessage.
        /// </summary>
        public virtual void ShowRateAppDialog()
        {
            var layout = QuaviVioAlertExtensions.CreateDialogBackground();
            layout.Content = _viewFactory.GetView<DialogRateAppViewModel>(vm =>
            {
                vm.CloseDialog = new Command(() =>
                {
                    PageHeaderBodyFooter.SystemMessage = null;
                });
            });
            PageHeaderBodyFooter.SystemMessage = layout;
        }

        /// <summary>
        /// Hands this page's PageHeaderBodyFooter and the service to the app's upgrade display.
        /// </summary>
        public virtual void ShowUpdatePrompt()
        {
            QuaviVioApp.ShowAppUpgrade(PageHeaderBodyFooter, _quaviVioService);
        }
    }
}
