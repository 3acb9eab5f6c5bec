using System;
using GarmeRia.Core;
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Extensions;
using GarmeRia.UI.PagesWithSubviews.Pages;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Components
{
    /// <summary>
    /// The app's dialogs on a page: each is shown in the page's alert layer over a dimmed
    /// background, and every button first hides the dialog, then runs its action.
    /// </summary>
    public static class QuaviVioAlertExtensions
    {
        /// <summary>
        /// The dimmed layer a dialog is placed in (as its Content).
        /// </summary>
        public static ContentView CreateDialogBackground()
        {
            return new ContentView()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#80000000"),
                Padding = new Thickness(0)
            };
        }

        /// <summary>
        /// The layer carries the dialog's view model, so the page controller loads that view
        /// model with the page when the alert is placed.
        /// </summary>
        public static void ShowAlert(this PageBase page, View dialog)
        {
            var layout = CreateDialogBackground();
            layout.BindingContext = dialog.BindingContext;
            layout.Content = dialog;
            page.ShowCustomAlert(layout);
        }

        /// <summary>
        /// A message dialog with one button; both the button and the close icon hide it.
        /// </summary>
        public static DialogQuaviVioMessageAction CreateQuaviVioMessageAction(this PageBase page, string title, string message, string style, string buttonText)
        {
            return new DialogQuaviVioMessageAction()
            {
                Style = Application.Current.GetResourceStyle(style),
                TitleText = title,
                MessageText = message,
                ButtonText = buttonText,
                ButtonCommand = new Command(() => page.HideAlert()),
                CloseCommand = new Command(() => page.HideAlert())
            };
        }

        public static void ShowDialogAccept(this PageBase page, string title, string message, string ok, Action closeAction = null, Action okAction = null, string style = "GeoDialogInfoAccept")
        {
            var dialog = page.CreateQuaviVioMessageAction(title, message, style, ok);
            dialog.CloseCommand = new Command(() =>
            {
                page.HideAlert();
                closeAction?.Invoke();
            });
            dialog.ButtonCommand = new Command(() =>
            {
                page.HideAlert();
                okAction?.Invoke();
            });
            page.ShowAlert(dialog);
        }

        /// <summary>
        /// Two buttons: yes on the left, no on the right. A dialog without a no answer puts the
        /// third answer on the right.
        /// </summary>
        public static void ShowDialogChoose(this PageBase page, string title, string message, string yesResponse, Action chooseYes = null, string noResponse = null, Action chooseNo = null, Action closeAction = null, string style = "GeoDialogInfoChoose", string thirdResponse = null, Action chooseThird = null, string automationId = null)
        {
            var rightAction = noResponse != null ? chooseNo : chooseThird;
            var dialog = new DialogQuaviVioChoose()
            {
                Style = Application.Current.GetResourceStyle(style),
                AutomationId = automationId,
                TitleText = title,
                MessageText = message,
                LeftButtonText = yesResponse,
                RightButtonText = noResponse ?? thirdResponse,
                LeftButtonCommand = new Command(() =>
                {
                    page.HideAlert();
                    chooseYes?.Invoke();
                }),
                RightButtonCommand = new Command(() =>
                {
                    page.HideAlert();
                    rightAction?.Invoke();
                }),
                CloseCommand = new Command(() =>
                {
                    page.HideAlert();
                    closeAction?.Invoke();
                })
            };
            page.ShowAlert(dialog);
        }

        /// <summary>
        /// Dismissing the error either way runs closeAction.
        /// </summary>
        public static void ShowDialogError(this PageBase page, string title, string message, Action closeAction = null)
        {
            page.ShowDialogAccept(title, message, QuickTranslate.DialogOk, closeAction, closeAction, "GeoDialogErrorAccept");
        }

        public static void ShowDialogInfo(this PageBase page, string title, string message)
        {
            page.ShowDialogAccept(title, message, QuickTranslate.DialogOk, null, null, "GeoDialogInfoAccept");
        }

        /// <summary>
        /// An error of the app itself (an answer the code does not expect): logged, then shown.
        /// </summary>
        public static void ShowDialogSystemError(this PageBase page, string title, string message, Exception ex = null)
        {
            Log.Error($"{title} {message}", ex);
            page.ShowDialogError(title, message);
        }

        /// <summary>
        /// A failed request: no connection when the request never reached the server, otherwise
        /// the generic network error, unless the caller gives its own texts.
        /// </summary>
        public static void ShowNetworkError(this PageBase page, IResponse response, string title = null, string message = null, Action closeAction = null)
        {
            Log.Warning($"Network request failed with HTTP code {response?.HttpCode}", response?.NetworkEx);
            var text = message ?? (response?.NetworkEx != null ? QuickTranslate.ErrorNoNetworkText : QuickTranslate.ErrorNetworkGenericText);
            page.ShowDialogError(title ?? QuickTranslate.DialogError, text, closeAction);
        }
    }
}
