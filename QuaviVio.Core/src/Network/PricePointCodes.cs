/*
 * Requests one page of price points as a GET with page and pagesize parameters, and parses the
 * body into a list of RedeemPricePoint items.
 */
using System.Collections.Generic;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace QuaviVio.Core.Network
{
    public class RequestPricePointCodes : Request<ResponsePricePointCodes>
    {
        public const string PATH = "/api/billing/pricepointswithgcodes";
        public new const RequestType TYPE = RequestType.GET;

        public const string KEY_PAGE = "page";
        public const string KEY_PAGE_SIZE = "pagesize";

        /// <summary>
        /// By default it asks for page 1 with a pagesize of 100.
        /// </summary>
        public RequestPricePointCodes(int page = 1, int pageSize = 100) : base(TYPE, PATH)
        {
            AddParameter(KEY_PAGE, page);
            AddParameter(KEY_PAGE_SIZE, pageSize);
        }
    }

    public class ResponsePricePointCodes : ResponseSelfParse
    {
        public IList<RedeemPricePoint> List { get; private set; }


        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;

            // This parses for every status code and always returns true, so errors show only in
            // HttpCode.
            List = JsonSerializer.Deserialize<IList<RedeemPricePoint>>(body);

            return true;
        }
    }
}
