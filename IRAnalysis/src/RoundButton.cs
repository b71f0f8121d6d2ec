/*
 * A Button paints itself as a rounded rectangle with a vertical gradient, clips its window region
 * to that shape, and draws its text as an outline. The mouse overrides set mouseAction to None,
 * Hover or Click and invalidate the control. OnPaint then picks the gradient's top colour from
 * that state, and on Click shifts the text 2 pixels to look pressed. Each paint also renders the
 * background and text into buttonBitmap, replacing the previous one. If ButtonImage is set, it is
 * drawn over the middle half of the width. The styles set in the constructor let OnPaint alone
 * draw the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace IRAnalysis
{
    public class RoundButton : Button
    {
        #region 成员变量

        /// <summary>
        /// 枚举: 鼠标动作
        /// </summary>
        private enum MouseActionType
        {
            None,
            Hover,
            /// <summary>
            /// Entered only on a left-button press; releasing any button returns to Hover.
            /// </summary>
            Click
        }
        /// <summary>
        /// Optional image drawn on screen after the text; when null, nothing is drawn.
        /// </summary>
        private Image buttonImage;
        // 鼠标动作对象
        private MouseActionType mouseAction;

        // 按钮的大小(含坐标)
        private Bitmap buttonBitmap;
        /// <summary>
        /// Equal to the client rectangle, recomputed on every paint.
        /// </summary>
        private Rectangle buttonBitmapRectangle;

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // 属性值
        ImageAttributes imgAttr = new ImageAttributes();

        #endregion

        #region 属性

        /// <summary>
        /// Setting this does not invalidate the control, so a new image appears at the next paint.
        /// </summary>
        public Image ButtonImage
        {
            get { return buttonImage; }
            set { buttonImage = value; }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// UserPaint with AllPaintingInWmPaint makes OnPaint draw everything without a separate
        /// background erase. DoubleBuffer avoids flicker on the repaint that each mouse state
        /// change triggers.
        /// </summary>
        public RoundButton()
        {
            // 初始化
            InitializeComponent();

            // 设置鼠标动作的初始值
            this.mouseAction = MouseActionType.None;

            // 设置控件样式    
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

        }

        #endregion

        #region 方法

        /// <summary>
        /// 圆角路径
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        GraphicsPath GetGraphicsPath(Rectangle rc, int r)
        {
            // Builds the outline from four arcs of diameter r, clockwise from the top-left. AddArc
            // joins them with straight edges, and CloseFigure closes the left side. For rc =
            // (0,0,100,30) and r = 18, the right arcs sit at x = 81 and the bottom arcs at y = 12.
            int x = rc.X;
            int y = rc.Y;
            int width = rc.Width;
            int height = rc.Height;

            GraphicsPath path = new GraphicsPath();
            path.AddArc(x, y, r, r, 180, 90);
            path.AddArc(x + width - r - 1, y, r, r, 270, 90);
            path.AddArc(x + width - r - 1, y + height - r, r, r, 0, 90);
            path.AddArc(x, y + height - r, r, r, 90, 90);
            path.CloseFigure();

            return path;
        }

        /// <summary> 
        /// 描画
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // 鼠标动作
            Color color = Color.FromArgb(19, 117, 228);
            int offset = 0;

            // None keeps the default blue. Hover and Click switch to DeepSkyBlue, and only Click
            // adds the 2 pixel text offset.
            switch (mouseAction)
            {
                case MouseActionType.Hover:
                    color = Color.DeepSkyBlue;
                    break;

                case MouseActionType.Click:
                    color = Color.DeepSkyBlue;

                    offset = 2;
                    break;

                default:
                    break;
            }

            // 画背景
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bgRectangle = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height);
            GraphicsPath bgPath = GetGraphicsPath(bgRectangle, 18);

            // The gradient runs to height + 6, so the end colour is not fully reached inside the
            // control.
            LinearGradientBrush bgBrush = new LinearGradientBrush(new Point(0, 0), 
                                                                  new Point(0, bgRectangle.Height + 6),
                                                                  color,
                                                                  Color.FromArgb(25, 148, 226));
            g.FillPath(bgBrush, bgPath);


            // 保存图片
            buttonBitmapRectangle = new Rectangle(bgRectangle.Location, bgRectangle.Size);
            // The previous bitmap is disposed before its replacement, so only one is held at a
            // time.
            if (buttonBitmap != null) buttonBitmap.Dispose();
            buttonBitmap = new Bitmap(buttonBitmapRectangle.Width, buttonBitmapRectangle.Height);
            Graphics tempgr = Graphics.FromImage(buttonBitmap);
            tempgr.SmoothingMode = SmoothingMode.AntiAlias;
            // The same brush and path are used here, so the bitmap mirrors the on-screen
            // background.
            tempgr.FillPath(bgBrush, bgPath);

            // 设置区域
            Region rg = new Region(bgPath);
            // Setting Region clips drawing and mouse hits to the rounded shape. An equal new
            // region is discarded so the region is not reassigned on every paint, and a replaced
            // old region is disposed after the swap.
            if (this.Region != null && this.Region.Equals(rg, g))
                rg.Dispose();
            else
            {
                Region oldRegion = this.Region;
                this.Region = rg;
                if (oldRegion != null) oldRegion.Dispose();
            }

            // 写文本
            if (this.Text.Trim() != "")
            {
                // 画文本
                GraphicsPath textPath = new GraphicsPath();
                RectangleF bgpathRF = bgPath.GetBounds();
                // While clicked, the text box is the path bounds moved 2 pixels right and down.
                Rectangle textRectangle = new Rectangle((int)bgpathRF.X + offset, (int)bgpathRF.Y + offset,
                                                        (int)bgpathRF.Width, (int)bgpathRF.Height);

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                textPath.AddString(this.Text, this.Font.FontFamily, (int)this.Font.Style,
                                   this.Font.Size, textRectangle, format);

                Pen textPen = new Pen(this.ForeColor, 1);

                // The text is outlined with a 1 pixel pen in ForeColor, both on screen and in
                // buttonBitmap.
                g.DrawPath(textPen, textPath);
                tempgr.DrawPath(textPen, textPath);

            }

            // Disposed after the text so the text is in the bitmap; the image below is drawn only
            // on screen.
            tempgr.Dispose();

            // 写图片
            if (buttonImage != null)
            {
                // For a client size of 80x30, the image lands at (20,1) with size 40x28.
                Rectangle imageRectangle = new Rectangle(
                        this.ClientSize.Width / 4, 1,
                        this.ClientSize.Width / 2, this.ClientSize.Height - 2
                        );
                g.DrawImage(buttonImage, imageRectangle);
            }
        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // 改变鼠标动作
            if (e.Button == MouseButtons.Left)
            {
                // The base call keeps Button's own press and click handling.
                this.mouseAction = MouseActionType.Click;
                this.Invalidate();
            }
            base.OnMouseDown(e);
        }


        /// <summary>
        /// 鼠标释放事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // 改变鼠标动作
            this.mouseAction = MouseActionType.Hover;
            this.Invalidate();
            base.OnMouseUp(e);
        }


        /// <summary>
        /// 鼠标悬停事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseHover(EventArgs e)
        {
            // 改变鼠标动作
            this.mouseAction = MouseActionType.Hover;

            this.Invalidate();
            base.OnMouseHover(e);
        }


        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // 改变鼠标动作
            this.mouseAction = MouseActionType.Hover;

            this.Invalidate();
            base.OnMouseEnter(e);
        }


        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // 改变鼠标动作
            this.mouseAction = MouseActionType.None;

            // Leaving the control resets it to the default colour.
            this.Invalidate();
            base.OnMouseLeave(e);
        }


        /// <summary>
        /// 释放所占资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when managed resources are being released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
