using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalveRo
{
    partial class TestMailForm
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

        #region Code généré par le Concepteur Windows Form

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestMailForm));
            this.textbox_emailTo = new RalveRo.CustomTextBox();
            this.label_testemail = new System.Windows.Forms.Label();
            this.Button_SendEmailTest = new RalveRo.CustomFlatButton();
            this.Button_CancelEmailTest = new RalveRo.CustomFlatButton();
            this.SuspendLayout();
            // 
            // textbox_emailTo
            // 
            this.textbox_emailTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textbox_emailTo.Location = new System.Drawing.Point(269, 25);
            this.textbox_emailTo.Name = "textbox_emailTo";
            this.textbox_emailTo.Size = new System.Drawing.Size(242, 23);
            this.textbox_emailTo.TabIndex = 0;
            this.textbox_emailTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Textbox_emailTo_KeyPress);
            this.textbox_emailTo.Validating += new System.ComponentModel.CancelEventHandler(this.CustomTextBox_Validating);
            // 
            // label_testemail
            // 
            this.label_testemail.AutoSize = true;
            this.label_testemail.Location = new System.Drawing.Point(42, 28);
            this.label_testemail.Name = "label_testemail";
            this.label_testemail.Size = new System.Drawing.Size(181, 13);
            this.label_testemail.TabIndex = 1;
            this.label_testemail.Text = "Please insert a valid email to send to :";
            // 
            // Button_SendEmailTest
            // 
            this.Button_SendEmailTest.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Button_SendEmailTest.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Button_SendEmailTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_SendEmailTest.Location = new System.Drawing.Point(304, 73);
            this.Button_SendEmailTest.Name = "Button_SendEmailTest";
            this.Button_SendEmailTest.Size = new System.Drawing.Size(93, 32);
            this.Button_SendEmailTest.TabIndex = 2;
            this.Button_SendEmailTest.Text = "Send";
            this.Button_SendEmailTest.UseVisualStyleBackColor = true;
            this.Button_SendEmailTest.Click += new System.EventHandler(this.Button_SendEmailTest_Click);
            // 
            // Button_CancelEmailTest
            // 
            this.Button_CancelEmailTest.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Button_CancelEmailTest.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Button_CancelEmailTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_CancelEmailTest.Location = new System.Drawing.Point(414, 73);
            this.Button_CancelEmailTest.Name = "Button_CancelEmailTest";
            this.Button_CancelEmailTest.Size = new System.Drawing.Size(77, 32);
            this.Button_CancelEmailTest.TabIndex = 3;
            this.Button_CancelEmailTest.Text = "Cancel";
            this.Button_CancelEmailTest.UseVisualStyleBackColor = true;
            this.Button_CancelEmailTest.Click += new System.EventHandler(this.Button_CancelEmailTest_Click);
            // 
            // TestMailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(539, 131);
            this.Controls.Add(this.Button_CancelEmailTest);
            this.Controls.Add(this.Button_SendEmailTest);
            this.Controls.Add(this.label_testemail);
            this.Controls.Add(this.textbox_emailTo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TestMailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test email";
            this.Click += new System.EventHandler(this.TestMail_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private CustomTextBox textbox_emailTo;
        private Label label_testemail;
        private CustomFlatButton Button_SendEmailTest;
        private CustomFlatButton Button_CancelEmailTest;
    }
}
