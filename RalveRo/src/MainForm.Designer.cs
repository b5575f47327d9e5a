namespace RalveRo
{
    partial class MainForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip_main = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_new = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_duplicate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_rename = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_refresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_schedule = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_parameters = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_licence = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_update = new System.Windows.Forms.ToolStripButton();
            this.listView_tasks = new RalveRo.CustomListView();
            this.panel_task = new System.Windows.Forms.Panel();
            this.label_name = new System.Windows.Forms.Label();
            this.textBox_name = new RalveRo.CustomTextBox();
            this.label_source = new System.Windows.Forms.Label();
            this.textBox_source = new RalveRo.CustomTextBox();
            this.button_source = new RalveRo.CustomFlatButton();
            this.label_destination = new System.Windows.Forms.Label();
            this.textBox_destination = new RalveRo.CustomTextBox();
            this.button_destination = new RalveRo.CustomFlatButton();
            this.label_daterule = new System.Windows.Forms.Label();
            this.combo_daterule = new RalveRo.CustomComboBox();
            this.datePicker_start = new RalveRo.CustomDateTimePicker();
            this.datePicker_end = new RalveRo.CustomDateTimePicker();
            this.numeric_days = new System.Windows.Forms.NumericUpDown();
            this.label_days = new System.Windows.Forms.Label();
            this.label_extensions = new System.Windows.Forms.Label();
            this.textBox_extensions = new RalveRo.CustomTextBox();
            this.combo_extensions = new RalveRo.CustomComboBox();
            this.label_foldersexclude = new System.Windows.Forms.Label();
            this.button_foldersexclude = new RalveRo.CustomFlatButton();
            this.label_foldersexcludelist = new System.Windows.Forms.Label();
            this.label_keywords = new System.Windows.Forms.Label();
            this.textBox_keywords = new RalveRo.CustomTextBox();
            this.checkBox_readonly = new System.Windows.Forms.CheckBox();
            this.checkBox_shortcut = new System.Windows.Forms.CheckBox();
            this.checkBox_orphan = new System.Windows.Forms.CheckBox();
            this.checkBox_emptyfolders = new System.Windows.Forms.CheckBox();
            this.checkBox_email = new System.Windows.Forms.CheckBox();
            this.textBox_email = new RalveRo.CustomTextBox();
            this.button_save = new RalveRo.CustomFlatButton();
            this.button_estimate = new RalveRo.CustomFlatButton();
            this.button_run = new RalveRo.CustomFlatButton();
            this.button_restore = new RalveRo.CustomFlatButton();
            this.button_relocate = new RalveRo.CustomFlatButton();
            this.progressBar = new RalveRo.CustomProgressBar();
            this.button_cancel = new RalveRo.CustomFlatButton();
            this.label_summary = new System.Windows.Forms.Label();
            this.button_details = new RalveRo.CustomFlatButton();
            this.listView_details = new System.Windows.Forms.ListView();
            this.timer_progress = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.toolStrip_main.SuspendLayout();
            this.panel_task.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_days)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip_main
            // 
            this.toolStrip_main.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip_main.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_main.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_new,
            this.toolStripButton_duplicate,
            this.toolStripButton_rename,
            this.toolStripButton_delete,
            this.toolStripButton_refresh,
            this.toolStripButton_schedule,
            this.toolStripSeparator1,
            this.toolStripButton_parameters,
            this.toolStripButton_licence,
            this.toolStripButton_update});
            this.toolStrip_main.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_main.Name = "toolStrip_main";
            this.toolStrip_main.Size = new System.Drawing.Size(1000, 55);
            this.toolStrip_main.TabIndex = 0;
            // 
            // toolStripButton_new
            // 
            this.toolStripButton_new.Image = global::RalveRo.Properties.Resources.icon_new_32;
            this.toolStripButton_new.Name = "toolStripButton_new";
            this.toolStripButton_new.Text = "New";
            this.toolStripButton_new.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_new.Click += new System.EventHandler(this.toolStripButton_new_Click);
            // 
            // toolStripButton_duplicate
            // 
            this.toolStripButton_duplicate.Image = global::RalveRo.Properties.Resources.icon_duplicate_32;
            this.toolStripButton_duplicate.Name = "toolStripButton_duplicate";
            this.toolStripButton_duplicate.Text = "Duplicate";
            this.toolStripButton_duplicate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_duplicate.Click += new System.EventHandler(this.toolStripButton_duplicate_Click);
            // 
            // toolStripButton_rename
            // 
            this.toolStripButton_rename.Image = global::RalveRo.Properties.Resources.icon_rename_32;
            this.toolStripButton_rename.Name = "toolStripButton_rename";
            this.toolStripButton_rename.Text = "Rename";
            this.toolStripButton_rename.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_rename.Click += new System.EventHandler(this.toolStripButton_rename_Click);
            // 
            // toolStripButton_delete
            // 
            this.toolStripButton_delete.Image = global::RalveRo.Properties.Resources.icon_delete_32;
            this.toolStripButton_delete.Name = "toolStripButton_delete";
            this.toolStripButton_delete.Text = "Delete";
            this.toolStripButton_delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_delete.Click += new System.EventHandler(this.toolStripButton_delete_Click);
            // 
            // toolStripButton_refresh
            // 
            this.toolStripButton_refresh.Image = global::RalveRo.Properties.Resources.icon_refresh_32;
            this.toolStripButton_refresh.Name = "toolStripButton_refresh";
            this.toolStripButton_refresh.Text = "Refresh";
            this.toolStripButton_refresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_refresh.Click += new System.EventHandler(this.toolStripButton_refresh_Click);
            // 
            // toolStripButton_schedule
            // 
            this.toolStripButton_schedule.Image = global::RalveRo.Properties.Resources.icon_cron_32;
            this.toolStripButton_schedule.Name = "toolStripButton_schedule";
            this.toolStripButton_schedule.Text = "Schedule";
            this.toolStripButton_schedule.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_schedule.Click += new System.EventHandler(this.toolStripButton_schedule_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButton_parameters
            // 
            this.toolStripButton_parameters.Name = "toolStripButton_parameters";
            this.toolStripButton_parameters.Text = "Parameters";
            this.toolStripButton_parameters.Click += new System.EventHandler(this.toolStripButton_parameters_Click);
            // 
            // toolStripButton_licence
            // 
            this.toolStripButton_licence.Name = "toolStripButton_licence";
            this.toolStripButton_licence.Text = "Licence";
            this.toolStripButton_licence.Click += new System.EventHandler(this.toolStripButton_licence_Click);
            // 
            // toolStripButton_update
            // 
            this.toolStripButton_update.Name = "toolStripButton_update";
            this.toolStripButton_update.Text = "Check for update";
            this.toolStripButton_update.Click += new System.EventHandler(this.toolStripButton_update_Click);
            // 
            // listView_tasks
            // 
            this.listView_tasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listView_tasks.HideSelection = false;
            this.listView_tasks.Location = new System.Drawing.Point(12, 70);
            this.listView_tasks.Name = "listView_tasks";
            this.listView_tasks.OwnerDraw = true;
            this.listView_tasks.Size = new System.Drawing.Size(300, 638);
            this.listView_tasks.TabIndex = 1;
            this.listView_tasks.TileSize = new System.Drawing.Size(280, 56);
            this.listView_tasks.UseCompatibleStateImageBehavior = false;
            this.listView_tasks.SelectedIndexChanged += new System.EventHandler(this.listView_tasks_SelectedIndexChanged);
            // 
            // panel_task
            // 
            this.panel_task.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_task.Controls.Add(this.label_name);
            this.panel_task.Controls.Add(this.textBox_name);
            this.panel_task.Controls.Add(this.label_source);
            this.panel_task.Controls.Add(this.textBox_source);
            this.panel_task.Controls.Add(this.button_source);
            this.panel_task.Controls.Add(this.label_destination);
            this.panel_task.Controls.Add(this.textBox_destination);
            this.panel_task.Controls.Add(this.button_destination);
            this.panel_task.Controls.Add(this.label_daterule);
            this.panel_task.Controls.Add(this.combo_daterule);
            this.panel_task.Controls.Add(this.datePicker_start);
            this.panel_task.Controls.Add(this.datePicker_end);
            this.panel_task.Controls.Add(this.numeric_days);
            this.panel_task.Controls.Add(this.label_days);
            this.panel_task.Controls.Add(this.label_extensions);
            this.panel_task.Controls.Add(this.textBox_extensions);
            this.panel_task.Controls.Add(this.combo_extensions);
            this.panel_task.Controls.Add(this.label_foldersexclude);
            this.panel_task.Controls.Add(this.button_foldersexclude);
            this.panel_task.Controls.Add(this.label_foldersexcludelist);
            this.panel_task.Controls.Add(this.label_keywords);
            this.panel_task.Controls.Add(this.textBox_keywords);
            this.panel_task.Controls.Add(this.checkBox_readonly);
            this.panel_task.Controls.Add(this.checkBox_shortcut);
            this.panel_task.Controls.Add(this.checkBox_orphan);
            this.panel_task.Controls.Add(this.checkBox_emptyfolders);
            this.panel_task.Controls.Add(this.checkBox_email);
            this.panel_task.Controls.Add(this.textBox_email);
            this.panel_task.Controls.Add(this.button_save);
            this.panel_task.Controls.Add(this.button_estimate);
            this.panel_task.Controls.Add(this.button_run);
            this.panel_task.Controls.Add(this.button_restore);
            this.panel_task.Controls.Add(this.button_relocate);
            this.panel_task.Controls.Add(this.progressBar);
            this.panel_task.Controls.Add(this.button_cancel);
            this.panel_task.Controls.Add(this.label_summary);
            this.panel_task.Controls.Add(this.button_details);
            this.panel_task.Controls.Add(this.listView_details);
            this.panel_task.Location = new System.Drawing.Point(324, 70);
            this.panel_task.Name = "panel_task";
            this.panel_task.Size = new System.Drawing.Size(664, 638);
            this.panel_task.TabIndex = 2;
            // 
            // label_name
            // 
            this.label_name.Location = new System.Drawing.Point(10, 13);
            this.label_name.Name = "label_name";
            this.label_name.Size = new System.Drawing.Size(135, 13);
            this.label_name.TabIndex = 0;
            this.label_name.Text = "Name";
            // 
            // textBox_name
            // 
            this.textBox_name.Location = new System.Drawing.Point(150, 10);
            this.textBox_name.Name = "textBox_name";
            this.textBox_name.Size = new System.Drawing.Size(300, 22);
            this.textBox_name.TabIndex = 1;
            // 
            // label_source
            // 
            this.label_source.Location = new System.Drawing.Point(10, 45);
            this.label_source.Name = "label_source";
            this.label_source.Size = new System.Drawing.Size(135, 13);
            this.label_source.TabIndex = 2;
            this.label_source.Text = "Source folder";
            // 
            // textBox_source
            // 
            this.textBox_source.Location = new System.Drawing.Point(150, 42);
            this.textBox_source.Name = "textBox_source";
            this.textBox_source.Size = new System.Drawing.Size(440, 22);
            this.textBox_source.TabIndex = 3;
            // 
            // button_source
            // 
            this.button_source.Image = global::RalveRo.Properties.Resources.folder_Open_16xLG;
            this.button_source.Location = new System.Drawing.Point(596, 42);
            this.button_source.Name = "button_source";
            this.button_source.Size = new System.Drawing.Size(28, 22);
            this.button_source.TabIndex = 4;
            this.button_source.UseVisualStyleBackColor = false;
            this.button_source.Click += new System.EventHandler(this.button_source_Click);
            // 
            // label_destination
            // 
            this.label_destination.Location = new System.Drawing.Point(10, 77);
            this.label_destination.Name = "label_destination";
            this.label_destination.Size = new System.Drawing.Size(135, 13);
            this.label_destination.TabIndex = 5;
            this.label_destination.Text = "Archive folder";
            // 
            // textBox_destination
            // 
            this.textBox_destination.Location = new System.Drawing.Point(150, 74);
            this.textBox_destination.Name = "textBox_destination";
            this.textBox_destination.Size = new System.Drawing.Size(440, 22);
            this.textBox_destination.TabIndex = 6;
            // 
            // button_destination
            // 
            this.button_destination.Image = global::RalveRo.Properties.Resources.folder_Open_16xLG;
            this.button_destination.Location = new System.Drawing.Point(596, 74);
            this.button_destination.Name = "button_destination";
            this.button_destination.Size = new System.Drawing.Size(28, 22);
            this.button_destination.TabIndex = 7;
            this.button_destination.UseVisualStyleBackColor = false;
            this.button_destination.Click += new System.EventHandler(this.button_destination_Click);
            // 
            // label_daterule
            // 
            this.label_daterule.Location = new System.Drawing.Point(10, 109);
            this.label_daterule.Name = "label_daterule";
            this.label_daterule.Size = new System.Drawing.Size(135, 13);
            this.label_daterule.TabIndex = 8;
            this.label_daterule.Text = "Files modified";
            // 
            // combo_daterule
            // 
            this.combo_daterule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_daterule.Location = new System.Drawing.Point(150, 106);
            this.combo_daterule.Name = "combo_daterule";
            this.combo_daterule.Size = new System.Drawing.Size(220, 21);
            this.combo_daterule.TabIndex = 9;
            this.combo_daterule.SelectedIndexChanged += new System.EventHandler(this.combo_daterule_SelectedIndexChanged);
            // 
            // datePicker_start
            // 
            this.datePicker_start.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePicker_start.Location = new System.Drawing.Point(150, 138);
            this.datePicker_start.Name = "datePicker_start";
            this.datePicker_start.Size = new System.Drawing.Size(130, 20);
            this.datePicker_start.TabIndex = 10;
            // 
            // datePicker_end
            // 
            this.datePicker_end.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePicker_end.Location = new System.Drawing.Point(290, 138);
            this.datePicker_end.Name = "datePicker_end";
            this.datePicker_end.Size = new System.Drawing.Size(130, 20);
            this.datePicker_end.TabIndex = 11;
            // 
            // numeric_days
            // 
            this.numeric_days.Location = new System.Drawing.Point(430, 138);
            this.numeric_days.Maximum = new decimal(new int[] {
            36500,
            0,
            0,
            0});
            this.numeric_days.Name = "numeric_days";
            this.numeric_days.Size = new System.Drawing.Size(70, 20);
            this.numeric_days.TabIndex = 12;
            // 
            // label_days
            // 
            this.label_days.Location = new System.Drawing.Point(506, 141);
            this.label_days.Name = "label_days";
            this.label_days.Size = new System.Drawing.Size(120, 13);
            this.label_days.TabIndex = 13;
            this.label_days.Text = "days";
            // 
            // label_extensions
            // 
            this.label_extensions.Location = new System.Drawing.Point(10, 173);
            this.label_extensions.Name = "label_extensions";
            this.label_extensions.Size = new System.Drawing.Size(135, 13);
            this.label_extensions.TabIndex = 14;
            this.label_extensions.Text = "Extensions (.txt;.log)";
            // 
            // textBox_extensions
            // 
            this.textBox_extensions.Location = new System.Drawing.Point(150, 170);
            this.textBox_extensions.Name = "textBox_extensions";
            this.textBox_extensions.Size = new System.Drawing.Size(300, 22);
            this.textBox_extensions.TabIndex = 15;
            // 
            // combo_extensions
            // 
            this.combo_extensions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_extensions.Location = new System.Drawing.Point(460, 170);
            this.combo_extensions.Name = "combo_extensions";
            this.combo_extensions.Size = new System.Drawing.Size(130, 21);
            this.combo_extensions.TabIndex = 16;
            // 
            // label_foldersexclude
            // 
            this.label_foldersexclude.Location = new System.Drawing.Point(10, 207);
            this.label_foldersexclude.Name = "label_foldersexclude";
            this.label_foldersexclude.Size = new System.Drawing.Size(135, 13);
            this.label_foldersexclude.TabIndex = 17;
            this.label_foldersexclude.Text = "Excluded folders";
            // 
            // button_foldersexclude
            // 
            this.button_foldersexclude.Location = new System.Drawing.Point(150, 202);
            this.button_foldersexclude.Name = "button_foldersexclude";
            this.button_foldersexclude.Size = new System.Drawing.Size(130, 24);
            this.button_foldersexclude.TabIndex = 18;
            this.button_foldersexclude.Text = "Choose...";
            this.button_foldersexclude.UseVisualStyleBackColor = false;
            this.button_foldersexclude.Click += new System.EventHandler(this.button_foldersexclude_Click);
            // 
            // label_foldersexcludelist
            // 
            this.label_foldersexcludelist.AutoEllipsis = true;
            this.label_foldersexcludelist.Location = new System.Drawing.Point(290, 207);
            this.label_foldersexcludelist.Name = "label_foldersexcludelist";
            this.label_foldersexcludelist.Size = new System.Drawing.Size(360, 13);
            this.label_foldersexcludelist.TabIndex = 19;
            // 
            // label_keywords
            // 
            this.label_keywords.Location = new System.Drawing.Point(10, 237);
            this.label_keywords.Name = "label_keywords";
            this.label_keywords.Size = new System.Drawing.Size(135, 13);
            this.label_keywords.TabIndex = 20;
            this.label_keywords.Text = "Folder keywords (a;b)";
            // 
            // textBox_keywords
            // 
            this.textBox_keywords.Location = new System.Drawing.Point(150, 234);
            this.textBox_keywords.Name = "textBox_keywords";
            this.textBox_keywords.Size = new System.Drawing.Size(300, 22);
            this.textBox_keywords.TabIndex = 21;
            // 
            // checkBox_readonly
            // 
            this.checkBox_readonly.Location = new System.Drawing.Point(150, 266);
            this.checkBox_readonly.Name = "checkBox_readonly";
            this.checkBox_readonly.Size = new System.Drawing.Size(210, 20);
            this.checkBox_readonly.TabIndex = 22;
            this.checkBox_readonly.Text = "Read-only files";
            this.checkBox_readonly.UseVisualStyleBackColor = true;
            // 
            // checkBox_shortcut
            // 
            this.checkBox_shortcut.Location = new System.Drawing.Point(370, 266);
            this.checkBox_shortcut.Name = "checkBox_shortcut";
            this.checkBox_shortcut.Size = new System.Drawing.Size(210, 20);
            this.checkBox_shortcut.TabIndex = 23;
            this.checkBox_shortcut.Text = "Create shortcuts";
            this.checkBox_shortcut.UseVisualStyleBackColor = true;
            // 
            // checkBox_orphan
            // 
            this.checkBox_orphan.Location = new System.Drawing.Point(150, 292);
            this.checkBox_orphan.Name = "checkBox_orphan";
            this.checkBox_orphan.Size = new System.Drawing.Size(210, 20);
            this.checkBox_orphan.TabIndex = 24;
            this.checkBox_orphan.Text = "Delete orphan shortcuts";
            this.checkBox_orphan.UseVisualStyleBackColor = true;
            // 
            // checkBox_emptyfolders
            // 
            this.checkBox_emptyfolders.Location = new System.Drawing.Point(370, 292);
            this.checkBox_emptyfolders.Name = "checkBox_emptyfolders";
            this.checkBox_emptyfolders.Size = new System.Drawing.Size(210, 20);
            this.checkBox_emptyfolders.TabIndex = 25;
            this.checkBox_emptyfolders.Text = "Delete empty folders";
            this.checkBox_emptyfolders.UseVisualStyleBackColor = true;
            // 
            // checkBox_email
            // 
            this.checkBox_email.Location = new System.Drawing.Point(150, 318);
            this.checkBox_email.Name = "checkBox_email";
            this.checkBox_email.Size = new System.Drawing.Size(210, 20);
            this.checkBox_email.TabIndex = 26;
            this.checkBox_email.Text = "Send the log by email to";
            this.checkBox_email.UseVisualStyleBackColor = true;
            // 
            // textBox_email
            // 
            this.textBox_email.Location = new System.Drawing.Point(370, 317);
            this.textBox_email.Name = "textBox_email";
            this.textBox_email.Size = new System.Drawing.Size(220, 22);
            this.textBox_email.TabIndex = 27;
            // 
            // button_save
            // 
            this.button_save.Image = global::RalveRo.Properties.Resources.icon_save_16;
            this.button_save.Location = new System.Drawing.Point(10, 356);
            this.button_save.Name = "button_save";
            this.button_save.Size = new System.Drawing.Size(120, 32);
            this.button_save.TabIndex = 28;
            this.button_save.Text = "Save";
            this.button_save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_save.UseVisualStyleBackColor = false;
            this.button_save.Click += new System.EventHandler(this.button_save_Click);
            // 
            // button_estimate
            // 
            this.button_estimate.Image = global::RalveRo.Properties.Resources.icon_estimate_16;
            this.button_estimate.Location = new System.Drawing.Point(150, 356);
            this.button_estimate.Name = "button_estimate";
            this.button_estimate.Size = new System.Drawing.Size(120, 32);
            this.button_estimate.TabIndex = 29;
            this.button_estimate.Text = "Estimate";
            this.button_estimate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_estimate.UseVisualStyleBackColor = false;
            this.button_estimate.Click += new System.EventHandler(this.button_estimate_Click);
            // 
            // button_run
            // 
            this.button_run.Image = global::RalveRo.Properties.Resources.icon_run_16;
            this.button_run.Location = new System.Drawing.Point(275, 356);
            this.button_run.Name = "button_run";
            this.button_run.Size = new System.Drawing.Size(120, 32);
            this.button_run.TabIndex = 30;
            this.button_run.Text = "Run";
            this.button_run.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_run.UseVisualStyleBackColor = false;
            this.button_run.Click += new System.EventHandler(this.button_run_Click);
            // 
            // button_restore
            // 
            this.button_restore.Image = global::RalveRo.Properties.Resources.icon_restore_16;
            this.button_restore.Location = new System.Drawing.Point(400, 356);
            this.button_restore.Name = "button_restore";
            this.button_restore.Size = new System.Drawing.Size(120, 32);
            this.button_restore.TabIndex = 31;
            this.button_restore.Text = "Restore all";
            this.button_restore.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_restore.UseVisualStyleBackColor = false;
            this.button_restore.Click += new System.EventHandler(this.button_restore_Click);
            // 
            // button_relocate
            // 
            this.button_relocate.Image = global::RalveRo.Properties.Resources.icon_transfer;
            this.button_relocate.Location = new System.Drawing.Point(525, 356);
            this.button_relocate.Name = "button_relocate";
            this.button_relocate.Size = new System.Drawing.Size(120, 32);
            this.button_relocate.TabIndex = 32;
            this.button_relocate.Text = "Relocate";
            this.button_relocate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_relocate.UseVisualStyleBackColor = false;
            this.button_relocate.Click += new System.EventHandler(this.button_relocate_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 402);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(530, 24);
            this.progressBar.TabIndex = 33;
            // 
            // button_cancel
            // 
            this.button_cancel.Enabled = false;
            this.button_cancel.Location = new System.Drawing.Point(550, 402);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(104, 24);
            this.button_cancel.TabIndex = 34;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = false;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // label_summary
            // 
            this.label_summary.Location = new System.Drawing.Point(10, 436);
            this.label_summary.Name = "label_summary";
            this.label_summary.Size = new System.Drawing.Size(530, 100);
            this.label_summary.TabIndex = 35;
            // 
            // button_details
            // 
            this.button_details.Image = global::RalveRo.Properties.Resources.icon_moredetails;
            this.button_details.Location = new System.Drawing.Point(550, 436);
            this.button_details.Name = "button_details";
            this.button_details.Size = new System.Drawing.Size(104, 28);
            this.button_details.TabIndex = 36;
            this.button_details.Text = "Details";
            this.button_details.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_details.UseVisualStyleBackColor = false;
            this.button_details.Click += new System.EventHandler(this.button_details_Click);
            // 
            // listView_details
            // 
            this.listView_details.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_details.FullRowSelect = true;
            this.listView_details.Location = new System.Drawing.Point(10, 540);
            this.listView_details.Name = "listView_details";
            this.listView_details.Size = new System.Drawing.Size(644, 90);
            this.listView_details.TabIndex = 37;
            this.listView_details.UseCompatibleStateImageBehavior = false;
            this.listView_details.View = System.Windows.Forms.View.Details;
            this.listView_details.Visible = false;
            // 
            // timer_progress
            // 
            this.timer_progress.Interval = 200;
            this.timer_progress.Tick += new System.EventHandler(this.timer_progress_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 720);
            this.Controls.Add(this.panel_task);
            this.Controls.Add(this.listView_tasks);
            this.Controls.Add(this.toolStrip_main);
            this.Name = "MainForm";
            this.Text = "RalveRo";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.toolStrip_main.ResumeLayout(false);
            this.toolStrip_main.PerformLayout();
            this.panel_task.ResumeLayout(false);
            this.panel_task.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_days)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip_main;
        private System.Windows.Forms.ToolStripButton toolStripButton_new;
        private System.Windows.Forms.ToolStripButton toolStripButton_duplicate;
        private System.Windows.Forms.ToolStripButton toolStripButton_rename;
        private System.Windows.Forms.ToolStripButton toolStripButton_delete;
        private System.Windows.Forms.ToolStripButton toolStripButton_refresh;
        private System.Windows.Forms.ToolStripButton toolStripButton_schedule;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton_parameters;
        private System.Windows.Forms.ToolStripButton toolStripButton_licence;
        private System.Windows.Forms.ToolStripButton toolStripButton_update;
        internal CustomListView listView_tasks;
        private System.Windows.Forms.Panel panel_task;
        private System.Windows.Forms.Label label_name;
        internal CustomTextBox textBox_name;
        private System.Windows.Forms.Label label_source;
        internal CustomTextBox textBox_source;
        private CustomFlatButton button_source;
        private System.Windows.Forms.Label label_destination;
        internal CustomTextBox textBox_destination;
        private CustomFlatButton button_destination;
        private System.Windows.Forms.Label label_daterule;
        internal CustomComboBox combo_daterule;
        internal CustomDateTimePicker datePicker_start;
        internal CustomDateTimePicker datePicker_end;
        private System.Windows.Forms.NumericUpDown numeric_days;
        private System.Windows.Forms.Label label_days;
        private System.Windows.Forms.Label label_extensions;
        internal CustomTextBox textBox_extensions;
        internal CustomComboBox combo_extensions;
        private System.Windows.Forms.Label label_foldersexclude;
        private CustomFlatButton button_foldersexclude;
        private System.Windows.Forms.Label label_foldersexcludelist;
        private System.Windows.Forms.Label label_keywords;
        private CustomTextBox textBox_keywords;
        private System.Windows.Forms.CheckBox checkBox_readonly;
        internal System.Windows.Forms.CheckBox checkBox_shortcut;
        private System.Windows.Forms.CheckBox checkBox_orphan;
        private System.Windows.Forms.CheckBox checkBox_emptyfolders;
        internal System.Windows.Forms.CheckBox checkBox_email;
        internal CustomTextBox textBox_email;
        private CustomFlatButton button_save;
        private CustomFlatButton button_estimate;
        private CustomFlatButton button_run;
        private CustomFlatButton button_restore;
        private CustomFlatButton button_relocate;
        private CustomProgressBar progressBar;
        private CustomFlatButton button_cancel;
        internal System.Windows.Forms.Label label_summary;
        private CustomFlatButton button_details;
        internal System.Windows.Forms.ListView listView_details;
        private System.Windows.Forms.Timer timer_progress;
    }
}
