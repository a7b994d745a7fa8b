/*
 * Previews or prints a list of DataTables as one landscape A4 document, using DevExpress printing
 * links. Preview and Print both reset the static grid list and call InitPrinter. For each table,
 * InitPrinter builds a hidden banded grid through GetPrintGird, adds it to the caller's form, and
 * appends four links to a CompositeLink: a blank link, a rich-text heading from headList, the
 * grid, and another blank link. GetPrintGird shares out column widths so they add up to 210. Each
 * column gets its own band, whose caption acts as the printed heading.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;

namespace Kingdee.K3.COMMON.Utils
{
    public class PrintHelper
    {
         /// <summary>
         /// Holds every grid built by the latest Preview or Print call. Each call replaces the
         /// list, and the grids also stay as children of the form passed in.
         /// </summary>
         private static List<GridControl> mGridControlList = null;
     
        /// <summary>
        ///   预览
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="headList"></param>
        /// <param name="entryList"></param>
        public static void Preview(Form frm, List<string> headList, List<DataTable> entryList)
        {
            // Unlike Print, any exception thrown while building or showing the preview reaches the
            // caller.
            mGridControlList = new List<GridControl>();
            CompositeLink Compose = InitPrinter(frm, headList, entryList);
            Compose.CreateDocument();
            Compose.ShowPreview();
        }

        /// <summary>
        ///   打印
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="headList"></param>
        /// <param name="entryList"></param>
        public static void Print(Form frm, List<string> headList, List<DataTable> entryList)
        {
            // Exceptions from building the document or from the print dialog are caught and
            // discarded, so the caller sees no error.
            try
            {
                mGridControlList = new List<GridControl>();
                CompositeLink Compose = InitPrinter(frm, headList, entryList);
                Compose.CreateDocument();
                Compose.PrintDlg();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 初始化打印控件
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="headList"></param>
        /// <param name="entryList"></param>
        /// <returns></returns>
        private static CompositeLink InitPrinter(Form frm, List<string> headList, List<DataTable> entryList)
        {
            //实例化PrintingSystem对象,需要使用该对象来初始化PrintableLink,以便一起使用
            PrintingSystem Ps = new PrintingSystem();
            // Keeps the progress window from appearing while the document is generated.
            Ps.ShowPrintStatusDialog = false;
            //实例化CompositeLink对象
            CompositeLink Compose = new CompositeLink();
            Compose.PrintingSystem = Ps;
            // i walks headList in step with entryList, so headList needs at least as many items as
            // entryList, or headList[i] throws ArgumentOutOfRangeException.
            int i = 0;
            foreach (DataTable dtEntry in entryList)
            {
                //创建显示表格的对象
                GridControl gridEntry = GetPrintGird(frm, dtEntry);
                //添加到窗体中
                gridEntry.Visible = false;
                //绑定数据
                gridEntry.DataSource = dtEntry;
                // The grid is parented to the form but hidden, so it does not appear among the
                // form's visible controls.
                frm.Controls.Add(gridEntry);
                mGridControlList.Add(gridEntry);

                //每个表格前插入一个空白链接
                Link blank = new Link(Ps);
                // Each table adds its links in a fixed order: a blank spacer, the heading text,
                // the grid, then a closing blank link.
                Compose.Links.Add(blank);

                //实例化RichTextBoxLink对象,用来对RichText控件中的内容进行打印
                RichTextBox head = new RichTextBox();
                // The heading uses the form's font, the same font GetPrintGird uses to measure
                // column text.
                head.Text = headList[i];
                head.Font = frm.Font;
                RichTextBoxLink bill = new RichTextBoxLink(Ps);
                bill.RichTextBox = head;
                Compose.Links.Add(bill);

                //实例化PrintableComponentLinkLink对象,用来打印建立的控件对象
                PrintableComponentLink PCL = new PrintableComponentLink(Ps);
                PCL.Component = gridEntry;
                Compose.Links.Add(PCL);

                Link line = new Link(Ps);
                Compose.Links.Add(line);
                i++;
            }

            //设置打印页面参数
            Compose.Landscape = true;
            // System.Drawing margins are in hundredths of an inch, so 30 means 0.3 inch on every
            // side.
            Compose.Margins = new System.Drawing.Printing.Margins(30, 30, 30, 30);
            Compose.PaperKind = System.Drawing.Printing.PaperKind.A4;

            return Compose;

        }

        /// <summary>
        ///   获取打印用表格对象
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static GridControl GetPrintGird(Form frm, DataTable dt)
        {
            var control = new GridControl();

            //创建带表格树的GridView
            var gvw = new AdvBandedGridView();
            // Begin calls hold off view updates while bands and columns are rebuilt; the matching
            // End calls come after all columns are added.
            control.MainView = gvw;
            gvw.BeginUpdate();
            gvw.BeginDataUpdate();
            gvw.Bands.Clear();
            gvw.Columns.Clear();
            //不显示列坐标栏
            gvw.OptionsView.ShowColumnHeaders = false;
            //不显示组模式
            gvw.OptionsView.ShowGroupPanel = false;
            //不使用奇偶行不同颜色
            gvw.OptionsView.EnableAppearanceEvenRow = false;
            gvw.OptionsView.EnableAppearanceOddRow = false;
            gvw.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gvw.OptionsCustomization.AllowColumnMoving = false;
            gvw.OptionsCustomization.AllowColumnResizing = true;
            gvw.OptionsCustomization.AllowGroup = false;
            gvw.OptionsCustomization.AllowFilter = false;
            gvw.OptionsCustomization.AllowSort = false;
            gvw.OptionsSelection.EnableAppearanceFocusedCell = true;
            gvw.OptionsBehavior.Editable = true;//表格是否可编辑
            //显示在当前行
            gvw.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            //自动高度
            gvw.OptionsView.RowAutoHeight = true;

            gvw.Appearance.Preview.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gvw.Appearance.Preview.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            gvw.AppearancePrint.BandPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gvw.AppearancePrint.BandPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            gvw.Appearance.BandPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gvw.Appearance.BandPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            gvw.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gvw.Appearance.HeaderPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;

            // Column headers are turned off both on screen and in print, while band headers print,
            // so each band's caption carries its column's title.
            gvw.OptionsPrint.PrintHeader = false;
            gvw.OptionsPrint.PrintBandHeader = true;
            gvw.OptionsView.RowAutoHeight = true;
            gvw.OptionsView.ColumnAutoWidth = true;

            //设置列宽
            int totalWidth = 210;
            // The 1x1 bitmap exists only to supply a Graphics for MeasureString, and all
            // measurement uses the form's font.
            Graphics p = Graphics.FromImage(new Bitmap(1, 1));
            Dictionary<DataColumn, string> dict = new Dictionary<DataColumn, string>();
            // For each column, keeps the value with the most characters across all rows. The pick
            // is by character count, not by measured width. With no rows the dictionary stays
            // empty.
            foreach (DataRow dr in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    string value = dr[dc].ToString();
                    if (dict.ContainsKey(dc))
                    {
                        if (dict[dc].Length < value.Length)
                        {
                            dict[dc] = value;
                        }
                    }
                    else
                    {
                        dict[dc] = value;
                    }
                }
            }

            // countWidth is the summed measured width of those longest values; it is the
            // denominator for sharing out 210.
            float countWidth = 0;
            foreach (string value in dict.Values)
            {
                countWidth += p.MeasureString(value, frm.Font).Width;
            }

           
            ////赋值显示
            int xsum = 0;
            // Every column except the last gets its measured share of 210, rounded by
            // Convert.ToInt32, and the last column gets the remainder, so the total is exactly
            // 210. Example: longest values measuring 50, 30 and 20 give countWidth 100, widths 105
            // and 63, and a last width of 210 - 168 = 42. With no rows countWidth is 0, so with
            // three columns each non-last column gets 210 / 3 = 70 and the last also gets 70.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                var col = dt.Columns[i];
                int width = 1;
                if (i == dt.Columns.Count - 1)
                {
                    width = totalWidth - xsum;
                }
                else if (countWidth > 0 && dict.ContainsKey(col))
                {
                    width = Convert.ToInt32(p.MeasureString(dict[col], frm.Font).Width * totalWidth / countWidth);
                }
                else
                {
                    width = totalWidth / dt.Columns.Count;
                }
                xsum += width;
                // Every column is added as visible and not editable, with visible index 1.
                AddBandandwithColumn(gvw, col.ColumnName, col.Caption, 1, true, false, width);
            }
           

            gvw.EndDataUpdate();
            gvw.EndUpdate();
            // The End calls run in reverse order of the Begin calls, and the data is refreshed
            // afterwards.
            gvw.RefreshData();

            return control;
        }

        /// <summary>
        ///   添加列
        /// </summary>
        /// <param name="gvw"></param>
        /// <param name="field"></param>
        /// <param name="name"></param>
        /// <param name="index"></param>
        /// <param name="visible"></param>
        /// <param name="editable"></param>
        /// <param name="width"></param>
        private static void AddBandandwithColumn(AdvBandedGridView gvw,
                                                       string field,
                                                       string name,
                                                       int index,
                                                       bool visible,
                                                       bool editable,
                                                       int width)
        {
            // Each column gets a band of its own, with the same caption and width as the column.
            var band1 = GetNewBand(name, width, visible);
            gvw.Bands.Add(band1);

            var colItemCode = GetBandColumn(field, name, index, width, visible, editable);
            gvw.Columns.Add(colItemCode);
            // The column is fetched again by field name to attach it to its band; DataTable column
            // names are unique, so the lookup finds this column.
            gvw.Columns[field].OwnerBand = band1;
        }

        /// <summary>
        ///   获取分组行
        /// </summary>
        /// <param name="bandName"></param>
        /// <param name="width"></param>
        /// <param name="visible"></param>
        /// <returns></returns>
        private static GridBand GetNewBand(string bandName, int width, bool visible)
        {
            var band = new GridBand();
            // The band's name and caption are both the column caption, and the header text is
            // centered and wraps when longer than the band.
            band.Name = band.Caption = bandName;
            band.Width = width;
            band.Visible = visible;
            band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            band.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            return band;
        }

        /// <summary>
        ///   获取列
        /// </summary>
        /// <param name="dataFieldName"></param>
        /// <param name="colName"></param>
        /// <param name="index"></param>
        /// <param name="width"></param>
        /// <param name="visible"></param>
        /// <param name="editable"></param>
        /// <param name="alignLeft"></param>
        /// <returns></returns>
        private static BandedGridColumn GetBandColumn(string dataFieldName, string colName, int index, int width, bool visible, bool editable, bool alignLeft = true)
        {
            var col = new BandedGridColumn();
            col.Caption = colName;
            // Caption and Name both take colName, while the data binding comes only from
            // FieldName.
            col.Name = colName;
            col.FieldName = dataFieldName;
            col.VisibleIndex = index;
            col.Width = width;
            col.Visible = visible;
            col.OptionsColumn.AllowEdit = editable;
            col.UnboundType = UnboundColumnType.String;
            col.OptionsFilter.AllowFilter = false;
            col.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            col.OptionsColumn.AllowIncrementalSearch = false;
            col.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            col.OptionsColumn.AllowMove = false;
            col.OptionsColumn.AllowSize = true;
            col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            col.OptionsColumn.FixedWidth = false;
            col.AppearanceCell.Options.UseTextOptions = true;
            // No caller here passes alignLeft, so every cell is left (Near) aligned and wraps its
            // text.
            col.AppearanceCell.TextOptions.HAlignment = alignLeft ? DevExpress.Utils.HorzAlignment.Near : DevExpress.Utils.HorzAlignment.Far;
            col.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            return col;
        }


    }
}
