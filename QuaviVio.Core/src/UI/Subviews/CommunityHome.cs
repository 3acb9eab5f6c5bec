/*
 * Builds the cell for one poll in the community home list, in code: an expandable item whose
 * question, answers and expanded state bind to the poll item, with a footer holding a submit
 * button, a report link, a counts row and a grid of status badges. Commands and page-wide text
 * bind to the BindingContext of the element named CommunityHomeView, which is found through the
 * name scopes of the parent values given to the constructor. Styles and converters come from those
 * parents' resources first, then the application's. Every lookup throws KeyNotFoundException when
 * nothing matches, so the parents must hold that name and those keys before LoadDataTemplate runs.
 * Each call returns a new, separate cell.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
using System.Collections.Generic;
using QuaviVio.Core.Resources.Fonts;
using QuaviVio.Core.UI.Components;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace QuaviVio.Core.UI.Subviews {
    public partial class CommunityHome : ContentView {
        private sealed partial class PollTemplateLoader {
            /// <summary>
            /// The elements the cell is built inside, nearest first, whose name scopes and
            /// resources the cell's references resolve against.
            /// </summary>
            private readonly object[] parentValues;

            /// <summary>
            /// The array is kept as given, and its order decides lookups: FindByName and
            /// FindResource return the first parent that matches.
            /// </summary>
            internal PollTemplateLoader(params object[] parentValues) {
                this.parentValues = parentValues;
            }

            /// <summary>
            /// The home view is resolved once, before any binding is set, so a missing
            /// CommunityHomeView throws here before the cell is partly built. All controls are
            /// created anew on each call, so no cells share a control.
            /// </summary>
            internal object LoadDataTemplate() {
                var item = new CommunityHomeItemBase();
                // Gives the cell its own empty name scope, kept apart from the scopes of the
                // parents that FindByName searches.
                NameScope.SetNameScope(item, new NameScope());
                var homeView = FindByName("CommunityHomeView");

                // Bindings without a source resolve against the cell's own BindingContext, which
                // is the poll item: Title, Answers and Expand are read from it.
                item.SetBinding(CommunityHomeItemBase.QuestionProperty, new Binding("Title"));
                item.SetBinding(ExpandableItemCell.StackSourceProperty, new Binding("Answers"));
                item.SetBinding(ExpandableItemCell.ExpandedProperty, new Binding("Expand"));
                // The command lives on the home view's model, not on the item, so it is bound with
                // homeView as the source. The "." parameter on the next line passes the poll item
                // itself, so one shared command can tell which poll was tapped.
                item.SetBinding(ExpandableItemCell.TitleCommandProperty, new Binding("BindingContext.ItemTappedCommand", source: homeView));
                item.SetBinding(ExpandableItemCell.TitleCommandParameterProperty, new Binding("."));
                // Footer taps go to the same command and parameter as title taps, so both parts of
                // the cell act the same way.
                item.SetBinding(ExpandableItemCell.FooterCommandProperty, new Binding("BindingContext.ItemTappedCommand", source: homeView));
                item.SetBinding(ExpandableItemCell.FooterCommandParameterProperty, new Binding("."));

                var footer = new StackLayout {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(10d, 5d, 10d, 0d),
                    Spacing = 0d,
                };

                // Submit button and report link, shown while the item is expanded
                var answerPanel = new StackLayout {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Vertical,
                };
                // Uses the same Expand value as ExpandedProperty, so the button and link show only
                // while the cell is open.
                answerPanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Expand"));

                var submitButton = new Button {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 180d,
                };
                // The translation is taken once, while the cell is built, and stored as plain
                // text. A later change of language does not update this button.
                submitButton.Text = (string)((IMarkupExtension)new TranslateString {
                    Key = "community.submit_answer",
                    DefaultText = "Submit Answer",
                }).ProvideValue(null);
                // This grey is the resting color. While the trigger below matches, its setter puts
                // the other color in its place, and when AnswerSelected stops matching, the
                // trigger reverts the button to this grey.
                submitButton.BackgroundColor = Color.FromHex("#C9C9C9");
                submitButton.TextColor = Color.White;
                // Submit goes to the page model's SubmitCommand with the poll item as its
                // parameter, like the title and footer commands.
                submitButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.SubmitCommand", source: homeView));
                submitButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                var answerSelectedTrigger = new DataTrigger(typeof(Button)) {
                    Binding = new Binding("AnswerSelected"),
                    Value = "True",
                };
                answerSelectedTrigger.Setters.Add(new Setter {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = Color.FromHex("#4CAF50"),
                });
                submitButton.Triggers.Add(answerSelectedTrigger);
                answerPanel.Children.Add(submitButton);

                var reportLabel = new LabelHtmlSimple {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Center,
                };
                // The cast throws InvalidCastException if the resource found under this key is not
                // a Style. The same key is also given as the label's style identifier on the next
                // line.
                reportLabel.BaseSpanStyle = (Style)FindResource("CommunityReportSurvey");
                reportLabel.SetValue(LabelHtmlSimple.StyleIdentifierProperty, "CommunityReportSurvey");
                // The report text and link command are page-wide values read from the home view.
                // Only the parameter comes from the item, so a link press reports this poll.
                reportLabel.SetBinding(LabelHtmlSimple.HtmlProperty, new Binding("BindingContext.ReportPollText", source: homeView));
                reportLabel.SetBinding(LabelHtmlSimple.LinkCommandProperty, new Binding("BindingContext.ReportClickedCommand", source: homeView));
                reportLabel.SetBinding(LabelHtmlSimple.LinkCommandParameterProperty, new Binding("."));
                answerPanel.Children.Add(reportLabel);
                footer.Children.Add(answerPanel);

                // Response and comment counts, shown when the view mode equals 1
                var countsRow = new StackLayout {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal,
                };
                // This row and the status grid below both bind to ViewInt with the parameter "1",
                // through converters keyed Equal and NotEqual. Which of the two shows depends only
                // on those converters.
                countsRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ViewInt",
                    converter: (IValueConverter)FindResource("Equal"), converterParameter: "1", source: homeView));
                countsRow.Margin = new Thickness(0d, 0d, 0d, 5d);
                countsRow.Padding = new Thickness(0d);

                var chatIcon = new Label {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12d,
                };
                chatIcon.FontFamily = FontPath();
                chatIcon.TextColor = Color.FromHex("#C9C9C9");
                // The text is a glyph from the icon font set on the line above, so it only shows
                // as an icon with that font family.
                chatIcon.Text = global::QuaviVio.Core.Resources.Fonts.QuaviVio.Font.Chat;
                countsRow.Children.Add(chatIcon);

                var responsesLabel = new Label {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 12d,
                };
                // Responses and Comments are shown twice in the footer, here and in the badges,
                // each copy inside its own container whose visibility depends on ViewInt.
                responsesLabel.SetBinding(Label.TextProperty, new Binding("Responses"));
                countsRow.Children.Add(responsesLabel);

                var commentsLabel = new Label {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.FromHex("#4CAF50"),
                    FontSize = 12d,
                };
                commentsLabel.SetBinding(Label.TextProperty, new Binding("Comments"));
                countsRow.Children.Add(commentsLabel);
                footer.Children.Add(countsRow);

                // Status badge with counts, shown when the view mode differs from 1
                var statusGrid = new Grid {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                };
                statusGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ViewInt",
                    converter: (IValueConverter)FindResource("NotEqual"), converterParameter: "1", source: homeView));
                statusGrid.ColumnSpacing = 2d;
                statusGrid.Margin = new Thickness(0d, 5d, 0d, 8d);
                // Three equal star columns split the width left after spacing. For example, at 300
                // units wide, two gaps of 2 leave 296, so each badge column is about 98.67.
                statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
                statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });
                statusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1d, GridUnitType.Star) });

                // CreateBadge only places the label in column 0. Adding it to the grid is left to
                // the caller, as is done just below.
                var statusLabel = CreateBadge(0);
                statusLabel.Margin = new Thickness(0d);
                // Both the badge color and its text come from the poll item, so each poll can show
                // a different status badge.
                statusLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("StatusColor"));
                statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
                statusGrid.Children.Add(statusLabel);

                var responsesBadge = CreateBadge(1);
                responsesBadge.BackgroundColor = Color.FromHex("#4CAF50");
                responsesBadge.SetBinding(Label.TextProperty, new Binding("Responses"));
                statusGrid.Children.Add(responsesBadge);

                var commentsBadge = CreateBadge(2);
                commentsBadge.BackgroundColor = Color.FromHex("#F4B944");
                commentsBadge.SetBinding(Label.TextProperty, new Binding("Comments"));
                statusGrid.Children.Add(commentsBadge);
                footer.Children.Add(statusGrid);

                var separator = new ContentView {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = 1d,
                    BackgroundColor = Color.FromHex("#C9C9C9"),
                };
                // The one-unit-high view acts as a dividing line at the bottom of the footer,
                // under whichever of the two count layouts is showing.
                footer.Children.Add(separator);

                // The footer is attached only after it is fully built, as a plain value rather
                // than a binding, so every cell holds its own footer.
                item.SetValue(ExpandableItemCell.FooterProperty, footer);
                return item;
            }

            /// <summary>
            /// Applies the shared badge font, size, color and padding and sets the attached
            /// Grid.Column. The caller still has to add the badge to a grid and set its background
            /// and text.
            /// </summary>
            private static Label CreateBadge(int column) {
                var badge = new Label {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                Grid.SetColumn(badge, column);
                badge.FontFamily = FontPath();
                badge.TextColor = Color.White;
                badge.FontSize = 10d;
                badge.Padding = new Thickness(0d, 3d);
                return badge;
            }

            /// <summary>
            /// Each call makes a new markup extension and asks it again for the font path.
            /// </summary>
            private static string FontPath() {
                // Asks the markup extension for the font path with no service provider; this works
                // only if QuaviVioFontPath does not need one.
                return (string)((IMarkupExtension)new QuaviVioFontPath()).ProvideValue(null);
            }

            /// <summary>
            /// Parents that are not BindableObjects, or that have no name scope, are skipped. The
            /// first scope that knows the name wins. An empty parent array throws at once.
            /// </summary>
            private object FindByName(string name) {
                foreach (var value in parentValues) {
                    if (value is BindableObject bindable) {
                        var found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                throw new KeyNotFoundException($"Can not find the object referenced by {name}");
            }

            /// <summary>
            /// Only VisualElement parents are searched, each through its own Resources.
            /// Application.Current is the last fallback and is skipped when there is no current
            /// application, so the call then throws.
            /// </summary>
            private object FindResource(string key) {
                foreach (var value in parentValues) {
                    if (value is VisualElement element && element.Resources.TryGetValue(key, out var resource))
                        return resource;
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return appResource;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
