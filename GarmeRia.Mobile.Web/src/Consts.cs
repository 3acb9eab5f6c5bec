/*
 * Shared text encoding for the web layer: UTF-8, both as an Encoding object and as its name.
 */
using System.Text;

namespace GarmeRia.Mobile.Web
{
    public static class Consts
    {
        public static readonly System.Text.Encoding ENCODING = System.Text.Encoding.UTF8;
        public static readonly string ENCODING_STRING = "UTF-8";
    }
}
