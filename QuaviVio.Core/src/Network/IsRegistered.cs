/*
 * Asks the server whether a mobile number belongs to a registered user: the GET request passes the
 * number to its base as a mobileNumber parameter, and the response reads a flag from the body.
 */
using System;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace QuaviVio.Core.Network
{
    public class RequestIsRegistered : Request<ResponseIsRegistered>
    {
        public new const RequestType TYPE = RequestType.GET;

        public const string PATH = "/api/users/isquavivioappuser";

        public string MobileNumber { get; set; }

        public RequestIsRegistered(string mobileNumber) : base(TYPE, PATH, new[] { new Tuple<string, object>("mobileNumber", mobileNumber) })
        {
            MobileNumber = mobileNumber;
        }
    }

    public class ResponseIsRegistered : ResponseSelfParse
    {
        public bool IsRegistered{ get; set; }

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode; 
            // Only a 200 body is parsed; any other code leaves IsRegistered at its default of
            // false, while HttpCode records the actual status.
            if(httpCode == 200)
            {
                var isRegisteredModel = JsonSerializer.Deserialize<IsRegisteredModel>(body);
                IsRegistered = isRegisteredModel.IsRegistered;
            }
            return true;

        }
    }

    public class IsRegisteredModel
    {
        public bool IsRegistered { get; set; }
    }
}
