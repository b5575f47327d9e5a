using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using RalveRo.Properties;

namespace RalveRo
{
    /// <summary>
    /// A ListView drawn as tiles: each job shows its bold name, an arrow icon and its shortened
    /// paths, one per subitem. Item Tag holds a hover flag.
    /// </summary>
    public class CustomListView : ListView
    {
        // Container setup
        private System.ComponentModel.IContainer components;
        
        // Various color settings
        private Color backgroundColorSelected = Theme.ControlsColor;
        /// <summary>
        /// These colors are read from Theme once, when the control is constructed.
        /// </summary>
        private Color borderSelected = Theme.NetworkColor;
        private Color backgroundColor = Theme.ButtonBackgroundColor;

        // Constructor
        public CustomListView()
        {
            // Initialization
            InitializeComponent();
            DrawItem += ListView_DrawItem;
            DrawColumnHeader += ListView_DrawColumnHeader;
            MouseDown += ListView_MouseDown;
            MouseMove += ListView_MouseMove;
            ColumnWidthChanged += ListView_ColumnWidthChanged;
            Invalidated += ListView_Invalidated;

            // Tile view sets the layout the owner-draw handler paints into.
            View = View.Tile;
        }
        
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        // Called when the "Icon" view mode is selected
        private void MenuItemList_Click(object sender, EventArgs e)
        {
            Invalidate();
        }
        // Called when the "Details" view mode is selected
        private void MenuItemDetails_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in Items)
            {
                // Clearing the hover flags lets the next mouse move redraw each item again.
                item.Tag = null;
            }
        }
        // Called when the items are selected
        private void ListView_MouseDown(object sender, MouseEventArgs e)
        {
            // The hit test uses a fixed X of 5, so a click anywhere along a row selects the item
            // in that row.
            var active = GetItemAt(5, e.Y);
            if (active != null)
            {
                active.Selected = true;
                active.Focused = true;
            }
        }
        // Called when an item is drawn
        private void ListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            ListView list = (ListView) sender;

            int width = e.Bounds.Width;
            int height = e.Bounds.Height;

            try
            {
                // If the item is selected, we draw it with different bright color
                if (e.Item.Selected)
                {
                    // Set up background color for selected job
                    using (Pen pen = new Pen(borderSelected, 2))
                        e.Graphics.DrawRectangle(pen, new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2,
                            width - 3, height - 3));
                    // The fill is inset by one more pixel than the border, so the 2-pixel
                    // selection border stays visible around it.
                    using (SolidBrush brush = new SolidBrush(backgroundColorSelected))
                        e.Graphics.FillRectangle(brush,
                            new Rectangle(e.Bounds.X + 3, e.Bounds.Y + 3, width - 5, height - 5));
                }
                // If not selected, standard color
                else
                {
                    // Set up background color for unselected job
                    using (SolidBrush brush = new SolidBrush(backgroundColor))
                        e.Graphics.FillRectangle(brush,
                            new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, width - 3, height - 3));
                }
            }
            catch { }

            // Assigning ForeColor inside the draw handler changes the item itself. Mono repaints
            // the item on each assignment, so it is assigned only when it differs.
            if (e.Item.ForeColor != SystemColors.WindowText)
                e.Item.ForeColor = SystemColors.WindowText;

            // Display the name of the job and a down arrow below it
            try
            {
                // 86 pixels of the tile width are held back for the name. Each drawing step has
                // its own empty catch, so one failure does not stop the rest of the tile.
                using (Font font = new Font(Font.Name, 10, FontStyle.Bold))
                using (SolidBrush brush = new SolidBrush(Theme.TextColor))
                    e.Graphics.DrawString(TasknameEllipsis(e.Graphics, e.Item.Text, width - (80 + 6)),
                        font,
                        brush,
                        new Rectangle(e.Bounds.X + 10 + 3, e.Bounds.Y + 5, width - 10, 30));
            }
            catch
            {
            }

            try
            {
                e.Graphics.DrawImage(Resources.icon_downarrow_16, new Rectangle(e.Bounds.X + 10, e.Bounds.Y + 30, Resources.icon_downarrow_16.Width, Resources.icon_downarrow_16.Height));
            }
            catch
            {
            }

            // And then display the paths of the job
            int index = 1;
            foreach (ListViewItem.ListViewSubItem subitem in e.Item.SubItems)
            {
                // First subitem holds the job name, already drawn
                if (index > 1)
                {
                    // Following subitems - paths, margin at the start
                    try
                    {
                        // The second subitem starts at Y + 24 and the third at Y + 36: each path
                        // sits 12 pixels below the previous one.
                        using (Font font = new Font(Font.Name, 8))
                        using (SolidBrush brush = new SolidBrush(Color.Gray))
                            e.Graphics.DrawString(PathEllipsis(e.Graphics, subitem.Text, width - (20 + 6)),
                                font,
                                brush, new Point(e.Bounds.X + 20 + 3, e.Bounds.Y + 12 * index));
                    }
                    catch
                    {
                    }
                }
                
                index++;
            }
        }

        // Called when the header is drawed
        private void ListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }
        // Checks if items are hovered to correctly redraw them
        private void ListView_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem item = GetItemAt(e.X, e.Y);
            // A null Tag means the item has not been repainted since the last full invalidation.
            // The flag limits this to one repaint per item.
            if (item != null && item.Tag == null)
            {
                Invalidate(item.Bounds);
                item.Tag = "tagged";
            }
        }
        // Checks if the jobs list has been invalidated to clear all hover flags
        private void ListView_Invalidated(object sender, InvalidateEventArgs e)
        {
            // Any invalidation, including the one in MouseMove, clears every flag. The loop stops
            // at the first null entry.
            foreach (ListViewItem item in Items)
            {
                if (item == null)
                {
                    return;
                }
                item.Tag = null;
            }
        }
        // Check if columns have been resized - called for each jobs list change too
        private void ListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            Invalidate();
        }

        // Ellipsis on paths
        private String PathEllipsis(Graphics g, String subitem, int width)
        {
            SizeF sizeText = new SizeF();
            Font fontText = new Font(Font.Name, 8);
            sizeText = g.MeasureString(subitem, fontText);
            if (sizeText.Width > width)
            {
                var splitItems = subitem.Split('\\');
                int number = splitItems.Count();
                // Each pass keeps fewer leading folders and drops more after them, until the text
                // fits or the count reaches zero. For example, with 6 parts the first pass keeps
                // parts 0 to 2, then "\...\", then parts 3 to 5.
                while (sizeText.Width > width)
                {
                    if (number == 0)
                    {
                        break;
                    }
                    // number / 2 is integer division, so Floor has nothing left to round.
                    int start = (int)Math.Floor((double)(number / 2));
                    int end = start + (splitItems.Count() - number);
                    if (start == end)
                    {
                        // When they would be equal, at least one middle part is dropped, so the
                        // ellipsis replaces something.
                        end = end + 1;
                    }
                    if (start < 1)
                    {
                        start = 1;
                    }
                    // When the end index is clamped to the part count, nothing is appended after
                    // the ellipsis.
                    if (end > splitItems.Count())
                    {
                        end = splitItems.Count();
                    }
                    subitem = string.Join("\\", splitItems, 0, start);
                    subitem += "\\...\\";
                    subitem += string.Join("\\", splitItems, end, splitItems.Count() - end);
                    sizeText = g.MeasureString(subitem, fontText);
                    number--;
                }
            }
            fontText.Dispose();
            return subitem;
        }

        // Ellipsis on names
        private String TasknameEllipsis(Graphics g, String item, int width)
        {
            SizeF sizeText = new SizeF();
            Font fontText = new Font(Font.Name, 8);
            sizeText = g.MeasureString(item, fontText);
            int number = item.Length;
            string text = item;
            // Removes one character per pass and re-measures, down to the ellipsis alone. The name
            // is measured at size 8, while it is drawn at size 10 bold.
            while (sizeText.Width > width && number > 0)
            {
                number--;
                text = item.Substring(0, number) + "...";
                sizeText = g.MeasureString(text, fontText);
            }
            fontText.Dispose();
            return text;
        }

        // Container setup
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // MultiSelect
            // 
            MultiSelect = false;
            ResumeLayout(false);
        }
    }
}
