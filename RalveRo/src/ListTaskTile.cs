/*
 * Builds one list-view row for a saved task file. The constructor loads the task through
 * TaskManager and shows its name, then its source and destination paths as two sub-items, each
 * prefixed with three spaces.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace RalveRo
{
	class ListTaskTile : ListViewItem
    {
		private Color backColor = Theme.ButtonBackgroundColor;
		public string pathSource = String.Empty;
		public string pathDestination = String.Empty;
		public string file = string.Empty;
		public ListTaskTile(String file)
		{
			TaskManager task = new TaskManager(file);
			// LoadTask throws when the file is missing or empty, so no tile is built for such a
			// file.
			task.LoadTask();
			this.Name = task.Task.Name;
			this.file = file;
			this.Text = this.Name;
			this.pathSource = task.Task.PathFrom;
			this.pathDestination = task.Task.PathTo;
			this.SubItems.Add(new ListViewItem.ListViewSubItem { Text = "   " + pathSource });
			this.SubItems.Add(new ListViewItem.ListViewSubItem { Text = "   " + pathDestination });
			this.BackColor = backColor;
		}
	}
}
