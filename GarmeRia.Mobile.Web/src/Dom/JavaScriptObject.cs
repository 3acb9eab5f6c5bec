/*
 * Emits a script element that declares a JavaScript variable holding Object as JSON. A type that
 * implements ISerializeSelf supplies its own JSON; anything else goes through Json.NET.
 */
using GarmeRia.Mobile.Web.Services;
using Newtonsoft.Json;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class JavaScriptObject<T> : INode
    {
        public string Name { get; set; }
        public T Object { get; set; }

        public JavaScriptObject(string name, T obj)
        {
            Name = name;
            Object = obj;
        }

        public async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            // Nothing is written when Object is null or Name is blank; for a value-type T the null
            // check never skips.
            if (Object != null && !string.IsNullOrWhiteSpace(Name))
            {
                if(newLine)
                {
                    sb.NewLine(tabs);
                }
                sb.Append("<script>");
                sb.Append("\n");
                sb.Append("var ").Append(Name).Append(" = ");
                //serialize the object, if it is an ISerialize use its json
                if (Object is ISerializeSelf serial)
                {
                    sb.Append(serial.SerializeToJson());
                }
                else
                {
                    sb.Append(JsonConvert.SerializeObject(Object));
                }
                sb.Append("\n");
                // With newLine false the closing tag still starts on a new line, because of the
                // plain line break above, but it gets no indent.
                if (newLine)
                {
                    sb.NewLine(tabs);
                }
                sb.Append("</script>");
            }
        }
    }
}
