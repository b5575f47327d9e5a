using Licence;
using NGettext;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RalveRo.Tests
{
    public class FormsTests
    {
        [Fact]
        public void CustomControlsPaintWithoutException()
        {
            var errors = new List<Exception>();
            ThreadExceptionEventHandler handler = (sender, e) => errors.Add(e.Exception);
            Application.ThreadException += handler;
            try
            {
                using (var form = new Form())
                {
                    form.Controls.Add(new CustomProgressBar { Width = 200, Value = 40, infotext = "Archiving a file with a long name" });
                    form.Controls.Add(new CustomTextBox { Top = 40, Text = "text" });
                    form.Controls.Add(new CustomComboBox { Top = 80 });
                    form.Controls.Add(new CustomDateTimePicker { Top = 120 });
                    form.Show();
                    form.Refresh();
                    Application.DoEvents();
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void RegisterFormRegistersNoWrongKeyNorMissingArguments()
        {
            AppConfig.setAppConfig();
            Licence.Config.productName = AppConfig.ProductName;
            Program.stringsCatalog = new Catalog();
            string before = CheckRalveRo.getLicenceKey();

            new RegisterForm(new[] { "-register", "someone", "ABCD-EFGH" }).Dispose();
            new RegisterForm(new[] { "-register" }).Dispose();

            Assert.Equal(before, CheckRalveRo.getLicenceKey());
        }
    }
}
