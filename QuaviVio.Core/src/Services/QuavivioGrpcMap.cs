/*
 * Resolves a string key to a fresh IGrpcTransfer: "couch" yields a new RequestCouchdbStore on each
 * call, and any other key goes to Log.ThowAndLog.
 */
using GarmeRia.Core;
using GarmeRia.Network.gRPC.Model;
using GarmeRia.Package.Survey.Network;
using GarmeRia.DataTransfer.Models;

namespace QuaviVio.Core.Services
{
    public class QuaviVioGrpcMap : IGrpcMap
    {
        public IGrpcTransfer GetGrpcTransfer(string key)
        {
            if (key == "couch")
            {
                return new RequestCouchdbStore();
            }

            Log.ThowAndLog("No IGrpcTransfer implementation for the requested key " + key);
            // Callers get null if Log.ThowAndLog returns normally.
            return null;
        }
    }
}
