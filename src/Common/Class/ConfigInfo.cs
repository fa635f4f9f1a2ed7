/*
 * Keeps two integer settings in static fields and persists them to setting.xml in the startup
 * folder; saveSettings writes the current values and LoadSettings reads them back, so the fields
 * hold their compiled defaults until a load succeeds.
 */
using System;

using System.IO;

using System.Xml;
using System.Windows.Forms;

namespace Common
{
    public static class ConfigInfo
    {
        public static int _Timer = 1800000;
        public static int _backupDeleteIntevar = 60;


        public static void saveSettings()
        {

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", string.Empty));

            XmlElement eRoot = xmlDoc.CreateElement("root");
            xmlDoc.AppendChild(eRoot);

            XmlElement eSettingTimer = xmlDoc.CreateElement("timer");
            eSettingTimer.InnerText = _Timer.ToString();

            XmlElement eBackupDeleteIntevar = xmlDoc.CreateElement("backupDeleteIntevar");
            eBackupDeleteIntevar.InnerText = _backupDeleteIntevar.ToString();

            eRoot.AppendChild(eSettingTimer);
            eRoot.AppendChild(eBackupDeleteIntevar);

            // Save overwrites any existing setting.xml in the startup folder.
            xmlDoc.Save(Application.StartupPath + "\\setting.xml");
        }

        public static void LoadSettings()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Throws FileNotFoundException when the file is absent, so saveSettings or a prepared
            // file must come first.
            string xmlRow = File.ReadAllText(Application.StartupPath + "\\setting.xml");
            xmlDoc.LoadXml(xmlRow);

            XmlNode root = xmlDoc.DocumentElement;

            XmlNodeList nodes = root.SelectNodes("/root/timer");
            // A missing element leaves nodes[0] null and throws, and non-integer text throws
            // FormatException.
            _Timer = Convert.ToInt32(nodes[0].InnerText);

            nodes = root.SelectNodes("/root/backupDeleteIntevar");
            _backupDeleteIntevar = Convert.ToInt32(nodes[0].InnerText);
        }
    }
}
