/*
 * Holds two status-bar labels in static fields and sets their text; both must be assigned before
 * either setter runs, or it throws NullReferenceException.
 */
using System.Windows.Forms;

namespace Common
{
    public class DS_StatusBar
    {
        public static ToolStripStatusLabel MAIN_StatusBar;
        public static ToolStripStatusLabel MAIN_StatusTimeBar;

        public static void setTextStatusBar(string rsMSg)
        {
            MAIN_StatusBar.Text = rsMSg; 
        }

        public static void setTextStatusTimeBar(string rsMSg)
        {
            MAIN_StatusTimeBar.Text = rsMSg;  
        }
    }
}
