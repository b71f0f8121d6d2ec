using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using ValvaVik;
using Xunit;
using static Tests.MainWindowTests;

namespace Tests
{
    // The map dialog (ValvaVik.MapForm) driven as the filter window uses it, with mouse
    // events raised on its map control. Needs DISPLAY (Xvfb).
    [Collection("WinForms")]
    public class MapTests
    {
        // Image GPS points, WGS-84 [lng, lat] as the filter window builds them: A and B on one
        // meridian (178 m apart), A and C on one parallel (205 m apart).
        static readonly double[][] Gps = { new[] { 116.3900, 39.9050 }, new[] { 116.3900, 39.9066 }, new[] { 116.3924, 39.9050 } };

        /// <summary>
        /// Each point is cloned, so the form never holds the arrays in Gps and the next test starts
        /// from the same values.
        /// </summary>
        static MapForm Open()
        {
            return new MapForm("AMap", Gps.Select(p => (double[])p.Clone()).ToList(), FunctionCode.SCREENING);
        }

        internal static MapControl Map(MapForm form) { return Get<MapControl>(form, "mapControl"); }

        static void Mouse(Control c, string what, MouseButtons button, Point p, int delta = 0)
        {
            // The event name is built from what, so callers pass "Move", "Click", "Down", "Up" or
            // "Wheel". The click count is always 1, and delta only matters for "Wheel".
            Raise(c, "Mouse" + what, new MouseEventArgs(button, 1, p.X, p.Y, delta));
        }

        static void Click(MapForm form, Point p, MouseButtons button = MouseButtons.Left)
        {
            // The move comes first, so anything that tracks the pointer sees it at p before the
            // click arrives.
            Mouse(Map(form), "Move", MouseButtons.None, p);
            Mouse(Map(form), "Click", button, p);
        }

        // Pixel of a WGS-84 [lng, lat] point on the form's map.
        internal static Point Pixel(MapForm form, double[] lngLat)
        {
            // Markers sit at the ShiftGPS position, so the raw WGS-84 point is shifted before it
            // is projected to a pixel.
            GPoint p = Map(form).FromLatLngToLocal(form.ShiftGPS(new PointLatLng(lngLat[1], lngLat[0])));
            // Truncates to whole pixels, so a pixel can be up to one pixel away from its marker.
            return new Point((int)p.X, (int)p.Y);
        }

        /// <summary>
        /// Haversine distance on a sphere of radius 6378137 m. For example, 0.0016° of latitude
        /// gives 0.0016 × π/180 × 6378137 ≈ 178 m. At latitude 39.905, 0.0024° of longitude gives
        /// about 267 × cos(39.905°) ≈ 205 m.
        /// </summary>
        static double Metres(double[] a, double[] b)
        {
            double r = Math.PI / 180, dLat = (b[1] - a[1]) * r, dLng = (b[0] - a[0]) * r;
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(a[1] * r) * Math.Cos(b[1] * r) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 2 * Math.Asin(Math.Sqrt(h)) * 6378137;
        }

        static double[] LngLat(string s)
        {
            // Parsed with the invariant culture so a culture whose decimal separator is a comma
            // cannot misread "lng,lat".
            return s.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }

        // Shows the dialog as its caller does and acts on it once shown.
        static DialogResult ShowAndDo(MapForm form, Action act)
        {
            // A failure inside the modal loop is caught, and the dialog is closed so ShowDialog
            // returns. The failure is then rethrown on the test thread as the inner exception.
            Exception error = null;
            form.Shown += (s, e) =>
            {
                try { act(); }
                catch (Exception ex) { error = ex; form.Close(); }
            };
            // Returns only once the dialog closes, so act must end with save or close unless it
            // throws.
            DialogResult result = form.ShowDialog();
            if (error != null) throw new Exception("in the dialog", error);
            return result;
        }

        [Fact]
        public void Gps_points_become_markers_inside_the_fitted_view()
        {
            MapForm form = Open();
            MapControl map = Map(form);
            List<GMapMarker> markers = Get<GMapOverlay>(form, "ImgOverlay").Markers.ToList();
            Assert.Equal(Gps.Length, markers.Count);
            for (int i = 0; i < Gps.Length; i++)
            {
                PointLatLng shifted = form.ShiftGPS(new PointLatLng(Gps[i][1], Gps[i][0]));
                Assert.Equal(shifted.Lat + "," + shifted.Lng, markers[i].ToolTipText);
                Assert.True(map.ClientRectangle.Contains(Pixel(form, Gps[i])), "marker " + i + " out of view");
            }
            // Fitted, not merely in view: the points span more than half the view one way.
            int w = Gps.Max(p => Pixel(form, p).X) - Gps.Min(p => Pixel(form, p).X);
            int h = Gps.Max(p => Pixel(form, p).Y) - Gps.Min(p => Pixel(form, p).Y);
            // The view is limited by its tighter dimension, so only one span has to exceed half
            // the map. Here A–C is about 205 m wide and A–B about 178 m tall.
            Assert.True(w > map.Width / 2 || h > map.Height / 2, "view not fitted: " + w + "x" + h);
        }

        [Fact]
        public void Polygon_drawn_is_returned_as_wgs84_query_with_its_area()
        {
            MapForm form = Open();
            DialogResult result = ShowAndDo(form, () =>
            {
                Get<ToolStripButton>(form, "buttonArea").PerformClick();
                foreach (double[] p in Gps) Click(form, Pixel(form, p));
                // The right click closes the polygon without adding a vertex; the count of three
                // points below depends on that.
                Click(form, Pixel(form, Gps[0]), MouseButtons.Right);
                Get<Button>(form, "buttonSave").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("多边形区域", form.geographicQueryType);
            // The query is "lng,lat" pairs joined by ';', one per vertex in click order, back in
            // WGS-84. The 2 m tolerance covers pixel truncation and the shift round trip.
            string[] pts = form.geographicQueryNum.Split(';');
            Assert.Equal(Gps.Length, pts.Length);
            for (int i = 0; i < Gps.Length; i++)
                Assert.True(Metres(LngLat(pts[i]), Gps[i]) < 2, pts[i]);
            // Right triangle with legs A-B and A-C.
            double area = Metres(Gps[0], Gps[1]) * Metres(Gps[0], Gps[2]) / 2;
            string label = Get<GMapOverlay>(form, "polygonsOverlay").Markers.Single().ToolTipText;
            Assert.EndsWith("平方米", label);
            // The expected area is about 178 × 205 / 2 ≈ 18 250 m². The label is a number followed
            // by the unit suffix, checked to within ±1%.
            Assert.InRange(double.Parse(label.Replace("平方米", ""), CultureInfo.InvariantCulture), area * 0.99, area * 1.01);
        }

        [Fact]
        public void Circle_drawn_is_returned_as_wgs84_centre_and_radius()
        {
            MapForm form = Open();
            DialogResult result = ShowAndDo(form, () =>
            {
                Get<ToolStripButton>(form, "buttonCircle").PerformClick();
                // A drag from A to C makes A the centre, with a radius equal to the A–C distance
                // of about 205 m.
                Drag(Map(form), Pixel(form, Gps[0]), Pixel(form, Gps[2]));
                Get<Button>(form, "buttonSave").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("中心点距离", form.geographicQueryType);
            // The query is "lng,lat;radius", with the radius in metres.
            string[] parts = form.geographicQueryNum.Split(';');
            Assert.True(Metres(LngLat(parts[0]), Gps[0]) < 2, parts[0]);
            Assert.InRange(double.Parse(parts[1], CultureInfo.InvariantCulture), Metres(Gps[0], Gps[2]) - 2, Metres(Gps[0], Gps[2]) + 2);
        }

        [Fact]
        public void Close_cancels_and_returns_no_query()
        {
            MapForm form = Open();
            DialogResult result = ShowAndDo(form, () =>
            {
                Get<ToolStripButton>(form, "buttonArea").PerformClick();
                foreach (double[] p in Gps) Click(form, Pixel(form, p));
                // Closing mid-drawing discards the unfinished polygon, and the query stays the
                // empty string.
                Get<Button>(form, "buttonclose").PerformClick();
            });
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("", form.geographicQueryNum);
        }

        [Fact]
        public void Line_labels_each_segment_with_its_length()
        {
            MapForm form = Open();
            // The form is never shown here; the tool state and the raised mouse events alone drive
            // the handlers.
            Get<ToolStripButton>(form, "buttonLine").Checked = true;
            foreach (double[] p in Gps) Click(form, Pixel(form, p));
            List<string> labels = Get<GMapOverlay>(form, "routesOverlay").Markers.Select(m => m.ToolTipText).ToList();
            // The first marker marks the start. Each later marker labels the segment ending at its
            // vertex; B–C is about √(178² + 205²) ≈ 271 m.
            Assert.Equal("起点", labels[0]);
            for (int i = 1; i < Gps.Length; i++)
            {
                Assert.EndsWith("米", labels[i]);
                double metres = double.Parse(labels[i].Replace("米", ""), CultureInfo.InvariantCulture);
                Assert.InRange(metres, Metres(Gps[i - 1], Gps[i]) - 2, Metres(Gps[i - 1], Gps[i]) + 2);
            }
            // A right click ends the line; the next click starts a new one.
            Click(form, Pixel(form, Gps[0]), MouseButtons.Right);
            // The line tool unchecks itself on the right click.
            Assert.False(Get<ToolStripButton>(form, "buttonLine").Checked);
        }

        [Fact]
        public void Clicking_a_drawn_shape_makes_it_the_query_again()
        {
            MapForm form = Open();
            Point a = Pixel(form, Gps[0]), b = Pixel(form, Gps[1]), c = Pixel(form, Gps[2]);
            Get<ToolStripButton>(form, "buttonArea").Checked = true;
            foreach (Point p in new[] { a, b, c }) Click(form, p);
            Click(form, a, MouseButtons.Right);
            string polygon = form.geographicQueryNum;
            // A small circle away from the polygon, around the point mirrored from C across A.
            Point centre = new Point(2 * a.X - c.X, a.Y + 40);
            Get<ToolStripButton>(form, "buttonCircle").Checked = true;
            Drag(Map(form), centre, new Point(centre.X + 20, centre.Y));
            Assert.Equal("中心点距离", form.geographicQueryType);
            string circle = form.geographicQueryNum;

            // The point (2A + B + C) / 4 lies inside the triangle and away from its edges.
            Click(form, new Point((a.X * 2 + b.X + c.X) / 4, (a.Y * 2 + b.Y + c.Y) / 4));
            Assert.Equal("多边形区域", form.geographicQueryType);
            Assert.Equal(polygon, form.geographicQueryNum);
            // The offset (5, 5) is about 7 px from the centre, inside the 20 px radius.
            Click(form, new Point(centre.X + 5, centre.Y + 5));
            Assert.Equal("中心点距离", form.geographicQueryType);
            Assert.Equal(circle, form.geographicQueryNum);
        }

        [Fact]
        public void Delete_tool_removes_only_the_pin_clicked()
        {
            MapForm form = Open();
            Point p = Pixel(form, Gps[1]), q = Pixel(form, Gps[2]);
            Get<ToolStripButton>(form, "buttonPoint").Checked = true;
            Click(form, p);
            Click(form, q);
            GMapOverlay pins = Get<GMapOverlay>(form, "markersOverlay");
            Assert.Equal(2, pins.Markers.Count);
            Get<ToolStripButton>(form, "buttonDelete").Checked = true;
            Click(form, new Point(p.X, p.Y - 15)); // on the pin's head, above its tip
            // The pin is stored at FromLocalToLatLng of the click pixel, so the survivor compares
            // exactly with q's position.
            Assert.Equal(Map(form).FromLocalToLatLng(q.X, q.Y), pins.Markers.Single().Position);
        }
    

        [Fact]
        public void Zoom_tools_and_wheel_zoom_on_the_point_clicked()
        {
            MapForm form = Open();
            MapControl map = Map(form);
            double zoom = map.Zoom;
            PointLatLng at = map.FromLocalToLatLng(100, 120);
            Get<ToolStripButton>(form, "buttonZoomOut").Checked = true;
            Click(form, new Point(100, 120));
            // A zoom-out click lowers the zoom by one and centres the view on the geographic point
            // that was under the click.
            Assert.Equal(zoom - 1, map.Zoom);
            Assert.Equal(new Point(map.Width / 2, map.Height / 2), Local(map, at));
            Get<ToolStripButton>(form, "buttonZoomIn").Checked = true;
            // Clicking the centre keeps the same centre and restores the original zoom.
            Click(form, new Point(map.Width / 2, map.Height / 2));
            Assert.Equal(zoom, map.Zoom);
            at = map.FromLocalToLatLng(500, 400);
            // A delta of 120 is one wheel notch: the zoom rises by one, centred on the point under
            // the cursor.
            Mouse(map, "Wheel", MouseButtons.None, new Point(500, 400), 120);
            Assert.Equal(zoom + 1, map.Zoom);
            Assert.Equal(new Point(map.Width / 2, map.Height / 2), Local(map, at));
        }

        [Fact]
        public void Map_drags_only_while_the_move_tool_is_checked()
        {
            MapForm form = Open();
            MapControl map = Map(form);
            PointLatLng at = map.FromLocalToLatLng(300, 300);
            // Without the move tool, a drag leaves the view where it was.
            Drag(map, new Point(300, 300), new Point(360, 250));
            Assert.Equal(new Point(300, 300), Local(map, at));
            Get<ToolStripButton>(form, "buttonPen").Checked = true;
            // With buttonPen checked, the map follows the drag, so the point under (300,300) ends
            // up under (360,250).
            Drag(map, new Point(300, 300), new Point(360, 250));
            Assert.Equal(new Point(360, 250), Local(map, at));
        }

        [Fact]
        public void Hiding_a_layer_takes_its_markers_off_the_map()
        {
            MapForm form = Open();
            Point p = Pixel(form, Gps[0]);
            ToolStripMenuItem layer = Get<ToolStripDropDownButton>(form, "layerControl").DropDownItems
                .OfType<ToolStripMenuItem>().Single(i => i.Text == "热图图层");
            // The map is rendered with ToImage before and after hiding the layer, at marker 0's
            // pixel.
            Color shown = ((Bitmap)Map(form).ToImage()).GetPixel(p.X, p.Y);
            layer.PerformClick();
            Color hidden = ((Bitmap)Map(form).ToImage()).GetPixel(p.X, p.Y);
            Assert.Equal(Color.FromArgb(255, 140, 0).ToArgb(), shown.ToArgb()); // point0888
            Assert.Equal(Color.Navy.ToArgb(), hidden.ToArgb());
        }

        [Fact]
        public void Base_map_menu_switches_provider_and_keeps_one_item_checked()
        {
            MapForm form = Open();
            ToolStripMenuItem normal = Get<ToolStripMenuItem>(form, "menuItemAmap"), satellite = Get<ToolStripMenuItem>(form, "menuItemAMapSatelite");
            // normal is clicked first, so the switch goes from one checked item to the other.
            normal.PerformClick();
            satellite.PerformClick();
            Assert.Same(GMap.NET.MapProviders.GMapProviders.AMapSatelite, Map(form).MapProvider);
            Assert.False(normal.Checked);
        }

        static Point Local(MapControl map, PointLatLng p)
        {
            GPoint g = map.FromLatLngToLocal(p);
            return new Point((int)g.X, (int)g.Y);
        }

        // Left button down at from, moved to to and up there.
        internal static void Drag(Control c, Point from, Point to)
        {
            Mouse(c, "Down", MouseButtons.Left, from);
            Mouse(c, "Move", MouseButtons.Left, to);
            Mouse(c, "Up", MouseButtons.Left, to);
        }
    }
}
