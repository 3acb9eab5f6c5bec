/*
 * Holds a survey poll's settings and turns them into a combined sample-and-dialer flag value that
 * the extension methods read back. The copy constructor and CopyFrom copy the same seventeen
 * properties, so a property added to Poll must be added to both. DialerSampleType is computed on
 * each read and never stored. The extension methods test single bits of that value to answer
 * contact, dialing and naming questions.
 */
using System;

namespace GarmeRia.Package.Survey.Models
{
    public class Poll
    {
        public const string CAPI = "CAPI";
        public const string CATI = "CATI";

        /// <summary>
        /// These two alias the codes above: a telephone interview has the same string as CATI and
        /// an in-person one the same as CAPI, so either constant name compares equal.
        /// </summary>
        public const string TELEPHONE_INTERVIEW = "CATI";
        public const string IN_PERSON_INTERVIEW = "CAPI";

        /// <summary>
        /// A new poll starts with LastVerifiedTime set to the current UTC time; every other
        /// property keeps its type default.
        /// </summary>
        public Poll()
        {
            LastVerifiedTime = DateTime.UtcNow;
        }

        /// <summary>
        /// The copy keeps the source's LastVerifiedTime rather than taking the current time.
        /// DialerSampleType needs no copying because it is derived from the copied flags, and a
        /// null argument throws when its first property is read.
        /// </summary>
        public Poll(Poll poll)
        {

            this.PollId = poll.PollId;
            this.PollVersion = poll.PollVersion;
            this.QuestionsVersion = poll.QuestionsVersion;
            this.Title = poll.Title;
            this.TaskType = poll.TaskType;
            this.ExpireDate = poll.ExpireDate;
            this.AccountId = poll.AccountId;
            this.TargetCount = poll.TargetCount;
            this.TotalCompletes = poll.TotalCompletes;
            this.CountryCode = poll.CountryCode;
            this.MinimumLOI = poll.MinimumLOI;
            this.DialerType = poll.DialerType;
            this.AllowManualInput = poll.AllowManualInput;
            this.UseUniqueCode = poll.UseUniqueCode;
            this.IsSampleAvailable = poll.IsSampleAvailable;
            this.IsSampleDepleted = poll.IsSampleDepleted;
            this.LastVerifiedTime = poll.LastVerifiedTime;
        }

        public virtual long PollId { get; set; }
        public virtual int PollVersion { get; set; }
        public virtual long QuestionsVersion { get; set; }
        public virtual string Title { get; set; }
        public virtual string TaskType { get; set; }
        public virtual DateTime? ExpireDate { get; set; }
        public virtual int AccountId { get; set; }
        public virtual int TargetCount { get; set; }
        public virtual int TotalCompletes { get; set; }
        public virtual string CountryCode { get; set; }
        public virtual string MinimumLOI { get; set; }
        public virtual string DialerType { get; set; }
        public virtual bool AllowManualInput { get; set; }
        public virtual bool UseUniqueCode { get; set; }

        public virtual bool IsSampleAvailable { get; set; }
        public virtual bool? IsSampleDepleted { get; set; }

        public virtual DateTime LastVerifiedTime { get; set; }

        /// <summary>
        /// The result always holds one sample bit and one dialer bit. For example, UseUniqueCode
        /// true with DialerType "Other Dialer" gives UniqueCodeInput | OtherDialer, even if
        /// AllowManualInput is also true.
        /// </summary>
        public virtual DialerSampleType DialerSampleType
        {
            get
            {
                var res = DialerSampleType.Unknown;

                // Order sets precedence: a unique code wins over manual input, and with neither
                // the sample comes from Quavivio.
                if (UseUniqueCode)
                {
                    res |= DialerSampleType.UniqueCodeInput;
                }
                else if (AllowManualInput)
                {
                    res |= DialerSampleType.ManualInput;
                }
                else
                {
                    res |= DialerSampleType.QuavivioSample;
                }

                // These are exact, case-sensitive string matches, so any other text, including
                // null or different casing, falls to PhoneDialer.
                if (DialerType == "External Dialer")
                {
                    res |= DialerSampleType.ExternalDialer;
                }
                else if (DialerType == "Other Dialer")
                {
                    res |= DialerSampleType.OtherDialer;
                }
                else
                {
                    res |= DialerSampleType.PhoneDialer;
                }

                return res;
            }
        }

        /// <summary>
        /// For example, PollId 42 with PollVersion 3 gives "42-3"; CopyFrom uses this in its log
        /// line.
        /// </summary>
        public string ToIdVersionString()
        {
            return $"{PollId}-{PollVersion}";
        }
    }
    public static class DialerSampleTypeExtensions
    {
        /// <summary>
        /// True when at least one of the three dialer bits is present in the value.
        /// </summary>
        public static bool ContactByPhone(this DialerSampleType dialerSampleType)
        {
            var mask = DialerSampleType.PhoneDialer
                | DialerSampleType.OtherDialer
                | DialerSampleType.ExternalDialer;

            return (dialerSampleType & mask) > 0;
        }

        public static bool ContactByAddress(this DialerSampleType dialerSampleType)
        {
            // All bits of Capi must be present, not just one of them.
            return (dialerSampleType & DialerSampleType.Capi) == DialerSampleType.Capi;
        }

        public static bool DialFromApp(this DialerSampleType dialerSampleType)
        {
            // (x | flag) == x holds only when flag's bits are already in x, so PhoneDialer or
            // OtherDialer passes, while ExternalDialer alone returns false.
            return (dialerSampleType | DialerSampleType.PhoneDialer) == dialerSampleType
                    || (dialerSampleType | DialerSampleType.OtherDialer) == dialerSampleType;
        }

        /// <summary>
        /// Checks run in this order, so if several sample bits were set the Quavivio sample is
        /// reported first.
        /// </summary>
        public static string GetSampleType(this DialerSampleType dialerSampleType)
        {
            if ((dialerSampleType | DialerSampleType.QuavivioSample) == dialerSampleType)
            {
                return DialerSampleType.QuavivioSample.ToString();
            }
            else if ((dialerSampleType | DialerSampleType.ManualInput) == dialerSampleType)
            {
                return DialerSampleType.ManualInput.ToString();
            }
            else if ((dialerSampleType | DialerSampleType.UniqueCodeInput) == dialerSampleType)
            {
                return DialerSampleType.UniqueCodeInput.ToString();
            }

            // Reached when none of the three sample bits is present.
            return DialerSampleType.Unknown.ToString();
        }

        /// <summary>
        /// Checks run in this order, so PhoneDialer is reported ahead of OtherDialer and then
        /// ExternalDialer when several dialer bits are set.
        /// </summary>
        public static string GetDialerType(this DialerSampleType dialerSampleType)
        {
            if ((dialerSampleType | DialerSampleType.PhoneDialer) == dialerSampleType)
            {
                return DialerSampleType.PhoneDialer.ToString();
            }
            else if ((dialerSampleType | DialerSampleType.OtherDialer) == dialerSampleType)
            {
                return DialerSampleType.OtherDialer.ToString();
            }
            else if ((dialerSampleType | DialerSampleType.ExternalDialer) == dialerSampleType)
            {
                return DialerSampleType.ExternalDialer.ToString();
            }

            // With no dialer bit set, this reports PhoneDialer instead of Unknown, the same
            // default the Poll getter gives unrecognised DialerType text.
            return DialerSampleType.PhoneDialer.ToString();
        }
    }

    internal static class PollExtensions
    {
        /// <summary>
        /// Overwrites every property of me with src's values. A null src throws at the first
        /// version comparison.
        /// </summary>
        internal static void CopyFrom(this Poll me, Poll src)
        {
            // The log runs before the assignments, so the first id-version is still the old one;
            // for example, it logs "Copying over poll 42-3 with 42-4". Nothing is logged when only
            // other fields differ.
            if (me.PollVersion != src.PollVersion)
            {
                GarmeRia.Core.Log.Info("Copying over poll " + me.ToIdVersionString() + " with " + src.ToIdVersionString());
            }

            me.PollId = src.PollId;
            me.PollVersion = src.PollVersion;
            me.QuestionsVersion = src.QuestionsVersion;
            me.Title = src.Title;
            me.TaskType = src.TaskType;
            me.ExpireDate = src.ExpireDate;
            me.AccountId = src.AccountId;
            me.TargetCount = src.TargetCount;
            me.TotalCompletes = src.TotalCompletes;
            me.CountryCode = src.CountryCode;
            me.MinimumLOI = src.MinimumLOI;
            me.DialerType = src.DialerType;
            me.AllowManualInput = src.AllowManualInput;
            me.UseUniqueCode = src.UseUniqueCode;
            me.IsSampleAvailable = src.IsSampleAvailable;
            me.IsSampleDepleted = src.IsSampleDepleted;
            me.LastVerifiedTime = src.LastVerifiedTime;
        }
    }
}
