using Licence;
using System;

namespace RalveRo
{
    /// <summary>
    /// Shown by "-register name key", which LicenceForm starts elevated once the key checks: the
    /// name and key are checked again here and registered for this machine.
    /// </summary>
    public partial class RegisterForm : NiForm
    {
        public RegisterForm(string[] args)
        {
            InitializeComponent();
            if (Program.translated)
            {
                Translate();
            }
            try
            {
                // Missing arguments are refused like a key that does not check.
                if (args.Length > 2 && CheckRalveRo.check(args[2], args[1], Program.version, true))
                {
                    register_text.Text = Program.stringsCatalog.GetString("licensed to ") + args[1];
                }
                else
                {
                    register_text.Text = Program.stringsCatalog.GetString("Incorrect licence");
                }
            }
            catch (Exception)
            {
                register_text.Text = Program.stringsCatalog.GetString("Error while registering license.");
            }
        }

        private void Close_register_button_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
