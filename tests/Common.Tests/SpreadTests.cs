/*
 * Checks the FunctionLibrary helpers that read a Spread sheet: getText by column tag, and
 * ChangeToDataTable and ChangeMoveDataTable laying a DataTable out in sheet column order. It also
 * checks that saveSpreadToExcel writes an .xls file that NPOI reads back.
 */
using System;
using System.Data;
using System.IO;
using FarPoint.Win.Spread;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Common.Tests
{
    public class SpreadTests
    {
        /// <summary>
        /// Two columns are tagged NAME and AMT. The amounts are ints, so the Excel test can see
        /// numeric cells.
        /// </summary>
        private static FpSpread MakeSpread()
        {
            FpSpread lSpread = new FpSpread();
            SheetView lSheet = lSpread.ActiveSheet;
            lSheet.ColumnCount = 2;
            lSheet.RowCount = 2;
            lSheet.Columns.Get(0).Tag = "NAME";
            lSheet.Columns.Get(0).Label = "이름";
            lSheet.Columns.Get(1).Tag = "AMT";
            lSheet.Columns.Get(1).Label = "금액";
            lSheet.Cells[0, 0].Value = "홍길동";
            lSheet.Cells[0, 1].Value = 1500;
            lSheet.Cells[1, 0].Value = "김철수";
            lSheet.Cells[1, 1].Value = 20;
            return lSpread;
        }

        /// <summary>
        /// The columns come in a different order from the sheet's, with ETC unknown to it. The
        /// amount 10 carries spaces to show trimming.
        /// </summary>
        private static DataTable MakeTable()
        {
            DataTable lTable = new DataTable();
            lTable.Columns.Add("AMT");
            lTable.Columns.Add("ETC");
            lTable.Columns.Add("NAME");
            lTable.Rows.Add(" 10 ", "x", "가");
            lTable.Rows.Add("20", "y", "나");
            return lTable;
        }

        [Fact]
        public void GetTextByColumnId()
        {
            SheetView lSheet = MakeSpread().ActiveSheet;
            Assert.Equal("김철수", FunctionLibrary.getText(1, "NAME", lSheet));
            // The int 1500 comes back as the text 1500. A tag that no column has throws exactly
            // Exception.
            Assert.Equal("1500", FunctionLibrary.getText(0, "AMT", lSheet));
            Assert.Throws<Exception>(() => FunctionLibrary.getText(0, "NONE", lSheet));
        }

        [Fact]
        public void ChangeToDataTableFromRows()
        {
            DataTable lTable = MakeTable();
            // With a null table, the columns come from the rows' own table in its order. The rows
            // keep the NAME DESC order from Select, and values are copied untrimmed.
            DataTable lResult = FunctionLibrary.ChangeToDataTable(null, lTable.Select("ETC = 'y' OR ETC = 'x'", "NAME DESC"));
            Assert.Equal(new[] { "AMT", "ETC", "NAME" }, new[] { lResult.Columns[0].ColumnName, lResult.Columns[1].ColumnName, lResult.Columns[2].ColumnName });
            Assert.Equal(2, lResult.Rows.Count);
            Assert.Equal("나", lResult.Rows[0]["NAME"]);
            Assert.Equal(" 10 ", lResult.Rows[1]["AMT"]);
        }

        [Fact]
        public void ChangeTablesFollowSheetColumnOrder()
        {
            SheetView lSheet = MakeSpread().ActiveSheet;
            // The added third column, tagged MISSING, has no match in the table.
            lSheet.ColumnCount = 3;
            lSheet.Columns.Get(2).Tag = "MISSING";

            foreach (DataTable lResult in new[] { FunctionLibrary.ChangeToDataTable(MakeTable(), lSheet), FunctionLibrary.ChangeMoveDataTable(MakeTable(), lSheet) })
            {
                Assert.Equal("NAME", lResult.Columns[0].ColumnName);
                Assert.Equal("AMT", lResult.Columns[1].ColumnName);
                Assert.Equal("MISSING", lResult.Columns[2].ColumnName);
                // Columns follow the sheet, ETC is dropped, 10 loses its spaces and MISSING is
                // filled with an empty string.
                Assert.Equal(new object[] { "가", "10", "" }, lResult.Rows[0].ItemArray);
                Assert.Equal(new object[] { "나", "20", "" }, lResult.Rows[1].ItemArray);
            }

            // A blank tag makes the column take its index, 2, as its name.
            lSheet.Columns.Get(2).Tag = " ";
            Assert.Equal("2", FunctionLibrary.ChangeToDataTable(MakeTable(), lSheet).Columns[2].ColumnName);
        }

        [Fact]
        public void SaveSpreadToExcel()
        {
            FpSpread lSpread = MakeSpread();
            // Protect is set so the test can see saveSpreadToExcel clear it.
            lSpread.ActiveSheet.Protect = true;
            string lsDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            string lsPath = FunctionLibrary.saveSpreadToExcel(lSpread, lsDir, "매출 현황");

            Assert.False(lSpread.ActiveSheet.Protect);
            Assert.Matches(@"\\매출현황\d{14}\.xls$", lsPath);
            // The returned path is joined with backslashes, as matched above. They are turned into
            // / to open the file here.
            using (FileStream lStream = File.OpenRead(lsPath.Replace('\\', '/')))
            {
                ISheet lSheet = new HSSFWorkbook(lStream).GetSheetAt(0);
                Assert.Equal("이름", lSheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("금액", lSheet.GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal("홍길동", lSheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal(1500, lSheet.GetRow(1).GetCell(1).NumericCellValue);
                Assert.Equal("김철수", lSheet.GetRow(2).GetCell(0).StringCellValue);
                // LastRowNum is zero-based, so 2 means the label row plus two data rows.
                Assert.Equal(2, lSheet.LastRowNum);
            }
        }
    }
}
