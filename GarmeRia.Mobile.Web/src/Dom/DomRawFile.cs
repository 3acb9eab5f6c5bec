/*
 * Supplies a whole page read from a file instead of one built from nodes. InputSource picks the
 * reader: embedded resources and OS resources both go through the WebOsHelper held by GarmeRiaWeb,
 * so SetUp must have run first. A missing Path or an unset source is only logged, and the result
 * is then an empty builder. The file is read again on every call.
 */
using GarmeRia.Core;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Mobile.Web.Services;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class DomRawFile : IDom
    {
        public FileInputSource InputSource { get; set; } = FileInputSource.Unset;
        public string BaseUri { get; set; }
        public string Path { get; set; }

        public async Task<string> GetString()
        {
            return (await GetStringBuilder()).ToString();
        }

        public async Task<StringBuilder> GetStringBuilder()
        {
            StringBuilder sb = new StringBuilder();
            // Enum values not listed fall to default and are logged as errors rather than thrown.
            switch (InputSource)
            {
                case FileInputSource.EmbededResource:
                    if (!string.IsNullOrEmpty(Path))
                    {
                        var toApp = await GarmeRiaWeb.WebOsHelper.ReadEmbededResource(Path);
                        sb.Append(toApp);
                    }
                    else
                    {
                        Log.Warning("Vairable Path is not set");
                    }
                    break;
                case FileInputSource.OsResource:
                    if (!string.IsNullOrEmpty(Path))
                    {
                        var toApp = await GarmeRiaWeb.WebOsHelper.ReadOsResource(Path);
                        sb.Append(toApp);
                    }
                    else
                    {
                        Log.Warning("Vairable Path is not set");
                    }
                    break;
                case FileInputSource.Unset:
                    Log.Warning($"InputSource is set to {FileInputSource.Unset.ToString()}");
                    break;
                default:
                    Log.Error($"Unimplemented InputSource - {InputSource.ToString()}");
                    break;
            }
            return sb;
        }
    }
}
