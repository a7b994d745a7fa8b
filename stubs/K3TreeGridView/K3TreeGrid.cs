// Stand-in for the K3TreeGridView control library: the tree grid used flat, as the capital platforms use it
// (no child nodes, images or expand/collapse), so a DataGridView whose rows are its nodes.
using System.Drawing;
using System.Windows.Forms;

namespace K3TreeGridView
{
    public class K3TreeGrid : DataGridView
    {
        public K3TreeGrid()
        {
            Nodes = new K3TreeGridNodeCollection(this);
        }

        /// <summary>The rows of the grid as nodes, aligned with <see cref="DataGridView.Rows"/>.</summary>
        public K3TreeGridNodeCollection Nodes { get; private set; }

        public ImageList ImageList { get; set; }

        public bool InExpandCollapseMouseCapture { get; set; }

        public bool IsFullExpandCollapse { get; set; }

        public bool ShowLines { get; set; }

        /// <summary>The rows, read by index as they stand (as in .NET), so that a loop meets the rows it inserts.</summary>
        public new K3TreeGridRowCollection Rows
        {
            get { return (K3TreeGridRowCollection)base.Rows; }
        }

        protected override DataGridViewRowCollection CreateRowsInstance()
        {
            return new K3TreeGridRowCollection(this);
        }

        private DataGridViewCell unchangedCell;
        private object unchangedValue;

        /// <summary>
        /// Notes an edit that ends without a change: .NET writes back only a changed edit, while Mono writes the text of
        /// every edit it ends back into the cell, and so announces a change that was not made.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            IDataGridViewEditingControl editing = EditingControl as IDataGridViewEditingControl;
            unchangedCell = editing != null && !editing.EditingControlValueChanged ? CurrentCell : null;
            unchangedValue = unchangedCell == null ? null : unchangedCell.Value;
            base.OnCellValidating(e);
        }

        /// <summary>The text of an unchanged edit is taken back unannounced; every other change is announced.</summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (unchangedCell == null || unchangedCell.RowIndex != e.RowIndex || unchangedCell.ColumnIndex != e.ColumnIndex)
                base.OnCellValueChanged(e);
            else
                unchangedCell.Value = unchangedValue; // comes back here once more, with the value it already holds
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            unchangedCell = null;
            base.OnCellEndEdit(e);
        }
    }

    public class K3TreeGridRowCollection : DataGridViewRowCollection
    {
        public K3TreeGridRowCollection(DataGridView grid)
            : base(grid)
        {
        }

        public new System.Collections.IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        /// <summary>Inserts a new node with the grid's cells (Mono's copy is a plain row, whose cells can't be replaced).</summary>
        public new void InsertCopy(int indexSource, int indexDestination)
        {
            K3TreeGridNode node = new K3TreeGridNode();
            node.CreateCells(DataGridView);
            Insert(indexDestination, node);
        }
    }

    public class K3TreeGridNode : DataGridViewRow
    {
        protected override DataGridViewCellCollection CreateCellsInstance()
        {
            return new K3TreeGridCellCollection(this);
        }
    }

    /// <summary>
    /// A node's cells, one per column. Mono's indexer setter inserts the new cell beside the one it replaces, so that
    /// the cells after it are met by the wrong names; an insert into a full row replaces the cell, as in .NET.
    /// </summary>
    public class K3TreeGridCellCollection : DataGridViewCellCollection
    {
        private readonly DataGridViewRow row;

        public K3TreeGridCellCollection(DataGridViewRow row)
            : base(row)
        {
            this.row = row;
        }

        public override void Insert(int index, DataGridViewCell dataGridViewCell)
        {
            if (row.DataGridView != null && Count >= row.DataGridView.Columns.Count)
                RemoveAt(index);
            base.Insert(index, dataGridViewCell);
        }
    }

    public class K3TreeGridNodeCollection
    {
        private readonly K3TreeGrid grid;

        internal K3TreeGridNodeCollection(K3TreeGrid grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return grid.Rows.Count; }
        }

        public K3TreeGridNode this[int index]
        {
            get { return (K3TreeGridNode)grid.Rows[index]; }
        }

        /// <summary>Appends an empty row and returns it.</summary>
        public K3TreeGridNode Add()
        {
            K3TreeGridNode node = new K3TreeGridNode();
            node.CreateCells(grid);
            grid.Rows.Add(node);
            return node;
        }

        /// <summary>Clears the rows; an edit in progress ends unsaved, as .NET ends an unchanged one (Mono would write its text back).</summary>
        public void Clear()
        {
            grid.CancelEdit();
            grid.Rows.Clear();
        }
    }

    /// <summary>The tree column (hidden and frozen in the capital platforms).</summary>
    public class K3TreeGridColumn : DataGridViewTextBoxColumn
    {
        public K3TreeGridColumn()
        {
            // Keeps its own width, so that the grid may fill its columns: Mono refuses Fill while a
            // frozen column inherits the grid's sizing, even a hidden one.
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }
    }

    public class K3TreeGridIntColumn : DataGridViewTextBoxColumn
    {
    }

    public class K3TreeGridFloatColumn : DataGridViewTextBoxColumn
    {
        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }
    }

    public class K3TreeGridDateTimeColumn : DataGridViewTextBoxColumn
    {
        public Font CalendarFont { get; set; }
        public Color CalendarForeColor { get; set; }
        public Color CalendarMonthBackground { get; set; }
        public Color CalendarTitleBackColor { get; set; }
        public Color CalendarTitleForeColor { get; set; }
        public Color CalendarTrailingForeColor { get; set; }
        public System.DateTime MinDate { get; set; }
        public System.DateTime MaxDate { get; set; }
    }

    public class K3TreeGridCheckBoxColumn : DataGridViewCheckBoxColumn
    {
    }
}
