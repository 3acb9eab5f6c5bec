/*
 * Helpers that render nodes into a StringBuilder and start indented lines.
 */
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public static class Extensions
    {
        private const string TAB = "   ";
        public static async Task<StringBuilder> AppendNode(this StringBuilder sb, INode node, int tabs = 0, bool newLine = true)
        {
            await node.AppendToStringBuilder(sb, tabs, newLine);
            return sb;
        }

        /// <summary>
        /// Writes a line break, then tabs copies of tab; for tabs 2 and the default three-space TAB
        /// that is a line break plus six spaces. Zero or a negative count adds only the line break.
        /// </summary>
        public static StringBuilder NewLine(this StringBuilder sb, int tabs, string tab = TAB)
        {
            sb.Append("\n");

            if (tabs > 0)
            {
                for (int i = 0; i < tabs; i++)
                {
                    sb.Append(tab);
                }
            }
            return sb;
        }
    }
}
