/*
 * Keeps a keyed set of subviews for one page and relays the page's lifecycle to the view models
 * bound to those views. The page hands itself over through OnBound, then calls OnAppearing,
 * OnShow, OnHide, OnDisappearing and OnUnload. Each of these is forwarded to every registered view
 * whose BindingContext is a ViewModelBase. IsVisible tracks the span between OnAppearing and
 * OnDisappearing, so a view added or removed in that span gets the appearing or disappearing
 * callbacks it would otherwise miss. Derived controllers map keys to page slots and call
 * SetSubview.
 */
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Pages;
using Xamarin.Forms;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace GarmeRia.UI.PagesWithSubviews.Controllers
{
    public abstract class PageBaseController : NotifyBase
    {
        /// <summary>
        /// Holds one view per key; SetSubview replaces an existing entry rather than adding a
        /// second.
        /// </summary>
        private IDictionary<int, View> _views = new ConcurrentDictionary<int, View>();

        private bool _isBusy;
        private FlowDirection _flowDirection;
        private bool _isBackAvailable;

        protected PageBaseController() { }
        
        public abstract void LoadSubview(int key, View view);
        public abstract void LoadBody(View view);
        public abstract View GetBody();

        public PageBase PageBase { get; private set; }

        /// <summary>
        /// HeaderBodyFooterPage binds its loading layer's visibility to this property through its
        /// BindingContext.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public FlowDirection FlowDirection
        {
            set => SetProperty(ref _flowDirection, value);
        }

        public bool IsBackAvailable
        {
            get
            {
                return _isBackAvailable;
            }
            set
            {
                SetProperty(ref _isBackAvailable, value);
            }
        }

        /// <summary>
        /// True from OnAppearing until OnDisappearing; SetSubview and RemoveSubview consult it.
        /// </summary>
        public bool IsVisible { get; private set; }

        public virtual void OnBound(PageBase page)
        {
            PageBase = page;
        }

        public virtual bool OnBackButton() => false;

        public View GetSubview(int key)
        {
            if (_views.ContainsKey(key))
            {
                return _views[key];
            }

            return null;
        }

        public void SetSubview(int key, View v)
        {
            // Unloads any view already under the key first, telling its view model it disappeared
            // if the page is visible, so the Add below never meets a duplicate key.
            RemoveSubview(key);

            _views.Add(key, v);

            if (v.BindingContext is ViewModelBase viewModel)
            {
                viewModel.OnLoad(PageBase);

                // Catches up views added while the page is showing, since the page-level
                // OnAppearing and OnShow have already run for the others.
                if (IsVisible)
                {
                    viewModel.OnAppearing();
                    viewModel.OnShow();
                }
            }
        }

        public virtual void OnLoad() { }

        public virtual void OnAppearing()
        {
            IsVisible = true;

            foreach(var view in _views.Values)
            {
                if(view.BindingContext is ViewModelBase viewModel)
                {
                    viewModel.OnAppearing();
                }
            }
        }

        public virtual void OnHide()
        {
            foreach (var view in _views.Values)
            {
                if (view.BindingContext is ViewModelBase viewModel)
                {
                    viewModel.OnHide();
                }
            }
        }

        public virtual void OnShow()
        {
            foreach (var view in _views.Values)
            {
                if (view.BindingContext is ViewModelBase viewModel)
                {
                    viewModel.OnShow();
                }
            }
        }

        public virtual void OnDisappearing()
        {
            foreach (var view in _views.Values)
            {
                if (view.BindingContext is ViewModelBase viewModel)
                {
                    viewModel.OnDisappearing();
                }
            }

            // Cleared after the loop, so views removed later are no longer sent OnDisappearing.
            IsVisible = false;
        }

        public void RemoveSubview(int key)
        {
            if (_views.ContainsKey(key))
            {

                // OnDisappearing comes before OnUnload, the reverse of SetSubview's
                // load-then-appear order.
                if(_views[key].BindingContext is ViewModelBase viewModel)
                {
                    if(IsVisible)
                    {
                        viewModel.OnDisappearing();
                    }

                    viewModel.OnUnload();
                }

                _views.Remove(key);
            }
        }

        public virtual void OnUnload()
        {
            foreach (var view in _views.Values)
            {
                if (view.BindingContext is ViewModelBase viewModel)
                {
                    viewModel.OnUnload();
                }
            }
        }
    }
}
