/*
 * A message carrying a Language, set once at construction and read-only afterward.
 */
using GarmeRia.Messaging.Common;

namespace GarmeRia.Package.Translator
{
    public class LanguageChangeMessage : MessageBase
    {
        public LanguageChangeMessage(Language current)
        {
            Current = current;
        }

        public Language Current { get; }
    }
}
