/*
 * Starts a Python SMTP script as a child process on a free loopback port, collects its standard
 * output, and lets tests wait for a message and decode its attachment. The output event appends to
 * a shared buffer on another thread, and WaitForMessage reads that buffer under the same lock.
 * Dispose kills the process, clears the process-wide certificate callback and deletes the temp
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MilestoneBackupTools.Tests
{
    /// <summary>
    /// テスト用SMTPサーバ: SmtpTestServer.py（aiosmtpd、STARTTLS必須）を 127.0.0.1 の空きポートで起動し、受信したメールを標準出力から受け取ります
    /// </summary>
    public sealed class SmtpTestServer : IDisposable
    {
        public readonly int Port;
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "smtp-" + Guid.NewGuid().ToString("N"));

        public SmtpTestServer()
        {
            // Binding port 0 lets the OS assign a free port, and the listener is stopped at once
            // so the script can bind the same number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Directory.CreateDirectory(folder);
            // このサーバの自己署名証明書だけを受け入れる
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.Subject == "CN=SmtpTestServer";
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmtpTestServer.py");
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", "-u \"" + script + "\" " + Port + " \"" + folder + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            process = Process.Start(info);
            process.OutputDataReceived += (sender, e) => { lock (output) { output.AppendLine(e.Data); } };
            // Standard error is read and then dropped, so its redirected pipe keeps draining.
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // This makes up to 100 attempts 100 ms apart, about 10 seconds. The first successful
            // connection returns, and if none succeeds the constructor ends without an error.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// 受信したメール（受信するまで最大10秒待ちます）
        /// </summary>
        public string WaitForMessage()
        {
            // Checks for the END MESSAGE marker every 100 ms. After 100 tries the buffer is
            // returned as it is, whether or not the marker has appeared.
            for (int i = 0; i < 100; i++)
            {
                lock (output)
                {
                    if (output.ToString().Contains("END MESSAGE"))
                    {
                        break;
                    }
                }
                Thread.Sleep(100);
            }
            lock (output)
            {
                return output.ToString();
            }
        }

        /// <summary>
        /// 受信したメールの添付ファイルの内容（base64をデコード）
        /// </summary>
        public static string Attachment(string message)
        {
            // Trimming removes the \r of CRLF line ends, so blank lines compare equal to "" below.
            string[] lines = message.Split('\n').Select(line => line.Trim()).ToArray();
            // Finds the first empty line after the first line containing the lowercase attachment
            // header, which ends that part's headers. The base64 body starts on the next line and
            // runs to the next blank line. For example, the lines 'content-disposition:
            // attachment', '', 'QUJD', '' give i = 2 and the text 'ABC'.
            int i = Array.IndexOf(lines, "", Array.FindIndex(lines, line => line.Contains("content-disposition: attachment"))) + 1;
            StringBuilder base64 = new StringBuilder();
            for (; lines[i] != ""; i++)
            {
                base64.Append(lines[i]);
            }
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64.ToString()));
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
            ServicePointManager.ServerCertificateValidationCallback = null;
            Directory.Delete(folder, true);
        }
    }
}
