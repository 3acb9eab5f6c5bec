/*
 * Unit tests for UI helpers: property-change notification, XAML value converters, building
 * tappable spans from HTML, writing a DOM page to a string and a file, a view factory backed by an
 * IoC container, and messaging. Each test builds its own objects. The DOM test also registers a
 * static web helper that reads resources from the temp directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GarmeRia.InversionOfControl.AutoFac;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Messaging.Xamarin;
using GarmeRia.Mobile.Web;
using GarmeRia.Mobile.Web.Dom;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Mobile.Web.Services;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.Common.ExtensionsXaml;
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace QuaviVio.Tests
{
    public class UiTests
    {
        /// <summary>
        /// Setting Name raises Greeting only when SetProperty reports a real change.
        /// OnPropertyHasChanged logs every notified name into Changed.
        /// </summary>
        class Profile : NotifyBase
        {
            string _name;
            public readonly List<string> Changed = new List<string>();
            public string Name
            {
                get => _name;
                set { if (SetProperty(ref _name, value)) NotifyWatchers(nameof(Greeting)); }
            }
            public string Greeting => "Hello " + _name;
            public override void OnPropertyHasChanged(string propertyName) => Changed.Add(propertyName);
        }

        [Fact]
        public void NotifyBaseTellsWatchersAndModelOnlyOnRealChanges()
        {
            var profile = new Profile();
            var watched = new List<string>();
            profile.PropertyChanged += (s, e) => watched.Add(e.PropertyName);

            profile.Name = "Ann";
            // Assigning the same value a second time should raise no events.
            profile.Name = "Ann";

            // Name comes first and then its dependent Greeting, each once.
            Assert.Equal(new[] { "Name", "Greeting" }, watched);
            Assert.Equal(watched, profile.Changed);
        }

        [Fact]
        public void ConvertersCompareBoundValuesWithTheirXamlParameter()
        {
            // Every converter here compares the bound value with a string parameter. For example,
            // 2 against "2" counts as equal, and 0 is less than "1".
            var culture = CultureInfo.InvariantCulture;
            Assert.Equal(true, new Equal().Convert(2, typeof(bool), "2", culture));
            Assert.Equal(false, new NotEqual().Convert(2, typeof(bool), "2", culture));
            Assert.Equal(false, new GreaterThan().Convert(0, typeof(bool), "0", culture));
            Assert.Equal(true, new LessThan().Convert(0, typeof(bool), "1", culture));
            // IsFalse gives true for a null value, and no parameter is needed.
            Assert.Equal(true, new IsFalse().Convert(null, typeof(bool), null, culture));
            Assert.Equal(false, new IsEmail().Convert("ann@", typeof(bool), null, culture));
        }

        [Fact]
        public void HtmlLabelMakesTappableSpansOfItsLinks()
        {
            object tapped = null;
            var label = new LabelHtmlSimple { LinkCommand = new Command(d => tapped = d), LinkCommandParameter = "login" };

            // The link holds plain text plus a bold child, <br/> should become a newline, and
            // &amp; should be decoded.
            label.Html = "Forgot? <a href=\"App:RestPassordNow\">Reset <b>now</b></a><br/>&amp; more";

            var spans = label.FormattedText.Spans;
            Assert.Equal(new[] { "Forgot? ", "Reset ", "now", "\n", "& more" }, spans.Select(s => s.Text));
            // Text outside the link gets no gesture recognizer.
            Assert.Empty(spans[0].GestureRecognizers);
            // "now" sits inside <b> within the link and still gets its own tap recognizer.
            var tap = (TapGestureRecognizer)spans[2].GestureRecognizers.Single();
            tap.Command.Execute(tap.CommandParameter);
            // The command receives a LinkData that carries the anchor's attributes and the label's
            // LinkCommandParameter.
            var link = Assert.IsType<LinkData>(tapped);
            Assert.Equal("App:RestPassordNow", link.GetAttributeValue("href"));
            Assert.Equal("login", link.LinkCommandParameter);
        }

        /// <summary>
        /// Resolves every OS resource path under the temp directory and reads it as text.
        /// </summary>
        class OsFiles : WebOsHelperBase
        {
            public override string AppDirectory => Path.GetTempPath();
            public override string GetOsResourcePath(string relativePath) => Path.Combine(AppDirectory, relativePath);
            public override Task<string> ReadOsResource(string relativePath) => File.ReadAllTextAsync(GetOsResourcePath(relativePath));
        }

        [Fact]
        public async Task DomWriterWritesTheQuestionPageItRenders()
        {
            // A random name inside the temp directory, so OsFiles can find the body fragment as an
            // OS resource.
            var body = Path.GetRandomFileName();
            var output = Path.GetTempFileName();
            File.WriteAllText(Path.Combine(Path.GetTempPath(), body), "<div class=\"question\"></div>");
            // Registers OsFiles, which RawFile with OsResource then uses to load the fragment.
            GarmeRiaWeb.SetUp(new OsFiles());
            var page = new DomHtml { Language = "en" };
            page.Header.Add(new Link { Href = "css/survey.css", Type = "text/css", Rel = "stylesheet" });
            page.Header.Add(new JavaScript { Src = "js/survey-helpers.js" });
            page.Body.Add(new RawData { Data = "\n<div id=\"survey\"></div>\n" });
            page.Body.Add(new RawFile { InputSource = FileInputSource.OsResource, Path = body });
            page.Body.Add(new JavaScriptObject<MobileMetaData<string>>("question", new MobileMetaData<string>("Q1", new Dictionary<string, object> { { "Columns", 2 } })));

            // GetString returns the HTML and also writes it to the output path, as the final
            // assertion checks.
            var html = await new DomWriter(page, output).GetString();

            // RawData is written as it stands, the file fragment follows it, and the
            // JavaScriptObject becomes a var holding the JSON form of the metadata.
            Assert.Equal("<!doctype html>\n<html lang=\"en\"><head>\n<link href=\"css/survey.css\" type=\"text/css\" rel=\"stylesheet\" />"
                + "\n<script src=\"js/survey-helpers.js\" >\n</script></head>\n<body>\n\n<div id=\"survey\"></div>\n\n<div class=\"question\"></div>"
                + "\n<script>\nvar question = {\"Item\":\"Q1\",\"MetaData\":{\"Columns\":2}}\n\n</script></body>\n</html>\n", html);
            Assert.Equal(html, File.ReadAllText(output));
        }

        class QuestionView : ContentView { }
        class QuestionViewModel : ViewModelBase { public string Question { get; set; } }

        [Fact]
        public void ViewFactoryBindsANewViewToItsPreparedModel()
        {
            var ioc = new InversionOfControlAutoFac();
            var factory = new ViewFactory(ioc);
            // Links QuestionView to QuestionViewModel in the container before Build is called.
            factory.RegisterView<QuestionView, QuestionViewModel>();
            ioc.Build();

            // The action sets up the new model before it becomes the view's BindingContext.
            var first = factory.GetView<QuestionViewModel>(vm => vm.Question = "Q1");
            var second = factory.GetView(typeof(QuestionViewModel));

            Assert.IsType<QuestionView>(first);
            Assert.Equal("Q1", Assert.IsType<QuestionViewModel>(first.BindingContext).Question);
            // Each GetView call makes a new view-model instance.
            Assert.NotSame(first.BindingContext, second.BindingContext);
            // As asserted, asking for a model type with no registered view throws
            // IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => factory.GetView<ViewModelBase>());
        }

        class Ping : MessageBase { public string Text; }

        [Fact]
        public void XamarinMessagingDeliversToSubscribersUntilTheyUnsubscribe()
        {
            IMessagingService messaging = new MessagingServiceXamarin();
            var received = new List<string>();
            messaging.Subscribe<Ping>(this, (sender, ping) => received.Add(ping.Text));

            // The message goes out through a separate instance and still reaches the subscriber,
            // so delivery does not depend on which instance sends it.
            new MessagingServiceXamarin().Send(new Ping { Text = "one" });
            messaging.Unsubscribe<Ping>(this);
            // It is sent after Unsubscribe, so "two" is never received.
            messaging.Send(new Ping { Text = "two" });

            Assert.Equal(new[] { "one" }, received);
        }
    }
}
