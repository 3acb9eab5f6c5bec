/*
 * Platform file access. It gives the app directory, maps relative paths to OS resource paths, and
 * reads embedded and OS resources asynchronously.
 */
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Services
{
  public interface IWebOsHelper
  {
    string AppDirectory { get; }
    string GetOsResourcePath(string relativePath);
    Task<string> ReadEmbededResource(string path);
    Task<string> ReadOsResource(string relativePath);
  }
}
