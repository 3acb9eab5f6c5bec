/*
 * Bundles the last update time, current culture, supported languages and translations in one
 * object; Translations maps each culture to its key-to-text dictionary.
 */
using GarmeRia.Package.Translator;
using System;
using System.Collections.Generic;

namespace GarmeRia.Package.TranslatorFamilyLocalizations.Models
{
    //This is used to export/import data
    public class TranslationData
    {
        public DateTime Updated { get; set; }

        public string Current { get; set; }

        public IList<Language> Supported { get; set; }

        public IDictionary<string, IDictionary<string, string>> Translations { get; set; }
    }
}
