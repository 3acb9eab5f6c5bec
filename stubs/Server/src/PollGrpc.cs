// Stands in for the app's backend: the gRPC side. The service and its method are taken at run time from the
// app's embedded descriptor (QuavivioReflection.Descriptor, GarmeRia.Network.gRPC); the reply is the stored poll definition.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Grpc.AspNetCore.Server.Model;
using Grpc.Core;
using QuaviVio.MobileWeb.gRPCService;

namespace Server
{
    /// <summary>The service instance ASP.NET Core creates per call; the methods are bound by PollMethodProvider.</summary>
    public class PollService
    {
    }

    public class PollMethodProvider : IServiceMethodProvider<PollService>
    {
        readonly Store _store;

        public PollMethodProvider(Store store)
        {
            _store = store;
        }

        public static ServiceDescriptor Service => QuavivioReflection.Descriptor.Services[0];

        /// <summary>The stored poll definition as the method's reply message (throws when data.json does not fit the schema).</summary>
        public static IMessage Reply(MethodDescriptor method, SurveyData survey) =>
            JsonParser.Default.Parse(survey.Definition.GetRawText(), method.OutputType);

        static Marshaller<IMessage> MarshallerFor(MessageDescriptor type) =>
            Marshallers.Create<IMessage>(message => message.ToByteArray(), bytes => type.Parser.ParseFrom(bytes));

        public void OnServiceMethodDiscovery(ServiceMethodProviderContext<PollService> context)
        {
            foreach (var method in Service.Methods)
            {
                var binding = new Method<IMessage, IMessage>(MethodType.Unary, Service.FullName, method.Name,
                    MarshallerFor(method.InputType), MarshallerFor(method.OutputType));
                context.AddUnaryMethod(binding, new List<object>(), (service, request, callContext) => FetchPoll(method, request, callContext));
            }
        }

        Task<IMessage> FetchPoll(MethodDescriptor method, IMessage request, ServerCallContext callContext)
        {
            // The request's first field is the poll id.
            var idField = method.InputType.Fields.InFieldNumberOrder().First();
            var pollId = Convert.ToInt64(idField.Accessor.GetValue(request));
            var survey = _store.Locked(() => _store.SurveyById(pollId));
            Console.WriteLine($"gRPC {method.Name} poll {pollId}: {(survey == null ? "not found" : "sent")}");
            if (survey == null)
            {
                throw new RpcException(new Status(StatusCode.NotFound, $"No poll {pollId}"));
            }
            return Task.FromResult(Reply(method, survey));
        }
    }
}
