/*
 * Shared key strings for country code, device, language and question values, plus the
 * embedded-resource prefix under which the question templates are found.
 */
namespace GarmeRia.Package.Survey
{
    public static class SurveyStringConstants
    {
        public static readonly string COUNTRYCODE_KEY = "countrycodes";
        public static readonly string DEVICE_KEY = "device";
        public static readonly string LANG_KEY = "lang";
        public static readonly string QUESTION_KEY = "question";
        public static readonly string QUESTIONS_PATH = "GarmeRia.Package.Survey.Resources.Embeded.Templates";
    }
}
