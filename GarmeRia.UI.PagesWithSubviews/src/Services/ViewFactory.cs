using System;
using System.Collections.Generic;
using GarmeRia.Core;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace GarmeRia.UI.PagesWithSubviews.Services
{
	/// <summary>
	/// This class handles most referencing from views to viewmodel 
	/// </summary>
	public class ViewFactory : IViewFactory
	{
		/// <summary>
		/// Mapping from a view model type to its view type. Each view model type may be registered
		/// only once, because Dictionary.Add throws on a duplicate key.
		/// </summary>
		private readonly IInversionOfControl _ioc;
		private Dictionary<Type, Type> _viewModelMapping = new Dictionary<Type, Type>();

		/// <summary>
		/// Constructor specifying the IoC for this app handler.
		/// </summary>
		public ViewFactory(IInversionOfControl ioc)
		{
			_ioc = ioc ?? throw new ArgumentNullException("ioc");
		}

		/// <summary>
		/// Gets the already injected View of the given type. The type represents 
		/// the ViewModel of a View.  This returns the associated view already injected. 
		/// </summary>
		/// <returns>Returns the View while will be injected with the ViewModel by 
		/// the DI framework base on the type provided.</returns>
		/// <param name="type">Type.  The type can be a type of a ViewModel which will then
		/// be mapped to a View.  No checking is done to the type. If the type was registered to a view,
		/// that view was registered legitimately </param>
		public View GetAssociatedView(Type type)
		{
			// Unlike the other lookups, an unknown type here is logged and yields null rather than
			// throwing.
			if (_viewModelMapping.ContainsKey(type))
			{
				var selectedType = _viewModelMapping[type];
				// The view is resolved without a binding context; the caller must bind a view
				// model itself.
				return (View)_ioc.Get(selectedType);
			}

			Log.Error($"There is no View associated with the type {type.FullName}");
			return null;
		}

		/// <summary>
		/// Gets the already injected View of the provided ViewModel.  Optionally it takes the ViewModel's state
		/// in the giving the state in an action in case you would like to watch the value changes on the ViewModelBase
		/// </summary>
		/// <returns>Returns the View while will be injected with the ViewModelBase by the DI framework.</returns>
		public View GetComponent<ComponentModel>(Action<ComponentModel> state = null)
			where ComponentModel : NotifyBase
		{
			if (!_viewModelMapping.ContainsKey(typeof(ComponentModel)))
			{
				throw new IndexOutOfRangeException("No type match found for ComponentModel.  Was it registered?");
			}

			var viewModel = _ioc.Get<ComponentModel>();

			// The state action is handed to the view model before the view is bound, so any values
			// it sets are in place when binding starts.
			viewModel.SetState<ComponentModel>(state);

			var selectedType = _viewModelMapping[typeof(ComponentModel)];
			// A new view is resolved from the container and given the view model as its binding
			// context.
			var view = (View)_ioc.Get(selectedType);
			(view as BindableObject).BindingContext = viewModel;

			return view;
		}

		public void RegisterComponent<View, ComponentModel>()
			where ComponentModel : NotifyBase
		{
			// Both types are registered with the container before mapping, so the Get calls that
			// follow can resolve them.
			_ioc.RegisterType<View>();
			_ioc.RegisterType<ComponentModel>();
			// Registering the same component model twice throws ArgumentException, after the
			// container registrations have already run.
			_viewModelMapping.Add(typeof(ComponentModel), typeof(View));
		}

		/// <summary>
		/// Gets the already injected View of the provided type.  The type is a type of <see cref="ViewModelBase"/>.
		/// This accepts the type as a random runtime type as a way of reducing some generic class requirement opposed to
		/// the <see cref="GetView{ViewModel}(Action{ViewModel})"/> version of this method<see cref="ViewModelBase"/>
		/// </summary>
		/// <returns>Returns the  while will be injected with the <see cref="ViewModelBase"/> by the DI framework.</returns>
		public View GetView(Type type, Action<object> state = null)
		{
			// IsSubclassOf is false for ViewModelBase itself, so only derived types pass.
			if (!type.IsSubclassOf(typeof(ViewModelBase)))
			{
				throw new TypeAccessException($"type but be a type of {nameof(ViewModelBase)}");
			}
			if (!_viewModelMapping.ContainsKey(type))
			{
				throw new IndexOutOfRangeException($"No type match found for the type {type.FullName}.  Was it registered?");
			}
			// A non-generic resolve, so the state action is typed as object.
			var viewModel = (ViewModelBase)_ioc.Get(type);

			viewModel.SetState<object>(state);

			var selectedType = _viewModelMapping[type];
			var view = (View)_ioc.Get(selectedType);
			(view as BindableObject).BindingContext = viewModel;

			return view;
		}

		/// <summary>
		/// Gets the already injected View of the provided ViewModel.  Optionally it takes the ViewModels state 
		/// in the giving the state in an action in case you would like to watch the value changes on the ViewModelBase
		/// </summary>
		/// <returns>Returns the View while will be injected with the ViewModelBase by the DI framework.</returns>
		public View GetView<ViewModel>(Action<ViewModel> state = null)
			where ViewModel : ViewModelBase
		{
			if (!_viewModelMapping.ContainsKey(typeof(ViewModel)))
			{
				throw new IndexOutOfRangeException("No type match found for ViewModel.  Was it registered?");
			}

			var viewModel = _ioc.Get<ViewModel>();

			viewModel.SetState<ViewModel>(state);

			var selectedType = _viewModelMapping[typeof(ViewModel)];
			var view = (View)_ioc.Get(selectedType);
			(view as BindableObject).BindingContext = viewModel;

			return view;
		}

		/// <summary>
		/// The generic parameter View shadows Xamarin.Forms.View inside this method.
		/// </summary>
		public void RegisterView<View, ViewModel>()
			where ViewModel : ViewModelBase
		{
			_ioc.RegisterType<View>();
			_ioc.RegisterType<ViewModel>();
			// A type registered with RegisterComponent shares this map, so registering it here
			// again throws.
			_viewModelMapping.Add(typeof(ViewModel), typeof(View));
		}
	}
}
