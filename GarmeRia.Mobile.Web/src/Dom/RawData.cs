/*
 * A node that appends Data verbatim and ignores the indent and newline arguments; null Data adds
 * nothing.
 */
using System;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class RawData : INode
    {
        public string Data { get; set; }

        public RawData() { }

        public async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            sb.Append(Data);
        }
    }
}
