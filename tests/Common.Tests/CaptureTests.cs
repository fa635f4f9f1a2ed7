/*
 * Checks FunctionLibrary.Capture against the WebBrowser of stubs/WebBrowser.cs, where a page of n
 * lines is 800 px wide and n × 16 px high. The page is either saved whole or cut into 1008 px or
 * 800 px pages, numbered past names already taken. A page shorter than one cut sets the fail flag
 * and writes nothing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;

namespace Common.Tests
{
    /// <summary>stubs/WebBrowser.cs 는 한 줄을 16px 높이, 800px 폭으로 그린다</summary>
    public class CaptureTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty temporary
        /// folder.
        /// </summary>
        private readonly string msDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>빽빽한 글줄 riLines 개의 문서</summary>
        private string MakePage(int riLines)
        {
            // Seeding with the line count makes the text repeatable. Each line is 110 printable
            // characters with no spaces. The lines are joined without a trailing newline, so the
            // renderer counts exactly riLines lines.
            Random lRandom = new Random(riLines);
            StringBuilder lText = new StringBuilder();
            for (int i = 0; i < riLines; i++)
            {
                if (i > 0) lText.Append('\n');
                for (int j = 0; j < 110; j++) lText.Append((char)lRandom.Next(33, 127));
            }
            string lsFile = Path.Combine(msDir, "page" + riLines + ".html");
            File.WriteAllText(lsFile, lText.ToString());
            return new Uri(lsFile).AbsoluteUri;
        }

        private static Size SizeOf(string rsFile)
        {
            using (Image lImage = Image.FromFile(rsFile))
            {
                return lImage.Size;
            }
        }

        [Fact]
        public void CutsA4PagesAndSkipsTakenNames()
        {
            bool lbFail = false;
            // 126 lines give 2016 px, which is two pages of 1008. This empty file takes cap_01, so
            // the pages land on cap_02 and cap_03.
            File.WriteAllText(Path.Combine(msDir, "cap_01.jpg"), "");

            FunctionLibrary.Capture(MakePage(126), Path.Combine(msDir, "cap"), "_", ref lbFail, "jpg", true);

            Assert.False(lbFail);
            Assert.Equal(new Size(800, 1008), SizeOf(Path.Combine(msDir, "cap_02.jpg")));
            Assert.Equal(new Size(800, 1008), SizeOf(Path.Combine(msDir, "cap_03.jpg")));
            Assert.False(File.Exists(Path.Combine(msDir, "cap_04.jpg")));
        }

        [Fact]
        public void OtherHeightFallsToB5()
        {
            bool lbFail = false;
            // 100 lines give 1600 px, which 1008 does not divide, so the cut uses two 800 px
            // pages, numbered with three digits.
            FunctionLibrary.Capture(MakePage(100), Path.Combine(msDir, "b5"), "-", ref lbFail, "png", true, 3);

            Assert.False(lbFail);
            Assert.Equal(new Size(800, 800), SizeOf(Path.Combine(msDir, "b5-001.png")));
            Assert.Equal(new Size(800, 800), SizeOf(Path.Combine(msDir, "b5-002.png")));
            Assert.False(File.Exists(Path.Combine(msDir, "b5-003.png")));
        }

        [Fact]
        public void WithoutCutOneImageOfWholePage()
        {
            bool lbFail = false;
            FunctionLibrary.Capture(MakePage(100), Path.Combine(msDir, "all"), "_", ref lbFail);

            Assert.False(lbFail);
            Assert.Equal(new Size(800, 1600), SizeOf(Path.Combine(msDir, "all.jpg")));
        }

        [Fact]
        public void WithFormNamesPagesAndSkipsTakenName()
        {
            string lsPage = MakePage(63);
            // 63 lines are exactly 1008 px, which is one page. The form name A follows the page
            // number.
            FunctionLibrary.Capture(lsPage, Path.Combine(msDir, "form"), "_", "A", "jpg", true);

            Assert.Equal(new Size(800, 1008), SizeOf(Path.Combine(msDir, "form_01_A.jpg")));

            File.WriteAllText(Path.Combine(msDir, "form.jpg"), "");
            // Without the cut, form.jpg is taken, so the image goes to form(복사본).jpg and the empty
            // file stays as it was.
            FunctionLibrary.Capture(lsPage, Path.Combine(msDir, "form"), "_", "A");

            Assert.Equal(0, new FileInfo(Path.Combine(msDir, "form.jpg")).Length);
            Assert.Equal(new Size(800, 1008), SizeOf(Path.Combine(msDir, "form(복사본).jpg")));
        }

        [Fact]
        public void PageShorterThanOnePageFails()
        {
            bool lbFail = false;
            // 20 lines are only 320 px, less than one page.
            FunctionLibrary.Capture(MakePage(20), Path.Combine(msDir, "short"), "_", ref lbFail, "jpg", true);

            Assert.True(lbFail);
            Assert.Empty(Directory.GetFiles(msDir, "short*"));
        }
    }
}
