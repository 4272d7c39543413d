/*
 * Orders ListView rows by the text of one column, compared without regard to case, for use as a
 * ListView item sorter.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace TagView
{
    public class ListViewColumnSorter : System.Collections.IComparer
    {
        /// <summary>
        /// Public so the owning code can change the column and direction between sorts; SortColumn
        /// must be a valid sub-item index for every row compared.
        /// </summary>
        public int SortColumn;
        public SortOrder SortOrder;
        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
            SortColumn = 0;
            SortOrder = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;
            compareResult = ObjectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);

            // Descending negates the result, so "abc" vs "ABD" gives a negative number ascending
            // and a positive one descending. SortOrder.None returns 0 for every pair, so every row
            // counts as equal.
            if (SortOrder == SortOrder.Ascending)
                return compareResult;
            else if (SortOrder == SortOrder.Descending)
                return -compareResult;
            else
                return 0;
        }
    }
}
