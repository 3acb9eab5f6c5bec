/*
 * Contract for pairing view types with view model or component model types. Pairs are registered,
 * then the Get methods return the associated view, optionally taking a callback typed to the
 * model.
 */
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using Xamarin.Forms;

namespace GarmeRia.UI.PagesWithSubviews.Services
{
    public interface IViewFactory
    {
        View GetComponent<ComponentModel>(Action<ComponentModel> state = null) where ComponentModel : NotifyBase;
        /// <summary>
        /// The View type parameter here shadows Xamarin.Forms.View inside this declaration.
        /// </summary>
        void RegisterComponent<View, ComponentModel>() where ComponentModel : NotifyBase;

        View GetAssociatedView(Type type);
        View GetView(Type type, Action<object> state = null);
        View GetView<ViewModel>(Action<ViewModel> state = null) where ViewModel : ViewModelBase;

        void RegisterView<View, ViewModel>() where ViewModel : ViewModelBase;
    }
}
