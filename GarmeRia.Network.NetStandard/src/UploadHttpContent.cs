/*
 * Wraps a stream as HTTP content that is written out in fixed-size chunks and reports progress to
 * an optional IProgressUpdate. CreateAsync reads another content's body as a stream, wraps that
 * stream and copies the other content's headers onto the new instance. Each serialization first
 * calls PrepareContent: the first send uses the stream as it is, and a later send rewinds it. The
 * wrapped stream belongs to this content and is disposed with it.
 */
using GarmeRia.Network.Common.Services;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace GarmeRia.Network.NetStandard
{
   public class UploadHttpContent: HttpContent
    {
        /// <summary>
        /// Chunk size in bytes used when no size is given.
        /// </summary>
        private const int DEFAULT_BUFFER_SIZE = 4096;
        private readonly Stream _stream;
        private readonly int _bufferSize;
        /// <summary>
        /// Set on the first serialization, so every later one must rewind the stream.
        /// </summary>
        private bool _streamConsumed;
        public static async Task<UploadHttpContent> CreateAsync(HttpContent source, IProgressUpdate progressChanged = null)
        {

            UploadHttpContent content = new UploadHttpContent(await source.ReadAsStreamAsync());
            content.ProgressChangedHandler = progressChanged;
            // A header already on the new content is removed before being added, so the source's
            // values replace it instead of being appended.
            foreach (var header in source.Headers)
            {
                if (content.Headers.Contains(header.Key))
                {
                    content.Headers.Remove(header.Key);
                }
                content.Headers.Add(header.Key, header.Value);
            }
            return content;
        }
        public UploadHttpContent(Stream stream)
      : this(stream, DEFAULT_BUFFER_SIZE)
        { }

        public UploadHttpContent(Stream stream, int bufferSize)
        {
            _stream = stream ?? throw new ArgumentNullException("stream");
            // Zero and negative sizes are rejected; the size becomes the length of the copy
            // buffer.
            if (bufferSize <= 0)
                throw new ArgumentOutOfRangeException("Unable to declare an empty or negative buffer size");
            _bufferSize = bufferSize;
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            // This runs before Task.Run, so a resend of a non-seekable stream throws from this
            // call instead of from inside the returned task.
            PrepareContent();
            return Task.Run(() =>
            {
                var buffer = new byte[_bufferSize];
                // The total comes from Length, so the stream must support it; each progress update
                // divides by this value.
                var size = _stream.Length;
                long uploaded = 0;
                ProgressChangedHandler?.UpdateProgressStatus(ProgressChangedStatus.Start, size, 0, 0);
                // The stream stays open until this content is disposed, so PrepareContent can
                // rewind it for a resend.
                while (true)
                {
                    var length = _stream.Read(buffer, 0, buffer.Length);
                    if (length <= 0) break;
            
                    stream.Write(buffer, 0, length);
                    uploaded += length;
                    // For example, after 4096 of 10000 bytes the status is 0.4096.
                    double status = ((double)uploaded) / ((double)size);
                    ProgressChangedHandler?.UpdateProgressStatus(ProgressChangedStatus.Update, size, uploaded, status);
                }
                // Finish always reports 1, even if fewer bytes were read than the starting
                // length.
                ProgressChangedHandler?.UpdateProgressStatus(ProgressChangedStatus.Finish, size, uploaded, 1);
            });

        }

        protected override bool TryComputeLength(out long length)
        {
            // This is the stream's full length, whatever its current position.
            length = _stream.Length;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stream.Dispose();
            }
            base.Dispose(disposing);
        }

        private void PrepareContent()
        {
            // On a second send, a seekable stream goes back to position 0 and is read again from
            // the start.
            if (_streamConsumed)
            {
                if (_stream.CanSeek)
                {
                    _stream.Position = 0;
                }
                else
                {
                    throw new InvalidOperationException("_stream already read and cannot use seek.");
                }
            }
            _streamConsumed = true;
        }

        /// <summary>
        /// Setting callback to update progress
        /// </summary>
        public IProgressUpdate ProgressChangedHandler { get; set; }
    }

}
