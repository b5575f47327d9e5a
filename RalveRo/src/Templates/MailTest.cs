/*
 * Builds a short localized test-mail body at construction, ending with the product name, and keeps
 * it in content.
 */
using System.Text;

namespace RalveRo.Templates
{
    class MailTest
    {
        public string content;

        public MailTest()
        {
            this.GetTemplate();
        }

        private string GetTemplate()
        {
            var template = string.Empty;
            template += "<p>" + Program.stringsCatalog.GetString("Hello") + ",<br/>" + Program.stringsCatalog.GetString("This email is a test.") + "<br/> " + Program.stringsCatalog.GetString("Good job, your parameters are <b>correct</b>") + " !</p><p>" + AppConfig.ProductName + "</p>";

            content = template;
            return template;
        }
    }
}
