/*
 * Shows a checkable folder tree rooted at a given path and, on OK, returns the folders the user
 * left unticked. Each folder with subfolders gets an empty placeholder child, which BeforeExpand
 * replaces with the real children on first expansion. Ticks cascade downward through AfterCheck.
 * NodesToList collects the topmost unticked folders into resultFolders, which also seeds the
 * initial ticks when it is set before SetNodeTree.
 */
using RalveRo.File32Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace RalveRo
{
	public partial class CustomFolderDialog : NiForm
	{
		/// <summary>
		/// Holds the folders to leave unticked when the tree is filled. After OK it holds the
		/// unticked folders read back from the tree; Close alone leaves it unchanged.
		/// </summary>
		public List<string> resultFolders = new List<string>();
		public CustomFolderDialog()
		{
			InitializeComponent();
			if (Program.translated)
			{
				Translate();
			}
		}

		public void SetNodeTree(string path)
		{
			var rootdirectory = new File32Manager.DirectoryInfo(path);
			TreeNode rootnode = new TreeNode(rootdirectory.FullName);
			StyleNode(ref rootnode, path);
			rootnode.Checked = true;
			AddNodeDirectory(path, ref rootnode);
			sourcedirectory_tree.Nodes.Clear();
			sourcedirectory_tree.Nodes.Add(rootnode);
			rootnode.Expand();
			sourcedirectory_tree.BeforeExpand += (Sourcedirectory_tree_BeforeExpand);
		}

		public void StyleNode(ref TreeNode node,string dir)
		{
			if (FileHelpers.IsSystemDirectory(dir))
			{
				node.ForeColor = Theme.ErrorColor;
			}
		}

		public void AddNodeDirectory(string path, ref TreeNode node)
		{
			File32Manager.DirectoryInfo dir = new File32Manager.DirectoryInfo(path);
			foreach (var item in dir.GetDirectories())
			{
				// A folder is skipped only when it is both hidden and a system directory; either
				// attribute alone still shows it.
				if ((item.Attributes & System.IO.FileAttributes.Hidden) != System.IO.FileAttributes.Hidden || !FileHelpers.IsSystemDirectory(item.FullName))
				{
					TreeNode subnode = node.Nodes.Add(item.Name);
					bool isChecked = true;
					// A folder already in resultFolders starts unticked, and so does every child
					// of an unticked node; all others start ticked.
					if (resultFolders.Contains(item.FullName))
					{
						isChecked = false;
					}
					else if (!node.Checked)
					{
						isChecked = false;
					}
					subnode.Checked = isChecked;
					StyleNode(ref subnode, item.FullName);
					try
					{
						if (item.GetDirectories().Length != 0)
						{
							// Empty placeholder child so the node shows an expand arrow;
							// BeforeExpand replaces it. It takes its parent's tick, so NodesToList
							// does not list it as an unticked folder. A failure here leaves the
							// folder with no arrow.
							subnode.Nodes.Add(string.Empty).Checked = isChecked;
						}
					}
					catch
					{
					}
				}
			}
		}

		private void Sourcedirectory_tree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			CheckSubNodes(e.Node, e.Node.Checked);
		}

		/// <summary>
		/// Only direct children are set here, but setting each child's Checked raises AfterCheck
		/// again, so the change cascades through the whole loaded subtree.
		/// </summary>
		private void CheckSubNodes(TreeNode node, bool value)
		{
			if (node.Nodes.Count > 0)
			{
				foreach (TreeNode childnode in node.Nodes)
				{
					childnode.Checked = value;
					if(value)
					{
						childnode.ForeColor = Theme.TextColor;
					}
					else
					{
						childnode.ForeColor = Theme.DisabledTextColor;
					}
				}
			}
		}

		private void Closeexclude_button_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Saveexclude_button_Click(object sender, EventArgs e)
		{
			try
			{
				if (sourcedirectory_tree.Nodes.Count > 0)
				{
					resultFolders = NodesToList(sourcedirectory_tree.Nodes[0]);
				}
			}
			finally
			{
				Close();
			}
		}

		private List<String> NodesToList(TreeNode rootnode)
		{
			List<string> liste = new List<string>();
			if (rootnode.Nodes.Count > 0)
			{
				// Ticked nodes are descended and unticked ones are added without descending, so
				// one unticked folder stands for its whole subtree. For a root C:\ with an
				// unticked child Temp, FullPath is C:\\Temp and the Replace gives C:\Temp.
				foreach(TreeNode node in rootnode.Nodes)
				{
					if (!node.Checked)
					{
						liste.Add(node.FullPath.Replace("\\\\","\\"));
					}
					else
					{
						liste.AddRange(NodesToList(node));
					}
				}
			}
			return liste;
		}

		private void Sourcedirectory_tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			TreeNode expandedNode = e.Node;
			// Only a node still holding its placeholder is filled: the children are read from
			// disk once, so the ticks given to them are kept when the node is expanded again.
			if (expandedNode.Nodes.Count == 1 && expandedNode.Nodes[0].Text == string.Empty)
			{
				expandedNode.Nodes.Clear();
				AddNodeDirectory(expandedNode.FullPath, ref expandedNode);
			}
		}
	}
}
