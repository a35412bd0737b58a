/*
 * Orders ListView rows by the FileBase stored in each item's Tag. It passes the chosen column to
 * FileBase.Compare and reverses the sign for descending order. The caller sets SortColumn and
 * Order before sorting.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SolbeRia.PdfDt
{
	public class ListViewColumnSorter : IComparer {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
           ColumnToSort = 0;
           OrderOfSort = SortOrder.None;
           ObjectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(Object x, Object y)
        {
           int compareResult;
	    // Every item, and every item's Tag, must have the expected type, or these casts throw
	    // InvalidCastException.
	    ListViewItem listviewX = (ListViewItem)x;
	    ListViewItem listviewY = (ListViewItem)y;


	    FileBase fileX = (FileBase)listviewX.Tag;
	    FileBase fileY = (FileBase)listviewY.Tag;

	    compareResult = FileBase.Compare(fileX, fileY, ColumnToSort);

			// With SortOrder.None every pair reports equal.
			if (OrderOfSort == SortOrder.Ascending)
				return compareResult;
			else if (OrderOfSort == SortOrder.Descending)
				return (-compareResult);
			else
				return 0;
        }

        public int SortColumn {
            set {
                ColumnToSort = value;
            }
            get {
                return ColumnToSort;
            }
        }

        public SortOrder Order {
            set {
                OrderOfSort = value;
            }
            get {
                return OrderOfSort;
            }
        }
	}
}
