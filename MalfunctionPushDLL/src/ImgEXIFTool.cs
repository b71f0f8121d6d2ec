using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Img2Exif.Lib
{
    /// <summary>
    /// 图片EXIF写入工具：writes EXIF tags into a JPEG file in place.
    /// </summary>
    public static class ImgEXIFTool
    {
        /// <summary>
        /// 写入EXIF：writes the text as an ASCII tag with the given id into the JPEG at path. The tag
        /// replaces one of the same id wherever it is, else it goes into IFD0. The file's other
        /// tags of IFD0 and its Exif and GPS IFDs stay; a thumbnail IFD is not kept.
        /// </summary>
        public static void WriteEXIF(string path, int id, string value)
        {
            var exif = new Exif.Exif(path);
            if (exif.Data.Length < 4 || exif.Data[0] != 0xFF || exif.Data[1] != 0xD8)
                throw new ArgumentException("not a JPEG file: " + path);
            Exif.Exif.Tag tag = exif.Tags.Find(t => t.Id == id);
            if (tag == null)
                exif.Tags.Add(tag = new Exif.Exif.Tag { Ifd = 0, Id = id });
            tag.Type = 2;
            tag.Value = Encoding.ASCII.GetBytes(value + "\0");
            tag.Count = tag.Value.Length;

            var ifds = new List<Exif.Exif.Tag>[3];
            for (int i = 0; i < 3; i++)
            {
                int ifd = i;
                ifds[i] = exif.Tags.FindAll(t => t.Ifd == ifd);
            }
            // Layout: header, IFD0 at 8, then the Exif and GPS IFDs, each followed by its long values.
            int exifAt = 8 + Size(ifds[0]) + (ifds[1].Count > 0 ? 12 : 0) + (ifds[2].Count > 0 ? 12 : 0);
            int gpsAt = exifAt + (ifds[1].Count > 0 ? Size(ifds[1]) : 0);
            if (ifds[1].Count > 0)
                ifds[0].Add(new Exif.Exif.Tag { Id = Exif.Exif.ExifPointer, Type = 4, Count = 1, Value = Bytes(exif, exifAt, 4) });
            if (ifds[2].Count > 0)
                ifds[0].Add(new Exif.Exif.Tag { Id = Exif.Exif.GpsPointer, Type = 4, Count = 1, Value = Bytes(exif, gpsAt, 4) });
            foreach (List<Exif.Exif.Tag> tags in ifds)
                tags.Sort((a, b) => a.Id.CompareTo(b.Id));

            var tiff = new List<byte>(Encoding.ASCII.GetBytes(exif.BigEndian ? "MM" : "II"));
            tiff.AddRange(Bytes(exif, 42, 2));
            tiff.AddRange(Bytes(exif, 8, 4));
            WriteIfd(exif, tiff, ifds[0]);
            if (ifds[1].Count > 0)
                WriteIfd(exif, tiff, ifds[1]);
            if (ifds[2].Count > 0)
                WriteIfd(exif, tiff, ifds[2]);

            // The APP1 segment: marker, big-endian length (counting itself), "Exif\0\0", the TIFF block.
            var segment = new List<byte> { 0xFF, 0xE1, (byte)((8 + tiff.Count) >> 8), (byte)(8 + tiff.Count) };
            segment.AddRange(Encoding.ASCII.GetBytes("Exif\0\0"));
            segment.AddRange(tiff);
            // It takes the place of the old segment, or goes right after SOI.
            int start = exif.SegmentLength > 0 ? exif.SegmentStart : 2;
            using (var fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(exif.Data, 0, start);
                fs.Write(segment.ToArray(), 0, segment.Count);
                fs.Write(exif.Data, start + exif.SegmentLength, exif.Data.Length - start - exif.SegmentLength);
            }
        }

        // Bytes an IFD takes with its values longer than 4 bytes (kept at even offsets).
        static int Size(List<Exif.Exif.Tag> tags)
        {
            int size = 2 + 12 * tags.Count + 4;
            foreach (Exif.Exif.Tag t in tags)
                if (t.Value.Length > 4)
                    size += t.Value.Length + (t.Value.Length & 1);
            return size;
        }

        static void WriteIfd(Exif.Exif exif, List<byte> tiff, List<Exif.Exif.Tag> tags)
        {
            int data = tiff.Count + 2 + 12 * tags.Count + 4;
            tiff.AddRange(Bytes(exif, tags.Count, 2));
            foreach (Exif.Exif.Tag t in tags)
            {
                tiff.AddRange(Bytes(exif, t.Id, 2));
                tiff.AddRange(Bytes(exif, t.Type, 2));
                tiff.AddRange(Bytes(exif, t.Count, 4));
                if (t.Value.Length > 4)
                {
                    tiff.AddRange(Bytes(exif, data, 4));
                    data += t.Value.Length + (t.Value.Length & 1);
                }
                else
                {
                    tiff.AddRange(t.Value);
                    tiff.AddRange(new byte[4 - t.Value.Length]);
                }
            }
            tiff.AddRange(Bytes(exif, 0, 4));
            foreach (Exif.Exif.Tag t in tags)
            {
                if (t.Value.Length > 4)
                {
                    tiff.AddRange(t.Value);
                    if ((t.Value.Length & 1) == 1)
                        tiff.Add(0);
                }
            }
        }

        // value as an unsigned integer of n bytes in the block's byte order.
        static byte[] Bytes(Exif.Exif exif, int value, int n)
        {
            byte[] b = new byte[n];
            for (int i = 0; i < n; i++)
                b[exif.BigEndian ? n - 1 - i : i] = (byte)(value >> (8 * i));
            return b;
        }
    }
}
