/*
 * Holds an optional app version number and an endpoint string.
 */
namespace QuaviVio.Core.Models
{
    public class AppOverrides{
        public int? AppVersion { get; set; }

        public string Endpoint { get; set; }
    }
}
