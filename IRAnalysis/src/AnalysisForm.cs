using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// Base of the borderless analysis windows (and of the main window's BaseForm): dragging the
    /// window by its own panels and resizing it from its right and bottom edges, the way the
    /// windows ask for it: ReleaseCapture, then SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE/SC_SIZE + edge, 0).
    /// On Windows these go to user32. Under Mono, where user32 is not there, the same request
    /// moves or resizes the window in managed code until the left button is released.
    /// </summary>
    public class AnalysisForm : Form
    {
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>SC_SIZE + the edge (WMSZ_RIGHT 2, WMSZ_BOTTOM 6, WMSZ_BOTTOMRIGHT 8).</summary>
        public const int WMSZ_RIGHT = 0xF002;
        public const int WMSZ_BOTTOM = 0xF006;
        public const int WMSZ_BOTTOMRIGHT = 0xF008;
        const int SC_SIZE = 0xF000, SC_MOVE = 0xF010;

        /// <summary>True under Mono, where user32 and gdi32 are not there.</summary>
        internal static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        static extern bool User32ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr User32SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Releases the mouse capture so that the system can take over the drag. Under Mono the
        /// capture stays with the control: the managed drag of SendMessage follows it.
        /// </summary>
        public static bool ReleaseCapture()
        {
            if (IsMono)
                return true;
            return User32ReleaseCapture();
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            if (!IsMono)
                return User32SendMessage(hWnd, msg, wParam, lParam);
            Control c = Control.FromHandle(hWnd);
            Form form = c as Form ?? (c == null ? null : c.FindForm());
            if (form == null || msg != WM_SYSCOMMAND || Control.MouseButtons != MouseButtons.Left)
                return IntPtr.Zero;
            int command = wParam & 0xFFF0, edge = wParam & 0x000F;
            if (command == SC_MOVE || (command == SC_SIZE && (edge == 2 || edge == 6 || edge == 8)))
                new WindowDrag(form, command == SC_MOVE ? 0 : edge).Start();
            return IntPtr.Zero;
        }

        /// <summary>
        /// The grey top-to-bottom gradient of the analysis windows' title and tool panels.
        /// </summary>
        protected static void PaintGradient(Control c, Graphics g)
        {
            Rectangle rect = c.ClientRectangle;
            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }
            using (Brush b = new LinearGradientBrush(rect, Color.FromArgb(93, 93, 93), Color.FromArgb(34, 34, 34), LinearGradientMode.Vertical))
            {
                g.FillRectangle(b, rect);
            }
        }

        /// <summary>
        /// Whether (x, y) lies in the polygon with the given corners, its edges included: on an
        /// edge, or inside by the even-odd rule (a ray from it to the right crosses an odd number
        /// of edges). Exact for the half-cell points the windows test, so a picture turned or
        /// mirrored keeps the same cells inside.
        /// </summary>
        protected static bool InPolygon(Point[] corners, double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = corners.Length - 1; i < corners.Length; j = i++)
            {
                Point a = corners[i], b = corners[j];
                double cross = (double)(b.X - a.X) * (y - a.Y) - (x - a.X) * (b.Y - a.Y);
                if (cross == 0 && x >= Math.Min(a.X, b.X) && x <= Math.Max(a.X, b.X) && y >= Math.Min(a.Y, b.Y) && y <= Math.Max(a.Y, b.Y))
                {
                    return true;
                }
                if ((a.Y > y) != (b.Y > y) && (cross > 0) == (b.Y > a.Y))
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        #region Location兼容缩放

        /// <summary>
        /// 计算控件相对当前窗口Client区的位置
        /// </summary>
        /// <param name="c">控件</param>
        /// <param name="scaleX">屏幕水平放大倍数</param>
        /// <param name="scaleY">屏幕垂直放大倍数</param>
        /// <returns>控件相对当前窗口Client区的位置</returns>
        protected static Point LocationOnClient(Control c, float scaleX, float scaleY)
        {
            Point pt = new Point(0, 0);  //用于记录相对位置

            //根据控件位置在窗口结构中的层次关系递归获取控件相对当前窗口Client区的位置
            //控件在窗口结构中的层次体现在控件的Parent属性                               		         
            do
            {
                // Each level's Location is scaled and rounded up before it is added. The walk
                // continues through the top-level form, whose client origin is taken in screen
                // coordinates, so the sum can be used with CopyFromScreen.
                Point loc = c.Parent == null ? c.PointToScreen(Point.Empty) : c.Location;
                Point pos = new Point((int)Math.Ceiling(loc.X * scaleX),
                                    (int)Math.Ceiling(loc.Y * scaleY));

                pt.Offset(pos);   //叠加坐标位置计算

                c = c.Parent;     //获取父控件，开始下一层计算
            } while (c != null); //直到控件的Parent属性为空

            return pt;
        }

        /// <summary>
        /// 抓取图片
        /// </summary>
        protected static Image CopyControlImage(Control c)
        {
            float sx, sy;
            // The screen scale factors are applied to the size and position, so the grab matches
            // the physical pixels on a scaled display.
            sx = PrimaryScreen.ScaleX;	//当前屏幕大小是实际设置大小的倍数
            sy = PrimaryScreen.ScaleY;	//应用倍数生成Bitmap 以避免屏幕放大导致抓图过小


            Bitmap bm = new Bitmap((int)(c.Width * sx),
                                    (int)(c.Height * sy));

            Graphics bmG = Graphics.FromImage(bm);	//创建抓图区
            Point pt = LocationOnClient(c, sx, sy);	//计算控件相对于当前区域的位置
            Size sz = new Size((int)(c.Size.Width * sx), (int)(c.Size.Height * sy));
            // The grab starts one pixel in on each axis, from the scaled position computed by
            // LocationOnClient.
            bmG.CopyFromScreen(pt.X + 1, pt.Y + 1,
                                0, 0,
                                sz);

            // The grab is also placed on the system clipboard, which replaces whatever the
            // clipboard held before.
            Clipboard.SetImage(bm);

            return bm;
        }
        #endregion

        /// <summary>
        /// Saves the picture as it is shown, with the free labels (drawn in their rectangles) and
        /// the measurement shapes, as JPEG, PNG or BMP after the file's extension.
        /// </summary>
        protected static void SavePicture(string path, PictureBox picture, List<PureLabel> labels, ShapeSets shapes)
        {
            using (Bitmap bmp = new Bitmap(picture.Width, picture.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.DrawImage(picture.Image, 0, 0, picture.Width, picture.Height);
                    if (labels != null)
                    {
                        foreach (PureLabel plabel in labels)
                        {
                            using (SolidBrush brush = new SolidBrush(plabel.ForeColor))
                            {
                                g.DrawString(plabel.Text, plabel.Font, brush, new RectangleF(plabel.Location, plabel.Size));
                            }
                        }
                    }
                    shapes.PaintOnGraphic(g);
                }
                string ext = Path.GetExtension(path).ToLowerInvariant();
                bmp.Save(path, ext == ".png" ? ImageFormat.Png : ext == ".bmp" ? ImageFormat.Bmp : ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Color of a libtiff RGBA pixel (ABGR order: R bits 0-7, G 8-15, B 16-23, A 24-31).
        /// </summary>
        public static Color RGBAToColor(int rgba)
        {
            return Color.FromArgb((rgba >> 24) & 0xFF, rgba & 0xFF, (rgba >> 8) & 0xFF, (rgba >> 16) & 0xFF);
        }

        /// <summary>
        /// The part (x, y, w, h) of a bitmap, clipped to the bitmap; null when nothing is left.
        /// </summary>
        public static Bitmap KiCut(Bitmap b, int x, int y, int w, int h)
        {
            if (b == null)
                return null;
            Rectangle r = Rectangle.Intersect(new Rectangle(x, y, w, h), new Rectangle(0, 0, b.Width, b.Height));
            if (r.Width <= 0 || r.Height <= 0)
                return null;
            Bitmap cut = new Bitmap(r.Width, r.Height);
            using (Graphics g = Graphics.FromImage(cut))
                g.DrawImage(b, new Rectangle(0, 0, r.Width, r.Height), r, GraphicsUnit.Pixel);
            return cut;
        }

        /// <summary>
        /// The bitmap stretched to w x h.
        /// </summary>
        public static Bitmap KiResizeImage(Bitmap b, int w, int h)
        {
            if (b == null || w <= 0 || h <= 0)
                return null;
            Bitmap result = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(b, new Rectangle(0, 0, w, h), new Rectangle(0, 0, b.Width, b.Height), GraphicsUnit.Pixel);
            }
            return result;
        }

        /// <summary>
        /// A move (edge 0) or a resize from the right (2), bottom (6) or bottom-right (8) edge,
        /// following the mouse until the left button comes up.
        /// </summary>
        class WindowDrag : IMessageFilter
        {
            const int WM_MOUSEMOVE = 0x0200, WM_LBUTTONUP = 0x0202, WM_NCMOUSEMOVE = 0x00A0, WM_NCLBUTTONUP = 0x00A2;
            readonly Form form;
            readonly int edge;
            readonly Point start;
            readonly Rectangle bounds;
            bool done;

            public WindowDrag(Form form, int edge)
            {
                this.form = form;
                this.edge = edge;
                start = Control.MousePosition;
                bounds = form.Bounds;
            }

            public void Start()
            {
                Application.AddMessageFilter(this);
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (done)
                    return false;
                if (m.Msg == WM_MOUSEMOVE || m.Msg == WM_NCMOUSEMOVE)
                {
                    Follow();
                }
                else if (m.Msg == WM_LBUTTONUP || m.Msg == WM_NCLBUTTONUP || Control.MouseButtons != MouseButtons.Left)
                {
                    Follow();
                    done = true;
                    // The filter list is being walked right now: leave it afterwards.
                    if (form.IsHandleCreated && !form.IsDisposed)
                        form.BeginInvoke(new MethodInvoker(() => Application.RemoveMessageFilter(this)));
                    else
                        Application.RemoveMessageFilter(this);
                }
                return false;
            }

            void Follow()
            {
                if (form.IsDisposed)
                    return;
                Point p = Control.MousePosition;
                int dx = p.X - start.X, dy = p.Y - start.Y;
                if (edge == 0)
                {
                    form.Location = new Point(bounds.X + dx, bounds.Y + dy);
                    return;
                }
                Size min = new Size(Math.Max(form.MinimumSize.Width, SystemInformation.MinimumWindowSize.Width),
                    Math.Max(form.MinimumSize.Height, SystemInformation.MinimumWindowSize.Height));
                int w = edge == 6 ? bounds.Width : Math.Max(min.Width, bounds.Width + dx);
                int h = edge == 2 ? bounds.Height : Math.Max(min.Height, bounds.Height + dy);
                form.Size = new Size(w, h);
            }
        }
    }
}
