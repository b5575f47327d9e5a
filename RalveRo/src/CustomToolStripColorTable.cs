/*
 * Supplies a tool strip color table in which each of the six overridden selected-button colors
 * (highlight, both borders and all three gradient stops) returns the theme's button background, so
 * a hovered or selected button shows as one flat fill with no visible border or gradient.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RalveRo
{
    class CustomToolStripColorTable : ProfessionalColorTable
    {
        public override Color ButtonSelectedHighlight
        {
            get { return Theme.ButtonBackgroundColor; }
        }
        public override Color ButtonSelectedBorder
        {
            get { return Theme.ButtonBackgroundColor; }
        }
        public override Color ButtonSelectedGradientBegin
        {
            get { return Theme.ButtonBackgroundColor; }
        }
        public override Color ButtonSelectedGradientEnd
        {
            get { return Theme.ButtonBackgroundColor; }
        }
        public override Color ButtonSelectedGradientMiddle
        {
            get { return Theme.ButtonBackgroundColor; }
        }
        public override Color ButtonSelectedHighlightBorder
        {
            get { return Theme.ButtonBackgroundColor; }
        }
    }
}
