using System.Collections.Generic;
using System.Net;

namespace GarmeRia.UI.Common.Models
{
    /// <summary>
    /// Parser for the small HTML subset LabelHtmlSimple shows: text, nested tags and br.
    /// </summary>
    public static class HtmlSimple
    {
        /// <summary>
        /// Returns a root tag with no name whose items are the top-level text and tags. A closing
        /// tag closes the nearest open tag of that name and everything opened inside it; a closing
        /// tag with no open match, and a "&lt;" that starts no tag, are kept as text. "br" and
        /// tags written as "&lt;x/&gt;" hold no children. Null gives an empty root.
        /// </summary>
        public static HtmlTag ParseString(string html)
        {
            var root = new HtmlTag();
            var open = new List<HtmlTag> { root };
            var pos = 0;
            var text = string.Empty;
            html = html ?? string.Empty;

            while (pos < html.Length)
            {
                var end = html[pos] == '<' ? html.IndexOf('>', pos) : -1;
                if (end < 0)
                {
                    text += html[pos];
                    pos++;
                    continue;
                }

                var inner = html.Substring(pos + 1, end - pos - 1).Trim();
                var closing = inner.StartsWith("/");
                var selfClosing = inner.EndsWith("/");
                var body = inner.Trim('/').Trim();
                var nameEnd = body.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                var name = (nameEnd < 0 ? body : body.Substring(0, nameEnd)).ToLowerInvariant();

                var index = closing ? open.FindLastIndex(t => t.Tag == name) : 0;
                if (name.Length == 0 || index <= 0 && closing)
                {
                    text += html.Substring(pos, end - pos + 1);
                    pos = end + 1;
                    continue;
                }

                AddText(open[open.Count - 1], ref text);
                if (closing)
                {
                    open.RemoveRange(index, open.Count - index);
                }
                else
                {
                    var tag = new HtmlTag { Tag = name, Data = body };
                    open[open.Count - 1].Items.Add(tag);
                    if (!selfClosing && name != "br")
                    {
                        open.Add(tag);
                    }
                }
                pos = end + 1;
            }

            AddText(open[open.Count - 1], ref text);
            return root;
        }

        private static void AddText(HtmlTag parent, ref string text)
        {
            if (text.Length > 0)
            {
                parent.Items.Add(new HtmlText { Text = WebUtility.HtmlDecode(text) });
                text = string.Empty;
            }
        }
    }
}
