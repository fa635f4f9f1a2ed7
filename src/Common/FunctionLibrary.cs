/*
 * Gathers static helpers shared across the application: inserting a message row over OLE DB,
 * reading and formatting values, padding strings, exporting a FarPoint spread to Excel,
 * downloading over FTP, capturing web pages as images and reshaping DataTables to match spread
 * columns. The Capture overloads form a chain: the string-extension overloads map the extension to
 * an ImageFormat and call the worker overloads, which render the page in a WebBrowser, slice the
 * bitmap into pages and save each through rename so existing files are not overwritten. Logging
 * goes through the shared static log4net logger, and sbAddLog also echoes messages into a TextBox.
 * Several methods swallow exceptions and return empty or partial results, so callers must check
 * what comes back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Data;
using System.Data.OleDb;

using log4net;
using log4net.Config;

using CommonVB;
using FarPoint.Win.Spread;


using Common.Properties;


namespace Common
{
    public static class FunctionLibrary
    {
        /// <summary>
        /// Log4net logger named after FunctionLibrary; sbAddLog and the Capture overloads write
        /// through it at Info level.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Base URL that sbGetServerToLocal prefixes to the requested file name; being public and
        /// mutable, callers can repoint it before downloading.
        /// </summary>
        public static string msSourceFTPIP = "ftp://203.0.113.10";
        private const string msSourceFTPID = "YOUR_FTP_ID";
        private const string msSourceFTPPWD = "YOUR_FTP_PASSWORD";

        /// <summary>
        /// Separator line that sbAddLog writes before or after a message when asked.
        /// </summary>
        private const string msLineBoldDep = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

        public const int miSpreadRowHeight = 22;

        /// <summary>
        /// Read by SendSMSMessage on each call; as a public static field, a change affects every
        /// later send.
        /// </summary>
        public static string msSMSConnectionString = "Provider=SQLOLEDB;Data Source=10.1.1.205,1486;User ID=SUREMSG;Password=YOUR_PASSWORD;Initial Catalog=SUREMSG;OLEDB.NET=true";

        /// <summary>
        /// Inserts one pending message row and returns the affected row count, 1 on success and 0
        /// when anything fails. A database error shows a MessageBox, which blocks the calling
        /// thread until dismissed, and still returns 0.
        /// </summary>
        public static int SendSMSMessage(string rsMessage, string rsPhoneNo, string rsSendPhoneNo)
        {

            int retValue = 0;
            try
            {
                OleDbConnection m_OleDbConn = new OleDbConnection();

                m_OleDbConn.ConnectionString = msSMSConnectionString;

                OleDbCommand m_LoadCmd = new OleDbCommand();
                try
                {
                    m_OleDbConn.Open();

                    string strSQL = "";

                    strSQL += "INSERT INTO SUREMSG ";
                    strSQL += "                   (";
                    strSQL += "                    USERCODE ,"; 
                    strSQL += "                    INTIME ,"; 
                    strSQL += "                    REQTIME ,"; 
                    strSQL += "                    CALLPHONE ,"; 
                    strSQL += "                    SENDNAME ,"; 
                    strSQL += "                    REQPHONE ,"; 
                    strSQL += "                    MSG ,"; 
                    strSQL += "                    RESULT ,"; 
                    strSQL += "                    KIND ";
                    strSQL += "                   )";
                    strSQL += "         VALUES";
                    strSQL += "                   (";
                    strSQL += "                    'YOUR_USERCODE' ,";
                    // INTIME is the local time when the command is built, as a 14-digit
                    // yyyyMMddHHmmss string.
                    strSQL += "                    '" + DateTime.Now.ToString("yyyyMMddHHmmss") + "' ,";
                    strSQL += "                    '00000000000000' ,";
                    // OLE DB binds ? placeholders by position, not by name, so the three
                    // AddWithValue calls below must stay in the order CALLPHONE, REQPHONE, MSG.
                    strSQL += "                    ? ,";
                    strSQL += "                    'Error batch' ,";
                    strSQL += "                    ? ,";
                    strSQL += "                    ? ,";
                    strSQL += "                    '0' ,";
                    strSQL += "                    'M'";
                    strSQL += "                   )";
             
                    m_LoadCmd.Connection = m_OleDbConn;
                    m_LoadCmd.CommandText = strSQL;
                    // Dashes are stripped from the recipient, so "12-34-56" is stored as "123456";
                    // a null rsPhoneNo throws here and lands in the catch below.
                    m_LoadCmd.Parameters.AddWithValue("@CALLPHONE", rsPhoneNo.Replace("-", ""));
                    // A null sender number or message is stored as an empty string rather than
                    // DBNull.
                    m_LoadCmd.Parameters.AddWithValue("@REQPHONE", rsSendPhoneNo ?? "");
                    m_LoadCmd.Parameters.AddWithValue("@MSG", rsMessage ?? "");

                    retValue = m_LoadCmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Error : " + e.Message);
                }
                finally
                {
                    m_LoadCmd.Dispose();
                    // Runs even after an error, so the command is disposed and the connection
                    // closed on every path through the inner try.
                    m_OleDbConn.Close();
                }

                return retValue;
            }
            catch
            {
                // Reached only for failures outside the inner try, such as while creating or
                // configuring the connection.
                return retValue;
            }
        }

        /// <summary>
        /// Returns the cell value at riRow in the column looked up by rsColID, as a string; an
        /// unknown column or an empty cell, whose Value is null, throws.
        /// </summary>
        public static string getText(int riRow, string rsColID, SheetView spdSheet)
        {
            try
            {
                return spdSheet.Cells[riRow, spdSheet.Columns[rsColID].Index].Value.ToString();
            }
            catch(Exception ex)
            {
                // Rethrows as a plain Exception carrying only the message, so callers see neither
                // the original type nor its stack trace.
                throw new Exception(ex.Message);
                
            }
        }

        /// <summary>
        /// Appends a minute-resolution timestamped line to the TextBox and logs the untimestamped
        /// message at Info; the optional flags frame it with separator lines, start line first, end
        /// line last.
        /// </summary>
        public static void sbAddLog(string rsLogMsg, TextBox rTxtBox, bool rbAppendStartBold = false, bool rbAppendEndBold = false)
        {
            string lsMsg = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "] " + rsLogMsg;
            if (rbAppendStartBold) rTxtBox.AppendText(msLineBoldDep + Environment.NewLine);
            rTxtBox.AppendText(lsMsg + Environment.NewLine);
            logger.Info(rsLogMsg);
            if (rbAppendEndBold) rTxtBox.AppendText(msLineBoldDep + Environment.NewLine);
        }

        /// <summary>
        /// yyyyMMdd (20170101) -> yyyy-MM-dd (2017-01-01)
        /// </summary>
        /// <param name="rsDate"></param>
        /// <returns></returns>
        public static string FormatStringToDate(string rsDate)
        {
            // Only the empty string returns early; null reaches ParseExact and throws
            // ArgumentNullException, and text not matching yyyyMMdd throws FormatException.
            if (rsDate == "")
            {
                return "";
            }
            else
            {
                // The null provider means the current culture is used for both parsing and
                // formatting.
                return DateTime.ParseExact(rsDate, "yyyyMMdd", null).ToString("yyyy-MM-dd");
            }
        }
        
        /// <summary>
        /// HHmmss (141049) -> HH:mm:ss (14:10:49)
        /// </summary>
        /// <param name="rsTime"></param>
        /// <returns></returns>
        public static string FormatStringToTime(string rsTime)
        {
            // As with dates, only "" returns early; null or text not matching HHmmss throws.
            if (rsTime == "")
            {
                return "";
            }
            else
            {
                return DateTime.ParseExact(rsTime, "HHmmss", null).ToString("HH:mm:ss");
            }
        }

        /// <summary>
        /// Fits rsVal to riLen units as measured by clsCommonVB.LengthH, cutting longer text and
        /// padding shorter text with trailing spaces. For example, if LengthH reports 2 and riLen
        /// is 5, three spaces are appended.
        /// </summary>
        public static string MakeSpaceLen(string rsVal, int riLen)
        {
            try
            {
                int iOriginLen = clsCommonVB.LengthH(rsVal);
                if (iOriginLen > riLen)
                {
                    // Keeps the first riLen characters; if riLen exceeds the character count,
                    // Substring throws and the catch returns rsVal unchanged.
                    rsVal = rsVal.Substring(0, riLen);
                }
                else
                {
                    // Each pass adds one space and shrinks riLen, so exactly riLen minus the
                    // original length spaces are added.
                    while (riLen - iOriginLen > 0)
                    {
                        rsVal += " ";
                        riLen--;
                    }
                }
            }
            catch
            {
                return rsVal;
            }

            return rsVal;

        }
        
        /// <summary>
        /// Same fitting as MakeSpaceLen, but shorter text is padded on the left, right-aligning it;
        /// longer text still keeps its first riLen characters.
        /// </summary>
        public static string MakeSpaceLenL(string rsVal, int riLen)
        {
            try
            {
                int iOriginLen = clsCommonVB.LengthH(rsVal);
                if (iOriginLen > riLen)
                {
                    rsVal = rsVal.Substring(0, riLen);
                }
                else
                {
                    while (riLen - iOriginLen > 0)
                    {
                        rsVal = " " + rsVal;
                        riLen--;
                    }
                }
            }
            catch
            {
                return rsVal;
            }

            return rsVal;
        }
        
        /// <summary>
        /// Returns true when the value parses as a double or, failing that, as a bool, so "True"
        /// and "false" also count; null returns false.
        /// </summary>
        public static bool IsNumeric(object expression)
        {
            if(expression == null)
               return false;

            double number;
            System.Globalization.CultureInfo ci; 
            if (expression is string)
            {
                // Text starting with "$" is parsed with en-US rules so the dollar sign is accepted
                // as a currency symbol; all other text uses the invariant culture.
                if(((string)expression).StartsWith("$"))   // $로 시작하는 스트링인지 조사
                    ci = new System.Globalization.CultureInfo("en-US");
                else
                    ci = System.Globalization.CultureInfo.InvariantCulture;
                if(double.TryParse((string)expression, System.Globalization.NumberStyles.Any, 
                   ci, out number)) return true;
            }
            else
            {
                // Non-string values go through ToString and are parsed under the current culture
                // with default number styles.
                if(double.TryParse(expression.ToString(), out number)) return true;
            }
             
            bool b;
            // Fallback for both branches: text equal to "True" or "False", in any letter case, is
            // accepted.
            if(bool.TryParse(expression.ToString(), out b)) return true;

            return false;
        }

        /// <summary>
        /// Saves the active sheet as an .xls file named rsFileName without spaces plus a 14-digit
        /// timestamp and returns the full path, or "" if saving fails; "Daily Report" in C:\Out
        /// becomes C:\Out\DailyReport, then the timestamp and .xls.
        /// </summary>
        public static string saveSpreadToExcel(FpSpread spd, string rsPath, string rsFileName)
        {
            DirectoryInfo di = new DirectoryInfo(rsPath);

            // The folder is created outside the try, so a failure here reaches the caller instead
            // of returning "".
            if (!di.Exists)
            {
                di.Create();
            }

            try
            {
                string lsToday = "";
                rsFileName = rsFileName.Replace(" ", "");
                // Sheet protection is turned off before export and left off afterwards.
                spd.ActiveSheet.Protect = false;

                lsToday = DateTime.Now.ToString("yyyyMMddHHmmss");

                spd.SaveExcel(rsPath + @"\" + rsFileName + lsToday + ".xls", FarPoint.Win.Spread.Model.IncludeHeaders.ColumnHeadersCustomOnly);

                return rsPath + @"\" + rsFileName + lsToday + ".xls";
            }
            catch (Exception ex)
            {
                return "";
            }

        }

        /// <summary>
        /// Downloads rsFileName from the FTP base URL into rsLocalPath\rsLocalFileName, copying the
        /// response in 2048-byte chunks; any failure is rethrown as a plain Exception with only the
        /// message.
        /// </summary>
        public static void sbGetServerToLocal(string rsFileName, string rsLocalPath, string rsLocalFileName)
        {
            try
            {
                // The name is appended directly, so it must begin with "/" (for example
                // "/dir/a.txt") to form a path on the server.
                string ftpUrl = msSourceFTPIP + rsFileName;

                Uri serverUri = new Uri(ftpUrl);

                if (serverUri.Scheme != Uri.UriSchemeFtp)
                {
                    // A URL whose scheme is not ftp returns silently with nothing downloaded.
                    return;
                }

                /* Create an FTP Request */
                FtpWebRequest requestFTPDownload = (FtpWebRequest)WebRequest.Create(ftpUrl);

                /* Log on to the server */
                requestFTPDownload.UseBinary = true;
                // Binary mode keeps bytes unchanged, passive mode has the client open the data
                // connection, and KeepAlive false closes the control connection after the
                // transfer.
                requestFTPDownload.Method = WebRequestMethods.Ftp.DownloadFile;
                requestFTPDownload.Credentials = new NetworkCredential(msSourceFTPID, msSourceFTPPWD);
                requestFTPDownload.KeepAlive = false;
                requestFTPDownload.UsePassive = true;

                /* Get the Server Response Stream */
                FtpWebResponse responseFileDownload = (FtpWebResponse)requestFTPDownload.GetResponse();
                Stream responseStream = responseFileDownload.GetResponseStream();

                // FileMode.Create overwrites any existing local file of that name.
                FileStream writeStream = new FileStream(rsLocalPath + @"\" + rsLocalFileName, FileMode.Create);
                int Length = 2048;
                Byte[] buffer = new Byte[Length];
                // Read returns 0 only at end of stream, which ends the loop; a short read just
                // writes fewer bytes.
                int bytesRead = responseStream.Read(buffer, 0, Length);
                while (bytesRead > 0)
                {
                    writeStream.Write(buffer, 0, bytesRead);
                    bytesRead = responseStream.Read(buffer, 0, Length);
                }

                writeStream.Close();
                responseFileDownload.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }


        }

        /// <summary>
        /// Renders strURL in an off-screen WebBrowser, draws it to a bitmap and saves it whole or
        /// cut into pages, setting bFail on any error or when the last saved file is under 50 KB.
        /// bFail is only ever set to true here, so the caller must pass it in as false. The method
        /// pumps messages until the page loads, so it must run on an STA thread with a message
        /// loop, such as the UI thread.
        /// </summary>
        public static void Capture(string strURL, string strFileName, string strSep, string strExe, ref bool bFail, ImageFormat imgFormat, bool bCut, int iSeqLen)
        {
            bool bChk = false;

            string strRetFileName = "";

            double iFileSize = 0;
            string strPageSize = "";
            int iHeight = -1;
            int iAPageHeight = -1;
            int iPageCount = -1;

            try
            {
                WebBrowser WebBrowser1 = new WebBrowser();
                WebBrowser1.ScrollBarsEnabled = false;
                WebBrowser1.ScriptErrorsSuppressed = true;
                WebBrowser1.Navigate(strURL);


               
               
                // DoEvents lets the browser process navigation and events on this same thread
                // while the loop waits for Complete.
                while (WebBrowser1.ReadyState != WebBrowserReadyState.Complete)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                // Resizing to the document's full scroll size makes the drawn bitmap hold the
                // whole page rather than a viewport.
                WebBrowser1.Width = WebBrowser1.Document.Body.ScrollRectangle.Width;
                WebBrowser1.Height = WebBrowser1.Document.Body.ScrollRectangle.Height;



                // The slice height comes from the rendered height: multiples of 1008 use 1008,
                // listed heights map to fixed values, and anything else uses 655. For example,
                // 2016 gives 1008 and 1850 gives 655.
                if(WebBrowser1.Height%1008==0)
                {
                    strPageSize = "A4";
                    iAPageHeight = 1008;
                }
                else
                {
                    switch(WebBrowser1.Height)
                    {
                        case 1069:
                        case 1282:
                        case 1496:
                        case 1710:
                        case 1924:
                        case 2138:
                        case 2775:
                            strPageSize = "A4";
                            iAPageHeight = 756;
                            break;
                        case 925:
                        case 1110:
                        case 1295:
                        case 1480:
                        case 1665:
                        case 1850:
                            strPageSize = "B5";
                            iAPageHeight = 655;
                            break;
                        case 2245:
                        case 2294:
                        case 3624:
                        case 3700:
                        case 4625:
                        case 5550:
                        case 6414:
                            strPageSize = "A4";
                            iAPageHeight = 925;
                            break;
                        case 6040:
                        case 6769:
                            strPageSize = "A4";
                            iAPageHeight = 1024;
                            break;
                        default:
                            strPageSize = "B5";
                            iAPageHeight = 655;

                            break;
                    }
                }
                
                iHeight = WebBrowser1.Height;
                // Integer division, so 1850 pixels with slice 655 yields 2 pages and any height
                // below the slice height yields 0.
                iPageCount = (WebBrowser1.Height / iAPageHeight);
                if (iPageCount < 0)
                {
                    logger.Info("err: 파일크기 체크 실패!! , " + Environment.NewLine);
                    logger.Info("    " + strURL + Environment.NewLine);
                    logger.Info("    " + WebBrowser1.Height + Environment.NewLine);

                }


                Bitmap image = new Bitmap(WebBrowser1.Width, WebBrowser1.Height);
                WebBrowser1.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, WebBrowser1.Width, WebBrowser1.Height));
                Bitmap image2 = new Bitmap(WebBrowser1.Width, WebBrowser1.Height);
                WebBrowser1.DrawToBitmap(image2, new System.Drawing.Rectangle(0, 0, WebBrowser1.Width, WebBrowser1.Height));
                PixelFormat pixelFormat = image2.PixelFormat;
                
                if (bCut)
                {
                    logger.Info("cut , make : Height : " + WebBrowser1.Height + " , TotalPage : " + iPageCount.ToString() + Environment.NewLine);

                    for (int iPage = 1; iPage <= iPageCount; iPage++)
                    {
                        // Slices split the full height evenly by the page count, not by the slice
                        // height: 1850 pixels over 2 pages gives slices 925 tall starting at y 0
                        // and 925; when the division leaves a remainder, those bottom rows are
                        // dropped.
                        Rectangle cloneRect = new Rectangle(0, (iHeight / iPageCount) * (iPage - 1), WebBrowser1.Width, iHeight / iPageCount);

                        Bitmap cloneBitmap = image2.Clone(cloneRect, pixelFormat);
                        // With strFileName "shot", strSep "_", page 3, iSeqLen 2 and extension jpg
                        // the name is "shot_03.jpg".
                        strRetFileName = strFileName + strSep + iPage.ToString().PadLeft(iSeqLen, '0') + "." + strExe;

                        // rename bumps the number past any existing file, so "shot_03.jpg" may
                        // become "shot_04.jpg".
                        strRetFileName = rename(strRetFileName, strRetFileName, strExe, iPage, iSeqLen);

                        cloneBitmap.Save(strRetFileName, imgFormat);
                        cloneBitmap.Dispose();

                        // getFileLength reports kilobytes, so 50 means 50 KB; after the loop, bChk
                        // holds only the last page's result.
                        iFileSize = getFileLength(strRetFileName);

                        if(iFileSize<50)
                            bChk = false;
                        else
                            bChk = true;
                    }
                }
                else
                {
                    logger.Info("no cut , make : Height : " + WebBrowser1.Height + " , TotalPage : " + iPageCount.ToString() + Environment.NewLine);

                    // Without cutting, the whole bitmap is saved once, and a name clash adds
                    // "(복사본)" through the three-argument rename.
                    Rectangle cloneRect = new Rectangle(0, 0, WebBrowser1.Width, iHeight);

                    Bitmap cloneBitmap = image2.Clone(cloneRect, pixelFormat);
                    strRetFileName = strFileName + "." + strExe;

                    strRetFileName = rename(strRetFileName, strRetFileName, strExe);

                    cloneBitmap.Save(strRetFileName, imgFormat);
                    cloneBitmap.Dispose();

                    iFileSize = getFileLength(strRetFileName);

                    if(iFileSize<50)
                        bChk = false;
                    else
                        bChk = true;
                }
                

                image.Dispose();
                image2.Dispose();
                WebBrowser1.Dispose();

                // With zero pages the loop never runs, bChk stays false and bFail is set.
                if (!bChk)
                {
                    bFail = true;
                    logger.Info("err:" + strURL + " 파일 생성실패!! , 파일사이즈 : " + string.Format("{0:#,###}", iFileSize).PadLeft(5, ' ') + " KB");
                }
            }
            catch (Exception ex)
            {
                bFail = true;
                logger.Info("err:" + strURL + " 파일 생성실패!!" + Environment.NewLine + ex.Message);
            }

        }

        /// <summary>
        /// Returns the size in kilobytes as a fraction, for example 51200 bytes gives 50.0, or 0
        /// when the file does not exist.
        /// </summary>
        public static double getFileLength(string rsFilePath)
        {
            double rtnVal = 0.0;

            FileInfo file = new FileInfo(rsFilePath);
            if (file.Exists) //파일이 있을때에만
            {
                rtnVal = file.Length / 1024.0;
            }

            return rtnVal;
        }

        /// <summary>
        /// Same rendering and slicing as the bFail overload, but each file name adds strSep and
        /// strForm after the page number, there is no size check, and errors are only logged, so
        /// callers get no failure signal.
        /// </summary>
        public static void Capture(string strURL, string strFileName, string strSep, string strForm, string strExe, ImageFormat imgFormat, bool bCut, int iSeqLen)
        {
            bool bChk = false;

            string strRetFileName = "";

            string strPageSize = "";
            int iHeight = -1;
            int iAPageHeight = -1;
            int iPageCount = -1;

            try
            {
                WebBrowser WebBrowser1 = new WebBrowser();
                WebBrowser1.ScrollBarsEnabled = false;
                WebBrowser1.ScriptErrorsSuppressed = true;
                WebBrowser1.Navigate(strURL);
               
                while (WebBrowser1.ReadyState != WebBrowserReadyState.Complete)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                WebBrowser1.Width = WebBrowser1.Document.Body.ScrollRectangle.Width;
                WebBrowser1.Height = WebBrowser1.Document.Body.ScrollRectangle.Height;

                // This table has fewer heights and no multiple-of-1008 rule, so the two overloads
                // can slice the same page differently; 2016 falls to the default 655 here and
                // yields 3 pages.
                switch (WebBrowser1.Height)
                {
                    case 1069:
                    case 1282:
                    case 1496:
                    case 1710:
                    case 1924:
                    case 2138:
                    case 2775:
                        strPageSize = "A4";
                        iAPageHeight = 756;
                        break;
                    case 925:
                    case 1110:
                    case 1295:
                    case 1480:
                    case 1665:
                    case 1850:
                        strPageSize = "B5";
                        iAPageHeight = 655;
                        break;
                    case 3700:
                    case 4625:
                    case 5550:
                    case 6414:
                        strPageSize = "A4";
                        iAPageHeight = 925;
                        break;
                    default:
                        strPageSize = "B5";
                        iAPageHeight = 655;

                        break;
                }
                
                iHeight = WebBrowser1.Height;
                iPageCount = (WebBrowser1.Height / iAPageHeight);

                if (iPageCount < 0)
                {
                    logger.Info("err: 파일크기 체크 실패!! , " + Environment.NewLine);
                    logger.Info("    " + strURL + Environment.NewLine);
                    logger.Info("    " + WebBrowser1.Height + Environment.NewLine);

                }

                Bitmap image = new Bitmap(WebBrowser1.Width, WebBrowser1.Height);
                WebBrowser1.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, WebBrowser1.Width, WebBrowser1.Height));

                Bitmap image2 = new Bitmap(WebBrowser1.Width, WebBrowser1.Height);
                WebBrowser1.DrawToBitmap(image2, new System.Drawing.Rectangle(0, 0, WebBrowser1.Width, WebBrowser1.Height));
                PixelFormat pixelFormat = image2.PixelFormat;
                
                if (bCut)
                {
                    logger.Info("make : Height : " + WebBrowser1.Height + " , TotalPage : " + iPageCount.ToString() + Environment.NewLine);

                    for (int iPage = 1; iPage <= iPageCount; iPage++)
                    {

                        Rectangle cloneRect = new Rectangle(0, (iHeight / iPageCount) * (iPage - 1), WebBrowser1.Width, iHeight / iPageCount);

                        Bitmap cloneBitmap = image2.Clone(cloneRect, pixelFormat);
                        // With strFileName "shot", strSep "_", page 1, iSeqLen 2 and strForm "A"
                        // the name is "shot_01_A.jpg".
                        strRetFileName = strFileName + strSep + iPage.ToString().PadLeft(iSeqLen, '0') + strSep + strForm + "." + strExe;

                        strRetFileName = rename(strRetFileName, strRetFileName, strExe, iPage, iSeqLen);

                        cloneBitmap.Save(strRetFileName, imgFormat);
                        cloneBitmap.Dispose();

                        // bChk becomes true once any page is saved and stays false only when the
                        // page count is 0.
                        bChk = true;
                    }
                }
                else
                {
                    // The no-cut branch redraws into the first bitmap and saves it directly
                    // instead of cloning.
                    WebBrowser1.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, WebBrowser1.Width, WebBrowser1.Height));

                    strRetFileName = strFileName + "." + strExe;

                    strRetFileName = rename(strRetFileName, strRetFileName, strExe);



                    image.Save(strRetFileName, imgFormat);

                    bChk = true;
                }

                image.Dispose();
                image2.Dispose();
                WebBrowser1.Dispose();

                if (!bChk)
                {
                    logger.Info("err:" + strURL + " 파일 생성실패!!");
                }
            }
            catch (Exception ex)
            {
                logger.Info("err:" + strURL + " 파일 생성실패!!" + Environment.NewLine + ex.Message);
            }


        }

        /// <summary>
        /// Returns strNewName if no such file exists; otherwise inserts "(복사본)" before the
        /// extension and tries again, so a.jpg becomes a(복사본).jpg, then a(복사본)(복사본).jpg.
        /// </summary>
        public static string rename(string strOldName, string strNewName, string strExe)
        {

            string strTmp = strNewName.Replace("." + strExe, "") + "(복사본)." + strExe;

            if (System.IO.File.Exists(strNewName))
            {
                strNewName = rename(strNewName, strTmp, strExe);
                return strNewName;
            }
            else
            {
                return strNewName;
            }
        }

        /// <summary>
        /// Finds a free numbered name: if strNewName exists, it replaces the last iSeqLen
        /// characters before the extension with iSeq + 1 padded to iSeqLen and recurses. For
        /// "shot_03.jpg" with iSeq 3 and iSeqLen 2, an existing file leads to "shot_04.jpg", then
        /// "shot_05.jpg", and so on.
        /// </summary>
        public static string rename(string strOldName, string strNewName, string strExe, int iSeq, int iSeqLen)
        {
            // strTmp is computed before the existence check, so a base name shorter than iSeqLen
            // throws from Substring even when no rename is needed.
            string strTmp = strNewName.Replace("." + strExe, "").Substring(0, strNewName.Replace("." + strExe, "").Length - iSeqLen) + (iSeq + 1).ToString().PadLeft(iSeqLen, '0') + "." + strExe;

            //파일명._{번호}가 존재하는지 체크


            if (System.IO.File.Exists(strNewName))
            {

                strNewName = rename(strNewName, strTmp, strExe, iSeq + 1, iSeqLen);
                return strNewName;
            }
            else
            {
                return strNewName;
            }
        }


        /// <summary>
        /// Maps the extension to an image format and calls the bFail worker; defaults are jpg, no
        /// cutting and two-digit page numbers.
        /// </summary>
        public static void Capture(string strURL, string strFileName, string strSep, ref bool rbFail, string strExe = "jpg", bool bCut = false, int iSeqLen = 2)
        {
            System.Drawing.Imaging.ImageFormat imgFormat = ImageFormat.Jpeg;

            // Matching ignores case; any other extension, such as "gif", keeps JPEG encoding while
            // the file name keeps that extension.
            switch (strExe.ToUpper())
            {
                case "JPG":
                    imgFormat = ImageFormat.Jpeg;
                    break;
                case "TIFF":
                    imgFormat = ImageFormat.Tiff;
                    break;
                case "PNG":
                    imgFormat = ImageFormat.Png;
                    break;
                default:
                    break;
            }

            Capture(strURL, strFileName, strSep, strExe, ref rbFail, imgFormat, bCut, iSeqLen);
        }

        /// <summary>
        /// Same mapping for the strForm worker, which reports no failure to the caller.
        /// </summary>
        public static void Capture(string strURL, string strFileName, string strSep, string strForm, string strExe = "jpg", bool bCut = false, int iSeqLen = 2)
        {
            System.Drawing.Imaging.ImageFormat imgFormat = ImageFormat.Jpeg;

            switch (strExe.ToUpper())
            {
                case "JPG":
                    imgFormat = ImageFormat.Jpeg;
                    break;
                case "TIFF":
                    imgFormat = ImageFormat.Tiff;
                    break;
                case "PNG":
                    imgFormat = ImageFormat.Png;
                    break;
                default:
                    break;
            }

            Capture(strURL, strFileName, strSep, strForm, strExe, imgFormat, bCut, iSeqLen);
        }

        /// <summary>
        /// Copies the given rows into a new table whose columns copy the name, type and caption of
        /// the first row's table. An empty array throws on r_Dr[0] and returns a table with no
        /// columns; any error returns what was built so far.
        /// </summary>
        public static DataTable ChangeToDataTable(DataTable r_Dt, DataRow[] r_Dr)
        {
            int i = 0;

            DataTable m_Dt = new DataTable();

            try
            {
                for (int j = 0; j < r_Dr[0].Table.Columns.Count; j++)
                {
                    DataColumn m_Dc = new DataColumn();
                    m_Dc.ColumnName = r_Dr[0].Table.Columns[j].ColumnName;
                    m_Dc.DataType = r_Dr[0].Table.Columns[j].DataType;
                    m_Dc.Caption = r_Dr[0].Table.Columns[j].Caption;
                    m_Dt.Columns.Add(m_Dc);
                }
                for (int j = 0; j < r_Dr.Length; j++)
                {
                    DataRow m_Dr = m_Dt.NewRow();
                    m_Dr.BeginEdit();
                    for (i = 0; i < m_Dt.Columns.Count; i++)
                    {
                        // Values are copied by column position.
                        m_Dr[i] = r_Dr[j][i];
                    }
                    m_Dr.EndEdit();
                    m_Dt.Rows.Add(m_Dr);
                }
                return m_Dt;
            }
            catch (Exception ex)
            {
                return m_Dt;
            }
        }

        /// <summary>
        /// Builds a string-column table shaped like the sheet: each column is named from its Tag,
        /// or its index when the Tag is blank, and each row of r_Dt supplies trimmed text from the
        /// same-named column.
        /// </summary>
        public static DataTable ChangeToDataTable(DataTable r_Dt, FarPoint.Win.Spread.SheetView r_sheet)
        {
            int i = 0;

            DataTable m_Dt = new DataTable();

            try
            {
                for (int j = 0; j < r_sheet.ColumnCount; j++)
                {
                    // A null Tag throws here, ending the method with the columns added so far and
                    // no rows.
                    if (r_sheet.Columns.Get(j).Tag.ToString().Trim() == "")
                    {
                        m_Dt.Columns.Add(new DataColumn(j.ToString()));
                    }
                    else
                    {
                        m_Dt.Columns.Add(new DataColumn(r_sheet.Columns.Get(j).Tag.ToString()));
                    }



                }
                for (int j = 0; j < r_Dt.Rows.Count; j++)
                {
                    DataRow m_Dr = m_Dt.NewRow();
                    m_Dr.BeginEdit();
                    i = 0;
                    foreach (DataColumn clm in m_Dt.Columns)
                    {
                        try
                        {
                            // A column absent from r_Dt throws and falls back to an empty string,
                            // so sheet columns without a source still get a value.
                            m_Dr[clm.ColumnName] = r_Dt.Rows[j][clm.ColumnName].ToString().Trim();
                        }
                        catch
                        {
                            m_Dr[i] = "";
                        }
                        i++;
                    }
                    m_Dr.EndEdit();
                    m_Dt.Rows.Add(m_Dr);
                }
                return m_Dt;
            }
            catch (Exception ex)
            {
                // Other errors, such as two columns with the same Tag, return the partially built
                // table.
                return m_Dt;
            }
        }

        /// <summary>
        /// 넘어온 DataTable을 Spread 컬럼기준으로 이동시키기위한.
        /// </summary>
        /// <param name="r_Dt"></param>
        /// <param name="r_sheet"></param>
        /// <returns></returns>
        public static DataTable ChangeMoveDataTable(DataTable r_Dt, FarPoint.Win.Spread.SheetView r_sheet)
        {

            // Like the sheet-based ChangeToDataTable, but the Tag text is used as the column name
            // as is, with no index fallback.
            DataTable m_Dt = new DataTable();

            try
            {
                for (int j = 0; j < r_sheet.ColumnCount; j++)
                {
                    m_Dt.Columns.Add(new DataColumn(r_sheet.Columns.Get(j).Tag.ToString()));
                }

                for (int j = 0; j < r_Dt.Rows.Count; j++)
                {
                    DataRow m_Dr = m_Dt.NewRow();
                    m_Dr.BeginEdit();

                    foreach (DataColumn clm in m_Dt.Columns)
                    {
                        try
                        {
                            m_Dr[clm.ColumnName] = r_Dt.Rows[j][clm.ColumnName].ToString().Trim();
                        }
                        catch
                        {
                            // A column missing from r_Dt gets an empty string.
                            m_Dr[clm.ColumnName] = "";
                        }
                    }
                    m_Dr.EndEdit();
                    m_Dt.Rows.Add(m_Dr);
                }
                return m_Dt;
            }
            catch (Exception ex)
            {
                return m_Dt;
            }
        }

        /// <summary>
        /// Returns the text of the first address DNS resolves for this machine's host name; an
        /// empty address list throws.
        /// </summary>
        public static string getIp()
        {
            IPHostEntry host = Dns.GetHostByName(Dns.GetHostName());

            string strIP = host.AddressList[0].ToString();

            return strIP;
        }
    }
}
