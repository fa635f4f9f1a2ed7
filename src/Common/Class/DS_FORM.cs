/*
 * Fills a ComboBox from a DataTable with entries shaped "[key] value", the key right-aligned to
 * riPadLen; an optional leading "all" entry has a blank key, and a row whose trimmed key equals
 * rsSelectVal becomes selected.
 */
using System;
using System.Windows.Forms;
using System.Data;


namespace Common
{
    public class DS_FORM
    {
        public static void SetCombo(ComboBox cbo, DataTable dt, string rsKey, string rsValue, bool rbAll, string rsSelectVal, int riPadLen = 4)
        {
            cbo.Items.Clear();
            if (rbAll) //전체콜드 있다면.
            {
                cbo.Items.Add("[" + "".PadRight(riPadLen, ' ') + "] 전체");
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // With riPadLen 4, key "7" and value "Name" the entry is "[   7] Name".
                cbo.Items.Add("[" + dt.Rows[i][rsKey].ToString().Trim().PadLeft(riPadLen, ' ') + "] " + dt.Rows[i][rsValue].ToString().Trim());
                if (rsSelectVal == dt.Rows[i][rsKey].ToString().Trim())
                {
                    // If several rows match, the last one stays selected.
                    cbo.SelectedIndex = cbo.Items.Count - 1;
                }
            }

        }

       
    }
}
