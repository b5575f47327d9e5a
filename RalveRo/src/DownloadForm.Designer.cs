namespace RalveRo
{
    partial class DownloadForm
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
            this.download_progress = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label_downloadreceived = new System.Windows.Forms.Label();
            this.downloadBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.Close_button = new RalveRo.CustomFlatButton();
            this.cancel_button = new RalveRo.CustomFlatButton();
            this.SuspendLayout();
            // 
            // download_progress
            // 
            this.download_progress.Location = new System.Drawing.Point(97, 147);
            this.download_progress.Name = "download_progress";
            this.download_progress.Size = new System.Drawing.Size(512, 23);
            this.download_progress.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(97, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Downloading new version... please wait";
            // 
            // label_downloadreceived
            // 
            this.label_downloadreceived.AutoSize = true;
            this.label_downloadreceived.Location = new System.Drawing.Point(496, 173);
            this.label_downloadreceived.Name = "label_downloadreceived";
            this.label_downloadreceived.Size = new System.Drawing.Size(65, 13);
            this.label_downloadreceived.TabIndex = 2;
            this.label_downloadreceived.Text = "downloaded";
            // 
            // Close_button
            // 
            this.Close_button.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Close_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Close_button.Location = new System.Drawing.Point(537, 211);
            this.Close_button.Name = "Close_button";
            this.Close_button.Size = new System.Drawing.Size(102, 38);
            this.Close_button.TabIndex = 3;
            this.Close_button.Text = "Close";
            this.Close_button.UseVisualStyleBackColor = true;
            this.Close_button.Click += new System.EventHandler(this.Close_button_Click);
            // 
            // cancel_button
            // 
            this.cancel_button.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cancel_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancel_button.Location = new System.Drawing.Point(430, 211);
            this.cancel_button.Name = "cancel_button";
            this.cancel_button.Size = new System.Drawing.Size(101, 38);
            this.cancel_button.TabIndex = 4;
            this.cancel_button.Text = "Cancel";
            this.cancel_button.UseVisualStyleBackColor = true;
            this.cancel_button.Click += new System.EventHandler(this.cancel_button_Click);
            // 
            // DownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 261);
            this.Controls.Add(this.cancel_button);
            this.Controls.Add(this.Close_button);
            this.Controls.Add(this.label_downloadreceived);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.download_progress);
            this.Name = "DownloadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download new version";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar download_progress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_downloadreceived;
        private System.ComponentModel.BackgroundWorker downloadBackgroundWorker;
        private CustomFlatButton Close_button;
        private CustomFlatButton cancel_button;
    }
}
