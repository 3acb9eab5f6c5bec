namespace GarmeRia.UI.Common.Components
{
	using System.Collections.Generic;
	using System.Windows.Input;
	using GarmeRia.UI.Common.Extensions;
	using GarmeRia.UI.Common.Models;
	using Xamarin.Forms;
	using static Core.Log;

	/// <summary>
	/// Label that renders a small HTML subset as spans written to the base FormattedText. Each
	/// tag's style is the application resource named StyleIdentifier prefix plus tag name, e.g.
	/// "LabelHtmlSimple_b".
	/// </summary>
	public class LabelHtmlSimple : Label
    {
        private Command LinkSelectedCommand;
        private string _styleIdentifier = "LabelHtmlSimple_";

        public LabelHtmlSimple() : base()
        {
            // Every link span's tap recognizer uses this one command. It pairs the tapped tag's
            // data with LinkCommandParameter in a LinkData. Taps do nothing while LinkCommand is
            // null.
            LinkSelectedCommand = new Command(data =>
            {
				if(LinkCommand != null)
                {
                    if (data is string linkData)
                    {
                        var complexLinkData = new LinkData(linkData, LinkCommandParameter);
                        LinkCommand.Execute(complexLinkData);
                    }
                    else // should't happen
                    {
                        Critical("Something went seriously wrong here, the only command parameter we should be able to set is the linkData");
                        return;
                    }
                }
            });
        }

		public Style BaseSpanStyle
		{
			get => (Style)GetValue(BaseSpanStyleProperty);
			set => SetValue(BaseSpanStyleProperty, value);
		}

        /// <summary>
        /// Spans take their style when they are built, so a new base style needs a rebuild. An
        /// empty Html leaves the current spans in place.
        /// </summary>
        private static void OnBaseStyleChagned(BindableObject bindable, object oldValue, object newValue)
        {
            var labelSafeHtml = (LabelHtmlSimple)bindable;
            if (!string.IsNullOrEmpty(labelSafeHtml.Html))
            {
                labelSafeHtml.BaseFormattedText = labelSafeHtml.ProcessHtmlText(labelSafeHtml.Html);
            }
        }

		public static readonly BindableProperty BaseSpanStyleProperty =
				BindableProperty.Create("BaseSpanStyle", typeof(Style),
				typeof(LabelHtmlSimple), default(Style), BindingMode.OneWay, null, OnBaseStyleChagned);

        public static readonly BindableProperty StyleIdentifierProperty =
                BindableProperty.Create("StyleIdentifier", typeof(string),
                typeof(LabelHtmlSimple), "LabelHtmlSimple_", BindingMode.OneWay, null, OnStyleIdentifierChanged);

        /// <summary>
        /// A null or empty value restores the default prefix. Otherwise an underscore is appended,
        /// so "Title" makes tag "b" look up "Title_b". Rendered spans are rebuilt only when Html is
        /// non-empty.
        /// </summary>
        private static void OnStyleIdentifierChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var labelSafeHtml = (LabelHtmlSimple)bindable;
            var val = (string)newValue;
            if(string.IsNullOrEmpty(val))
            {
                labelSafeHtml._styleIdentifier = "LabelHtmlSimple_";
            }
            else
            {
                labelSafeHtml._styleIdentifier = val + "_"; // suffix
            }
            if (!string.IsNullOrEmpty(labelSafeHtml.Html))
            {
                labelSafeHtml.BaseFormattedText = labelSafeHtml.ProcessHtmlText(labelSafeHtml.Html);
            }
        }

		// Because we are jumping on top of text/formattedtext, we just want to go off the raw html, that way it works as intended
		public string Html
		{
			get => (string)GetValue(HtmlProperty);
			set => SetValue(HtmlProperty, value);
		}

        /// <summary>
        /// Setter only, so rendered output goes to the base FormattedText without passing back
        /// through FormattedHtml.
        /// </summary>
        private Xamarin.Forms.FormattedString BaseFormattedText
        {
            set => base.FormattedText = value;
        }

		public static readonly BindableProperty HtmlProperty =
				BindableProperty.Create("Html", typeof(string),
				typeof(LabelHtmlSimple), default(string), BindingMode.OneWay, null, OnHtmlChanged);

		private static void OnHtmlChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var labelSafeHtml = (LabelHtmlSimple)bindable;
			// While FormattedHtml has spans it wins, and changes to Html are not rendered.
			if ((labelSafeHtml.FormattedHtml?.Spans?.Count ?? 0) <= 0)
			{
				var val = (string)newValue;
				labelSafeHtml.BaseFormattedText = labelSafeHtml.ProcessHtmlText(val);
 			}
		}

		// Because we are jumping on top of text/formattedtext, we just want to go off the raw html, that way it works as intended
		public FormattedString FormattedHtml
		{
			get => (FormattedString)GetValue(FormattedHtmlProperty);
		}

        public static readonly BindableProperty FormattedHtmlProperty =
                BindableProperty.Create("FormattedHtml", typeof(FormattedString),
                typeof(LabelHtmlSimple), default(FormattedString), BindingMode.OneWay, null, OnFormattedHtmlChanged);

		/// <summary>
		/// Only the text of the incoming spans is kept. It is joined and parsed as HTML, and the
		/// incoming span formatting is dropped.
		/// </summary>
		private static void OnFormattedHtmlChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var labelSafeHtml = (LabelHtmlSimple)bindable;
            string fullText = string.Empty;
            foreach (var span in labelSafeHtml.FormattedHtml?.Spans ?? new List<Span>())
            {
                fullText += span.Text;
            }

			labelSafeHtml.BaseFormattedText = labelSafeHtml.ProcessHtmlText(fullText);
		}

		public ICommand LinkCommand
		{
			get => (ICommand)GetValue(LinkCommandProperty);
			set => SetValue(LinkCommandProperty, value);
		}

		public object LinkCommandParameter
		{
			get => GetValue(LinkCommandParameterProperty);
			set => SetValue(LinkCommandParameterProperty, value);
		}

		public static readonly BindableProperty LinkCommandProperty =
				BindableProperty.Create("LinkCommand", typeof(ICommand), typeof(LabelHtmlSimple), default(ICommand), BindingMode.OneWay);

		public static readonly BindableProperty LinkCommandParameterProperty =
				BindableProperty.Create("LinkCommandParameter", typeof(object), typeof(LabelHtmlSimple), default(object), BindingMode.OneWay);

        /// <summary>
        /// The &amp;nbsp; entity becomes a plain space before parsing. The parsed tree is then
        /// flattened into one span list in document order.
        /// </summary>
        private FormattedString ProcessHtmlText(string html)
        {
			// Apparently this is a thing that forms html will pass inside of stuff instead of just a space unseparated
			var sanitized = html?.Replace("&nbsp;", " ");

            var ret = new FormattedString();

            // Now we want to parse out the html
            var internalHtml = HtmlSimple.ParseString(sanitized);

            // Now we want to recurse through that, you go down into innermost first, and then will return back as we work through our string.
            // We can clone/generate anything into the formatted string along the way
            // Order of styles, by priority, Html Tag Style > parent style > then whatever is the global style
            var spans = CreateFormattedString(internalHtml, BaseSpanStyle, null);
            foreach (var span in spans)
            {
                ret.Spans.Add(span);
            }

            return ret;
        }

        /// <summary>
        /// Style priority is the tag's own resource style, then the inherited parent style, then
        /// BaseSpanStyle. An "a" tag sets the link data for its whole subtree. Nested tags inside
        /// it keep the link unless another "a" replaces it.
        /// </summary>
        private List<Span> CreateFormattedString(HtmlTag htmlTag, in Style parentStyle, in string parentLinkData = null)
        {
            var compiledSpans = new List<Span>();
            foreach (var html in htmlTag.Items)
            {
                if (html is HtmlText text)
                {
                    // Base Case
                    var span = new Span() { Text = text.Text, Style = parentStyle };
                    // Only text inside an "a" gets a tap recognizer. Text with null or empty link
                    // data stays plain.
                    if (!string.IsNullOrEmpty(parentLinkData)) // Do we need a link
                    {
                        var gesture = new TapGestureRecognizer()
                        {
                            Command = LinkSelectedCommand,
                            CommandParameter = parentLinkData,
                        };
                        span.GestureRecognizers.Add(gesture);
                    }
					compiledSpans.Add(span);
				}
                else if (html is HtmlTag tag && "br".Equals(tag.Tag))
                {
                    // A "br" becomes a newline span in the parent style, and anything nested
                    // inside it is ignored.
                    compiledSpans.Add(new Span() { Text = "\n", Style = parentStyle });
                }
                else if (html is HtmlTag normalTag)
                {
                    var currentStyle = GetStyle(normalTag.Tag);
                    // Fall back on the passed parent style, then fallback on parent control style
                    currentStyle = currentStyle ?? parentStyle ?? BaseSpanStyle;
					// The resource Style object is changed itself, so every user of that resource
					// sees the new BasedOn. It is set only while BasedOn is null, so once set, a
					// later BaseSpanStyle does not replace it.
					if (currentStyle != null && currentStyle != BaseSpanStyle)
					{
                        // We need to now base our style off our passed base style, which can be inherited, or the parent control style
						if(currentStyle.BasedOn == null)
                        {
							currentStyle.BasedOn = BaseSpanStyle;
                        }
					}

                    var linkData = parentLinkData;
                    if ("a".Equals(normalTag.Tag))
                    {
                        linkData = normalTag.Data;
                    }
                    var childSpans = CreateFormattedString(normalTag, currentStyle, linkData);
                    compiledSpans.AddRange(childSpans);
                }
            }

            return compiledSpans;
        }

        private Style GetStyle(string tag)
        {
            var styleId = _styleIdentifier + tag;
            return Application.Current.GetResourceStyle(styleId);
        }
    }
}
