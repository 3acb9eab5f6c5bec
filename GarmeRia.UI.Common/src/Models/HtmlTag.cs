using System.Collections.Generic;

namespace GarmeRia.UI.Common.Models
{
    /// <summary>
    /// An element of the parsed HTML: Tag is the lower-case tag name, Data the whole text between
    /// the angle brackets (e.g. a href="x"), Items the HtmlText and HtmlTag children in order.
    /// </summary>
    public class HtmlTag
    {
        public string Tag { get; set; }
        public string Data { get; set; }
        public List<object> Items { get; } = new List<object>();
    }
}
