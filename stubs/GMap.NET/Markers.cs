// Stand-in for GMap.NET's Google-style pin marker (a map library that can't be had here):
// a pin drawn with GDI+ in its colour, its tip on the position.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType { green }

    public class GMarkerGoogle : GMapMarker
    {
        private readonly Color color;

        public GMarkerGoogle(PointLatLng p, GMarkerGoogleType type) : base(p)
        {
            color = Color.LimeGreen;
            Size = new Size(20, 32);
            Offset = new Point(-10, -32);
        }

        public override void OnRender(Graphics g)
        {
            Rectangle r = LocalArea;
            using (GraphicsPath pin = new GraphicsPath())
            {
                pin.AddArc(r.X, r.Y, r.Width, r.Width, 150, 240);
                pin.AddLine(r.X + r.Width * 0.933f, r.Y + r.Width * 0.75f, r.X + r.Width / 2f, r.Bottom);
                pin.CloseFigure();
                using (SolidBrush fill = new SolidBrush(color)) g.FillPath(fill, pin);
                g.DrawPath(Pens.DarkGreen, pin);
            }
            g.FillEllipse(Brushes.DarkGreen, r.X + r.Width / 2 - 3, r.Y + r.Width / 2 - 3, 6, 6);
        }
    }
}
