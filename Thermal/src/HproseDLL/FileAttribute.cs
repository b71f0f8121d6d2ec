using System;

namespace HproseDLL
{
    /// <summary>
    /// A file as the server lists it: thumbnail bytes and the details shown in the list view.
    /// FileType 1 is an image, 2 a video, anything else a GPS file.
    /// </summary>
    public class FileAttribute
    {
        public byte[] FileBytes { get; set; }
        public int FileType { get; set; }
        public string Filename { get; set; }
        public string FileSize { get; set; }
        public string Pixel { get; set; }
        public string PlaySpeed { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime UpdateTime { get; set; }
        public DateTime ShootingTime { get; set; }
        /// <summary>Longitude, latitude in degrees.</summary>
        public double[] Coordinates { get; set; }
        public double Elevation { get; set; }
        public double HighTemperature { get; set; }
        public double LowTemperature { get; set; }
        /// <summary>Video length in seconds.</summary>
        public float LengthTime { get; set; }
    }
}
