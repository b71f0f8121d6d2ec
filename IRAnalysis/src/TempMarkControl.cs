using System.Drawing;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// Marks the hottest or the coldest point of a shape on the picture: the given picture
    /// (the window's bmpMaxTemp/bmpMinTemp, its background colour left out) centred on the point, or, without one, a small
    /// triangle (red, pointing up, for the maximum; blue, pointing down, for the minimum).
    /// </summary>
    public class TempMarkControl : Control
    {
        /// <summary>The marked point, in the coordinates of the picture box.</summary>
        public Point point;
        public Bitmap image;
        public bool isMax;

        public TempMarkControl(Bitmap image, bool isMax)
        {
            this.image = PictureOverlay.Keyed(image);
            this.isMax = isMax;
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            PictureOverlay.PassMouseToParent(this);
            BackColor = Color.Transparent;
            Size = image != null ? image.Size : new Size(9, 9);
        }

        public void SetLocation(Point p)
        {
            point = p;
            Location = new Point(p.X - Width / 2, p.Y - Height / 2);
            // Over the shape it belongs to.
            BringToFront();
        }

        /// <summary>
        /// Draws the mark in coordinates relative to its Location.
        /// </summary>
        public void PaintMe(Graphics g)
        {
            if (image != null)
            {
                g.DrawImage(image, 0, 0, Width, Height);
                return;
            }
            Point[] triangle = isMax
                ? new[] { new Point(Width / 2, 0), new Point(Width - 1, Height - 1), new Point(0, Height - 1) }
                : new[] { new Point(0, 0), new Point(Width - 1, 0), new Point(Width / 2, Height - 1) };
            using (Brush b = new SolidBrush(isMax ? Color.Red : Color.DodgerBlue))
                g.FillPolygon(b, triangle);
            g.DrawPolygon(Pens.White, triangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PictureOverlay.PaintBelow(this, e.Graphics);
            PaintMe(e.Graphics);
        }
    }
}
