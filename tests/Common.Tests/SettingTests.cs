/*
 * Checks the round trip of settings through ConfigInfo, the server values Loadifno reads from
 * setting.xml, and writing and reading through RegistryInfo. MessageTests also uses
 * InstallSetting.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Common.Tests
{
    public class SettingTests
    {
        /// <summary>라이브러리의 setting.xml 을 Application.StartupPath 에 둔다</summary>
        internal static void InstallSetting(string rsKind = "1")
        {
            string lsXml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setting.xml"));
            // Only ServerKIND changes in the copy. The shipped file must hold 1 for the swap to
            // take, and the default 1 leaves it as it is.
            File.WriteAllText(Path.Combine(Application.StartupPath, "setting.xml"), lsXml.Replace("<ServerKIND>1<", "<ServerKIND>" + rsKind + "<"));
        }

        [Fact]
        public void ConfigInfoSavesAndLoads()
        {
            ConfigInfo._Timer = 1234;
            ConfigInfo._backupDeleteIntevar = 7;
            ConfigInfo.saveSettings();
            // Zeroing after the save means the asserts pass only if LoadSettings reads the values
            // back.
            ConfigInfo._Timer = 0;
            ConfigInfo._backupDeleteIntevar = 0;

            ConfigInfo.LoadSettings();

            Assert.Equal(1234, ConfigInfo._Timer);
            Assert.Equal(7, ConfigInfo._backupDeleteIntevar);
        }

        [Fact]
        public void LoadifnoReadsServerFromSetting()
        {
            // Kind 0 gives the iSeries ODBC driver and no catalog. Kind 1, read with the library,
            // gives no driver and MESSAGE as catalog.
            InstallSetting("0");
            clsConst lInfo = new Loadifno().GetConnStr();
            Assert.Equal("{iSeries Access ODBC Driver}", lInfo.DRIVER);
            Assert.Equal("127.0.0.1", lInfo.DATASOURCE);
            Assert.Equal("MESSAGE", lInfo.USERID);
            Assert.Equal("YOUR_PASSWORD", lInfo.PASSWORD);
            Assert.Equal("", lInfo.CATEGORY);

            InstallSetting();
            lInfo = new Loadifno().GetConnStrwithLIB();
            Assert.Equal("", lInfo.DRIVER);
            Assert.Equal("127.0.0.1", lInfo.DATASOURCE);
            Assert.Equal("MESSAGE", lInfo.CATEGORY);
        }

        [Fact]
        public void RegistryWritesAndReads()
        {
            RegistryInfo.WriteRegistry("CommonTests", "Name", "값");
            Assert.Equal("값", RegistryInfo.ReadRegistry("CommonTests", "Name"));
            // A missing value and a missing key both read as an empty string, not null.
            Assert.Equal("", RegistryInfo.ReadRegistry("CommonTests", "Missing"));
            Assert.Equal("", RegistryInfo.ReadRegistry("NoSuchProduct", "Name"));
        }
    }
}
