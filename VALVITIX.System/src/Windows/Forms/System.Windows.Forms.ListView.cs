/*
 * Extension methods on ListView for selection queries, removing and swapping items, hit testing
 * and double-click handling. The selection helpers read SelectedItems, and ExchangeItems is what
 * ListViewItem.MoveUp and MoveDown call to reorder items. The hit-test helpers return null when
 * the point lies on no item or subitem.
 */
using System.Windows.Forms;
using System.Drawing;

namespace System.Windows.Forms
{
	public static class ListViewExtension
    {

        //判断是否存在选择项
        public static bool ExistsSelectedItems(this ListView lv)
        {
            return lv.SelectedItems.Count > 0;
        }

        //获取第一个SelectedItem
        public static ListViewItem GetSelectedItem(this ListView lv)
        {
            if (!lv.ExistsSelectedItems())
                return null;
            else
                return lv.SelectedItems[0];
        }

        //判断itemIndex是否是被选择项
        private static bool IsItemSelected(this ListView lv, int itemIndex)
        {
            // The early return also covers an empty list, for which IsLastItemSelected passes -1.
            if (!lv.ExistsSelectedItems())
                return false;

            for (int ii = 0; ii < lv.SelectedItems.Count; ii++)
            {
                if (lv.SelectedItems[ii].Index == itemIndex)
                    return true;
            }
            return false;
        }

        //判断第一项是否被选择
        public static bool IsFirstItemSelected(this ListView lv)
        {
            return lv.IsItemSelected(0);
        }

        //判断最后一项是否被选择
        public static bool IsLastItemSelected(this ListView lv)
        {
            return lv.IsItemSelected(lv.Items.Count - 1);
        }

        //判断是否选择了唯一一项
        public static bool IsSingleItemSelected(this ListView lv)
        {
            return lv.SelectedItems.Count == 1;
        }

        //判断是否选择了多项
        public static bool IsMultiItemSelected(this ListView lv)
        {
            return lv.SelectedItems.Count > 1;
        }

        //移除被选择的项
        public static void RemoveSelectedItems(this ListView lv)
        {
            // Walks backward because each Remove shrinks SelectedItems; walking forward from 0
            // would skip every other item.
            for (int i = lv.SelectedItems.Count - 1; i >= 0; i--)
            {
                lv.SelectedItems[i].Remove();
            }
        }

        //交换两项
        public static void ExchangeItems(this ListView lv, ListViewItem item1, ListViewItem item2)
        {
            ListViewItem smallItem = null;
            ListViewItem largeItem = null;
            // Orders the two items by index so the inserts below can run in a fixed order.
            if (item1.Index < item2.Index)
            {
                smallItem = item1;
                largeItem = item2;
            }
            else
            {
                smallItem = item2;
                largeItem = item1;
            }
            int smallIndex = smallItem.Index;
            int largeIndex = largeItem.Index;

            // For B at 1 and D at 3 in A B C D E, removing both leaves A C E, and the inserts
            // below give A D C E and then A D C B E.
            largeItem.Remove();
            smallItem.Remove();

            // Each item goes to the other's index: the earlier one first, so the later index is
            // counted with the items between them back in place.
            lv.Items.Insert(smallIndex, largeItem);
            lv.Items.Insert(largeIndex, smallItem);
        }

        public static ListViewItem GetItemAt(this ListView lv, Point location)
        {
            ListViewHitTestInfo info = lv.HitTest(location);
            // HitTest finds no item when the point lies on empty space, and null is returned in
            // that case.
            if (info == null || info.Item == null)
                return null;
            return info.Item;
        }
        public static ListViewItem.ListViewSubItem GetSubItemAt(this ListView lv, Point location)
        {
            return lv.GetSubItemAt(location.X, location.Y);
        }
        public static ListViewItem.ListViewSubItem GetSubItemAt(this ListView lv, int x, int y)
        {
            ListViewHitTestInfo info = lv.HitTest(x, y);
            if (info == null || info.SubItem == null)
                return null;
            return info.SubItem;
        }


        public static void SetMouseDoubleClickedAction(this ListView lv, Action<ListViewItem> itemClicked)
        {
            lv.MouseDown += (object sender, MouseEventArgs args) =>
            {
                // Clicks is 2 on the second press of a double click, so only that press triggers
                // the action.
                if (args.Clicks != 2)
                    return;

                ListViewHitTestInfo info = lv.HitTest(args.Location);
                if (itemClicked != null)
                {
                    // info.Item is null when the double click lands outside any item, so the
                    // action must accept null.
                    itemClicked(info.Item);
                }
            };


        }

    }
}
