using System;
using System.Collections.Generic;
using System.Reflection;

namespace GarmeRia.Core.Extensions
{
    /// <summary>
    /// Extension methods for Exceptions to make them easier to
    /// work with.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Gets exception details as a multi-line string that will include values of
        /// any exception parameters.
        /// </summary>
        /// <param name="ex">Exception to get details from.</param>
        /// <returns>Returns multi-line string exception details .</returns>
        public static string GetDetails(this Exception ex)
        {
            // Reads every public instance property through reflection, such as Message and
            // StackTrace. Properties that throw on read are skipped, and null values print as
            // empty, as in "Source = ".
            PropertyInfo[] props = ex.GetType().GetProperties();

            List<string> details = new List<string>();

            foreach (var prop in props)
            {
                try
                {
                    var valString = prop.GetValue(ex, null);

                    details.Add($"{prop.Name} = {valString?.ToString() ?? string.Empty}");
                }
                catch
                {
                }
            }

            return string.Join("\n", details.ToArray());
        }


        public static void RethrowIfDebug(this Exception ex)
        {
        }
    }

    /// <summary>
    /// Carries the given exception as InnerException with the fixed message "RethrowException".
    /// </summary>
    public class RethrowException : Exception
    {
        public RethrowException(Exception ex) : base("RethrowException", ex)
        {
        }
    }
}
