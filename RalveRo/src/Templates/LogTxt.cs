/*
 * Renders the same report pieces as plain text lines ending in CRLF, and formatFile joins the four
 * sections under localized headings set between # marks. No method applies styling, so errorclass
 * never changes the output.
 */
using System;
using System.Text;

namespace RalveRo.Templates
{
    /// <summary>
    /// Text renderer for task reports. Each method hands args to String.Format.
    /// </summary>
    public class LogTxt : Log
    {
        public LogTxt()
        {

        }

        public override string formatHeaderLine(object[] args, bool errorclass = false)
        {
            // A single arg is a line of its own, as in LogHtml.
            return String.Format(args.Length > 1 ? "{0} : {1}\r\n" : "{0}\r\n", args);
        }

        /// <summary>
        /// Three or more args give "action : file (comment)". Otherwise the first two args are
        /// joined by " : ", so a single arg throws FormatException because {1} has no argument.
        /// </summary>
        public override string formatEntryLine(object[] args, bool errorclass = false)
        {
            if (args.Length > 2)
            {
                return String.Format("{0} : {1} ({2})\r\n", args);
            }
            else
            {
                return String.Format("{0} : {1}\r\n", args);
            }
            
            
        }

        public override string formatResumeLine(object[] args, bool errorclass = false)
        {
            return String.Format(args.Length > 1 ? "{0} : {1}\r\n" : "{0}\r\n", args);
        }

        public override string formatTitleLine(object[] args)
        {
            return String.Format("{0}\r\n", args);
        }

        public override string formatFile(string title, string header, string resume, string entries)
        {
            // Sections come in a fixed order: title, then criteria (header), results (resume) and
            // details (entries). Each section value is followed by a CRLF.
            return String.Format("# " + Program.stringsCatalog.GetString("Task") + " #\r\n{0}\r\n#" + Program.stringsCatalog.GetString("Criterias") + "#\r\n{1}\r\n#" + Program.stringsCatalog.GetString("Results") + "#\r\n{2}\r\n#" + Program.stringsCatalog.GetString("Details") + "#\r\n{3}\r\n", title, header, resume, entries);

        }

        public override string formatResultLine(object[] args, bool errorclass = false)
        {
            return String.Format("{0}\r\n", args);
        }
    }
}
