/*
 * Loads the current Program.settings into the controls when the form is built, lets the user edit
 * general options (paths, language, log format, file history) and SMTP email options, and writes
 * them back through UserSettings.Save. Each ValidateX method both returns a bool and flags or
 * clears its control through SetError/ClearError. Validating handlers run them as focus leaves a
 * field, tab clicks run the form's Validate, and the save and test buttons run them in groups. The
 * email checks only apply once a host or sender is filled in or authentication is checked, so
 * leaving all of these empty turns email off. The encryption list and the port box are kept in
 * step in both directions.
 */
using RalveRo.File32Manager;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RalveRo
{
    public partial class ParameterForm : NiForm
    {

        /// <summary>
        /// Initializes the parameter window
        /// </summary>
        public ParameterForm()
        {
            // Must run first: every following line writes into controls that InitializeComponent
            // creates.
            InitializeComponent();
            if (Program.translated)
            {
                Translate();
            }
            // Init fields
            paramlogpath_textBox.Text       = Program.settings.LogPath;
            param_jobpath_textbox.Text      = Program.settings.TaskPath;
            // Binding to the KeyValuePair properties makes the list show the language name while
            // SelectedValue yields the culture code, e.g. "English" is shown and "en" is the
            // value.
            Languages_comboBox.DisplayMember = "Key";
            Languages_comboBox.ValueMember = "Value";
            
            // The item list is emptied before binding, since a bound combo box takes its entries
            // from DataSource alone.
            Languages_comboBox.Items.Clear();
            Languages_comboBox.DataSource = LoadLanguages();
            
            // The stored code must equal one of the codes returned by LoadLanguages for an entry
            // to be selected.
            Languages_comboBox.SelectedValue = Program.settings.Language;

            // Hidden here before the zip checkbox is set at the end of the constructor, whose
            // CheckedChanged handler shows the caution again when the stored option is on.
            label_cautioncompresszip.Visible = false;

            // Chiffrement combobox initialisation

            comboBox_chiffrement.DisplayMember = "Key";
            comboBox_chiffrement.ValueMember = "Value";
            
            comboBox_chiffrement.Items.Clear();
            // Each encryption mode maps to its usual port: None to 25, SSL/TLS to 465, StartTLS to
            // 587. The values are strings so they can be matched against SmtpPort.ToString().
            comboBox_chiffrement.DataSource = new System.Collections.Generic.List<object>()
            {
                new System.Collections.Generic.KeyValuePair<string, string>(Program.stringsCatalog.GetString("None"), "25"),
                new System.Collections.Generic.KeyValuePair<string, string>(Program.stringsCatalog.GetString("SSL/TLS"), "465"),
                new System.Collections.Generic.KeyValuePair<string, string>(Program.stringsCatalog.GetString("StartTLS"), "587")
            };
            // Selecting an entry fires SelectedIndexChanged, which writes the preset port into the
            // port box. A stored port such as 2525 matches no entry, and the next lines overwrite
            // the port box with the stored value in either case.
            comboBox_chiffrement.SelectedValue = Program.settings.SmtpPort.ToString();

            // Email tab initialisation
            param_smtpHost_textbox.Text     = Program.settings.SmtpHost;
            param_smtpPort_textbox.Text     = Program.settings.SmtpPort.ToString();
            // Authentication is inferred from a non-empty stored user. Checking the box fires its
            // CheckedChanged handler, which enables the user and password boxes that the designer
            // creates disabled.
            if (Program.settings.UserSmtp != string.Empty)
            {
                param_authentification_checkbox.Checked = true;
                param_smtpUser_textbox.Text         = Program.settings.UserSmtp;
                // The stored password is kept encrypted. It is decrypted and turned into a plain
                // string only to fill the masked box, and it is encrypted again on save.
                param_smtpPassword_texbox.Text      = EncryptedString.ToInsecureString(EncryptedString.DecryptString(Program.settings.PasswordSmtp)); ;
            }
            param_emailFrom_textbox.Text    = Program.settings.EmailFrom;


            // Only "html" and "txt" are recognised. Any other stored value leaves both radios
            // unchecked, so ValidateLogFormat blocks saving until one is picked.
            if(Program.settings.LogFormat == "html")
            {
                radio_logformathtml.Checked = true;
            }else if(Program.settings.LogFormat == "txt")
            {
                radio_logformattxt.Checked = true;
            }


            // The checkbox starts unchecked, so assigning false raises no CheckedChanged event.
            // The explicit branches below therefore set the panel and button state in both cases.
            checkbox_useHistory.Checked = Program.settings.UseHistory;
            if (checkbox_useHistory.Checked)
            {
                panel_historydays.Enabled = true;
                button_cleanhistory.Enabled = true;
                // The stored day count is loaded only when history is on; otherwise the control
                // keeps its designer value of 1. NumericUpDown throws if the value lies outside
                // its Minimum of 1 and its Maximum, which is left at its default.
                numeric_historydays.Value = Program.settings.HistoryDays;
            }
            else
            {
                panel_historydays.Enabled = false;
                button_cleanhistory.Enabled = false;
            }

            // When Program.netObsolete is set, the zip option is forced off and hidden, so the
            // save always stores false for it.
            if (Program.netObsolete)
            {
                param_zipattachedfile_checkbox.Checked = false;
                param_zipattachedfile_checkbox.Hide();
            }
            else
            {
                param_zipattachedfile_checkbox.Checked = Program.settings.ZipAttachedFile;
                param_zipattachedfile_checkbox.Show();

            }
        }

        /// <summary>
        /// Save button : save if parameters are valid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Saveparam_button_Click(object sender, System.EventArgs e)
        {
            // The && short-circuits: when the email check fails, the general fields are not
            // validated or flagged here. The else branch re-runs every validator so that all
            // faulty fields get flagged.
            if (EmailParametersAreValid() && GeneralParametersAreValid())
            {
                // Saving parameters in configuration files
                Program.settings.LogPath            = paramlogpath_textBox.Text;
                Program.settings.TaskPath           = param_jobpath_textbox.Text;                               
                // The cast works because every DataSource entry is a KeyValuePair<string, string>.
                // ValidateLanguages has already ensured that something is selected.
                Program.settings.Language           = ((KeyValuePair<string, string>)Languages_comboBox.SelectedItem).Value;

                Program.settings.UseHistory         = checkbox_useHistory.Checked;
                // The day count is stored even when history is off, so it is kept for the next
                // time history is turned on.
                Program.settings.HistoryDays        = (int) numeric_historydays.Value;
                // The cleanup task is created or updated, or deleted, on every successful save,
                // whether or not the history options changed.
                if (checkbox_useHistory.Checked)
                {
                    createOrUpdateCleanupTask();
                }
                else
                {
                    deleteCleanupTask();
                }
                    

                // Log format
                if (radio_logformathtml.Checked)
                {
                    Program.settings.LogFormat = "html";
                }else if (radio_logformattxt.Checked)
                {
                    Program.settings.LogFormat = "txt";
                }

                // If no authentification, username and pwd to null
                if (!param_authentification_checkbox.Checked)
                {
                    // Clearing the boxes makes the lines below store an empty user and password
                    // when authentication is off.
                    param_smtpUser_textbox.Text         = string.Empty;
                    param_smtpPassword_texbox.Text      = string.Empty;
                }
                
                // Email form
                Program.settings.SmtpHost           = param_smtpHost_textbox.Text;
                // An empty port falls back to 25, the same value as the "None" encryption entry.
                if (param_smtpPort_textbox.Text != string.Empty)
                {
                    Program.settings.SmtpPort = int.Parse(param_smtpPort_textbox.Text);
                }else
                {
                    Program.settings.SmtpPort = 25;
                }
                Program.settings.UserSmtp           = param_smtpUser_textbox.Text;
                // A non-empty password is stored encrypted. An empty one is stored as empty, and
                // the constructor only decrypts the password when a user is stored.
                if (param_smtpPassword_texbox.Text != string.Empty)
                {
                    Program.settings.PasswordSmtp       = EncryptedString.EncryptString(EncryptedString.ToSecureString(param_smtpPassword_texbox.Text));
                }else
                {
                    Program.settings.PasswordSmtp = string.Empty;
                }
                
                Program.settings.EmailFrom          = param_emailFrom_textbox.Text;
                Program.settings.ZipAttachedFile    = param_zipattachedfile_checkbox.Checked;

                // save
                if (UserSettings.Save(Program.settings) == true)
                {
                    MessageBox.Show(Program.stringsCatalog.GetString("Parameters saved"));
                    Close();
                }
                else
                {
                    MessageBox.Show(Program.stringsCatalog.GetString("An error occured") + " : " + Program.stringsCatalog.GetString("Parameters could not be saved"));
                }
            }
            else
            {
                // Running the collectors calls every validator again, and the message lists each
                // failing field, e.g. "...: SMTP port, Log path".
                var errors = GetInvalidEmailParameters();
                errors.AddRange(GetInvalidGeneralParameters());
                MessageBox.Show(Program.stringsCatalog.GetString("Some parameters are mandatory, please check fields") + " : " + string.Join(", ", errors));
            }         
        }

        /// <summary>
        /// Cancel button : Closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancelparam_button_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Log path browse button : opens the folder broader for users to browse log folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Logpathbrowse_button_Click(object sender, System.EventArgs e)
        {
            // The text box changes only when the dialog returns OK; cancelling keeps the previous
            // path.
            if(browseLogDirectory.ShowDialog() == DialogResult.OK)
            {
                paramlogpath_textBox.Text       = browseLogDirectory.SelectedPath;
            }
        }

        /// <summary>
        /// Job path browse button : opens the folder broader for users to browse task folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Jobpathbrowse_button_Click(object sender, System.EventArgs e)
        {
            if (browseJobsDirectory.ShowDialog() == DialogResult.OK)
            {
                param_jobpath_textbox.Text      = browseJobsDirectory.SelectedPath;
            }
        }

        /// <summary>
        /// Load available languages' codes in program directory locale/ subfolders.
        /// </summary>
        private System.Collections.Generic.List<object> LoadLanguages()
        {
            // English ("en") is always the first entry. Each subfolder of "locale" beside the
            // executable then adds one entry named after the culture its folder name designates.
            var identifiers = new System.Collections.Generic.List<object>();

            // Fulfill languages with known languages and their codes
            identifiers.Add(new System.Collections.Generic.KeyValuePair<string, string>("English", "en"));

            // Check if locale folder exists
            var pathLocale = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName + @"\" + "locale\\";
            if (Directory.Exists(pathLocale))
            {
                string[] subdirectories = null;
                // Récupération de la liste des dossiers contenus dans le dossier locale
                try
                {
                    // Any exception while listing the folders leaves subdirectories null, so only
                    // English is returned.
                    subdirectories = FileHelpers.FindDirectories(pathLocale, "*.*");
                }
                catch (System.Exception)
                {

                }

                if(subdirectories != null)
                {
                    foreach (var directory in subdirectories)
                    {
                        // Check if directory name match with a localized language
                        var segments = directory.Split('\\');
                        var language = new CultureInfo(segments[segments.Length - 1]);

                        // The invariant culture is skipped, so only named cultures become
                        // selectable.
                        if (language != null && !language.Equals(CultureInfo.InvariantCulture))
                        {
                            identifiers.Add(new KeyValuePair<string, string>(language.DisplayName, language.Name));
                        }
                    }
                }                
            }

            return identifiers;
        }
        
        /// <summary>
        /// Checking the box enables the credential boxes. Unchecking it disables and empties them,
        /// so old credentials are not saved later.
        /// </summary>
        private void Param_authentification_checkbox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (param_authentification_checkbox.Checked)
            {
                param_smtpUser_textbox.Enabled = true;
                param_smtpPassword_texbox.Enabled = true;
            }
            else
            {
                param_smtpUser_textbox.Enabled = false;
                param_smtpUser_textbox.Text = string.Empty;
                param_smtpPassword_texbox.Enabled = false;
                param_smtpPassword_texbox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Check if all mandatory parameters are set.
        /// </summary>
        /// <returns></returns>
        private bool EmailParametersAreValid()
        {
            // All three triggers empty or off means email is not used, so the group counts as
            // valid. Otherwise the checks stop at the first failure, and only that control is
            // flagged.
            if(param_smtpHost_textbox.Text != string.Empty || param_emailFrom_textbox.Text != string.Empty || param_authentification_checkbox.Checked == true)
            {
                if(!ValidateEmail())
                {
                    return false;
                }

                if (!ValidateSmtpHost())
                {
                    return false;
                }

                if (!ValidateSmtpPort())
                {
                    return false;
                }

                if (!ValidateSmtpUser())
                {
                    return false;
                }

                if (!ValidateSmtpPassword())
                {
                    return false;
                }
            }           

            return true;
        }

        /// <summary>
        /// Uses the same trigger as EmailParametersAreValid but runs every validator. It collects a
        /// translated label for each one that fails, so the save message can name every faulty
        /// field.
        /// </summary>
        private System.Collections.Generic.List<string> GetInvalidEmailParameters()
        {
            var errors = new System.Collections.Generic.List<string>();
            if (param_smtpHost_textbox.Text != string.Empty || param_emailFrom_textbox.Text != string.Empty || param_authentification_checkbox.Checked == true)
            {
                if (!ValidateEmail())
                {
                    errors.Add(Program.stringsCatalog.GetString("Email"));
                }

                if (!ValidateSmtpHost())
                {
                    errors.Add(Program.stringsCatalog.GetString("STMP host"));
                }

                if (!ValidateSmtpPort())
                {
                    errors.Add(Program.stringsCatalog.GetString("SMTP port"));
                }

                if (!ValidateSmtpUser())
                {
                    errors.Add(Program.stringsCatalog.GetString("SMTP user"));
                }

                if (!ValidateSmtpPassword())
                {
                    errors.Add(Program.stringsCatalog.GetString("SMTP password"));
                }
            }          

            return errors;
        }

        /// <summary>
        /// The general checks always apply. They stop at the first failure, so the later controls
        /// are not flagged in that call.
        /// </summary>
        private bool GeneralParametersAreValid()
        {
            if (!ValidateLogpath())
            {
                return false;
            }
            if (!ValidateJobpath())
            {
                return false;
            }

            if (!ValidateLanguages())
            {
                return false;
            }

            if (!ValidateLogFormat())
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Runs all four general validators without stopping, collecting a translated label for
        /// each failing one.
        /// </summary>
        private System.Collections.Generic.List<string> GetInvalidGeneralParameters()
        {
            var errors = new System.Collections.Generic.List<string>();
            if (!ValidateLogpath())
            {
                errors.Add(Program.stringsCatalog.GetString("Log path"));
            }

            if (!ValidateJobpath())
            {
                errors.Add(Program.stringsCatalog.GetString("Job path"));
            }

            if (!ValidateLanguages())
            {
                errors.Add(Program.stringsCatalog.GetString("Language"));
            }

            if (!ValidateLogFormat())
            {
                errors.Add(Program.stringsCatalog.GetString("Log format"));
            }

            return errors;
        }

        private bool ValidateLogpath()
        {
            // The log path is only checked for emptiness here; whether the folder exists is not
            // tested.
            if (Validators.Empty(paramlogpath_textBox.Text))
            {
                SetError(paramlogpath_textBox, Program.stringsCatalog.GetString("Path is mandatory."));
                return false;
            }
            else
            {
                ClearError(paramlogpath_textBox);
            }
            return true;
        }

        private bool ValidateJobpath()
        {
            if (Validators.Empty(param_jobpath_textbox.Text))
            {
                SetError(param_jobpath_textbox, Program.stringsCatalog.GetString("Path is mandatory."));
                return false;
            }
            else
            {
                ClearError(param_jobpath_textbox);
            }
            return true;
        }

        private bool ValidateLanguages()
        {
            // SelectedValue is null when no entry is selected, for instance when the stored
            // language matched none of the loaded codes.
            if (Languages_comboBox.SelectedValue == null || Validators.Empty(Languages_comboBox.SelectedValue.ToString()))
            {
                SetError(Languages_comboBox, Program.stringsCatalog.GetString("Language is mandatory."));
                return false;
            }
            else
            {
                ClearError(Languages_comboBox);
            }

            return true;
        }

        /// <summary>
        /// Assert that language is not empty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Languages_comboBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateLanguages();
        }

        /// <summary>
        /// Log directory path not empty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Paramlogpath_textBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateLogpath();
        }

        /// <summary>
        /// Jobs directory path not empty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Param_jobpath_textbox_Validating(object sender, CancelEventArgs e)
        {
            ValidateJobpath();
        }

        /// <summary>
        /// Select chiffrement type event handler : port setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_chiffrement_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Also fires while the constructor binds and selects the list. It copies the chosen
            // preset port into the port box and clears the port error, since every preset lies
            // within 1 to 65535.
            var combobox = sender as ComboBox; 
            if(combobox.SelectedValue != null)
            {
                param_smtpPort_textbox.Text = combobox.SelectedValue.ToString();
                ClearError(param_smtpPort_textbox);
            }
        }



        #region Sending test email methods

        /// <summary>
        /// Check wether user parameters are correct by sending them an email
        /// </summary>
        private void Button_testCheckEmail_Click(object sender, System.EventArgs e)
        {
            // Only the email group is checked before testing. The mail is built from the current,
            // unsaved field values, so settings can be tried before they are saved.
            if (EmailParametersAreValid())
            {
                // The dialog asks for a recipient, which the sending thread reads from its emailTo
                // field.
                using (var testMailDialog = new TestMailForm())
                {
                    if (testMailDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The caption is kept so the worker thread can restore it once sending
                        // ends.
                        var originalButtonText = Button_testCheckEmail.Text;
                        Button_testCheckEmail.Text = Program.stringsCatalog.GetString("Sending...");

                        // The port is parsed from the text box, which the KeyPress handler
                        // restricts to typed digits and ValidateSmtpPort has range-checked when
                        // the email group is active.
                        SendMail testmail = new SendMail(param_smtpHost_textbox.Text, int.Parse(param_smtpPort_textbox.Text), param_emailFrom_textbox.Text, param_smtpUser_textbox.Text, param_smtpPassword_texbox.Text);

                        testmail.SetSubject("[" + AppConfig.ProductName + "] " + Program.stringsCatalog.GetString("Hello") + "!");
                        RalveRo.Templates.MailTest mailContent = new RalveRo.Templates.MailTest();
                        testmail.SetBody(mailContent.content);

                        // Create a new thread in order not to lock application during mail waiting. Need to invoke UI due to disabling button and terminating the different Thread.
                        Thread t = new Thread(delegate ()
                        {
                            if (testmail.Send(testMailDialog.emailTo))
                            {
                                MessageBox.Show(Program.stringsCatalog.GetString("Connection succeeded. A email has been sent to you."));
                            }
                            else
                            {
                                MessageBox.Show(Program.stringsCatalog.GetString("Email could not be sent. Please check your parameters."));
                            }

                            // UI invoke of inserted object
                            if (Button_testCheckEmail != null)
                            {
                                // The delegate runs off the UI thread, so the button text is
                                // restored through Invoke on the thread that owns the button,
                                // unless the form has been closed meanwhile.
                                try
                                {
                                    Button_testCheckEmail.Invoke((MethodInvoker)(() =>
                                    {
                                        Button_testCheckEmail.Text = originalButtonText;
                                    }));
                                }
                                catch (System.InvalidOperationException)
                                {
                                }
                            }
                        });
                        // Start returns at once, so the button shows "Sending..." until the thread
                        // restores its caption.
                        t.Start();
                    }
                }
            }
            else
            {
                MessageBox.Show(Program.stringsCatalog.GetString("Please check mandatory fields."));
            }
        }

        #endregion

        #region Email Validating methods

        /// <summary>
        /// Empty email address not required since users chose to use email or not with SMTP host parameter
        /// </summary>
        private void Param_emailFrom_textbox_Validating(object sender, CancelEventArgs e)
        {
            ValidateEmail();
        }

        private bool ValidateEmail()
        {
            // A sender address is required only when a host is set or authentication is checked.
            // It must then be non-empty and pass Validators.ValidEmail.
            if(param_smtpHost_textbox.Text != string.Empty || param_authentification_checkbox.Checked == true)
            {
                if (Validators.Empty(param_emailFrom_textbox.Text))
                {
                    SetError(param_emailFrom_textbox, Program.stringsCatalog.GetString("Email is mandatory."));
                    return false;
                }
                else if (!Validators.ValidEmail(param_emailFrom_textbox.Text))
                {
                    SetError(param_emailFrom_textbox, Program.stringsCatalog.GetString("Email address is incorrect."));
                    return false;
                }
            }
            // Reached when the address is not required or is valid, so any earlier error on the
            // field is removed.
            ClearError(param_emailFrom_textbox);
            return true;
        }

        /// <summary>
        /// Only digits are allowed in email port field
        /// </summary>
        private void Param_smtpPort_textbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and control keys such as Backspace pass through. Any other typed key is
            // marked handled and never reaches the box.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Set chiffrement combobox item if the port is a preset value 
        /// </summary>
        private void Param_smtpPort_textbox_Validating(object sender, CancelEventArgs e)
        {
            // A typed port that equals a preset selects the matching encryption entry, e.g. "465"
            // selects SSL/TLS. A port such as 2525 leaves the list unchanged.
            if(param_smtpPort_textbox.Text != string.Empty)
            {
                foreach(var item in comboBox_chiffrement.Items)
                {
                    if(((KeyValuePair<string, string>)item).Value == param_smtpPort_textbox.Text)
                    {
                        comboBox_chiffrement.SelectedValue = param_smtpPort_textbox.Text;
                        break;
                    }
                }
            }

            ValidateSmtpPort();
        }

        private bool ValidateSmtpPort()
        {
            // Uses the same trigger as the email group. The port is then required and must lie
            // between 1 and 65535, e.g. "0" or "70000" are rejected.
            if (param_smtpHost_textbox.Text != string.Empty || param_authentification_checkbox.Checked == true || param_emailFrom_textbox.Text != string.Empty)
            {
                if (Validators.Empty(param_smtpPort_textbox.Text))
                {
                    SetError(param_smtpPort_textbox, Program.stringsCatalog.GetString("Field is mandatory."));
                    return false;
                }
                else if (int.Parse(param_smtpPort_textbox.Text) > 65535 || int.Parse(param_smtpPort_textbox.Text) < 1)
                {
                    SetError(param_smtpPort_textbox, Program.stringsCatalog.GetString("This field is invalid : port should be between 1 and 65535."));
                    return false;
                }
            }
            
            ClearError(param_smtpPort_textbox);
            return true;
        }

        /// <summary>
        /// Validate all number parameters and clear error if they are correct
        /// </summary>
        private void Param_email_tab_Click(object sender, System.EventArgs e)
        {
            // Clicking empty space on the tab runs validation for the focused control and then
            // removes focus from it, so its error icon reflects what was typed.
            Validate();
            ActiveControl = null;
        }

        private void Param_smtpHost_textbox_Validating(object sender, CancelEventArgs e)
        {
            ValidateSmtpHost();
        }

        private bool ValidateSmtpHost()
        {
            // The host is required when authentication is checked or a sender is entered. A host
            // on its own is never rejected here.
            if(param_authentification_checkbox.Checked == true || param_emailFrom_textbox.Text != string.Empty)
            {
                if(Validators.Empty(param_smtpHost_textbox.Text))
                {
                    SetError(param_smtpHost_textbox, Program.stringsCatalog.GetString("Field is mandatory."));
                    return false;
                }
            }

            ClearError(param_smtpHost_textbox);
            return true;
        }

        private void ComboBox_chiffrement_Validating(object sender, CancelEventArgs e)
        {
            ValidateChiffrement();
        }

        public bool ValidateChiffrement()
        {
            // Every encryption choice is accepted, as each entry only supplies a preset port.
            return true;
        }

        private void Param_smtpUser_textbox_Validating(object sender, CancelEventArgs e)
        {
            ValidateSmtpUser();
        }

        private bool ValidateSmtpUser()
        {
            // The user name is required only with authentication checked. In every other case its
            // error is cleared.
            if (param_authentification_checkbox.Checked && Validators.Empty(param_smtpUser_textbox.Text))
            {
                SetError(param_smtpUser_textbox, Program.stringsCatalog.GetString("Field is mandatory."));
                return false;
            }
            else
            {
                ClearError(param_smtpUser_textbox);
            }
            return true;
        }

        private void Param_smtpPassword_texbox_Validating(object sender, CancelEventArgs e)
        {
            ValidateSmtpPassword();
        }

        private bool ValidateSmtpPassword()
        {
            // Mirrors ValidateSmtpUser: a password is required only with authentication checked.
            if (param_authentification_checkbox.Checked && Validators.Empty(param_smtpPassword_texbox.Text))
            {
                SetError(param_smtpPassword_texbox, Program.stringsCatalog.GetString("Field is mandatory."));
                return false;
            }
            else
            {
                ClearError(param_smtpPassword_texbox);
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Checking html unchecks txt. That raises txt's CheckedChanged, which does nothing because
        /// txt is then unchecked.
        /// </summary>
        private void Radio_logformathtml_CheckedChanged(object sender, System.EventArgs e)
        {
            var radio = sender as RadioButton;
            if (radio.Checked)
            {
                radio_logformattxt.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the html handler, keeping at most one log format checked.
        /// </summary>
        private void Radio_logformattxt_CheckedChanged(object sender, System.EventArgs e)
        {
            var radio = sender as RadioButton;
            if (radio.Checked)
            {
                radio_logformathtml.Checked = false;
            }
        }

        private bool ValidateLogFormat()
        {
            // Both radios are flagged when neither is checked, which happens when the stored
            // format was neither "html" nor "txt".
            if (!radio_logformathtml.Checked && !radio_logformattxt.Checked)
            {
                SetError(radio_logformathtml, Program.stringsCatalog.GetString("Field is mandatory."));
                SetError(radio_logformattxt, Program.stringsCatalog.GetString("Field is mandatory."));
                return false;
            }
            else
            {
                ClearError(radio_logformathtml);
                ClearError(radio_logformattxt);
            }

            return true;
        }

        /// <summary>
        /// Check wether user parameters are correct by changing window tab
        /// </summary>
        private void Param_general_tab_Click(object sender, System.EventArgs e)
        {
            // Same as the email tab click: validates the focused control, then removes focus.
            Validate();
            ActiveControl = null;
        }

        /// <summary>
        /// Warn user he must check its smtp parameters if he wants the compression of email attached files
        /// </summary>
        private void Param_zipattachedfile_checkbox_CheckedChanged(object sender, System.EventArgs e)
        {
            // The spam caution is shown exactly while compression of attached files is checked.
            if(!param_zipattachedfile_checkbox.Checked)
            {
                label_cautioncompresszip.Visible = false;
            }
            else
            {
                label_cautioncompresszip.Visible = true;
            }
        }

        private void Radio_logformathtml_Validating(object sender, CancelEventArgs e)
        {
            ValidateLogFormat();
        }

        private void Radio_logformattxt_Validating(object sender, CancelEventArgs e)
        {
            ValidateLogFormat();
        }

        private void Checkbox_useHistory_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps the day panel and the clean button enabled only while history is on, the same
            // rule the constructor applies.
            if (checkbox_useHistory.Checked)
            {
                panel_historydays.Enabled = true;
                button_cleanhistory.Enabled = true;
            }
            else
            {
                panel_historydays.Enabled = false;
                button_cleanhistory.Enabled = false;
            }
        }

        private void createOrUpdateCleanupTask()
        {
            // Uses the day count shown on the form at save time.
            History.createWindowsTasks((int) numeric_historydays.Value);
        }

        private void deleteCleanupTask()
        {
            History.deleteWindowsTask();
        }

        private void button_cleanhistory_Click(object sender, System.EventArgs e)
        {
            // Uses the saved TaskPath, not the text box, so an unsaved task path is not searched.
            // The day count, by contrast, is read from the form as it stands.
            if (Directory.Exists(Program.settings.TaskPath))
            {
                if (MessageBox.Show(Program.stringsCatalog.GetString("Are you sure you want to clean histories now?"), "Caution", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Each file in the task folder is loaded as a task. The history under that
                    // task's PathTo is then cleaned with the chosen day count, e.g. 7.
                    var tasks = FileHelpers.FindFiles(Program.settings.TaskPath, "*.*");

                    foreach (var task in tasks)
                    {
                        var taskManager = new TaskManager(task);
                        taskManager.LoadTask();

                        History.CleanHistory(taskManager.Task.PathTo, (int) numeric_historydays.Value);

                    }
                }
                
            }else
            {
                MessageBox.Show(Program.stringsCatalog.GetString("No tasks found yet"));
            }
        }
    }
}
