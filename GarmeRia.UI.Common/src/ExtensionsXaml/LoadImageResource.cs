using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeRia.UI.Common.ExtensionsXaml
{
    /// <summary>
    /// Image source read from an embedded resource by its full name, e.g.
    /// {LoadImageResource Source=QuaviVio.Core.Resources.Embeded.Icons.QuaviVio.png}. The resource
    /// may sit in any loaded assembly, typically the app's own, not this library.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class LoadImageResource : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
            {
                return null;
            }

            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(Source));
            return ImageSource.FromResource(Source, assembly ?? typeof(LoadImageResource).Assembly);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
