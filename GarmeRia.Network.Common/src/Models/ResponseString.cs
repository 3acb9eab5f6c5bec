namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// Exists to have a response works that are returning pure strings
    /// </summary>
    public class ResponseString : Response
    {
        /// <summary>
        /// Holds the body as text; null until a response has been read.
        /// </summary>
        public string Data { get; set; }
    }
}
