/*
 * LINQ-like helpers over a ListView item collection. Find collects the items for which the
 * predicate is true, and Select maps each item; both work in index order into a new List. The
 * delegates run at once rather than being deferred, and an empty collection gives an empty list.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public static class ListViewItemCollectionExtension
    {
        public static List<ListViewItem> Find(this ListView.ListViewItemCollection items, Func<ListViewItem, bool> matchFunc)
        {
            List<ListViewItem> list = new List<ListViewItem>();
            for (int ii = 0; ii < items.Count; ii++)
            {
                if (matchFunc(items[ii]))
                {
                    list.Add(items[ii]);
                }
            }
            return list;
        }

        public static List<TResult> Select<TResult>(this ListView.ListViewItemCollection items, Func<ListViewItem, TResult> selector)
        {
            List<TResult> list = new List<TResult>();
            for (int i = 0; i < items.Count; i++)
            {
                list.Add(selector(items[i]));
            }
            return list;
        }

    }
}
