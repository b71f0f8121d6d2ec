// Stand-in for GMap.NET's overlays, markers, routes and polygons (a map library that can't be
// had here): what they hold, how they draw themselves and how they are hit.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using GMap.NET.ObjectModel;

namespace GMap.NET.WindowsForms
{
    public enum MarkerTooltipMode { OnMouseOver, Always }

    /// <summary>A layer of markers, routes and polygons.</summary>
    public class GMapOverlay
    {
        private bool isVisible = true;

        public GMapOverlay(string id)
        {
            Id = id;
            Markers = new ObservableCollectionThreadSafe<GMapMarker>();
            Routes = new ObservableCollectionThreadSafe<GMapRoute>();
            Polygons = new ObservableCollectionThreadSafe<GMapPolygon>();
            Markers.CollectionChanged += (s, e) => Changed<GMapMarker>(e, m => m.Overlay = this, m => Control.UpdateMarkerLocalPosition(m));
            Routes.CollectionChanged += (s, e) => Changed<GMapRoute>(e, r => r.Overlay = this, r => Control.UpdateRouteLocalPosition(r));
            Polygons.CollectionChanged += (s, e) => Changed<GMapPolygon>(e, p => p.Overlay = this, p => Control.UpdatePolygonLocalPosition(p));
        }

        public string Id { get; set; }
        public ObservableCollectionThreadSafe<GMapMarker> Markers { get; private set; }
        public ObservableCollectionThreadSafe<GMapRoute> Routes { get; private set; }
        public ObservableCollectionThreadSafe<GMapPolygon> Polygons { get; private set; }
        /// <summary>The control showing this overlay (set when it is added to its Overlays).</summary>
        public GMapControl Control { get; internal set; }

        public bool IsVisibile
        {
            get { return isVisible; }
            set { isVisible = value; if (Control != null) Control.Invalidate(); }
        }

        private void Changed<T>(NotifyCollectionChangedEventArgs e, Action<T> join, Action<T> place)
        {
            if (e.NewItems != null)
                foreach (T item in e.NewItems)
                {
                    join(item);
                    if (Control != null) place(item);
                }
            if (Control != null) Control.Invalidate();
        }
    }

    public abstract class GMapMarker
    {
        protected GMapMarker(PointLatLng position)
        {
            Position = position;
            IsVisible = true;
            IsHitTestVisible = true;
            ToolTipMode = MarkerTooltipMode.OnMouseOver;
        }

        public PointLatLng Position { get; set; }
        public GMapOverlay Overlay { get; internal set; }
        public string ToolTipText { get; set; }
        public MarkerTooltipMode ToolTipMode { get; set; }
        public bool IsVisible { get; set; }
        public bool IsHitTestVisible { get; set; }
        public bool IsMouseOver { get; internal set; }

        /// <summary>Pixel of Position in the control.</summary>
        public Point LocalPosition { get; internal set; }
        /// <summary>Size of the drawn marker and the offset of its top-left corner from LocalPosition.</summary>
        public Size Size { get; set; }
        public Point Offset { get; set; }

        /// <summary>The pixels the marker covers; a click inside hits it.</summary>
        public virtual Rectangle LocalArea
        {
            get { return new Rectangle(LocalPosition.X + Offset.X, LocalPosition.Y + Offset.Y, Size.Width, Size.Height); }
        }

        public virtual void OnRender(Graphics g)
        {
        }
    }

    public class GMapRoute : MapRoute
    {
        public GMapRoute(List<PointLatLng> points, string name) : base(points, name)
        {
            Stroke = new Pen(Color.FromArgb(160, Color.MidnightBlue), 4);
            LocalPoints = new List<GPoint>();
        }

        public Pen Stroke { get; set; }
        public bool IsHitTestVisible { get; set; }
        internal bool IsMouseOver { get; set; }
        public GMapOverlay Overlay { get; internal set; }
        public List<GPoint> LocalPoints { get; private set; }

        public override void Clear()
        {
            base.Clear();
            LocalPoints.Clear();
        }

        internal void OnRender(Graphics g)
        {
            if (LocalPoints.Count > 1)
                g.DrawLines(Stroke, LocalPoints.Select(p => new Point((int)p.X, (int)p.Y)).ToArray());
        }

        // Within a few pixels of a segment.
        internal bool IsNear(Point at)
        {
            double tolerance = Stroke.Width / 2 + 3;
            for (int i = 1; i < LocalPoints.Count; i++)
            {
                double ax = LocalPoints[i - 1].X, ay = LocalPoints[i - 1].Y;
                double bx = LocalPoints[i].X - ax, by = LocalPoints[i].Y - ay;
                double px = at.X - ax, py = at.Y - ay;
                double len2 = bx * bx + by * by;
                double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, (px * bx + py * by) / len2));
                double dx = px - t * bx, dy = py - t * by;
                if (dx * dx + dy * dy <= tolerance * tolerance) return true;
            }
            return false;
        }
    }

    public class GMapPolygon : MapRoute
    {
        public GMapPolygon(List<PointLatLng> points, string name) : base(points, name)
        {
            Stroke = new Pen(Color.FromArgb(160, Color.MidnightBlue), 2);
            Fill = new SolidBrush(Color.FromArgb(60, Color.AliceBlue));
            LocalPoints = new List<GPoint>();
        }

        public Pen Stroke { get; set; }
        public Brush Fill { get; set; }
        public bool IsHitTestVisible { get; set; }
        public GMapOverlay Overlay { get; internal set; }
        public List<GPoint> LocalPoints { get; private set; }

        public override void Clear()
        {
            base.Clear();
            LocalPoints.Clear();
        }

        /// <summary>Whether the point lies inside the polygon (ray casting on lat/lng).</summary>
        public bool IsInside(PointLatLng p)
        {
            bool inside = false;
            for (int i = 0, j = Points.Count - 1; i < Points.Count; j = i++)
            {
                PointLatLng a = Points[i], b = Points[j];
                if ((a.Lat > p.Lat) != (b.Lat > p.Lat)
                    && p.Lng < (b.Lng - a.Lng) * (p.Lat - a.Lat) / (b.Lat - a.Lat) + a.Lng)
                    inside = !inside;
            }
            return inside;
        }

        internal void OnRender(Graphics g)
        {
            Point[] pts = LocalPoints.Select(p => new Point((int)p.X, (int)p.Y)).ToArray();
            if (pts.Length > 2)
            {
                g.FillPolygon(Fill, pts);
                g.DrawPolygon(Stroke, pts);
            }
            else if (pts.Length == 2)
            {
                g.DrawLines(Stroke, pts);
            }
        }
    }
}
