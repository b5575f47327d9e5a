/*
 * Paints a progress bar by taking over two window messages. For one, it lets the default bar paint
 * into the paint DC, covers it with a translucent white layer, then draws the percentage at the
 * right and infotext at the left. For the other, the default rendering into the supplied DC is
 * followed by the control's Text. WndProc chooses the path, and WmPaint shortens infotext in place
 * when it does not fit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using RalveRo.Forms;
namespace RalveRo
{
    /// <summary>
    /// Custom progress bar with string in background
    /// </summary>
    class CustomProgressBar : ProgressBar
    {
        /// <summary>
        /// Callers set this field. WmPaint may cut characters off its end, so after a narrow paint
        /// the field keeps the shortened text.
        /// </summary>
        public string infotext = string.Empty;

        /// <summary>
        /// Paint the control text
        /// </summary>
        /// <param name="device"></param>
        void PaintPrivate(IntPtr device)
        {

            using (Graphics graphics = Graphics.FromHdc(device))
            {
                Rectangle rect = ClientRectangle;

                TextRenderer.DrawText(graphics, Text, Font, rect, ForeColor);

            }
        }

        /// <summary>
        /// Add text on control
        /// </summary>
        /// <param name="m"></param>
        private void WmPaint(ref Message m)
        {
            NativeMethods.PAINTSTRUCT ps = new NativeMethods.PAINTSTRUCT();
            // BeginPaint must be paired with the EndPaint call, which sits in the finally block so
            // it runs even if drawing throws.
            IntPtr dc = NativeMethods.BeginPaint(new HandleRef(this, Handle), ref ps);
            try
            {
                // Handing the DC over in WParam lets the base control paint the bar into it, so
                // the overlay below lands on top of the finished bar.
                m.WParam = dc;
                base.WndProc(ref m);
                using (Graphics graphics = Graphics.FromHdc(dc))
                {
                    Rectangle rect = ClientRectangle;

                    // Alpha 150 of 255 washes the whole client area with white while the bar's
                    // fill still shows through beneath the text.
                    using (var brush = new SolidBrush(Color.FromArgb(150, Color.White)))
                    {
                        graphics.FillRectangle(brush, rect);
                    }
                    SizeF txtsize = TextRenderer.MeasureText(this.Value.ToString() + "%", this.Font);
                    // This right-aligns the percentage with a 2-pixel margin. For example, a width
                    // of 200 and a text width of 30 give x = 168. Negative positions are clamped
                    // to 0 when drawn.
                    int xtxt = this.ClientRectangle.Width - ((int)txtsize.Width + 2);
                    int ytxt = (int)((this.ClientRectangle.Height - txtsize.Height) / 2);

                    TextRenderer.DrawText(graphics, this.Value.ToString() + "%", this.Font, new Point(xtxt < 0 ? 0 : xtxt, ytxt < 0 ? 0 : ytxt), this.ForeColor);

                    SizeF txtsizeinfo = TextRenderer.MeasureText(infotext, this.Font);

                    // The limit is the bar width minus the percentage width plus 4. With a width
                    // of 200 and a percentage 30 wide, infotext may be up to 174 wide.
                    if (txtsizeinfo.Width > this.ClientRectangle.Width - txtsize.Width + 4)
                    {
                        while (infotext.Length > 0 && txtsizeinfo.Width > this.ClientRectangle.Width - txtsize.Width + 4)
                        {
                            // Trims infotext one character at a time until it fits beside the
                            // percentage, or is empty on a bar too narrow for any of it; the
                            // shortened text is kept for later paints.
                            infotext = infotext.Substring(0, infotext.Length - 1);
                            txtsizeinfo = TextRenderer.MeasureText(infotext, this.Font);
                        }
                    }

                    int yinfo = (int)((this.ClientRectangle.Height - txtsizeinfo.Height) / 2);

                    TextRenderer.DrawText(graphics, infotext, this.Font, new Point(2, yinfo < 0 ? 0 : yinfo), this.ForeColor);


                }
            }
            finally
            {
                NativeMethods.EndPaint(new HandleRef(this, Handle), ref ps);
            }
        }

        private void WmPrintClient(ref Message m)
        {
            var dc = m.WParam;
            base.WndProc(ref m);
            // This path draws only Text over the default rendering, not the percentage or
            // infotext.
            PaintPrivate(dc);
        }

        protected override void WndProc(ref Message m)
        {

            // Each handled case calls base.WndProc itself and then returns, so base is not invoked
            // twice. Any other message goes straight to base.
            switch (m.Msg)
            {
                case 0x000F:

                    WmPaint(ref m);
                    return;

                case 0x0318:

                    WmPrintClient(ref m);
                    return;

            }
            base.WndProc(ref m);



        }




    }


}
