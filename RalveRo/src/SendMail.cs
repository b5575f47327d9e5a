using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Mail;

namespace RalveRo
{
    /// <summary>
    /// Sends an HTML email through System.Net.Mail. A failure answers false and keeps its reason
    /// for GetLastError; nothing is thrown.
    /// </summary>
    class SendMail
    {
        private string host;
        private int port;
        private string from;
        private string user;
        private string password;
        private string subject = string.Empty;
        private string body = string.Empty;
        private string lastError = string.Empty;

        /// <summary>
        /// Credentials are sent only when a user is given; ports 465 and 587 (the "SSL/TLS" and
        /// "StartTLS" presets of ParameterForm) use SSL.
        /// </summary>
        public SendMail(string host, int port, string from, string user, string password)
        {
            this.host = host;
            this.port = port;
            this.from = from;
            this.user = user;
            this.password = password;
        }

        public void SetSubject(string subject)
        {
            this.subject = subject;
        }

        public void SetBody(string body)
        {
            this.body = body;
        }

        public string GetLastError()
        {
            return lastError;
        }

        public bool Send(string to)
        {
            return SendWithAttachment(to, null, false);
        }

        /// <summary>
        /// With zip, the file is packed into file + ".zip" and that is attached instead.
        /// </summary>
        public bool SendWithAttachment(string to, string file, bool zip)
        {
            try
            {
                using (MailMessage message = new MailMessage(from, to, subject, body))
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    message.IsBodyHtml = true;
                    if (file != null)
                    {
                        if (zip)
                        {
                            using (ZipArchive archive = ZipFile.Open(file + ".zip", ZipArchiveMode.Create))
                            {
                                archive.CreateEntryFromFile(file, File32Manager.Path.GetFileName(file));
                            }
                            file += ".zip";
                        }
                        // Opened shared, since a log (the debug log) may still be open for writing.
                        message.Attachments.Add(new Attachment(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), File32Manager.Path.GetFileName(file)));
                    }
                    client.EnableSsl = port == 465 || port == 587;
                    if (!string.IsNullOrEmpty(user))
                        client.Credentials = new NetworkCredential(user, password);
                    client.Send(message);
                }
                return true;
            }
            catch (Exception e)
            {
                lastError = e.Message + (e.InnerException != null ? " " + e.InnerException.Message : string.Empty);
                return false;
            }
        }
    }
}
