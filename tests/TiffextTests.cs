using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using TiffextDll;
using TiffSample;
using Xunit;
using static TiffextDll.TiffextApi;

namespace Tests
{
    // TiffextApi (TiffextDll) over the tiffext stand-in, called the way the main window and
    // IRAnalysisFormTif call it.
    public class TiffextTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "tiffext-" + Guid.NewGuid().ToString("N"));
        private static readonly DateTime Shot = new DateTime(2024, 5, 1, 10, 30, 0);

        public TiffextTests()
        {
            Directory.CreateDirectory(dir);
            // Runs before any file is opened, once for each test instance.
            _XTIFFInitialize();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private delegate int Reader(IntPtr tif, IntPtr buf);

        // As the callers do: allocate Marshal.SizeOf(T), read, PtrToStructure whatever the result.
        private static int Read<T>(Reader read, IntPtr tif, out T value)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            try
            {
                // The result is returned separately, and value is filled whatever it is, so a
                // failed read yields what the callee left in the buffer.
                int ret = read(tif, p);
                value = (T)Marshal.PtrToStructure(p, typeof(T));
                return ret;
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        private SampleTiff WriteSample(string path)
        {
            SampleTiff s = SampleTiff.Make(Shot, 30.5928, 114.3055);
            s.Write(path);
            return s;
        }

        private static bool PassesGate(IntPtr tif)
        {
            // The handle must be non-zero, carry a valid tag, and report version 12001 or 12000,
            // compared as text.
            return tif != IntPtr.Zero && TIFF_validTIFFTag(tif)
                && ("12001".Equals(TIFF_getVersion(tif).ToString()) || "12000".Equals(TIFF_getVersion(tif).ToString()));
        }

        [Fact]
        public void WrittenFileReadsBackFrameByFrame()
        {
            string path = Path.Combine(dir, "a.tif");
            SampleTiff s = WriteSample(path);

            IntPtr tif = TIFFdytOpen(path, "r");
            Assert.True(PassesGate(tif));
            tiffFRAMEINFO frame;
            tiffCOVERFRAMEINFO cover;
            tiffGPSINFO gps;
            Assert.Equal(0, Read(TIFF_readCurrentFrameInfo, tif, out frame));
            Assert.Equal(s.Frames[0], frame);
            Assert.Equal(0, Read(TIFF_readCoverFrameInfo, tif, out cover));
            Assert.Equal(s.Cover, cover);
            Assert.Equal(Shot, Convert.ToDateTime(cover.datetime));
            // GPS is written with the visible frame and read at frame 0.
            Assert.Equal(0, Read(TIFF_readGPSInfo, tif, out gps));
            Assert.Equal(s.Gps, gps);
            Assert.Equal(114.3055, Convert.ToDouble(gps.longitute));
            Assert.Equal(0f, float.Parse(gps.speed));
            int[] rgba = new int[frame.imagewidth * frame.imageheight];
            // One int per pixel; the first element is passed by ref as the buffer.
            Assert.Equal(0, TIFF_readCurrentFrameRGBA(tif, frame.imagewidth, frame.imageheight, ref rgba[0]));
            Assert.Equal(s.Pixels[0], rgba);

            Assert.Equal(0, TIFF_nextFrame(tif));
            tiffIRFRAMEINFO ir;
            Assert.Equal(0, Read(TIFF_readTemperatureData, tif, out ir));
            Assert.Equal(s.IrInfo, ir);
            float[] temp = new float[ir.temperaturewidth * ir.temperatureheight];
            Assert.Equal(0, TIFF_readTemperature(tif, ref temp[0]));
            Assert.Equal(s.Temperatures, temp);
            Assert.All(temp, t => Assert.InRange(t, ir.temperaturemin, ir.temperaturemax));
            // The filter thread reads the cover while on the IR frame.
            Assert.Equal(0, Read(TIFF_readCoverFrameInfo, tif, out cover));
            Assert.Equal(s.Cover, cover);

            Assert.Equal(0, TIFF_setCurrentFrame(tif, 2));
            tiffIMAGESHIFTINFO shift;
            Assert.Equal(0, Read(TIFF_readShiftInfo, tif, out shift));
            Assert.Equal(s.Shift, shift);
            Assert.Equal(0, Read(TIFF_readCurrentFrameInfo, tif, out frame));
            Assert.Equal(s.Frames[2], frame);
            rgba = new int[frame.imagewidth * frame.imageheight];
            Assert.Equal(0, TIFF_readCurrentFrameRGBA(tif, frame.imagewidth, frame.imageheight, ref rgba[0]));
            Assert.Equal(s.Pixels[2], rgba);
            // Frame 2 is the last, so moving past it returns non-zero.
            Assert.NotEqual(0, TIFF_nextFrame(tif));
            TIFFdytClose(tif);

            // The main window's thumbnail: GDI+ decodes page 0.
            using (Bitmap bmp = (Bitmap)Image.FromFile(path))
            {
                // Pixel (30,40) in a 160-wide frame is index 30 + 40 × 160 = 6430. R is in the low
                // byte, then G, then B, as 685 unpacks it.
                int p = s.Pixels[0][30 + 40 * 160];
                Assert.Equal(new Size(160, 120), bmp.Size);
                Assert.Equal(Color.FromArgb(p & 0xFF, (p >> 8) & 0xFF, (p >> 16) & 0xFF).ToArgb(), bmp.GetPixel(30, 40).ToArgb());
            }
        }

        [Fact]
        public void IrObjectsOfEveryKindComeBackAsWritten()
        {
            string path = Path.Combine(dir, "o.tif");
            SampleTiff s = WriteSample(path); // a spot, line, rectangle, ellipse and polygon, marshalled as IRAnalysisFormTif writes them

            IntPtr tif = TIFFdytOpen(path, "r");
            // The IR objects are read on frame 1.
            Assert.Equal(0, TIFF_setCurrentFrame(tif, 1));
            IntPtr objs = IntPtr.Zero;
            UInt16 len;
            Assert.Equal(0, TIFF_readIRObjs(tif, ref objs, out len));
            Assert.Equal(s.Objects.Count, len);
            IntPtr[] list = new IntPtr[len];
            // objs points at len pointers, and each object begins with its type byte.
            Marshal.Copy(objs, list, 0, len);
            for (int i = 0; i < len; i++)
            {
                IR_OBJ_TYPE type = (IR_OBJ_TYPE)(byte)Marshal.PtrToStructure(list[i], typeof(Byte));
                // The table is indexed by the type byte. Types 0 and 5 give null and fail the
                // comparison.
                Assert.Equal(s.Objects[i].GetType(), new[] { null, typeof(IR_OBJ), typeof(IR_OBJ_LINE), typeof(IR_OBJ_SQUARE), typeof(IR_OBJ_ELLIPSE), null, typeof(IR_OBJ_POLYGON) }[(int)type]);
                if (type != IR_OBJ_TYPE.IR_OBJ_PLOYGON)
                {
                    Assert.Equal(s.Objects[i], Marshal.PtrToStructure(list[i], s.Objects[i].GetType()));
                    continue;
                }
                IR_OBJ_POLYGON written = (IR_OBJ_POLYGON)s.Objects[i];
                IR_OBJ_POLYGON read = (IR_OBJ_POLYGON)Marshal.PtrToStructure(list[i], typeof(IR_OBJ_POLYGON));
                Assert.Equal(written.name, read.name);
                Assert.Equal(written.bytes, read.bytes);
                // Only the first bytes / 2 spots are compared.
                for (int k = 0; k < read.bytes / 2; k++)
                    Assert.Equal(written.spots[k], read.spots[k]);
            }
            TIFFdytClose(tif);
        }

        [Fact]
        public void OtherFilesAndDeadHandlesFailTheCallersGate()
        {
            Assert.Equal(IntPtr.Zero, TIFFdytOpen(Path.Combine(dir, "missing.tif"), "r"));
            // The thumbnail loop asks these before it checks the handle.
            Assert.False(TIFF_validTIFFTag(IntPtr.Zero));
            // A zero handle reports version 0, which matches neither accepted version.
            Assert.Equal(0, TIFF_getVersion(IntPtr.Zero));

            string plain = Path.Combine(dir, "plain.tif");
            using (Bitmap bmp = new Bitmap(8, 8))
                bmp.Save(plain, ImageFormat.Tiff);
            IntPtr tif = TIFFdytOpen(plain, "r");
            Assert.NotEqual(IntPtr.Zero, tif);
            // A GDI+ TIFF opens but fails the tag or version check.
            Assert.False(PassesGate(tif));
            TIFFdytClose(tif);

            // The viewer closes on a parse error and goes on reading, then closes again.
            string path = Path.Combine(dir, "a.tif");
            WriteSample(path);
            tif = TIFFdytOpen(path, "r");
            TIFFdytClose(tif);
            tiffCOVERFRAMEINFO cover;
            // Reading after close fails, and datetime comes back empty. A second close follows.
            Assert.NotEqual(0, Read(TIFF_readCoverFrameInfo, tif, out cover));
            Assert.Equal("", cover.datetime);
            TIFFdytClose(tif);
        }
    }
}
