/*
 * Lets a type expose a settable FaqContactData object.
 */
using QuaviVio.Core.Models;
namespace QuaviVio.Core.Models
{
    public interface IFaqContactData
    {
		FaqContactData FaqContactData { get; set; }
    }
}
