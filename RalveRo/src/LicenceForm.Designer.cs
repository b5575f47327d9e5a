namespace RalveRo
{
	partial class LicenceForm
	{
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceForm));
			this.licence_valid_button = new System.Windows.Forms.Button();
			this.licence_label = new System.Windows.Forms.Label();
			this.licence_text = new System.Windows.Forms.Label();
			this.cancel_licence_button = new System.Windows.Forms.Button();
			this.licence_panel = new System.Windows.Forms.Panel();
			this.activationkey_textBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.licence_textBox = new System.Windows.Forms.TextBox();
			this.logoDranoniaBox = new System.Windows.Forms.PictureBox();
			this.licence_panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoDranoniaBox)).BeginInit();
			this.SuspendLayout();
			// 
			// licence_valid_button
			// 
			this.licence_valid_button.BackColor = System.Drawing.Color.WhiteSmoke;
			this.licence_valid_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.licence_valid_button.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.licence_valid_button.Location = new System.Drawing.Point(303, 258);
			this.licence_valid_button.Name = "licence_valid_button";
			this.licence_valid_button.Size = new System.Drawing.Size(146, 43);
			this.licence_valid_button.TabIndex = 0;
			this.licence_valid_button.Text = "Validate";
			this.licence_valid_button.UseVisualStyleBackColor = false;
			this.licence_valid_button.Click += new System.EventHandler(this.licence_valid_button_Click);
			// 
			// licence_label
			// 
			this.licence_label.AutoSize = true;
			this.licence_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F);
			this.licence_label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.licence_label.Location = new System.Drawing.Point(38, 42);
			this.licence_label.Name = "licence_label";
			this.licence_label.Size = new System.Drawing.Size(154, 25);
			this.licence_label.TabIndex = 3;
			this.licence_label.Text = "Current licence :";
			// 
			// licence_text
			// 
			this.licence_text.AutoSize = true;
			this.licence_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F);
			this.licence_text.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.licence_text.Location = new System.Drawing.Point(198, 42);
			this.licence_text.MaximumSize = new System.Drawing.Size(300, 0);
			this.licence_text.Name = "licence_text";
			this.licence_text.Size = new System.Drawing.Size(0, 25);
			this.licence_text.TabIndex = 4;
			// 
			// cancel_licence_button
			// 
			this.cancel_licence_button.BackColor = System.Drawing.Color.WhiteSmoke;
			this.cancel_licence_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancel_licence_button.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cancel_licence_button.Location = new System.Drawing.Point(455, 258);
			this.cancel_licence_button.Name = "cancel_licence_button";
			this.cancel_licence_button.Size = new System.Drawing.Size(152, 43);
			this.cancel_licence_button.TabIndex = 5;
			this.cancel_licence_button.Text = "Close";
			this.cancel_licence_button.UseVisualStyleBackColor = false;
			this.cancel_licence_button.Click += new System.EventHandler(this.cancel_licence_button_Click);
			// 
			// licence_panel
			// 
			this.licence_panel.Controls.Add(this.activationkey_textBox);
			this.licence_panel.Controls.Add(this.label2);
			this.licence_panel.Controls.Add(this.label1);
			this.licence_panel.Controls.Add(this.licence_textBox);
			this.licence_panel.Location = new System.Drawing.Point(33, 120);
			this.licence_panel.Name = "licence_panel";
			this.licence_panel.Size = new System.Drawing.Size(574, 119);
			this.licence_panel.TabIndex = 6;
			// 
			// activationkey_textBox
			// 
			this.activationkey_textBox.BackColor = System.Drawing.Color.White;
			this.activationkey_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.activationkey_textBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.activationkey_textBox.Location = new System.Drawing.Point(105, 27);
			this.activationkey_textBox.Name = "activationkey_textBox";
			this.activationkey_textBox.ReadOnly = true;
			this.activationkey_textBox.Size = new System.Drawing.Size(451, 13);
			this.activationkey_textBox.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(7, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Activation key :";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(7, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(81, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Machine code :";
			// 
			// licence_textBox
			// 
			this.licence_textBox.Location = new System.Drawing.Point(105, 57);
			this.licence_textBox.Name = "licence_textBox";
			this.licence_textBox.Size = new System.Drawing.Size(450, 20);
			this.licence_textBox.TabIndex = 3;
			// 
			// logoDranoniaBox
			// 
			this.logoDranoniaBox.BackColor = System.Drawing.Color.Empty;
			this.logoDranoniaBox.Image = global::RalveRo.Properties.Resources.dranonia;
			this.logoDranoniaBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.logoDranoniaBox.Location = new System.Drawing.Point(507, 12);
			this.logoDranoniaBox.Name = "logoDranoniaBox";
			this.logoDranoniaBox.Size = new System.Drawing.Size(100, 97);
			this.logoDranoniaBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.logoDranoniaBox.TabIndex = 7;
			this.logoDranoniaBox.TabStop = false;
			// 
			// LicenceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(638, 313);
			this.Controls.Add(this.logoDranoniaBox);
			this.Controls.Add(this.licence_panel);
			this.Controls.Add(this.cancel_licence_button);
			this.Controls.Add(this.licence_text);
			this.Controls.Add(this.licence_label);
			this.Controls.Add(this.licence_valid_button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "LicenceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Licence";
			this.licence_panel.ResumeLayout(false);
			this.licence_panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.logoDranoniaBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button licence_valid_button;
		private System.Windows.Forms.Label licence_label;
		private System.Windows.Forms.Label licence_text;
		private System.Windows.Forms.Button cancel_licence_button;
		private System.Windows.Forms.Panel licence_panel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox licence_textBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox activationkey_textBox;
		private System.Windows.Forms.PictureBox logoDranoniaBox;
	}
}
