/*
 * Holds a file's name and path, plus an optional content type and an open stream that callers can
 * set after construction.
 */
using System.IO;

namespace GarmeRia.Device.Models
{
    public class FileInfo
    {

		public string Name { get; }
		public string Path { get; }
		public string ContentType { get; set; }
		public Stream Stream { get; set; }

		public FileInfo(string name, string path, string contentType = null)
		{
			Name = name;
			Path = path;
			ContentType = contentType;
		}
    }
}
