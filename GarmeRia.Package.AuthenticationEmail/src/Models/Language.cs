/*
 * Describes one language entry: an id, a name, a code, a list of proficiency strings, and creation
 * and modification timestamps.
 */
using System;
using System.Collections.Generic;

namespace GarmeRia.Package.AuthenticationEmail.Models
{
    public class Language
    {
        public int Id { get; set; }
        public string LanguageName { get; set; }
        public string LangCode { get; set; }
        public IList<string> Proficiency { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
