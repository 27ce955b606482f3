using System.Collections;
using System.Windows.Forms;

namespace Station.Common
{
    /// <summary>
    /// ListView whose rows sort by a column's text when its header is clicked. A second click on
    /// the same header reverses the order.
    /// </summary>
    public class SortListView : ListView
    {
        private int sortColumn = -1;
        private bool descending = false;

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            descending = (e.Column == sortColumn) && !descending;
            sortColumn = e.Column;
            this.ListViewItemSorter = new ColumnComparer(sortColumn, descending);
            base.OnColumnClick(e);
        }

        private class ColumnComparer : IComparer
        {
            private int column;
            private bool descending;

            public ColumnComparer(int column, bool descending)
            {
                this.column = column;
                this.descending = descending;
            }

            public int Compare(object x, object y)
            {
                int result = string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
                return descending ? -result : result;
            }
        }
    }
}
