using System;
using System.Collections.Generic;
using System.Drawing;

namespace ComprehensiveAnalysis
{
    /// <summary>
    /// One file of a comparative analysis, as the main window's sort steps build it.
    /// </summary>
    public class FileInfoCompAnalysis
    {
        /// <summary>full path</summary>
        public string name;
        /// <summary>file name without extension</summary>
        public string shortname;
        /// <summary>thumbnail</summary>
        public Bitmap image;
        public double latitude;
        public double longitude;
        /// <summary>shooting time, else the file's time</summary>
        public DateTime time;
        /// <summary>GPS track; one point for an image, the subtitle track for a video; null without GPS</summary>
        public List<GPSandTime> GPSWithTimes;
        /// <summary>number in its group, from 1 in time order</summary>
        public int tag;
        /// <summary>temperature-difference message: first line of the image's .txt</summary>
        public string dtempMsg;
        /// <summary>highest and lowest temperature, in the unit shown; set for the analysed folder's images of a temperature-difference contrast</summary>
        public float maxtemp;
        public float mintemp;
    }
}
