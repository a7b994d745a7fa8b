// Stand-in for the DevExpress grid: a holder of a data source and a banded view's bands and columns, read when printing.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    /// <summary>A control that only holds its view and data; it paints nothing on screen.</summary>
    public class GridControl : Control
    {
        private BaseView mainView;
        public BaseView MainView
        {
            get => mainView;
            set { mainView = value; if (value != null) value.GridControl = this; }
        }
        /// <summary>A DataTable, DataView or any list; printing reads DataTable and DataView.</summary>
        public object DataSource { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public abstract class BaseView
    {
        private int updates;
        public GridControl GridControl { get; internal set; }
        public bool IsUpdating => updates > 0;
        public void BeginUpdate() { updates++; }
        public void EndUpdate() { if (updates > 0) updates--; }
        public void BeginDataUpdate() { }
        public void EndDataUpdate() { }
        public void RefreshData() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool FixedWidth { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumn
    {
        public string Caption { get; set; } = "";
        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public bool Visible { get; set; } = true;
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    using DevExpress.XtraGrid.Columns;

    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; set; }
    }

    public class GridBand
    {
        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        public int Width { get; set; } = 75;
        public bool Visible { get; set; } = true;
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridBandCollection : Collection<GridBand> { }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
        /// <summary>The column with this FieldName, or null.</summary>
        public BandedGridColumn this[string fieldName]
        {
            get { foreach (var c in this) if (c.FieldName == fieldName) return c; return null; }
        }
    }

    public class OptionsView
    {
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
    }

    public class OptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class OptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } = true; }
    public class OptionsBehavior { public bool Editable { get; set; } = true; }

    public class OptionsPrint
    {
        public bool PrintHeader { get; set; } = true;
        public bool PrintBandHeader { get; set; } = true;
    }

    public class ViewAppearances
    {
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject BandPanel { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class ViewPrintAppearances
    {
        public AppearanceObject BandPanel { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class AdvBandedGridView : BaseView
    {
        public GridBandCollection Bands { get; } = new GridBandCollection();
        public BandedGridColumnCollection Columns { get; } = new BandedGridColumnCollection();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsCustomization OptionsCustomization { get; } = new OptionsCustomization();
        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsPrint OptionsPrint { get; } = new OptionsPrint();
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public ViewAppearances Appearance { get; } = new ViewAppearances();
        public ViewPrintAppearances AppearancePrint { get; } = new ViewPrintAppearances();
    }
}
