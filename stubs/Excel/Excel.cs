// Stand-in for Excel interop: only the members ExcelExport calls, kept in memory and saved as .xls with NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlShared = 2 }

    /// <summary>The Excel application. Nothing runs in the background, so there is nothing to quit.</summary>
    [System.Runtime.InteropServices.ProgId("Excel.Application")]
    public class Application
    {
        public readonly Workbooks Workbooks = new Workbooks();
        public bool Visible;
        public void Quit() { }
    }

    public class Workbooks
    {
        /// <summary>A new workbook with one empty sheet. Templates are not supported.</summary>
        public Workbook Add(object Template) => new Workbook();
        /// <summary>Workbooks live in memory only, so closing has nothing to release.</summary>
        public void Close() { }
    }

    public class Workbook
    {
        internal Workbook() { Worksheets.Add(null, null, 1, null); }
        public readonly Sheets Worksheets = new Sheets();

        /// <summary>Writes every sheet, in order and under its name, to an .xls file at Filename. The other arguments are ignored.</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            var book = new HSSFWorkbook();
            foreach (Worksheet sheet in Worksheets.List)
            {
                ISheet xsheet = book.CreateSheet(sheet.Name);
                foreach (var cell in sheet.Cells.Values)
                {
                    // Text is written as text, less the leading apostrophe that is Excel's "keep as text" mark.
                    IRow row = xsheet.GetRow(cell.Key.Row - 1) ?? xsheet.CreateRow(cell.Key.Row - 1);
                    string text = Convert.ToString(cell.Value);
                    row.CreateCell(cell.Key.Column - 1).SetCellValue(text.StartsWith("'") ? text.Substring(1) : text);
                }
            }
            using (var stream = new FileStream((string)Filename, FileMode.Create, FileAccess.Write))
                book.Write(stream);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    /// <summary>The sheets of a workbook, indexed from 1.</summary>
    public class Sheets
    {
        internal readonly List<Worksheet> List = new List<Worksheet>();
        public int Count => List.Count;
        public object this[int Index] => List[Index - 1];

        /// <summary>
        /// Adds Count empty sheets in front and returns the last one. Excel puts them before the active
        /// sheet when no Before or After is given, and in ExcelExport the active sheet is the first.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            Worksheet sheet = null;
            for (int i = 0; i < (int)Count; i++)
                List.Insert(0, sheet = new Worksheet(List, "Sheet" + (List.Count + 1)));
            return sheet;
        }
    }

    public class Worksheet
    {
        private readonly List<Worksheet> owner;

        internal Worksheet(List<Worksheet> owner, string name) { this.owner = owner; Name = name; }
        public string Name;
        /// <summary>All cells; Cells[row, column], both from 1, stores a value.</summary>
        public readonly Range Cells = new Range();
        public void Delete() { owner.Remove(this); }
    }

    public class Range
    {
        internal readonly Dictionary<(int Row, int Column), object> Values = new Dictionary<(int Row, int Column), object>();
        public object this[int RowIndex, int ColumnIndex] { set => Values[(RowIndex, ColumnIndex)] = value; }
    }
}
