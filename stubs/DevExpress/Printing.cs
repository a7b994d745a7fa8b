// Stand-in for DevExpress printing: only the members PrintHelper calls, laid out with WinForms' PrintDocument.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraPrinting
{
    /// <summary>Shared print settings of the links; holds the document the composite link last built.</summary>
    public class PrintingSystem
    {
        /// <summary>False prints without the "printing page n" dialog (StandardPrintController).</summary>
        public bool ShowPrintStatusDialog { get; set; } = true;
        public PrintDocument Document { get; internal set; }
        public int PageCount { get; internal set; }
    }

    public abstract class LinkBase
    {
        public PrintingSystem PrintingSystem { get; set; }
    }

    /// <summary>A link with nothing to print: one empty line.</summary>
    public class Link : LinkBase
    {
        public Link() { }
        public Link(PrintingSystem ps) { PrintingSystem = ps; }
    }

    /// <summary>Prints the box's plain text in the box's font, wrapped to the page width.</summary>
    public class RichTextBoxLink : Link
    {
        public RichTextBoxLink() { }
        public RichTextBoxLink(PrintingSystem ps) : base(ps) { }
        public RichTextBox RichTextBox { get; set; }
    }

    /// <summary>Prints a component; a GridControl prints as a table of its data source.</summary>
    public class PrintableComponentLink : Link
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(PrintingSystem ps) : base(ps) { }
        public IComponent Component { get; set; }
    }

    public enum PrintedRowKind { Blank, Text, BandHeader, ColumnHeader, Data }

    /// <summary>One cell of a laid-out row; Bounds are in 1/100 inch from the top-left margin corner.</summary>
    public class PrintedCell
    {
        public string Text { get; set; }
        public RectangleF Bounds { get; set; }
        public StringAlignment Alignment { get; set; }
    }

    /// <summary>One laid-out row: a blank line, a heading, a table header or a table row.</summary>
    public class PrintedRow
    {
        public int Page { get; set; }
        public PrintedRowKind Kind { get; set; }
        public float Top { get; set; }
        public float Height { get; set; }
        public Font Font { get; set; }
        public bool Bordered { get; set; }
        public List<PrintedCell> Cells { get; } = new List<PrintedCell>();
        /// <summary>The cell texts joined by tabs.</summary>
        public string Text => string.Join("\t", Cells.Select(c => c.Text));
        internal PrintedRow CopyTo(int page, float top)
        {
            var r = new PrintedRow { Page = page, Kind = Kind, Top = top, Height = Height, Font = Font, Bordered = Bordered };
            foreach (var c in Cells) r.Cells.Add(new PrintedCell { Text = c.Text, Alignment = c.Alignment, Bounds = new RectangleF(c.Bounds.X, top, c.Bounds.Width, c.Bounds.Height) });
            return r;
        }
    }
}

namespace DevExpress.XtraPrintingLinks
{
    using DevExpress.XtraPrinting;

    /// <summary>
    /// Prints its links one under the other, breaking pages between rows; a table's header rows
    /// repeat at the top of each page it continues on. Units are 1/100 inch throughout.
    /// </summary>
    public class CompositeLink : LinkBase
    {
        private const float Pad = 2f;
        private readonly List<PrintedRow> rows = new List<PrintedRow>();
        private int printingPage;

        public CompositeLink() { }
        public CompositeLink(PrintingSystem ps) { PrintingSystem = ps; }

        public Collection<LinkBase> Links { get; } = new Collection<LinkBase>();
        public bool Landscape { get; set; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public PaperKind PaperKind { get; set; } = PaperKind.A4;

        /// <summary>The document built by CreateDocument (also PrintingSystem.Document).</summary>
        public PrintDocument Document { get; private set; }
        /// <summary>Rows laid out by CreateDocument, in print order, each with its page.</summary>
        public IReadOnlyList<PrintedRow> Rows => rows;
        public int PageCount { get; private set; }
        /// <summary>The page size, turned for Landscape, in 1/100 inch.</summary>
        public SizeF PageSize { get; private set; }

        public void CreateDocument()
        {
            Size paper = PaperSizeOf(PaperKind);
            PageSize = Landscape ? new SizeF(paper.Height, paper.Width) : new SizeF(paper.Width, paper.Height);
            float width = PageSize.Width - Margins.Left - Margins.Right;
            float height = PageSize.Height - Margins.Top - Margins.Bottom;
            rows.Clear();
            int page = 0;
            float y = 0;

            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                g.PageUnit = GraphicsUnit.Inch;
                g.PageScale = 0.01f;
                float Measure(string text, Font font, float w) =>
                    (float)Math.Ceiling(g.MeasureString(string.IsNullOrEmpty(text) ? " " : text, font, (int)Math.Max(1, w - 2 * Pad)).Height + 2 * Pad);

                // Puts a row at y, on a new page when it does not fit and the page is not empty.
                bool Place(PrintedRow row)
                {
                    bool broke = y > 0 && y + row.Height > height;
                    if (broke) { page++; y = 0; }
                    var placed = row.CopyTo(page, y);
                    rows.Add(placed);
                    y += row.Height;
                    return broke;
                }

                foreach (LinkBase link in Links)
                {
                    if (link is RichTextBoxLink rtl)
                    {
                        var box = rtl.RichTextBox;
                        var font = box?.Font ?? Control.DefaultFont;
                        var row = new PrintedRow { Kind = PrintedRowKind.Text, Font = font, Height = Measure(box?.Text, font, width) };
                        row.Cells.Add(new PrintedCell { Text = box?.Text ?? "", Bounds = new RectangleF(0, 0, width, row.Height), Alignment = StringAlignment.Near });
                        Place(row);
                    }
                    else if (link is PrintableComponentLink pcl)
                    {
                        if (pcl.Component is GridControl grid && grid.MainView is AdvBandedGridView view)
                        {
                            var table = LayOutGrid(grid, view, width, Measure);
                            int headers = table.TakeWhile(r => r.Kind != PrintedRowKind.Data).Count();
                            for (int i = 0; i < table.Count; i++)
                                if (Place(table[i]) && i >= headers && headers > 0)
                                {
                                    // Broke inside the data: repeat the headers above this row.
                                    var moved = rows[rows.Count - 1];
                                    rows.RemoveAt(rows.Count - 1);
                                    if (i == headers) rows.RemoveRange(rows.Count - headers, headers); // no header left alone
                                    y = 0;
                                    for (int h = 0; h < headers; h++) { rows.Add(table[h].CopyTo(page, y)); y += table[h].Height; }
                                    rows.Add(moved.CopyTo(page, y));
                                    y += moved.Height;
                                }
                        }
                    }
                    else if (link is Link)
                    {
                        var font = Control.DefaultFont;
                        Place(new PrintedRow { Kind = PrintedRowKind.Blank, Font = font, Height = Measure(" ", font, width) });
                    }
                }
            }

            PageCount = rows.Count == 0 ? 1 : page + 1;
            Document?.Dispose();
            Document = BuildDocument();
            if (PrintingSystem != null) { PrintingSystem.Document = Document; PrintingSystem.PageCount = PageCount; }
        }

        /// <summary>
        /// The grid's rows: band captions, column captions, then one row per data row. Columns sit
        /// under their bands in order; with ColumnAutoWidth the widths are scaled to fill the page.
        /// </summary>
        private static List<PrintedRow> LayOutGrid(GridControl grid, AdvBandedGridView view, float width, Func<string, Font, float, float> measure)
        {
            var cols = new List<(GridBand band, BandedGridColumn col, float w)>();
            foreach (var band in view.Bands.Where(b => b.Visible))
            {
                var inBand = view.Columns.Where(c => c.Visible && c.OwnerBand == band).ToList();
                float sum = inBand.Sum(c => (float)Math.Max(1, c.Width));
                if (inBand.Count == 0) cols.Add((band, null, band.Width));
                foreach (var c in inBand) cols.Add((band, c, band.Width * Math.Max(1, c.Width) / sum));
            }
            if (view.Bands.Count == 0)
                foreach (var c in view.Columns.Where(c => c.Visible)) cols.Add((null, c, c.Width));
            float total = cols.Sum(c => c.w);
            float scale = view.OptionsView.ColumnAutoWidth && total > 0 ? width / total : 1f;
            var x = new float[cols.Count + 1];
            for (int i = 0; i < cols.Count; i++) x[i + 1] = x[i] + cols[i].w * scale;

            var font = grid.Font;
            var bold = new Font(font, FontStyle.Bold);
            var result = new List<PrintedRow>();
            PrintedRow Row(PrintedRowKind kind, Font f, IEnumerable<(string text, float left, float right, HorzAlignment align)> cells, bool autoHeight)
            {
                var list = cells.ToList();
                float h = autoHeight ? list.Select(c => measure(c.text, f, c.right - c.left)).DefaultIfEmpty(measure(" ", f, width)).Max() : measure(" ", f, width);
                var row = new PrintedRow { Kind = kind, Font = f, Bordered = true, Height = h };
                foreach (var c in list)
                    row.Cells.Add(new PrintedCell { Text = c.text, Bounds = new RectangleF(c.left, 0, c.right - c.left, h), Alignment = ToAlignment(c.align) });
                return row;
            }

            if (view.OptionsPrint.PrintBandHeader && view.Bands.Count > 0)
            {
                var bandCells = new List<(string, float, float, HorzAlignment)>();
                for (int i = 0; i < cols.Count; i++)
                {
                    int j = i;
                    while (j + 1 < cols.Count && cols[j + 1].band == cols[i].band) j++;
                    var a = cols[i].band.AppearanceHeader.TextOptions.HAlignment;
                    if (a == HorzAlignment.Default) a = view.AppearancePrint.BandPanel.TextOptions.HAlignment;
                    bandCells.Add((cols[i].band.Caption ?? "", x[i], x[j + 1], a));
                    i = j;
                }
                result.Add(Row(PrintedRowKind.BandHeader, bold, bandCells, true));
            }
            if (view.OptionsPrint.PrintHeader)
                result.Add(Row(PrintedRowKind.ColumnHeader, bold, cols.Select((c, i) =>
                    (c.col?.Caption ?? "", x[i], x[i + 1], view.AppearancePrint.HeaderPanel.TextOptions.HAlignment)), true));

            DataView data = grid.DataSource as DataView ?? (grid.DataSource as DataTable)?.DefaultView;
            if (data != null)
                foreach (DataRowView dr in data)
                    result.Add(Row(PrintedRowKind.Data, font, cols.Select((c, i) =>
                    {
                        string text = "";
                        if (c.col != null && data.Table.Columns.Contains(c.col.FieldName))
                        {
                            object v = dr[c.col.FieldName];
                            text = v == null || v is DBNull ? "" : v.ToString();
                        }
                        var a = c.col != null && c.col.AppearanceCell.Options.UseTextOptions ? c.col.AppearanceCell.TextOptions.HAlignment : HorzAlignment.Default;
                        return (text, x[i], x[i + 1], a);
                    }), view.OptionsView.RowAutoHeight));
            return result;
        }

        private PrintDocument BuildDocument()
        {
            var doc = new PrintDocument { OriginAtMargins = true, DocumentName = "Document" };
            if (PrintingSystem != null && !PrintingSystem.ShowPrintStatusDialog)
                doc.PrintController = new StandardPrintController();
            Size paper = PaperSizeOf(PaperKind);
            var paperSize = new PaperSize(PaperKind.ToString(), paper.Width, paper.Height) { RawKind = (int)PaperKind };
            doc.DefaultPageSettings.Landscape = Landscape;
            doc.DefaultPageSettings.Margins = (Margins)Margins.Clone();
            doc.DefaultPageSettings.PaperSize = paperSize;
            doc.BeginPrint += (s, e) => printingPage = 0;
            doc.QueryPageSettings += (s, e) =>
            {
                e.PageSettings.Landscape = Landscape;
                e.PageSettings.Margins = (Margins)Margins.Clone();
                e.PageSettings.PaperSize = paperSize;
            };
            doc.PrintPage += (s, e) =>
            {
                DrawPage(e.Graphics, printingPage);
                printingPage++;
                e.HasMorePages = printingPage < PageCount;
            };
            return doc;
        }

        /// <summary>Draws one page (0-based) with the top-left margin corner at the origin, in 1/100 inch.</summary>
        public void DrawPage(Graphics g, int pageIndex)
        {
            using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.Character })
                foreach (var row in rows.Where(r => r.Page == pageIndex))
                    foreach (var cell in row.Cells)
                    {
                        var box = cell.Bounds;
                        if (row.Bordered) g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                        format.Alignment = cell.Alignment;
                        g.DrawString(cell.Text, row.Font, Brushes.Black, RectangleF.Inflate(box, -Pad, -Pad), format);
                    }
        }

        /// <summary>Shows the built document (built now if needed) in a print preview window.</summary>
        public void ShowPreview()
        {
            if (Document == null) CreateDocument();
            using (var dlg = new PrintPreviewDialog { Document = Document })
                dlg.ShowDialog();
        }

        /// <summary>Asks for a printer and prints the built document when the user presses OK.</summary>
        public void PrintDlg()
        {
            if (Document == null) CreateDocument();
            using (var dlg = new PrintDialog { Document = Document, UseEXDialog = true })
                if (dlg.ShowDialog() == DialogResult.OK)
                    Document.Print();
        }

        private static StringAlignment ToAlignment(HorzAlignment a) =>
            a == HorzAlignment.Center ? StringAlignment.Center : a == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;

        /// <summary>Portrait paper size in 1/100 inch; kinds not listed print on A4.</summary>
        private static Size PaperSizeOf(PaperKind kind)
        {
            switch (kind)
            {
                case PaperKind.Letter: return new Size(850, 1100);
                case PaperKind.Legal: return new Size(850, 1400);
                case PaperKind.A3: return new Size(1169, 1654);
                case PaperKind.A5: return new Size(583, 827);
                default: return new Size(827, 1169);
            }
        }
    }
}
