/*
 * Survey status strings and enums. Enum members are sent by name, so SurveyOrder.NewDesc becomes
 * the parameter value "NewDesc".
 */
namespace GarmeRia.Package.CommunityPolls.Models
{
    public static class SurveyConstants
    {
        public const string REJECTED = "Rejected";
        public const string APPROVED = "Approved";
        public const string EXPIRED = "Expired";
        /// <summary>
        /// Same text as UserCreatedSurvey.State, so newly built user surveys report this status.
        /// </summary>
        public const string PENDING = "ReadyForApproval";
    }

    public enum SurveyState
    {
        Approved
    }

    public enum SurveyOrder
    {
        Asc,
        Desc,
        New,
        NewDesc,
        Popular,
        PopularDesc
    }
}
