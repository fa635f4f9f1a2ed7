// Stand-in for the FarPoint Spread grid control (FarPoint.Win.Spread), which no registry serves.
// Only what Common calls and what a caller needs to fill a sheet; SaveExcel writes a real .xls through NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace FarPoint.Win.Spread.Model
{
    /// <summary>
    /// Keeps a sheet as a list of columns, found by position or by tag, and a map of cells made on
    /// first read, and writes labels and values to an .xls sheet through NPOI.
    /// </summary>
    public enum IncludeHeaders
    {
        ColumnHeadersCustomOnly
    }
}

namespace FarPoint.Win.Spread
{
    public class FpSpread
    {
        public SheetView ActiveSheet { get; } = new SheetView();

        /// <summary>첫 행에 열 머리글, 그 아래 셀 값을 .xls 로 쓴다</summary>
        public bool SaveExcel(string rsFileName, Model.IncludeHeaders rIncludeHeaders)
        {
            IWorkbook lWorkbook = new HSSFWorkbook();
            ISheet lSheet = lWorkbook.CreateSheet("Sheet1");

            // Unlike FarPoint, whose header flag decides what is written, this stub ignores
            // rIncludeHeaders: row 0 always gets the column labels and sheet row r the cells of
            // row r - 1.
            for (int r = 0; r <= ActiveSheet.RowCount; r++)
            {
                IRow lRow = lSheet.CreateRow(r);
                for (int c = 0; c < ActiveSheet.ColumnCount; c++)
                {
                    object lValue = r == 0 ? ActiveSheet.Columns.Get(c).Label : ActiveSheet.Cells[r - 1, c].Value;
                    ICell lCell = lRow.CreateCell(c);
                    if (lValue is int || lValue is long || lValue is double || lValue is decimal)
                    {
                        lCell.SetCellValue(Convert.ToDouble(lValue));
                    }
                    else
                    {
                        lCell.SetCellValue(Convert.ToString(lValue));
                    }
                }
            }

            using (FileStream lStream = new FileStream(rsFileName, FileMode.Create))
            {
                lWorkbook.Write(lStream);
            }
            return true;
        }
    }

    public class SheetView
    {
        public bool Protect { get; set; }
        public int RowCount { get; set; }
        public Cells Cells { get; } = new Cells();
        public Columns Columns { get; } = new Columns();

        public int ColumnCount
        {
            get { return Columns.Count; }
            set { Columns.Resize(value); }
        }
    }

    public class Cell
    {
        public object Value { get; set; }
    }

    public class Cells
    {
        private readonly Dictionary<string, Cell> mCells = new Dictionary<string, Cell>();

        public Cell this[int riRow, int riColumn]
        {
            get
            {
                string lsKey = riRow + "," + riColumn;
                if (!mCells.ContainsKey(lsKey))
                {
                    mCells[lsKey] = new Cell();
                }
                return mCells[lsKey];
            }
        }
    }

    public class Column
    {
        public int Index { get; internal set; }
        public object Tag { get; set; }
        public string Label { get; set; } = "";
    }

    public class Columns
    {
        private readonly List<Column> mColumns = new List<Column>();

        public int Count
        {
            get { return mColumns.Count; }
        }

        /// <summary>Tag 로 열을 찾는다 (없으면 null)</summary>
        public Column this[string rsTag]
        {
            get { return mColumns.Find(c => Convert.ToString(c.Tag) == rsTag); }
        }

        public Column Get(int riIndex)
        {
            return mColumns[riIndex];
        }

        internal void Resize(int riCount)
        {
            while (mColumns.Count < riCount)
            {
                mColumns.Add(new Column { Index = mColumns.Count });
            }
            mColumns.RemoveRange(riCount, mColumns.Count - riCount);
        }
    }
}
