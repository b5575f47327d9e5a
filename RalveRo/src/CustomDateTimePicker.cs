/*
 * Extends DateTimePicker so that, after the native control handles a paint-related window message,
 * a solid border in the theme's control colour is drawn over its client area through the window's
 * device context.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using RalveRo.Forms;
using System.Drawing;

namespace RalveRo
{
	public class CustomDateTimePicker : DateTimePicker
	{
		private IContainer components = null;
		private Color BorderColor = Theme.ControlsColor;

		public CustomDateTimePicker()
			: base()
		{
			InitializeComponent();
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// 0x85, 0x14 and 0xF are the Win32 non-client paint, erase-background and paint
			// messages. The border is drawn after base handling so that native painting does not
			// cover it.
			if (m.Msg == 0x85 || m.Msg == 0x14 || m.Msg == 0xF)
			{
				IntPtr hdc = NativeMethods.GetDC(m.HWnd);
				try
				{
					if (hdc != IntPtr.Zero)
					{
						using (Graphics g = Graphics.FromHdc(hdc))
						{
							ControlPaint.DrawBorder(g, this.ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
						}
						m.Result = (IntPtr)1;
					}
				}
				finally
				{
					if (hdc != IntPtr.Zero)
						NativeMethods.ReleaseDC(m.HWnd, hdc);
				}
			}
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
