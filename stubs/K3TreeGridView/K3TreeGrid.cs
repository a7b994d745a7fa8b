// Stand-in for the K3TreeGridView control library: the tree grid used flat, as part 002 uses it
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
    }

    public class K3TreeGridNode : DataGridViewRow
    {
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

        public void Clear()
        {
            grid.Rows.Clear();
        }
    }

    /// <summary>The tree column (hidden and frozen in part 002).</summary>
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
