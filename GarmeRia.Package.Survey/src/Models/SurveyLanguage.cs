/*
 * Describes one survey language by numeric id, culture code, display name and active flag.
 */
namespace GarmeRia.Package.Survey.Models
{
    public class SurveyLanguage
    {
        public long Id { get; set; }
        public string Culture { get; set; }
        public string FullName { get; set; }
        public bool IsActive { get; set; }
    }
}
