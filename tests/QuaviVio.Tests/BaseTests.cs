/*
 * Tests the shared library pieces directly rather than through the app: the SQLite key-value
 * store, request URIs, the REST client, the AutoFac container, the message timers and the
 * work-item queue with its transfer. The class joins the WorkItemStore collection, so xUnit awaits
 * the fixture's store load before any of these tests runs. TestServer serves the HTTP calls from a
 * fixed list of replies and records each request so the tests can assert what was sent.
 * TestFileSystem points every directory the library asks for at one temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.DataTransfer.Android.Services;
using GarmeRia.DataTransfer.Models;
using GarmeRia.DataTransfer.Services;
using GarmeRia.FileSystem.NetStandard;
using GarmeRia.InversionOfControl.AutoFac;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.NetStandard;
using GarmeRia.Package.Authentication.Network;
using Xunit;

namespace QuaviVio.Tests
{
    /// <summary>
    /// DataTransferDalAndroid keeps one work-item store per process, and an item queued while it is still loading
    /// gets its id later: the classes that use the store run one at a time, after it is loaded.
    /// </summary>
    [CollectionDefinition(Name)]
    public class WorkItemStore : ICollectionFixture<WorkItemStore.Loaded>
    {
        /// <summary>
        /// The [Collection] attribute below must use this same string, or the class would not get
        /// the fixture.
        /// </summary>
        public const string Name = "WorkItemStore";

        public class Loaded : IAsyncLifetime
        {
            /// <summary>
            /// xUnit awaits InitializeAsync before the collection's first test, so the store's load
            /// finishes here. The throwaway folder only serves this build.
            /// </summary>
            public Task InitializeAsync() => ((DataTransferDalAndroid)new DataTransferDalBuilderAndroid()
                .SetFileSystem(new BaseTests.TestFileSystem(Directory.CreateTempSubdirectory().FullName)).Build())
                .ResetInProgressRecordsAsync(nameof(WorkItemStore));
            public Task DisposeAsync() => Task.CompletedTask;
        }
    }

    /// <summary>
    /// Running in this collection puts these tests after the store load and keeps them out of
    /// parallel runs with other members of the collection.
    /// </summary>
    [Collection(WorkItemStore.Name)]
    public class BaseTests
    {
        [Fact]
        public void KeyValueStoreRoundTripsThroughSqlite()
        {
            // A fresh folder per run, so kv.db starts empty and no earlier keys leak into the
            // asserts.
            var dir = Directory.CreateTempSubdirectory().FullName;
            var db = new DatabaseMobileSqLite(dir, "kv.db");
            {
                var kv = new KeyValueStorageSql(db.GetTable<KeyValueSql>(true));
                var at = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
                kv.PutString("token", "abc");
                // A second put on the same key replaces the first, as the "def" assert below
                // shows.
                kv.PutString("token", "def");
                kv.PutDateTime("sent", at);
                kv.PutObject("info", new NameValue { Name = "n", Value = "v" });
                kv.PutInt("count", 3);

                Assert.Equal("def", kv.GetString("token"));
                // The comparison is made in UTC, so it holds whatever DateTimeKind the store
                // returns.
                Assert.Equal(at, kv.GetDateTime("sent").Value.ToUniversalTime());
                Assert.Equal("v", kv.GetObject("info", new NameValue()).Value);
                Assert.Equal(3, kv.GetInt("count"));
                kv.ClearKey("token");
                // Putting a null date clears the key: the read below gives null.
                kv.PutDateTime("sent", null);
                Assert.Null(kv.GetString("token"));
                Assert.Null(kv.GetDateTime("sent"));
                Assert.Null(kv.GetLong("missing"));
            }
        }

        [Fact]
        public void RequestUriJoinsPathAndEncodedQuery()
        {
            // The base address and the request's path are joined with a single slash.
            Assert.Equal("http://127.0.0.1:5000/api/config/appservices/KE",
                new RequestSupportedServices("KE").GetUri("http://127.0.0.1:5000"));

            var request = new Request<ResponseString>(RequestType.GET, "api/quota/findopen?v=1.2",
                new[] { Tuple.Create<string, object>("mobileNumber", "+254 700") });
            request.AddParameter("id", 1);
            request.AddParameter("id", 2);
            // Worked example: the path already holds "?v=1.2", so the parameters follow with "&".
            // "+254 700" becomes "%2b254+700" (the plus encoded, the space as "+"), both "id"
            // values are kept in order, and the base's trailing slash is not doubled.
            Assert.Equal("http://127.0.0.1:5000/api/quota/findopen?v=1.2&mobileNumber=%2b254+700&id=1&id=2",
                request.GetUri("http://127.0.0.1:5000/"));
        }

        [Fact]
        public async Task SelfParsedArrayIsReadAndErrorStatusIsNot()
        {
            // The first call gets 200 with a two-item array and the second gets 500. After these
            // two replies the server answers nothing more.
            using (var server = new TestServer((200, "[{\"Name\":\"Survey\"},{\"Name\":\"CommunityPolls\"}]"), (500, "[{\"Name\":\"x\"}]")))
            {
                var rest = new RestServiceNetHttp();
                var ok = await rest.GetAsync<ResponseSupportServices>(server.Url + "api/config/appservices/KE", false, new TokenAuth());
                // the clients are shared: one service disposed leaves a new one working
                rest.Dispose();
                var failed = await new RestServiceNetHttp().GetAsync<ResponseSupportServices>(server.Url + "api/config/appservices/KE", false, new TokenAuth());

                Assert.True(ok.IsSuccess());
                Assert.Equal(new[] { "Survey", "CommunityPolls" }, new[] { ok.List[0].name, ok.List[1].name });
                // A 500 counts as a failure even with a well-formed array body, and List comes
                // back empty rather than null.
                Assert.False(failed.IsSuccess());
                Assert.Equal(500, failed.HttpCode);
                Assert.Empty(failed.List);
            }
        }

        class TokenAuth : IAuthenticationProvider
        {
            public string Token => "abc";
            public IDictionary<string, string> GetAuthHeaders() => new Dictionary<string, string> { ["Token"] = Token };
        }

        interface IService { }
        class Service : IService { }

        [Fact]
        public void IocGivesSingletonsOnceAndMultiInstancesEachTime()
        {
            IInversionOfControl ioc = new InversionOfControlAutoFac();
            var registered = new Service();
            // One type is registered three ways: the interface as a singleton, the concrete class
            // anew on each Get, and a ready object under object.
            ioc.RegisterInterface<IService, Service>(singleton: true);
            ioc.RegisterType<Service>(singleton: false);
            ioc.RegisterObject<object>(registered);
            ioc.Build();

            Assert.Same(ioc.Get<IService>(), ioc.Get<IService>());
            Assert.NotSame(ioc.Get<Service>(), ioc.Get<Service>());
            Assert.Same(registered, ioc.Get<object>());
            // A type that was never registered gives null instead of throwing.
            Assert.Null(ioc.Get<IDisposable>());
        }

        class Ping : MessageBase { public string Text; }

        class RecordingMessaging : IMessagingService
        {
            public readonly List<string> Sent = new List<string>();
            public void Send<T>(T message, MessagingThread thread = MessagingThread.Current) where T : MessageBase
            {
                // Each fired Ping's text is recorded, so the test can see which timers delivered.
                lock (Sent) Sent.Add((message as Ping).Text);
            }
            public void Subscribe<T>(object subscriber, Action<IMessagingService, T> callback) where T : MessageBase { }
            public void Unsubscribe<T>(object subscriber) where T : MessageBase { }
        }

        [Fact]
        public async Task TimerDeliversItsMessageOnceUnlessCancelled()
        {
            var messaging = new RecordingMessaging();
            var timers = new MessagesTimerService(messaging);
            // Both timers get the same short delay, well inside the 400 ms wait below.
            timers.StartTimer("kept", new Ping { Text = "kept" }, 0.05);
            timers.StartTimer("dropped", new Ping { Text = "dropped" }, 0.05);
            // Cancelling a timer that has not yet fired returns true, and its message is never
            // sent.
            Assert.True(timers.CancelTimer("dropped"));

            await Task.Delay(400);
            Assert.Equal(new[] { "kept" }, messaging.Sent);
            // Once it has fired, the timer is no longer known by its name.
            Assert.False(timers.HasTimer("kept"));
        }

        internal class TestFileSystem : FileSystemMobileNetStandardBase
        {
            private readonly string _dir;
            public TestFileSystem(string dir) { _dir = dir; }
            /// <summary>
            /// All three directory roots point at the same temporary folder, and bundled resources
            /// are read from there as well.
            /// </summary>
            public override string GetAppDirectory() => _dir;
            public override string GetPublicDirectory() => _dir;
            public override string GetBundledResourceUri() => _dir;
            public override byte[] ReadBundledResource(string file) => File.ReadAllBytes(Path.Combine(_dir, file));
        }

        [Fact]
        public async Task WorkItemQueueCollapsesPendingAndTracksTransferStatus()
        {
            var fileSystem = new TestFileSystem(Directory.CreateTempSubdirectory().FullName);
            var dal = (DataTransferDalAndroid)new DataTransferDalBuilderAndroid().SetFileSystem(fileSystem).Build();
            // This resets any records under this service name that earlier tests in the same
            // process left InProgress.
            await dal.ResetInProgressRecordsAsync("QuaviVioService");

            // Replies: 200 for the first transfer, then 500 for the retry.
            using (var server = new TestServer((200, "{}"), (500, "")))
            {
                var url = server.Url + "api/users/save";
                var first = dal.AddOrUpdateItem("QuaviVioService", "userInfo_1", "{\"a\":1}", null, InputType.String, url, "application/json", "tok");
                // A second add under the same key while the first is still pending updates that
                // item. Its id stays the same and its body becomes {"a":2}.
                var item = dal.AddOrUpdateItem("QuaviVioService", "userInfo_1", "{\"a\":2}", null, InputType.String, url, "application/json", "tok");
                Assert.Equal(first.Id, item.Id);
                Assert.Equal(item.Id, dal.GetNextPendingWorkItem().Id);

                await dal.SetStatusAsync(item.Id, WorkItemStatus.InProgress);
                // An InProgress item is not handed out as pending. The reset below makes it
                // pending again.
                Assert.Null(dal.GetNextPendingWorkItem());
                await dal.ResetInProgressRecordsAsync("QuaviVioService");
                Assert.Equal(item.Id, dal.GetNextPendingWorkItem().Id);

                var rest = new RestServiceNetHttp();
                // The transfer returns true on the 200 and marks the item Success. The null
                // arguments are collaborators this string upload does not reach.
                Assert.True(await DataTransferProcess.TransferWorkItem(item, dal, rest, null, fileSystem, null, null, null));
                Assert.Equal(WorkItemStatus.Success, dal.GetWorkItem(item.Id).Status);
                // The recorded line shows the token sent as a Bearer Authorization header and the
                // body from the latest update.
                Assert.Equal("POST /api/users/save Bearer tok {\"a\":2}", server.Requests[0]);

                var retry = dal.AddOrUpdateItem("QuaviVioService", "userInfo_1", "{}", null, InputType.String, url, "application/json", "tok");
                // Once the earlier item has succeeded, the same key creates a new item instead of
                // reusing it.
                Assert.NotEqual(item.Id, retry.Id);
                // The 500 reply makes the transfer return false and leaves the item Failed. A
                // failed item is not offered again as pending.
                Assert.False(await DataTransferProcess.TransferWorkItem(retry, dal, rest, null, fileSystem, null, null, null));
                Assert.Equal(WorkItemStatus.Failed, dal.GetWorkItem(retry.Id).Status);
                Assert.Null(dal.GetNextPendingWorkItem());
            }
        }

        /// <summary>
        /// Answers each request on 127.0.0.1 with the next (status, body) given, recording
        /// "METHOD /path Authorization body".
        /// </summary>
        internal class TestServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly List<string> Requests = new List<string>();
            public string Url { get; }

            public TestServer(params (int status, string body)[] replies)
            {
                // Port 0 lets the system choose a free port. The probe is stopped so HttpListener
                // can bind that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // This background loop serves exactly replies.Length requests in order and then
                // ends.
                Task.Run(async () =>
                {
                    foreach (var (status, body) in replies)
                    {
                        var context = await _listener.GetContextAsync();
                        // The body is read in full before the reply, so the record holds exactly
                        // what the client sent.
                        var sent = new StreamReader(context.Request.InputStream).ReadToEnd();
                        Requests.Add($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {context.Request.Headers["Authorization"]} {sent}");
                        context.Response.StatusCode = status;
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        // Closing the response sends it, which completes the client's awaited
                        // call.
                        context.Response.Close();
                    }
                });
            }

            /// <summary>
            /// Closing the listener stops it and frees the port.
            /// </summary>
            public void Dispose() => _listener.Close();
        }
    }
}
