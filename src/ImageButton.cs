/*
 * Paints a small button by building each frame in an offscreen bitmap and copying it to the screen
 * in one call. Each frame has a background colour chosen from the pushed and checked flags, the
 * optional image centered on it, and a border while pushed. Press and release update bPushed and
 * repaint. When Checked is true they invert bPushed instead of setting it, and only in that mode
 * can code set Pushed.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace AgileNotes
{
    public class ImageButton : Control
    {
        Image image;
        bool bPushed;
        bool bChecked;
        Bitmap m_bmpOffscreen;
        bool useColorKey;
        /// <summary>
        /// Lets OnMouseUp ignore a release when this control saw no matching press.
        /// </summary>
        bool wasMouseDown;
        public Image Image
        {
            get { return image; }
            set { image = value; }
        }
        public ImageButton()
        {
            bPushed = false;
            bChecked = false;
            useColorKey = true;
            this.Size = new Size(16, 16);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The offscreen bitmap is made at the first paint, and again after a resize, at the
            // client size of that moment.
            if (m_bmpOffscreen == null || m_bmpOffscreen.Size != this.ClientSize)
                m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            Graphics gOff = Graphics.FromImage(m_bmpOffscreen);
            gOff.Clear(this.BackColor); // Очистить
            Rectangle r;
            Brush brush;
            // Not pushed uses the parent's BackColor, so a Parent is required here; pushed uses
            // Silver, or White when also checked.
            if (!bPushed)
            {
                brush = new SolidBrush(this.Parent.BackColor);
            }
            else
            {
                if (!bChecked)
                {
                    brush = new SolidBrush(Color.Silver);
                }
                else
                {
                    brush = new SolidBrush(Color.White);
                }
            }
            gOff.FillRectangle(brush, ClientRectangle);
            if (image != null)
            {
                // Integer centering: a 12-pixel image on a 16-pixel button gives (16-12)/2 = 2. A
                // larger image gets a negative offset and is clipped on both sides.
                int x = (Width - image.Width) / 2;
                int y = (Height - image.Height) / 2;
                r = new Rectangle(x, y, image.Width, image.Height);
                ImageAttributes attr = new ImageAttributes();
                // The same colour is passed as both low and high bound, so only pixels that
                // exactly match the image's top-left pixel become transparent.
                if (useColorKey)
                    attr.SetColorKey(BackgroundImageColor(image), BackgroundImageColor(image));
                gOff.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
                attr.Dispose();
            }
            if (bPushed)
            {
                r = ClientRectangle;
                // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the
                // right and bottom edges inside the client area.
                r.Width -= 1;
                r.Height -= 1;
                using (Pen pen = new Pen(Color.Teal))
                    gOff.DrawRectangle(pen, r);
            }
            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
            brush.Dispose();
            gOff.Dispose();
            base.OnPaint(e);
        }
        /// <summary>
        /// Left empty so no separate erase happens; OnPaint covers every pixel itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // With Checked true, press and release each invert bPushed. Starting from false, a
            // click gives true during the press and false again after release.
            if (!bChecked) bPushed = true;
            else bPushed = !bPushed;
            wasMouseDown = true;
            Invalidate();
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!wasMouseDown) return;
            if (!bChecked) bPushed = false;
            else bPushed = !bPushed;
            wasMouseDown = false;
            Invalidate();
        }
        Color BackgroundImageColor(Image image)
        {
            // Copies the image into a Bitmap to read pixel (0,0); OnPaint calls this twice per
            // frame when keying.
            using (Bitmap bmp = new Bitmap(image))
                return bmp.GetPixel(0, 0);
        }
        public bool UseColorKey
        {
            get { return useColorKey; }
            set { useColorKey = value; }
        }
        public bool Checked
        {
            get { return bChecked; }
            set { bChecked = value; Invalidate(); }
        }
        public bool Pushed
        {
            get { return bPushed; }
            set
            {
                if (bChecked)
                {
                    bPushed = value; Invalidate();
                }
            }
        }
    }
}
