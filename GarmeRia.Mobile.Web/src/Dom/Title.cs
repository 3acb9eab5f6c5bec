/*
 * Renders a title element from a stored string, and writes nothing when that string is null or
 * empty. The text goes in as given between the opening and closing tags, after the optional
 * newline and indent.
 */
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class Title : INode
    {
        const string TITLE = "title";

        private string _title;

        public Title(string title = null)
        {
            SetTitle(title);
        }

        public void SetTitle(string title)
        {
            _title = title;
        }

        public async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            if (!string.IsNullOrEmpty(_title))
            {
                if (newLine)
                {
                    sb.NewLine(tabs);
                }
                sb.Append("<").Append(TITLE).Append(">").Append(_title).Append("</").Append(TITLE).Append(">");
            }
        }
    }
}
