using System.ComponentModel;
using System.Windows.Forms;

namespace RalveRo
{
    partial class RegisterForm
    {
        private IContainer components = null;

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
            this.register_label = new System.Windows.Forms.Label();
            this.register_text = new System.Windows.Forms.Label();
            this.close_register_button = new RalveRo.CustomFlatButton();
            this.SuspendLayout();
            // 
            // register_label
            // 
            this.register_label.AutoSize = true;
            this.register_label.Location = new System.Drawing.Point(30, 30);
            this.register_label.Name = "register_label";
            this.register_label.Size = new System.Drawing.Size(88, 13);
            this.register_label.TabIndex = 0;
            this.register_label.Text = "Current licence :";
            // 
            // register_text
            // 
            this.register_text.AutoSize = true;
            this.register_text.Location = new System.Drawing.Point(130, 30);
            this.register_text.MaximumSize = new System.Drawing.Size(280, 0);
            this.register_text.Name = "register_text";
            this.register_text.Size = new System.Drawing.Size(0, 13);
            this.register_text.TabIndex = 1;
            // 
            // close_register_button
            // 
            this.close_register_button.Location = new System.Drawing.Point(310, 70);
            this.close_register_button.Name = "close_register_button";
            this.close_register_button.Size = new System.Drawing.Size(100, 32);
            this.close_register_button.TabIndex = 2;
            this.close_register_button.Text = "Close";
            this.close_register_button.Click += new System.EventHandler(this.Close_register_button_Click);
            // 
            // RegisterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 120);
            this.Controls.Add(this.close_register_button);
            this.Controls.Add(this.register_text);
            this.Controls.Add(this.register_label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "RegisterForm";
            this.Text = "Licence";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label register_label;
        private Label register_text;
        private CustomFlatButton close_register_button;
    }
}
