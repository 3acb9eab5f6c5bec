/*
 * Parses the quota-results reply into a temporary instance and copies its fields onto this one,
 * then turns the relative expiry in minutes into an absolute UTC ExpireDate. QuotaResult holds one
 * quota's keys, targets and counts, and NameValue holds one key pair.
 */
using System;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;
using System.Collections.Generic;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseQuotaResults : ResponseSelfParse
    {
        public List<QuotaResult> Results { get; set; }
        public string PollId { get; set; }
        public int ExpireMinutesFromNow { get; set; }
        public bool IsFromCache { get; set; }
        /// <summary>
        /// ExpireDate is never copied from the parsed body. It is only set from
        /// ExpireMinutesFromNow in ParseResponse.
        /// </summary>
        public DateTime ExpireDate { get; set; }

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            var o = JsonSerializer.Deserialize<ResponseQuotaResults>(body);
            // A null parse keeps only the HTTP code and leaves every other field at its default.
            if (o == null)
            {
                return true;
            }
            Results = o.Results;
            PollId = o.PollId;
            ExpireMinutesFromNow = o.ExpireMinutesFromNow;
            IsFromCache = o.IsFromCache;
            // A zero or negative value leaves ExpireDate at its default. For example, 30 sets
            // ExpireDate to the current UTC time plus 30 minutes.
            if (o.ExpireMinutesFromNow > 0)
            {
                ExpireDate = DateTime.UtcNow.AddMinutes(o.ExpireMinutesFromNow);
            }

            return true;
        }
    }

    public class QuotaResult
    {
        /// <summary>
        /// Not from json blob
        /// </summary>
        public string QuotaId { get; set; }

        /// <summary>
        /// Name & Value pairs describing the keys of the quota
        /// </summary>
        public List<NameValue> Keys { get; set; }

        public int ExpectedQuota { get; set; }
        public int ActualQuota { get; set; }

        public bool isPollRelated { get; set; }

        public List<string> PollIds { get; set; }

        public bool isTotalCompletes { get; set; }

        public bool IsRolling { get; set; }
        public int PreviousDays { get; set; }
        public int DailyPercent { get; set; }
        public bool IsQuotaReached { get; set; }
        public List<string> DependentQuotaIds { get; set; }
    }

    public class NameValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
