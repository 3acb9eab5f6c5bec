/*
 * Shows a filterable subset of an object list in a ListView. SetSearchSet copies the input into a
 * fixed master list of ListItem entries, each tracking whether it is shown, and into an observable
 * collection that becomes ItemsSource. FilterBy runs IncludeInSearchFunc over the master list and
 * inserts or removes objects in the observable collection only where an item's visibility changes,
 * so the list view gets incremental updates instead of a reset. SetSearchSet must be called first;
 * until then, and while IncludeInSearchFunc is null, FilterBy only records the filter string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    using Xamarin.Forms.Xaml;


    /// <summary>
    /// Pairs a source object with whether it is currently present in ObservableSearchSet.
    /// </summary>
    class ListItem
    {
        public ListItem(object o, bool visible)
        {
            Obj = o;
            Visible = visible;
        }

        public object Obj { get; set; }
        public bool Visible { get; set; }
    }

    public class ListViewSearchable : ListView
    {
        public List<object> SearchSet { get; private set; }
        List<ListItem> AllItems { get; set; }

        public string FilterString { get; private set; }

        public ObservableCollection<object> ObservableSearchSet { get; private set; }

        public static readonly BindableProperty IncludeInSearchFuncProperty =
         BindableProperty.Create("IncludeInSearchFunc", typeof(Func<object, string, bool>), typeof(ListViewSearchable), default(Func<object, string, bool>), BindingMode.OneWay);

        public Func<object, string, bool> IncludeInSearchFunc
        {
            get { return (Func<object, string, bool>)GetValue(IncludeInSearchFuncProperty); }
            set { SetValue(IncludeInSearchFuncProperty, value); }
        }

        /// <summary>
        /// Holds the id of the newest FilterBy pass; it is volatile so a running loop sees a newer
        /// pass's id and stops.
        /// </summary>
        private volatile int _searchId = 0;
        Random _rand = new Random();

        public void SetSearchSet(IEnumerable searchSet)
        {
            SearchSet = searchSet.Cast<object>().ToList();
            AllItems = SearchSet.Select(s => new ListItem(s, true)).ToList();
            ObservableSearchSet = new ObservableCollection<object>(SearchSet);
            // A filter set earlier is reapplied: the new collection starts with every item and
            // every ListItem marked visible, so FilterBy only removes the non-matches.
            if (!string.IsNullOrEmpty(FilterString))
            {
                FilterBy(FilterString);
            }
            ItemsSource = ObservableSearchSet;
        }

        public void FilterBy(string filter)
        {
            FilterString = filter;
            if (IncludeInSearchFunc != null && AllItems != null)
            {
                // Counts the shown items that come before the current one in master order, which
                // is the position to insert at. With master A, B, C where A and C are shown and B
                // becomes visible, filterIndex is 1 at B, so B lands between A and C.
                var filterIndex = 0; // filter index is to keep it in the same order that we got it in
                var mySearchId = _rand.Next();
                _searchId = mySearchId;
                foreach (var listItem in AllItems)
                {
                    // A newer call replaced _searchId, so this pass stops part way; the newer pass
                    // still works correctly because it compares against each item's Visible flag
                    // rather than assuming a fully filtered state.
                    if (mySearchId != _searchId)
                    {
                        // OK, so basicially this will fail gracefully when another filter comes into effect and we want to go on with that one and NOT finishing up this one
                        return;
                    }
                    bool isVisible = IncludeInSearchFunc(listItem.Obj, FilterString);
                    if (isVisible != listItem.Visible)
                    {
                        if (isVisible)
                        {
                            // Math.Min keeps the index within the collection's current bounds.
                            ObservableSearchSet.Insert(Math.Min(filterIndex, ObservableSearchSet.Count), listItem.Obj);
                            listItem.Visible = true;
                        }
                        else
                        {
                            bool foundMatch = false;
                            // The first shown object whose hash code equals this one's is removed,
                            // so equal hash codes count as a match.
                            var hash = listItem.Obj.GetHashCode();
                            foreach (var item in ObservableSearchSet)
                            {
                                if (item.GetHashCode() == hash)
                                {
                                    ObservableSearchSet.Remove(item);
                                    foundMatch = true;
                                    break;
                                }
                            }

                            // If nothing matched, the error is logged and the item is still marked
                            // hidden.
                            if(!foundMatch)
                            {
                                Core.Log.Error($"{listItem.Obj} was marked as visible but could not be found in the current visible set");
                            }
                            listItem.Visible = false;
                        }
                    }
                    // Every shown item advances filterIndex, whether it changed in this pass or
                    // was already visible.
                    if (listItem.Visible)
                    {
                        filterIndex++;
                    }
                }
            }
        }
    }
}
