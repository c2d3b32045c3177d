// Stand-in for Microsoft.Office.Interop.Excel (Excel, a host program reached through COM, which can't be had
// here). Only the members the project calls: the workbook keeps the cells written through Application.Cells
// on its active sheet, and SaveAs writes them to the file as tab-separated text (one line per sheet row).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignTop = -4160 }
    public enum XlFileFormat { xlWorkbookNormal = -4143 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        Range Cells { get; }
        bool Visible { get; set; }
        int Hwnd { get; }
        void Quit();
    }

    public interface _Workbook
    {
        object ActiveSheet { get; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface _Worksheet
    {
        Range get_Range(object Cell1, object Cell2);
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks _workbooks = new Workbooks();

        public Workbooks Workbooks { get { return _workbooks; } }

        public Range Cells
        {
            get
            {
                if (_workbooks.Active == null)
                    throw new InvalidOperationException("No workbook is open.");
                return new Range(_workbooks.Active.Sheet, 1, 1, int.MaxValue, int.MaxValue);
            }
        }

        public bool Visible { get; set; }

        // No window exists behind this stand-in.
        public int Hwnd { get { return 0; } }

        /// <summary>
        /// Only forgets the active workbook, where Excel's Quit closes the application itself.
        /// </summary>
        public void Quit()
        {
            _workbooks.Active = null;
        }
    }

    public class Workbooks
    {
        internal Workbook Active;

        /// <summary>
        /// Ignores Template and replaces the one workbook kept here, where Excel adds a new
        /// workbook beside those already open.
        /// </summary>
        public Workbook Add(object Template)
        {
            Active = new Workbook();
            return Active;
        }
    }

    public class Workbook : _Workbook
    {
        internal readonly Worksheet Sheet = new Worksheet();

        public object ActiveSheet { get { return Sheet; } }

        /// <summary>
        /// Writes UTF-8 tab-separated text to Filename and ignores FileFormat and every other
        /// argument, where Excel saves a workbook in the given format.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            StringBuilder sb = new StringBuilder();
            for (int r = 1; r <= Sheet.MaxRow; r++)
            {
                for (int c = 1; c <= Sheet.MaxCol; c++)
                {
                    object v;
                    if (c > 1) sb.Append('\t');
                    if (Sheet.Cells.TryGetValue(Worksheet.Key(r, c), out v) && v != null)
                        sb.Append(v.ToString());
                }
                sb.Append("\r\n");
            }
            File.WriteAllText(Filename.ToString(), sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Does nothing with its arguments, where Excel closes the workbook and can save it first.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Dictionary<long, object> Cells = new Dictionary<long, object>();
        internal int MaxRow, MaxCol;

        internal static long Key(int row, int col)
        {
            return ((long)row << 32) | (uint)col;
        }

        internal void Set(int row, int col, object value)
        {
            Cells[Key(row, col)] = value;
            MaxRow = Math.Max(MaxRow, row);
            MaxCol = Math.Max(MaxCol, col);
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            Range a = (Range)Cell1, b = (Range)Cell2;
            return new Range(this, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column),
                Math.Max(a.LastRow, b.LastRow), Math.Max(a.LastColumn, b.LastColumn));
        }
    }

    public class Range
    {
        private readonly Worksheet _sheet;
        internal readonly int LastRow, LastColumn;

        internal Range(Worksheet sheet, int row, int col, int lastRow, int lastCol)
        {
            _sheet = sheet;
            Row = row;
            Column = col;
            LastRow = lastRow;
            LastColumn = lastCol;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
        /// <summary>
        /// ColumnWidth and HorizontalAlignment are only stored, and the saved text holds neither,
        /// where Excel applies them to the cells.
        /// </summary>
        public object ColumnWidth { get; set; }
        public object HorizontalAlignment { get; set; }

        // Cells[row, col], counted from this range's first cell: reads give the cell's Range, writes set its value.
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = Row + Convert.ToInt32(RowIndex) - 1, c = Column + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(_sheet, r, c, r, c);
            }
            set { _sheet.Set(Row + Convert.ToInt32(RowIndex) - 1, Column + Convert.ToInt32(ColumnIndex) - 1, value); }
        }
    }
}
