/*
 * A TextBox with a flat single border that, after each paint-related window message, draws a solid
 * border over its full bounds. IsInvalid and IsValid switch that border between the theme's error
 * and control colours.
 */
using RalveRo.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalveRo
{
	public class CustomTextBox : TextBox
	{
		private IContainer components = null;
		private Color BorderColor = Theme.ControlsColor;
		public CustomTextBox()
		{
			InitializeComponent();

			// Turning AutoSize off lets the box take heights other than one text line.
			base.AutoSize = false;
			this.BorderStyle = BorderStyle.FixedSingle;
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == 0x85 || m.Msg == 0x14 || m.Msg == 0xF)
			{
				IntPtr hdc = NativeMethods.GetDC(m.HWnd);
				if (hdc != IntPtr.Zero)
				{
					using (Graphics g = Graphics.FromHdc(hdc))
					{
						var rect = new Rectangle(0, 0, this.Width, this.Height);
						ControlPaint.DrawBorder(g, rect, BorderColor, ButtonBorderStyle.Solid);
					}
					m.Result = (IntPtr)1;
					NativeMethods.ReleaseDC(m.HWnd, hdc);
				}
			}
		}

		/// <summary>
		/// Only the stored colour changes; the new border appears on the next paint message, since
		/// nothing here invalidates the control.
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
			if (disposing && (components != null))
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
