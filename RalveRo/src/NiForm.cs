/*
 * Serves as the base window for the application's forms. It applies the theme background and, when
 * Program.translated is set, looks up the title, the Text of every nested control and tool strip
 * item, and control tooltips in Program.stringsCatalog. Translation is done in two steps: a
 * recursive walk collects the items, then reflection rewrites each item's Text. It also re-centres
 * the form on its parent when first shown. Derived forms get helpers to shorten a path to a pixel
 * width, mark or clear field errors, and format byte counts and durations with catalog unit
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using System.Linq;
using System.Drawing;

namespace RalveRo
{
    public partial class NiForm : Form
    {
        public NiForm()
        {
            InitializeComponent();
            // This constructor runs before a derived form's own InitializeComponent, so at this
            // point only the base form's items exist. Derived forms call Translate again after
            // building their controls, as DownloadForm does.
            if (Program.translated)
            {
                Translate();
            }
            this.BackColor = Theme.FormBackgroundColor;
        }
        protected void Translate()
        {
            this.Text = Program.stringsCatalog.GetString(this.Text);
            TranslateItems(this);
        }
        /// <summary>
        /// Walks the tree depth first and adds each child's descendants before the child itself.
        /// The container itself is never added. A ToolStrip, including a MenuStrip, is checked
        /// before Control, so its Items are walked instead of its Controls. Menu items yield their
        /// drop-down items, and any other object yields an empty list. An exception ends the walk
        /// at that level and returns whatever was already collected. Every path returns the same
        /// List, which TranslateItems relies on when it casts the result.
        /// </summary>
        private IEnumerable<object> GetAllTranslatableItems(object container)
        {
            var res = new List<object>();

            try
            {
                if (container is ToolStrip)
                {
                    foreach (ToolStripItem toolStripItem in (container as ToolStrip).Items)
                    {
                        res.AddRange(GetAllTranslatableItems(toolStripItem));
                        res.Add(toolStripItem);
                    }
                    return res;
                }
                if (container is ToolStripMenuItem)
                {
                    foreach (ToolStripItem dropDownItem in (container as ToolStripMenuItem).DropDownItems)
                    {
                        res.AddRange(GetAllTranslatableItems(dropDownItem));
                        res.Add(dropDownItem);
                    }
                    return res;
                }
                if (container is Control)
                {
                    foreach (Control ctr in (container as Control).Controls)
                    {
                        res.AddRange(GetAllTranslatableItems(ctr));
                        res.Add(ctr);
                    }
                }
            }
            catch { }
            return res;
        }
        private void TranslateItems(object obj)
        {
            // Always walks the whole form, starting from this.
            foreach (var item in (List<object>)GetAllTranslatableItems(this))
            {
                if (item.GetType().GetProperty("Text") != null)
                {
                    PropertyInfo strprop = item.GetType().GetProperty("Text");
                    // Text is replaced only when it is non-empty and the catalog returns a
                    // non-empty string for it. A failing setter is ignored, so one item cannot
                    // stop the rest from being translated.
                    if ((string)strprop.GetValue(item) != string.Empty && Program.stringsCatalog.GetString((string)strprop.GetValue(item)) != string.Empty)
                    {
                        try
                        {
                            strprop.SetValue(item, Program.stringsCatalog.GetString((string)strprop.GetValue(item)));
                        }
                        catch { }
                    }
                }
                if (item is Control)
                {
                    // Only controls can carry a ToolTip entry, and only entries that already have
                    // text are looked up in the catalog.
                    if (this.Tooltip != null && this.Tooltip.GetToolTip((Control)item) != string.Empty)
                    {
                        this.Tooltip.SetToolTip((Control)item, Program.stringsCatalog.GetString(this.Tooltip.GetToolTip((Control)item)));
                    }
                }
            }
            return;
        }
        private void Form_Shown(object sender, EventArgs e)
        {
            // Forms that ask for CenterParent are centred on their parent again when the Shown
            // event fires.
            if (this.StartPosition == FormStartPosition.CenterParent)
            {
                this.CenterToParent();
            }
        }
        /// <summary>
        /// Widths are measured in pixels with TextRenderer, in the same units as maxSize. For
        /// "C:\a\b\c\d", which splits into five parts, the first pass keeps 2 leading and 2
        /// trailing parts, giving "C:\a\...\c\d". The next pass keeps 1 leading and 2 trailing
        /// parts, giving "C:\...\c\d". The loop stops as soon as the measured text fits.
        /// </summary>
        protected string TruncateDisplayedPath(string path, int maxSize, Font font)
        {
            StringBuilder shortpath = new StringBuilder(path.ToString());
            int parsecount;
            SizeF sz = TextRenderer.MeasureText(path.ToString(), font);
            if (sz.Width > maxSize)
            {
                string[] pathTruncated = path.ToString().Split(new char[] { '\\' });
                parsecount = pathTruncated.Count();
                while (sz.Width > maxSize)
                {
                    shortpath.Clear();
                    //On truncate le path et on affiche [debut]\...\[fin]
                    parsecount--;
                    if (parsecount == 0)
                    {
                        break;
                    }
                    // With fewer parts kept, the leading half shrinks, and end moves right by the
                    // number of parts dropped, so the trailing part shrinks too.
                    int start = (int)Math.Floor((double)parsecount / 2);
                    int end = start + (pathTruncated.Count() - parsecount);
                    if (start < 1)
                    {
                        start = 1;
                    }
                    if (end > pathTruncated.Count())
                    {
                        end = pathTruncated.Count();
                    }

                    if (parsecount - end < 0)
                    {
                        break;
                    }
                    shortpath.Append(string.Join(@"\", pathTruncated, 0, start));
                    shortpath.Append(@"\...\");
                    shortpath.Append(string.Join(@"\", pathTruncated, end, pathTruncated.Count() - end));
                    sz = TextRenderer.MeasureText(shortpath.ToString(), font);
                }
            }
            return shortpath.ToString();
        }

        /// <summary>
        /// Clears every descendant of parent, but not parent itself.
        /// </summary>
        protected void ClearErrorForAllControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                this.ClearError(control);
                ClearErrorForAllControls(control);
            }
        }
        protected void SetError(Control field, string errorMessage)
        {
            this.errorProvider.SetError(field, errorMessage);
            // Highlighting matches the exact runtime type name. A subclass of CustomTextBox or
            // CustomComboBox with a different name gets only the error icon.
            string fieldType = field.GetType().Name;
            //highlight field
            switch (fieldType)
            {
                case "CustomTextBox":
                    ((CustomTextBox)field).IsInvalid();
                    break;
                case "CustomComboBox":
                    ((CustomComboBox)field).IsInvalid();
                    break;
            }
        }
        protected void ClearError(Control field)
        {
            // Passing an empty message clears the provider's icon. SetError marks the field
            // invalid on the way, but IsValid is called last, so the field ends up valid.
            this.SetError(field, string.Empty);
            string fieldType = field.GetType().Name;
            switch (fieldType)
            {
                case "CustomTextBox":
                    ((CustomTextBox)field).IsValid();
                    break;
                case "CustomComboBox":
                    ((CustomComboBox)field).IsValid();
                    break;

            }
        }
        /// <summary>
        /// Values are floored, and only the two largest units are shown. For example, 1,572,864
        /// bytes gives 1536 kilobytes, which splits into 1 megabyte and 512 kilobytes, shown with
        /// the catalog strings for "Mo" and "Ko". A negative count is made positive and prefixed
        /// with "-", so -2048 gives "-2" followed by the "Ko" string.
        /// </summary>
        protected string ConvertByteToDisplayString(Int64 bytes)
        {
            string size = string.Empty;

            string negativ = string.Empty;
            if (bytes < 0)
            {
                bytes *= -1;
                negativ = "-";
            }
            if (bytes >= 1024)
            {
                Int64 kilobytes = (Int64)System.Math.Floor((double)(bytes / 1024));
                if (kilobytes >= 1024)
                {
                    Int64 megabytes = (Int64)System.Math.Floor((double)(kilobytes / 1024));
                    kilobytes -= (megabytes * 1024);
                    if (megabytes >= 1024)
                    {
                        Int64 gigabytes = (Int64)System.Math.Floor((double)(megabytes / 1024));
                        megabytes -= (gigabytes * 1024);
                        if (megabytes > 0)
                        {
                            size = gigabytes.ToString() + " " + Program.stringsCatalog.GetString("Go") + " " + megabytes.ToString() + " " + Program.stringsCatalog.GetString("Mo");
                        }
                        else
                        {
                            size = gigabytes.ToString() + " " + Program.stringsCatalog.GetString("Go");
                        }

                    }
                    else
                    {
                        if (kilobytes > 0)
                        {
                            size = megabytes.ToString() + " " + Program.stringsCatalog.GetString("Mo") + " " + kilobytes.ToString() + " " + Program.stringsCatalog.GetString("Ko");
                        }
                        else
                        {
                            size = megabytes.ToString() + " " + Program.stringsCatalog.GetString("Mo");
                        }
                    }
                }
                else
                {
                    size = kilobytes.ToString() + " " + Program.stringsCatalog.GetString("Ko");
                }
            }
            else
            {
                size = bytes.ToString() + " " + Program.stringsCatalog.GetString("Bytes");
            }
            return negativ + size;
        }
        protected string ConvertEstimByteToDisplayString(Int64 bytes)
        {
            string size = string.Empty;
            if (bytes >= 1024)
            {
                // Values are rounded up, and only the largest unit is shown, with no space before
                // the unit and a trailing space after it. For example, 1536 bytes gives "2" plus
                // "Ko" plus a space, and 1,572,864 bytes gives 1536 kilobytes and then "2" plus
                // "Mo". Counts below 1024, including negatives, use the "o" string with no
                // trailing space.
                Int64 kilobytes = (Int64)System.Math.Ceiling((double)bytes / 1024);
                if (kilobytes >= 1024)
                {
                    Int64 megabytes = (Int64)System.Math.Ceiling((double)kilobytes / 1024);
                    kilobytes -= (megabytes * 1024);
                    if (megabytes >= 1024)
                    {
                        Int64 gigabytes = (Int64)System.Math.Ceiling((double)megabytes / 1024);
                        megabytes -= (gigabytes * 1024);
                        size = gigabytes.ToString() + Program.stringsCatalog.GetString("Go") + " ";
                    }
                    else
                    {
                        size = megabytes.ToString() + Program.stringsCatalog.GetString("Mo") + " ";
                    }

                }
                else
                {
                    size = kilobytes.ToString() + Program.stringsCatalog.GetString("Ko") + " ";
                }
            }
            else
            {
                size = bytes.ToString() + Program.stringsCatalog.GetString("o");
            }
            return size;
        }
        /// <summary>
        /// Shows the largest non-zero unit together with the next smaller one, using plural-aware
        /// catalog strings, while seconds always use the "s" string. For example, 90 seconds gives
        /// "1 minute 30 s". A span under one second that has milliseconds shows "0 s", and a zero
        /// span returns an empty string.
        /// </summary>
        protected string ConvertTimeSpanToDisplayString(TimeSpan time)
        {
            string duration = string.Empty;
            if (time.Days > 0)
            {
                duration = time.Days.ToString() + " " + Program.stringsCatalog.GetPluralString("day", "days", time.Days) + " " + time.Hours.ToString() + " " + Program.stringsCatalog.GetPluralString("hour", "hours", time.Hours);
            }
            else if (time.Hours > 0)
            {
                duration = time.Hours.ToString() + " " + Program.stringsCatalog.GetPluralString("hour", "hours", time.Hours) + " " + time.Minutes.ToString() + " " + Program.stringsCatalog.GetPluralString("minute", "minutes", time.Minutes);
            }
            else if (time.Minutes > 0)
            {
                duration = time.Minutes.ToString() + " " + Program.stringsCatalog.GetPluralString("minute", "minutes", time.Minutes) + " " + time.Seconds.ToString() + " " + Program.stringsCatalog.GetString("s");
            }
            else if (time.Seconds > 0)
            {
                duration = time.Seconds.ToString() + " " + Program.stringsCatalog.GetString("s");
            }
            else if (time.Milliseconds > 0)
            {
                duration = "0" + " " + Program.stringsCatalog.GetString("s");
            }

            return duration;
        }
    }
}
