/*
 * Holds the shared text encoding, UTF-8, and its name as a string.
 */
using System.Text;

namespace GarmeRia.Network.NetStandard
{
    public static class Consts
    {		
		public static readonly Encoding ENCODING = Encoding.UTF8;
		public const string ENCODING_STRING = "UTF-8";
    }
}
