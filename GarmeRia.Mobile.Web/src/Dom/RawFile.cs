/*
 * A node that inlines a file's text into the page at its place in the tree. InputSource chooses
 * embedded resources or OS resources. Both are read through GarmeRiaWeb.WebOsHelper, which must be
 * set up first. The file is read again on each render.
 */
using GarmeRia.Core;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Mobile.Web.Services;
using System;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Dom
{
    public class RawFile : INode
    {
        public FileInputSource InputSource { get; set; } = FileInputSource.Unset;

        public RawFile() { }

        public string Path { get; set; }


        public async Task AppendToStringBuilder(StringBuilder sb, int tabs = 0, bool newLine = true)
        {
            await Task.Delay(0);
            // The newline and indent are written before the source is checked, so an unset source
            // or a missing Path still leaves an empty indented line.
            if (newLine)
            {
                sb.NewLine(tabs);
            }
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
                // Misconfiguration is logged, not thrown, so the page still renders without the
                // file.
                case FileInputSource.Unset:
                    Log.Warning($"InputSource is set to {FileInputSource.Unset.ToString()}");
                    break;
                default:
                    Log.Error($"Unimplemented InputSource - {InputSource.ToString()}");
                    break;
            }
        }
    }
}
