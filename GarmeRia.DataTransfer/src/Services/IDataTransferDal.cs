using System.Threading.Tasks;
using GarmeRia.DataTransfer.Models;

namespace GarmeRia.DataTransfer.Services
{
    /// <summary>
    /// The store of queued work items.
    /// </summary>
    public interface IDataTransferDal
    {
        /// <summary>
        /// Reuses the oldest pending item with this identifier, or queues a new pending one.
        /// </summary>
        WorkItem AddOrUpdateItem(string requestSource, string identifier, string data, string filePath, InputType transferType, string url, string typeHeader, string token);

        /// <summary>
        /// The oldest pending item, or null when none is pending.
        /// </summary>
        WorkItem GetNextPendingWorkItem();

        /// <summary>
        /// The item with this id, or null when there is none (or the store is still loading).
        /// </summary>
        WorkItem GetWorkItem(int id);

        Task UpdateItemAsync(WorkItem item);
    }
}
