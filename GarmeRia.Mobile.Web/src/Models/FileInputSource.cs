/*
 * Where a file is read from. Unset is int.MaxValue, so it sorts after both real sources.
 */
namespace GarmeRia.Mobile.Web.Models
{
  public enum FileInputSource
  {
    EmbededResource,
    OsResource,
    Unset = int.MaxValue
  }
}
