using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IRAnalysis;
using IrSample;
using Xunit;

namespace Tests
{
    // The image analysis window (IRAnalysis.IRAnalysisForm) as the main window opens a .jpg:
    // new IRAnalysisForm(file, unit), shown when is_show. Its tool buttons and menu items are
    // clicked and mouse events raised on the picture. Needs DISPLAY (Xvfb).
    [Collection("WinForms")]
    public class IRAnalysisFormTests : IDisposable
    {
        // Width * 3 is a multiple of 4 (IRA.cs copies the rendered rows in one block).
        const int W = 160, H = 120;
        readonly string dir = Path.Combine(Path.GetTempPath(), "irform-" + Guid.NewGuid().ToString("N"));
        readonly List<Form> forms = new List<Form>();

        public IRAnalysisFormTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Closing, as the window's close button does, removes its mouse hook.
            foreach (Form f in forms)
            {
                f.Close();
                f.Dispose();
            }
            Directory.Delete(dir, true);
        }

        // Every pixel its own temperature: 20 degC + 0.5 per column + 0.01 per row.
        static float Temp(int x, int y) { return 20 + 0.5f * x + 0.01f * y; }

        string Radiometric(string name, int palette = 0, int w = W, int h = H, string vendor = "Ireye")
        {
            float[] t = new float[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    t[x + y * w] = Temp(x, y);
            string path = Path.Combine(dir, name);
            SampleFile.Write(path, SampleFile.GreyJpeg(w, h, t), vendor, w, h, t, palette);
            return path;
        }

        IRAnalysisForm Open(string path, string unit = "℃")
        {
            IRAnalysisForm form = new IRAnalysisForm(path, unit);
            forms.Add(form);
            Assert.True(form.is_show);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static T Get<T>(object o, string field)
        {
            return (T)typeof(IRAnalysisForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        static object Call(IRAnalysisForm form, string method, params object[] args)
        {
            return typeof(IRAnalysisForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static void Mouse(Control c, string what, MouseButtons button, Point p, int clicks = 1)
        {
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(button, clicks, p.X, p.Y, 0) });
        }

        // Picture coordinates of raw temperature pixel (x, y).
        static Point Pic(IRAnalysisForm form, int x, int y)
        {
            return (Point)Call(form, "realPoint2PicPoint", new Point(x, y));
        }

        static float PointTemp(IRAnalysisForm form, Point p)
        {
            object[] args = { p.X, p.Y, float.NaN };
            Assert.True((bool)typeof(IRAnalysisForm).GetMethod("getPointTemp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args));
            return (float)args[2];
        }

        // Max, min and average of the cells inside the polygon's corners.
        static float[] PolygonTemps(IRAnalysisForm form, ShapeSet polygon)
        {
            object[] args = { polygon.pointList.ToArray(), new float[0], float.NaN, Point.Empty, float.NaN, Point.Empty, float.NaN };
            Call(form, "getPolygonTemp", args);
            return new[] { (float)args[2], (float)args[4], (float)args[6] };
        }

        static void AssertNear(float[] expected, float[] actual)
        {
            for (int i = 0; i < expected.Length; i++)
                Assert.InRange(actual[i], expected[i] - 0.1f, expected[i] + 0.1f);
        }

        static Data Line(IRAnalysisForm form, string name)
        {
            return form.dataGridShapes.DataLines.Find(d => d.name == name);
        }

        // Through IrAnalysisSDK (Ireye) and through AnalysisSDKAdapter (Yoseen).
        [Theory]
        [InlineData("Ireye")]
        [InlineData("Yoseen")]
        public void LineToolGivesMaxAndMinAlongTheLine(string vendor)
        {
            IRAnalysisForm form = Open(Radiometric("line.jpg", 0, W, H, vendor));
            PictureBox pic = Get<PictureBox>(form, "pictureBox1");
            Get<Button>(form, "buttonLine").PerformClick();
            Point from = Pic(form, 10, 30), to = Pic(form, 50, 30);
            Mouse(pic, "Down", MouseButtons.Left, from);
            Mouse(pic, "Move", MouseButtons.Left, to);
            Mouse(pic, "Up", MouseButtons.Left, to);

            Data line = Line(form, "L1");
            Assert.NotNull(line);
            // Columns 10 up to 49 of row 30 (the far end is not taken).
            Assert.Equal(Temp(49, 30).ToString("0.00"), line.subs.Find(s => s.name == "max").value);
            Assert.Equal(Temp(10, 30).ToString("0.00"), line.subs.Find(s => s.name == "min").value);
            Assert.Single(form.mshapeSets.lineList);
            Assert.Same(Get<Bitmap>(form, "m_bitmap"), pic.Image);
        }

        [Fact]
        public void PaletteMenuAndSpanSliderRenderThePictureAgain()
        {
            IRAnalysisForm form = Open(Radiometric("palette.jpg", 0));
            PictureBox pic = Get<PictureBox>(form, "pictureBox1");
            Point mid = Pic(form, W / 2, H / 2);
            Color iron = ((Bitmap)pic.Image).GetPixel(mid.X, mid.Y);
            Assert.False(iron.R == iron.G && iron.G == iron.B);

            ToolStripMenuItem whiteHot = Get<ToolStripMenuItem>(form, "toolStripMenuItem3");
            whiteHot.PerformClick();

            Color grey = ((Bitmap)pic.Image).GetPixel(mid.X, mid.Y);
            Assert.True(grey.R == grey.G && grey.G == grey.B);
            Assert.Equal(1, form.curPalleteIndex);
            Assert.True(whiteHot.Checked);
            Assert.Same(form.palleteBitmaps[1], Get<PictureBox>(form, "pictureBoxPaletteStand").Image);

            // The span slider's top end dragged down: the picture is drawn again in the narrower
            // span (the middle lighter, the hottest column still white); auto span brings back the first.
            Point hot = Pic(form, W - 1, H / 2);
            Point drag = new Point(form.SliderControl.Width * 3 / 4, 5);
            Mouse(form.SliderControl, "Down", MouseButtons.Left, drag);
            Mouse(form.SliderControl, "Up", MouseButtons.Left, drag);
            Assert.False(form.isAutoTempSpan);
            Assert.True(((Bitmap)pic.Image).GetPixel(mid.X, mid.Y).R > grey.R + 20);
            Assert.Equal(Color.White.ToArgb(), ((Bitmap)pic.Image).GetPixel(hot.X, hot.Y).ToArgb());
            Get<Button>(form, "buttonAutoSpan").PerformClick();
            Assert.Equal(grey, ((Bitmap)pic.Image).GetPixel(mid.X, mid.Y));
        }

        [Fact]
        public void RotatedSpotKeepsItsTemperature()
        {
            // 388 x 329 fills the 776 x 658 picture at exactly twice its size.
            IRAnalysisForm form = Open(Radiometric("rotate.jpg", 0, 388, 329), "℉");
            Assert.Equal(2.0, form.picRatio);
            PictureBox pic = Get<PictureBox>(form, "pictureBox1");
            Get<Button>(form, "buttonPoint").PerformClick();
            Point at = Pic(form, 100, 20);
            Mouse(pic, "Down", MouseButtons.Left, at);
            Mouse(pic, "Up", MouseButtons.Left, at);
            Mouse(pic, "Click", MouseButtons.Left, at);
            Assert.Same(Get<Bitmap>(form, "m_bitmap"), pic.Image);
            ShapeSet spot = Assert.Single(form.mshapeSets.spotList);
            float before = PointTemp(form, spot.point1);
            Assert.Equal(Temp(100, 20) * 9 / 5 + 32, before, 3);
            Get<Button>(form, "button_polygon").PerformClick();
            foreach (Point corner in new[] { Pic(form, 20, 10), Pic(form, 150, 40), Pic(form, 90, 120) })
                Mouse(pic, "Click", MouseButtons.Left, corner);
            Mouse(pic, "DoubleClick", MouseButtons.Left, Pic(form, 90, 120), 2);
            ShapeSet polygon = Assert.Single(form.mshapeSets.polygonList);
            float[] inside = PolygonTemps(form, polygon);

            // The spot turns with the picture to (H - 1 - y, x); at (H - y, x) it read the next row.
            // The polygon turns and mirrors with it and keeps its cells, give or take the edge row
            // that a corner moved pixel for pixel may take in or leave out.
            Get<ToolStripMenuItem>(form, "ToolStripMenuItemRotate90").PerformClick();

            Assert.Equal(329, form.irRawDataWidth);
            Assert.Equal(before, PointTemp(form, spot.point1), 3);
            AssertNear(inside, PolygonTemps(form, polygon));
            Get<ToolStripMenuItem>(form, "ToolStripMenuItemFlipUpDown").PerformClick();
            AssertNear(inside, PolygonTemps(form, polygon));

            // After a mirror a turn is redrawn as a turn the other way: a new palette keeps the
            // picture where the temperatures are (white hot: the hotter point is the lighter).
            Get<ToolStripMenuItem>(form, "ToolStripMenuItemFlipRightLeft").PerformClick();
            Get<ToolStripMenuItem>(form, "ToolStripMenuItemRotate90").PerformClick();
            Get<ToolStripMenuItem>(form, "toolStripMenuItem3").PerformClick();
            Point a = new Point(100, 300), b = new Point(650, 300);
            Bitmap shown = (Bitmap)pic.Image;
            Assert.Equal(PointTemp(form, a) > PointTemp(form, b), shown.GetPixel(a.X, a.Y).R > shown.GetPixel(b.X, b.Y).R);
        }

        [Fact]
        public void PlainJpegOpensAsAPictureWithoutTemperatures()
        {
            string path = Path.Combine(dir, "plain.jpg");
            float[] t = new float[W * H];
            File.WriteAllBytes(path, SampleFile.GreyJpeg(W, H, t));

            IRAnalysisForm form = Open(path);

            Assert.NotNull(Get<PictureBox>(form, "pictureBox1").Image);
            Assert.False(form.isIRDataLoaded);
            Assert.False(Get<Panel>(form, "panelSlider").Visible);
            Assert.Empty(form.dataGridShapes.DataLines);
        }
    }
}
