namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// This request is used to retrieve the server UTC timestamp.
    /// </summary>
    public class RequestUtcDateTime : Request<ResponseUtcDateTime>
    {
        public new const RequestType TYPE = RequestType.Get;
        /// <summary>
        /// The leading slash makes Path.Combine in GetUri replace the endpoint's own path.
        /// </summary>
        public new const string PATH = "/api/config/utcdate";
        public RequestUtcDateTime() : base(RequestType.Get, PATH) { }
    }

    public class ResponseUtcDateTime : Response
    {
        public System.DateTime Date { get; set; }
    }
}
