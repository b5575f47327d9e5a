namespace RalveRo
{
    partial class LoadingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadingForm));
            this.nia_picture = new System.Windows.Forms.PictureBox();
            this.label_loading = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nia_picture)).BeginInit();
            this.SuspendLayout();
            // 
            // nia_picture
            // 
            this.nia_picture.BackColor = System.Drawing.Color.Transparent;
            this.nia_picture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nia_picture.Image = global::RalveRo.Properties.Resources.nia;
            this.nia_picture.Location = new System.Drawing.Point(0, 0);
            this.nia_picture.Name = "nia_picture";
            this.nia_picture.Size = new System.Drawing.Size(284, 261);
            this.nia_picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.nia_picture.TabIndex = 0;
            this.nia_picture.TabStop = false;
            // 
            // label_loading
            // 
            this.label_loading.BackColor = System.Drawing.Color.Transparent;
            this.label_loading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_loading.ForeColor = System.Drawing.Color.White;
            this.label_loading.Location = new System.Drawing.Point(12, 229);
            this.label_loading.Name = "label_loading";
            this.label_loading.Size = new System.Drawing.Size(260, 23);
            this.label_loading.TabIndex = 2;
            this.label_loading.Text = "Loading...";
            this.label_loading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.ControlBox = false;
            this.Controls.Add(this.label_loading);
            this.Controls.Add(this.nia_picture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoadingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading...";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoadingForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.nia_picture)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox nia_picture;
        private System.Windows.Forms.Label label_loading;
    }
}
