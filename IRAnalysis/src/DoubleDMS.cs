using System;

namespace IRAnalysis
{
    /// <summary>
    /// A coordinate in decimal degrees, written as degrees, minutes and seconds.
    /// </summary>
    public class DoubleDMS
    {
        public double degrees;

        public DoubleDMS(double degrees)
        {
            this.degrees = degrees;
        }

        /// <summary>
        /// kind 2 = longitude (E/W), 1 = latitude (N/S), any other = no hemisphere letter (a sign instead).
        /// For example 114.31 as a longitude gives 114°18'36.00"E.
        /// </summary>
        public string ToString(int kind)
        {
            double v = Math.Abs(degrees);
            int d = (int)v;
            double m = (v - d) * 60;
            int mi = (int)m;
            double s = Math.Round((m - mi) * 60, 2);
            if (s >= 60) { s = 0; mi++; }
            if (mi >= 60) { mi = 0; d++; }
            string text = d + "°" + mi.ToString("00") + "'" + s.ToString("00.00", System.Globalization.CultureInfo.InvariantCulture) + "\"";
            if (kind == 2)
                return text + (degrees < 0 ? "W" : "E");
            if (kind == 1)
                return text + (degrees < 0 ? "S" : "N");
            return (degrees < 0 ? "-" : "") + text;
        }

        public override string ToString()
        {
            return ToString(0);
        }
    }
}
