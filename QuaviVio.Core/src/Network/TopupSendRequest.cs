/*
 * Posts a top-up send request and parses the reply by status band: success codes fill a
 * transaction id and a redeem URL, and client-error codes fill an error code and a message.
 * TopUpModel is a separate property-only record of a top-up.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace QuaviVio.Core.Network
{
    public class RequestTopupSend : Request<ResponseTopupSend>
    {
        public const string PATH = "/api/billing/topup/send";
        public new const RequestType TYPE = RequestType.POST;

        public RequestTopupSend() : base(TYPE, PATH) { }
    }

    public class ResponseTopupSend : ResponseSelfParse
    {
        public long transactionId { get; set; }
        public string redeemUrl { get; set; }
        public string Message { get; set; }
        public int Code { get; set; }

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            if (httpCode >= 200 && httpCode < 300)
            {
                // The body is parsed into a second instance of this same class, and only the two
                // success fields are copied across.
                var parsedResponse = JsonSerializer.Deserialize<ResponseTopupSend>(body);
                transactionId = parsedResponse.transactionId;
                redeemUrl = parsedResponse.redeemUrl;
            }

            if (httpCode >= 400 && httpCode < 500)
            {
                // For a 4xx status the body carries Code and Message instead; 5xx and other codes
                // parse nothing.
                var parsedResp = JsonSerializer.Deserialize<ResponseTopupSend>(body);
                Code = parsedResp.Code;
                Message = parsedResp.Message;
            }
            return true;
        }

        public bool IsTopupRequestError()
        {
            // This is true only for a 4xx status with no network exception, so 404 gives true and
            // 500 gives false.
            return NetworkEx == null && HttpCode >= 400 && HttpCode < 500;
        }

    }

    public class TopUpModel
    {
        public virtual long Id { get; set; }
        public virtual string RecipientId { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual decimal WC { get; set; }
        public virtual decimal CostPassedToUser { get; set; }
        public virtual long CarrierBillingProviderId { get; set; }
        public virtual string Currency { get; set; }
        public virtual string Description { get; set; }
        public virtual bool IsValid { get; set; }
    }
}
