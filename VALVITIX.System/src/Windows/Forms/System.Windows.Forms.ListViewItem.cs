/*
 * Extension methods on ListViewItem that find its neighbors and move it one place up or down in
 * its ListView by swapping it with the neighbor through ListView.ExchangeItems. All of them read
 * item.ListView, so the item must belong to a list.
 */
using System.Windows.Forms;

namespace System.Windows.Forms
{
	public static class ListViewItemExtension
    {
        //是否第一项
        public static bool IsFirstItem(this ListViewItem item)
        {
            return item.Index == 0;
        }

        //是否最后一项
        public static bool IsLastItem(this ListViewItem item)
        {
            return item.Index == item.ListView.Items.Count - 1;
        }

        //获取上一项
        public static ListViewItem GetPreviousItem(this ListViewItem item)
        {
            if (item.IsFirstItem())
                return null;
            int index = item.Index;
            return item.ListView.Items[index - 1];
        }

        //获取下一项
        public static ListViewItem GetLatterItem(this ListViewItem item)
        {
            if (item.IsLastItem())
                return null;
            int index = item.Index;
            return item.ListView.Items[index + 1];
        }

        //与上一项交换顺序
        public static void MoveUp(this ListViewItem item)
        {
            // The first item has no previous neighbor, so it stays put; MoveDown likewise leaves
            // the last item in place.
            if (item.IsFirstItem())
                return;

            ListViewItem previous = item.GetPreviousItem();
            // ExchangeItems orders the two items by index itself, so the argument order does not
            // matter.
            item.ListView.ExchangeItems(previous, item);
        }

        //与下一项交换顺序
        public static void MoveDown(this ListViewItem item)
        {
            if (item.IsLastItem())
                return;

            ListViewItem latter = item.GetLatterItem();
            item.ListView.ExchangeItems(latter, item);
        }



    }
}
