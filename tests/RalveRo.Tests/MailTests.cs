/*
 * Tests the e-mail path end to end against a one-shot SMTP listener on loopback. Listen picks a
 * free port, serves one session on a pool thread and returns the text sent after DATA.
 * PrepareEmail points Program.settings at that port and turns mailing on for a task from
 * LogTests.Prepare. The tests then run an archive or a restore and search the captured message.
 * The "Program" collection keeps these tests off the shared static settings while other tests use
 * them.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace RalveRo.Tests
{
    [Collection("Program")]
    public class MailTests
    {
        /// <summary>
        /// A one-message SMTP server on 127.0.0.1 that accepts every command and returns the text
        /// sent after DATA.
        /// </summary>
        private static Task<string> Listen(out int port)
        {
            // Port 0 lets the OS choose a free port. It is read back after Start and handed out
            // through the out parameter before the accept begins, so the caller can configure the
            // client first.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            return Task.Run(() =>
            {
                // AcceptTcpClient blocks the pool thread until the program connects. Only this one
                // connection is served, then the listener stops.
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    var data = new StringBuilder();
                    // An SMTP client waits for a 220 greeting before it sends its first command.
                    writer.WriteLine("220 localhost");
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        // Every line up to the lone "." is the message body. The "250 ok" below
                        // then acknowledges the end of data.
                        if (line.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != ".")
                                data.AppendLine(line);
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        // Every other command gets this same reply, so the client always moves on.
                        writer.WriteLine("250 ok");
                    }
                    listener.Stop();
                    // The result is the raw DATA text, headers and MIME parts included, which the
                    // tests search with Contains.
                    return data.ToString();
                }
            });
        }

        /// <summary>
        /// A run of Prepare's task with SendEmail on, mailing to a listener.
        /// </summary>
        private static TaskClass PrepareEmail(out Task<string> received, bool zip = false)
        {
            // The task is built before the listener starts, and the settings are written only once
            // the port is known.
            TaskClass task = LogTests.Prepare();
            int port;
            received = Listen(out port);
            Program.settings.SmtpHost = "127.0.0.1";
            Program.settings.SmtpPort = port;
            Program.settings.EmailFrom = "ralvero@example.com";
            // ZipAttachedFile decides whether the log goes out as a .zip attachment; the theory
            // below runs both values.
            Program.settings.ZipAttachedFile = zip;
            task.SendEmail = true;
            task.EmailTo = "admin@example.com";
            return task;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ArchiveRunEmailsItsLog(bool zip)
        {
            Task<string> received;
            var archive = new Archive(PrepareEmail(out received, zip));
            archive.Start();

            // Wait returns false if the session has not ended within 30000 ms, that is, the
            // program sent no QUIT and did not close the connection.
            Assert.True(received.Wait(30000));
            string logPath = archive.logmanager.logPath;
            // Keeps the text after the last slash or backslash, so "C:\logs\run.txt" and
            // "/logs/run.txt" both give "run.txt".
            string logName = logPath.Substring(logPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            Assert.Contains("filename=" + logName, received.Result);
            // With zip on, the attached name is the log name plus ".zip". With zip off, that name
            // must not appear at all.
            Assert.Equal(zip, received.Result.Contains(logName + ".zip"));
        }

        [Fact]
        public void RestoreEmailBodyHoldsTheTaskNameAndFolders()
        {
            Task<string> received;
            TaskClass task = PrepareEmail(out received);
            // The archive runs with mailing off, so the restore sends the only message the
            // one-session listener accepts.
            task.SendEmail = false;
            new Archive(task).Start();
            task.SendEmail = true;
            new Restoration(task).Start();

            Assert.True(received.Wait(30000));
            Assert.Contains("has terminated task Docs", received.Result);
            Assert.Contains(task.PathFrom, received.Result);
            Assert.Contains(task.PathTo, received.Result);
            // A leftover "{0}" would mean the body template went out without its arguments filled
            // in.
            Assert.DoesNotContain("{0}", received.Result);
        }

        [Fact]
        public void ClosedPortAnswersFalseWithAReason()
        {
            // The port is reserved and released at once, so a connect to it is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var mail = new SendMail("127.0.0.1", port, "ralvero@example.com", string.Empty, string.Empty);
            // Send reports the failure by returning false instead of throwing, and GetLastError
            // then holds a reason.
            Assert.False(mail.Send("admin@example.com"));
            Assert.NotEmpty(mail.GetLastError());
        }
    }
}
