/*
 * Describes an app language by its name and language code, with a string-to-string map of skills.
 */
using System.Collections.Generic;

namespace GarmeRia.Package.AuthenticationEmail.Models
{
    public class AppLanguage
    {
        public string Name { get; set; }
        public string LangCode { get; set; }
        public IDictionary<string, string> LanguageSkills { get; set; }
    }
}
