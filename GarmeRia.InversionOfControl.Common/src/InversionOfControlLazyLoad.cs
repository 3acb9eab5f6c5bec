/*
 * Wraps a container and caches each resolved item by its requested type, so repeated lookups of a
 * type reuse the first result until the cache is cleared.
 */
namespace GarmeRia.InversionOfControl.Common
{
    using System;
    using System.Collections.Generic;

    public class InversionOfControlLazyLoad
    {
        private readonly IInversionOfControl _ioc;
        private Dictionary<Type, object> _loadedItems = new Dictionary<Type, object>();

        public InversionOfControlLazyLoad(IInversionOfControl ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        /// <summary>
        /// The next Get for any type resolves again from the container.
        /// </summary>
        public void ClearAllItems()
        {
            this._loadedItems.Clear();
        }

        public T Get<T>()
        {
            if (this._loadedItems.ContainsKey(typeof(T)))
                return (T)_loadedItems[typeof(T)];

            // On a miss, typeof(T) goes to the non-generic Get, and the cast result is stored for
            // later calls.
            var item = (T)this._ioc.Get(typeof(T));
            this._loadedItems.Add(typeof(T), item);
            return item;
        }
    }
}
