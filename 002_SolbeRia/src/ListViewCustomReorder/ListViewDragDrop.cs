/*
 * A list view that takes files and folders dropped on it and lets its rows be dragged to another
 * place. A file drop goes to FileDropCallback. A row drag calls RowDropCallback(true) when it
 * starts; while it moves, LineBefore or LineAfter holds the row the drop goes before or after and
 * the insertion mark shows it; after the drop the selected rows stand there and
 * RowDropCallback(false) is called. Controls can be embedded in a cell, found by column and row,
 * and removed together.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ListViewCustomReorder
{
    public class ListViewDragDrop : ListView
    {
        public delegate void ListViewFileDragDrop(string[] pathes);
        public delegate void ListViewRowDragDrop(bool first);

        private class EmbeddedControl
        {
            public Control Control;
            public int Column;
            public int Row;
        }

        private List<EmbeddedControl> _embeddedControls = new List<EmbeddedControl>();
        private int _lineBefore = -1;
        private int _lineAfter = -1;
        private int _placedFirstItemTop;

        public ListViewFileDragDrop FileDropCallback { get; set; }

        public ListViewRowDragDrop RowDropCallback { get; set; }

        /// <summary>
        /// The row that a dragged row goes before, -1 for none.
        /// </summary>
        public int LineBefore
        {
            get { return _lineBefore; }
            set { _lineBefore = value; ShowInsertionMark(); }
        }

        /// <summary>
        /// The row that a dragged row goes after, -1 for none.
        /// </summary>
        public int LineAfter
        {
            get { return _lineAfter; }
            set { _lineAfter = value; ShowInsertionMark(); }
        }

        private void ShowInsertionMark()
        {
            InsertionMark.AppearsAfterItem = _lineAfter >= 0;
            InsertionMark.Index = _lineAfter >= 0 ? _lineAfter : _lineBefore;
        }

        #region Drag and drop

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (RowDropCallback != null)
            {
                RowDropCallback(true);
            }
            DoDragDrop(this, DragDropEffects.Move);
            LineBefore = LineAfter = -1;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            OnDragOver(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else if (e.Data.GetDataPresent(typeof(ListViewDragDrop)) && SelectedItems.Count > 0)
            {
                e.Effect = DragDropEffects.Move;
                MarkDropPlace(PointToClient(new Point(e.X, e.Y)));
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragLeave(System.EventArgs e)
        {
            base.OnDragLeave(e);
            LineBefore = LineAfter = -1;
        }

        /// <summary>
        /// A point in the upper half of a row marks the place before it, in the lower half the
        /// place after it; below the last row, the place after the last row.
        /// </summary>
        private void MarkDropPlace(Point point)
        {
            ListViewItem item = GetItemAt(point.X, point.Y);
            if (item == null)
            {
                _lineBefore = -1;
                LineAfter = Items.Count - 1;
            }
            else if (point.Y < item.Bounds.Top + item.Bounds.Height / 2)
            {
                _lineAfter = -1;
                LineBefore = item.Index;
            }
            else
            {
                _lineBefore = -1;
                LineAfter = item.Index;
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (FileDropCallback != null)
                {
                    FileDropCallback((string[])e.Data.GetData(DataFormats.FileDrop));
                }
                return;
            }
            if (!e.Data.GetDataPresent(typeof(ListViewDragDrop)) || SelectedItems.Count == 0)
            {
                return;
            }
            MarkDropPlace(PointToClient(new Point(e.X, e.Y)));
            MoveSelectedRows(LineBefore >= 0 ? LineBefore : LineAfter + 1);
            LineBefore = LineAfter = -1;
            if (RowDropCallback != null)
            {
                RowDropCallback(false);
            }
        }

        /// <summary>
        /// Puts the selected rows, in their order, at the place before row index.
        /// </summary>
        private void MoveSelectedRows(int index)
        {
            List<ListViewItem> moved = new List<ListViewItem>();
            int place = index;
            foreach (ListViewItem item in Items)
            {
                if (item.Selected)
                {
                    moved.Add(item);
                    if (item.Index < index)
                    {
                        place--;
                    }
                }
            }
            BeginUpdate();
            foreach (ListViewItem item in moved)
            {
                Items.Remove(item);
            }
            foreach (ListViewItem item in moved)
            {
                Items.Insert(place++, item);
            }
            EndUpdate();
        }

        #endregion

        #region Embedded controls

        public void AddEmbeddedControl(Control control, int column, int row)
        {
            EmbeddedControl embedded = new EmbeddedControl { Control = control, Column = column, Row = row };
            _embeddedControls.Add(embedded);
            Controls.Add(control);
            control.BringToFront();
            PlaceEmbeddedControl(embedded, TopItemTop());
        }

        /// <summary>
        /// Finds the control of a cell and lays it over the cell again; when the list has
        /// scrolled since the last layout, every control is laid out again.
        /// </summary>
        public Control GetEmbeddedControl(int column, int row)
        {
            foreach (EmbeddedControl embedded in _embeddedControls)
            {
                if (embedded.Column == column && embedded.Row == row)
                {
                    if (FirstItemTop() != _placedFirstItemTop)
                    {
                        PlaceEmbeddedControls();
                    }
                    else
                    {
                        PlaceEmbeddedControl(embedded, TopItemTop());
                    }
                    return embedded.Control;
                }
            }
            return null;
        }

        public void RemoveEmbeddedControls()
        {
            foreach (EmbeddedControl embedded in _embeddedControls)
            {
                Controls.Remove(embedded.Control);
                embedded.Control.Dispose();
            }
            _embeddedControls.Clear();
        }

        private void PlaceEmbeddedControls()
        {
            int top = TopItemTop();
            _placedFirstItemTop = FirstItemTop();
            foreach (EmbeddedControl embedded in _embeddedControls)
            {
                PlaceEmbeddedControl(embedded, top);
            }
        }

        /// <summary>
        /// Lays an embedded control over its cell; a control whose row is scrolled away is
        /// hidden.
        /// </summary>
        private void PlaceEmbeddedControl(EmbeddedControl embedded, int top)
        {
            if (embedded.Row >= Items.Count || embedded.Column >= Columns.Count)
            {
                return;
            }
            Rectangle cell = Items[embedded.Row].SubItems[embedded.Column].Bounds;
            bool visible = ClientRectangle.Contains(cell.Location) && cell.Top >= top;
            if (visible)
            {
                embedded.Control.Bounds = new Rectangle(cell.X + 1, cell.Y + 1, cell.Width - 2, cell.Height - 2);
            }
            embedded.Control.Visible = visible;
        }

        private int TopItemTop()
        {
            return Items.Count > 0 && TopItem != null ? TopItem.Bounds.Top : 0;
        }

        /// <summary>
        /// The place of the first row, which moves when the list scrolls.
        /// </summary>
        private int FirstItemTop()
        {
            return Items.Count > 0 ? Items[0].Bounds.Top : 0;
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            PlaceEmbeddedControls();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            PlaceEmbeddedControls();
        }

        #endregion
    }
}
