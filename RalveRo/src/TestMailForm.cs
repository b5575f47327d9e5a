/*
 * Dialog that asks for a recipient address for a test email. Typing is filtered to letters,
 * digits, '.', '@' and control keys. Validation runs when the box loses focus, when the form is
 * clicked, or after a keystroke once the text holds both '@' and '.'. Send is enabled only after
 * validation passes. Send copies the address into emailTo and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace RalveRo
{
    public partial class TestMailForm : NiForm
    {
        /// <summary>
        /// Set only by Send; Cancel leaves it at its previous value, empty for a new form.
        /// </summary>
        public string emailTo = string.Empty;

        public TestMailForm()
        {
            InitializeComponent();
            if (Program.translated) Translate();
            // Starts disabled because the box is empty; ValidateEmailTo is the only code that
            // enables it.
            Button_SendEmailTest.Enabled = false;
        }
       
        private void Button_SendEmailTest_Click(object sender, EventArgs e)
        {
            emailTo = textbox_emailTo.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Button_CancelEmailTest_Click(object sender, EventArgs e)
        {
            errorProvider.SetError(textbox_emailTo, string.Empty);
            Close();
        }

        private void CustomTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ValidateEmailTo();
        }

        private void ValidateEmailTo()
        {
            // Empty text shows no error, but disables Send.
            if (textbox_emailTo.Text != string.Empty)
            {
                if (!Validators.ValidEmail(textbox_emailTo.Text))
                {
                    textbox_emailTo.IsInvalid();
                    errorProvider.SetError(textbox_emailTo, Program.stringsCatalog.GetString("Incorrect email address."));
                    Button_SendEmailTest.Enabled = false;
                    return;
                }
                textbox_emailTo.IsValid();
                errorProvider.SetError(textbox_emailTo, String.Empty);
                Button_SendEmailTest.Enabled = true;
            }
            else
            {
                Button_SendEmailTest.Enabled = false;
            }
        }

        private void TestMail_Click(object sender, EventArgs e)
        {
            ValidateEmailTo();
            // Clearing ActiveControl moves focus off the text box after the check.
            this.ActiveControl = null;
        }

        private void Textbox_emailTo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '@')
            {
                // Sets the handler to not pass the character to the control.
                e.Handled = true;
            }
            // KeyPress fires before the typed character reaches Text, so the text is checked once
            // the key has been applied.
            BeginInvoke((MethodInvoker)delegate ()
            {
                // While typing, an address like "a@b" is neither flagged nor accepted, so Send
                // keeps its previous state.
                if (textbox_emailTo.Text.Contains("@") && textbox_emailTo.Text.Contains("."))
                {
                    ValidateEmailTo();
                }
            });
        }
    }
}
