// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program and is not rebuilt here: this
// assembly keeps the interop names that ExcelCM2007 calls and opens and reads .xlsx files with ClosedXML.
// Nothing is shown on screen; Visible only records what was asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }
        public string Version { get { return "16.0"; } }
        public int Build { get { return 4266; } }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }

        public void Quit()
        {
            foreach (Workbook book in Workbooks.ToArray())
                book.Close(false);
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public int Count { get { return books.Count; } }

        /// <summary>1-based, as in Excel.</summary>
        public Workbook this[object index] { get { return books[Convert.ToInt32(index) - 1]; } }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            XLWorkbook book;
            try
            {
                book = new XLWorkbook(new MemoryStream(File.ReadAllBytes(Filename)));
            }
            catch (Exception e) when (!(e is IOException) && !(e is UnauthorizedAccessException))
            {
                throw new COMException(string.Format("'{0}' 파일 형식 또는 확장명이 잘못되었습니다.", Path.GetFileName(Filename)), e);
            }
            var workbook = new Workbook(this, book, Path.GetFullPath(Filename));
            books.Add(workbook);
            return workbook;
        }

        internal void Remove(Workbook book)
        {
            books.Remove(book);
        }

        internal Workbook[] ToArray()
        {
            return books.ToArray();
        }

        public IEnumerator GetEnumerator()
        {
            return books.GetEnumerator();
        }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        private readonly XLWorkbook book;

        internal Workbook(Workbooks owner, XLWorkbook book, string fullName)
        {
            this.owner = owner;
            this.book = book;
            FullName = fullName;
            Worksheets = new Sheets(book);
        }

        public string FullName { get; private set; }
        public Sheets Worksheets { get; private set; }

        public void Save()
        {
            using (var stream = new FileStream(FullName, FileMode.Create, FileAccess.Write))
                book.SaveAs(stream);
        }

        public void Close(object SaveChanges = null)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
                Save();
            owner.Remove(this);
            book.Dispose();
        }
    }

    public class Sheets
    {
        private readonly XLWorkbook book;

        internal Sheets(XLWorkbook book)
        {
            this.book = book;
        }

        public int Count { get { return book.Worksheets.Count; } }

        /// <summary>A sheet by its name, or by its 1-based position.</summary>
        public Worksheet this[object index]
        {
            get
            {
                IXLWorksheet sheet = null;
                if (index is string)
                    book.Worksheets.TryGetWorksheet((string)index, out sheet);
                else if (Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= Count)
                    sheet = book.Worksheet(Convert.ToInt32(index));
                if (sheet == null)
                    throw new COMException("인덱스가 잘못되었습니다.", unchecked((int)0x8002000B));
                return new Worksheet(sheet);
            }
        }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name { get { return sheet.Name; } }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            string address = Cell2 == null ? Convert.ToString(Cell1) : Cell1 + ":" + Cell2;
            IXLRange range;
            try
            {
                range = sheet.Range(address);
            }
            catch (Exception e)
            {
                throw new COMException("'" + address + "' 범위가 잘못되었습니다.", e);
            }
            // ClosedXML answers null for an address it can't read, where Excel raises.
            if (range == null)
                throw new COMException("'" + address + "' 범위가 잘못되었습니다.");
            return new Range(range);
        }
    }

    public class Range
    {
        private readonly IXLRange range;

        internal Range(IXLRange range)
        {
            this.range = range;
        }

        public int Row { get { return range.RangeAddress.FirstAddress.RowNumber; } }
        public int Column { get { return range.RangeAddress.FirstAddress.ColumnNumber; } }

        /// <summary>One cell's value, or a 1-based [row, column] array of them, as Excel gives: numbers and dates as double.</summary>
        public object Value2
        {
            get
            {
                int rows = range.RowCount(), columns = range.ColumnCount();
                if (rows == 1 && columns == 1)
                    return ValueOf(range.FirstCell());
                Array values = Array.CreateInstance(typeof(object), new[] { rows, columns }, new[] { 1, 1 });
                for (int r = 1; r <= rows; r++)
                    for (int c = 1; c <= columns; c++)
                        values.SetValue(ValueOf(range.Cell(r, c)), r, c);
                return values;
            }
        }

        private static object ValueOf(IXLCell cell)
        {
            if (cell.IsEmpty())
                return null;
            object value = cell.Value;
            if (value is DateTime)
                return ((DateTime)value).ToOADate();
            if (value is TimeSpan)
                return ((TimeSpan)value).TotalDays;
            if (value is string && (string)value == string.Empty)
                return null;
            return value;
        }
    }
}
