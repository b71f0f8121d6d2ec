using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// One measurement shape drawn over the picture (a child of the picture box): a spot, a line,
    /// a rectangle, an ellipse or a polygon. Its Location is the top left of the shape's bounds;
    /// only the outline belongs to the control, so the picture under the inside stays clickable.
    /// </summary>
    public class ShapeControl : Control
    {
        const int Margin2 = 3;
        public SDK_SHAPE_TYPE type;
        public Pen pen;
        /// <summary>Picture drawn for a spot (centred on it; its background colour left out); a cross when null.</summary>
        public Bitmap spotImage;
        public Point point1, point2;
        /// <summary>Vertices of a polygon, in the coordinates of the picture box.</summary>
        public List<Point> pointList;

        public ShapeControl(SDK_SHAPE_TYPE type, Pen pen, Bitmap spotImage)
        {
            this.type = type;
            this.pen = pen ?? new Pen(Color.White);
            this.spotImage = PictureOverlay.Keyed(spotImage);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            PictureOverlay.PassMouseToParent(this);
            BackColor = Color.Transparent;
            pointList = new List<Point>();
        }

        /// <summary>
        /// Places the shape: p1 and p2 are the two defining points (a spot passes Point.Empty as
        /// p2; a polygon takes its bounds from pointList).
        /// </summary>
        public void SetLocation(Point p1, Point p2)
        {
            point1 = p1;
            point2 = p2;
            Rectangle r;
            if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT)
            {
                Size s = spotImage != null ? spotImage.Size : new Size(11, 11);
                r = new Rectangle(p1.X - s.Width / 2, p1.Y - s.Height / 2, s.Width, s.Height);
            }
            else if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON && pointList != null && pointList.Count > 0)
            {
                int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
                foreach (Point p in pointList)
                {
                    x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y);
                    x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y);
                }
                r = Rectangle.FromLTRB(x0, y0, x1, y1);
                r.Inflate(Margin2, Margin2);
            }
            else
            {
                r = Rectangle.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
                r.Inflate(Margin2, Margin2);
            }
            Bounds = r;
            Region old = Region;
            Region = OutlineRegion();
            if (old != null)
                old.Dispose();
            Invalidate();
        }

        /// <summary>
        /// The band of the outline (the pen plus a few pixels on each side), built from
        /// quadrilaterals along the edges and ring differences, as libgdiplus cannot widen paths.
        /// </summary>
        Region OutlineRegion()
        {
            if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT)
                return new Region(new Rectangle(Point.Empty, Size));
            float half = pen.Width / 2 + Margin2;
            Point a = Local(point1), b = Local(point2);
            RectangleF box = RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX || type == SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE)
            {
                RectangleF outer = box, inner = box;
                outer.Inflate(half, half);
                inner.Inflate(-half, -half);
                using (GraphicsPath o = new GraphicsPath())
                using (GraphicsPath i = new GraphicsPath())
                {
                    if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX) o.AddRectangle(outer); else o.AddEllipse(outer);
                    Region region = new Region(o);
                    if (inner.Width > 0 && inner.Height > 0)
                    {
                        if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX) i.AddRectangle(inner); else i.AddEllipse(inner);
                        region.Exclude(i);
                    }
                    return region;
                }
            }
            List<Point> points = type == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON ? pointList.ConvertAll(Local) : new List<Point> { a, b };
            Region band = new Region(RectangleF.Empty);
            int n = type == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON ? points.Count : 1;
            for (int k = 0; k < n && points.Count > 1; k++)
            {
                PointF p = points[k], q = points[(k + 1) % points.Count];
                double len = Math.Sqrt((q.X - p.X) * (q.X - p.X) + (q.Y - p.Y) * (q.Y - p.Y));
                float ux = len == 0 ? half : (float)((q.X - p.X) / len * half), uy = len == 0 ? 0 : (float)((q.Y - p.Y) / len * half);
                using (GraphicsPath quad = new GraphicsPath())
                {
                    quad.AddPolygon(new[] { new PointF(p.X - ux - uy, p.Y - uy + ux), new PointF(q.X + ux - uy, q.Y + uy + ux),
                        new PointF(q.X + ux + uy, q.Y + uy - ux), new PointF(p.X - ux + uy, p.Y - uy - ux) });
                    band.Union(quad);
                }
            }
            return band;
        }

        Point Local(Point p)
        {
            return new Point(p.X - Left, p.Y - Top);
        }

        /// <summary>
        /// The outline, in the control's own coordinates.
        /// </summary>
        GraphicsPath Outline()
        {
            GraphicsPath path = new GraphicsPath();
            Point a = Local(point1), b = Local(point2);
            Rectangle r = Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            switch (type)
            {
                case SDK_SHAPE_TYPE.SDK_SHAPEID_LINE:
                    path.AddLine(a, b);
                    break;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_BOX:
                    path.AddRectangle(r);
                    break;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE:
                    path.AddEllipse(r);
                    break;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON:
                    if (pointList != null && pointList.Count > 1)
                        path.AddPolygon(pointList.ConvertAll(Local).ToArray());
                    break;
                default:
                    path.AddRectangle(new Rectangle(Point.Empty, Size));
                    break;
            }
            return path;
        }

        /// <summary>
        /// Draws the shape in coordinates relative to its Location (the caller translates).
        /// </summary>
        public void PaintMe(Graphics g)
        {
            if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT)
            {
                if (spotImage != null)
                {
                    g.DrawImage(spotImage, 0, 0, spotImage.Width, spotImage.Height);
                }
                else
                {
                    int cx = Width / 2, cy = Height / 2;
                    g.DrawLine(pen, cx, 0, cx, Height - 1);
                    g.DrawLine(pen, 0, cy, Width - 1, cy);
                }
                return;
            }
            using (GraphicsPath path = Outline())
                g.DrawPath(pen, path);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PictureOverlay.PaintBelow(this, e.Graphics);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PaintMe(e.Graphics);
        }
    }
}
