using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using GarmeRia.DataTransfer.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.gRPC.Model;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// Stores one CouchDB document (a user poll state, its backup or a user response) through the
    /// gRPC service. Queued as a work item with the url grpc://couch/DATABASE: the database comes
    /// back as the uri path and GetStoreData's text (endpoint and document) as the data.
    /// </summary>
    public class RequestCouchdbStore : GrpcTransfer<Response>
    {
        public const RequestType TYPE = RequestType.gRPC;
        public const string PATH = "couch";

        public RequestCouchdbStore() : base(TYPE, PATH)
        {
        }

        public RequestCouchdbStore(string endpoint, string database, string document) : this()
        {
            Endpoint = endpoint;
            Database = database;
            Document = document;
        }

        public string Endpoint { get; set; }
        public string Database { get; set; }
        public string Document { get; set; }

        public override async Task<IResponse> DoStoredGrpcRequest(string token, string uriPath, string data, string storePath,
            IFileSystemMobile fileSystm, GrpcService service, CancellationToken? cancellationToken = null)
        {
            var stored = JsonSerializer.Deserialize<StoreData>(data);
            Endpoint = stored.Endpoint;
            Document = stored.Document;
            Database = uriPath;
            return await service.StoreCouchDbDocument(Endpoint, this, new WorkItemAuthentication(token), cancellationToken);
        }

        public override Task<IMessage> LoadStoredGrpcMessageAsync(string uriPath, string data, string filePath, IFileSystemMobile fileSystem)
        {
            var stored = JsonSerializer.Deserialize<StoreData>(data);
            Endpoint = stored.Endpoint;
            Document = stored.Document;
            Database = uriPath;
            return Task.FromResult(GetGrpcMessage());
        }

        /// <summary>
        /// The document travels in the work item's data, so nothing is written to a file.
        /// </summary>
        public override string StoreGrpcMessage(IFileSystemMobile fileSystem)
        {
            return null;
        }

        public override string GetStoreData()
        {
            return JsonSerializer.SerializeToString(new StoreData { Endpoint = Endpoint, Document = Document });
        }

        class StoreData
        {
            public string Endpoint { get; set; }
            public string Document { get; set; }
        }
    }
}
