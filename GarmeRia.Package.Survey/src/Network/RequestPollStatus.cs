/*
 * Builds a GET request for the live state of one or more polls by packing every id into repeated
 * query parameters. The constructor builds the query string once, and Path appends it to the base
 * path each time it is read.
 */
using System;
using System.Linq;
using GarmeRia.Package.Survey.Models;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    // returns the live status of the poll..
    public class RequestPollStatus : Request<ResponsePollStatus>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/quavivio/surveystates";
        private string _surveyIds;

        public RequestPollStatus(string[] pollIds) : base(TYPE, PATH, 0) {
            if (pollIds == null) throw new ArgumentNullException("pollIds");
            if (pollIds.Count() == 0) throw new ArgumentException("pollIds needs to have at least 1 item");

            // Example: ids "a" and "b" give "surveyIds=a&surveyIds=b". The ids are joined as they
            // are, with no URL encoding here.
            foreach (var surveyId in pollIds) {
                if (_surveyIds == null) {
                    _surveyIds = "surveyIds=" + surveyId;
                }
                else {
                    _surveyIds = _surveyIds + "&surveyIds=" + surveyId;
                }
            }
        }

        public override string Path => base.Path + "?" + _surveyIds;
    }
}
