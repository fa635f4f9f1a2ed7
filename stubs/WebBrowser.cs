// Plain renderer stand-in for System.Windows.Forms.WebBrowser, which has no engine under Mono.
// Compiled into Common on builds other than Windows, where it wins over the real control (CS0436).
// Each text line of the document is drawn in black on white at a fixed line height; the body is
// a fixed page width wide and as high as its lines.
using System.Drawing;
using System.Net;

namespace System.Windows.Forms
{
    public class WebBrowser : IDisposable
    {
        public const int PageWidth = 800;
        public const int LineHeight = 16;

        private string[] msLines = new string[0];

        public bool ScrollBarsEnabled { get; set; }
        public bool ScriptErrorsSuppressed { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public WebBrowserReadyState ReadyState { get; private set; } = WebBrowserReadyState.Uninitialized;
        public WebBrowserDocument Document { get; private set; }

        /// <summary>file: 과 http: 의 문서를 읽는다</summary>
        public void Navigate(string rsUrl)
        {
            using (WebClient lClient = new WebClient())
            {
                msLines = lClient.DownloadString(rsUrl).Replace("\r", "").Split('\n');
            }
            Document = new WebBrowserDocument { Body = new WebBrowserDocument.Element { ScrollRectangle = new Rectangle(0, 0, PageWidth, msLines.Length * LineHeight) } };
            ReadyState = WebBrowserReadyState.Complete;
        }

        public void DrawToBitmap(Bitmap rBitmap, Rectangle rTarget)
        {
            using (Graphics lGraphics = Graphics.FromImage(rBitmap))
            using (Font lFont = new Font(FontFamily.GenericMonospace, 12, GraphicsUnit.Pixel))
            {
                lGraphics.FillRectangle(Brushes.White, rTarget);
                for (int i = 0; i < msLines.Length; i++)
                {
                    lGraphics.DrawString(msLines[i], lFont, Brushes.Black, rTarget.X, rTarget.Y + i * LineHeight);
                }
            }
        }

        public void Dispose()
        {
        }
    }

    public class WebBrowserDocument
    {
        public Element Body { get; set; }

        public class Element
        {
            public Rectangle ScrollRectangle { get; set; }
        }
    }
}
