/*
 * Runs a real pyftpdlib FTP server on a free loopback port for each test and points
 * FunctionLibrary.msSourceFTPIP at it. The test checks that sbGetServerToLocal copies a file byte
 * for byte and throws on a missing one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Common.Tests
{
    /// <summary>Debian 의 python3-pyftpdlib 로 127.0.0.1 에 FTP 서버를 띄운다</summary>
    public class FtpTests : IDisposable
    {
        private readonly string msServerDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private readonly string msLocalDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private readonly Process mServer;

        public FtpTests()
        {
            // Port 0 lets the system choose a free port. The listener is stopped at once so the
            // server can bind that port.
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int liPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();

            mServer = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + liPort + " -d " + msServerDir + " -u YOUR_FTP_ID -P YOUR_FTP_PASSWORD")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            });
            // Standard error is read and thrown away so the server never blocks on a full pipe.
            mServer.ErrorDataReceived += (s, e) => { };
            mServer.BeginErrorReadLine();
            // Waits up to about 10 seconds, 100 tries 100 ms apart, until the server accepts
            // connections.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", liPort).Close();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            FunctionLibrary.msSourceFTPIP = "ftp://127.0.0.1:" + liPort;
        }

        public void Dispose()
        {
            mServer.Kill();
            mServer.WaitForExit();
        }

        [Fact]
        public void GetServerToLocalDownloadsFile()
        {
            // The text is Korean UTF-8 with both CRLF and LF endings, so equal bytes show that
            // neither line endings nor encoding changed on the way.
            byte[] lbData = System.Text.Encoding.UTF8.GetBytes("첫째 줄\r\nsecond line\r\n셋째 줄\n");
            File.WriteAllBytes(Path.Combine(msServerDir, "report.txt"), lbData);

            FunctionLibrary.sbGetServerToLocal("/report.txt", msLocalDir, "local.txt");
            // Assert.Throws wants exactly Exception, not a subclass of it.
            Assert.Throws<Exception>(() => FunctionLibrary.sbGetServerToLocal("/missing.txt", msLocalDir, "missing.txt"));

            Assert.Equal(lbData, File.ReadAllBytes(Path.Combine(msLocalDir, "local.txt")));
            Assert.False(File.Exists(Path.Combine(msLocalDir, "missing.txt")));
        }
    }
}
