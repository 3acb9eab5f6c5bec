/*
 * A plain text node that appends String as it is, with no indent or newline, and writes nothing
 * when String is null or empty.
 */
using System.Threading.Tasks;
using System.Text;

namespace GarmeRia.Mobile.Web.Dom
{
    public class Text : INode
    {
        public string String { get; set; }

        public Text(string text = null)
        {
            String = text;
        }

        public async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            if(!string.IsNullOrEmpty(String))
            {
                sb.Append(String);
            }
        }
    }
}
