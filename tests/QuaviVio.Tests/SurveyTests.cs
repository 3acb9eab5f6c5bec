/*
 * Integration tests that run the survey cacher and the sync controller against a local HTTP
 * listener that plays back scripted replies. Every test shares one temp folder for files and the
 * SQLite database. Backend finds a free loopback port and points both the REST and gRPC endpoints
 * at it. It answers requests strictly in the order of its reply list and logs each one, so tests
 * can check both the stored survey state and the exact calls made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.DataTransfer.Android.Services;
using GarmeRia.DataTransfer.Models;
using GarmeRia.FileSystem.NetStandard;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.Network.NetStandard;
using GarmeRia.Package.Survey.Models;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Package.Survey.Storage;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using Xunit;
using ObneFenPoll = GarmeRia.Quavivio.ObneFen.Common.Models.Poll;

namespace QuaviVio.Tests
{
    /// <summary>
    /// xUnit puts every class that uses this collection name into one collection, so they never run
    /// in parallel with each other.
    /// </summary>
    [Collection(WorkItemStore.Name)]
    public class SurveyTests
    {
        // SurveyDatabase keeps one connection per process, opened in the first folder it is given.
        static readonly FileSystem Files = new FileSystem(Directory.CreateTempSubdirectory().FullName);

        /// <summary>
        /// Sends every app, public and bundled-resource lookup to the single folder it is given,
        /// and reads bundled files from that folder too.
        /// </summary>
        class FileSystem : FileSystemMobileNetStandardBase
        {
            private readonly string _dir;
            public FileSystem(string dir) { _dir = dir; }
            public override string GetAppDirectory() => _dir;
            public override string GetPublicDirectory() => _dir;
            public override string GetBundledResourceUri() => _dir;
            public override byte[] ReadBundledResource(string file) => File.ReadAllBytes(Path.Combine(_dir, file));
        }

        /// <summary>
        /// Serves as both the network settings and the authentication provider: AuthProvider
        /// returns this object, and the auth headers carry the fixed token under "Token".
        /// </summary>
        class Settings : INetworkSettings, IAuthenticationProvider
        {
            public IAuthenticationProvider AuthProvider => this;
            public string ApplicationKey => "app";
            public string ApiEndpoint { get; set; }
            public string gRPCEndpoint { get; set; }
            public string Token => "MOBILE tok";
            public string UserId => "1";
            public IDictionary<string, string> GetAuthHeaders() => new Dictionary<string, string> { ["Token"] = Token };
        }

        /// <summary>
        /// Discards every send and subscription, so the cacher can run without any message
        /// delivery.
        /// </summary>
        class NoMessaging : IMessagingService
        {
            public void Send<T>(T message, MessagingThread thread = MessagingThread.Current) where T : MessageBase { }
            public void Subscribe<T>(object subscriber, Action<IMessagingService, T> callback) where T : MessageBase { }
            public void Unsubscribe<T>(object subscriber) where T : MessageBase { }
        }

        /// <summary>Answers each request on 127.0.0.1 with the next (status, body), recording "METHOD /path?query body".</summary>
        class Backend : IDisposable
        {
            /// <summary>
            /// Bound in the constructor to the loopback port found there, and closed by Dispose.
            /// </summary>
            private readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// Each entry has the form "METHOD path?query body", so splitting on spaces gives the
            /// path at index 1 and an empty last part when there is no body.
            /// </summary>
            public readonly List<string> Requests = new List<string>();
            public readonly Settings Settings = new Settings();

            /// <summary>
            /// Each tuple answers one request, in order: the first request gets replies[0], the
            /// second replies[1], and so on.
            /// </summary>
            public Backend(params (int status, string body)[] replies)
            {
                // Binding to port 0 makes the OS pick a free port, and its number is then read
                // back from LocalEndpoint.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Settings.ApiEndpoint = Settings.gRPCEndpoint = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
                probe.Stop();
                // HttpListener prefixes have to end with "/", so the endpoint plus a slash matches
                // every path on this port.
                _listener.Prefixes.Add(Settings.ApiEndpoint + "/");
                _listener.Start();
                // The loop runs on a background task and stops after replies.Length requests.
                Task.Run(async () =>
                {
                    foreach (var (status, body) in replies)
                    {
                        var context = await _listener.GetContextAsync();
                        // The lock guards the list while the listener task adds to it. The request
                        // body is read fully before the reply is written.
                        lock (Requests) Requests.Add($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} {new StreamReader(context.Request.InputStream).ReadToEnd()}");
                        context.Response.StatusCode = status;
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        // Closing the response sends the status and body to the client.
                        context.Response.Close();
                    }
                });
            }

            /// <summary>
            /// Closing the listener also ends a pending GetContextAsync in the background loop.
            /// </summary>
            public void Dispose() => _listener.Close();
        }

        /// <summary>
        /// Each call makes new service instances and a new SurveyDatabase over the shared Files
        /// folder, so separate cachers and sync controllers see the same stored data.
        /// </summary>
        static SurveyCacher Cacher(Settings settings) => new SurveyCacher(Files, new NoMessaging(), new HttpServiceNetHttp(), new RestServiceNetHttp(),
            new GrpcService(), settings, new SurveyDatabase(Files, new DatabaseFactoryMobileSqLiteAsync()));

        /// <summary>
        /// A completed context with no questions, with Id and _id set to the same value, ready to
        /// be saved as finished progress.
        /// </summary>
        static QuavivioSurveyContext Finished(string userPollStateId, long pollId) => new QuavivioSurveyContext
        {
            Poll = new ObneFenPoll { Id = pollId },
            Questions = new List<GarmeRia.Quavivio.ObneFen.Common.Models.QuestionModel>(),
            UserPollState = new ContextUserPollState { Id = userPollStateId, _id = userPollStateId, State = "Completed", PollVersion = 1 }
        };

        [Fact]
        public async Task CacherKeepsRunningPollsAndClosesSentOnesOnceCredited()
        {
            // Only ups-1 is Running. The test expects ups-2, which is Completed, to be left out of
            // the cached list.
            const string assigned = "{\"Items\":[{\"Id\":\"ups-1\",\"PollId\":1,\"PollVersion\":1,\"PollState\":\"Running\",\"Amount\":0.5}," +
                "{\"Id\":\"ups-2\",\"PollId\":2,\"PollVersion\":1,\"PollState\":\"Completed\",\"Amount\":0.5}]}";
            const string state = "[{\"UserPollStateId\":\"ups-1\",\"PollId\":\"1\",\"PollState\":\"Completed\",\"IsCreditProcessed\":";
            // Replies go out across the three update calls in order. Reply 3 answers the state
            // query for ups-1 with IsCreditProcessed false, and reply 5 answers it with true.
            using (var backend = new Backend((200, assigned), (200, "{\"Items\":[]}"), (200, state + "false}]"), (200, "{\"Items\":[]}"), (200, state + "true}]")))
            {
                var cacher = Cacher(backend.Settings);
                // The folder and database are shared across the class, so anything stored by
                // earlier tests is cleared first.
                await cacher.ClearAllDataAsync();

                Assert.True((await cacher.RequestPollUserPollUpdateAsync()).IsSuccess());
                Assert.Equal(new[] { "ups-1" }, (await cacher.GetPollUserPollListAsync()).Select(p => p.Id));

                // Marking ups-1 as CompletedSent is what makes the next updates ask for its server
                // state.
                await cacher.SaveProgressContextAsync(Finished("ups-1", 1), PollStatus.CompletedSent);
                Assert.True((await cacher.RequestPollUserPollUpdateAsync()).IsSuccess());
                // It has been sent but its credit is not yet processed, so the poll is kept.
                Assert.Single(await cacher.GetPollUserPollListAsync());
                Assert.True((await cacher.RequestPollUserPollUpdateAsync()).IsSuccess());
                // Once the state reply says the credit is processed, the sent poll is dropped from
                // the list.
                Assert.Empty(await cacher.GetPollUserPollListAsync());
                // The trailing space marks an empty request body after the query.
                Assert.StartsWith("GET /api/quavivio/surveystates?surveyIds=ups-1 ", backend.Requests[2]);
            }
        }

        [Fact]
        public async Task SyncControllerSendsQueuedSurveyAndMarksItSentWhenNothingIsLeft()
        {
            // The first request fails with 500, and every later one gets an empty JSON object.
            using (var backend = new Backend((500, ""), (200, "{}"), (200, "{}"), (200, "{}")))
            {
                var cacher = Cacher(backend.Settings);
                // The controller gets its own SurveyDatabase over the same Files, so progress
                // saved through the cacher is visible to it and the reverse.
                var sync = new SurveySyncController(Files, new RestServiceNetHttp(), new GrpcService(), new GrpcMapDynamic(), backend.Settings,
                    new SurveyDatabase(Files, new DatabaseFactoryMobileSqLiteAsync()), new DataTransferDalBuilderAndroid().SetFileSystem(Files));
                var context = Finished("ups-9", 9);
                // The survey starts as CompletedSending, so the test can see the controller switch
                // it to CompletedSent.
                await cacher.SaveProgressContextAsync(context, PollStatus.CompletedSending);

                sync.QueueFullBackup(context.UserPollState);
                sync.QueueUpdate(context.UserPollState);
                sync.QueueUpdate(new ContextUserResponse { Id = "ur-1", _id = "ur-1", UserPollStateId = "ups-9", AnswerText = "Kiosk" });

                // Three items were queued. The backup gets the 500, so the transfer reports
                // failure, and the two updates still go through, leaving one item pending.
                Assert.False(await sync.TransferDataAsync("ups-9"));
                Assert.Equal(1, await sync.GetPendingTransfersCountAsync("ups-9"));
                Assert.Equal(PollStatus.CompletedSending, (await cacher.GetPollProgressAsync("ups-9")).PollStatus);

                await sync.ProcessDataTransferResults();
                // After the results are processed, the retried backup gets a 200, nothing is left
                // pending, and the survey is marked sent.
                Assert.True(await sync.TransferDataAsync("ups-9"));
                Assert.Equal(0, await sync.GetPendingTransfersCountAsync("ups-9"));
                Assert.Equal(PollStatus.CompletedSent, (await cacher.GetPollProgressAsync("ups-9")).PollStatus);
                // The order shows the failed backup, the two updates, and then the backup retry.
                // Each path holds the "app" application key from Settings.
                Assert.Equal(new[] { "/api/couchdb/app-userpollstate-bk", "/api/couchdb/app-userpollstate", "/api/couchdb/app-userresponse", "/api/couchdb/app-userpollstate-bk" },
                    backend.Requests.Select(r => r.Split(' ')[1]));
                Assert.Contains("\"AnswerText\":\"Kiosk\"", backend.Requests[2]);
            }
        }
    }
}
