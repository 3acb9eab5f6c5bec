namespace GarmeRia.Package.Survey.Services
{
    /// <summary>
    /// Holds the receiver that page answers are delivered to.
    /// </summary>
    public interface ISendQuestionAnswer
    {
        /// <summary>
        /// Gets or sets the receieve question response.
        /// </summary>
        /// <value>The receieve question response.</value>
        IReceieveQuestionAnswer AnswerReceiver { get; set; }
    }
}
