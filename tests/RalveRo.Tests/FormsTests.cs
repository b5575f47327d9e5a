/*
 * Exercises the program's forms and controls: custom controls must paint without raising errors,
 * RegisterForm must leave the stored licence key unchanged for the given arguments, NiForm's
 * Translate must reach menu items placed after a separator, Validators must compare by type and by
 * trimmed, case-insensitive text, and CustomFolderDialog must keep a folder's tick across collapse
 * and expand. Several tests replace the static Program.stringsCatalog, so the catalog a test sees
 * depends on what an earlier test left there.
 */
using Licence;
using NGettext;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RalveRo.Tests
{
    public class FormsTests
    {
        [Fact]
        public void CustomControlsPaintWithoutException()
        {
            var errors = new List<Exception>();
            // Exceptions thrown while painting on the UI thread go to Application.ThreadException
            // instead of reaching the test, so the handler collects them for the final check.
            ThreadExceptionEventHandler handler = (sender, e) => errors.Add(e.Exception);
            Application.ThreadException += handler;
            try
            {
                using (var form = new Form())
                {
                    // The long text on a 200-pixel bar and the one-letter text on a 10-pixel bar
                    // make the bar draw text that cannot fit its width.
                    form.Controls.Add(new CustomProgressBar { Width = 200, Value = 40, infotext = "Archiving a file with a long name" });
                    form.Controls.Add(new CustomTextBox { Top = 40, Text = "text" });
                    form.Controls.Add(new CustomComboBox { Top = 80 });
                    form.Controls.Add(new CustomDateTimePicker { Top = 120 });
                    form.Controls.Add(new CustomProgressBar { Top = 160, Width = 10, Value = 40, infotext = "a" });
                    form.Show();
                    // Refresh forces an immediate paint, and DoEvents pumps any messages still
                    // queued, so every control has painted before the form is disposed.
                    form.Refresh();
                    Application.DoEvents();
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void RegisterFormRegistersNoWrongKeyNorMissingArguments()
        {
            AppConfig.setAppConfig();
            Licence.Config.productName = AppConfig.ProductName;
            Program.stringsCatalog = new Catalog();
            // The key is read before and after the two forms are built, so any change made by
            // their constructors would show.
            string before = CheckRalveRo.getLicenceKey();

            new RegisterForm(new[] { "-register", "someone", "ABCD-EFGH" }).Dispose();
            // The forms are only constructed and disposed, never shown, so only what their
            // constructors do with the arguments is tested, including a "-register" with neither
            // name nor key.
            new RegisterForm(new[] { "-register" }).Dispose();

            Assert.Equal(before, CheckRalveRo.getLicenceKey());
        }
    

        /// <summary>
        /// Puts every text in upper case, as a translation would change it.
        /// </summary>
        private class UpperCatalog : Catalog
        {
            public override string GetString(string text)
            {
                // Any text that goes through translation comes back in upper case, so an item that
                // Translate missed keeps its original spelling.
                return text.ToUpperInvariant();
            }
        }

        /// <summary>
        /// A form with a menu whose items are split by a separator, translated once built.
        /// </summary>
        private class MenuForm : NiForm
        {
            public readonly ToolStripMenuItem quit = new ToolStripMenuItem("Quit");

            public MenuForm()
            {
                var file = new ToolStripMenuItem("File");
                file.DropDownItems.AddRange(new ToolStripItem[] { new ToolStripMenuItem("Open"), new ToolStripSeparator(), quit });
                var menu = new MenuStrip();
                menu.Items.Add(file);
                Controls.Add(menu);
                // Translate runs after the menu is complete, so it has to walk into the drop-down
                // items, including the one after the separator.
                Translate();
            }
        }

        [Fact]
        public void MenuItemsAfterASeparatorAreTranslated()
        {
            Program.stringsCatalog = new UpperCatalog();
            using (var form = new MenuForm())
            {
                Assert.Equal("QUIT", form.quit.Text);
            }
            // The plain catalog is put back because stringsCatalog is static and other tests read
            // it.
            Program.stringsCatalog = new Catalog();
        }

        [Fact]
        public void ValuesOfOtherTypesOrNullAreDifferent()
        {
            Assert.True(Validators.Different(null, 5));
            // The string "1" and the integer 1 count as different because their types differ.
            Assert.True(Validators.Different("1", 1));
            Assert.False(Validators.Different(2, 2));
            // Case and surrounding spaces are ignored, so " Abc" and "abc " count as the same.
            Assert.True(Validators.Same(" Abc", "abc "));
        }

        [Fact]
        public void FolderTicksStayWhenTheFolderIsExpandedAgain()
        {
            Program.stringsCatalog = new Catalog();
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ralvero-" + Guid.NewGuid().ToString("N"));
            // The folder deep gives x a child of its own, and y makes a hold two folders, with x
            // expected first.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, "a", "x", "deep"));
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(root, "a", "y"));
            using (var dialog = new CustomFolderDialog())
            {
                dialog.SetNodeTree(root);
                dialog.Show();
                TreeView tree = FindTree(dialog);
                // Nodes[0] is the node for root itself; its first child is a.
                TreeNode a = tree.Nodes[0].Nodes[0];
                a.Expand();
                a.Nodes[0].Checked = false;
                a.Collapse();
                // After the collapse and re-expand, x must still be first and still unticked.
                a.Expand();
                Assert.Equal("x", a.Nodes[0].Text);
                Assert.False(a.Nodes[0].Checked);
            }
            System.IO.Directory.Delete(root, true);
        }

        private static TreeView FindTree(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // The search is depth-first and returns the first TreeView found at any nesting
                // level, or null when the control holds none.
                TreeView tree = control as TreeView ?? FindTree(control);
                if (tree != null)
                    return tree;
            }
            return null;
        }
    }
}
