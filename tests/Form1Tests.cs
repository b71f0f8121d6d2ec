using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MalfunctionPushDLL;
using Xunit;

namespace Tests
{
    // MalfunctionPushDLL's test window Form1, its buttons clicked on JPEG files made here. Needs DISPLAY (Xvfb).
    [Collection("WinForms")]
    public class Form1Tests
    {
        // A small JPEG whose EXIF block (little-endian, written here) holds only a GPS IFD:
        // N 30°15'0", E 114°18'0".
        static string GpsJpeg(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "form1-" + Guid.NewGuid().ToString("N") + "-" + name);
            byte[] jpeg;
            using (var bmp = new Bitmap(40, 30))
            using (var ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.SteelBlue);
                bmp.Save(ms, ImageFormat.Jpeg);
                jpeg = ms.ToArray();
            }
            var t = new List<byte>();
            Action<int, int> put = (v, n) => { for (int i = 0; i < n; i++) t.Add((byte)(v >> (8 * i))); };
            Action<int, int, int, int> entry = (id, type, count, value) => { put(id, 2); put(type, 2); put(count, 4); put(value, 4); };
            t.AddRange(Encoding.ASCII.GetBytes("II")); put(42, 2); put(8, 4);
            put(1, 2); entry(0x8825, 4, 1, 26); put(0, 4);                       // IFD0 at 8: the GPS pointer
            put(4, 2);                                                           // GPS IFD at 26, values at 80
            entry(1, 2, 2, 'N'); entry(2, 5, 3, 80); entry(3, 2, 2, 'E'); entry(4, 5, 3, 104); put(0, 4);
            foreach (int v in new[] { 30, 1, 15, 1, 0, 1, 114, 1, 18, 1, 0, 1 }) put(v, 4);
            var file = new List<byte> { 0xFF, 0xD8, 0xFF, 0xE1, (byte)((8 + t.Count) >> 8), (byte)(8 + t.Count) };
            file.AddRange(Encoding.ASCII.GetBytes("Exif\0\0"));
            file.AddRange(t);
            file.AddRange(jpeg.Skip(2));
            File.WriteAllBytes(path, file.ToArray());
            return path;
        }

        // Shows the window, clicks the buttons named in turn and closes it.
        static void Click(Form1 form, params string[] buttons)
        {
            form.Show();
            try
            {
                foreach (string button in buttons)
                    MainWindowTests.Get<Button>(form, button).PerformClick();
            }
            finally { form.Close(); }
        }

        static string GpsText = "GPSLatitudeRef=N; GPSLatitude=30/1 15/1 0/1; GPSLongitudeRef=E; GPSLongitude=114/1 18/1 0/1; ";

        [Fact]
        public void Button2_writes_its_tag_into_the_jpeg_keeping_the_gps_tags()
        {
            string path = GpsJpeg("test.JPG");
            var form = new Form1 { ExifTestFile = path };
            Click(form, "button2", "button2");

            string exif = new Exif.Exif(path).ToString();
            // Clicked twice: the tag is replaced, not added again.
            Assert.Equal("10000=12345678922222; " + GpsText, exif);
            // The file is still a JPEG whose EXIF block another reader (GDI+) takes.
            using (Image img = Image.FromFile(path))
            {
                Assert.Equal(new Size(40, 30), img.Size);
                Assert.Equal(new byte[] { 30, 0, 0, 0, 1, 0, 0, 0, 15, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0 }, img.GetPropertyItem(2).Value);
                Assert.Equal("E\0", Encoding.ASCII.GetString(img.GetPropertyItem(3).Value));
            }
        }

        [Fact]
        public void Button1_prints_the_exif_and_property_items_of_a_jpeg_with_gps_tags()
        {
            string path = GpsJpeg("gps.jpg");
            var form = new Form1 { PatrolAlarmURL = "http://127.0.0.1:9/setPatrolAlarm", PatrolAlarmImgURL = "http://127.0.0.1:9/setPatrolAlarmImg", ExifFile = path, ImageFile = path };
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { Click(form, "button1"); }
            finally { Console.SetOut(console); }

            string text = output.ToString();
            Assert.Contains("信息：" + GpsText, text);
            Assert.Contains("imageOld>>>>>id=1&&len=2&&type=2&&value=N\0", text);
            Assert.Contains("imageOld>>>>>id=3&&len=2&&type=2&&value=E\0", text);
            // Several rationals in one tag print as "unknow": GetValueOfType5 reads one only.
            Assert.Contains("imageOld>>>>>id=2&&len=24&&type=5&&value=unknow", text);
        }
    }
}
