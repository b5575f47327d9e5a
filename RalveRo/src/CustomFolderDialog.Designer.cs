namespace RalveRo
{
	partial class CustomFolderDialog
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFolderDialog));
			this.sourcedirectory_tree = new System.Windows.Forms.TreeView();
			this.closeexclude_button = new RalveRo.CustomFlatButton();
			this.saveexclude_button = new RalveRo.CustomFlatButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// sourcedirectory_tree
			// 
			this.sourcedirectory_tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.sourcedirectory_tree.CheckBoxes = true;
			this.sourcedirectory_tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sourcedirectory_tree.Location = new System.Drawing.Point(0, 0);
			this.sourcedirectory_tree.Name = "sourcedirectory_tree";
			this.sourcedirectory_tree.Size = new System.Drawing.Size(284, 314);
			this.sourcedirectory_tree.TabIndex = 0;
			this.sourcedirectory_tree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.Sourcedirectory_tree_AfterCheck);
			// 
			// closeexclude_button
			// 
			this.closeexclude_button.BackColor = System.Drawing.Color.WhiteSmoke;
			this.closeexclude_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.closeexclude_button.Location = new System.Drawing.Point(151, 9);
			this.closeexclude_button.Name = "closeexclude_button";
			this.closeexclude_button.Size = new System.Drawing.Size(75, 23);
			this.closeexclude_button.TabIndex = 1;
			this.closeexclude_button.Text = "Close";
			this.closeexclude_button.UseVisualStyleBackColor = true;
			this.closeexclude_button.Click += new System.EventHandler(this.Closeexclude_button_Click);
			// 
			// saveexclude_button
			// 
			this.saveexclude_button.BackColor = System.Drawing.Color.WhiteSmoke;
			this.saveexclude_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.saveexclude_button.Location = new System.Drawing.Point(70, 9);
			this.saveexclude_button.Name = "saveexclude_button";
			this.saveexclude_button.Size = new System.Drawing.Size(75, 23);
			this.saveexclude_button.TabIndex = 2;
			this.saveexclude_button.Text = "OK";
			this.saveexclude_button.UseVisualStyleBackColor = true;
			this.saveexclude_button.Click += new System.EventHandler(this.Saveexclude_button_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.saveexclude_button);
			this.panel1.Controls.Add(this.closeexclude_button);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 279);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(284, 35);
			this.panel1.TabIndex = 3;
			// 
			// CustomFolderDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 314);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.sourcedirectory_tree);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CustomFolderDialog";
			this.Text = "Select a folder";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.TreeView sourcedirectory_tree;
		private CustomFlatButton closeexclude_button;
		private CustomFlatButton saveexclude_button;
		private System.Windows.Forms.Panel panel1;
	}
}
