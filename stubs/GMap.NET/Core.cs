// Stand-in for GMap.NET's core types (namespace GMap.NET), a map library of which the build
// the code needs (2017 era, with the maker's own providers) can't be had here.
// Only the members the callers use.
using System;
using System.Collections.Generic;
using GMap.NET.Util;

namespace GMap.NET
{
    /// <summary>A geographic point in degrees.</summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng) { Lat = lat; Lng = lng; }

        public double Lat { get; set; }
        public double Lng { get; set; }

        public static bool operator ==(PointLatLng a, PointLatLng b) { return a.Lat == b.Lat && a.Lng == b.Lng; }
        public static bool operator !=(PointLatLng a, PointLatLng b) { return !(a == b); }
        public bool Equals(PointLatLng other) { return this == other; }
        public override bool Equals(object obj) { return obj is PointLatLng && this == (PointLatLng)obj; }
        public override int GetHashCode() { return Lat.GetHashCode() ^ (Lng.GetHashCode() * 31); }
        public override string ToString() { return "{Lat=" + Lat + ",Lng=" + Lng + "}"; }
    }

    /// <summary>A box given by its top-left corner (Lat is the top latitude) and its size in degrees.</summary>
    public struct RectLatLng
    {
        public RectLatLng(double lat, double lng, double widthLng, double heightLat)
        {
            Lat = lat; Lng = lng; WidthLng = widthLng; HeightLat = heightLat;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
        public double WidthLng { get; set; }
        public double HeightLat { get; set; }
    }

    /// <summary>A point in pixels.</summary>
    public struct GPoint
    {
        public GPoint(long x, long y) { X = x; Y = y; }
        public long X { get; set; }
        public long Y { get; set; }
    }

    /// <summary>Where tiles come from. The stand-in has no tile server: every mode draws blank tiles.</summary>
    public enum AccessMode
    {
        ServerAndCache,
        CacheOnly,
    }

    public enum MouseWheelZoomType
    {
        /// <summary>The point under the mouse becomes the centre, then the zoom changes.</summary>
        MousePositionAndCenter,
    }

    /// <summary>The process-wide map manager (GMapControl.Manager).</summary>
    public class GMaps
    {
        internal static readonly GMaps Instance = new GMaps();
        public AccessMode Mode { get; set; }
    }

    /// <summary>A list of points; base of routes and polygons.</summary>
    public class MapRoute
    {
        public MapRoute(IEnumerable<PointLatLng> points, string name)
        {
            // The points are copied: callers keep filling their own list and hand it in again.
            Points = new List<PointLatLng>(points);
            Name = name;
        }

        public List<PointLatLng> Points { get; private set; }
        public string Name { get; set; }

        /// <summary>Length in kilometres, summed over consecutive points.</summary>
        public double Distance
        {
            get
            {
                double d = 0;
                for (int i = 1; i < Points.Count; i++)
                    d += MercatorProjection.Instance.GetDistance(Points[i - 1], Points[i]);
                return d;
            }
        }

        public virtual void Clear()
        {
            Points.Clear();
        }
    }
}
