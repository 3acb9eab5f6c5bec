/*
 * Page that stacks four full-size ContentView layers in one Grid: body, loading, alert and system.
 * Each layer's content comes from a bindable property, and that property's change callback copies
 * the new view into the layer. The alert and system layers also turn visible or hidden depending
 * on whether a View was set. The loading layer's visibility is bound to IsBusy on the inherited
 * binding context. The page sets its own IsBusy to true at construction.
 */
using Xamarin.Forms;
using xIOS = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using xiOSExt = Xamarin.Forms.PlatformConfiguration;

namespace GarmeRia.UI.PagesWithSubviews.Pages
{
	public class BodyPage : PageBase
	{
		//Constants
	    public enum Frames
	    {
		    /// <summary>
		    /// Numbers follow the layers' stacking order from bottom to top, and callers pass them
		    /// as ints, so Alert arrives as 3.
		    /// </summary>
		    Body = 1,
		    Loading = 2,
		    Alert = 3,
		    System = 4
	    }

		//Properties
		public View Body
		{
			get { return (View)GetValue(BodyProperty); }
			set { SetValue(BodyProperty, value); }
		}

		/// <summary>
		/// Write-only: the loading view is set here but has no getter.
		/// </summary>
		public View Loading {
			set { SetValue(LoadingProperty, value); }
		}

		public View Alert
		{
			get { return (View)GetValue(AlertProperty); }
			set { SetValue(AlertProperty, value); }
		}

		//Variables

	    private readonly Grid _grid;
		private readonly ContentView _bodyLayer;
		private readonly ContentView _loadingLayer;
		private readonly ContentView _alertLayer;
		private readonly ContentView _systemLayer;

		public static readonly BindableProperty BodyProperty =
			BindableProperty.Create(nameof(Body),
									typeof(View),
									typeof(BodyPage),
									null,
									propertyChanged: OnBodyChanged);

		public static readonly BindableProperty LoadingProperty =
			BindableProperty.Create(nameof(Loading),
									typeof(View),
									typeof(BodyPage),
									null,
									propertyChanged: OnLoadingChanged);

		/// <summary>
		/// Private, so outside code reaches the alert only through the Alert property.
		/// </summary>
		private static readonly BindableProperty AlertProperty =
			BindableProperty.Create(nameof(Alert),
									typeof(View),
									typeof(BodyPage),
									null,
			                        propertyChanged: OnMessageChanged);

		private static readonly BindableProperty SystemMessageProperty =
			BindableProperty.Create("SystemMessage",
									typeof(View),
									typeof(BodyPage),
									null,
									propertyChanged: OnSystemMessageChanged);


		/// <summary>
		/// Constructor initializing the layer structure.
		/// </summary>
		public BodyPage()
		{
			// No rows or columns are defined, so every layer lands in the single cell and fills
			// the whole page.
			_grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 0,
				RowSpacing = 0,
				Padding = new Thickness(0),
				Margin = new Thickness(0)
			};

			_bodyLayer = new ContentView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				Margin = new Thickness(0)
			};

			_loadingLayer = new ContentView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				Margin = new Thickness(0)
			};

			// Starts hidden, and OnMessageChanged shows it once a view is assigned.
			_alertLayer = new ContentView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				Margin = new Thickness(0),
				IsVisible = false
			};

			_systemLayer = new ContentView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				IsVisible = false
			};

			xIOS.SetUseSafeArea(this.On<xiOSExt.iOS>(), true);
			Padding = new Thickness(0);

			this.SetBinding(FlowDirectionProperty, "FlowDirection");

			// Shown exactly while the inherited binding context reports IsBusy as true.
			_loadingLayer.SetBinding(IsVisibleProperty, nameof(IsBusy));

			// Insertion order fixes draw order: each later layer draws over the earlier ones, so
			// the system layer is topmost.
			_grid.Children.Add(_bodyLayer);
			_grid.Children.Add(_loadingLayer);
			_grid.Children.Add(_alertLayer);
			_grid.Children.Add(_systemLayer);

			base.Content = _grid;
			((Page)this).IsBusy = true;
		}

		//Methods

		private static void OnBodyChanged(BindableObject bindableObject, object oldValue, object newValue)
		{
			var page = (BodyPage)bindableObject;

			// Reassigns only when the layer is empty or holds a different view; for example,
			// re-setting the view already shown skips the assignment.
			if (page._bodyLayer.Content == null || page._bodyLayer.Content != newValue)
			{
				page._bodyLayer.Content = newValue as View;
			}
		}

		private static void OnLoadingChanged(BindableObject bindableObject, object oldValue, object newValue)
		{
			var page = (BodyPage)bindableObject;

			if (page._loadingLayer.Content == null || page._loadingLayer.Content != newValue)
			{
				page._loadingLayer.Content = newValue as View;
			}
		}

		private static void OnMessageChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var page = (BodyPage)bindable;
			// An empty layer always passes this guard, so a null value on an empty layer still
			// runs the hide branch.
			if (page._alertLayer.Content == null || page._alertLayer.Content != newValue)
			{
				if (newValue is View messageView)
				{
					page._alertLayer.IsVisible = true;
					page._alertLayer.Content = messageView;
				}
				else
				{
					// A null or non-View value hides the layer and detaches the old content,
					// so a later assignment of that same view shows it again.
					page._alertLayer.IsVisible = false;
					page._alertLayer.Content = null;
				}
			}
		}

		static void OnSystemMessageChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var page = (BodyPage)bindable;
			// Same guard and show/hide behaviour as the alert layer, applied to the topmost layer.
			if (page._systemLayer.Content == null || page._systemLayer.Content != newValue)
			{
				if (newValue is View messageView)
				{
					page._systemLayer.IsVisible = true;
					page._systemLayer.Content = messageView;
				}
				else
				{
					// As with the alert layer, hiding the layer also detaches its previous
					// content.
					page._systemLayer.IsVisible = false;
					page._systemLayer.Content = null;
				}
			}
		}
	}
}
