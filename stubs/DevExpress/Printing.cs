// Stand-in for DevExpress printing: only the members PrintHelper calls, laid out with WinForms' PrintDocument.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraPrinting
{
    /// <summary>ShowPrintStatusDialog false prints without the "printing page n" dialog.</summary>
    public class PrintingSystem { public bool ShowPrintStatusDialog; }

    /// <summary>A link with nothing to print: one empty line. The composite link's printing system is the one used.</summary>
    public class Link { public Link(PrintingSystem ps) { } }

    /// <summary>Prints the box's plain text in the box's font, wrapped to the page width.</summary>
    public class RichTextBoxLink : Link
    {
        public RichTextBoxLink(PrintingSystem ps) : base(ps) { }
        public RichTextBox RichTextBox;
    }

    /// <summary>Prints a GridControl as a table: its bands' captions, then one line per row of its DataTable.</summary>
    public class PrintableComponentLink : Link
    {
        public PrintableComponentLink(PrintingSystem ps) : base(ps) { }
        public IComponent Component;
    }
}

namespace DevExpress.XtraPrintingLinks
{
    using DevExpress.XtraPrinting;

    /// <summary>Prints its links one under the other, starting a new page when the next line does not fit. Units are 1/100 inch.</summary>
    public class CompositeLink
    {
        private const float Pad = 2f;  // between a cell's border and its text
        private readonly List<Line> lines = new List<Line>();
        private PrintDocument document;

        public PrintingSystem PrintingSystem;
        public readonly List<Link> Links = new List<Link>();
        public bool Landscape;
        public Margins Margins;
        /// <summary>Every kind prints on A4-sized paper, the only kind PrintHelper asks for.</summary>
        public PaperKind PaperKind;

        /// <summary>One printed line: cells side by side, each given its share of the page width.</summary>
        private class Line { public Font Font; public bool Bordered; public string[] Texts; public float[] Shares = { 1f }; }

        public void CreateDocument()
        {
            lines.Clear();
            foreach (Link link in Links)
            {
                if (link is RichTextBoxLink heading)
                    lines.Add(new Line { Font = heading.RichTextBox.Font, Texts = new[] { heading.RichTextBox.Text } });
                else if (link is PrintableComponentLink table)
                    AddTable((GridControl)table.Component);
                else
                    lines.Add(new Line { Font = Control.DefaultFont, Texts = new[] { "" } });
            }

            document = new PrintDocument { OriginAtMargins = true };
            if (!PrintingSystem.ShowPrintStatusDialog)
                document.PrintController = new StandardPrintController();
            document.DefaultPageSettings.Landscape = Landscape;
            document.DefaultPageSettings.Margins = Margins;
            document.DefaultPageSettings.PaperSize = new PaperSize(PaperKind.ToString(), 827, 1169) { RawKind = (int)PaperKind };
            int next = 0;
            document.BeginPrint += (s, e) => next = 0;
            document.PrintPage += (s, e) =>
            {
                float y = 0;
                while (next < lines.Count)
                {
                    float height = Measure(e.Graphics, lines[next], e.MarginBounds.Width);
                    if (y > 0 && y + height > e.MarginBounds.Height)
                        break;
                    Draw(e.Graphics, lines[next++], y, height, e.MarginBounds.Width);
                    y += height;
                }
                e.HasMorePages = next < lines.Count;
            };
        }

        /// <summary>
        /// One table column per band, as wide as its share of the bands' widths: the band captions in
        /// bold, then each data row's values of the columns the bands own.
        /// </summary>
        private void AddTable(GridControl grid)
        {
            var view = (AdvBandedGridView)grid.MainView;
            float total = view.Bands.Sum(b => b.Width);
            float[] shares = view.Bands.Select(b => b.Width / total).ToArray();
            var columns = view.Bands.Select(b => view.Columns.Find(c => c.OwnerBand == b)).ToArray();
            lines.Add(new Line { Font = new Font(grid.Font, FontStyle.Bold), Bordered = true, Texts = view.Bands.Select(b => b.Caption).ToArray(), Shares = shares });
            foreach (DataRow row in ((DataTable)grid.DataSource).Rows)
                lines.Add(new Line { Font = grid.Font, Bordered = true, Texts = columns.Select(c => c == null ? "" : row[c.FieldName].ToString()).ToArray(), Shares = shares });
        }

        /// <summary>The height of the line's tallest cell, its text wrapped to the cell's width.</summary>
        private static float Measure(Graphics g, Line line, float width) =>
            line.Texts.Select((text, i) => g.MeasureString(text, line.Font, (int)Math.Max(1, line.Shares[i] * width - 2 * Pad)).Height)
                .Aggregate(line.Font.GetHeight(g), Math.Max) + 2 * Pad;

        private static void Draw(Graphics g, Line line, float y, float height, float width)
        {
            float x = 0;
            for (int i = 0; i < line.Texts.Length; i++)
            {
                var cell = new RectangleF(x, y, line.Shares[i] * width, height);
                if (line.Bordered)
                    g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                g.DrawString(line.Texts[i], line.Font, Brushes.Black, RectangleF.Inflate(cell, -Pad, -Pad));
                x += cell.Width;
            }
        }

        /// <summary>Shows the document built by CreateDocument in a print preview window.</summary>
        public void ShowPreview()
        {
            using (var dialog = new PrintPreviewDialog { Document = document })
                dialog.ShowDialog();
        }

        /// <summary>Asks for a printer and prints the document built by CreateDocument when the user presses OK.</summary>
        public void PrintDlg()
        {
            using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
                if (dialog.ShowDialog() == DialogResult.OK)
                    document.Print();
        }
    }
}
