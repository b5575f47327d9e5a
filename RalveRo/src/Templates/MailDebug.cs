/*
 * Builds a debug mail body with hard-coded French text, the product name and
 * Environment.OSVersion. The two methods differ only in the attached-log line.
 */
using System;

namespace RalveRo.Templates
{
    class MailDebug
    {
        public string content;

        /// <summary>
        /// content stays null until one of the Get methods runs, and each call overwrites it.
        /// </summary>
        public MailDebug()
        {

        }

        public string GetTemplateWithLog()
        {
            var template = string.Empty;
            template += "<h1>Debug " + AppConfig.ProductName + "</h1><p><p>Erreur rencontrée sur " + AppConfig.ProductName + "</p><p>OS : "+Environment.OSVersion.ToString()+"</p><p>Fichier joint: log</p>";

            content = template;
            return template;
        }
        public string GetTemplateNoLog()
        {
            var template = string.Empty;
            template += "<h1>Debug " + AppConfig.ProductName + "</h1><p><p>Erreur rencontrée sur " + AppConfig.ProductName + "</p><p>OS : " + Environment.OSVersion.ToString() + "</p>";


            content = template;
            return template;
        }
    }
}
