using System;
using GMap.NET;

namespace System.Windows.Forms.Util
{
    /// <summary>
    /// 坐标转换: WGS-84 (GPS), GCJ-02 (AMap, Google China) and BD-09 (Baidu), with the
    /// well-known public formulas. Outside China GCJ-02 equals WGS-84. The conversions back to
    /// WGS-84 are the usual one-step approximations (about a metre).
    /// </summary>
    public static class ConvertGPS
    {
        private const double pi = Math.PI;
        /// <summary>
        /// x_pi = π·3000/180 ≈ 52.36, the frequency of BD-09's small sine and cosine corrections.
        /// </summary>
        private const double x_pi = Math.PI * 3000.0 / 180.0;
        /*克拉索夫斯基椭球长半轴与偏心率平方*/
        private const double a = 6378245.0;
        private const double ee = 0.00669342162296594323;

        /*WGS-84 -> GCJ-02*/
        public static PointLatLng gps84_To_Gcj02(PointLatLng p)
        {
            // Points outside the box come back unchanged, so both directions are no-ops there.
            if (OutOfChina(p.Lat, p.Lng))
            {
                return p;
            }
            // The offsets are polynomials in the distance from 105°E, 35°N and come out in metres.
            double dLat = TransformLat(p.Lng - 105.0, p.Lat - 35.0);
            double dLng = TransformLng(p.Lng - 105.0, p.Lat - 35.0);
            double radLat = p.Lat / 180.0 * pi;
            double magic = Math.Sin(radLat);
            magic = 1 - ee * magic * magic;
            double sqrtMagic = Math.Sqrt(magic);
            // Metres to degrees: latitude divides by the meridian radius a(1−e²)/(1−e²sin²φ)^1.5,
            // longitude by the parallel radius a·cosφ/√(1−e²sin²φ).
            dLat = (dLat * 180.0) / ((a * (1 - ee)) / (magic * sqrtMagic) * pi);
            dLng = (dLng * 180.0) / (a / sqrtMagic * Math.Cos(radLat) * pi);
            return new PointLatLng(p.Lat + dLat, p.Lng + dLng);
        }

        /*GCJ-02 -> WGS-84 (近似)*/
        public static PointLatLng gcj02_To_Gps84(PointLatLng p)
        {
            PointLatLng t = gps84_To_Gcj02(p);
            // Takes the offset at p as the offset at the unknown true point, so the result is p −
            // (f(p) − p).
            return new PointLatLng(p.Lat * 2 - t.Lat, p.Lng * 2 - t.Lng);
        }

        /*WGS-84 -> BD-09*/
        public static PointLatLng Gps84_To_bd09(PointLatLng p)
        {
            return Gcj02_To_Bd09(gps84_To_Gcj02(p));
        }

        /*BD-09 -> WGS-84*/
        public static PointLatLng bd09_To_Gps84(PointLatLng p)
        {
            return gcj02_To_Gps84(Bd09_To_Gcj02(p));
        }

        private static PointLatLng Gcj02_To_Bd09(PointLatLng p)
        {
            double x = p.Lng, y = p.Lat;
            // Treats (lng, lat) as a plane point, nudges its radius and angle, then shifts it
            // 0.0065° east and 0.006° north.
            double z = Math.Sqrt(x * x + y * y) + 0.00002 * Math.Sin(y * x_pi);
            double theta = Math.Atan2(y, x) + 0.000003 * Math.Cos(x * x_pi);
            return new PointLatLng(z * Math.Sin(theta) + 0.006, z * Math.Cos(theta) + 0.0065);
        }

        private static PointLatLng Bd09_To_Gcj02(PointLatLng p)
        {
            // Removes the fixed shift first, then undoes the nudges measured at the shifted point,
            // which is again a one-step approximation.
            double x = p.Lng - 0.0065, y = p.Lat - 0.006;
            double z = Math.Sqrt(x * x + y * y) - 0.00002 * Math.Sin(y * x_pi);
            double theta = Math.Atan2(y, x) - 0.000003 * Math.Cos(x * x_pi);
            return new PointLatLng(z * Math.Sin(theta), z * Math.Cos(theta));
        }

        private static bool OutOfChina(double lat, double lng)
        {
            // This is a rectangle, not the border, so parts of neighbouring countries fall inside
            // and get shifted.
            return lng < 72.004 || lng > 137.8347 || lat < 0.8293 || lat > 55.8271;
        }

        private static double TransformLat(double x, double y)
        {
            double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(y * pi) + 40.0 * Math.Sin(y / 3.0 * pi)) * 2.0 / 3.0;
            ret += (160.0 * Math.Sin(y / 12.0 * pi) + 320 * Math.Sin(y * pi / 30.0)) * 2.0 / 3.0;
            return ret;
        }

        private static double TransformLng(double x, double y)
        {
            double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(x * pi) + 40.0 * Math.Sin(x / 3.0 * pi)) * 2.0 / 3.0;
            ret += (150.0 * Math.Sin(x / 12.0 * pi) + 300.0 * Math.Sin(x / 30.0 * pi)) * 2.0 / 3.0;
            return ret;
        }
    }
}
