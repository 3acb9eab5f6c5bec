/*
 * Extension that turns a gRPC status code into an HTTP status number through one switch covering
 * every StatusCode member. Each case writes a fixed number into a local that starts at 200, and
 * that local is returned, so callers reporting gRPC outcomes in HTTP terms get one integer per
 * status.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.gRPC.Service;
using Grpc.Core;
using Grpc.Net.Client;

namespace GarmeRia.Network.gRPC.Extensions
{
    public static class HttpCodes
    {
        /// <summary>
        /// Callers get exactly these values, so changing one changes how that status is handled.
        /// For example, Unavailable and ResourceExhausted both give 404 and InvalidArgument gives
        /// 400. Cancelled, Unknown, Internal, DataLoss and several others collapse to 400.
        /// </summary>
        public static int ToHttpCode(this StatusCode statusCode)
        {
            // This is the starting value for anything the switch does not match. Only an integer
            // cast to StatusCode outside the named members reaches the return unchanged, giving
            // 200.
            var httpStatusCode = 200;
            switch (statusCode)
            {
                case StatusCode.OK:
                    httpStatusCode = 200;
                    break;
                case StatusCode.Cancelled:
                    httpStatusCode = 400;
                    break;
                case StatusCode.Unknown:
                    httpStatusCode = 400;
                    break;
                case StatusCode.InvalidArgument:
                    httpStatusCode = 400;
                    break;
                case StatusCode.DeadlineExceeded:
                    // DeadlineExceeded is the only status mapped to 504.
                    httpStatusCode = 504;
                    break;
                case StatusCode.NotFound:
                    httpStatusCode = 404;
                    break;
                case StatusCode.AlreadyExists:
                    httpStatusCode = 400;
                    break;
                case StatusCode.PermissionDenied:
                    // Authorization and authentication stay apart: PermissionDenied gives 403,
                    // while Unauthenticated below gives 401.
                    httpStatusCode = 403;
                    break;
                case StatusCode.Unauthenticated:
                    httpStatusCode = 401;
                    break;
                case StatusCode.ResourceExhausted:
                    httpStatusCode = 404;
                    break;
                case StatusCode.FailedPrecondition:
                    httpStatusCode = 400;
                    break;
                case StatusCode.Aborted:
                    httpStatusCode = 400;
                    break;
                case StatusCode.OutOfRange:
                    httpStatusCode = 400;
                    break;
                case StatusCode.Unimplemented:
                    // Unimplemented is the only status mapped to 501, so a missing server method
                    // is reported apart from the large 400 group.
                    httpStatusCode = 501;
                    break;
                case StatusCode.Internal:
                    httpStatusCode = 400;
                    break;
                case StatusCode.Unavailable:
                    httpStatusCode = 404;
                    break;
                case StatusCode.DataLoss:
                    httpStatusCode = 400;
                    break;

            }
            return httpStatusCode;
        }
    }
}
