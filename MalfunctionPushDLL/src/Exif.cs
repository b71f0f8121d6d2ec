using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Exif
{
    /// <summary>
    /// EXIF信息：a JPEG file's EXIF block (the APP1 "Exif" segment) read from a path: the tags of
    /// IFD0 and of its Exif and GPS sub-IFDs. ToString lists them. ImgEXIFTool writes them back.
    /// </summary>
    public class Exif
    {
        /// <summary>One tag: its IFD (0 main, 1 Exif, 2 GPS), id, type, count and value bytes in the block's byte order.</summary>
        internal class Tag
        {
            public int Ifd, Id, Type, Count;
            public byte[] Value;
        }

        // Bytes per value of the TIFF types 1-12 (BYTE, ASCII, SHORT, LONG, RATIONAL, SBYTE,
        // UNDEFINED, SSHORT, SLONG, SRATIONAL, FLOAT, DOUBLE).
        internal static readonly int[] TypeSize = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };
        internal const int ExifPointer = 0x8769, GpsPointer = 0x8825, InteropPointer = 0xA005;

        static readonly Dictionary<int, string> Names = new Dictionary<int, string>
        {
            { 0x010E, "ImageDescription" }, { 0x010F, "Make" }, { 0x0110, "Model" }, { 0x0131, "Software" },
            { 0x0132, "DateTime" }, { 0x9003, "DateTimeOriginal" }, { 0xA002, "PixelXDimension" }, { 0xA003, "PixelYDimension" },
        };
        static readonly string[] GpsNames = { "GPSVersionID", "GPSLatitudeRef", "GPSLatitude", "GPSLongitudeRef", "GPSLongitude", "GPSAltitudeRef", "GPSAltitude" };

        internal readonly List<Tag> Tags = new List<Tag>();
        internal bool BigEndian;
        // The file's bytes, and where its EXIF segment starts and its length with marker (0: none).
        internal readonly byte[] Data;
        internal int SegmentStart, SegmentLength;

        public Exif(string path)
        {
            Data = File.ReadAllBytes(path);
            if (Data.Length < 4 || Data[0] != 0xFF || Data[1] != 0xD8)
                return;
            // Segments follow SOI as FF, marker, 2-byte big-endian length; the image data starts at SOS (FF DA).
            for (int p = 2; p + 4 <= Data.Length && Data[p] == 0xFF && Data[p + 1] != 0xDA; p += 2 + (Data[p + 2] << 8 | Data[p + 3]))
            {
                int len = Data[p + 2] << 8 | Data[p + 3];
                if (Data[p + 1] == 0xE1 && len >= 16 && Encoding.ASCII.GetString(Data, p + 4, 6) == "Exif\0\0")
                {
                    SegmentStart = p;
                    SegmentLength = 2 + len;
                    int tiff = p + 10;
                    BigEndian = Data[tiff] == 'M';
                    ReadIfd(tiff, U32(Data, tiff + 4), 0);
                    return;
                }
            }
        }

        void ReadIfd(int tiff, int offset, int ifd)
        {
            int p = tiff + offset, n = U16(Data, p);
            for (int i = 0; i < n; i++)
            {
                int e = p + 2 + i * 12, id = U16(Data, e), type = U16(Data, e + 2), count = U32(Data, e + 4);
                if (ifd == 0 && (id == ExifPointer || id == GpsPointer))
                    ReadIfd(tiff, U32(Data, e + 8), id == ExifPointer ? 1 : 2);
                // The interoperability IFD is not read, so its pointer is left out; so are unknown types.
                if (id == ExifPointer || id == GpsPointer || id == InteropPointer || type < 1 || type >= TypeSize.Length)
                    continue;
                var tag = new Tag { Ifd = ifd, Id = id, Type = type, Count = count, Value = new byte[TypeSize[type] * count] };
                Array.Copy(Data, tag.Value.Length > 4 ? tiff + U32(Data, e + 8) : e + 8, tag.Value, 0, tag.Value.Length);
                Tags.Add(tag);
            }
        }

        internal int U16(byte[] b, int p)
        {
            return BigEndian ? b[p] << 8 | b[p + 1] : b[p] | b[p + 1] << 8;
        }

        internal int U32(byte[] b, int p)
        {
            return BigEndian ? U16(b, p) << 16 | U16(b, p + 2) : U16(b, p) | U16(b, p + 2) << 16;
        }

        /// <summary>
        /// The tags as "name=value; ", GPS tags with their GPS names, tags without a name as their
        /// id. Rationals print as numerator/denominator, bytes of other types in hex.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (Tag t in Tags)
            {
                string name;
                if (t.Ifd == 2)
                    name = t.Id < GpsNames.Length ? GpsNames[t.Id] : "GPS" + t.Id;
                else if (!Names.TryGetValue(t.Id, out name))
                    name = t.Id.ToString();
                sb.Append(name).Append('=').Append(ValueText(t)).Append("; ");
            }
            return sb.ToString();
        }

        string ValueText(Tag t)
        {
            if (t.Type == 2)
                return Encoding.ASCII.GetString(t.Value).TrimEnd('\0');
            var values = new List<string>();
            for (int p = 0; p < t.Value.Length; p += TypeSize[t.Type])
            {
                switch (t.Type)
                {
                    case 3: values.Add(U16(t.Value, p).ToString()); break;
                    case 8: values.Add(((short)U16(t.Value, p)).ToString()); break;
                    case 4: values.Add(((uint)U32(t.Value, p)).ToString()); break;
                    case 9: values.Add(U32(t.Value, p).ToString()); break;
                    case 5: values.Add((uint)U32(t.Value, p) + "/" + (uint)U32(t.Value, p + 4)); break;
                    case 10: values.Add(U32(t.Value, p) + "/" + U32(t.Value, p + 4)); break;
                    default: return BitConverter.ToString(t.Value);
                }
            }
            return string.Join(" ", values);
        }
    }
}
