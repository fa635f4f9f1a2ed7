/*
 * Wraps the Win32 OutputDebugString call so text reaches an attached debugger or debug-output
 * viewer.
 */
using System.Runtime.InteropServices;

namespace Common
{
    public static class Log
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public extern static void OutputDebugString(string message);

        public static void DebugString(string str)
        {
            OutputDebugString(str);
        }
    }
}
