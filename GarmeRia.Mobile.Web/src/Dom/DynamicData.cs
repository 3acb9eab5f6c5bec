/*
 * A node whose text comes from calling DynamicFunction at render time, so each render can give
 * different output.
 */
using GarmeRia.Core;
using System;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class DynamicData : INode
    {
        public Func<string> DynamicFunction { get; set; }

        public async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            if (newLine)
            {
                sb.NewLine(tabs);
            }
            // A null function or a null result appends nothing, though the newline is still
            // written.
            sb.Append(DynamicFunction?.Invoke() ?? string.Empty);
        }
    }
}
