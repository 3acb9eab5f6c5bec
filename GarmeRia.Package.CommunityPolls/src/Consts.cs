/*
 * Package-wide text encoding, reused from the network layer, with its name as a string.
 */
using System.Text;

namespace GarmeRia.Package.CommunityPolls
{
    public static class Consts
    {
        public readonly static Encoding ENCODING = GarmeRia.Network.NetStandard.Consts.ENCODING;
        public readonly static string ENCODING_STRING = "UTF-8";
    }
}
