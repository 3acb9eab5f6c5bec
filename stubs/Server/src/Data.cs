// Stands in for the app's backend: the shape of the seed data file (data.json) and of what the store keeps.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Server
{
    public class SeedData
    {
        public List<CountryData> Countries { get; set; } = new List<CountryData>();
        public List<SurveyData> Surveys { get; set; } = new List<SurveyData>();
        public List<PricePointData> PricePoints { get; set; } = new List<PricePointData>();
        public List<ServiceData> Services { get; set; } = new List<ServiceData>();
        public List<CommunityPollData> CommunityPolls { get; set; } = new List<CommunityPollData>();
        public List<string> RejectedWords { get; set; } = new List<string>();
        public VersionData Version { get; set; } = new VersionData();
        /// <summary>The IP lookup's table: address ranges and where they are.</summary>
        public List<IpRangeData> IpRanges { get; set; } = new List<IpRangeData>();
        public List<UserSeed> Users { get; set; } = new List<UserSeed>();
    }

    public class CountryData
    {
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string DialCode { get; set; }
        public int NationalLength { get; set; }
        public string Currency { get; set; }
        public double USDConversionRate { get; set; }
        public int PrecisionPoints { get; set; }
        public string RegionCode { get; set; }
        public int LocationId { get; set; }
        public List<CarrierData> Carriers { get; set; } = new List<CarrierData>();
    }

    public class CarrierData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string MobileCountryCode { get; set; }
        public string MobileNetworkCode { get; set; }
        public bool IsCashoutSupported { get; set; }
        public List<string> Prefixes { get; set; } = new List<string>();
    }

    /// <summary>A survey: what a task pays, who gets it, and its poll definition as the FetchPoll reply carries it.</summary>
    public class SurveyData
    {
        public long PollId { get; set; }
        public double Amount { get; set; }
        public string TopUpText { get; set; }
        public bool AssignToNewUsers { get; set; }
        public int TargetCount { get; set; }
        public JsonElement Definition { get; set; }
    }

    public class PricePointData
    {
        public long Id { get; set; }
        public string Country { get; set; }
        public decimal Amount { get; set; }
        public decimal CostPassedToUser { get; set; }
        public long CarrierBillingProviderId { get; set; }
        public string Description { get; set; }
    }

    public class ServiceData
    {
        public string _id { get; set; }
        public string name { get; set; }
        public string route { get; set; }
        public string iconPath { get; set; }
        public string localization { get; set; }
        public bool display_on_survey_list { get; set; }
        public List<string> countries { get; set; } = new List<string>();
        public List<string> required_skills { get; set; } = new List<string>();
        public List<string> task_type_filter { get; set; } = new List<string>();
    }

    public class CommunityPollData
    {
        public string Id { get; set; }
        public string Country { get; set; }
        public string State { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime EndDate { get; set; }
        public string QuestionText { get; set; }
        public List<string> Answers { get; set; } = new List<string>();
        public bool IsFeatured { get; set; }
        public string CreatedBy { get; set; }
        /// <summary>Answers given before the server started: user id to answer.</summary>
        public Dictionary<string, string> Responses { get; set; } = new Dictionary<string, string>();
    }

    public class VersionData
    {
        public int Version { get; set; }
        public int UpdateType { get; set; }
        public string Message { get; set; }
    }

    public class IpRangeData
    {
        /// <summary>A range in CIDR notation, e.g. 127.0.0.0/8.</summary>
        public string Network { get; set; }
        public string CountryCode { get; set; }
        public string ISP { get; set; }
    }

    public class UserSeed
    {
        public string MobileNumber { get; set; }
        public string Password { get; set; }
        public string Country { get; set; }
        /// <summary>Surveys this user had already completed (their task is closed and credited at start).</summary>
        public List<long> CompletedPolls { get; set; } = new List<long>();
        public Dictionary<string, string> Demographics { get; set; } = new Dictionary<string, string>();
    }

    public class User
    {
        public string UserId { get; set; }
        public string MobileNumber { get; set; }
        public string Password { get; set; }
        public CountryData Country { get; set; }
        public CarrierData Carrier { get; set; }
        public string ReferralCode { get; set; }
        public string ReferredBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public Dictionary<string, string> Demographics { get; set; } = new Dictionary<string, string>();
        public List<DateTime> NumberChanges { get; } = new List<DateTime>();
    }

    public class TaskRecord
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public SurveyData Survey { get; set; }
        public string State { get; set; } = "Running";
        public bool IsCreditProcessed { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class LedgerEntry
    {
        public long TransactionId { get; set; }
        public string UserId { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string Description { get; set; }
        public DateTime Date { get; set; }
        public string Type { get; set; }
        public string UserPollStateId { get; set; }
    }

    public class ConfirmationCode
    {
        public string Code { get; set; }
        public string Mode { get; set; }
        public List<DateTime> SentAt { get; } = new List<DateTime>();
    }

    public class CommentRecord
    {
        public string Id { get; set; }
        public string SurveyId { get; set; }
        public string UserId { get; set; }
        public string UserNumber { get; set; }
        public string Comment { get; set; }
        public string Status { get; set; }
        public List<string> BadWords { get; set; } = new List<string>();
        public DateTime DateCreated { get; set; }
    }
}
