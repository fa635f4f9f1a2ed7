/*
 * Loads database connection settings from setting.xml in the application's startup folder into a
 * clsConst record. Both methods read the same nodes under /root: ServerKIND picks the driver
 * string, and ServerIP, ServerUserID and ServerUserPWD fill the data source and credentials.
 * GetConnStrwithLIB also reads InitialCatalog into CATEGORY. Any failure, such as a missing file,
 * bad XML, an absent node or a non-numeric kind, is swallowed. The record then keeps the fields
 * set before the failure, and the rest stay empty.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using FarPoint.Win.Spread;

namespace Common
{
    public class Loadifno
    {
        /// <summary>
        /// setting.xml파일 DB정보 로드
        /// </summary>
        public clsConst GetConnStr()
        {
            clsConst clsInfo = new clsConst();

            try
            {
                XmlDocument XMLDoc = new XmlDocument();
                // Load the XML file and XPath of entities.
                string xmlSource = System.IO.File.ReadAllText(Application.StartupPath + "\\setting.xml");
                XMLDoc.LoadXml(xmlSource);

                XmlNode itemNode = XMLDoc.DocumentElement;
                XmlNodeList root = itemNode.SelectNodes("/root/ServerKIND");

                // A ServerKIND of 0 maps to DB2 and gets the iSeries ODBC driver name. A value of
                // 1, or any other integer, falls to default and leaves DRIVER empty. The cast does
                // not check that the number is a defined member.
                DataProvider.enumDataProvider gDataProvider = (DataProvider.enumDataProvider)(Convert.ToInt32(root[0].InnerText));

                switch (gDataProvider)
                {
                    case DataProvider.enumDataProvider.DB2:
                        clsInfo.DRIVER = "{iSeries Access ODBC Driver}";
                        break;
                    default:
                        clsInfo.DRIVER = "";
                        break;
                }

                root = itemNode.SelectNodes("/root/ServerIP");
                // root[0] takes the first match. With no match the indexer returns null, and
                // reading InnerText throws, which ends the read and leaves the later fields empty.
                clsInfo.DATASOURCE = root[0].InnerText;

                root = itemNode.SelectNodes("/root/ServerUserID");
                clsInfo.USERID = root[0].InnerText;

                root = itemNode.SelectNodes("/root/ServerUserPWD");
                clsInfo.PASSWORD = root[0].InnerText;
            }
            catch
            { }

            return clsInfo;
        }

        /// <summary>
        /// setting.xml파일 DB정보 로드
        /// </summary>
        public clsConst GetConnStrwithLIB()
        {
            clsConst clsInfo = new clsConst();

            try
            {
                XmlDocument XMLDoc = new XmlDocument();
                // Load the XML file and XPath of entities.
                string xmlSource = System.IO.File.ReadAllText(Application.StartupPath + "\\setting.xml");
                XMLDoc.LoadXml(xmlSource);

                XmlNode itemNode = XMLDoc.DocumentElement;
                XmlNodeList root = itemNode.SelectNodes("/root/ServerKIND");

                DataProvider.enumDataProvider gDataProvider = (DataProvider.enumDataProvider)(Convert.ToInt32(root[0].InnerText));

                switch (gDataProvider)
                {
                    case DataProvider.enumDataProvider.DB2:
                        clsInfo.DRIVER = "{iSeries Access ODBC Driver}";
                        break;
                    default:
                        clsInfo.DRIVER = "";
                        break;
                }

                root = itemNode.SelectNodes("/root/ServerIP");
                clsInfo.DATASOURCE = root[0].InnerText;

                root = itemNode.SelectNodes("/root/ServerUserID");
                clsInfo.USERID = root[0].InnerText;

                root = itemNode.SelectNodes("/root/ServerUserPWD");
                clsInfo.PASSWORD = root[0].InnerText;

                root = itemNode.SelectNodes("/root/InitialCatalog");
                // Only this method fills CATEGORY. Because it is read last, a missing
                // InitialCatalog node still leaves every other field set.
                clsInfo.CATEGORY = root[0].InnerText;
            }
            catch
            { }

            return clsInfo;
        }
    }

    /// <summary>
    /// Plain holder of connection values. Every field starts empty, so a setting that was not read
    /// comes back as an empty string.
    /// </summary>
    public class clsConst
    {
        public string DRIVER = "";
        public string DATASOURCE = "";
        public string CATEGORY = "";
        public string USERID = "";
        public string PASSWORD = "";
    }
}
