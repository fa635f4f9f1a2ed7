/*
 * Covers date and time formatting, byte-width padding, IsNumeric, logging to a TextBox and
 * log4net, free file names, file size and host address. The assembly attribute runs every test in
 * the assembly one after another. This matters because tests share static state, such as
 * FunctionLibrary's fields, the log4net repository and setting.xml.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    public class FunctionLibraryTests
    {
        [Fact]
        public void FormatStringToDateAndTime()
        {
            Assert.Equal("2017-01-01", FunctionLibrary.FormatStringToDate("20170101"));
            Assert.Equal("14:10:49", FunctionLibrary.FormatStringToTime("141049"));
            Assert.Equal("", FunctionLibrary.FormatStringToDate(""));
            Assert.Equal("", FunctionLibrary.FormatStringToTime(""));
        }

        [Fact]
        public void MakeSpaceLenPadsByKoreanBytesAndCuts()
        {
            // Korean syllables count as two bytes, so 한글a measures 5 and 3 spaces bring it to 8,
            // on the right or, with L, on the left. Longer text is cut to the width.
            Assert.Equal("한글a   ", FunctionLibrary.MakeSpaceLen("한글a", 8));
            Assert.Equal("   한글a", FunctionLibrary.MakeSpaceLenL("한글a", 8));
            Assert.Equal("ABCD", FunctionLibrary.MakeSpaceLen("ABCDEFGH", 4));
            Assert.Equal("ABCD", FunctionLibrary.MakeSpaceLenL("ABCDEFGH", 4));
            Assert.Null(FunctionLibrary.MakeSpaceLen(null, 4));
        }

        [Fact]
        public void IsNumeric()
        {
            Assert.True(FunctionLibrary.IsNumeric("1,234.5"));
            Assert.True(FunctionLibrary.IsNumeric("$1,000"));
            Assert.True(FunctionLibrary.IsNumeric(42));
            Assert.True(FunctionLibrary.IsNumeric("True"));
            Assert.False(FunctionLibrary.IsNumeric("12a"));
            Assert.False(FunctionLibrary.IsNumeric(null));
        }

        [Fact]
        public void SbAddLogWritesLinesAndLogs()
        {
            MemoryAppender lAppender = new MemoryAppender();
            // A MemoryAppender on the repository of FunctionLibrary's assembly captures the log
            // events for the last assert.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(FunctionLibrary).Assembly), lAppender);
            TextBox lTextBox = new TextBox { Multiline = true };

            FunctionLibrary.sbAddLog("첫째", lTextBox);
            FunctionLibrary.sbAddLog("둘째", lTextBox, true, true);

            string[] lsLines = lTextBox.Lines;
            // Each message line ends in ] plus the text after a bracketed prefix, and a ━━ rule
            // follows it. The fifth, empty line comes from the trailing newline.
            Assert.Equal(5, lsLines.Length);
            Assert.EndsWith("] 첫째", lsLines[0]);
            Assert.StartsWith("━━", lsLines[1]);
            Assert.EndsWith("] 둘째", lsLines[2]);
            Assert.StartsWith("━━", lsLines[3]);
            Assert.Equal("", lsLines[4]);
            Assert.Equal(new[] { "첫째", "둘째" }, Array.ConvertAll(lAppender.GetEvents(), e => e.RenderedMessage));
        }

        [Fact]
        public void RenameFindsFreeNameAndGetFileLength()
        {
            string lsDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string lsFile = Path.Combine(lsDir, "a.jpg");
            // A free name comes back unchanged. Once a.jpg and a(복사본).jpg both exist, (복사본) is
            // added again.
            Assert.Equal(lsFile, FunctionLibrary.rename(lsFile, lsFile, "jpg"));
            File.WriteAllBytes(lsFile, new byte[2048]);
            File.WriteAllBytes(Path.Combine(lsDir, "a(복사본).jpg"), new byte[1]);
            Assert.Equal(Path.Combine(lsDir, "a(복사본)(복사본).jpg"), FunctionLibrary.rename(lsFile, lsFile, "jpg"));

            File.WriteAllBytes(Path.Combine(lsDir, "p_01.jpg"), new byte[1]);
            File.WriteAllBytes(Path.Combine(lsDir, "p_02.jpg"), new byte[1]);
            // With p_01 and p_02 taken, the numbered form moves on to p_03.
            Assert.Equal(Path.Combine(lsDir, "p_03.jpg"), FunctionLibrary.rename("", Path.Combine(lsDir, "p_01.jpg"), "jpg", 1, 2));

            // 2048 bytes give 2.0, so the size is in kilobytes. A missing file gives 0.
            Assert.Equal(2.0, FunctionLibrary.getFileLength(lsFile));
            Assert.Equal(0.0, FunctionLibrary.getFileLength(Path.Combine(lsDir, "none.jpg")));
        }

        [Fact]
        public void GetIpGivesAnAddressOfThisHost()
        {
            Assert.Contains(IPAddress.Parse(FunctionLibrary.getIp()), Dns.GetHostAddresses(Dns.GetHostName()));
        }
    }
}
