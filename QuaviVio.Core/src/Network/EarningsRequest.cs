/*
 * Defines a GET request to the earnings path and a response that turns the body into a list of
 * EarningItem records, each with an amount, currency, date, state and a formatted amount text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace QuaviVio.Core.Network
{
    public class RequestEarnings : Request<ResponseEarnings>
    {
        public const string PATH = "/api/billing/v2/earnings";
        public new const RequestType TYPE = RequestType.GET;

        public RequestEarnings() : base(TYPE, PATH) { }
    }

    public class ResponseEarnings : ResponseSelfParse
    {
        public IList<EarningItem> List { get; private set; }


        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;

            // This runs for every status code, not only success codes, and the method returns true
            // whatever the body holds.
            List = JsonSerializer.Deserialize<IList<EarningItem>>(body);

            return true;
        }
    }

    public class EarningItem
    {
        public long TransactionId { get; set; }

        public decimal Amount { get; set; }

        public string Currency { get; set; }

        public string Description { get; set; }

        public DateTime Date { get; set; }

        public string Type { get; set; }

        public string TransactionState { get; set; }

        public string UserPollStateId { get; set; }

        /// <summary>
        /// Amount 5 with Currency "X_Y" renders "5 Y", because the 0.## format drops trailing
        /// zeros.
        /// </summary>
        public string AmountText => $"{Amount:0.##} {(string.IsNullOrEmpty(Currency) ? "" : Currency.Split('_', StringSplitOptions.None).ToList().Last())}";

        public bool IsPending { get; set; }

        public bool IsFail { get; set; }
    }
}
