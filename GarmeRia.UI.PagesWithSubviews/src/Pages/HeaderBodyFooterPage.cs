/*
 * Lays out a page as a three-row grid: an auto-sized header, a star-sized body and an auto-sized
 * footer, with loading, alert and system layers stacked over all three rows. Each slot is a
 * bindable View property whose change handler copies the new value into the matching ContentView
 * layer, so a controller only has to set properties. The loading layer's visibility follows IsBusy
 * on the binding context. The alert and system layers show when given a view and hide when given
 * null. Frames numbers the slots for controller keys.
 */
using GarmeRia.UI.PagesWithSubviews.Controllers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using iOS=Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace GarmeRia.UI.PagesWithSubviews.Pages
{
    public class HeaderBodyFooterPage : PageBase
    {
        /// <summary>
        /// These values are the integer keys controllers pass to LoadSubview. Body is 1, which
        /// LoadBody relies on, and System has no case in the controller.
        /// </summary>
        public enum Frames
        {
            Body = 1,
            Loading = 2,
            Alert = 3,
            Header = 4,
            Footer = 5,
            System = 6
        }

        /// <summary>
        /// Two-way by default, so a binding on Header can write the page's current view back to its
        /// source.
        /// </summary>
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(
            "Header", 
            typeof(View), 
            typeof(HeaderBodyFooterPage), 
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: OnHeaderChanged,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);

        /// <summary>
        /// Two-way like Header; the controller's Body and GetBody read this value back.
        /// </summary>
        public static readonly BindableProperty BodyProperty = BindableProperty.Create(
            "Body",
            typeof(View),
            typeof(HeaderBodyFooterPage),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: OnBodyChanged,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);

        public static readonly BindableProperty FooterProperty = BindableProperty.Create(
            "Footer",
            typeof(View),
            typeof(HeaderBodyFooterPage),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: OnFooterChanged,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);

        public static readonly BindableProperty LoadingProperty = BindableProperty.Create(
            "Loading",
            typeof(View),
            typeof(HeaderBodyFooterPage),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: OnLoadingChanged,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);

        /// <summary>
        /// Private, unlike the four fields above, so this field can't be named from outside to bind
        /// to; the Alert property itself is still public.
        /// </summary>
        private static readonly BindableProperty AlertProperty = BindableProperty.Create(
            "Alert", 
            typeof(View), 
            typeof(HeaderBodyFooterPage), 
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: OnMessageChanged,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);

        private static readonly BindableProperty SystemMessageProperty = BindableProperty.Create(
            "SystemMessage",
            typeof(View),
            typeof(HeaderBodyFooterPage),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: OnSystemMessageChanged,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);


        readonly Grid _grid;
        readonly ContentView _headerLayer;
        readonly ContentView _bodyLayer;
        readonly ContentView _footerLayer;
        readonly ContentView _loadingLayer;
        readonly ContentView _alertLayer;
        readonly ContentView _systemLayer;

        public HeaderBodyFooterPage()
        {
            _grid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                RowSpacing=0,
                ColumnSpacing=0
            };

            // Rows are header (auto), body (all remaining space) and footer (auto). For example,
            // on an 800-unit tall page with a 60-unit header and a 50-unit footer, the body row
            // gets 690.
            _grid.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto
            });

            _grid.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Star
            });

            _grid.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto
            });

            // Header pins to the top and footer to the bottom of their auto-sized rows.
            _headerLayer = new ContentView {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };

            _bodyLayer = new ContentView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            _footerLayer = new ContentView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End
            };

            // No IsVisible default here; the IsBusy binding set below drives it.
            _loadingLayer = new ContentView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            // Hidden until OnMessageChanged receives a non-null view.
            _alertLayer = new ContentView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
				IsVisible=false
            };

            _systemLayer = new ContentView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                IsVisible = false
            };
			
            // Platform-specific setting that only iOS applies; it keeps content inside the safe
            // area.
            iOS.Page.SetUseSafeArea(this.On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            // Both paths resolve against the BindingContext, which PageBase expects to be the
            // controller.
            this.SetBinding(VisualElement.FlowDirectionProperty, "FlowDirection");
            _loadingLayer.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            // Children added later draw above earlier ones, so the loading, alert and system
            // layers overlay the three rows in that order, with system topmost.
            _grid.Children.Add(_headerLayer, 0, 0);
            _grid.Children.Add(_bodyLayer, 0, 1);
            _grid.Children.Add(_footerLayer, 0, 2);
            // Left 0, right 1, top 0, bottom 3, so these layers span all three rows and cover
            // header, body and footer.
            _grid.Children.Add(_loadingLayer, 0, 1,0,3);
            _grid.Children.Add(_alertLayer, 0, 1,0,3);
            _grid.Children.Add(_systemLayer, 0, 1,0,3);

            Content = _grid;
        }

        public View Header {
			get => (View)GetValue(HeaderProperty);
			set => SetValue(HeaderProperty, value);
		}

        static void OnHeaderChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var page = (HeaderBodyFooterPage)bindableObject;
            // Assigns only when the layer is empty or holds a different view, so a repeated value
            // doesn't reset Content. A null newValue clears a filled layer, since the existing
            // content differs from null.
            if (page._headerLayer.Content == null || page._headerLayer.Content != newValue)
            {
                page._headerLayer.Content = newValue as View;
            }
        }

        public View Body {
            get => (View)GetValue(BodyProperty);
            set => SetValue(BodyProperty, value);
        }

        static void OnBodyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var page = (HeaderBodyFooterPage)bindableObject;
			// Same guard as OnHeaderChanged; the body row stretches whatever view lands here.
			if (page._bodyLayer.Content == null || page._bodyLayer.Content != newValue)
            {
                page._bodyLayer.Content = newValue as View;
            }
        }

        public View Footer {
            get => (View)GetValue(FooterProperty);
            set => SetValue(FooterProperty, value);
        }

        static void OnFooterChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var page = (HeaderBodyFooterPage)bindableObject;
			if (page._footerLayer.Content == null || page._footerLayer.Content != newValue)
            {
                page._footerLayer.Content = newValue as View;
            }
        }

        /// <summary>
        /// Write-only. The layer's visibility comes from the IsBusy binding, not from whether a
        /// view is set.
        /// </summary>
        public View Loading {
            set => SetValue(LoadingProperty, value);
        }

        static void OnLoadingChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var page = (HeaderBodyFooterPage)bindableObject;
			if (page._loadingLayer.Content == null || page._loadingLayer.Content != newValue)
            {
                page._loadingLayer.Content = newValue as View;
            }
        }


        public View Alert {
            get => (View)GetValue(AlertProperty);
            set => SetValue(AlertProperty, value);
        }

        /// <summary>
        /// A null alert hides the layer but leaves the old content attached; a later identical
        /// view shows the layer again.
        /// </summary>
        static void OnMessageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var page = (HeaderBodyFooterPage)bindable;
            if (page._alertLayer.Content == null || page._alertLayer.Content != newValue || !page._alertLayer.IsVisible)
            {
                // Any non-null View shows the layer and replaces its content; null falls to
                // default and only hides it.
                switch (newValue as View)
                {
                    case View view:
                        page._alertLayer.IsVisible = true;
                        page._alertLayer.Content = view;
                        break;

                    default:
                        page._alertLayer.IsVisible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Write-only; callers read ShowingSystemMessage instead of the view.
        /// </summary>
        public View SystemMessage {
            set => SetValue(SystemMessageProperty, value); 
        }

        static void OnSystemMessageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var page = (HeaderBodyFooterPage)bindable;
            // Same rules as OnMessageChanged: null hides the layer but keeps its old content.
            if (page._systemLayer.Content == null || page._systemLayer.Content != newValue || !page._systemLayer.IsVisible)
            {
                switch (newValue as View)
                {
                    case View view:
                        page._systemLayer.IsVisible = true;
                        page._systemLayer.Content = view;
                        break;

                    default:
                        page._systemLayer.IsVisible = false;
                        break;
                }
            }
        }

        /// <summary>
        /// True from the moment a non-null view is set until a null one is, since only
        /// OnSystemMessageChanged touches this layer's visibility.
        /// </summary>
        public bool ShowingSystemMessage => _systemLayer.IsVisible;


    }
}
