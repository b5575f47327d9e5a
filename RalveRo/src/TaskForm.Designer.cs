namespace RalveRo
{
    partial class TaskForm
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
            this.radio_once = new System.Windows.Forms.RadioButton();
            this.radio_every = new System.Windows.Forms.RadioButton();
            this.combo_typeduree = new System.Windows.Forms.ComboBox();
            this.date_picker = new System.Windows.Forms.DateTimePicker();
            this.time_picker = new System.Windows.Forms.DateTimePicker();
            this.button_save_task = new CustomFlatButton();
            this.button_cancel_task = new CustomFlatButton();
            this.label_createtask = new System.Windows.Forms.Label();
            this.label_task_name = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.dataGridListTasks = new System.Windows.Forms.DataGridView();
            this.panel_edittask = new System.Windows.Forms.Panel();
            this.button_addwintask = new CustomFlatButton();
            this.button_deletewintask = new CustomFlatButton();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.button_sync_task = new CustomFlatButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridListTasks)).BeginInit();
            this.panel_edittask.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // radio_once
            // 
            this.radio_once.AutoSize = true;
            this.radio_once.Location = new System.Drawing.Point(141, 64);
            this.radio_once.Name = "radio_once";
            this.radio_once.Size = new System.Drawing.Size(51, 17);
            this.radio_once.TabIndex = 0;
            this.radio_once.TabStop = true;
            this.radio_once.Text = "Once";
            this.radio_once.UseVisualStyleBackColor = true;
            this.radio_once.CheckedChanged += new System.EventHandler(this.Radio_once_CheckedChanged);
            // 
            // radio_every
            // 
            this.radio_every.AutoSize = true;
            this.radio_every.Location = new System.Drawing.Point(141, 110);
            this.radio_every.Name = "radio_every";
            this.radio_every.Size = new System.Drawing.Size(52, 17);
            this.radio_every.TabIndex = 1;
            this.radio_every.TabStop = true;
            this.radio_every.Text = "Every";
            this.radio_every.UseVisualStyleBackColor = true;
            this.radio_every.CheckedChanged += new System.EventHandler(this.Radio_every_CheckedChanged);
            // 
            // combo_typeduree
            // 
            this.combo_typeduree.FormattingEnabled = true;
            this.combo_typeduree.Location = new System.Drawing.Point(240, 109);
            this.combo_typeduree.Name = "combo_typeduree";
            this.combo_typeduree.Size = new System.Drawing.Size(121, 21);
            this.combo_typeduree.TabIndex = 3;
            // 
            // date_picker
            // 
            this.date_picker.Location = new System.Drawing.Point(141, 5);
            this.date_picker.Name = "date_picker";
            this.date_picker.Size = new System.Drawing.Size(200, 20);
            this.date_picker.TabIndex = 6;
            // 
            // time_picker
            // 
            this.time_picker.CustomFormat = "HH:mm";
            this.time_picker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.time_picker.Location = new System.Drawing.Point(360, 5);
            this.time_picker.Name = "time_picker";
            this.time_picker.ShowUpDown = true;
            this.time_picker.Size = new System.Drawing.Size(81, 20);
            this.time_picker.TabIndex = 5;
            // 
            // button_save_task
            // 
            this.button_save_task.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_save_task.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_save_task.Location = new System.Drawing.Point(419, 3);
            this.button_save_task.Name = "button_save_task";
            this.button_save_task.Size = new System.Drawing.Size(113, 43);
            this.button_save_task.TabIndex = 7;
            this.button_save_task.Text = "Save";
            this.button_save_task.UseVisualStyleBackColor = true;
            this.button_save_task.Click += new System.EventHandler(this.Button_save_task_Click);
            // 
            // button_cancel_task
            // 
            this.button_cancel_task.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_cancel_task.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cancel_task.Location = new System.Drawing.Point(538, 3);
            this.button_cancel_task.Name = "button_cancel_task";
            this.button_cancel_task.Size = new System.Drawing.Size(113, 43);
            this.button_cancel_task.TabIndex = 8;
            this.button_cancel_task.Text = "Close";
            this.button_cancel_task.UseVisualStyleBackColor = true;
            this.button_cancel_task.Click += new System.EventHandler(this.Button_cancel_task_Click);
            // 
            // label_createtask
            // 
            this.label_createtask.AutoSize = true;
            this.label_createtask.Location = new System.Drawing.Point(3, 0);
            this.label_createtask.Name = "label_createtask";
            this.label_createtask.Size = new System.Drawing.Size(78, 13);
            this.label_createtask.TabIndex = 9;
            this.label_createtask.Text = "Schedules for :";
            // 
            // label_task_name
            // 
            this.label_task_name.AutoSize = true;
            this.label_task_name.Location = new System.Drawing.Point(87, 0);
            this.label_task_name.Name = "label_task_name";
            this.label_task_name.Size = new System.Drawing.Size(60, 13);
            this.label_task_name.TabIndex = 10;
            this.label_task_name.Text = "Task name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Start date and time :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Execute :";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label_createtask);
            this.flowLayoutPanel1.Controls.Add(this.label_task_name);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(81, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(654, 20);
            this.flowLayoutPanel1.TabIndex = 13;
            // 
            // dataGridListTasks
            // 
            this.dataGridListTasks.AllowUserToAddRows = false;
            this.dataGridListTasks.AllowUserToDeleteRows = false;
            this.dataGridListTasks.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridListTasks.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridListTasks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridListTasks.Location = new System.Drawing.Point(81, 39);
            this.dataGridListTasks.MultiSelect = false;
            this.dataGridListTasks.Name = "dataGridListTasks";
            this.dataGridListTasks.ReadOnly = true;
            this.dataGridListTasks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridListTasks.Size = new System.Drawing.Size(654, 118);
            this.dataGridListTasks.TabIndex = 14;
            this.dataGridListTasks.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridListTasks_CellFormatting);
            this.dataGridListTasks.SelectionChanged += new System.EventHandler(this.dataGridListTasks_SelectionChanged);
            this.dataGridListTasks.Click += new System.EventHandler(this.dataGridListTasks_Click);
            this.dataGridListTasks.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridListTasks_MouseUp);
            // 
            // panel_edittask
            // 
            this.panel_edittask.Controls.Add(this.label1);
            this.panel_edittask.Controls.Add(this.radio_once);
            this.panel_edittask.Controls.Add(this.radio_every);
            this.panel_edittask.Controls.Add(this.label2);
            this.panel_edittask.Controls.Add(this.combo_typeduree);
            this.panel_edittask.Controls.Add(this.time_picker);
            this.panel_edittask.Controls.Add(this.date_picker);
            this.panel_edittask.Location = new System.Drawing.Point(81, 158);
            this.panel_edittask.Name = "panel_edittask";
            this.panel_edittask.Size = new System.Drawing.Size(654, 145);
            this.panel_edittask.TabIndex = 15;
            // 
            // button_addwintask
            // 
            this.button_addwintask.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_addwintask.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_addwintask.Location = new System.Drawing.Point(181, 3);
            this.button_addwintask.Name = "button_addwintask";
            this.button_addwintask.Size = new System.Drawing.Size(113, 43);
            this.button_addwintask.TabIndex = 16;
            this.button_addwintask.Text = "Add";
            this.button_addwintask.UseVisualStyleBackColor = false;
            this.button_addwintask.Click += new System.EventHandler(this.buttonaddwintask_Click);
            // 
            // button_deletewintask
            // 
            this.button_deletewintask.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_deletewintask.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_deletewintask.Location = new System.Drawing.Point(300, 3);
            this.button_deletewintask.Name = "button_deletewintask";
            this.button_deletewintask.Size = new System.Drawing.Size(113, 43);
            this.button_deletewintask.TabIndex = 16;
            this.button_deletewintask.Text = "Delete";
            this.button_deletewintask.UseVisualStyleBackColor = false;
            this.button_deletewintask.Click += new System.EventHandler(this.button_deletewintask_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.button_cancel_task);
            this.flowLayoutPanel2.Controls.Add(this.button_save_task);
            this.flowLayoutPanel2.Controls.Add(this.button_deletewintask);
            this.flowLayoutPanel2.Controls.Add(this.button_addwintask);
            this.flowLayoutPanel2.Controls.Add(this.button_sync_task);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(81, 310);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(654, 51);
            this.flowLayoutPanel2.TabIndex = 17;
            // 
            // button_sync_task
            // 
            this.button_sync_task.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_sync_task.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_sync_task.Location = new System.Drawing.Point(62, 3);
            this.button_sync_task.Name = "button_sync_task";
            this.button_sync_task.Size = new System.Drawing.Size(113, 43);
            this.button_sync_task.TabIndex = 16;
            this.button_sync_task.Text = "Sync";
            this.button_sync_task.UseVisualStyleBackColor = false;
            this.button_sync_task.Click += new System.EventHandler(this.Button_sync_tasks_Click);
            // 
            // TaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(775, 373);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.panel_edittask);
            this.Controls.Add(this.dataGridListTasks);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "TaskForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Windows Task Schedule";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridListTasks)).EndInit();
            this.panel_edittask.ResumeLayout(false);
            this.panel_edittask.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.RadioButton radio_once;
        private System.Windows.Forms.RadioButton radio_every;
        private System.Windows.Forms.ComboBox combo_typeduree;
        private System.Windows.Forms.DateTimePicker date_picker;
        private System.Windows.Forms.DateTimePicker time_picker;
        private CustomFlatButton button_save_task;
        private CustomFlatButton button_cancel_task;
        private System.Windows.Forms.Label label_createtask;
        private System.Windows.Forms.Label label_task_name;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.DataGridView dataGridListTasks;
        private System.Windows.Forms.Panel panel_edittask;
        private CustomFlatButton button_addwintask;
        private CustomFlatButton button_deletewintask;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private CustomFlatButton button_sync_task;
    }
}
