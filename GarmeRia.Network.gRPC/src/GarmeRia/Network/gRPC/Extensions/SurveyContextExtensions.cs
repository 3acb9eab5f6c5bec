using Google.Protobuf;
using GarmeRia.NewtonSoft;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using QuaviVio.MobileWeb.gRPCService;

namespace GarmeRia.Network.gRPC.Extensions
{
    public static class SurveyContextExtensions
    {
        /// <summary>
        /// Field names are kept as the schema writes them, which are the property names of the
        /// engine models, and fields holding their default value are left out so the model keeps
        /// its own default (null for the nullable flags and dates).
        /// </summary>
        public static readonly JsonFormatter Formatter = new JsonFormatter(JsonFormatter.Settings.Default.WithPreserveProtoFieldNames(true));

        /// <summary>
        /// Turns a FetchPoll reply into the survey context the engine runs: Poll, Questions and
        /// PollDispositions are matched to the models by name through JSON. User and UserPollState
        /// are not part of the reply and stay null.
        /// </summary>
        public static QuavivioSurveyContext ToSurveyContext(this FetchPollResponse reply)
        {
            return JsonSerializer.Deserialize<QuavivioSurveyContext>(Formatter.Format(reply));
        }
    }
}
