/*
 * Checks the item text and selection from DS_FORM.SetCombo, the two DS_StatusBar setters, and that
 * Log.DebugString runs without throwing.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Common.Tests
{
    public class FormTests
    {
        [Fact]
        public void SetComboListsRowsAndSelectsKey()
        {
            DataTable lTable = new DataTable();
            lTable.Columns.Add("CD");
            lTable.Columns.Add("NM");
            lTable.Rows.Add("10", " 총무부 ");
            lTable.Rows.Add("20", "경리부");
            ComboBox lCombo = new ComboBox();

            DS_FORM.SetCombo(lCombo, lTable, "CD", "NM", true, "20");
            // Codes are right-aligned in four places and names are trimmed. The leading 전체 item
            // has a blank code, so key 20 sits at index 2.
            Assert.Equal(new object[] { "[    ] 전체", "[  10] 총무부", "[  20] 경리부" }, new object[] { lCombo.Items[0], lCombo.Items[1], lCombo.Items[2] });
            Assert.Equal(2, lCombo.SelectedIndex);

            // Passing 3 narrows the code to three places. Without the 전체 item, only the two rows
            // remain.
            DS_FORM.SetCombo(lCombo, lTable, "CD", "NM", false, "10", 3);
            Assert.Equal(2, lCombo.Items.Count);
            Assert.Equal("[ 10] 총무부", lCombo.SelectedItem);
        }

        [Fact]
        public void StatusBarSetters()
        {
            DS_StatusBar.MAIN_StatusBar = new ToolStripStatusLabel();
            DS_StatusBar.MAIN_StatusTimeBar = new ToolStripStatusLabel();
            DS_StatusBar.setTextStatusBar("조회 완료");
            DS_StatusBar.setTextStatusTimeBar("12:00");
            Assert.Equal("조회 완료", DS_StatusBar.MAIN_StatusBar.Text);
            Assert.Equal("12:00", DS_StatusBar.MAIN_StatusTimeBar.Text);
        }

        [Fact]
        public void DebugStringRuns()
        {
            Log.DebugString("debug");
        }
    }
}
