/*
 * Builds an HTML end-of-task summary mail body with localized labels when constructed and stores
 * it in content. ReplaceVariables then substitutes text in that stored body.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RalveRo.Templates
{
    class Mail
    {
        public string content;

        public Mail()
        {
            this.GetTemplate();
        }

        private string GetTemplate()
        {

            var sb = new System.Text.StringBuilder();
            // {0} to {8} are left in place as composite-format items: task, source, destination,
            // user, start and end, total files, archived files and mode. {4} and {5} carry a
            // day/month/year time pattern.
            sb.Append("<h1>" + AppConfig.ProductName + "  "+Program.stringsCatalog.GetString("has terminated task")+" {0} : </h1>");
            sb.Append("<table style=\"font-size:12px;\">");
            sb.Append("<tr><td width=\"220\">"+Program.stringsCatalog.GetString("Source folder")+":</td><td>{1}</td></tr>");
            sb.Append("<tr><td>"+Program.stringsCatalog.GetString("Destination folder")+":</td><td>{2}</td></tr>");
            sb.Append("<tr><td>"+Program.stringsCatalog.GetString("User")+":</td><td>{3}</td></tr>");
            sb.Append("<tr><td>"+Program.stringsCatalog.GetString("Start")+":</td><td>{4:dd/MM/yyyy H:mm:ss}</td></tr>");
            sb.Append("<tr><td>"+Program.stringsCatalog.GetString("End")+":</td><td>{5:dd/MM/yyyy H:mm:ss}</td></tr>");
            sb.Append("<tr><td>"+Program.stringsCatalog.GetString("Total files")+":</td><td>{6}</td></tr>");
            sb.Append("<tr><td>"+Program.stringsCatalog.GetString("Archived files")+":</td><td>{7}</td></tr>");
            sb.Append("<tr><td>"+Program.stringsCatalog.GetString("Mode")+":</td><td>{8}</td></tr>");

            sb.Append("</table>");
            sb.Append("<p>"+Program.stringsCatalog.GetString("More details in attached file.")+"</p>");

            content = sb.ToString();
            return content;
        }

        /// <summary>
        /// Plain, case-sensitive replacements run in list order, each on the result of the one
        /// before, so a value that contains a later key gets replaced again. An empty key throws
        /// ArgumentException. For example, ("{6}", "12") turns "&lt;td&gt;{6}&lt;/td&gt;" into
        /// "&lt;td&gt;12&lt;/td&gt;".
        /// </summary>
        public void ReplaceVariables(List<KeyValuePair<string, string>> replacements) {
            foreach (KeyValuePair<string,string> kvp in replacements) {
                this.content = this.content.Replace(kvp.Key,kvp.Value);   
            }
        }
    }
}
