/*
 * Holds the logged-in user's profile in one static instance, LOGIN.USER_INFO, shared by all code
 * in the process.
 */
using System.Data.OleDb;
using log4net;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.SqlClient;
using FarPoint.Win.Spread;
using CommonVB;

namespace Common
{
    public class LOGIN
    {
        public static STU_UserInfo USER_INFO = new STU_UserInfo();
    }

    public class STU_UserInfo
    {
        public string UserID = "";
        public string UserNM = "";
        public string UserDEPT = "";
        public string UserDEPTNM = "";
        public string UserLEVEL = "";
        public string UserCOMP = "";
        /// <summary>
        /// These flags default to false, so a profile that was never filled grants none of them.
        /// </summary>
        public bool UserBoss = false;
        public bool UserBossTOP = false;
        public bool GasolineCHK = false;
        public float SpreadHeight= 20;
    }
}
