using GarmeRia.Package.Survey.Models;

namespace GarmeRia.Package.Survey.Extensions
{
    public static class PollStatusExtensions
    {
        /// <summary>
        /// The number the status is stored as in the poll_progress table, for raw SQL.
        /// </summary>
        public static int ToInt(this PollStatus status)
        {
            return (int)status;
        }
    }
}
