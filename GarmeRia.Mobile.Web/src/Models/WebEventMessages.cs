/*
 * Fixed message texts for load and data timeouts.
 */
namespace GarmeRia.Mobile.Web.Models
{
  public static class WebEventMessages
  {
    public const string LOAD_TIME_OUT_MESSAGE = "Load Timeout";
    public const string DATA_TIME_OUT_MESSAGE = "Data Timeout";
  }
}
