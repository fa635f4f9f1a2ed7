/*
 * Stores a message in a SQL Server database through OLE DB, as one T_MESSAGE header row plus one
 * T_MESGTEXT row per text line. FnMessage keeps a static connection and a single static command
 * that every call reuses. The msServer, msServerID, msServerPwd and msCatalog fields must
 * therefore be set before the first send. sendMessageText opens the connection when needed, checks
 * whether the generated message ID already exists, and inserts the header and text lines only when
 * it does not. Any exception inside sendMessageText is caught and dropped, so the caller returns
 * normally whether or not anything was stored.
 */
using System.Data.OleDb;

using System;
using System.Data;
using System.Windows.Forms;


namespace Common
{
    public static class FnMessage
    {
        /// <summary>
        /// This is null until the first send. Connection replaces it with a new object each time it
        /// runs.
        /// </summary>
        public static OleDbConnection oleDbCn;
        /// <summary>
        /// One command object is reused for every statement. Its parameter list is cleared before
        /// each statement is built, so no values carry over between statements.
        /// </summary>
        public static OleDbCommand oleDbCmd = new OleDbCommand();

        public static string msServer = "";
        public static string msServerID = "";
        public static string msServerPwd = "";
        public static string msCatalog = "";

        /// <summary>
        /// Builds a SQLOLEDB connection string from the four static fields and opens it, replacing
        /// any earlier connection object. An open failure is rethrown as a plain Exception that
        /// carries only the original message.
        /// </summary>
        public static void Connection()
        {
            oleDbCn = new OleDbConnection();
            try
            {
                oleDbCn.ConnectionString = "Provider=SQLOLEDB;Data Source=" + msServer +
                                                         ";User ID=" + msServerID +
                                                         ";Password=" + msServerPwd +
                                                         ";Initial Catalog=" + msCatalog + ";OLEDB.NET=true";
                oleDbCn.Open();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public static void sendMessageText(string rsTargetDECD, //수신인 부서코드, (공통)
                                           string rsTargetDENM, //수신인 부서명, (공통)
                                           string rsSendDECD,   //발신인 부서코드, (공통)
                                           string rsSendDENM,   //발신인 부서명, (공통)
                                           string rsHeader,     //헤드라인  (전표신규 : 전표신규, 결재진행중 : 결재진행중, 결재완료 : 품의완료, 결재반려 : 품의반려 )
                                           string[] rsMessageText,  // 문구
                                           string rsEmpNo        // 사번
                                          )
        {
            string lsCurDate;
            string lsCurTime;
            string lsMessageID;
            lsCurDate = DateTime.Now.ToString("yyyyMMdd");
            lsCurTime = DateTime.Now.ToString("HHmmss");
            // The message ID is the yyyyMMdd date, then the HHmmss time, then the sender
            // department code, then the recipient code. For example, at 14:05:09 the time part is
            // 140509. Two sends between the same pair of departments within the same second
            // produce the same ID.
            lsMessageID = lsCurDate + lsCurTime + rsSendDECD + rsTargetDECD;


            try
            {
                string SQL = "";
                OleDbParameter objParam;
                /*DB접속*/
                if (oleDbCn == null) { Connection(); }
                // Reconnects when no connection was ever made or the connection is no longer open.
                // The null check runs first, so State is never read on a null reference.
                if (oleDbCn.State != ConnectionState.Open) { Connection(); }

                oleDbCmd.Connection = oleDbCn;
                oleDbCmd.CommandType = CommandType.Text;

                #region 데이터 존재 검사
                SQL = "";
                SQL += " SELECT COUNT(*) " + System.Environment.NewLine;
                SQL += "   FROM T_MESSAGE" + System.Environment.NewLine;
                SQL += "  WHERE 1=1 " + System.Environment.NewLine;
                SQL += "    AND MESSAGID = ? " + System.Environment.NewLine;


                /*구분값 세팅*/
                oleDbCmd.Parameters.Clear();
                // OLE DB binds ? markers by position, not by name, so this single parameter fills
                // the one MESSAGID placeholder.
                objParam = new OleDbParameter("param1", OleDbType.VarChar, 24); objParam.Value = lsMessageID; oleDbCmd.Parameters.Add(objParam);

                /*적용*/
                oleDbCmd.CommandText = SQL;
                // A timeout of 0 lets the query wait without limit.
                oleDbCmd.CommandTimeout = 0;
                OleDbDataAdapter odaTable = new OleDbDataAdapter(oleDbCmd);

                /*쿼리확인*/
                DataTable dtTable = new DataTable();
                odaTable.Fill(dtTable);

                #endregion

                // COUNT(*) always returns exactly one row, so Rows[0][0] exists. A nonzero count
                // means this ID is already stored, and the header and all text lines are skipped.
                if (Convert.ToInt32(dtTable.Rows[0][0].ToString()) == 0)
                {
                    SQL = "";
                    SQL += "INSERT INTO T_MESSAGE";
                    SQL += "                   (";
                    SQL += "                    MESSAGID, SENDDECD, RECEDECD, RCHECKOK, ISRETURN,";
                    SQL += "                    RETURNID, ISREPLYY, LIMIDTTM, INSTDATE, INSTTIME,";
                    SQL += "                    INSTSANO, CHCKDATE, CHCKTIME, CHCKSANO, ISURGENT,";
                    SQL += "                    SENDNAME, RECENAME, HEADER  , MGTYPE";
                    SQL += "                   )";
                    SQL += "         VALUES";
                    SQL += "                   ( ?,?,?,?,?,";
                    SQL += "                     ?,?,?,?,?,";
                    SQL += "                     ?,?,?,?,?,";
                    SQL += "                     ?,?,?,?";
                    SQL += "                   )";
                    /*구분값 세팅*/
                    /* #  pt_message  #*/
                    oleDbCmd.Parameters.Clear();
                    // Parameters are added in the same order as the column list above, because
                    // position decides which column each value lands in, not the param names.
                    // Reordering one list without the other shifts values into the wrong columns.
                    objParam = new OleDbParameter("param1", OleDbType.VarChar, 24); objParam.Value = lsMessageID; oleDbCmd.Parameters.Add(objParam); //메시지ID
                    objParam = new OleDbParameter("param2", OleDbType.VarChar, 6); objParam.Value = rsSendDECD; oleDbCmd.Parameters.Add(objParam); //발신부서
                    objParam = new OleDbParameter("param3", OleDbType.VarChar, 6); objParam.Value = rsTargetDECD; oleDbCmd.Parameters.Add(objParam); //수신부서
                    // The check, return, reply, receipt and urgency fields are all written as
                    // empty strings when the message is created.
                    objParam = new OleDbParameter("param4", OleDbType.VarChar, 1); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //접수확인여부
                    objParam = new OleDbParameter("param5", OleDbType.VarChar, 1); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //반송여부
                    objParam = new OleDbParameter("param6", OleDbType.VarChar, 24); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //반송시키기를 했을 경우 MEssageid를 Setting
                    objParam = new OleDbParameter("param7", OleDbType.VarChar, 1); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //답신요청여부
                    // The deadline is 18:00:00 on the day three days after now, written as
                    // yyyyMMdd followed by 180000. Every message sent during the same day gets the
                    // same deadline.
                    objParam = new OleDbParameter("param8", OleDbType.VarChar, 14); objParam.Value = DateTime.Now.AddDays(3).ToString("yyyyMMdd") + "180000"; oleDbCmd.Parameters.Add(objParam); //전송기한일시
                    objParam = new OleDbParameter("param9", OleDbType.VarChar, 8); objParam.Value = lsCurDate; oleDbCmd.Parameters.Add(objParam); //전송일자
                    objParam = new OleDbParameter("param10", OleDbType.VarChar, 6); objParam.Value = lsCurTime; oleDbCmd.Parameters.Add(objParam); //전송시간
                    objParam = new OleDbParameter("param11", OleDbType.VarChar, 6); objParam.Value = rsEmpNo; oleDbCmd.Parameters.Add(objParam); //전송자
                    objParam = new OleDbParameter("param12", OleDbType.VarChar, 8); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //접수일자
                    objParam = new OleDbParameter("param13", OleDbType.VarChar, 6); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //접수시간
                    objParam = new OleDbParameter("param14", OleDbType.VarChar, 6); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //접수자
                    objParam = new OleDbParameter("param15", OleDbType.VarChar, 1); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //긴급여부
                    objParam = new OleDbParameter("param16", OleDbType.VarChar, 30); objParam.Value = rsSendDENM; oleDbCmd.Parameters.Add(objParam); //전송처이름
                    objParam = new OleDbParameter("param17", OleDbType.VarChar, 30); objParam.Value = rsTargetDENM; oleDbCmd.Parameters.Add(objParam); //접수처이름
                    // The header is bound as a VarChar of size 4.
                    objParam = new OleDbParameter("param18", OleDbType.VarChar, 4); objParam.Value = rsHeader; oleDbCmd.Parameters.Add(objParam); //헤드라인
                    objParam = new OleDbParameter("param19", OleDbType.VarChar, 10); objParam.Value = ""; oleDbCmd.Parameters.Add(objParam); //메신저 관련 항목

                    oleDbCmd.Connection = oleDbCn;
                    oleDbCmd.CommandText = SQL;
                    // The header row is written before any text row, so text lines are inserted
                    // only after their message ID has been stored.
                    oleDbCmd.ExecuteNonQuery();

                    // Writes one text row per array element. An empty array stores the header with
                    // no text lines.
                    for (int i = 0; i < rsMessageText.Length; i++)
                    {
                        SQL = "";
                        SQL += "INSERT INTO T_MESGTEXT";
                        SQL += "                   (";
                        SQL += "                    MESAGID2, SEQUENCE, MESGTEXT, INSTDATE, INSTTIME,";
                        SQL += "                    INSTSANO";
                        SQL += "                   )";
                        SQL += "         VALUES";
                        SQL += "                   ( ?,?,?,?,?,";
                        SQL += "                     ?         ";
                        SQL += "                   )";
                        /*구분값 세팅*/
                        /* #  쪽지 내용  #*/
                        oleDbCmd.Parameters.Clear();
                        objParam = new OleDbParameter("param1", OleDbType.VarChar, 24); objParam.Value = lsMessageID; oleDbCmd.Parameters.Add(objParam);
                        // SEQUENCE counts from 1, so the first line is stored as 1 and the third
                        // as 3.
                        objParam = new OleDbParameter("param2", OleDbType.Integer);     objParam.Value = (i + 1); oleDbCmd.Parameters.Add(objParam);
                        // Each line is bound as a VarChar of size 120.
                        objParam = new OleDbParameter("param3", OleDbType.VarChar, 120); objParam.Value = rsMessageText[i]; oleDbCmd.Parameters.Add(objParam);
                        objParam = new OleDbParameter("param4", OleDbType.VarChar, 8); objParam.Value = lsCurDate; oleDbCmd.Parameters.Add(objParam);
                        objParam = new OleDbParameter("param5", OleDbType.VarChar, 6); objParam.Value = lsCurTime; oleDbCmd.Parameters.Add(objParam);
                        objParam = new OleDbParameter("param6", OleDbType.VarChar, 6); objParam.Value = rsEmpNo; oleDbCmd.Parameters.Add(objParam);


                        // Connection and CommandText are set again on each pass so that the shared
                        // command runs this insert with the parameters just added.
                        oleDbCmd.Connection = oleDbCn;
                        oleDbCmd.CommandText = SQL;
                        oleDbCmd.ExecuteNonQuery();
                    }

                }

            }
            catch (Exception)
            {
            }
        }
    }



}
