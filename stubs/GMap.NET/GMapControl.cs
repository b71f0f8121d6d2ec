// Stand-in for GMap.NET's WinForms map control (a map library of which the build the code needs
// can't be had here). It does the real work for the members the callers use: Web-Mercator view
// with zoom and pan (drag button, mouse wheel), overlays drawn over blank tiles, hit-testing
// that sets IsMouseOver and raises the marker, route and polygon events, and ToImage.
// No tile is fetched: nothing goes to the network.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.Entity;
using GMap.NET.MapProviders;
using GMap.NET.ObjectModel;
using GMap.NET.Util;
using GMap.NET.WindowsForms.ToolTips;

namespace GMap.NET.WindowsForms
{
    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);
    public delegate void MarkerEnter(GMapMarker item);
    public delegate void PolygonClick(GMapPolygon item, MouseEventArgs e);
    public delegate void RouteClick(GMapRoute item, MouseEventArgs e);
    public delegate void RouteEnter(GMapRoute item);
    public delegate void RouteLeave(GMapRoute item);

    public enum HelperLineOptions { DontShow }
    public enum ScaleModes { Integer }

    public class GMapControl : UserControl
    {
        public event MarkerClick OnMarkerClick;
        public event MarkerEnter OnMarkerEnter;
        public event PolygonClick OnPolygonClick;
        public event RouteClick OnRouteClick;
        public event RouteEnter OnRouteEnter;
        public event RouteLeave OnRouteLeave;

        /// <summary>The mouse button that drags the map; MouseButtons.None turns dragging off.</summary>
        public MouseButtons DragButton = MouseButtons.Left;
        /// <summary>Draws a cross at the centre of the view.</summary>
        public bool ShowCenter = true;

        private PointLatLng position;
        private double zoom;
        private GMapProvider mapProvider = GMapProviders.EmptyProvider;
        private Point dragStart;
        private double dragCenterX, dragCenterY;
        private bool dragging, dragged;

        public GMapControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Overlays = new ObservableCollectionThreadSafe<GMapOverlay>();
            Overlays.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (GMapOverlay o in e.NewItems) o.Control = this;
                Invalidate();
            };
            MinZoom = 1;
            MaxZoom = 24;
            zoom = MinZoom;
            CanDragMap = true;
            MouseWheelZoomEnabled = true;
            MarkersEnabled = RoutesEnabled = PolygonsEnabled = true;
            EmptyTileColor = Color.Navy;
        }

        #region settings
        public GMaps Manager { get { return GMaps.Instance; } }
        /// <summary>Folder of the tile cache; kept only, since there are no tiles to store.</summary>
        public string CacheLocation { get; set; }
        /// <summary>
        /// Only stored here: the view is never rotated, while GMap.NET turns the map by Bearing.
        /// </summary>
        public float Bearing { get; set; }
        public bool CanDragMap { get; set; }
        /// <summary>
        /// GrayScaleMode and NegativeMode are only stored here; GMap.NET applies them to the tiles
        /// it draws.
        /// </summary>
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public int LevelsKeepInMemmory { get; set; }
        /// <summary>
        /// Ignored, since no tile is loaded; GMap.NET retries a failed tile load this many times.
        /// </summary>
        public int RetryLoadTile { get; set; }
        public ScaleModes ScaleMode { get; set; }
        /// <summary>
        /// Only stored: this stub has no selected area to fill, unlike GMap.NET.
        /// </summary>
        public Color SelectedAreaFillColor { get; set; }
        public bool ShowTileGridLines { get; set; }
        public bool MarkersEnabled { get; set; }
        public bool RoutesEnabled { get; set; }
        public bool PolygonsEnabled { get; set; }
        public bool MouseWheelZoomEnabled { get; set; }
        /// <summary>
        /// Ignored: the wheel always zooms about the mouse point, while GMap.NET follows the chosen
        /// type, such as ViewCenter.
        /// </summary>
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        /// <summary>Colour of the blank tiles.</summary>
        public Color EmptyTileColor { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }
        public ObservableCollectionThreadSafe<GMapOverlay> Overlays { get; private set; }

        public GMapProvider MapProvider
        {
            get { return mapProvider; }
            set { mapProvider = value; Invalidate(); }
        }

        /// <summary>The geographic point at the centre of the view.</summary>
        public PointLatLng Position
        {
            get { return position; }
            set { position = value; Invalidate(); }
        }

        /// <summary>Zoom level, kept within MinZoom..MaxZoom.</summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                double z = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                if (z != zoom) { zoom = z; Invalidate(); }
            }
        }
        #endregion

        #region projection
        // Global pixel of the view's top-left corner.
        private void Origin(out double x, out double y)
        {
            MercatorProjection.ToPixel(position, zoom, out x, out y);
            x -= Width / 2.0;
            y -= Height / 2.0;
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double ox, oy;
            Origin(out ox, out oy);
            return MercatorProjection.FromPixel(ox + x, oy + y, zoom);
        }

        public GPoint FromLatLngToLocal(PointLatLng point)
        {
            double ox, oy, x, y;
            Origin(out ox, out oy);
            MercatorProjection.ToPixel(point, zoom, out x, out y);
            return new GPoint((long)Math.Round(x - ox), (long)Math.Round(y - oy));
        }

        /// <summary>Centres the box and takes the largest whole zoom at which all of it is in view.</summary>
        public bool SetZoomToFitRect(RectLatLng rect)
        {
            PointLatLng topLeft = new PointLatLng(rect.Lat, rect.Lng);
            PointLatLng bottomRight = new PointLatLng(rect.Lat - rect.HeightLat, rect.Lng + rect.WidthLng);
            int z = MaxZoom;
            double x1, y1, x2, y2;
            for (; ; z--)
            {
                MercatorProjection.ToPixel(topLeft, z, out x1, out y1);
                MercatorProjection.ToPixel(bottomRight, z, out x2, out y2);
                if (z <= MinZoom || (x2 - x1 <= Width && y2 - y1 <= Height)) break;
            }
            zoom = z;
            Position = MercatorProjection.FromPixel((x1 + x2) / 2, (y1 + y2) / 2, z);
            return true;
        }

        public void UpdateMarkerLocalPosition(GMapMarker marker)
        {
            Place(marker);
            Invalidate();
        }

        private void Place(GMapMarker marker)
        {
            GPoint p = FromLatLngToLocal(marker.Position);
            marker.LocalPosition = new Point((int)p.X, (int)p.Y);
        }

        public void UpdateRouteLocalPosition(GMapRoute route)
        {
            Localize(route.Points, route.LocalPoints);
            Invalidate();
        }

        public void UpdatePolygonLocalPosition(GMapPolygon polygon)
        {
            Localize(polygon.Points, polygon.LocalPoints);
            Invalidate();
        }

        private void Localize(List<PointLatLng> points, List<GPoint> local)
        {
            local.Clear();
            foreach (PointLatLng p in points) local.Add(FromLatLngToLocal(p));
        }

        // Each overlay once, even when it was added to Overlays more than once.
        private List<GMapOverlay> VisibleOverlays()
        {
            return Overlays.Distinct().Where(o => o.IsVisibile).ToList();
        }

        private void UpdateAll()
        {
            foreach (GMapOverlay o in Overlays.Distinct())
            {
                foreach (GMapMarker m in o.Markers) Place(m);
                foreach (GMapRoute r in o.Routes) Localize(r.Points, r.LocalPoints);
                foreach (GMapPolygon p in o.Polygons) Localize(p.Points, p.LocalPoints);
            }
        }
        #endregion

        #region drawing
        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
        }

        /// <summary>The current view with every visible overlay, as a bitmap.</summary>
        public Image ToImage()
        {
            Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bmp)) Render(g);
            return bmp;
        }

        private void Render(Graphics g)
        {
            UpdateAll();
            g.Clear(BackColor);
            double ox, oy;
            Origin(out ox, out oy);
            BlankTiles.Draw(g, ox, oy, zoom, Width, Height, EmptyTileColor, ShowTileGridLines);
            g.DrawString(mapProvider.Name, Font, Brushes.Gray, 4, Height - Font.Height - 4);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (GMapOverlay o in VisibleOverlays())
            {
                if (PolygonsEnabled) foreach (GMapPolygon p in o.Polygons) p.OnRender(g);
                if (RoutesEnabled) foreach (GMapRoute r in o.Routes) r.OnRender(g);
                if (MarkersEnabled)
                {
                    foreach (GMapMarker m in o.Markers) if (m.IsVisible) m.OnRender(g);
                    foreach (GMapMarker m in o.Markers)
                    {
                        if (m.IsVisible && !string.IsNullOrEmpty(m.ToolTipText)
                            && (m.ToolTipMode == MarkerTooltipMode.Always || (m.ToolTipMode == MarkerTooltipMode.OnMouseOver && m.IsMouseOver)))
                            GMapToolTip.Draw(g, m, Font);
                    }
                }
            }
            if (ShowCenter)
            {
                g.DrawLine(Pens.Red, Width / 2 - 5, Height / 2, Width / 2 + 5, Height / 2);
                g.DrawLine(Pens.Red, Width / 2, Height / 2 - 5, Width / 2, Height / 2 + 5);
            }
        }
        #endregion

        #region mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (CanDragMap && DragButton != MouseButtons.None && e.Button == DragButton)
            {
                dragging = true;
                dragged = false;
                dragStart = e.Location;
                MercatorProjection.ToPixel(position, zoom, out dragCenterX, out dragCenterY);
            }
            else
            {
                dragged = false;
            }
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                int dx = e.X - dragStart.X, dy = e.Y - dragStart.Y;
                if (Math.Abs(dx) + Math.Abs(dy) > 2) dragged = true;
                Position = MercatorProjection.FromPixel(dragCenterX - dx, dragCenterY - dy, zoom);
            }
            else
            {
                UpdateAll();
                bool changed = false;
                foreach (GMapOverlay o in VisibleOverlays())
                {
                    foreach (GMapMarker m in o.Markers.ToList())
                    {
                        bool over = MarkersEnabled && m.IsVisible && m.IsHitTestVisible && m.LocalArea.Contains(e.Location);
                        if (over == m.IsMouseOver) continue;
                        m.IsMouseOver = over;
                        changed = true;
                        if (over && OnMarkerEnter != null) OnMarkerEnter(m);
                    }
                    foreach (GMapRoute r in o.Routes.ToList())
                    {
                        bool over = RoutesEnabled && r.IsHitTestVisible && r.IsNear(e.Location);
                        if (over == r.IsMouseOver) continue;
                        r.IsMouseOver = over;
                        changed = true;
                        if (over && OnRouteEnter != null) OnRouteEnter(r);
                        if (!over && OnRouteLeave != null) OnRouteLeave(r);
                    }
                }
                if (changed) Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A click that ends a drag hits nothing.
            if (!dragged)
            {
                UpdateAll();
                PointLatLng at = FromLocalToLatLng(e.X, e.Y);
                // Snapshots: the handlers may remove or clear what was hit.
                List<GMapOverlay> overlays = VisibleOverlays();
                if (MarkersEnabled)
                    foreach (GMapOverlay o in overlays)
                        foreach (GMapMarker m in o.Markers.ToList())
                            if (m.IsVisible && m.IsHitTestVisible && m.LocalArea.Contains(e.Location) && OnMarkerClick != null) OnMarkerClick(m, e);
                if (RoutesEnabled)
                    foreach (GMapOverlay o in overlays)
                        foreach (GMapRoute r in o.Routes.ToList())
                            if (r.IsHitTestVisible && r.IsNear(e.Location) && OnRouteClick != null) OnRouteClick(r, e);
                if (PolygonsEnabled)
                    foreach (GMapOverlay o in overlays)
                        foreach (GMapPolygon p in o.Polygons.ToList())
                            if (p.IsHitTestVisible && p.IsInside(at) && OnPolygonClick != null) OnPolygonClick(p, e);
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseWheelZoomEnabled && e.Delta != 0)
            {
                // MousePositionAndCenter: the point under the mouse becomes the centre.
                position = FromLocalToLatLng(e.X, e.Y);
                Zoom = Math.Round(zoom) + Math.Sign(e.Delta);
                Invalidate();
            }
            base.OnMouseWheel(e);
        }
        #endregion
    }
}
