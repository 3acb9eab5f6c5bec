/*
 * Holds the text encoding for survey file contents, taken from the network layer's encoding.
 */
using GarmeRia.Network.NetStandard;
using System.Text;

namespace GarmeRia.Package.Survey
{
    public static class Consts
    {
        public const string FILE_CONTEXT_ENCODING_STRING = "UTF-8";

        public static Encoding FILE_CONTEXT_ENCODING = GarmeRia.Network.NetStandard.Consts.ENCODING;
    }
}
