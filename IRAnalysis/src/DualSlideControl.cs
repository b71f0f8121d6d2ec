using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// The temperature span bar of an analysis window: the histogram of the picture's
    /// temperatures over the whole range (minSpan..maxSpan, left to right), the palette bar under
    /// it stretched between the two sliders, and the two sliders (minimum and maximum of the span
    /// shown). Dragging a slider moves its end of the span; on release SpanChanged tells the
    /// window the new span. mode 0 takes the IR SDK's palettes (resources pallete0-7.bmp),
    /// mode 1 the TIFF palettes (tif_pallet_*, in the order of the TIFF window's palette index).
    /// </summary>
    public class DualSlideControl : Control
    {
        public delegate void SpanChangedHandler(object sender, float maxNow, float minNow);
        /// <summary>A slider was dragged and let go: the new span.</summary>
        public event SpanChangedHandler SpanChanged;

        public int mode;
        public float maxSpan = 100f, minSpan = 0f, maxNow = 100f, minNow = 0f;
        public int[] histogram;
        public int paletteIndex;
        Bitmap palette;

        const int SideMargin = 6, SliderHeight = 9, BarHeight = 8;
        int dragging;   // 0 none, 1 the minimum slider, 2 the maximum slider

        public DualSlideControl(int mode)
        {
            this.mode = mode;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(50, 50, 50);
            ForeColor = Color.White;
            Font = new Font("Arial", 7f);
        }

        /// <summary>
        /// Range, current span, histogram (bins over the range, low to high) and palette.
        /// </summary>
        public void SetSlide(float maxSpan, float minSpan, float maxNow, float minNow, ref int[] histogram, int paletteIndex)
        {
            this.maxSpan = Math.Max(maxSpan, minSpan);
            this.minSpan = Math.Min(maxSpan, minSpan);
            this.maxNow = Clamp(Math.Max(maxNow, minNow));
            this.minNow = Clamp(Math.Min(maxNow, minNow));
            this.histogram = histogram;
            DrawPallete(paletteIndex);
        }

        /// <summary>
        /// Shows palette index (0-7) in the bar.
        /// </summary>
        public void DrawPallete(int index)
        {
            paletteIndex = index;
            Bitmap b = LoadPalette(mode, index);
            if (b != null)
            {
                // The palette pictures are upright (hot at the top): turned, hot is on the right.
                b.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            if (palette != null)
                palette.Dispose();
            palette = b;
            Invalidate();
        }

        static readonly string[] TifPalettes = { "tyrian", "white", "black", "spectra", "coolcool", "iron", "hottest", "coldest" };

        /// <summary>
        /// Palette picture index of the TIFF window (mode 1) or of the jpg window; null if none.
        /// </summary>
        static Bitmap LoadPalette(int mode, int index)
        {
            if (mode == 1 && (index < 0 || index >= TifPalettes.Length))
                return null;
            string name = mode == 1 ? "tif_pallet_" + TifPalettes[index] + ".png" : "pallete" + index + ".bmp";
            try
            {
                Assembly assembly = typeof(DualSlideControl).Assembly;
                using (System.IO.Stream s = assembly.GetManifestResourceStream(assembly.GetName().Name + ".resources." + name))
                {
                    if (s == null)
                        return null;
                    // A bitmap read from a stream needs the stream: the copy does not.
                    using (Bitmap read = new Bitmap(s))
                        return new Bitmap(read);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        float Clamp(float t)
        {
            return Math.Max(minSpan, Math.Min(maxSpan, t));
        }

        int XOf(float t)
        {
            float range = maxSpan - minSpan;
            float f = range <= 0 ? 0 : (t - minSpan) / range;
            return SideMargin + (int)Math.Round(f * (Width - 2 * SideMargin));
        }

        float TempOf(int x)
        {
            int w = Math.Max(1, Width - 2 * SideMargin);
            return Clamp(minSpan + (float)(x - SideMargin) / w * (maxSpan - minSpan));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int barTop = Height - SliderHeight - BarHeight - 1;
            int xMin = XOf(minNow), xMax = XOf(maxNow);
            int left = SideMargin, right = Width - SideMargin;

            // Histogram over the whole range.
            if (histogram != null && histogram.Length > 0 && barTop > 2)
            {
                int peak = 1;
                foreach (int n in histogram)
                    peak = Math.Max(peak, n);
                float step = (float)(right - left) / histogram.Length;
                using (Brush bars = new SolidBrush(Color.FromArgb(150, 150, 150)))
                {
                    for (int i = 0; i < histogram.Length; i++)
                    {
                        float h = (float)histogram[i] / peak * (barTop - 2);
                        if (h > 0)
                            g.FillRectangle(bars, left + i * step, barTop - h, Math.Max(1f, step), h);
                    }
                }
            }

            // Palette bar: below the span the coldest colour, above it the hottest.
            if (palette != null)
            {
                Color cold = palette.GetPixel(0, palette.Height / 2);
                Color hot = palette.GetPixel(palette.Width - 1, palette.Height / 2);
                using (Brush b = new SolidBrush(cold))
                    g.FillRectangle(b, left, barTop, Math.Max(0, xMin - left), BarHeight);
                using (Brush b = new SolidBrush(hot))
                    g.FillRectangle(b, xMax, barTop, Math.Max(0, right - xMax), BarHeight);
                if (xMax > xMin)
                    g.DrawImage(palette, new Rectangle(xMin, barTop, xMax - xMin, BarHeight), new Rectangle(0, 0, palette.Width, palette.Height), GraphicsUnit.Pixel);
            }
            g.DrawRectangle(Pens.Gray, left, barTop, right - left, BarHeight);

            // The two sliders and their temperatures.
            DrawSlider(g, xMin, barTop + BarHeight + 1);
            DrawSlider(g, xMax, barTop + BarHeight + 1);
            using (Brush text = new SolidBrush(ForeColor))
            {
                g.DrawString(minNow.ToString("0.0"), Font, text, left, 0);
                string max = maxNow.ToString("0.0");
                g.DrawString(max, Font, text, right - g.MeasureString(max, Font).Width, 0);
            }
        }

        static void DrawSlider(Graphics g, int x, int top)
        {
            Point[] triangle = { new Point(x, top), new Point(x + 5, top + SliderHeight - 1), new Point(x - 5, top + SliderHeight - 1) };
            g.FillPolygon(Brushes.White, triangle);
            g.DrawPolygon(Pens.Black, triangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            int dMin = Math.Abs(e.X - XOf(minNow)), dMax = Math.Abs(e.X - XOf(maxNow));
            // The nearer slider is taken; where both sit together, the side of the click decides.
            if (dMin < dMax || (dMin == dMax && e.X < XOf(minNow)))
                dragging = 1;
            else
                dragging = 2;
            Follow(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging != 0)
                Follow(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragging == 0)
                return;
            Follow(e.X);
            dragging = 0;
            if (SpanChanged != null)
                SpanChanged(this, maxNow, minNow);
        }

        void Follow(int x)
        {
            float t = TempOf(x);
            if (dragging == 1)
                minNow = Math.Min(t, maxNow);
            else if (dragging == 2)
                maxNow = Math.Max(t, minNow);
            Invalidate();
        }
    }
}
