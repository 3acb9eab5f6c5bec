/*
 * Tells CATI progress records from CAPI ones by an exact, case-sensitive TaskType match; a null
 * record or a null task type gives false for both.
 */
using System;
using GarmeRia.Package.Survey.Models;

namespace GarmeRia.Package.Survey.Extensions
{
    public static class PollProgressExtensions
    {
        public static bool IsCati(this PollProgress pollProgress)
        {
            return pollProgress?.TaskType?.Equals("CATI") == true;
        }

        public static bool IsCapi(this PollProgress pollProgress)
        {
            return pollProgress?.TaskType?.Equals("CAPI") == true;
        }
    }

}
