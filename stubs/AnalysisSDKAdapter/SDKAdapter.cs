// Stand-in for the AnalysisSDKAdapter assembly, the bridge between the program and the camera
// vendors' SDKs, which can't be had here. It holds only the members the program calls
// (FileTypeManager.isFileType, SDKAdapter.GetImg/GetImgTempData/GetImgAttr, FileType, ImgAttr),
// written from what the callers need, and reads one simple stand-in file layout instead of any
// vendor's format: a JPEG followed by a temperature block that names the vendor. The layout is
// described at the top of stubs/IrAnalysisSDK/IrAnalysisSDK.c; the generator in
// stubs/IrAnalysisSDK/sample makes such files.
//
// Vendor tags "Yoseen", "Wuhan" and "Ireye" give those file types (Ireye files are also opened
// by IrAnalysisSDK in the analysis window), a TIFF file gives FILE_TIF (the main window reads it
// with tiffext), anything else, or a missing file, gives FileType.None.
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace AnalysisSDKAdapter
{
    /// <summary>
    /// The callers name "not a file of the adapter" in several ways; all those names are 0.
    /// </summary>
    public enum FileType
    {
        None = 0,
        NotDefined = 0,
        FILETYPE_UNKNOWN = 0,
        FILE_TYPE_NONE = 0,
        UN_KNOW_FILE = 0,
        Undefined = 0,
        NULL = 0,
        inValid = 0,
        DEF = 0,
        ERR = 0,
        Ireye = 1,
        Yoseen = 2,
        Wuhan = 3,
        FLIR = 4,
        RALLEFEN = 5,
        RALLEFEN_SECOND = 6,
        RALLEFEN_JPG = 7,
        FILE_CAT = 8,
        FILE_TIF = 9
    }

    /// <summary>
    /// Image attributes. ImgWidth/ImgHeight are the temperature field's size; Size is the file
    /// size in KB.
    /// </summary>
    public class ImgAttr
    {
        public int ImgWidth { get; set; }
        public int ImgHeight { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public double Altitude { get; set; }
        public DateTime ShootingTime { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime UpdateTime { get; set; }
        public float Size { get; set; }
        public float Speed { get; set; }
        public string ManufacturersName { get; set; }
        public int Palette { get; set; }
    }

    public static class FileTypeManager
    {
        public static FileType isFileType(string path)
        {
            try
            {
                byte[] data = File.ReadAllBytes(path);
                RadiometricFile f = RadiometricFile.Parse(data);
                if (f != null)
                {
                    return f.Type;
                }
                if (data.Length >= 4 && ((data[0] == 'I' && data[1] == 'I' && data[2] == 42 && data[3] == 0) ||
                                         (data[0] == 'M' && data[1] == 'M' && data[2] == 0 && data[3] == 42)))
                {
                    return FileType.FILE_TIF;
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return FileType.None;
        }
    }

    public static class SDKAdapter
    {
        /// <summary>
        /// The picture stored in the file (the JPEG before the temperature block).
        /// </summary>
        public static bool GetImg(string path, FileType type, ref Bitmap bitmap)
        {
            RadiometricFile f = Open(path, type);
            if (f == null)
            {
                return false;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(f.Data, 0, f.JpegLength))
                using (Image img = Image.FromStream(ms))
                {
                    bitmap = new Bitmap(img);
                }
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Temperatures in degrees C, column by column: pixel (x, y) at y + x * height. The array
        /// is replaced when it does not hold width * height values.
        /// </summary>
        public static bool GetImgTempData(string path, FileType type, ref float[] temps)
        {
            RadiometricFile f = Open(path, type);
            if (f == null)
            {
                return false;
            }
            if (temps == null || temps.Length != f.Width * f.Height)
            {
                temps = new float[f.Width * f.Height];
            }
            for (int x = 0; x < f.Width; x++)
            {
                for (int y = 0; y < f.Height; y++)
                {
                    temps[y + x * f.Height] = f.Temperature(x, y);
                }
            }
            return true;
        }

        public static bool GetImgAttr(string path, FileType type, ref ImgAttr attr)
        {
            RadiometricFile f = Open(path, type);
            if (f == null)
            {
                return false;
            }
            FileInfo info = new FileInfo(path);
            attr.ImgWidth = f.Width;
            attr.ImgHeight = f.Height;
            attr.Size = info.Length / 1024f;
            attr.CreationTime = info.CreationTime;
            attr.UpdateTime = info.LastWriteTime;
            attr.ManufacturersName = f.Vendor;
            attr.Palette = f.Palette;
            if (f.HasGps)
            {
                attr.Longitude = f.Longitude;
                attr.Latitude = f.Latitude;
                attr.Altitude = f.Altitude;
            }
            if (f.HasTime)
            {
                attr.ShootingTime = f.ShootingTime;
            }
            return true;
        }

        private static RadiometricFile Open(string path, FileType type)
        {
            try
            {
                RadiometricFile f = RadiometricFile.Parse(File.ReadAllBytes(path));
                return f != null && f.Type == type && type != FileType.None ? f : null;
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// One stand-in radiometric file: the JPEG part and the temperature block after it.
    /// </summary>
    internal class RadiometricFile
    {
        private const string Magic = "IRTEMPB1";
        private const int HeaderSize = 92;

        public byte[] Data;
        public int JpegLength;
        public string Vendor;
        public FileType Type;
        public int Width, Height, Palette;
        public bool HasGps, HasTime;
        public double Longitude, Latitude, Altitude;
        public DateTime ShootingTime;
        private int tempOffset;

        public float Temperature(int x, int y)
        {
            return BitConverter.ToSingle(Data, tempOffset + 4 * (x + y * Width));
        }

        /// <summary>
        /// Null when the data holds no valid block or names a vendor the adapter does not know.
        /// </summary>
        public static RadiometricFile Parse(byte[] data)
        {
            if (data.Length < HeaderSize + 4)
            {
                return null;
            }
            long blockLength = BitConverter.ToUInt32(data, data.Length - 4);
            if (blockLength < HeaderSize + 4 || blockLength > data.Length)
            {
                return null;
            }
            int b = data.Length - (int)blockLength;
            if (Encoding.ASCII.GetString(data, b, 8) != Magic)
            {
                return null;
            }
            RadiometricFile f = new RadiometricFile();
            f.Data = data;
            f.JpegLength = b;
            f.Width = BitConverter.ToInt32(data, b + 24);
            f.Height = BitConverter.ToInt32(data, b + 28);
            if (f.Width <= 0 || f.Height <= 0 || HeaderSize + 4L * f.Width * f.Height + 4 != blockLength)
            {
                return null;
            }
            f.Vendor = Encoding.ASCII.GetString(data, b + 8, 16).TrimEnd('\0');
            switch (f.Vendor)
            {
                case "Ireye": f.Type = FileType.Ireye; break;
                case "Yoseen": f.Type = FileType.Yoseen; break;
                case "Wuhan": f.Type = FileType.Wuhan; break;
                default: return null;
            }
            f.Palette = BitConverter.ToInt32(data, b + 32);
            int flags = BitConverter.ToInt32(data, b + 40);
            f.HasGps = (flags & 1) != 0;
            f.Longitude = BitConverter.ToDouble(data, b + 48);
            f.Latitude = BitConverter.ToDouble(data, b + 56);
            f.Altitude = BitConverter.ToDouble(data, b + 64);
            f.HasTime = (flags & 2) != 0 && DateTime.TryParseExact(
                Encoding.ASCII.GetString(data, b + 72, 19), "yyyy-MM-dd HH:mm:ss",
                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None,
                out f.ShootingTime);
            f.tempOffset = b + HeaderSize;
            return f;
        }
    }
}
