/*
 * Checks a PayPal id with the server: the GET request passes it as a paypalId parameter, and the
 * response copies back an id and an error string from an intermediate model.
 */
using System;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace QuaviVio.Core.Network
{
    public class RequestIsValidPayPalEmail : Request<ResponsetIsValidPayPalEmail>
    {
        public new const RequestType TYPE = RequestType.GET;

        public const string PATH = "/api/users/checkpaypalid";

        public string PayPalId { get; set; }

        public RequestIsValidPayPalEmail(string paypalId) : base(TYPE, PATH, new[] { new Tuple<string, object>("paypalId", paypalId) })
        {
            PayPalId = paypalId;
        }
    }

    public class ResponsetIsValidPayPalEmail : ResponseSelfParse
    {
        public string PayPalId { get; set; }

        public string Error { get; set; }

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            // Only status 200 is parsed; otherwise PayPalId and Error stay null, and callers must
            // read HttpCode.
            if (httpCode == 200)
            {
                var isValidPayPalEmailModel = JsonSerializer.Deserialize<IsValidPayPalEmailModel>(body);
                PayPalId = isValidPayPalEmailModel.paypalId;
                Error = isValidPayPalEmailModel.error;
            }
            // Returns true on every status, so success has to be judged from HttpCode.
            return true;

        }
    }

    public class IsValidPayPalEmailModel
    {
        public string paypalId { get; set; }

        public string error { get; set; }

    }
}
