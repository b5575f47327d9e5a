using System.Windows.Forms;

namespace RalveRo
{
    class CustomFlatButton : Button
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CustomFlatButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderColor = Theme.ButtonBorderColor;
            this.BackColor = Theme.ButtonBackgroundColor;
        }

        /// <summary>
        /// Remove dotted lines on them
        /// </summary>
        protected override bool ShowFocusCues
        {
            // No focus rectangle is drawn, even for keyboard focus.
            get
            {
                // Removes the dotted lines around the Text, when clicked
                return false;
            }
        }
    }
}
