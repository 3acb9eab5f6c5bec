/*
 * Runs the community page by filling its header, body, footer and loading slots from the view
 * factory when it loads. It then routes user actions and page events to the current body. The
 * header's close command returns to the community home view, but it asks for confirmation first
 * while a poll-creation subview is in the body. The back button and data refreshes are passed to
 * the body's view model. IsBackAvailable changes are copied to the header and footer view models.
 * Deep links are held behind a warning while a poll is being created.
 */
using GarmeRia.Core;
using GarmeRia.UI.PagesWithSubviews.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using GarmeRia.Messaging.Common.Services;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using System.Collections.Generic;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Device.Extensions;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Package.Translator;

namespace QuaviVio.Core.UI.Pages
{
    public class CommunityPageController : QuaviVioPageControllerBase
    {
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private readonly QuaviVioService _quaviVioService;
        /// <summary>
        /// Assigned by the footer factory callback in OnLoad, so it stays null until OnLoad has
        /// run.
        /// </summary>
        private QuaviVioFooterViewModel _footerViewModel;

        public CommunityPageController(IViewFactory viewFactory, IMessagingService messagingService, QuaviVioService quaviVioService) : base(messagingService, viewFactory, quaviVioService)
        {
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
        }
        public override void OnLoad()
        {
            base.OnLoad();

            // The factory callback configures the header view model before the view is returned,
            // so CloseCommand is set before the header is shown.
            View header = this._viewFactory.GetView<QuaviVioHeaderViewModel>(vm =>
            {
                // The type checks are on the body view itself, so they see whichever subview is
                // showing when close is tapped, not the one present at load time.
                vm.CloseCommand = new Command(() =>
                {
                    //Note - need to confirm before closing if in the middle of creating a survey.
                    if (base.PageHeaderBodyFooter.Body is CommunityCreatePollQuestion ||
                        base.PageHeaderBodyFooter.Body is CommunityCreatePollAnswers ||
                        base.PageHeaderBodyFooter.Body is CommunityCreatePollReview)
                    {
                        // Only the exit choice runs the callback, which navigates to a new
                        // community home view; the other translated label is for staying on the
                        // poll.
                        base.PageHeaderBodyFooter.ShowDialogChoose(
                            GarmeRia.Package.Translator.Translate.GetTranslation("dialog.exit_title", "Confirm Exit")
                            , GarmeRia.Package.Translator.Translate.GetTranslation("community.exit_text_html", "<strong>Are you sure you want to exit creating a survey?</strong><br />Your survey will not be saved.")
                            , QuickTranslate.DialogExit, () =>
                            {
                                View community_home_view = this._viewFactory.GetView<CommunityHomeViewModel>(null);
                                // Navigation is requested through the messaging service rather
                                // than by loading the body subview directly.
                                this._messagingService.Send(new NavActionMessage(community_home_view, false));
                            }
                            , GarmeRia.Package.Translator.Translate.GetTranslation("community.resume_create", "Resume Create")
                            , automationId:"GeoDialogExitSurvey"
                            );
                    }
                    else
                    {
                        View community_home_view = this._viewFactory.GetView<CommunityHomeViewModel>(null);
                        this._messagingService.Send(new NavActionMessage(community_home_view, false));
                    }
                });
            });
            // Slots are filled in the order header, body, footer, loading, and the body starts as
            // the community home view.
            this.LoadSubview(SubViewType.Header, header);

            View homeView = this._viewFactory.GetView<CommunityHomeViewModel>(null);
            this.LoadSubview(SubViewType.Body, homeView);

            // The footer view model is kept from inside the factory callback.
            View footer = this._viewFactory.GetView<QuaviVioFooterViewModel>(vm =>
            {
                _footerViewModel = vm;
            });
            this.LoadSubview(SubViewType.Footer, footer);

            View loadingView = this._viewFactory.GetView<ViewLoadingViewModel>(null);
            this.LoadSubview(SubViewType.Loading, loadingView);

        }

        /// <summary>
        /// Only a body whose binding context is a ViewModelBase gets the call, and true is returned
        /// in every case, even when nothing handled it.
        /// </summary>
        public override bool OnBackButton()
        {
            if (this.GetSubview(SubViewType.Body)?.BindingContext is ViewModelBase vm)
            {
                vm.OnBackButton();
            }
            return true;
        }

        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);

            // Other property names get only the base handling.
            if (propertyName == "IsBackAvailable")
            {
                // The null-conditional chain skips a header or footer that is not loaded yet, or
                // has no matching view model.
                object vmHeader = PageHeaderBodyFooter?.Header?.BindingContext;
                if (vmHeader is QuaviVioHeaderViewModel headerViewModel)
                {
                    // Each assignment is marshalled through ThreadHelper.RunOnUiThread because it
                    // changes a property on a bound view model.
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        headerViewModel.BackButtonAvailable = this.IsBackAvailable;
                    });
                }
                object vmFooter = PageHeaderBodyFooter?.Footer?.BindingContext;
                if (vmFooter is QuaviVioFooterViewModel footerViewModel)
                {
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        footerViewModel.BackButtonAvailable = this.IsBackAvailable;
                    });
                }
            }
        }

        public override async Task RefreshPageDataAsync()
        {
            GarmeRia.Core.Log.Info("CommunityPageController.RefreshPageDataAsync");
            // The base refresh is awaited first, and only a community home body then gets
            // AutoRefresh; other bodies get nothing more.
            await base.RefreshPageDataAsync();

            if (this.Body?.BindingContext is CommunityHomeViewModel vm)
            {
                await vm.AutoRefresh();
            }
        }

        /// <summary>
        /// Returns true to let the deep link go ahead, and false when it is deferred behind the
        /// redirect warning. For example, a body bound to CommunityCreatePollQuestionViewModel
        /// returns false, and confirming the warning re-sends the link through
        /// QuaviVioApp.PocessDeepLink.
        /// </summary>
        public override Task<bool> PerformDeepLinkAsync(string navRoute, IDictionary<string, string> info)
        {
            // A body with no binding context lets the deep link through without any check.
            if (this.PageHeaderBodyFooter.Body.BindingContext == null) return Task.FromResult(true);
            List<Type> excludedVmTypes = new List<Type>();
            excludedVmTypes.Add(typeof(CommunityCreatePollAnswersViewModel));
            excludedVmTypes.Add(typeof(CommunityCreatePollQuestionViewModel));
            excludedVmTypes.Add(typeof(CommunityCreatePollReviewViewModel));

            // GetType is compared for an exact match, so a subclass of these view models would not
            // be held back.
            if (excludedVmTypes.Contains(this.PageHeaderBodyFooter.Body.BindingContext.GetType()))
            {
                this.ShowGenericRedirectWarning(() =>
                {
                    QuaviVioApp.PocessDeepLink(_messagingService, navRoute, info);
                });
                return Task.FromResult(false);
            }
            else
            {
                return Task.FromResult(true);
            }
        }
    }
}
