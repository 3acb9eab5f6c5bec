/*
 * States of a work item, numbered 1 to 4, so the default value 0 names no state.
 */
namespace GarmeRia.DataTransfer.Models
{
    public enum WorkItemStatus
    {
        Pending = 1,
        InProgress,
        Success,
        Failed
    }
}
