/*
 * Copies the connection settings returned by Loadifno into FnMessage's static fields, then sends
 * the first two command-line arguments as a two-line message and prints them to the console.
 */
using System;
using Common;

namespace Example
{
    /// <summary>
    /// 라이브러리 사용 예: setting.xml 의 DB 정보로 총무부(100100)에서 경리부(200200)로 두 줄짜리 쪽지를 보낸다
    /// </summary>
    public static class Program
    {
        public static void Main(string[] rsArgs)
        {
            clsConst lInfo = new Loadifno().GetConnStrwithLIB();
            // These static fields are set before sendMessageText, which is called afterwards.
            FnMessage.msServer = lInfo.DATASOURCE;
            FnMessage.msServerID = lInfo.USERID;
            FnMessage.msServerPwd = lInfo.PASSWORD;
            FnMessage.msCatalog = lInfo.CATEGORY;

            // Needs at least two arguments; otherwise indexing throws IndexOutOfRangeException.
            string[] lsText = { rsArgs[0], rsArgs[1] };
            FnMessage.sendMessageText("200200", "경리부", "100100", "총무부", "전표신규", lsText, "123456");

            Console.WriteLine("sent to 200200 경리부 from 100100 총무부 via " + lInfo.DATASOURCE + "/" + lInfo.CATEGORY + ":");
            foreach (string lsLine in lsText)
            {
                Console.WriteLine("  " + lsLine);
            }
        }
    }
}
