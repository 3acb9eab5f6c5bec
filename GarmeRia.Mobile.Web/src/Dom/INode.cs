/*
 * A node that asynchronously writes itself into a caller-supplied StringBuilder.
 */
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
  public interface INode
  {
    Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true);
  }
}
