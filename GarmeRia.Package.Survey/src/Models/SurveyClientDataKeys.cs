/*
 * String keys for survey client data; each value equals its member name, except KEY_PHONE_NUMBER,
 * which is "PhoneNumber".
 */
namespace GarmeRia.Package.Survey.Models
{
    public static class SurveyClientDataKeys
    {
        public const string AppInfo = "AppInfo";
        public const string DeviceInfo = "DeviceInfo";
        public const string KEY_PHONE_NUMBER = "PhoneNumber";
        public const string QuotaResults = "QuotaResults";
    }
}
