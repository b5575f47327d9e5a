using System.Drawing;

namespace RalveRo
{
    /// <summary>
    /// Colours shared by the forms and the custom controls.
    /// </summary>
    public static class Theme
    {
        public static Color FormBackgroundColor = Color.White;
        public static Color FieldsBackgroundColor = Color.White;
        /// <summary>
        /// Field borders and the background of the selected task.
        /// </summary>
        public static Color ControlsColor = Color.FromArgb(171, 196, 222);
        public static Color ErrorColor = Color.FromArgb(220, 40, 40);
        public static Color ButtonBorderColor = Color.FromArgb(224, 224, 224);
        public static Color ButtonBackgroundColor = Color.WhiteSmoke;
        public static Color TextColor = Color.Black;
        public static Color DisabledTextColor = Color.Gray;
        /// <summary>
        /// Border of the selected task.
        /// </summary>
        public static Color NetworkColor = Color.SteelBlue;
    }
}
