using System;

namespace GarmeRia.UI.Common.Models
{
    /// <summary>
    /// Wraps an item for a picker, which shows each entry's ToString: the text comes from the
    /// display function given with the item.
    /// </summary>
    public class ListDisplayTemplate<T>
    {
        private readonly Func<T, string> _display;

        public ListDisplayTemplate(T item, Func<T, string> display)
        {
            Item = item;
            _display = display;
        }

        public T Item { get; }

        public override string ToString()
        {
            return _display(Item);
        }
    }
}
