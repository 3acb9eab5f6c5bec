/*
 * Immutable pairing of a key with a directory path, both set once at construction.
 */
namespace GarmeRia.FileSystem.Common
{
    public class DirectoryDesc
    {
        public DirectoryDesc(string key, string path)
        {
            
            Key = key;
            Path = path;
        }
        public string Key { get; }
        public string Path { get; }
    }
}
