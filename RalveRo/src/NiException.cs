using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Serilog;

namespace RalveRo
{
    /// <summary>
    /// Never thrown: building one reports the error. It is logged through Serilog, shown in a
    /// message box outside console mode, and in debug mode (-d) emailed to AppConfig.DebugMail
    /// with the debug log attached when it exists.
    /// </summary>
    class NiException : Exception
    {
        public NiException(string message, Exception exception, MethodBase method) : this(message, exception, null, method)
        {
        }

        /// <summary>
        /// context is { task, method }, as Archive and Estimation build it.
        /// </summary>
        public NiException(string message, Exception exception, object[] context) : this(message, exception, (TaskClass)context[0], (MethodBase)context[1])
        {
        }

        public NiException(string message, Exception exception, TaskClass task, MethodBase method) : base(message, exception)
        {
            Log.Error(exception, "{Message} ({Method}, {Task})", message, method.DeclaringType.Name + "." + method.Name, task != null ? task.Name : string.Empty);

            if (!Program.consoleMode)
                MessageBox.Show(message + "\r\n" + exception.Message, AppConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (Program.debugmode)
            {
                // A report must not fail in its turn, so a send that cannot even start is ignored.
                try
                {
                    SendMail mailer = new SendMail(Program.settings.SmtpHost, Program.settings.SmtpPort, Program.settings.EmailFrom, Program.settings.UserSmtp, EncryptedString.ToInsecureString(EncryptedString.DecryptString(Program.settings.PasswordSmtp)));
                    mailer.SetSubject("Debug " + AppConfig.ProductName + " : " + message);
                    Templates.MailDebug template = new Templates.MailDebug();
                    if (File.Exists(AppConfig.DebugFilePath))
                    {
                        mailer.SetBody(template.GetTemplateWithLog());
                        mailer.SendWithAttachment(AppConfig.DebugMail, AppConfig.DebugFilePath, false);
                    }
                    else
                    {
                        mailer.SetBody(template.GetTemplateNoLog());
                        mailer.Send(AppConfig.DebugMail);
                    }
                }
                catch { }
            }
        }
    }
}
