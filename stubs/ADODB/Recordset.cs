// Stand-in for the ADO recordset that the host's data component returns: the rows of a DataTable,
// read forward through Fields, EOF and MoveNext. Only the members the code calls.
using System.Data;

namespace ADODB
{
    public class Recordset
    {
        private readonly DataTable table;
        private int position;

        public Recordset(DataTable table)
        {
            this.table = table ?? new DataTable();
        }

        public int RecordCount
        {
            get { return table.Rows.Count; }
        }

        public bool EOF
        {
            get { return position >= table.Rows.Count; }
        }

        public void MoveNext()
        {
            // Past EOF this just keeps counting; ADO raises an error on MoveNext once EOF is true.
            position++;
        }

        public Fields Fields
        {
            get { return new Fields(table, position); }
        }
    }

    public class Fields
    {
        private readonly DataTable table;
        private readonly int row;

        internal Fields(DataTable table, int row)
        {
            this.table = table;
            this.row = row;
        }

        public int Count
        {
            get { return table.Columns.Count; }
        }

        public Field this[int index]
        {
            // At EOF this gives a null value; ADO raises an error.
            get { return new Field(table.Columns[index], row < table.Rows.Count ? table.Rows[row][index] : null); }
        }
    }

    public class Field
    {
        internal Field(DataColumn column, object value)
        {
            Name = column.ColumnName;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }
}
