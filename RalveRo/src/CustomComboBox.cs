/*
 * Draws a flat combo box with a one-pixel solid border whose color shows validation state. WndProc
 * lets the base control paint first, then for three tested message codes draws the border over the
 * client area through a device context it gets and releases itself. IsInvalid and IsValid switch
 * the color between the theme's error and control colors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalveRo.Forms;

namespace RalveRo
{
    public class CustomComboBox : ComboBox
    {
        private IContainer components;
        /// <summary>
        /// Read by WndProc on each border draw; only IsInvalid and IsValid change it.
        /// </summary>
        private Color BorderColor = Theme.ControlsColor;
        public CustomComboBox()
        {
            InitializeComponent();
            this.FlatStyle = FlatStyle.Flat;
            this.BackColor = Theme.FieldsBackgroundColor;
        }

        protected override void WndProc(ref Message m)
        {
            // Base painting runs first so the border drawn below lands on top of it instead of
            // being painted over.
            base.WndProc(ref m);
            if (m.Msg == 0x85 || m.Msg == 0x14 || m.Msg == 0x0f)
            {
                IntPtr hDC = NativeMethods.GetDC(m.HWnd);
                try
                {
                    if (hDC != IntPtr.Zero)
                    {
                        using (Graphics g = Graphics.FromHdc(hDC))
                        {
                            ControlPaint.DrawBorder(g, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
                        }
                        m.Result = new IntPtr(1);
                    }
                }
                finally
                {
                    // Releasing in finally returns the device context even when drawing throws.
                    if (hDC != IntPtr.Zero)
                        NativeMethods.ReleaseDC(m.HWnd, hDC);
                }
            }
        }

        /// <summary>
        /// Nothing here forces a repaint, so the new color appears when the control next handles
        /// one of the tested messages.
        /// </summary>
        public void IsInvalid()
        {
            BorderColor = Theme.ErrorColor;
        }

        public void IsValid()
        {
            BorderColor = Theme.ControlsColor;
        }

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
            components = new Container();
        }
    }

}
