// Stand-in for the DevExpress grid: a holder of a data source and a banded view's bands and columns, read when printing.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum DrawFocusRectStyle { RowFocus }

    /// <summary>A control that only holds its view and data; it paints nothing on screen.</summary>
    public class GridControl : Control
    {
        public BaseView MainView;
        public object DataSource;
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Never }

    /// <summary>The view lays nothing out until it is printed, so updates have nothing to hold back.</summary>
    public abstract class BaseView
    {
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void BeginDataUpdate() { }
        public void EndDataUpdate() { }
        public void RefreshData() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit, AllowIncrementalSearch, AllowMove, AllowSize, FixedWidth;
        public DefaultBoolean AllowGroup, AllowMerge, AllowSort;
    }

    public class OptionsColumnFilter { public bool AllowFilter; }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    using DevExpress.XtraGrid.Columns;

    // Printing reads the bands' Caption and Width and the columns' FieldName and OwnerBand. The other
    // options and appearances here are kept but not applied.

    public class BandedGridColumn
    {
        public string Caption, Name, FieldName;
        public int VisibleIndex, Width;
        public bool Visible;
        public DevExpress.Data.UnboundColumnType UnboundType;
        public GridBand OwnerBand;
        public readonly OptionsColumn OptionsColumn = new OptionsColumn();
        public readonly OptionsColumnFilter OptionsFilter = new OptionsColumnFilter();
        public readonly AppearanceObject AppearanceCell = new AppearanceObject();
    }

    public class GridBand
    {
        public string Name, Caption;
        public int Width;
        public bool Visible;
        public readonly AppearanceObject AppearanceHeader = new AppearanceObject();
    }

    public class BandedGridColumnCollection : List<BandedGridColumn>
    {
        /// <summary>The column with this FieldName, or null.</summary>
        public BandedGridColumn this[string fieldName] => Find(c => c.FieldName == fieldName);
    }

    public class OptionsView
    {
        public bool ShowColumnHeaders, ShowGroupPanel, EnableAppearanceEvenRow, EnableAppearanceOddRow, RowAutoHeight, ColumnAutoWidth;
        public ShowFilterPanelMode ShowFilterPanelMode;
    }

    public class OptionsCustomization { public bool AllowColumnMoving, AllowColumnResizing, AllowGroup, AllowFilter, AllowSort; }
    public class OptionsSelection { public bool EnableAppearanceFocusedCell; }
    public class OptionsBehavior { public bool Editable; }
    public class OptionsPrint { public bool PrintHeader, PrintBandHeader; }

    public class ViewAppearances
    {
        public readonly AppearanceObject Preview = new AppearanceObject(), BandPanel = new AppearanceObject(), HeaderPanel = new AppearanceObject();
    }

    public class ViewPrintAppearances { public readonly AppearanceObject BandPanel = new AppearanceObject(); }

    public class AdvBandedGridView : BaseView
    {
        public readonly List<GridBand> Bands = new List<GridBand>();
        public readonly BandedGridColumnCollection Columns = new BandedGridColumnCollection();
        public readonly OptionsView OptionsView = new OptionsView();
        public readonly OptionsCustomization OptionsCustomization = new OptionsCustomization();
        public readonly OptionsSelection OptionsSelection = new OptionsSelection();
        public readonly OptionsBehavior OptionsBehavior = new OptionsBehavior();
        public readonly OptionsPrint OptionsPrint = new OptionsPrint();
        public readonly ViewAppearances Appearance = new ViewAppearances();
        public readonly ViewPrintAppearances AppearancePrint = new ViewPrintAppearances();
        public DrawFocusRectStyle FocusRectStyle;
    }
}
