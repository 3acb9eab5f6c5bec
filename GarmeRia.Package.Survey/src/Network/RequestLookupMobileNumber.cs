using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// Asks the server over gRPC whether a mobile number given as a survey answer is a real
    /// subscriber number in the country, on behalf of the enumerator taking the survey.
    /// </summary>
    public class RequestLookupMobileNumber : Request<ResponseLookupMobileNumber>
    {
        public const RequestType TYPE = RequestType.gRPC;
        public const string PATH = "LookupMobileNumber";

        public RequestLookupMobileNumber() : base(TYPE, PATH)
        {
        }

        public RequestData data { get; set; }

        public class RequestData
        {
            public string EnumeratorId { get; set; }
            public string MobileNumber { get; set; }
            public string CountryCode { get; set; }
        }
    }
}
