namespace GarmeRia.Package.Survey.Models
{
    /// <summary>
    /// Sending lifecycle of a poll's results. Completed and canceled paths each go from a sending
    /// state to a sent state.
    /// </summary>
    public enum PollStatus
    {
        /// <summary>
        /// No results sent
        /// </summary>
        New = 0,

        /// <summary>
        /// Not all results sent
        /// </summary>
        InProgress = 1,

        /// <summary>
        /// All results sent
        /// </summary>
        CompletedSending = 2,

        /// <summary>
        /// Poll completed
        /// </summary>
        CompletedSent = 3,

        /// <summary>
        /// Currently sending canceled request
        /// </summary>
        CanceledSending = 4,

        /// <summary>
        /// Canceled request sent
        /// </summary>
        CanceledSent = 5,

    }
}
