/*
 * Works against the MariaDB databases MESSAGE and SUREMSG, each reached by a user of the same
 * name. The message tests load connection values from setting.xml into FnMessage's static fields.
 * The SMS test sets FunctionLibrary's SQLOLEDB-style string instead. Each test clears its table
 * first, so rows can be counted exactly.
 */
using System;
using System.Threading;
using MySqlConnector;
using Xunit;

namespace Common.Tests
{
    /// <summary>MariaDB (test.sh 가 띄움) 에 쪽지와 SMS 를 쌓는다</summary>
    public class MessageTests
    {
        private static MySqlConnection Open(string rsDb)
        {
            MySqlConnection lConn = new MySqlConnection("Server=127.0.0.1;User ID=" + rsDb + ";Password=YOUR_PASSWORD;Database=" + rsDb);
            lConn.Open();
            return lConn;
        }

        private static void UseSetting()
        {
            SettingTests.InstallSetting();
            // GetConnStrwithLIB with ServerKIND 1 gives MESSAGE as the catalog, as SettingTests
            // checks.
            clsConst lInfo = new Loadifno().GetConnStrwithLIB();
            FnMessage.msServer = lInfo.DATASOURCE;
            FnMessage.msServerID = lInfo.USERID;
            FnMessage.msServerPwd = lInfo.PASSWORD;
            FnMessage.msCatalog = lInfo.CATEGORY;
        }

        [Fact]
        public void SendMessageTextStoresMessageAndLinesOnce()
        {
            UseSetting();
            using (MySqlConnection lConn = Open("MESSAGE"))
            {
                new MySqlCommand("DELETE FROM T_MESSAGE; DELETE FROM T_MESGTEXT", lConn).ExecuteNonQuery();
                while (DateTime.Now.Millisecond > 500) Thread.Sleep(10);
                // The wait above leaves at least half a second before the next second starts, so
                // the two sends below most likely share one clock second. They must leave one
                // message row and one set of lines.
                string lsToday = DateTime.Now.ToString("yyyyMMdd");

                for (int i = 0; i < 2; i++)
                {
                    FnMessage.sendMessageText("200200", "경리부", "100100", "총무부", "전표신규", new[] { "첫째 줄", "둘째 줄" }, "123456");
                }

                using (MySqlDataReader lReader = new MySqlCommand("SELECT MESSAGID, SENDDECD, RECEDECD, SENDNAME, RECENAME, HEADER, INSTSANO, INSTDATE FROM T_MESSAGE", lConn).ExecuteReader())
                {
                    Assert.True(lReader.Read());
                    Assert.Equal(lsToday, lReader.GetString(0).Substring(0, 8));
                    // The third and fourth arguments land in the SEND columns and the first two in
                    // the RECE columns, so SENDDECD is 100100 and RECEDECD is 200200.
                    Assert.Equal(new object[] { "100100", "200200", "총무부", "경리부", "전표신규", "123456", lsToday },
                                 new object[] { lReader[1], lReader[2], lReader[3], lReader[4], lReader[5], lReader[6], lReader[7] });
                    Assert.False(lReader.Read());
                }
                using (MySqlDataReader lReader = new MySqlCommand("SELECT SEQUENCE, MESGTEXT FROM T_MESGTEXT ORDER BY SEQUENCE", lConn).ExecuteReader())
                {
                    Assert.True(lReader.Read());
                    Assert.Equal("첫째 줄", lReader.GetString(1));
                    Assert.True(lReader.Read());
                    // Lines are numbered in order of the array, so the second line has SEQUENCE 2.
                    Assert.Equal(2, lReader.GetInt32(0));
                    Assert.Equal("둘째 줄", lReader.GetString(1));
                    Assert.False(lReader.Read());
                }
            }
        }

        [Fact]
        public void ConnectionWithWrongPasswordThrows()
        {
            UseSetting();
            FnMessage.msServerPwd = "wrong";
            // The driver's error must surface as exactly Exception.
            Assert.Throws<Exception>(() => FnMessage.Connection());
        }

        [Fact]
        public void SendSMSMessageQueuesRow()
        {
            // Under the OleDb stub, the ,3306 after the host becomes the port, and no case reads
            // Provider or OLEDB.NET, so they are skipped.
            FunctionLibrary.msSMSConnectionString = "Provider=SQLOLEDB;Data Source=127.0.0.1,3306;User ID=SUREMSG;Password=YOUR_PASSWORD;Initial Catalog=SUREMSG;OLEDB.NET=true";
            using (MySqlConnection lConn = Open("SUREMSG"))
            {
                new MySqlCommand("DELETE FROM SUREMSG", lConn).ExecuteNonQuery();

                Assert.Equal(1, FunctionLibrary.SendSMSMessage("배치 오류", "010-1234-5678", null));

                using (MySqlDataReader lReader = new MySqlCommand("SELECT CALLPHONE, REQPHONE, MSG, SENDNAME, KIND FROM SUREMSG", lConn).ExecuteReader())
                {
                    Assert.True(lReader.Read());
                    // Dashes are stripped from the phone number and REQPHONE is empty. SENDNAME
                    // and KIND come out as Error batch and M.
                    Assert.Equal(new object[] { "01012345678", "", "배치 오류", "Error batch", "M" },
                                 new object[] { lReader[0], lReader[1], lReader[2], lReader[3], lReader[4] });
                    Assert.False(lReader.Read());
                }

                // 보낸 뒤 닫은 연결은 풀에서 다시 쓰여, 이 연결과 합쳐 둘만 남는다
                FunctionLibrary.SendSMSMessage("배치 오류", "010-1234-5678", null);
                // MariaDB returns COUNT(*) as a 64-bit value, hence 2L.
                Assert.Equal(2L, new MySqlCommand("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE USER = 'SUREMSG'", lConn).ExecuteScalar());
            }
        }
    }
}
