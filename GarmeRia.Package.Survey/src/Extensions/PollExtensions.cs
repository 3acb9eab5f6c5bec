using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Package.Survey.Models;
using Poll = GarmeRia.Package.Survey.Models.Poll;
using ObneFenPoll = GarmeRia.Quavivio.ObneFen.Common.Models.Poll;

namespace GarmeRia.Package.Survey.Extensions
{
    /// <summary>
    /// Poll helpers for task type, sample state and change detection.
    /// </summary>
    public static class PollExtensions
    {
        public static bool IsCati(this Poll poll)
        {
            // The task type match is exact and case-sensitive. A null poll or type gives false.
            return poll?.TaskType?.Equals("CATI") == true;
        }

        public static bool IsCapi(this Poll poll)
        {
            return poll?.TaskType?.Equals("CAPI") == true;
        }

        /// <summary>
        /// CAPI polls have no sample, and manual input takes precedence over sample checks. Only
        /// CATI polls with the QuavivioSample flag get a real sample state.
        /// </summary>
        public static SampleState GetSampleState(this Poll p, bool? isLocalSampleDepleted = null)
        {
            if (p.IsCapi())
            {
                return SampleState.None;
            }
            else if (p.AllowManualInput)
            {
                return SampleState.ManualInput;
            }
            else if (p.IsCati() && p.DialerSampleType.HasFlag(DialerSampleType.QuavivioSample))
            {
                // Once a local depletion flag is given, the result is Depleted only when both
                // local and server report depletion. Otherwise it is Available, never
                // NotAvailable.
                if (isLocalSampleDepleted != null)
                {
                    if (isLocalSampleDepleted == false || p.IsSampleAvailable)
                    {
                        return SampleState.Available;
                    }
                    else if (isLocalSampleDepleted == true)
                    {
                        if (p.IsSampleDepleted == true)
                        {
                            return SampleState.Depleted;
                        }
                    }
                    return SampleState.Available;
                }
                else
                {
                    if (p.IsSampleDepleted == true)
                    {
                        return SampleState.Depleted;
                    }
                    else if (p.IsSampleAvailable == false)
                    {
                        return SampleState.NotAvailable;
                    }
                    return SampleState.Available;
                }

            }
            return SampleState.None;
        }

        /// <summary>
        /// Returns true when p is missing, has a newer version, or has a different verification
        /// time. A same-version poll also counts as changed if its sample state differs.
        /// </summary>
        public static bool HasChanged(this Poll e, Poll p)
        {
            if (e == null)
            {
                return false;
            }

            if (p == null)
            {
                return true;
            }

            // An older p is not treated as changed by version, but it can still differ by
            // LastVerifiedTime.
            if (e.PollVersion < p.PollVersion)
            {
                return true;
            }
            else if (e.PollVersion == p.PollVersion)
            {
                if (e.GetSampleState() != p.GetSampleState())
                {
                    return true;
                }
            }

            if (e.LastVerifiedTime != p.LastVerifiedTime)
            {
                return true;
            }
            return false;
        }



    
        /// <summary>
        /// The same CAPI check for the poll the survey engine runs.
        /// </summary>
        public static bool IsCapi(this ObneFenPoll poll)
        {
            return poll?.TaskType?.Equals("CAPI") == true;
        }

        /// <summary>
        /// The quality checks are switched on per poll by "true" in its metadata under the check's
        /// name; a missing key or any other value leaves the check off.
        /// </summary>
        public static bool IsEnableQualityCheckPeriod(this ObneFenPoll poll)
        {
            return poll.IsMetadataFlagSet(nameof(IsEnableQualityCheckPeriod));
        }

        public static bool IsMinLOICheckEnabled(this ObneFenPoll poll)
        {
            return poll.IsMetadataFlagSet(nameof(IsMinLOICheckEnabled));
        }

        public static bool IsMaxLOICheckEnabled(this ObneFenPoll poll)
        {
            return poll.IsMetadataFlagSet(nameof(IsMaxLOICheckEnabled));
        }

        /// <summary>
        /// Straight lining is only checked when the poll switches it on and at least one question
        /// belongs to a question relationship, since answers are compared within a relationship.
        /// </summary>
        public static bool IsStraightLiningEnabled(this ObneFenPoll poll, IEnumerable<QuestionModel> questions)
        {
            return poll.IsMetadataFlagSet(nameof(IsStraightLiningEnabled))
                && questions?.Any(q => q.QuestionRelationshipId.HasValue) == true;
        }

        static bool IsMetadataFlagSet(this ObneFenPoll poll, string key)
        {
            return poll?.PollMetadata != null
                && poll.PollMetadata.TryGetValue(key, out var value)
                && bool.TryParse(value, out var isSet) && isSet;
        }
    }
}
