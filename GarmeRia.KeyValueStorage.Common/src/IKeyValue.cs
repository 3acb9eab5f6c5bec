/*
 * A string key with a string value, both settable.
 */
namespace GarmeRia.KeyValueStorage.Common
{
    public interface IKeyValue
    {
        string Key { get; set; }

        string Value { get; set; }
    }
}
