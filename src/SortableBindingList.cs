using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace SpeedTestLib
{
    /// <summary>
    /// A binding list that a DataGridView can sort: clicking a column header sorts the rows by
    /// that column's property, a second click on the same column reverses the order.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection = ListSortDirection.Ascending;
        private PropertyDescriptor sortProperty;

        /// <summary>
        /// Holds a copy of the given items, so sorting the grid leaves the caller's list, and the
        /// order the chart draws from it, as it was.
        /// </summary>
        public SortableBindingList(IEnumerable<T> list)
            : base(new List<T>(list))
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return isSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        /// <summary>
        /// Orders the items by the property's values; nulls come first, values that cannot be
        /// compared are ordered by their text.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            List<T> items = (List<T>)Items;
            int sign = direction == ListSortDirection.Ascending ? 1 : -1;
            // List.Sort is not stable; the original positions break ties so equal rows keep
            // their order.
            List<KeyValuePair<int, T>> indexed = new List<KeyValuePair<int, T>>();
            for (int i = 0; i < items.Count; i++)
            {
                indexed.Add(new KeyValuePair<int, T>(i, items[i]));
            }
            indexed.Sort(delegate(KeyValuePair<int, T> a, KeyValuePair<int, T> b)
            {
                int result = compareValues(prop.GetValue(a.Value), prop.GetValue(b.Value));
                return result != 0 ? sign * result : a.Key.CompareTo(b.Key);
            });
            for (int i = 0; i < indexed.Count; i++)
            {
                items[i] = indexed[i].Value;
            }
            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
            sortDirection = ListSortDirection.Ascending;
        }

        private static int compareValues(object x, object y)
        {
            if (x == null)
            {
                return y == null ? 0 : -1;
            }
            if (y == null)
            {
                return 1;
            }
            IComparable comparable = x as IComparable;
            if (comparable != null && x.GetType() == y.GetType())
            {
                return comparable.CompareTo(y);
            }
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }
    }
}
