/*
 * Stress test for the Greeter service that opens one gRPC channel and starts requestCount
 * concurrent SayHello calls on it. It collects each reply message or exception text. Once all
 * calls finish, the channel is shut down and the strings are returned in completion order, not
 * request order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Net.Client;
using QuaviVio.MobileWeb.gRPCService;
using GarmeRia.Network.gRPC.Network;

namespace GarmeRia.Network.gRPC.Network
{
    public class GreeterTest
    {
        public const string IP = "http://172.16.120.139";
        public const string URL = "https://mobile-grpc.example";

        public static async Task<IList<string>> StressTestAsync(int requestCount, bool useIp = false, HttpMessageHandler specificHandler = null)
        {
            // A concurrent queue is used because the calls enqueue from thread-pool tasks at the
            // same time.
            var ans = new ConcurrentQueue<string>();
            var serverAddress = useIp ? IP : URL;

            var grpcOpts = new GrpcChannelOptions()
            {
                MaxReceiveMessageSize = 10485760, // 10 MB
                MaxSendMessageSize = 2097152 // 2 MB
            };

            if (specificHandler != null)
                grpcOpts.HttpHandler = specificHandler;

            using var channel = GrpcChannel.ForAddress(serverAddress, grpcOpts);

            try
            {
                var tasks = new List<Task>();
                // A requestCount of zero or less starts no tasks, so WhenAll on the empty list
                // completes at once and an empty list is returned.
                for (int i = 0; i < requestCount; i++)
                {
                    tasks.Add(Task.Run(async () =>
                        {
                            var client = new Greeter.GreeterClient(channel);
                            var request = new HelloRequest() { Name = $"Name-{Guid.NewGuid()}" };
                            try
                            {
                                var ret = await client.SayHelloAsync(request);
                                ans.Enqueue(ret.Message);
                            }
                            catch (Exception e)
                            {
                                ans.Enqueue($"Exception: {e}");
                            }
                        }
                    ));
                }

                await Task.WhenAll(tasks);
            }
            finally
            {
                await channel.ShutdownAsync();
            }
            return new List<string>(ans);
        }
    }
}
