/*
 * Two XAML markup extensions that look up a key through Translate and fall back to DefaultText;
 * the first strips HTML from the result, the second keeps it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeRia.Package.Translator
{
    /// <summary>
    /// Lets XAML pass the key as the extension's unnamed argument.
    /// </summary>
    [ContentProperty("Key")]
    public class TranslateString : IMarkupExtension
    {
        public string Key { get; set; }
        public string DefaultText { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrWhiteSpace(Key))
            {
                return string.Empty;
            }

            // A null DefaultText becomes empty, so the HTML-stripping step, which reads the
            // message length, never gets null.
            return Translate.GetTranslation(key: Key, defaultValue: DefaultText ?? string.Empty, replacements: null);
        }
    }

    [ContentProperty("Key")]
    public class TranslateHtml : IMarkupExtension
    {
        public string Key { get; set; }
        public string DefaultText { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrWhiteSpace(Key))
            {
                return string.Empty;
            }

            return Translate.GetTranslation(key: Key, defaultValue: DefaultText ?? string.Empty, replacements: null, stripHtml: false);
        }
    }
}
