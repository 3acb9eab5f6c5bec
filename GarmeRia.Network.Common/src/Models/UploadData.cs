/*
 * Describes a file to upload by name and content type, leaving each subclass to decide where the
 * bytes come from through GetStream: one opens a file on disk, the other returns a stream handed
 * to it.
 */
using System;
using System.IO;
using GarmeRia.Network.Common.Services;

namespace GarmeRia.Network.Common.Models
{
    public abstract class UploadData
    {
        public string FileName { get; set; }
        public string ContentType { get; set; }

        public UploadData()
        {
            
        }
        
        public UploadData(string fileName, string contentType)
        {
            this.FileName = fileName;
            this.ContentType = contentType;
        }
        
        public abstract Stream GetStream();
    }

    public class FileUploadData : UploadData
    {
        public string Dir { get; set; }
        public FileUploadData(string dir, string fileName, string contentType) : base(fileName, contentType)
        {
            this.Dir = dir ?? throw new ArgumentNullException(nameof(dir));
        }
        
        public override Stream GetStream()
        {
            // Opens a new read-only stream on each call from Dir joined with FileName; the caller
            // owns that stream and must dispose it.
            return File.OpenRead(Path.Combine(Dir, FileName));
        }
    }

    public class StreamUploadData : UploadData
    {
        private Stream _stream;
        public StreamUploadData(string fileName, string contentType, Stream stream) : base(fileName, contentType)
        {
            this._stream = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        /// <summary>
        /// Returns the same instance every time, so a second reader starts wherever the first left
        /// the stream's position.
        /// </summary>
        public override Stream GetStream() => _stream;
    }
}
