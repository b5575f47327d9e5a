/*
 * Renders task report pieces as HTML. Each row method passes its args array to String.Format to
 * make one table row or heading, and formatFile wraps the collected strings in a full page with an
 * embedded stylesheet. The row markup is built to sit inside that page's task_description,
 * task_resume and task_entries tables, and the class names it emits (error, fileerror, valid)
 * match rules in that stylesheet.
 */
using System;
using System.Text;

namespace RalveRo.Templates
{
    public class LogHtml : Log
    {
        public LogHtml()
        {

        }

        /// <summary>
        /// Two or more args give a label cell and a value cell (250 + 450 = 700 wide), and any args
        /// past the second are ignored. One arg fills a single cell spanning both columns. An empty
        /// array throws FormatException because {0} then has no argument.
        /// </summary>
        public override string formatHeaderLine(object[] args, bool errorclass =false )
        {
            if (args.Length > 1)
            {
                // errorclass adds the 'error' class, which the stylesheet renders red and larger.
                if (errorclass)
                {
                    return String.Format("<tr class='error'><td width='250'>{0}</td><td width='450'>{1}</td></tr>", args);
                }
                return String.Format("<tr><td width='250'>{0}</td><td width='450'>{1}</td></tr>", args);
            }
            else
            {
                if (errorclass)
                {
                    return String.Format("<tr class='error'><td width='700' colspan='2'>{0}</td></tr>", args);
                }
                return String.Format("<tr><td width='700' colspan='2'>{0}</td></tr>", args);
            }

        }

        public override string formatEntryLine(object[] args, bool errorclass = false)
        {
            // Rows fill the three Action, File and Comments columns from formatFile's header; two
            // args leave Comments empty. One arg spans all columns.
            if (args.Length == 2)
                args = new object[] { args[0], args[1], string.Empty };
            if (args.Length > 1)
            {
                if (errorclass)
                {
                     return String.Format("<tr class='fileerror'><td>{0}</td><td>{1}</td><td>{2}</td></tr>", args);
                }
                return String.Format("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>", args);
            }
            else
            {
                // A lone arg spans all three columns, and errorclass tags the row 'fileerror' here
                // as well.
                if (errorclass)
                {
                    return String.Format("<tr class='fileerror'><td colspan='3'>{0}</td></tr>", args);
                }
                return String.Format("<tr><td colspan='3'>{0}</td></tr>", args);
            }
        }


        /// <summary>
        /// Uses the same two layouts as formatHeaderLine, but never adds a class, whatever
        /// errorclass is.
        /// </summary>
        public override string formatResumeLine(object[] args, bool errorclass = false)
        {
            if (args.Length > 1)
            {
                return String.Format("<tr><td width='250'>{0}</td><td  width='450'>{1}</td></tr>", args);
            }
            else
            {
                return String.Format("<tr><td width='700' colspan='2'>{0}</td></tr>", args);
            }
        }

        /// <summary>
        /// Always a single spanning cell from args[0]. errorclass picks the 'error' class and
        /// otherwise 'valid', which the stylesheet colours red or green.
        /// </summary>
        public override string formatResultLine(object[] args, bool errorclass = false) {
            if (errorclass) {
                return String.Format("<tr class='error'><td width='700' colspan='2'>{0}</td></tr>", args);
            } else {
                return String.Format("<tr class='valid'><td width='700' colspan='2'>{0}</td></tr>", args);
            }
        }

        public override string formatTitleLine(object[] args)
        {
            return String.Format("<h1 id='task_title'>{0}</h1>", args);
        }

        public override string formatFile(string title,string header,string resume,string entries)
        {
     
            // CSS braces are doubled so that String.Format emits them literally, which leaves {0}
            // to {3} as the only placeholders. Localized labels are concatenated into the format
            // string before formatting. {0} goes into the page h1, {1} into task_description, {2}
            // into task_resume, and {3} after the Action/File/Comments header row of task_entries.
            return String.Format("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"/>\r\n<style>div {{margin : 10px;}} #task_title{{ color : red;}} #task_resume{{ padding:5px;font-size:12px;}} #task_entries{{font-size:12px;border:1px solid black;}} #task_entries tr:nth-child(even){{background: #CCC;}} #task_entries tr:nth-child(odd) {{ background: #FFF;}}#task_entries th{{font-weight:bold;}}#task_entries .fileerror{{background-color:red;}} #task_description{{ border:1px solid black;font-size:12px;padding:5px;}} .error{{color:red !important; font-size: 20px !important;}}.valid{{color:green !important; font-size: 20px !important;}}.emphasize{{color:orange;font-weight:bold;}}</style></head><body>\r\n<div><h1 id='task_title'>{0}</h1></div>\r\n<div>" + Program.stringsCatalog.GetString("Task") + " :<br/>\r\n <table id='task_description'>{1}</table></div>\r\n<div> " + Program.stringsCatalog.GetString("Summary") + " : <br/>\r\n <table id='task_resume'>{2}</table></div>\r\n<div>" + Program.stringsCatalog.GetString("Details") + " : <br/>\r\n <table id='task_entries'>\r\n <tr><th> " + Program.stringsCatalog.GetString("Action") + " </th><th> " + Program.stringsCatalog.GetString("File") + " </th><th> " + Program.stringsCatalog.GetString("Comments") + " </th></tr>\r\n{3}</table></div>\r\n</body></html>",title,header,resume,entries);

        }
    }
}
