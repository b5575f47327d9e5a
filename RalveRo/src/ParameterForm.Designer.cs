namespace RalveRo
{
    partial class ParameterForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterForm));
            this.browseLogDirectory = new System.Windows.Forms.FolderBrowserDialog();
            this.browseJobsDirectory = new System.Windows.Forms.FolderBrowserDialog();
            this.param_tabs = new System.Windows.Forms.TabControl();
            this.param_general_tab = new System.Windows.Forms.TabPage();
            this.panel_historydays = new System.Windows.Forms.FlowLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.numeric_historydays = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.checkbox_useHistory = new System.Windows.Forms.CheckBox();
            this.radio_logformattxt = new System.Windows.Forms.RadioButton();
            this.label_logformat = new System.Windows.Forms.Label();
            this.radio_logformathtml = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.Languages_comboBox = new CustomComboBox();
            this.jobpathbrowse_button = new System.Windows.Forms.Button();
            this.logpathbrowse_button = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.param_jobpath_textbox = new CustomTextBox();
            this.paramlogpath_textBox = new CustomTextBox();
            this.param_email_tab = new System.Windows.Forms.TabPage();
            this.label_cautioncompresszip = new System.Windows.Forms.Label();
            this.comboBox_chiffrement = new CustomComboBox();
            this.label_chiffrement = new System.Windows.Forms.Label();
            this.Button_testCheckEmail = new System.Windows.Forms.Button();
            this.param_zipattachedfile_checkbox = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.param_authentification_checkbox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.param_emailFrom_textbox = new CustomTextBox();
            this.param_smtpPassword_texbox = new CustomTextBox();
            this.param_smtpUser_textbox = new CustomTextBox();
            this.param_smtpPort_textbox = new CustomTextBox();
            this.param_smtpHost_textbox = new CustomTextBox();
            this.cancelparam_button = new System.Windows.Forms.Button();
            this.saveparam_button = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_cleanhistory = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.param_tabs.SuspendLayout();
            this.param_general_tab.SuspendLayout();
            this.panel_historydays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_historydays)).BeginInit();
            this.param_email_tab.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // param_tabs
            // 
            this.param_tabs.Controls.Add(this.param_general_tab);
            this.param_tabs.Controls.Add(this.param_email_tab);
            this.param_tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.param_tabs.Location = new System.Drawing.Point(0, 0);
            this.param_tabs.Name = "param_tabs";
            this.param_tabs.SelectedIndex = 0;
            this.param_tabs.Size = new System.Drawing.Size(573, 379);
            this.param_tabs.TabIndex = 10;
            // 
            // param_general_tab
            // 
            this.param_general_tab.Controls.Add(this.panel_historydays);
            this.param_general_tab.Controls.Add(this.checkbox_useHistory);
            this.param_general_tab.Controls.Add(this.radio_logformattxt);
            this.param_general_tab.Controls.Add(this.button_cleanhistory);
            this.param_general_tab.Controls.Add(this.label_logformat);
            this.param_general_tab.Controls.Add(this.radio_logformathtml);
            this.param_general_tab.Controls.Add(this.label3);
            this.param_general_tab.Controls.Add(this.Languages_comboBox);
            this.param_general_tab.Controls.Add(this.jobpathbrowse_button);
            this.param_general_tab.Controls.Add(this.logpathbrowse_button);
            this.param_general_tab.Controls.Add(this.label2);
            this.param_general_tab.Controls.Add(this.label1);
            this.param_general_tab.Controls.Add(this.param_jobpath_textbox);
            this.param_general_tab.Controls.Add(this.paramlogpath_textBox);
            this.param_general_tab.Location = new System.Drawing.Point(4, 22);
            this.param_general_tab.Name = "param_general_tab";
            this.param_general_tab.Padding = new System.Windows.Forms.Padding(3);
            this.param_general_tab.Size = new System.Drawing.Size(565, 353);
            this.param_general_tab.TabIndex = 0;
            this.param_general_tab.Text = "General";
            this.param_general_tab.UseVisualStyleBackColor = true;
            this.param_general_tab.Click += new System.EventHandler(this.Param_general_tab_Click);
            // 
            // panel_historydays
            // 
            this.panel_historydays.Controls.Add(this.label10);
            this.panel_historydays.Controls.Add(this.numeric_historydays);
            this.panel_historydays.Controls.Add(this.label11);
            this.panel_historydays.Enabled = false;
            this.panel_historydays.Location = new System.Drawing.Point(106, 244);
            this.panel_historydays.Name = "panel_historydays";
            this.panel_historydays.Size = new System.Drawing.Size(291, 24);
            this.panel_historydays.TabIndex = 26;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 0);
            this.label10.MinimumSize = new System.Drawing.Size(0, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(115, 20);
            this.label10.TabIndex = 25;
            this.label10.Text = "Keep a copy of files for";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numeric_historydays
            // 
            this.numeric_historydays.Location = new System.Drawing.Point(124, 3);
            this.numeric_historydays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numeric_historydays.Name = "numeric_historydays";
            this.numeric_historydays.Size = new System.Drawing.Size(47, 20);
            this.numeric_historydays.TabIndex = 24;
            this.Tooltip.SetToolTip(this.numeric_historydays, "Application will delete file copies older than days value");
            this.numeric_historydays.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(177, 0);
            this.label11.MinimumSize = new System.Drawing.Size(0, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 20);
            this.label11.TabIndex = 26;
            this.label11.Text = "days";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkbox_useHistory
            // 
            this.checkbox_useHistory.AutoSize = true;
            this.checkbox_useHistory.Location = new System.Drawing.Point(93, 221);
            this.checkbox_useHistory.Name = "checkbox_useHistory";
            this.checkbox_useHistory.Size = new System.Drawing.Size(128, 17);
            this.checkbox_useHistory.TabIndex = 23;
            this.checkbox_useHistory.Text = "Secure file restoration";
            this.Tooltip.SetToolTip(this.checkbox_useHistory, "Keeps a copy of the file restored until next archive in case of crash");
            this.checkbox_useHistory.UseVisualStyleBackColor = true;
            this.checkbox_useHistory.CheckedChanged += new System.EventHandler(this.Checkbox_useHistory_CheckedChanged);
            // 
            // radio_logformattxt
            // 
            this.radio_logformattxt.AutoSize = true;
            this.radio_logformattxt.Location = new System.Drawing.Point(287, 139);
            this.radio_logformattxt.Name = "radio_logformattxt";
            this.radio_logformattxt.Size = new System.Drawing.Size(36, 17);
            this.radio_logformattxt.TabIndex = 22;
            this.radio_logformattxt.TabStop = true;
            this.radio_logformattxt.Text = "txt";
            this.Tooltip.SetToolTip(this.radio_logformattxt, "Format in which logs will be saved");
            this.radio_logformattxt.UseVisualStyleBackColor = true;
            this.radio_logformattxt.CheckedChanged += new System.EventHandler(this.Radio_logformattxt_CheckedChanged);
            this.radio_logformattxt.Validating += new System.ComponentModel.CancelEventHandler(this.Radio_logformattxt_Validating);
            // 
            // label_logformat
            // 
            this.label_logformat.AutoSize = true;
            this.label_logformat.Location = new System.Drawing.Point(90, 141);
            this.label_logformat.Name = "label_logformat";
            this.label_logformat.Size = new System.Drawing.Size(63, 13);
            this.label_logformat.TabIndex = 21;
            this.label_logformat.Text = "Log format :";
            // 
            // radio_logformathtml
            // 
            this.radio_logformathtml.AutoSize = true;
            this.radio_logformathtml.Location = new System.Drawing.Point(207, 139);
            this.radio_logformathtml.Name = "radio_logformathtml";
            this.radio_logformathtml.Size = new System.Drawing.Size(44, 17);
            this.radio_logformathtml.TabIndex = 20;
            this.radio_logformathtml.TabStop = true;
            this.radio_logformathtml.Text = "html";
            this.Tooltip.SetToolTip(this.radio_logformathtml, "Format in which logs will be saved");
            this.radio_logformathtml.UseVisualStyleBackColor = true;
            this.radio_logformathtml.CheckedChanged += new System.EventHandler(this.Radio_logformathtml_CheckedChanged);
            this.radio_logformathtml.Validating += new System.ComponentModel.CancelEventHandler(this.Radio_logformathtml_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(90, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Language :";
            // 
            // Languages_comboBox
            // 
            this.Languages_comboBox.BackColor = System.Drawing.Color.White;
            this.Languages_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Languages_comboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Languages_comboBox.FormattingEnabled = true;
            this.Languages_comboBox.Location = new System.Drawing.Point(191, 59);
            this.Languages_comboBox.Name = "Languages_comboBox";
            this.Languages_comboBox.Size = new System.Drawing.Size(181, 21);
            this.Languages_comboBox.TabIndex = 18;
            this.Tooltip.SetToolTip(this.Languages_comboBox, "Application language");
            this.Languages_comboBox.Validating += new System.ComponentModel.CancelEventHandler(this.Languages_comboBox_Validating);
            // 
            // jobpathbrowse_button
            // 
            this.jobpathbrowse_button.BackColor = System.Drawing.Color.WhiteSmoke;
            this.jobpathbrowse_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.jobpathbrowse_button.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.jobpathbrowse_button.Location = new System.Drawing.Point(403, 175);
            this.jobpathbrowse_button.Name = "jobpathbrowse_button";
            this.jobpathbrowse_button.Size = new System.Drawing.Size(75, 23);
            this.jobpathbrowse_button.TabIndex = 17;
            this.jobpathbrowse_button.Text = "Browse";
            this.jobpathbrowse_button.UseVisualStyleBackColor = false;
            this.jobpathbrowse_button.Click += new System.EventHandler(this.Jobpathbrowse_button_Click);
            // 
            // logpathbrowse_button
            // 
            this.logpathbrowse_button.BackColor = System.Drawing.Color.WhiteSmoke;
            this.logpathbrowse_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.logpathbrowse_button.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.logpathbrowse_button.Location = new System.Drawing.Point(403, 97);
            this.logpathbrowse_button.Name = "logpathbrowse_button";
            this.logpathbrowse_button.Size = new System.Drawing.Size(75, 23);
            this.logpathbrowse_button.TabIndex = 16;
            this.logpathbrowse_button.Text = "Browse";
            this.logpathbrowse_button.UseVisualStyleBackColor = false;
            this.logpathbrowse_button.Click += new System.EventHandler(this.Logpathbrowse_button_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(90, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Tasks path :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(90, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Log path :";
            // 
            // param_jobpath_textbox
            // 
            this.param_jobpath_textbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.param_jobpath_textbox.Location = new System.Drawing.Point(191, 176);
            this.param_jobpath_textbox.Name = "param_jobpath_textbox";
            this.param_jobpath_textbox.Size = new System.Drawing.Size(181, 20);
            this.param_jobpath_textbox.TabIndex = 11;
            this.Tooltip.SetToolTip(this.param_jobpath_textbox, "Path in which jobs will be saved");
            this.param_jobpath_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.Param_jobpath_textbox_Validating);
            // 
            // paramlogpath_textBox
            // 
            this.paramlogpath_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.paramlogpath_textBox.Location = new System.Drawing.Point(191, 98);
            this.paramlogpath_textBox.Name = "paramlogpath_textBox";
            this.paramlogpath_textBox.Size = new System.Drawing.Size(181, 20);
            this.paramlogpath_textBox.TabIndex = 10;
            this.Tooltip.SetToolTip(this.paramlogpath_textBox, "Path where archive logs will be saved");
            this.paramlogpath_textBox.Validating += new System.ComponentModel.CancelEventHandler(this.Paramlogpath_textBox_Validating);
            // 
            // param_email_tab
            // 
            this.param_email_tab.Controls.Add(this.label_cautioncompresszip);
            this.param_email_tab.Controls.Add(this.comboBox_chiffrement);
            this.param_email_tab.Controls.Add(this.label_chiffrement);
            this.param_email_tab.Controls.Add(this.Button_testCheckEmail);
            this.param_email_tab.Controls.Add(this.param_zipattachedfile_checkbox);
            this.param_email_tab.Controls.Add(this.label9);
            this.param_email_tab.Controls.Add(this.label8);
            this.param_email_tab.Controls.Add(this.label7);
            this.param_email_tab.Controls.Add(this.label6);
            this.param_email_tab.Controls.Add(this.param_authentification_checkbox);
            this.param_email_tab.Controls.Add(this.label5);
            this.param_email_tab.Controls.Add(this.label4);
            this.param_email_tab.Controls.Add(this.param_emailFrom_textbox);
            this.param_email_tab.Controls.Add(this.param_smtpPassword_texbox);
            this.param_email_tab.Controls.Add(this.param_smtpUser_textbox);
            this.param_email_tab.Controls.Add(this.param_smtpPort_textbox);
            this.param_email_tab.Controls.Add(this.param_smtpHost_textbox);
            this.param_email_tab.Location = new System.Drawing.Point(4, 22);
            this.param_email_tab.Name = "param_email_tab";
            this.param_email_tab.Padding = new System.Windows.Forms.Padding(3);
            this.param_email_tab.Size = new System.Drawing.Size(565, 353);
            this.param_email_tab.TabIndex = 1;
            this.param_email_tab.Text = "Email";
            this.param_email_tab.UseVisualStyleBackColor = true;
            this.param_email_tab.Click += new System.EventHandler(this.Param_email_tab_Click);
            // 
            // label_cautioncompresszip
            // 
            this.label_cautioncompresszip.AutoSize = true;
            this.label_cautioncompresszip.ForeColor = System.Drawing.Color.Red;
            this.label_cautioncompresszip.Location = new System.Drawing.Point(249, 258);
            this.label_cautioncompresszip.Name = "label_cautioncompresszip";
            this.label_cautioncompresszip.Size = new System.Drawing.Size(224, 13);
            this.label_cautioncompresszip.TabIndex = 17;
            this.label_cautioncompresszip.Text = "Please check spams if you don't receive email";
            // 
            // comboBox_chiffrement
            // 
            this.comboBox_chiffrement.BackColor = System.Drawing.Color.White;
            this.comboBox_chiffrement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_chiffrement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_chiffrement.FormattingEnabled = true;
            this.comboBox_chiffrement.Location = new System.Drawing.Point(164, 77);
            this.comboBox_chiffrement.Name = "comboBox_chiffrement";
            this.comboBox_chiffrement.Size = new System.Drawing.Size(163, 21);
            this.comboBox_chiffrement.TabIndex = 16;
            this.comboBox_chiffrement.SelectedIndexChanged += new System.EventHandler(this.ComboBox_chiffrement_SelectedIndexChanged);
            this.comboBox_chiffrement.Validating += new System.ComponentModel.CancelEventHandler(this.ComboBox_chiffrement_Validating);
            // 
            // label_chiffrement
            // 
            this.label_chiffrement.AutoSize = true;
            this.label_chiffrement.Location = new System.Drawing.Point(62, 80);
            this.label_chiffrement.Name = "label_chiffrement";
            this.label_chiffrement.Size = new System.Drawing.Size(63, 13);
            this.label_chiffrement.TabIndex = 15;
            this.label_chiffrement.Text = "Encryption :";
            // 
            // Button_testCheckEmail
            // 
            this.Button_testCheckEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_testCheckEmail.Location = new System.Drawing.Point(433, 141);
            this.Button_testCheckEmail.Name = "Button_testCheckEmail";
            this.Button_testCheckEmail.Size = new System.Drawing.Size(100, 43);
            this.Button_testCheckEmail.TabIndex = 14;
            this.Button_testCheckEmail.Text = "Test";
            this.Tooltip.SetToolTip(this.Button_testCheckEmail, "Test wether your email parameters are correct");
            this.Button_testCheckEmail.UseVisualStyleBackColor = true;
            this.Button_testCheckEmail.Click += new System.EventHandler(this.Button_testCheckEmail_Click);
            // 
            // param_zipattachedfile_checkbox
            // 
            this.param_zipattachedfile_checkbox.AutoSize = true;
            this.param_zipattachedfile_checkbox.Location = new System.Drawing.Point(65, 256);
            this.param_zipattachedfile_checkbox.Name = "param_zipattachedfile_checkbox";
            this.param_zipattachedfile_checkbox.Size = new System.Drawing.Size(160, 17);
            this.param_zipattachedfile_checkbox.TabIndex = 13;
            this.param_zipattachedfile_checkbox.Text = "Compress attached files (zip)";
            this.Tooltip.SetToolTip(this.param_zipattachedfile_checkbox, "Choose wether you wish to compress logs in the email sent after archiving");
            this.param_zipattachedfile_checkbox.UseVisualStyleBackColor = true;
            this.param_zipattachedfile_checkbox.CheckedChanged += new System.EventHandler(this.Param_zipattachedfile_checkbox_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(43, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(187, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Email configuration when task finished";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(62, 212);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(74, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "Sender email :";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(98, 171);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Password :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(98, 144);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Username :";
            // 
            // param_authentification_checkbox
            // 
            this.param_authentification_checkbox.AutoSize = true;
            this.param_authentification_checkbox.Location = new System.Drawing.Point(62, 115);
            this.param_authentification_checkbox.Name = "param_authentification_checkbox";
            this.param_authentification_checkbox.Size = new System.Drawing.Size(138, 17);
            this.param_authentification_checkbox.TabIndex = 8;
            this.param_authentification_checkbox.Text = "Authentification needed";
            this.param_authentification_checkbox.UseVisualStyleBackColor = true;
            this.param_authentification_checkbox.CheckedChanged += new System.EventHandler(this.Param_authentification_checkbox_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(356, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Port :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(62, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "SMTP host :";
            // 
            // param_emailFrom_textbox
            // 
            this.param_emailFrom_textbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.param_emailFrom_textbox.Location = new System.Drawing.Point(163, 208);
            this.param_emailFrom_textbox.Name = "param_emailFrom_textbox";
            this.param_emailFrom_textbox.Size = new System.Drawing.Size(164, 20);
            this.param_emailFrom_textbox.TabIndex = 4;
            this.param_emailFrom_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.Param_emailFrom_textbox_Validating);
            // 
            // param_smtpPassword_texbox
            // 
            this.param_smtpPassword_texbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.param_smtpPassword_texbox.Enabled = false;
            this.param_smtpPassword_texbox.Location = new System.Drawing.Point(198, 167);
            this.param_smtpPassword_texbox.Name = "param_smtpPassword_texbox";
            this.param_smtpPassword_texbox.PasswordChar = '*';
            this.param_smtpPassword_texbox.Size = new System.Drawing.Size(173, 20);
            this.param_smtpPassword_texbox.TabIndex = 3;
            this.param_smtpPassword_texbox.Validating += new System.ComponentModel.CancelEventHandler(this.Param_smtpPassword_texbox_Validating);
            // 
            // param_smtpUser_textbox
            // 
            this.param_smtpUser_textbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.param_smtpUser_textbox.Enabled = false;
            this.param_smtpUser_textbox.Location = new System.Drawing.Point(198, 140);
            this.param_smtpUser_textbox.Name = "param_smtpUser_textbox";
            this.param_smtpUser_textbox.Size = new System.Drawing.Size(173, 20);
            this.param_smtpUser_textbox.TabIndex = 2;
            this.param_smtpUser_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.Param_smtpUser_textbox_Validating);
            // 
            // param_smtpPort_textbox
            // 
            this.param_smtpPort_textbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.param_smtpPort_textbox.Location = new System.Drawing.Point(394, 78);
            this.param_smtpPort_textbox.Name = "param_smtpPort_textbox";
            this.param_smtpPort_textbox.Size = new System.Drawing.Size(48, 20);
            this.param_smtpPort_textbox.TabIndex = 1;
            this.param_smtpPort_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Param_smtpPort_textbox_KeyPress);
            this.param_smtpPort_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.Param_smtpPort_textbox_Validating);
            // 
            // param_smtpHost_textbox
            // 
            this.param_smtpHost_textbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.param_smtpHost_textbox.Location = new System.Drawing.Point(163, 44);
            this.param_smtpHost_textbox.Name = "param_smtpHost_textbox";
            this.param_smtpHost_textbox.Size = new System.Drawing.Size(164, 20);
            this.param_smtpHost_textbox.TabIndex = 0;
            this.Tooltip.SetToolTip(this.param_smtpHost_textbox, "SMTP host for sending email after archiving");
            this.param_smtpHost_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.Param_smtpHost_textbox_Validating);
            // 
            // cancelparam_button
            // 
            this.cancelparam_button.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cancelparam_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelparam_button.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelparam_button.Location = new System.Drawing.Point(301, 15);
            this.cancelparam_button.Name = "cancelparam_button";
            this.cancelparam_button.Size = new System.Drawing.Size(88, 36);
            this.cancelparam_button.TabIndex = 17;
            this.cancelparam_button.Text = "Close";
            this.cancelparam_button.UseVisualStyleBackColor = false;
            this.cancelparam_button.Click += new System.EventHandler(this.Cancelparam_button_Click);
            // 
            // saveparam_button
            // 
            this.saveparam_button.BackColor = System.Drawing.Color.WhiteSmoke;
            this.saveparam_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveparam_button.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.saveparam_button.Location = new System.Drawing.Point(211, 15);
            this.saveparam_button.Name = "saveparam_button";
            this.saveparam_button.Size = new System.Drawing.Size(84, 36);
            this.saveparam_button.TabIndex = 16;
            this.saveparam_button.Text = "Save";
            this.saveparam_button.UseVisualStyleBackColor = false;
            this.saveparam_button.Click += new System.EventHandler(this.Saveparam_button_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cancelparam_button);
            this.panel1.Controls.Add(this.saveparam_button);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 309);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(573, 70);
            this.panel1.TabIndex = 18;
            // 
            // button_cleanhistory
            // 
            this.button_cleanhistory.AutoSize = true;
            this.button_cleanhistory.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_cleanhistory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cleanhistory.Location = new System.Drawing.Point(403, 245);
            this.button_cleanhistory.Name = "button_cleanhistory";
            this.button_cleanhistory.Size = new System.Drawing.Size(84, 25);
            this.button_cleanhistory.TabIndex = 27;
            this.button_cleanhistory.Text = "Clean now";
            this.button_cleanhistory.UseVisualStyleBackColor = false;
            this.button_cleanhistory.Click += new System.EventHandler(this.button_cleanhistory_Click);
            // 
            // ParameterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(573, 379);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.param_tabs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ParameterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameters";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.param_tabs.ResumeLayout(false);
            this.param_general_tab.ResumeLayout(false);
            this.param_general_tab.PerformLayout();
            this.panel_historydays.ResumeLayout(false);
            this.panel_historydays.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_historydays)).EndInit();
            this.param_email_tab.ResumeLayout(false);
            this.param_email_tab.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog browseLogDirectory;
        private System.Windows.Forms.FolderBrowserDialog browseJobsDirectory;
        private System.Windows.Forms.TabControl param_tabs;
        private System.Windows.Forms.TabPage param_general_tab;
        private System.Windows.Forms.Label label3;
        private CustomComboBox Languages_comboBox;
        private System.Windows.Forms.Button jobpathbrowse_button;
        private System.Windows.Forms.Button logpathbrowse_button;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private CustomTextBox param_jobpath_textbox;
        private CustomTextBox paramlogpath_textBox;
        private System.Windows.Forms.TabPage param_email_tab;
        private CustomTextBox param_smtpUser_textbox;
        private CustomTextBox param_smtpPort_textbox;
        private CustomTextBox param_smtpHost_textbox;
        private System.Windows.Forms.Label label4;
        private CustomTextBox param_emailFrom_textbox;
        private CustomTextBox param_smtpPassword_texbox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox param_authentification_checkbox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button cancelparam_button;
        private System.Windows.Forms.Button saveparam_button;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button Button_testCheckEmail;
        private System.Windows.Forms.CheckBox param_zipattachedfile_checkbox;
        private CustomComboBox comboBox_chiffrement;
        private System.Windows.Forms.Label label_chiffrement;
        private System.Windows.Forms.RadioButton radio_logformattxt;
        private System.Windows.Forms.Label label_logformat;
        private System.Windows.Forms.RadioButton radio_logformathtml;
        private System.Windows.Forms.CheckBox checkbox_useHistory;
        private System.Windows.Forms.Label label_cautioncompresszip;
        private System.Windows.Forms.FlowLayoutPanel panel_historydays;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numeric_historydays;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button_cleanhistory;
    }
}
