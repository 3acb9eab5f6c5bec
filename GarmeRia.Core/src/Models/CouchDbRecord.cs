/*
 * Carries the _id and _rev values of a stored record as plain settable properties.
 */
namespace GarmeRia.Core.Models
{
    public class CouchDbRecord
    {
        public string _id { get; set; }
        public string _rev { get; set; }

    }
}
