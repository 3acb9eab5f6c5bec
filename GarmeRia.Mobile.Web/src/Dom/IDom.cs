/*
 * A DOM that renders to text asynchronously and reports a base URI.
 */
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
  public interface IDom
  {
    Task<StringBuilder> GetStringBuilder();
    Task<string> GetString();

    string BaseUri { get; }
  }
}
