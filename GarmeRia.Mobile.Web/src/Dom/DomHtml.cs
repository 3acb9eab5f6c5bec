/*
 * Builds a full HTML page from two node lists. It writes a doctype, then an html element with an
 * optional lang attribute, then head and body sections. Each section is written only when its list
 * has nodes. Each node renders itself through AppendNode at indent zero. BaseUri is not used here;
 * the renderer reads it when it loads the resulting string.
 */
using GarmeRia.Mobile.Web.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class DomHtml : IDom
    {
        /// <summary>
        /// The address the web view resolves relative links against; when it is blank, the renderer
        /// falls back to the OS resource path.
        /// </summary>
        public string BaseUri { get; set; }
        public IList<INode> Header { get; } = new List<INode>();
        public IList<INode> Body { get; } = new List<INode>();
        public string Language {  get; set; }

        public async Task<string> GetString()
        {
            return (await GetStringBuilder()).ToString();
        }

        public async Task<StringBuilder> GetStringBuilder()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<!doctype html>\n");
            sb.Append("<html");
            // A null or empty Language leaves the attribute out and gives a bare <html>.
            if (!string.IsNullOrEmpty(Language))
            {
                sb.Append(" lang=\"").Append(Language).Append("\"");
            }
            sb.Append(">");
            // The header nodes are wrapped in a "head" element.
            if (Header.Count > 0)
            {
                sb.Append("<head>");
                foreach(var h in Header)
                {
                    await sb.AppendNode(h, 0);
                }
                sb.Append("</head>\n");
            }
            if (Body.Count > 0)
            {
                sb.Append("<body>\n");
                foreach (var b in Body)
                {
                    await sb.AppendNode(b, 0);
                }
                sb.Append("</body>\n");
            }
            sb.Append("</html>\n");
            return sb;
        }
    }
}
