using System;
using System.IO;

namespace GarmeRia.Network.Services
{
    /// <summary>
    /// Collection of methods to help with the networking stack.  
    /// </summary>
    public static class NetworkExtensions
    {
        /// <summary>
        /// Updates the path of the Uri that is passed in.
        /// Usefull after the host has been defined but the target endpoint path has not. 
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="pathToAdd"></param>
        public static void AppendToPath(this UriBuilder builder, string pathToAdd)
        {
            // Combines the builder's existing path with the segment to add.
            builder.Path = Path.Combine(builder.Path, pathToAdd);
        }

        /// <summary>
        /// Returns the uri directly into a string.    
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="pathToAdd"></param>
        /// <returns></returns>
        public static string GetFullPath(this UriBuilder builder, string pathToAdd)
        {
            // Path.Combine discards the existing path when pathToAdd starts with a slash, so a
            // rooted PATH replaces rather than extends the builder's path.
            builder.Path = Path.Combine(builder.Path, pathToAdd);
            // This also mutates the builder passed in, so calling it twice on one builder appends
            // the path twice.
            return builder.ToString();
        }
    }
}
