namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// Chooses how a request is sent; PostRaw sends the body as-is rather than multipart.
    /// </summary>
    public enum RequestType
    {
        Get,
        Post,
        PostRaw, /*This is not multi-part, the body if is data sent */
        Put,
        gRPC,
        GET = Get,
        POST = Post,
        PUT = Put,
    }
}
