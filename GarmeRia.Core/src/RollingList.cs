/*
 * Keeps at most MaximumCount items in insertion order. Once the list is full, each Add drops the
 * oldest item first, so with a maximum of 3, adding 1, 2, 3 and 4 leaves 2, 3 and 4. The indexer
 * and enumeration both read from oldest to newest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Core
{
    public class RollingList<T> : IEnumerable<T>
    {
        private readonly LinkedList<T> _list = new LinkedList<T>();

        public RollingList(int maximumCount)
        {
            if (maximumCount <= 0)
            {
                // Zero or negative sizes are rejected because Add would then call RemoveFirst on
                // an empty list.
                throw new ArgumentException(null, nameof(maximumCount));
            }
            MaximumCount = maximumCount;
        }

        public int MaximumCount { get; }

        public int Count => _list.Count;

        public void Add(T value)
        {
            if (_list.Count >= MaximumCount)
            {
                _list.RemoveFirst();
            }

            _list.AddLast(value);
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                // Walks the linked list from the start, so a lookup costs time proportional to
                // index; index 0 is the oldest item.
                return _list.Skip(index).First<T>();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
