using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Jfif;
using MetadataExtractor.Formats.Jpeg;

namespace JPG
{
    /// <summary>
    /// Reads the EXIF information of a JPEG file (GPS, camera model and serial number, size,
    /// resolution, file size, times). Every getter returns 0 when it found the value, -1 when not.
    /// </summary>
    public class JPGFile : IDisposable
    {
        readonly string path;
        IReadOnlyList<MetadataExtractor.Directory> directories;

        public JPGFile(string path)
        {
            this.path = path;
            try
            {
                directories = ImageMetadataReader.ReadMetadata(path);
            }
            catch (ImageProcessingException)
            {
                directories = new List<MetadataExtractor.Directory>();
            }
        }

        T Dir<T>() where T : MetadataExtractor.Directory
        {
            return directories == null ? null : directories.OfType<T>().FirstOrDefault();
        }

        public int getGPSInfo(ref JPOSITION position)
        {
            GpsDirectory gps = Dir<GpsDirectory>();
            GeoLocation location = gps == null ? null : gps.GetGeoLocation();
            if (location == null)
                return -1;
            if (position == null)
                position = new JPOSITION();
            position.x = location.Longitude;
            position.y = location.Latitude;
            position.z = 0;
            Rational altitude;
            if (gps.TryGetRational(GpsDirectory.TagAltitude, out altitude))
            {
                int below;
                position.z = altitude.ToDouble();
                if (gps.TryGetInt32(GpsDirectory.TagAltitudeRef, out below) && below == 1)
                    position.z = -position.z;
            }
            return 0;
        }

        public int getCameraModel(ref string model)
        {
            ExifIfd0Directory ifd0 = Dir<ExifIfd0Directory>();
            string s = ifd0 == null ? null : ifd0.GetString(ExifDirectoryBase.TagModel);
            if (string.IsNullOrEmpty(s))
                return -1;
            model = s.Trim();
            return 0;
        }

        public int getSerialNumber(ref string serialNumber)
        {
            foreach (ExifDirectoryBase d in directories.OfType<ExifDirectoryBase>())
            {
                string s = d.GetString(ExifDirectoryBase.TagBodySerialNumber);
                if (!string.IsNullOrEmpty(s))
                {
                    serialNumber = s.Trim();
                    return 0;
                }
            }
            return -1;
        }

        public int getImgSize(ref int cx, ref int cy)
        {
            JpegDirectory jpeg = Dir<JpegDirectory>();
            int w, h;
            if (jpeg != null && jpeg.TryGetInt32(JpegDirectory.TagImageWidth, out w) && jpeg.TryGetInt32(JpegDirectory.TagImageHeight, out h))
            {
                cx = w;
                cy = h;
                return 0;
            }
            ExifSubIfdDirectory sub = Dir<ExifSubIfdDirectory>();
            if (sub != null && sub.TryGetInt32(ExifDirectoryBase.TagExifImageWidth, out w) && sub.TryGetInt32(ExifDirectoryBase.TagExifImageHeight, out h))
            {
                cx = w;
                cy = h;
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Horizontal and vertical resolution in dots per inch (EXIF, else JFIF).
        /// </summary>
        public int getResolution(ref int cx, ref int cy)
        {
            ExifIfd0Directory ifd0 = Dir<ExifIfd0Directory>();
            Rational x, y;
            if (ifd0 != null && ifd0.TryGetRational(ExifDirectoryBase.TagXResolution, out x) && ifd0.TryGetRational(ExifDirectoryBase.TagYResolution, out y))
            {
                int unit;
                // Unit 3 is dots per centimetre.
                double f = ifd0.TryGetInt32(ExifDirectoryBase.TagResolutionUnit, out unit) && unit == 3 ? 2.54 : 1;
                cx = (int)Math.Round(x.ToDouble() * f);
                cy = (int)Math.Round(y.ToDouble() * f);
                return 0;
            }
            JfifDirectory jfif = Dir<JfifDirectory>();
            int rx, ry, units;
            if (jfif != null && jfif.TryGetInt32(JfifDirectory.TagResX, out rx) && jfif.TryGetInt32(JfifDirectory.TagResY, out ry)
                && jfif.TryGetInt32(JfifDirectory.TagUnits, out units) && units != 0)
            {
                double f = units == 2 ? 2.54 : 1;
                cx = (int)Math.Round(rx * f);
                cy = (int)Math.Round(ry * f);
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// The file's size as text: "12.34KB", or "1.23MB" from 1024 KB on.
        /// </summary>
        public int getFileSize(ref string size)
        {
            if (!File.Exists(path))
                return -1;
            double kb = new FileInfo(path).Length / 1024.0;
            size = kb >= 1024 ? Math.Round(kb / 1024, 2) + "MB" : Math.Round(kb, 2) + "KB";
            return 0;
        }

        /// <summary>
        /// created = when the picture was taken (EXIF DateTimeOriginal), modified = when it was
        /// last changed (EXIF DateTime); a time the EXIF lacks comes from the file system.
        /// </summary>
        public int getTime(ref DateTime created, ref DateTime modified)
        {
            if (!File.Exists(path))
                return -1;
            DateTime t;
            ExifSubIfdDirectory sub = Dir<ExifSubIfdDirectory>();
            ExifIfd0Directory ifd0 = Dir<ExifIfd0Directory>();
            created = sub != null && sub.TryGetDateTime(ExifDirectoryBase.TagDateTimeOriginal, out t) ? t : File.GetCreationTime(path);
            modified = ifd0 != null && ifd0.TryGetDateTime(ExifDirectoryBase.TagDateTime, out t) ? t : File.GetLastWriteTime(path);
            return 0;
        }

        public void Dispose()
        {
            directories = null;
        }
    }
}
