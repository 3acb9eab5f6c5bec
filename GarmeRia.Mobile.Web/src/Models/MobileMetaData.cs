/*
 * Wraps an item with a metadata dictionary. A null dictionary gets a new empty one; a given
 * dictionary is kept by reference, not copied.
 */
using System.Collections.Generic;

namespace GarmeRia.Mobile.Web.Models
{
    public class MobileMetaData<T>
    {
        public T Item { get; }
        public IDictionary<string, object> MetaData { get; } = new Dictionary<string, object>();

        public MobileMetaData(T item, IDictionary<string, object> metaData = null)
        {
            Item = item;
            MetaData = metaData ?? new Dictionary<string, object>();
        }
    }
}
