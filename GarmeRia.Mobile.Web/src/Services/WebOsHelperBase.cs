/*
 * Base for platform helpers. Subclasses supply the app directory and access to OS resources.
 * Embedded resources are read here, from whichever loaded assembly holds a manifest resource with
 * exactly the given name.
 */
using GarmeRia.Core;
using System.Reflection;
using System.IO;
using System.Threading.Tasks;
using System;

namespace GarmeRia.Mobile.Web.Services
{
    public abstract class WebOsHelperBase : IWebOsHelper
    {
        public abstract string AppDirectory { get; }

        public abstract string GetOsResourcePath(string relativePath);

        public abstract Task<string> ReadOsResource(string relativePath);

        /// <summary>
        /// Returns the whole resource as text, or an empty string when no loaded assembly has it.
        /// </summary>
        public async Task<string> ReadEmbededResource(string path)
        {
            string toRet = null;
            var asmbly = GetAssemblyForResource(path);
            if (asmbly != null)
            {
                using (Stream stream = asmbly.GetManifestResourceStream(path))
                using (StreamReader reader = new StreamReader(stream))
                {
                    toRet = await reader.ReadToEndAsync();
                }
            }
            return toRet ?? "";
        }

        private Assembly GetAssemblyForResource(string path)
        {
            // The first assembly that lists the name wins; assemblies that throw while listing
            // their resources are skipped.
            foreach (var asmbly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    foreach (var res in asmbly.GetManifestResourceNames())
                    {
                        // Names compare ordinally and case-sensitively, so the path must match the
                        // full manifest name.
                        if (res.Equals(path))
                        {
                            //found the resource, return the assembly
                            return asmbly;
                        }
                    }
                }
                catch (Exception) { }
            }
            return null;
        }
    }
}
