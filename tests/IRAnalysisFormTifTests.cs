using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IRAnalysis;
using TiffSample;
using Xunit;

namespace Tests
{
    // The TIFF analysis window (IRAnalysis.IRAnalysisFormTif) as the main window opens a .tif:
    // new IRAnalysisFormTif(file, unit), shown, then is_init cleared. Tools are clicked and mouse
    // events raised on its picture. Files come from the tiffext stand-in's generator. Needs DISPLAY.
    [Collection("WinForms")]
    public class IRAnalysisFormTifTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "tifform-" + Guid.NewGuid().ToString("N"));
        readonly List<Form> opened = new List<Form>();

        public IRAnalysisFormTifTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            foreach (Form f in opened)
                f.Dispose();
            Directory.Delete(dir, true);
        }

        // A different temperature in every cell of the field (160 x 120 unless given): 0.001 per column, 0.16 per row.
        static float T(int x, int y) { return 20 + 0.001f * x + 0.16f * y; }

        string Tiff(bool withObjects, int width = 160, int height = 120)
        {
            SampleTiff s = SampleTiff.Make(new DateTime(2024, 5, 1, 10, 30, 0), 30.5928, 114.3055, width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    s.Temperatures[x + y * width] = T(x, y);
            s.IrInfo.temperaturemin = T(0, 0);
            s.IrInfo.temperaturemax = T(width - 1, height - 1);
            if (!withObjects)
                s.Objects.Clear();
            string path = Path.Combine(dir, "ir" + opened.Count + ".tif");
            s.Write(path);
            return path;
        }

        IRAnalysisFormTif Open(string path, string unit = "℃")
        {
            IRAnalysisFormTif form = new IRAnalysisFormTif(path, unit);
            opened.Add(form);
            form.Show();
            form.is_init = false;
            Application.DoEvents();
            return form;
        }

        static float F(float c) { return c * 9 / 5 + 32; }

        static T Field<T>(IRAnalysisFormTif form, string name)
        {
            return (T)typeof(IRAnalysisFormTif).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        static void Raise(Control c, string what, object args)
        {
            typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new[] { args });
        }

        static void Mouse(IRAnalysisFormTif form, string what, Point p, MouseButtons b = MouseButtons.Left)
        {
            Raise(Field<PictureBox>(form, "pictureBox1"), "Mouse" + what, new MouseEventArgs(b, 1, p.X, p.Y, 0));
        }

        // Picture coordinates of cell (x, y), and back.
        static Point Pic(IRAnalysisFormTif form, int x, int y)
        {
            Size show = Field<PictureBox>(form, "pictureBox1").Size;
            return new Point((int)Math.Round(x * show.Width / (double)form.irRawDataWidth), (int)Math.Round(y * show.Height / (double)form.irRawDataHeight));
        }

        static Point Cell(IRAnalysisFormTif form, Point p)
        {
            Size show = Field<PictureBox>(form, "pictureBox1").Size;
            return new Point((int)Math.Round(p.X * (double)form.irRawDataWidth / show.Width), (int)Math.Round(p.Y * (double)form.irRawDataHeight / show.Height));
        }

        static float Value(Data line, string sub)
        {
            return float.Parse(sub == null ? line.value : line.subs.Single(s => s.name == sub).value);
        }

        static ShapeSets Shapes(IRAnalysisFormTif form) { return Field<ShapeSets>(form, "mshapeSets"); }

        static Data Line(IRAnalysisFormTif form, string name)
        {
            return Field<DataGridControl>(form, "dataGridShapes").DataLines.Single(d => d.name == name);
        }

        [Fact]
        public void Opening_shows_the_views_the_file_info_and_the_span()
        {
            IRAnalysisFormTif form = Open(Tiff(false));
            Assert.Equal(160, Field<PictureBox>(form, "pictureBox_tif_ir").Image.Width);
            Assert.Equal(new Size(160, 120), Field<PictureBox>(form, "pictureBox_tif_vi").Image.Size);
            Assert.Equal("160 x 120", Field<Label>(form, "label_basics_1_1").Text);
            Assert.Equal("2024-05-01 10:30:00", Field<Label>(form, "label_basics_7_1").Text);
            Assert.Equal("25.00℃", Field<Label>(form, "label_basics_9_1").Text);
            Assert.StartsWith("E 114°18′", Field<Label>(form, "label_basics_10_1").Text);
            Assert.Equal(T(159, 119).ToString("#.0") + "℃", Field<TextBox>(form, "textBoxSpanMaxNow").Text);
            // The span slider, dragged, sets the span texts.
            MouseEventArgs drag = new MouseEventArgs(MouseButtons.Left, 1, form.SliderControl.Width * 3 / 4, 5, 0);
            Raise(form.SliderControl, "MouseDown", drag);
            Raise(form.SliderControl, "MouseUp", drag);
            Assert.Equal(form.SliderControl.maxNow.ToString("#.0") + "℃", Field<TextBox>(form, "textBoxSpanMaxNow").Text);
            Assert.False(form.isAutoTempSpan);
            PictureBox picture = Field<PictureBox>(form, "pictureBox1");
            Assert.True(picture.Width > 160 && Math.Abs(picture.Width * 120 - picture.Height * 160) < 160 * 2, picture.Size.ToString());
            // The view built without temperatures (a refit of a file whose temperatures can't be
            // read) is scaled from a copy: the stored infrared view stays whole for the next one.
            form.GetVisualImage(false).Dispose();
            Assert.Equal(picture.Width, form.GetVisualImage(false).Width);
            Assert.Equal(160, Field<PictureBox>(form, "pictureBox_tif_ir").Image.Width);
        }

        [Fact]
        public void Rectangle_drawn_gives_max_min_and_average_of_its_cells()
        {
            IRAnalysisFormTif form = Open(Tiff(false));
            Field<Button>(form, "buttonRect").PerformClick();
            Mouse(form, "Down", Pic(form, 10, 20));
            Mouse(form, "Move", Pic(form, 30, 40));
            Mouse(form, "Up", Pic(form, 30, 40));

            // Cells 10..29 x 20..39, one cell's step either way.
            Data rect = Line(form, "R1");
            Assert.InRange(Value(rect, "max"), T(29, 39) - 0.17f, T(29, 39) + 0.17f);
            Assert.InRange(Value(rect, "min"), T(10, 20) - 0.17f, T(10, 20) + 0.17f);
            Assert.InRange(Value(rect, "avg"), (T(10, 20) + T(29, 39)) / 2 - 0.1f, (T(10, 20) + T(29, 39)) / 2 + 0.1f);
            ShapeSet s = Shapes(form).rectList.Single();
            Point hot = Cell(form, s.markMax.point), cold = Cell(form, s.markMin.point);
            Assert.InRange(hot.Y, 38, 40);
            Assert.InRange(cold.Y, 19, 21);
        }

        [Fact]
        public void Shapes_are_written_into_the_tiff_on_close_and_read_again_unturned()
        {
            // A camera's 384 x 288 frame, shown smaller than three pixels a cell.
            string path = Tiff(true, 384, 288);
            IRAnalysisFormTif form = Open(path);
            ShapeSets read = Shapes(form);
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { read.spotList.Count, read.lineList.Count, read.rectList.Count, read.ellipseList.Count, read.polygonList.Count });
            Field<Button>(form, "buttonPoint").PerformClick();
            Mouse(form, "Click", Pic(form, 100, 80));
            Field<Button>(form, "buttonLine").PerformClick();
            Mouse(form, "Down", Pic(form, 60, 10));
            Mouse(form, "Up", Pic(form, 60, 50));
            // An ellipse whose last pixel is short of its far corner's.
            Field<Button>(form, "buttonCircle").PerformClick();
            Mouse(form, "Down", Pic(form, 200, 40));
            Mouse(form, "Up", Pic(form, 280, 100) - new Size(1, 1));
            List<Point> placed = Places(form);
            // Mirrored, turned, mirrored and turned on screen, then a box drawn; the file keeps
            // the camera's orientation.
            Field<ToolStripMenuItem>(form, "ToolStripMenuItemFlipUpDown").PerformClick();
            Field<ToolStripMenuItem>(form, "ToolStripMenuItemRotate90").PerformClick();
            Field<ToolStripMenuItem>(form, "ToolStripMenuItemFlipRightLeft").PerformClick();
            Field<ToolStripMenuItem>(form, "ToolStripMenuItemRotate90").PerformClick();
            Field<Button>(form, "buttonRect").PerformClick();
            Mouse(form, "Down", Pic(form, 20, 30));
            Mouse(form, "Up", Pic(form, 60, 90));
            Field<Button>(form, "button_polygon").PerformClick();
            foreach (Point corner in new[] { new Point(70, 20), new Point(150, 40), new Point(120, 110), new Point(80, 90) })
                Mouse(form, "Click", Pic(form, corner.X, corner.Y));
            Mouse(form, "DoubleClick", Pic(form, 80, 90));
            List<float> values = Values(form, "R2", "E2", "P2");

            // Close with the window's own button and answer the save question with yes.
            Timer yes = new Timer { Interval = 100 };
            yes.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    f.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.Yes).PerformClick();
            };
            try
            {
                yes.Start();
                Raise(Field<Panel>(form, "panel_form_close"), "Click", EventArgs.Empty);
            }
            finally
            {
                yes.Stop();
                yes.Dispose();
            }
            Assert.True(form.IsDisposed || !form.Visible);

            IRAnalysisFormTif again = Open(path);
            ShapeSets back = Shapes(again);
            Assert.Equal(new[] { 2, 2, 2, 2, 2 }, new[] { back.spotList.Count, back.lineList.Count, back.rectList.Count, back.ellipseList.Count, back.polygonList.Count });
            Assert.Equal(4, back.polygonList[0].pointCount);
            // Every shape's every point came back on its cell, and the box, the ellipse and the
            // polygon measure the cells they measured when drawn.
            Assert.Equal(placed, Places(again, "R2", "P2"));
            Assert.Equal(values, Values(again, "R2", "E2", "P2"));
        }

        // The cells of all shapes' points (but those of the ones named but), kind by kind.
        static List<Point> Places(IRAnalysisFormTif form, params string[] but)
        {
            ShapeSets s = Shapes(form);
            return new[] { s.spotList, s.lineList, s.rectList, s.ellipseList, s.polygonList }.SelectMany(l => l).Where(set => !but.Contains(set.name))
                .SelectMany(set => set.pointList ?? new List<Point> { set.point1, set.point2 }).Select(p => Cell(form, p)).ToList();
        }

        // Max, min and average of the named shapes.
        static List<float> Values(IRAnalysisFormTif form, params string[] names)
        {
            return names.SelectMany(n => new[] { "max", "min", "avg" }.Select(sub => Value(Line(form, n), sub))).ToList();
        }

        // Turned then mirrored, or mirrored then turned: the spot stays on its cell of the matrix
        // and over its cell's colour in the picture.
        [Theory]
        [InlineData("ToolStripMenuItemRotate90", "ToolStripMenuItemFlipRightLeft")]
        [InlineData("ToolStripMenuItemFlipRightLeft", "ToolStripMenuItemRotate90")]
        public void Rotating_and_flipping_keep_a_spot_on_its_temperature(string first, string then)
        {
            IRAnalysisFormTif form = Open(Tiff(false));
            Field<Button>(form, "buttonPoint").PerformClick();
            Mouse(form, "Click", Pic(form, 30, 40));
            Assert.InRange(Value(Line(form, "S1"), null), T(30, 40) - 0.17f, T(30, 40) + 0.17f);
            PictureBox picture = Field<PictureBox>(form, "pictureBox1");
            Func<Color> colour = () => ((Bitmap)picture.Image).GetPixel(Shapes(form).spotList.Single().point1.X + 2, Shapes(form).spotList.Single().point1.Y + 2);
            Color before = colour();

            Field<ToolStripMenuItem>(form, first).PerformClick();
            Field<ToolStripMenuItem>(form, then).PerformClick();

            // The matrix turned and flipped with the picture: the cell under the spot keeps its temperature.
            Assert.True(picture.Height > picture.Width, picture.Size.ToString());
            float[,] matrix = Field<float[,]>(form, "m_dataTempMatrix");
            double cells = (double)matrix.GetLength(1) / picture.Height;
            Point p = Shapes(form).spotList.Single().point1;
            Assert.Equal(T(30, 40), matrix[(int)Math.Round(p.X * cells), (int)Math.Round(p.Y * cells)], 3);
            Color after = colour();
            Assert.True(Math.Abs(after.R - before.R) + Math.Abs(after.G - before.G) + Math.Abs(after.B - before.B) < 20, before + " " + after);
        }

        [Fact]
        public void Delta_line_takes_the_two_measurements_chosen_in_its_editor()
        {
            IRAnalysisFormTif form = Open(Tiff(false));
            // Fourteen spots, more rows than the measurement panel shows.
            foreach (Point cell in new[] { new Point(10, 10), new Point(100, 100) }.Concat(Enumerable.Range(0, 12).Select(i => new Point(20 + 8 * i, 60))))
            {
                Field<Button>(form, "buttonPoint").PerformClick();
                Mouse(form, "Click", Pic(form, cell.X, cell.Y));
                Mouse(form, "Up", Pic(form, cell.X, cell.Y));
            }
            Field<Button>(form, "buttonDeltaFunc").PerformClick();
            DataGridControl grid = Field<DataGridControl>(form, "dataGridShapes");
            // The panel scrolls to its end, where the delta line shows.
            Panel panel = Field<Panel>(form, "panelTopRight");
            panel.AutoScrollPosition = new Point(0, grid.Bottom);
            int deltaY = 15 * grid.rowHeight + 5;
            Assert.InRange(panel.PointToClient(grid.PointToScreen(new Point(20, deltaY))).Y, 0, panel.ClientSize.Height - 1);
            Raise(grid, "MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 20, deltaY, 0));
            Assert.True(Field<Panel>(form, "panelDeltaEdit").Visible);
            Field<ComboBox>(form, "comboBoxP1Name").SelectedItem = "S2";
            Field<ComboBox>(form, "comboBoxP2Name").SelectedItem = "S1";
            float delta = T(100, 100) - T(10, 10);
            Assert.InRange(Value(Line(form, "Δ1"), null), delta - 0.34f, delta + 0.34f);
        }

        [Fact]
        public void Host_unit_fahrenheit_shows_span_read_and_drawn_shapes_in_fahrenheit()
        {
            IRAnalysisFormTif form = Open(Tiff(true), "℉");
            Assert.Equal(F(T(159, 119)).ToString("#.0") + "℉", Field<TextBox>(form, "textBoxSpanMaxNow").Text);
            Assert.InRange(Value(Line(form, "S1"), null), F(T(80, 60)) - 0.3f, F(T(80, 60)) + 0.3f);
            Field<Button>(form, "buttonPoint").PerformClick();
            Mouse(form, "Click", Pic(form, 30, 40));
            Assert.InRange(Value(Line(form, "S2"), null), F(T(30, 40)) - 0.3f, F(T(30, 40)) + 0.3f);
        }
    }
}
