namespace GarmeRia.Quavivio.ObneFen.Impl
{
    /// <summary>
    /// Keys of the outgoing message metadata that name the user and the poll state.
    /// </summary>
    public static class ContextConstants
    {
        public const string UserId = "UserId";
        public const string UserPollStateId = "UserPollStateId";
    }

    public static class MetadataKeys
    {
        public const string Answers = "Answers";
        public const string IsShuffled = "IsShuffled";
    }

    public static class UserAnswerStates
    {
        public const string Open = "Open";
    }

    /// <summary>
    /// Response states set when a reply is rejected (see QuavivioProcessor).
    /// </summary>
    public static class ResponseState
    {
        public const string MinAnswersExceeded = "MinAnswersExceeded";
        public const string Multimatched = "Multimatched";
        public const string Unmatched = "Unmatched";
    }

    public static class ResponseType
    {
        public const string ThankYouMsg = "ThankYouMsg";
    }
}
