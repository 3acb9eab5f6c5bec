/*
 * Gives the last-surveys request its own response type, with the same paged PollUserPoll content.
 */
using GarmeRia.Package.Survey.Models;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseLastSurveys : ResponsePaged<PollUserPoll>
    {
    }
}
