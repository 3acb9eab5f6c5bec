namespace GarmeRia.UI.Common.Models
{
    /// <summary>
    /// A run of plain text in the parsed HTML, with its entities already decoded.
    /// </summary>
    public class HtmlText
    {
        public string Text { get; set; }
    }
}
