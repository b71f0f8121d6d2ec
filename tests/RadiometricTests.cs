using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using AnalysisSDKAdapter;
using IRAnalysis;
using IrSample;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Radiometric JPEGs through IRA.cs (IrAnalysisSDK) and AnalysisSDKAdapter, on files made by
    /// the IrSample generator.
    /// </summary>
    public class RadiometricTests : IDisposable
    {
        // W * 3 is a multiple of 4: IRA.cs copies the rendered rows into the bitmap in one block.
        private const int W = 8, H = 6;
        /// <summary>
        /// The peak is one row below the top edge, so Brightest can find it among full neighbours.
        /// </summary>
        private const int PeakX = 5, PeakY = 1;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "radiometric-" + Guid.NewGuid().ToString("N"));

        public RadiometricTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>20..23.5 degC sloping to the right, 10 at the bottom-left corner, 80 at the peak.</summary>
        private static float[] Field()
        {
            // Row-major: index x + y × W. For example, the peak sits at 5 + 1 × 8 = 13.
            float[] t = new float[W * H];
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                    t[x + y * W] = 20 + 0.5f * x;
            // 10 is the only value below 20 and 80 the only one above 23.5, so they are the
            // expected minimum and maximum.
            t[0 + (H - 1) * W] = 10;
            t[PeakX + PeakY * W] = 80;
            return t;
        }

        private static byte[] Jpeg(int width, int height)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.SteelBlue);
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        private string Sample(string vendor, double[] gps = null, DateTime? time = null)
        {
            string path = Path.Combine(dir, vendor + ".jpg");
            // The visible JPEG is 16×12 and the temperature grid 8×6, so a size check tells which
            // image a reader returned. Palette 2 is the mode read back in PaletteChange.
            SampleFile.Write(path, Jpeg(16, 12), vendor, W, H, Field(), 2, 21.5f, gps, time);
            return path;
        }

        private string PlainJpeg()
        {
            string path = Path.Combine(dir, "plain.jpg");
            File.WriteAllBytes(path, Jpeg(16, 12));
            return path;
        }

        [Fact]
        public void ReadFile_GivesBitmapTemperaturesAndRange()
        {
            string path = Sample("Ireye");

            Assert.Equal(0, IRAInterface.ReadFile(path, out float[] temps, out Bitmap bitmap, out FileInfoToShow info));
            Assert.Equal(Field(), temps);
            Assert.Equal(new Size(W, H), bitmap.Size);
            Assert.Equal(W, info.resolutex);
            Assert.Equal(H, info.resolutey);
            Assert.Equal(80f, info.maxtemp);
            Assert.Equal(10f, info.mintemp);

            // The overload without temperatures returns the 8×6 render, not the 16×12 picture.
            Assert.Equal(0, IRAInterface.ReadFile(path, out Bitmap thumb, out FileInfoToShow thumbInfo));
            Assert.Equal(new Size(W, H), thumb.Size);
            Assert.Equal(80f, thumbInfo.maxtemp);
            Assert.Equal(10f, thumbInfo.mintemp);
        }

        [Fact]
        public void ReadFile_FailsOnFilesTheSdkDoesNotRead()
        {
            // a plain JPEG, a missing file, and a radiometric file of a vendor the adapter reads
            foreach (string path in new[] { PlainJpeg(), Path.Combine(dir, "missing.jpg"), Sample("Yoseen") })
            {
                // A Yoseen file is read only through SDKAdapter, so IRAInterface fails on it too.
                // Every failure leaves both out values null.
                Assert.NotEqual(0, IRAInterface.ReadFile(path, out Bitmap bitmap, out FileInfoToShow info));
                Assert.Null(bitmap);
                Assert.Null(info);
            }
        }

        private static T Get<T>(IntPtr h, SDK_DATA_TYPE type)
        {
            SDK_DATA data = default(SDK_DATA);
            data.enType = type;
            // Mode 0 reads: the SDK fills pvData, which is not freed here.
            Assert.Equal(0, IRAInterface.IR_SDK_DataOption(h, ref data, 0));
            return (T)Marshal.PtrToStructure(data.pvData, typeof(T));
        }

        // As IRAnalysisForm.TemperaturesAndTurns.cs ChangePalette does it.
        private static int SetPalette(IntPtr h, byte palette)
        {
            SDK_PALETTE sdkpalette = new SDK_PALETTE();
            sdkpalette.bMode = palette;
            SDK_DATA sdkdata = new SDK_DATA();
            sdkdata.enType = SDK_DATA_TYPE.SDK_DATAID_PALETTE;
            sdkdata.pvData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SDK_PALETTE)));
            Marshal.StructureToPtr(sdkpalette, sdkdata.pvData, false);
            // Mode 1 writes. The buffer is freed as soon as the call returns.
            int ret = IRAInterface.IR_SDK_DataOption(h, ref sdkdata, 1);
            Marshal.FreeHGlobal(sdkdata.pvData);
            return ret;
        }

        // As IRAnalysisForm.cs GetIRImage does it; gives the BGR bytes.
        private static byte[] Render(IntPtr h)
        {
            SDK_EXT_IMG img = new SDK_EXT_IMG();
            img.usWidth = W;
            img.usHeight = H;
            // 8 × 3 = 24 is a multiple of 4, so rows need no padding.
            img.usStride = W * 3;
            img.pucData = Marshal.AllocHGlobal(W * 3 * H);
            try
            {
                Assert.Equal(0, IRAInterface.IR_SDK_NewImage(h, ref img));
                byte[] bgr = new byte[W * 3 * H];
                Marshal.Copy(img.pucData, bgr, 0, bgr.Length);
                return bgr;
            }
            finally
            {
                Marshal.FreeHGlobal(img.pucData);
            }
        }

        private static Point Brightest(byte[] bgr)
        {
            int best = 0;
            // Compares the B+G+R sums; on a tie, the first pixel wins.
            for (int i = 1; i < W * H; i++)
                if (bgr[3 * i] + bgr[3 * i + 1] + bgr[3 * i + 2] > bgr[3 * best] + bgr[3 * best + 1] + bgr[3 * best + 2])
                    best = i;
            // For example, index 13 gives (13 % 8, 13 / 8) = (5, 1).
            return new Point(best % W, best / W);
        }

        [Fact]
        public void PaletteChange_RecoloursTheImage_PeakStaysBrightest()
        {
            IntPtr h = IntPtr.Zero;
            Assert.Equal(0, IRAInterface.IR_SDK_Read(Sample("Ireye"), ref h));
            try
            {
                Assert.Equal(2, Get<SDK_PALETTE>(h, SDK_DATA_TYPE.SDK_DATAID_PALETTE).bMode);
                byte[] before = Render(h);

                Assert.Equal(0, SetPalette(h, 5));
                byte[] after = Render(h);

                // Palette 5 changes every colour, yet the hottest pixel stays the brightest under
                // both palettes.
                Assert.NotEqual(before, after);
                Assert.Equal(new Point(PeakX, PeakY), Brightest(before));
                Assert.Equal(new Point(PeakX, PeakY), Brightest(after));
            }
            finally
            {
                // Runs even if an assertion fails, so h is released either way.
                IRAInterface.IR_SDK_Detory(ref h);
            }
        }

        [Fact]
        public void Adapter_ReadsImageTemperaturesAndAttributes()
        {
            DateTime shot = new DateTime(2024, 5, 17, 9, 30, 12);
            string path = Sample("Yoseen", new[] { 114.305, 30.593, 37.5 }, shot);

            Assert.Equal(FileType.Yoseen, FileTypeManager.isFileType(path));
            // the file stays a JPEG for everything that loads it as a picture
            using (Image img = Image.FromFile(path))
                Assert.Equal(16, img.Width);

            Bitmap bitmap = null;
            Assert.True(SDKAdapter.GetImg(path, FileType.Yoseen, ref bitmap));
            Assert.Equal(new Size(16, 12), bitmap.Size);

            float[] temps = new float[0];
            Assert.True(SDKAdapter.GetImgTempData(path, FileType.Yoseen, ref temps));
            Assert.Equal(W * H, temps.Length);
            // column by column, as IRAnalysisForm.OpenFile.cs OpenFileAdapter reads it
            Assert.Equal(80f, temps[PeakY + PeakX * H]);
            Assert.Equal(10f, temps[(H - 1) + 0 * H]);

            ImgAttr attr = new ImgAttr();
            Assert.True(SDKAdapter.GetImgAttr(path, FileType.Yoseen, ref attr));
            Assert.Equal(W, attr.ImgWidth);
            Assert.Equal(H, attr.ImgHeight);
            Assert.Equal(114.305, attr.Longitude);
            Assert.Equal(30.593, attr.Latitude);
            Assert.Equal(37.5, attr.Altitude);
            Assert.Equal(shot, attr.ShootingTime);
            // Size is the file length in KiB as a float.
            Assert.Equal(new FileInfo(path).Length / 1024f, attr.Size);
        }
    }
}
