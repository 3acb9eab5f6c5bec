/*
 * Keeps gRPC transfer objects by string key in a concurrent dictionary, so several threads can
 * add, look up, remove and clear entries. Adding replaces any entry under the same key; looking up
 * a missing key throws KeyNotFoundException instead of returning null.
 */
using GarmeRia.Network.gRPC.Model;
using System.Collections.Concurrent;

namespace GarmeRia.DataTransfer.Models
{
    /// <summary>
    /// Key-to-transfer map shared across threads.
    /// </summary>
    public class GrpcMapDynamic : IGrpcMap
    {
        ConcurrentDictionary<string, GarmeRia.Network.gRPC.Model.IGrpcTransfer> _dictionary = new ConcurrentDictionary<string, IGrpcTransfer>();

        public void AddGrpcTransfer(string key, GarmeRia.Network.gRPC.Model.IGrpcTransfer grpcTransfer)
        {
            _dictionary[key] = grpcTransfer;
        }

        public void ClearMap()
        {
            _dictionary.Clear();
        }

        public GarmeRia.Network.gRPC.Model.IGrpcTransfer GetGrpcTransfer(string key)
        {
            return _dictionary[key];
        }

        public bool RemoveGrpcTransfer(string key)
        {
            var result = false;

            if(_dictionary.ContainsKey(key))
            {
                // Returns false if another thread removed the key after the check above.
                result = _dictionary.TryRemove(key, out IGrpcTransfer grpcTransfer);
            }

            return result;
        }
    }
}
