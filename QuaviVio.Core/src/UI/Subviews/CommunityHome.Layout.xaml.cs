/*
 * Builds the community polls view in code and binds it by property name to whatever view model is
 * its BindingContext. A header holds the title plus create and refresh taps. Below it, three
 * selectors switch lists, each marked selected when ViewInt equals 1, 2 or 3 through the Equal
 * converter. The content row shows the no-polls message while ShowNoPolls is true and the poll
 * list otherwise, with the open-poll sort options shown over the first column. The converters go
 * into the view's own Resources before any lookup, and the cell templates rely on
 * CommunityHomeView being set first.
 */
using QuaviVio.Core.UI.Pages;
using GarmeRia.FileSystem.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews
{
    using QuaviVio.Core.Resources.Fonts;
    using QuaviVio.Core.UI.Components;
    using GarmeRia.Device;
    using GarmeRia.InversionOfControl;
    using GarmeRia.Package.Translator;
    using GarmeRia.UI.Common;
    using GarmeRia.UI.Common.Components;
    using GarmeRia.UI.Common.ExtensionsXaml;
    using UiFont = GarmeRia.UI.Common.Resources.Fonts.Font;

    public partial class CommunityHome : ContentView
    {
        #region iVars
        /// <summary>
        /// Set to this at the start of InitializeComponent; the cell templates use it to reach the
        /// view's BindingContext, since each cell's own context is its list item.
        /// </summary>
        CommunityHome CommunityHomeView;
        #endregion

        private void InitializeComponent()
        {
            CommunityHomeView = this;
            BackgroundColor = Color.White;
            this.SetBinding(FlowDirectionProperty, "FlowDirection");

            Resources.Add("Equal", new Equal());
            Resources.Add("NotEqual", new NotEqual());
            Resources.Add("IsFalse", new IsFalse());
            Resources.Add("IsNotNull", new IsNotNull());

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header
            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            Grid.SetColumn(headerGrid, 0);
            Grid.SetColumnSpan(headerGrid, 5);
            headerGrid.Style = GetResource<Style>("PageTitle");

            var titleLabel = new Label();
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.Style = GetResource<Style>("PageTitleLabel");
            titleLabel.Text = Translate("community.home_title", "Community Polls");
            headerGrid.Children.Add(titleLabel);

            var headerItems = new StackLayout();
            Grid.SetRow(headerItems, 0);
            Grid.SetColumn(headerItems, 1);
            headerItems.Style = GetResource<Style>("PageTitleItems");
            headerItems.IsTabStop = false;

            var createFrame = new Frame();
            createFrame.Style = GetResource<Style>("FrameCurved");
            createFrame.VerticalOptions = LayoutOptions.CenterAndExpand;
            createFrame.Margin = new Thickness(6, 3, 0, 3);
            var createTap = new TapGestureRecognizer();
            createTap.SetBinding(TapGestureRecognizer.CommandProperty, "CreateCommand");
            createFrame.GestureRecognizers.Add(createTap);
            createFrame.Content = new Label
            {
                TextColor = Color.White,
                FontSize = 16,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(6, 3),
                HorizontalOptions = LayoutOptions.Center,
                Text = Translate("community.home_create", "Create +")
            };
            headerItems.Children.Add(createFrame);

            var refreshFrame = new Frame
            {
                VerticalOptions = LayoutOptions.Center,
                CornerRadius = 2f,
                BackgroundColor = GetResource<Color>("HeaderBackgroundColor"),
                Padding = new Thickness(3)
            };
            var refreshTap = new TapGestureRecognizer();
            refreshTap.SetBinding(TapGestureRecognizer.CommandProperty, "RefreshCommand");
            refreshFrame.GestureRecognizers.Add(refreshTap);
            var refreshLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            refreshLabel.Style = GetResource<Style>("FooterIcon");
            refreshLabel.FontSize = 22;
            refreshLabel.FontFamily = CommonFontPath();
            refreshLabel.Text = UiFont.Refresh;
            refreshFrame.Content = refreshLabel;
            headerItems.Children.Add(refreshFrame);

            headerGrid.Children.Add(headerItems);
            mainGrid.Children.Add(headerGrid);

            // Open polls selector
            var openPolls = new CommunitySelector();
            Grid.SetRow(openPolls, 1);
            Grid.SetColumn(openPolls, 0);
            openPolls.SetValue(CommunitySelector.IsIconVisibleProperty, true);
            openPolls.Text = Translate("community.home_open_polls", "Open Polls");
            openPolls.SetBinding(CommunitySelector.CommandProperty, "OpenPollsCommand");
            openPolls.IconFontFamily = CommonFontPath();
            openPolls.SetValue(CommunitySelector.IconTextProperty, UiFont.ForwardSmall);
            openPolls.SetBinding(CommunitySelector.IsSelectedProperty, new Binding("ViewInt", converter: GetResource<IValueConverter>("Equal"), converterParameter: "1"));
            openPolls.Triggers.Add(CreateSelectedTrigger());
            var sortTrigger = new DataTrigger(typeof(CommunitySelector))
            {
                Binding = new Binding("ShowOpenSortOptions"),
                Value = true
            };
            sortTrigger.Setters.Add(new Setter { Property = CommunitySelector.IconTextProperty, Value = UiFont.DownSmall });
            openPolls.Triggers.Add(sortTrigger);
            mainGrid.Children.Add(openPolls);

            // My polls selector
            var myPolls = new CommunitySelector();
            Grid.SetRow(myPolls, 1);
            Grid.SetColumn(myPolls, 2);
            myPolls.Text = Translate("community.home_my_polls", "My Polls");
            myPolls.SetBinding(CommunitySelector.CommandProperty, "MyPollsCommand");
            myPolls.SetBinding(CommunitySelector.IsSelectedProperty, new Binding("ViewInt", converter: GetResource<IValueConverter>("Equal"), converterParameter: "2"));
            myPolls.Triggers.Add(CreateSelectedTrigger());
            mainGrid.Children.Add(myPolls);

            // Past polls selector
            var pastPolls = new CommunitySelector();
            Grid.SetRow(pastPolls, 1);
            Grid.SetColumn(pastPolls, 4);
            pastPolls.Text = Translate("community.home_past_polls", "Past Polls");
            pastPolls.SetBinding(CommunitySelector.CommandProperty, "PastPollsCommand");
            pastPolls.SetBinding(CommunitySelector.IsSelectedProperty, new Binding("ViewInt", converter: GetResource<IValueConverter>("Equal"), converterParameter: "3"));
            pastPolls.Triggers.Add(CreateSelectedTrigger());
            mainGrid.Children.Add(pastPolls);

            // No polls message
            var noPollsFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(15, 30),
                BackgroundColor = Color.White,
                BorderColor = Color.Gray,
                HasShadow = true,
                IsVisible = false
            };
            Grid.SetRow(noPollsFrame, 2);
            Grid.SetColumn(noPollsFrame, 0);
            Grid.SetColumnSpan(noPollsFrame, 5);
            var noPollsTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("ShowNoPolls"),
                Value = true
            };
            noPollsTrigger.Setters.Add(new Setter { Property = IsVisibleProperty, Value = true });
            noPollsFrame.Triggers.Add(noPollsTrigger);
            var noPollsLabel = new LabelHtmlSimple
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };
            noPollsLabel.SetBinding(LabelHtmlSimple.HtmlProperty, "NoPollsMessage");
            noPollsFrame.Content = noPollsLabel;
            mainGrid.Children.Add(noPollsFrame);

            // Poll list
            var pollList = new ListView(ListViewCachingStrategy.RetainElement)
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(pollList, 2);
            Grid.SetColumn(pollList, 0);
            Grid.SetColumnSpan(pollList, 5);
            pollList.SetBinding(IsVisibleProperty, new Binding("ShowNoPolls", converter: GetResource<IValueConverter>("IsFalse")));
            pollList.SetBinding(ListView.ItemsSourceProperty, "List");
            pollList.HasUnevenRows = true;
            pollList.SelectionMode = ListViewSelectionMode.None;
            pollList.IsPullToRefreshEnabled = false;
            pollList.VerticalScrollBarVisibility = ScrollBarVisibility.Always;
            pollList.ItemTemplate = new DataTemplate(LoadPollTemplate);
            mainGrid.Children.Add(pollList);

            // Sort options list
            var sortList = new ListView(ListViewCachingStrategy.RecycleElementAndDataTemplate)
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                IsPullToRefreshEnabled = false,
                VerticalScrollBarVisibility = ScrollBarVisibility.Always
            };
            Grid.SetRow(sortList, 2);
            Grid.SetColumn(sortList, 0);
            Grid.SetColumnSpan(sortList, 1);
            sortList.SetBinding(ListView.ItemsSourceProperty, "OpenSortOptions");
            sortList.SetBinding(IsVisibleProperty, "ShowOpenSortOptions");
            sortList.ItemTemplate = new DataTemplate(LoadSortOptionTemplate);
            mainGrid.Children.Add(sortList);

            Content = mainGrid;
        }

        private static Trigger CreateSelectedTrigger()
        {
            // Built anew for each selector that calls it, and turns the selector blue while
            // IsSelected is true.
            var trigger = new Trigger(typeof(CommunitySelector))
            {
                Property = CommunitySelector.IsSelectedProperty,
                Value = true
            };
            trigger.Setters.Add(new Setter { Property = BackgroundColorProperty, Value = Color.FromHex("#4398b6") });
            return trigger;
        }

        private T GetResource<T>(string key)
        {
            // Entries in this view's Resources come first, so the converters added in
            // InitializeComponent are found here; styles and colours fall back to the
            // application's resources, and a value of another type than T fails at the cast.
            if (Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key, string defaultText)
        {
            // The markup extension is run directly with a null service provider, so it can't draw
            // on any XAML context.
            IMarkupExtension translate = new TranslateString { Key = key, DefaultText = defaultText };
            return (string)translate.ProvideValue(null);
        }

        private static string CommonFontPath()
        {
            IMarkupExtension fontPath = new TelriVexUICommonFontPath();
            return (string)fontPath.ProvideValue(null);
        }

        /// <summary>
        /// One poll cell. The cell reaches the view model through the name CommunityHomeView, so
        /// that name is registered on this view before the first cell is built.
        /// </summary>
        private object LoadPollTemplate()
        {
            // Only the first cell creates the scope; later cells find it and reuse the registered
            // name.
            if (NameScope.GetNameScope(this) == null)
            {
                INameScope scope = new NameScope();
                scope.RegisterName(nameof(CommunityHomeView), CommunityHomeView);
                NameScope.SetNameScope(this, scope);
            }
            return new PollTemplateLoader(this).LoadDataTemplate();
        }

        /// <summary>
        /// One sort option row (the row of CommunityHome.Layout.xaml): grey while selected, a tap runs
        /// SortSelectedCommand with the row's SortOption.
        /// </summary>
        private object LoadSortOptionTemplate()
        {
            var frame = new Frame
            {
                Margin = new Thickness(0),
                CornerRadius = 0,
                Padding = new Thickness(10, 0, 0, 0),
                BackgroundColor = Color.FromHex("#E7E6E6"),
                BorderColor = Color.FromHex("#E7E6E6"),
                HeightRequest = 40,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };
            // IsSelected on the option item turns the row from light to darker grey.
            var selectedTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("IsSelected"),
                Value = true
            };
            selectedTrigger.Setters.Add(new Setter { Property = BackgroundColorProperty, Value = Color.FromHex("#C9C9C9") });
            frame.Triggers.Add(selectedTrigger);

            var tap = new TapGestureRecognizer();
            // The source is the view rather than the row's item, so the path goes through the
            // view's BindingContext to reach the command, while the parameter below comes from the
            // tapped item.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SortSelectedCommand", source: CommunityHomeView));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("SortOption"));
            frame.GestureRecognizers.Add(tap);

            var title = new Label
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.None,
                FontSize = 14
            };
            title.SetBinding(Label.TextProperty, "Title");
            frame.Content = title;

            return new ViewCell { View = frame };
        }
    }
}
