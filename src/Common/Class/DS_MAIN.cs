/*
 * Exposes the main form and its tab control as static fields for global access.
 */
using System.Windows.Forms;

namespace Common
{
    public class DS_MAIN
    {
        public static Form MAIN_FORM;
        public static TabControl MAIN_TABCTRL;
    }
}
