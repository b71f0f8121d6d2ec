/*
 * Draws a button as a gradient-filled rounded rectangle with a highlight strip and outlined text,
 * and limits its window region to that shape joined with an offset shadow shape. Mouse overrides
 * set a three-state field and call Invalidate. OnPaint then reads that field to pick the fill
 * color, shadow offset and text offset. GetGraphicsPath builds every rounded shape used in
 * painting. Each paint also redraws the body, highlight and text into a fresh off-screen bitmap
 * and disposes the previous one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Thermal
{
    public class RoundButtons : Button
    {
        ImageAttributes imgAttr = new ImageAttributes();
        public RoundButtons()
        {
            InitializeComponent();
            mouseAction = MouseActionType.None;
            // UserPaint hands all drawing to OnPaint, AllPaintingInWmPaint skips the separate
            // background erase, and DoubleBuffer renders off-screen before display to reduce
            // flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Joins four corner arcs clockwise from the top-left, and consecutive arcs are linked by
        /// straight edges. r is each arc's width and height, so it acts as a diameter. The right
        /// arcs sit 2 px inside: with x 0, w 100 and r 20 they span 78 to 98.
        /// </summary>
        GraphicsPath GetGraphicsPath(Rectangle rc, int r)
        {
            int x = rc.X;
            int y = rc.Y;
            int w = rc.Width;
            int h = rc.Height;

            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(x, y, r, r, 180, 90);//左上角
            gp.AddArc(x + w - r - 2, y, r, r, 270, 90);//右上角
            gp.AddArc(x + w - r - 2, y + h - r, r, r, 0, 90);//右下脚
            gp.AddArc(x, y + h - r, r, r, 90, 90);//左下脚
            gp.CloseFigure();//闭合
            return gp;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Desktop);
            Color baseColor = Color.FromArgb(19, 117, 228);
            int shadLength = 8;//阴影长度
            int dy = 0;//文字偏移
            // None keeps the base blue, an 8 px shadow and no text shift; Click also shortens the
            // shadow and moves the text 2 px so the button looks pressed.
            switch (mouseAction)
            {
                case MouseActionType.Hover:
                    baseColor = Color.DeepSkyBlue;
                    break;
                case MouseActionType.Click:
                    shadLength = 4;
                    baseColor = Color.DeepSkyBlue;
                    dy = 2;
                    break;
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            //主背景
            Rectangle rect = new Rectangle(0,0, ClientSize.Width, ClientSize.Height);
            GraphicsPath pathMain = GetGraphicsPath(rect, 20);// 返回主背景路径
            LinearGradientBrush brushMain = new LinearGradientBrush(
            new Point(0, 0),
            new Point(0, rect.Height + 6),
            baseColor,
            Color.FromArgb(25, 148, 226));
            //阴影
            Rectangle shadowRect = rect;
            // Shifts the shadow shape down and right by shadLength, so for a 100x40 button it
            // spans 8..108 by 8..48.
            shadowRect.Offset(shadLength, shadLength);
            GraphicsPath shadowPath = GetGraphicsPath(shadowRect, 20);//返回阴影路径
            PathGradientBrush brushShadow = new PathGradientBrush(shadowPath);
            brushShadow.CenterColor = Color.Black;
            brushShadow.SurroundColors = new Color[] { System.Drawing.SystemColors.Control };
            //高光
            Rectangle highCover = rect;
            // Shrinks the rectangle by 5 px per side, then keeps only a 15 px tall strip: 100x40
            // becomes 90x15 at (5,5).
            highCover.Inflate(-5, -5);
            highCover.Height = 15;
            GraphicsPath highCoverPath = GetGraphicsPath(highCover, 25);//返回高光路径
            LinearGradientBrush brushHighCover = new LinearGradientBrush(
            new Point(0, 0),
            new Point(0, rect.Height + 6),
            baseColor,
            Color.FromArgb(25, 148, 226));

            //绘图
            g.FillPath(brushMain, pathMain);
            buttonBitmapRectangle = new Rectangle(rect.Location, rect.Size);
            // Disposing the previous bitmap before replacing it keeps one bitmap alive per button.
            if (buttonBitmap != null) buttonBitmap.Dispose();
            buttonBitmap = new Bitmap(buttonBitmapRectangle.Width, buttonBitmapRectangle.Height);
            Graphics bufferG = Graphics.FromImage(buttonBitmap);
            bufferG.SmoothingMode = SmoothingMode.AntiAlias;
            bufferG.FillPath(brushMain, pathMain);
            bufferG.FillPath(brushHighCover, highCoverPath);
            Region region = new Region(pathMain);
            region.Union(shadowPath);
            // Keeps the current Region when the new shape matches it, and disposes whichever
            // object is no longer used so regions do not pile up across paints.
            if (this.Region != null && this.Region.Equals(region, g))
                region.Dispose();
            else
            {
                Region oldRegion = this.Region;
                this.Region = region;
                if (oldRegion != null) oldRegion.Dispose();
            }

            GraphicsPath gp = new GraphicsPath();
            RectangleF rt = pathMain.GetBounds();
            // Centers the text on the body's bounds; dy adds the 2 px pressed offset on both axes.
            rect = new Rectangle((int)rt.X + dy, (int)rt.Y + dy, (int)rt.Width, (int)rt.Height);
            StringFormat Stringformat = new StringFormat();

            Stringformat.Alignment = StringAlignment.Center;//水平方向对齐方式
            Stringformat.LineAlignment = StringAlignment.Center;//垂直方向对齐方法
            gp.AddString(Text, Font.FontFamily, (int)Font.Style, Font.Size, rect, Stringformat);
            Pen p = new Pen(ForeColor, 1F);
            // Drawing the text path with a 1 px pen renders glyph outlines in ForeColor rather
            // than filled letters.
            g.DrawPath(p, gp);
            bufferG.DrawPath(p, gp);
            bufferG.Dispose();
        }

        Bitmap buttonBitmap;
        Rectangle buttonBitmapRectangle;
        MouseActionType mouseAction;
        enum MouseActionType
        {
            None,
            Hover,
            Click,
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button shows the pressed look; the base call still raises the normal
            // event.
            if (e.Button == MouseButtons.Left)
            {
                mouseAction = MouseActionType.Click;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Release always returns to Hover, whichever button was released.
            mouseAction = MouseActionType.Hover;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            mouseAction = MouseActionType.Hover;
            Invalidate();
            base.OnMouseHover(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseAction = MouseActionType.Hover;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving resets to the plain look; each handler invalidates so OnPaint redraws with
            // the new state.
            mouseAction = MouseActionType.None;
            Invalidate();
            base.OnMouseLeave(e);
        }

        #region Designer generated code

        public RoundButtons(System.ComponentModel.IContainer container)
        {
            // Adding to the container lets the container dispose this button along with its other
            // components.
            container.Add(this);
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
        #region Windows Form Designer generated fields
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
