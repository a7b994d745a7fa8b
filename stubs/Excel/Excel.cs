// Stand-in for Excel interop: only the members ExcelExport calls, kept in memory and saved as .xls with NPOI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    /// <summary>The Excel application. Nothing runs in the background; it only owns the workbooks.</summary>
    [ProgId("Excel.Application")]
    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        public Workbooks Workbooks { get; }
        public bool Visible { get; set; }
        public void Quit() { Workbooks.Close(); }
    }

    public class Workbooks
    {
        private readonly List<Workbook> items = new List<Workbook>();
        public int Count => items.Count;

        /// <summary>A new workbook starts with one sheet, "Sheet1". Templates are not supported.</summary>
        public Workbook Add(object Template = null)
        {
            var book = new Workbook(this);
            items.Add(book);
            return book;
        }

        public void Close() { foreach (var b in items.ToArray()) b.Close(); }
        internal void Remove(Workbook book) { items.Remove(book); }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        internal Workbook(Workbooks owner)
        {
            this.owner = owner;
            Worksheets = new Sheets(this);
            Worksheets.Add();
        }

        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        public string FullName { get; private set; }

        /// <summary>
        /// Writes every sheet, in order and under its name, to an .xls file at Filename. The other
        /// arguments (format, passwords, access mode...) are accepted and ignored.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            string path = Filename as string;
            if (string.IsNullOrEmpty(path)) throw new ArgumentException("SaveAs needs a file name.", nameof(Filename));
            var book = new HSSFWorkbook();
            foreach (Worksheet sheet in Worksheets.List)
                sheet.WriteTo(book.CreateSheet(sheet.Name));
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                book.Write(stream);
            FullName = Path.GetFullPath(path);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            owner.Remove(this);
        }
    }

    /// <summary>The sheets of a workbook; indexes are 1-based, or a sheet name.</summary>
    public class Sheets : System.Collections.IEnumerable
    {
        private readonly Workbook book;
        private int created;
        internal readonly List<Worksheet> List = new List<Worksheet>();
        internal Worksheet Active;

        internal Sheets(Workbook book) { this.book = book; }

        public int Count => List.Count;

        public object this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    var found = List.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (found == null) throw new COMException("No sheet named " + name + ".");
                    return found;
                }
                int i = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                if (i < 1 || i > List.Count) throw new COMException("Sheet index " + i + " is out of range.");
                return List[i - 1];
            }
        }

        /// <summary>
        /// Adds Count new sheets (1 when missing) before Before, after After, or else before the
        /// active sheet, like Excel. The last one added becomes active and is returned.
        /// </summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int n = Count == null || Count is System.Reflection.Missing ? 1 : Convert.ToInt32(Count, CultureInfo.InvariantCulture);
            int at;
            if (Before is Worksheet b) at = List.IndexOf(b);
            else if (After is Worksheet a) at = List.IndexOf(a) + 1;
            else at = Active == null ? List.Count : List.IndexOf(Active);
            if (at < 0) throw new COMException("The sheet to add next to is not in this workbook.");
            Worksheet last = null;
            for (int k = 0; k < n; k++)
            {
                string name;
                do { name = "Sheet" + (++created); } while (List.Exists(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)));
                last = new Worksheet(this, name);
                List.Insert(at + k, last);
            }
            if (last != null) Active = last;
            return last;
        }

        public System.Collections.IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();

        internal void Delete(Worksheet sheet)
        {
            if (!List.Contains(sheet)) return;
            if (List.Count == 1) throw new COMException("A workbook must contain at least one visible worksheet.");
            int i = List.IndexOf(sheet);
            List.RemoveAt(i);
            if (Active == sheet) Active = List[Math.Min(i, List.Count - 1)];
        }

        internal bool NameTaken(string name, Worksheet except) =>
            List.Exists(s => s != except && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class Worksheet
    {
        private readonly Sheets owner;
        private string name;
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> Values = new SortedDictionary<int, SortedDictionary<int, object>>();

        internal Worksheet(Sheets owner, string name) { this.owner = owner; this.name = name; Cells = new Range(this, 0, 0); }

        /// <summary>The tab name. Excel's rules apply: 1 to 31 characters, none of : \ / ? * [ ], unique in the workbook.</summary>
        public string Name
        {
            get => name;
            set
            {
                if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(new[] { ':', '\\', '/', '?', '*', '[', ']' }) >= 0)
                    throw new COMException("Invalid sheet name: " + value);
                if (owner.NameTaken(value, this)) throw new COMException("A sheet named " + value + " already exists.");
                name = value;
            }
        }

        /// <summary>All cells; index with [row, column], both 1-based.</summary>
        public Range Cells { get; }

        public void Delete() { owner.Delete(this); }

        internal object Get(int row, int col) =>
            Values.TryGetValue(row, out var r) && r.TryGetValue(col, out var v) ? v : null;

        internal void Set(int row, int col, object value)
        {
            if (row < 1 || col < 1 || row > 65536 || col > 256) throw new COMException("Cell (" + row + "," + col + ") is outside an .xls sheet.");
            if (!Values.TryGetValue(row, out var r)) Values[row] = r = new SortedDictionary<int, object>();
            if (value == null) r.Remove(col); else r[col] = value;
        }

        /// <summary>
        /// Text starting with an apostrophe is stored as that text without the apostrophe (Excel's
        /// "keep as text" mark). Numbers, and other text that reads as a number, become numeric
        /// cells; booleans become booleans; anything else is its text.
        /// </summary>
        internal void WriteTo(ISheet sheet)
        {
            foreach (var row in Values)
            {
                IRow xrow = sheet.CreateRow(row.Key - 1);
                foreach (var cell in row.Value)
                {
                    ICell xcell = xrow.CreateCell(cell.Key - 1);
                    object v = cell.Value;
                    if (v is bool bv) xcell.SetCellValue(bv);
                    else if (v is string s && s.StartsWith("'")) xcell.SetCellValue(s.Substring(1));
                    else if (v is string s2 && double.TryParse(s2, NumberStyles.Float, CultureInfo.InvariantCulture, out double parsed)) xcell.SetCellValue(parsed);
                    else if (v is IConvertible c && v is not string && v is not char && v is not DateTime && v is not DBNull)
                        xcell.SetCellValue(c.ToDouble(CultureInfo.InvariantCulture));
                    else xcell.SetCellValue(Convert.ToString(v, CultureInfo.CurrentCulture));
                }
            }
        }
    }

    /// <summary>
    /// A cell, or the whole sheet for Worksheet.Cells. Cells[row, col] gets the cell as a Range and
    /// setting it stores the value (a Range assigned copies that cell's value).
    /// </summary>
    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row, col;
        internal Range(Worksheet sheet, int row, int col) { this.sheet = sheet; this.row = row; this.col = col; }

        public Worksheet Worksheet => sheet;
        public int Row => row;
        public int Column => col;

        public object this[object RowIndex, object ColumnIndex]
        {
            get => new Range(sheet, Offset(row, RowIndex), Offset(col, ColumnIndex));
            set => sheet.Set(Offset(row, RowIndex), Offset(col, ColumnIndex), value is Range r ? r.Value2 : value);
        }

        public object Value2
        {
            get => sheet.Get(row, col);
            set => sheet.Set(row, col, value is Range r ? r.Value2 : value);
        }

        public object Value { get => Value2; set => Value2 = value; }
        public string Text => Value2 is string s && s.StartsWith("'") ? s.Substring(1) : Convert.ToString(Value2, CultureInfo.CurrentCulture) ?? "";

        private static int Offset(int origin, object index) =>
            (origin == 0 ? 0 : origin - 1) + Convert.ToInt32(index, CultureInfo.InvariantCulture);
    }
}
