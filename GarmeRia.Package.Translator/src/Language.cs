/*
 * Holds a culture code, full name and flow-direction text; DisplayName falls back from full name
 * to culture code to "---".
 */
namespace GarmeRia.Package.Translator
{
    public class Language
    {
        public string Culture { get; set; }
        public string FullName { get; set; }
        public string FlowDirection { get; set; }

        public string DisplayName
        {
            get
            {
                return FullName ?? Culture ?? "---";
            }
        }
        
        public Language()
        {
            
        }

        /// <summary>
        /// Copies all three stored fields from src, which must not be null.
        /// </summary>
        public Language(Language src)
        {
            Culture = src.Culture;
            FullName = src.FullName;
            FlowDirection = src.FlowDirection;
        }
    }
}
