/*
 * Tests the update check and download against a local Python HTTP server. WithSite picks a free
 * port, starts stubs/product-site/server.py with the version, setup file and port, and waits until
 * the port accepts connections. It then sets WebRequest.DefaultWebProxy to the server. The
 * program's requests to its usual addresses reach the local server, and the proxy and process are
 * restored in finally. NewerVersion must report a higher served version and DownloadForm must
 * fetch the setup bytes unchanged, while the program's own version must not be offered.
 */
using NGettext;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RalveRo.Tests
{
    [Collection("Program")]
    public class UpdateTests
    {
        /// <summary>
        /// Runs the product-site stand-in on a free loopback port and sends the program's web
        /// requests to it as their proxy, so the addresses AppConfig builds stay as they are.
        /// </summary>
        private static void WithSite(string version, string setup, Action test)
        {
            AppConfig.setAppConfig();
            Program.stringsCatalog = new Catalog();
            // The probe only finds a free port and releases it at once for the server to bind.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Five ".." steps climb from the test output folder to the folder that holds stubs.
            string server = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "product-site", "server.py");
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (Process site = Process.Start(new ProcessStartInfo("python3", $"\"{server}\" {version} \"{setup}\" {port}") { UseShellExecute = false }))
            {
                try
                {
                    // Polls up to 50 times, 100 ms apart, which is about 5 seconds. If the server
                    // never answers, the test still goes on and its own asserts fail.
                    for (int i = 0; i < 50 && !Answers(port); i++)
                        Thread.Sleep(100);
                    WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                    test();
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                    site.Kill();
                }
            }
        }

        private static bool Answers(int port)
        {
            try
            {
                // Opening a connection is enough to know the server listens, and it is closed at
                // once.
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        [Fact]
        public void NewerVersionIsDownloaded()
        {
            string setup = Path.GetTempFileName();
            // The 300000 random bytes make the final byte-for-byte check meaningful, and their
            // length tells the loop below when the download is complete.
            byte[] bytes = new byte[300000];
            new Random().NextBytes(bytes);
            File.WriteAllBytes(setup, bytes);

            WithSite("99.0", setup, () =>
            {
                string newest = MainForm.NewerVersion();
                Assert.Equal("99.0", newest);
                // "99.0" appears as "99_0" in the setup file name. An earlier copy is deleted so
                // the loop waits only for this download.
                string arrived = AppConfig.DownloadTmpDestination + string.Format(AppConfig.SetupFilename, "99_0");
                File.Delete(arrived);

                // The download goes on in this thread's message loop, as in the program; the end of
                // it asks to restart the program: that box is closed unanswered.
                SynchronizationContext context = SynchronizationContext.Current;
                // A WindowsFormsSynchronizationContext sends callbacks back to this thread, where
                // the DoEvents calls below run them.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
                using (DownloadForm download = new DownloadForm(newest))
                {
                    // Every 100 ms, the timer closes any MessageBoxForm owned by this thread.
                    closer.Tick += (sender, e) => Application.OpenForms.Cast<Form>()
                        .Where(form => form.GetType().Name == "MessageBoxForm" && !form.InvokeRequired)
                        .ToList().ForEach(form => form.Close());
                    closer.Start();
                    download.Show();
                    // Pumps messages until the file reaches the full length or 30 seconds pass.
                    for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end && !(File.Exists(arrived) && new FileInfo(arrived).Length == bytes.Length);)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                }
                // The earlier context is restored before asserting, so a failure does not leave it
                // installed.
                SynchronizationContext.SetSynchronizationContext(context);
                Assert.Equal(bytes, File.ReadAllBytes(arrived));
            });
        }

        [Fact]
        public void SameVersionIsNotOffered()
        {
            // Application.ProductVersion may end in "+" and build data. Only the part before '+'
            // is served, so the versions compare equal and NewerVersion returns null.
            WithSite(Application.ProductVersion.Split('+')[0], Path.GetTempFileName(), () => Assert.Null(MainForm.NewerVersion()));
        }
    }
}
