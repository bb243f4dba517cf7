/*
 * Orders ListView items by the text of one subitem column, for use as an IComparer when sorting a
 * list view.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace CopyBom
{
    class ListViewItemComparer : IComparer
    {
        private int col;
        public ListViewItemComparer()
        {
            col = 0;
        }
        public ListViewItemComparer(int column)
        {
            col = column;
        }

        /// <summary>
        /// Throws if either object is not a ListViewItem or lacks a subitem at col.
        /// </summary>
        public int Compare(object x, object y)
        {
            return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
        }
    }
}
