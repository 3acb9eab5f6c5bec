/*
 * Runs unary gRPC calls without generated client stubs. The request's protobuf message finds its
 * rpc through the schema descriptors, and a Method is built from those descriptors for each call.
 * Channels are cached per address in a static dictionary shared by all instances. Every call
 * method ends in CallAsync, which adds auth metadata and an optional deadline, turns the reply
 * into a JSON body and then into TResult. CallAsync does not throw: rpc errors and other
 * exceptions come back as a TResult with HttpCode set and IsGrpc true.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Grpc.Core;
using Grpc.Net.Client;
using GarmeRia.Core;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.gRPC.Extensions;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using QuaviVio.MobileWeb.gRPCService;

namespace GarmeRia.Network.gRPC.Service
{
    /// <summary>
    /// Sends the protobuf message a request builds (Request.GetGrpcMessage) to the rpc that the
    /// message's own schema declares for it, and turns the reply into TResult the way the REST
    /// layer turns a JSON body into one: a self parsing response gets the reply as JSON, any other
    /// response is deserialized from it. A failed call gives the HttpCode of HttpCodes.
    /// </summary>
    public class GrpcService : IGrpcService
    {
        /// <summary>
        /// One channel per address, shared by every instance, as a channel multiplexes its calls.
        /// </summary>
        private static readonly ConcurrentDictionary<string, GrpcChannel> _channels = new ConcurrentDictionary<string, GrpcChannel>();

        /// <summary>
        /// Channels are keyed by the exact url string, so an address written with and without a
        /// trailing slash gets two channels. The factory runs only for a missing key.
        /// </summary>
        public GrpcChannel GetChannel(string url)
        {
            return _channels.GetOrAdd(url, address => GrpcChannel.ForAddress(address, new GrpcChannelOptions()
            {
                MaxReceiveMessageSize = 10485760, // 10 MB
                MaxSendMessageSize = 2097152 // 2 MB
            }));
        }

        /// <summary>
        /// The token goes out as the authorization entry, as it is stored (with its MOBILE, BASIC,
        /// Email or Bearer prefix); the other auth headers go out under their own names.
        /// </summary>
        public static Metadata GetMetadata(IAuthenticationProvider authProvider)
        {
            // A null provider, or null headers, still gives an empty Metadata, so the call goes
            // out without auth after the error is logged.
            var metadata = new Metadata();
            var headers = authProvider?.GetAuthHeaders();
            if (headers == null)
            {
                Log.Error("Sending grpc request without any headers");
                return metadata;
            }

            foreach (var key in headers.Keys)
            {
                // The token entry is sent only when the validator accepts the whole header set. A
                // rejected token is dropped without a log, and the other headers are still added.
                if (key == GarmeRiaAuthHeaderValidator.TOKEN)
                {
                    if (GarmeRiaAuthHeaderValidator.IsValid(headers))
                    {
                        metadata.Add("Authorization", headers[key]);
                    }
                }
                else
                {
                    // Metadata lowercases keys and throws on characters gRPC does not allow. That
                    // exception is raised inside CallAsync's try and becomes a failed result.
                    metadata.Add(key, headers[key]);
                }
            }
            return metadata;
        }

        /// <summary>
        /// The first rpc of the message's schema file that takes this message as its input, or
        /// null when the schema declares none.
        /// </summary>
        public static MethodDescriptor FindMethod(MessageDescriptor input)
        {
            // Only services in the same .proto file as the message are searched, and the input
            // type is matched by descriptor identity. An rpc in another file that takes this
            // message is not found.
            return input.File.Services.SelectMany(s => s.Methods).FirstOrDefault(m => m.InputType == input);
        }

        static Method<IMessage, IMessage> CreateMethod(MethodDescriptor method)
        {
            // The marshallers parse with the descriptors' own parsers, so the reply arrives as the
            // concrete generated type behind IMessage, which GetPollAsync relies on for its cast.
            return new Method<IMessage, IMessage>(MethodType.Unary, method.Service.FullName, method.Name,
                Marshallers.Create<IMessage>(m => m.ToByteArray(), b => method.InputType.Parser.ParseFrom(b)),
                Marshallers.Create<IMessage>(m => m.ToByteArray(), b => method.OutputType.Parser.ParseFrom(b)));
        }

        async Task<TResult> CallAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken, Func<IMessage, string> toBody = null) where TResult : IResponse, new()
        {
            try
            {
                var message = request.GetGrpcMessage();
                var method = FindMethod(message.Descriptor);
                // When no rpc matches, nothing is sent and the result carries Unimplemented mapped
                // to an http code.
                if (method == null)
                {
                    Log.Error($"No rpc takes the message of {request.GetType().Name}, it is not sent to {url}");
                    return new TResult { HttpCode = StatusCode.Unimplemented.ToHttpCode(), IsGrpc = true };
                }

                DateTime? deadline = null;
                // A timeout of zero or less means no deadline. For example, 30000 sets a deadline
                // 30 s after the current UTC time, and missing it ends in an RpcException with
                // DeadlineExceeded.
                if (request.TimeoutMilliseconds > 0)
                {
                    deadline = DateTime.UtcNow.AddMilliseconds(request.TimeoutMilliseconds);
                }
                // A null token becomes CancellationToken.None. With default channel options, a
                // cancelled call surfaces as an RpcException with status Cancelled.
                var options = new CallOptions(GetMetadata(authProvider), deadline, cancellationToken ?? CancellationToken.None);

                var reply = await GetChannel(url).CreateCallInvoker().AsyncUnaryCall(CreateMethod(method), null, options, message);
                // Without a toBody, the reply becomes JSON with proto field names and with
                // default-valued fields left out.
                var body = toBody != null ? toBody(reply) : SurveyContextExtensions.Formatter.Format(reply);
                Log.Info($"{request.GetType().Name} {url}");

                // A self parsing TResult gets the body with OK mapped to an http code. If it
                // reports failure, the thrown exception is caught below and the result gets
                // NO_HTTP_STATUS with NetworkEx set.
                var result = new TResult();
                var toBeParsed = result as IResponseSelfParse;
                if (toBeParsed != null)
                {
                    if (!toBeParsed.ParseResponse(StatusCode.OK.ToHttpCode(), body))
                    {
                        throw new SelfParseExceptionFailedToParse("Failed to parse " + result.GetType().Name);
                    }
                }
                else
                {
                    result = JsonSerializer.Deserialize<TResult>(body);
                }
                // These are set after parsing, so whatever the parse left in these two properties
                // is overwritten.
                result.HttpCode = StatusCode.OK.ToHttpCode();
                result.IsGrpc = true;
                return result;
            }
            catch (RpcException e)
            {
                Log.Warning($"{request.GetType().Name} to {url} ended with {e.StatusCode}", e);
                return new TResult { HttpCode = e.StatusCode.ToHttpCode(), IsGrpc = true };
            }
            catch (Exception e)
            {
                // Any other failure, such as a null message, a bad metadata key or a parse
                // failure, gives a result with no http status and keeps the exception in
                // NetworkEx.
                Log.Warning($"Error while running {request.GetType().Name} to {url}", e);
                return new TResult { HttpCode = Response.NO_HTTP_STATUS, NetworkEx = e, IsGrpc = true };
            }
        }

        /// <summary>
        /// This method and those after GetPollAsync only forward to CallAsync. The rpc is chosen by
        /// the request's message, not by which method is called.
        /// </summary>
        public Task<TResult> StoreCouchDbDocument<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        /// <summary>
        /// FetchPoll: the reply becomes a one element list of QuavivioSurveyContext, the body the
        /// poll response parses its List from.
        /// </summary>
        public async Task<TResult> GetPollAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            IProgressUpdate progressChanged = null, CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            // size is set only in the toBody callback, which runs when a reply arrives. A failed
            // call therefore still reports Finish, with 0 of 0, because CallAsync does not throw.
            long size = 0;
            progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Start, 0, 0, 0.0);
            var result = await CallAsync(url, request, authProvider, cancellationToken, reply =>
            {
                // This is the protobuf encoded size of the reply, not the length of the JSON body.
                size = reply.CalculateSize();
                // If the rpc answers with another message type, the cast throws
                // InvalidCastException, which CallAsync turns into a NO_HTTP_STATUS result.
                return JsonSerializer.SerializeToString(new List<QuavivioSurveyContext> { ((FetchPollResponse)reply).ToSurveyContext() });
            });
            progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Finish, size, size, 1.0);
            return result;
        }

        public Task<TResult> LookupMobileNumberAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        public Task<TResult> IsEligibleForInterviewAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        public Task<TResult> GetEnumeratorSurveysAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        public Task<TResult> GetQuotaResults<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        public Task<TResult> GetProjectsAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        public Task<TResult> FetchSampleAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        public Task<TResult> GetCaseLogsAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }

        public Task<TResult> GetFamilyLocalizationsAsync<TResult>(string url, Request<TResult> request, IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null) where TResult : IResponse, new()
        {
            return CallAsync(url, request, authProvider, cancellationToken);
        }
    }
}
