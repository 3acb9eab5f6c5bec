/*
 * Implemented by objects that produce their own JSON string.
 */
namespace GarmeRia.Mobile.Web.Services
{
    public interface ISerializeSelf
    {
        string SerializeToJson();
    }
}
