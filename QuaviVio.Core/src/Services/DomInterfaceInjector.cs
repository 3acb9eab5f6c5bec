using System.Linq;
using GarmeRia.Mobile.Web.Dom;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Package.Survey.Services;

namespace QuaviVio.Core.Services
{
    /// <summary>
    /// Replaces a survey DOM section with the app's own template when QuaviVio.Core embeds one as
    /// Resources.Embeded.Templates.survey-KEY.html; any other section keeps the survey package's default.
    /// </summary>
    public class DomInterfaceInjector : IDomInterfaceInjector
    {
        private const string TEMPLATE_PATH = "QuaviVio.Core.Resources.Embeded.Templates.survey-";

        public bool HasOverride(string key)
        {
            return typeof(DomInterfaceInjector).Assembly.GetManifestResourceNames().Contains(TEMPLATE_PATH + key + ".html");
        }

        public INode LoadOverride(string key)
        {
            return new RawFile { InputSource = FileInputSource.EmbededResource, Path = TEMPLATE_PATH + key + ".html" };
        }
    }
}
