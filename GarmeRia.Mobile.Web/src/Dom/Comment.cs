/*
 * Renders an HTML comment node, and writes nothing at all when Text is null or empty.
 */
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class Comment : INode
    {
        public string Text {  get; set; }

        public async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            if (!string.IsNullOrEmpty(Text))
            {
                // The optional newline and indent come before the comment marker, as with the
                // other nodes.
                if (newLine)
                {
                    sb.NewLine(tabs);
                }
                sb.Append("<!-- ").Append(Text).Append("-->");
            }
        }
    }
}
