/*
 * Binds the WorkItem model to the SQLite work_items table, adding no members of its own.
 */
using GarmeRia.DataTransfer.Models;
using GarmeRia.Database.Relational;
using GarmeRia.Database.RelationalSqLite;
using SQLite;

namespace GarmeRia.DataTransfer.Android.Models
{
    [SQLite.Table("work_items")]
    public class WorkItemAndroid : WorkItem
    {

    }

}
