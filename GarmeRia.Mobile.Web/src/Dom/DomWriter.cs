/*
 * Wraps another IDom and saves a copy of each page it produces to a file, passing the content
 * through unchanged. Both methods render the source, append the result to _filePath, then return
 * what was rendered.
 */
using GarmeRia.Core;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class DomWriter : IDom
    {
        private readonly IDom _srcDom;
        private readonly string _filePath;

        public DomWriter(IDom srcDom, string filePath)
        {
            // A null source is rejected at construction; filePath is not checked.
            _srcDom = srcDom ?? throw new ArgumentNullException("srcDom");
            _filePath = filePath;
        }

        public string BaseUri
        {
            get
            {
                return _srcDom.BaseUri;
            }
        }

        public async Task<string> GetString()
        {
            var content = await _srcDom.GetString();
            try
            {
                // AppendAllText adds to the end of the file, so each call writes another copy;
                // write failures are logged and the content is still returned.
                File.AppendAllText(_filePath, content);
            }
            catch (Exception e)
            {
                Log.Error("DomWritter write error", e);
            }
            return content;
        }

        public async Task<StringBuilder> GetStringBuilder()
        {
            var content = await _srcDom.GetStringBuilder();
            try
            {
                File.AppendAllText(_filePath, content.ToString());
            }
            catch (Exception e)
            {
                Log.Error("DomWritter write error", e);
            }
            return content;
        }
    }
}
