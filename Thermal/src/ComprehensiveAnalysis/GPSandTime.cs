using System;

namespace ComprehensiveAnalysis
{
    /// <summary>
    /// One point of a GPS track.
    /// </summary>
    public class GPSandTime
    {
        public DateTime time;
        public double latitude;
        public double longitude;

        public GPSandTime()
        {
        }

        public GPSandTime(DateTime time, double latitude, double longitude)
        {
            this.time = time;
            this.latitude = latitude;
            this.longitude = longitude;
        }
    }
}
