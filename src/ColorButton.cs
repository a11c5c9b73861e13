/*
 * An owner-drawn control that paints its client area in BackColor with a rectangular border: a
 * 1-pixel ForeColor border normally, and a 2-pixel SelectBorderColor border while a mouse button
 * is held on it. Mouse down and mouse up set the pressed flag and invalidate the control, so
 * OnPaint picks the pen from that flag. Each paint is drawn into a cached offscreen bitmap, which
 * is then copied to the screen in one call. Background painting is suppressed.
 */
using System.Windows.Forms;
using System.Drawing;

namespace AgileNotes
{
    public class ColorButton: Control  
    {
        Color selectBorderColor;
        /// <summary>
        /// True from mouse down until mouse up; it is the only state that decides which border
        /// OnPaint draws.
        /// </summary>
        bool bPushed;
        private Bitmap m_bmpOffscreen;
        public Color SelectBorderColor
        {
            get { return selectBorderColor; }
            set { selectBorderColor = value; }
        }
        public ColorButton()
        {
            bPushed = false;
            // Default of 8 by 8 pixels; resizing makes the next paint allocate a bitmap of the new
            // size.
            this.Size = new Size(8, 8);
            this.ForeColor = Color.White;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_bmpOffscreen == null || m_bmpOffscreen.Size != this.Size)
            {
                // The offscreen bitmap is created at the first paint, and again after a resize.
                m_bmpOffscreen = new Bitmap(this.Width, this.Height);
            }

            Graphics gr = Graphics.FromImage(m_bmpOffscreen);

            SolidBrush brush1 = new SolidBrush(this.BackColor);
            gr.FillRectangle(brush1, this.ClientRectangle);

            Pen p;
            if (!bPushed)
            {
                p = new Pen(ForeColor);
                p.Width = 1;
            }
            else
            {
                p = new Pen(selectBorderColor);
                p.Width = 2;
            }

            gr.DrawRectangle(p, this.ClientRectangle);

            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
            p.Dispose();
            brush1.Dispose();
            gr.Dispose();
            // Raising the base Paint event after the bitmap copy lets any Paint subscribers draw
            // on top of the finished button.
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do nothing to avoid flickering
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // paint new button
            bPushed = true;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // paint new button
            bPushed = false;
            this.Invalidate();
        }
    }
}
