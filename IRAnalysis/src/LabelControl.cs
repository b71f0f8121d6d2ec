using System;
using System.Drawing;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// A small text tag on the picture: the name of a shape, or the temperature under the mouse.
    /// It sizes itself to its text; SetLocation puts it just above a point of the picture.
    /// </summary>
    public class LabelControl : Control
    {
        public LabelControl(Font font, Color foreColor, Color backColor)
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            PictureOverlay.PassMouseToParent(this);
            Font = font;
            ForeColor = foreColor;
            BackColor = backColor;
            FitText();
        }

        void FitText()
        {
            Size s = TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, Font);
            Size = new Size(s.Width + 2, s.Height);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            FitText();
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            FitText();
            base.OnFontChanged(e);
        }

        /// <summary>
        /// Puts the label's bottom left at p (kept inside the parent's top and left edges).
        /// </summary>
        public void SetLocation(Point p)
        {
            Location = new Point(Math.Max(0, p.X), Math.Max(0, p.Y - Height));
            // Over the shape it names.
            BringToFront();
        }

        /// <summary>
        /// Draws the label in coordinates relative to its Location.
        /// </summary>
        public void PaintMe(Graphics g)
        {
            if (!Visible)
                return;
            if (BackColor.A > 0)
                using (Brush back = new SolidBrush(BackColor))
                    g.FillRectangle(back, 0, 0, Width, Height);
            using (Brush fore = new SolidBrush(ForeColor))
                g.DrawString(Text, Font, fore, 1, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (BackColor.A < 255)
                PictureOverlay.PaintBelow(this, e.Graphics);
            PaintMe(e.Graphics);
        }
    }
}
