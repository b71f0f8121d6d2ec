// Stand-in for GMap.NET's map projection (a map library that can't be had here): spherical
// Web-Mercator between degrees and pixels, 256-pixel tiles, and great-circle distances.
using System;

namespace GMap.NET.Util
{
    public class MercatorProjection
    {
        internal static readonly MercatorProjection Instance = new MercatorProjection();

        const double MaxLat = 85.05112878;
        const double EarthRadiusKm = 6378.137;
        internal const int TileSize = 256;

        /// <summary>Width (and height) of the whole map in pixels at this zoom.</summary>
        internal static double MapSize(double zoom)
        {
            return TileSize * Math.Pow(2, zoom);
        }

        internal static void ToPixel(PointLatLng p, double zoom, out double x, out double y)
        {
            double size = MapSize(zoom);
            double lat = Math.Max(-MaxLat, Math.Min(MaxLat, p.Lat));
            double sinLat = Math.Sin(lat * Math.PI / 180);
            x = (p.Lng + 180) / 360 * size;
            y = (0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI)) * size;
        }

        internal static PointLatLng FromPixel(double x, double y, double zoom)
        {
            double size = MapSize(zoom);
            double lng = x / size * 360 - 180;
            double lat = 90 - 360 * Math.Atan(Math.Exp((y / size - 0.5) * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, lng);
        }

        /// <summary>Great-circle distance in kilometres (haversine).</summary>
        public double GetDistance(PointLatLng p1, PointLatLng p2)
        {
            double lat1 = p1.Lat * Math.PI / 180, lat2 = p2.Lat * Math.PI / 180;
            double dLat = lat2 - lat1, dLng = (p2.Lng - p1.Lng) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)) * EarthRadiusKm;
        }
    }
}
