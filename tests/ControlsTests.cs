using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using IRAnalysis;
using JPG;
using Xunit;

namespace Tests
{
    // IRAnalysis's own controls and helpers: the measurement grid of the analysis windows, the degree
    // display of the main window and of the jpg window, the JPEG information of the jpg window.
    [Collection("WinForms")]
    public class ControlsTests
    {
        // The grid as the windows feed it: a spot line, a rectangle line with its max/min/average,
        // a delta line from the delta button, then what the delta editor's handlers call.
        [Fact]
        public void DeltaBetweenTwoMeasurementsAndAgainstTheReference()
        {
            DataGridControl grid = new DataGridControl("测量", "℃");
            grid.AddData(grid.newDataNo(), "S1", 36.5f.ToString("0.00"), null);
            grid.AddData(grid.newDataNo(), "R1", "", new List<SubData> {
                new SubData("max", 40.25f.ToString("0.00")), new SubData("min", 20f.ToString("0.00")), new SubData("avg", 30.1f.ToString("0.00")) });
            Data s1 = grid.DataLines.Find(t => t.name == "S1");
            Data r1 = grid.DataLines.Find(t => t.name == "R1");

            int no = grid.AddDelta();
            Data delta = grid.DataLines.Find(t => t.no == no);
            Assert.True(delta.isDelta);
            // Fresh: the first measurement against the reference value (0).
            Assert.Equal(36.5f.ToString("0.00"), delta.value);

            // Parameter 1 = R1, its first value (max); parameter 2 = S1 (no sub values).
            grid.OnDeltaChange(no, 0, r1.no, 0);
            grid.OnDeltaChange(no, 1, s1.no, -1);
            Assert.Equal(3.75f.ToString("0.00"), delta.value);
            grid.OnDeltaChange(no, 0, r1.no, 1);
            Assert.Equal((-16.5f).ToString("0.00"), delta.value);

            // Parameter 2 = the reference, then a new reference value typed in.
            grid.OnDeltaChange(no, 1, -1, -1);
            grid.OnReferValueChange(no, 25f);
            Assert.Equal(25f, grid.referValue);
            Assert.Equal((-5f).ToString("0.00"), delta.value);

            // The lines go into the report picture (top left, on a dark ground).
            using (Bitmap report = new Bitmap(200, 120))
            {
                using (Graphics g = Graphics.FromImage(report))
                {
                    g.Clear(Color.White);
                    grid.PaintOnGraphic(g);
                }
                Assert.True(report.GetPixel(3, 3).R < 200);
                Assert.Equal(Color.White.ToArgb(), report.GetPixel(199, 119).ToArgb());
            }
        }

        [Fact]
        public void DegreesMinutesSecondsOfALongitudeAndALatitude()
        {
            Assert.Equal("114°18'36.00\"E", new DoubleDMS(114.31).ToString(2));
            Assert.Equal("73°59'06.00\"W", new DoubleDMS(-73.985).ToString(2));
            Assert.Equal("30°30'00.00\"N", new DoubleDMS(30.5).ToString(1));
            Assert.Equal("33°52'03.00\"S", new DoubleDMS(-33.8675).ToString(1));
        }

        [Fact]
        public void JpegGpsAndTimesFromItsExif()
        {
            string path = Path.Combine(Path.GetTempPath(), "controls-" + Guid.NewGuid().ToString("N") + ".jpg");
            try
            {
                WriteJpegWithExif(path, 64, 48);
                using (JPGFile jpg = new JPGFile(path))
                {
                    JPOSITION position = new JPOSITION();
                    Assert.Equal(0, jpg.getGPSInfo(ref position));
                    Assert.Equal(114.31, position.x, 6);
                    Assert.Equal(30.5, position.y, 6);
                    Assert.Equal(20.5, position.z, 6);

                    DateTime created = DateTime.MinValue, modified = DateTime.MinValue;
                    Assert.Equal(0, jpg.getTime(ref created, ref modified));
                    Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), created);
                    Assert.Equal(new DateTime(2024, 5, 2, 8, 0, 0), modified);

                    int cx = 0, cy = 0;
                    Assert.Equal(0, jpg.getImgSize(ref cx, ref cy));
                    Assert.Equal(64, cx);
                    Assert.Equal(48, cy);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        // A JPEG with an EXIF block (APP1) after its start marker: IFD0 with DateTime and the
        // pointers to the Exif IFD (DateTimeOriginal) and the GPS IFD (30.5 N, 114.31 E, 20.5 m).
        static void WriteJpegWithExif(string path, int width, int height)
        {
            byte[] jpeg;
            using (Bitmap b = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                b.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            // Little-endian TIFF: header 8, IFD0 at 8 (3 entries), Exif IFD (1 entry), GPS IFD (6 entries), then the data.
            const int ifd0 = 8, exif = ifd0 + 2 + 3 * 12 + 4, gps = exif + 2 + 12 + 4, data = gps + 2 + 6 * 12 + 4;
            MemoryStream t = new MemoryStream();
            BinaryWriter w = new BinaryWriter(t);
            List<byte> extra = new List<byte>();
            Func<byte[], int> put = bytes => { int at = data + extra.Count; extra.AddRange(bytes); return at; };
            Func<uint[], byte[]> rationals = v => { List<byte> r = new List<byte>(); foreach (uint u in v) r.AddRange(BitConverter.GetBytes(u)); return r.ToArray(); };
            Action<ushort, ushort, int, int> entry = (tag, type, count, value) => { w.Write(tag); w.Write(type); w.Write(count); w.Write(value); };

            w.Write(Encoding.ASCII.GetBytes("II")); w.Write((ushort)42); w.Write(ifd0);
            w.Write((ushort)3);
            entry(0x0132, 2, 20, put(Encoding.ASCII.GetBytes("2024:05:02 08:00:00\0")));
            entry(0x8769, 4, 1, exif);
            entry(0x8825, 4, 1, gps);
            w.Write(0);
            w.Write((ushort)1);
            entry(0x9003, 2, 20, put(Encoding.ASCII.GetBytes("2024:05:01 10:30:00\0")));
            w.Write(0);
            w.Write((ushort)6);
            entry(1, 2, 2, 'N');
            entry(2, 5, 3, put(rationals(new uint[] { 30, 1, 30, 1, 0, 1 })));
            entry(3, 2, 2, 'E');
            entry(4, 5, 3, put(rationals(new uint[] { 114, 1, 18, 1, 3600, 100 })));
            entry(5, 1, 1, 0);
            entry(6, 5, 1, put(rationals(new uint[] { 41, 2 })));
            w.Write(0);
            w.Write(extra.ToArray());

            byte[] tiff = t.ToArray();
            byte[] header = Encoding.ASCII.GetBytes("Exif\0\0");
            int length = 2 + header.Length + tiff.Length;
            using (FileStream f = File.Create(path))
            {
                f.Write(jpeg, 0, 2);
                f.Write(new byte[] { 0xFF, 0xE1, (byte)(length >> 8), (byte)length }, 0, 4);
                f.Write(header, 0, header.Length);
                f.Write(tiff, 0, tiff.Length);
                f.Write(jpeg, 2, jpeg.Length - 2);
            }
        }
    }
}
