/*
 * Reads and writes string values under a fixed subkey of HKEY_LOCAL_MACHINE\SOFTWARE, with the
 * caller's root name appended as a further subkey.
 */
using System;
using System.Data;
using System.Data.OleDb;
using log4net;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace Common
{
    public class CommonConst
    {

    }

    public static class RegistryInfo
    {
        /// <summary>
        /// 레지스트리 값 불러오기
        /// </summary>
        /// <param name="rsRoot"> 제품코드 </param>
        /// <param name="regVal"> 레지스트리 이름 </param>
        public static string ReadRegistry(string rsRoot, string regVal)
        {
            // The key is opened read-only (false), so a lookup needs no write access. A missing
            // key or value returns an empty string instead of throwing.
            Microsoft.Win32.RegistryKey objRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\FENBETO Program\\" + rsRoot, false);
            
            if (objRegKey == null)
                return "";

            if (null != objRegKey.GetValue(regVal))
            {
                return Convert.ToString(objRegKey.GetValue(regVal));
            }
            else
            {
                return "";
            }
        }

        public static void WriteRegistry(string rsRoot, string rsKeyname, string rsKeyValue)
        {
            // CreateSubKey opens the key if it exists and creates it otherwise, so a first write
            // works. The call needs rights to write under LocalMachine.
            Microsoft.Win32.RegistryKey objRegKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\FENBETO Program\\" + rsRoot, RegistryKeyPermissionCheck.ReadWriteSubTree);
            objRegKey.SetValue(rsKeyname, rsKeyValue, RegistryValueKind.String);
        }
    }
}
