using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace System.Windows.Forms.Util
{
    /// <summary>
    /// 圆形标记: a circle centred on Position whose edge passes through P2.
    /// IsMeter false: the radius is the distance on screen to P2;
    /// IsMeter true: the ground distance to P2 in metres, drawn at the map's scale at the centre.
    /// </summary>
    public class GMapMarkerCircle : GMapMarker
    {
        public PointLatLng P2;
        public bool IsMeter = true;
        public Pen Stroke = new Pen(Color.Red, 2);
        public Brush Fill = new SolidBrush(Color.FromArgb(30, Color.Red));

        public GMapMarkerCircle(PointLatLng p) : base(p)
        {
            this.P2 = p;
        }

        /*半径(像素)*/
        private int Radius()
        {
            GMapControl map = Overlay == null ? null : Overlay.Control;
            if (map == null)
            {
                return 0;
            }
            if (IsMeter)
            {
                double metres = map.MapProvider.Projection.GetDistance(Position, P2) * 1000;
                double metresPerPixel = Math.Cos(Position.Lat * Math.PI / 180) * 2 * Math.PI * 6378137 / (256 * Math.Pow(2, map.Zoom));
                return (int)Math.Round(metres / metresPerPixel);
            }
            GPoint edge = map.FromLatLngToLocal(P2);
            double dx = edge.X - LocalPosition.X, dy = edge.Y - LocalPosition.Y;
            return (int)Math.Round(Math.Sqrt(dx * dx + dy * dy));
        }

        /*圆的外接矩形, 点击其内即选中*/
        public override Rectangle LocalArea
        {
            get
            {
                int r = Radius();
                return new Rectangle(LocalPosition.X - r, LocalPosition.Y - r, 2 * r, 2 * r);
            }
        }

        public override void OnRender(Graphics g)
        {
            Rectangle r = LocalArea;
            g.FillEllipse(Fill, r);
            g.DrawEllipse(Stroke, r);
        }
    }
}
