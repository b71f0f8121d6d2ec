using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// Measurements of the TIFF window: picture/raw coordinates, temperatures of the shapes taken
    /// from the temperature matrix, the shapes with their tags, marks and grid lines, free labels,
    /// moving the shapes with the picture, zoom, saving the picture and the window's own handlers.
    /// </summary>
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        #region 坐标
        /// <summary>
        /// Raw cells per picture pixel. The picture keeps the image's aspect, so one scale serves
        /// both axes; taken long side to long side, it holds while the shown size is turned ahead
        /// of the matrix (RotateShapes).
        /// </summary>
        private double RealPerPic
        {
            get { return (double)Math.Max(irRawDataWidth, irRawDataHeight) / Math.Max(imgShowWidth, imgShowHeight); }
        }

        private int picXtoRealX(int x)
        {
            return (int)Math.Round(x * RealPerPic);
        }

        private int picYtoRealY(int y)
        {
            return (int)Math.Round(y * RealPerPic);
        }

        private Point picToRealPoint(Point p)
        {
            return new Point(picXtoRealX(p.X), picYtoRealY(p.Y));
        }

        private Point realToPicPoint(Point p)
        {
            return new Point((int)Math.Round(p.X / RealPerPic), (int)Math.Round(p.Y / RealPerPic));
        }

        private Bitmap GetVisualImageYoseen(Bitmap bitmap, bool isfirst = false)
        {
            return GetVisualImageQuareren(bitmap, isfirst);
        }

        /// <summary>
        /// An independent copy (null for null), so the view bitmaps can be rotated or disposed on
        /// their own. Cloned, not drawn: under Mono a bitmap drawn on keeps showing its drawing
        /// when it is only mirrored (RotateNoneFlipX/Y), a cloned one takes the mirror.
        /// </summary>
        private Bitmap CopyBitmep(Bitmap bitmap)
        {
            return bitmap == null ? null : bitmap.Clone(new Rectangle(Point.Empty, bitmap.Size), bitmap.PixelFormat);
        }
        #endregion

        #region 温度
        /// <summary>
        /// A temperature of the matrix (in the file's unit) in the unit the host asked for. While
        /// the window opens, OpenFileTif converts what it reads itself, so the value stays as it is.
        /// </summary>
        private float ShownTemp(float t)
        {
            if (is_init || tempUnit < (int)TiffextDll.TiffextApi.TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS || tempUnit > (int)TiffextDll.TiffextApi.TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN)
            {
                return t;
            }
            float c = tempUnit == 2 ? TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, t) : tempUnit == 3 ? TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, t) : t;
            if ("℉".Equals(tempUnitStr))
            {
                return tempUnit == 2 ? t : TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, c);
            }
            if ("K".Equals(tempUnitStr))
            {
                return tempUnit == 3 ? t : TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, c);
            }
            return c;
        }

        private bool getPointTemp(int x, int y, out float f)
        {
            f = float.NaN;
            if (!isIRDataLoaded || m_dataTempMatrix == null || x < 0 || y < 0 || x >= imgShowWidth || y >= imgShowHeight)
            {
                return false;
            }
            Point r = picToRealPoint(new Point(x, y));
            if (r.X >= irRawDataWidth || r.Y >= irRawDataHeight)
            {
                return false;
            }
            f = ShownTemp(m_dataTempMatrix[r.X, r.Y]);
            return true;
        }

        /// <summary>
        /// Values, average, hottest and coldest cell of the given raw cells (those outside the
        /// matrix are skipped); the places come back in picture coordinates.
        /// </summary>
        private bool CellTemps(IEnumerable<Point> cells, out float[] f, out float atemp, out Point pmax, out float tmax, out Point pmin, out float tmin)
        {
            List<float> values = new List<float>();
            atemp = tmax = tmin = float.NaN;
            pmax = pmin = Point.Empty;
            if (isIRDataLoaded && m_dataTempMatrix != null)
            {
                double sum = 0;
                foreach (Point c in cells.Where(c => c.X >= 0 && c.Y >= 0 && c.X < irRawDataWidth && c.Y < irRawDataHeight))
                {
                    float t = m_dataTempMatrix[c.X, c.Y];
                    if (values.Count == 0 || t > tmax) { tmax = t; pmax = c; }
                    if (values.Count == 0 || t < tmin) { tmin = t; pmin = c; }
                    values.Add(t);
                    sum += t;
                }
                if (values.Count > 0)
                {
                    atemp = ShownTemp((float)(sum / values.Count));
                    tmax = ShownTemp(tmax);
                    tmin = ShownTemp(tmin);
                    pmax = realToPicPoint(pmax);
                    pmin = realToPicPoint(pmin);
                }
            }
            f = values.ToArray();
            return values.Count > 0;
        }

        /// <summary>
        /// The raw cells of the w x h picture box at p, from the corner of p to that of its last
        /// pixel, the two corners a box is saved with; with inside, only those whose centre lies
        /// in the shape inside draws within that box.
        /// </summary>
        private IEnumerable<Point> BoxCells(Point p, int w, int h, Func<PointF, RectangleF, bool> inside)
        {
            Point r = picToRealPoint(p);
            RectangleF box = new RectangleF(r.X, r.Y, picXtoRealX(p.X + w - 1) - r.X, picYtoRealY(p.Y + h - 1) - r.Y);
            for (int y = r.Y; y < box.Bottom; y++)
                for (int x = r.X; x < box.Right; x++)
                    if (inside == null || inside(new PointF(x + 0.5f, y + 0.5f), box))
                        yield return new Point(x, y);
        }

        private bool getRectTemp(Point p, int w, int h, out float[] f, out float atemp, out Point pmax, out float tmax, out Point pmin, out float tmin)
        {
            return CellTemps(BoxCells(p, w, h, null), out f, out atemp, out pmax, out tmax, out pmin, out tmin);
        }

        private bool getEllipseTemp(Point p, int w, int h, out float[] f, out float atemp, out Point pmax, out float tmax, out Point pmin, out float tmin)
        {
            Func<PointF, RectangleF, bool> inEllipse = (c, b) =>
                Math.Pow((c.X - b.X - b.Width / 2) / (b.Width / 2), 2) + Math.Pow((c.Y - b.Y - b.Height / 2) / (b.Height / 2), 2) <= 1;
            return CellTemps(BoxCells(p, w, h, inEllipse), out f, out atemp, out pmax, out tmax, out pmin, out tmin);
        }

        /// <summary>
        /// The cells the line from p1 to p2 passes, one per step along its longer axis, both ends
        /// included.
        /// </summary>
        private bool getLineTemp(Point p1, Point p2, out float[] f, out float atemp, out Point pmax, out float tmax, out Point pmin, out float tmin)
        {
            Point a = picToRealPoint(p1), b = picToRealPoint(p2);
            int n = Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
            IEnumerable<Point> cells = Enumerable.Range(0, n + 1).Select(i => n == 0 ? a :
                new Point(a.X + (int)Math.Round((double)(b.X - a.X) * i / n), a.Y + (int)Math.Round((double)(b.Y - a.Y) * i / n)));
            return CellTemps(cells, out f, out atemp, out pmax, out tmax, out pmin, out tmin);
        }

        private bool getPolygonTemp(Point[] pts, out float[] f, out float tmax, out Point pmax, out float tmin, out Point pmin, out float atemp)
        {
            if (pts.Length < 3)
            {
                return CellTemps(new Point[0], out f, out atemp, out pmax, out tmax, out pmin, out tmin);
            }
            Point[] real = pts.Select(picToRealPoint).ToArray();
            int left = real.Min(p => p.X), top = real.Min(p => p.Y);
            IEnumerable<Point> cells = Enumerable.Range(top, real.Max(p => p.Y) - top + 1)
                .SelectMany(y => Enumerable.Range(left, real.Max(p => p.X) - left + 1).Select(x => new Point(x, y)))
                .Where(c => InPolygon(real, c.X + 0.5f, c.Y + 0.5f)).ToList();
            return CellTemps(cells, out f, out atemp, out pmax, out tmax, out pmin, out tmin);
        }

        /// <summary>
        /// The camera coloured the IR frame of the TIFF; this window opens no SDK handle that could
        /// render it again in another palette, so the picture keeps the file's palette.
        /// </summary>
        private bool ChangePalette(byte palette)
        {
            return false;
        }
        #endregion

        #region 图形
        public void AddPoint(Point p, float temp)
        {
            ShapeSet s = AddShape(SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT, "S", mshapeSets.newSpotNo(), p, Point.Empty, null, temp, temp, temp);
            s.dataNo = dataGridShapes.newDataNo();
            dataGridShapes.AddData(s.dataNo, s.name, temp.ToString(floatFormat), null);
            mshapeSets.spotList.Add(s);
        }

        public void AddLine(Point p1, Point p2, float avg, Point maxPt, float max, Point minPt, float min)
        {
            mshapeSets.lineList.Add(AddShape(SDK_SHAPE_TYPE.SDK_SHAPEID_LINE, "L", mshapeSets.newLineNo(), p1, p2, null, avg, max, min, maxPt, minPt));
        }

        public void AddRect(Point p1, Point p2, float avg, Point maxPt, float max, Point minPt, float min)
        {
            mshapeSets.rectList.Add(AddShape(SDK_SHAPE_TYPE.SDK_SHAPEID_BOX, "R", mshapeSets.newRectNo(), p1, p2, null, avg, max, min, maxPt, minPt));
        }

        public void AddElipse(Point p1, Point p2, float avg, Point maxPt, float max, Point minPt, float min)
        {
            mshapeSets.ellipseList.Add(AddShape(SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE, "E", mshapeSets.newEllipseNo(), p1, p2, null, avg, max, min, maxPt, minPt));
        }

        /// <summary>
        /// The caller keeps and clears its own list, so the polygon takes a copy of the vertices.
        /// </summary>
        public void AddPloygon(List<Point> points, float max, Point maxPt, float min, Point minPt, float avg)
        {
            List<Point> pts = new List<Point>(points);
            mshapeSets.polygonList.Add(AddShape(SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON, "P", mshapeSets.newPolygonNo(), pts[0], pts[0], pts, avg, max, min, maxPt, minPt));
        }

        /// <summary>
        /// A shape on the picture with its name tag; all but a spot also get marks on their hottest
        /// and coldest place and a grid line with max, min and average. The name joins the choices
        /// of the delta editor.
        /// </summary>
        private ShapeSet AddShape(SDK_SHAPE_TYPE type, string prefix, int no, Point p1, Point p2, List<Point> pts, float avg, float max, float min, Point? maxPt = null, Point? minPt = null)
        {
            ShapeSet s = new ShapeSet { type = type, no = no, name = prefix + no, point1 = p1, point2 = p2, pointList = pts, pointCount = pts == null ? 0 : pts.Count, tempAvr = avg, tempMax = max, tempMin = min };
            s.shape = new ShapeControl(type, m_ShapePen, bmpPoint);
            s.shape.pointList = pts;
            s.shape.SetLocation(p1, p2);
            s.label = new LabelControl(new Font("Arial", 9), Color.White, Color.Transparent);
            s.label.Text = s.name;
            s.label.SetLocation(TagPlace(s));
            pictureBox1.Controls.Add(s.shape);
            pictureBox1.Controls.Add(s.label);
            s.label.BringToFront();
            if (maxPt.HasValue)
            {
                s.markMax = new TempMarkControl(bmpMaxTemp, true);
                s.markMin = new TempMarkControl(bmpMinTemp, false);
                s.markMax.SetLocation(maxPt.Value);
                s.markMin.SetLocation(minPt.Value);
                pictureBox1.Controls.Add(s.markMax);
                pictureBox1.Controls.Add(s.markMin);
                s.markMax.BringToFront();
                s.markMin.BringToFront();
                s.dataNo = dataGridShapes.newDataNo();
                dataGridShapes.AddData(s.dataNo, s.name, "", new List<SubData> { new SubData("max", max.ToString(floatFormat)), new SubData("min", min.ToString(floatFormat)), new SubData("avg", avg.ToString(floatFormat)) });
            }
            comboBoxP1Name.Items.Add(s.name);
            comboBoxP2Name.Items.Add(s.name);
            return s;
        }

        /// <summary>
        /// Where a shape's name tag goes: the upper (or left) end of a line, the top vertex of a
        /// polygon, the top middle of an ellipse, the top left of the rest.
        /// </summary>
        private Point TagPlace(ShapeSet s)
        {
            switch (s.type)
            {
                case SDK_SHAPE_TYPE.SDK_SHAPEID_LINE:
                    return s.point1.Y < s.point2.Y || (s.point1.Y == s.point2.Y && s.point1.X < s.point2.X) ? s.point1 : s.point2;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON:
                    return s.pointList.OrderBy(p => p.Y).First();
                case SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE:
                    return new Point((s.point1.X + s.point2.X) / 2 - 10, Math.Min(s.point1.Y, s.point2.Y));
                default:
                    return s.shape.Location;
            }
        }

        /// <summary>
        /// Moves every shape, its tag and its marks by map (a point of the picture to its new place;
        /// 1 for a point that stands for its cell, see RotatePoint); a box keeps its corners
        /// top-left and bottom-right, as drawing gives them.
        /// </summary>
        private void MoveShapes(Func<Point, int, Point> map)
        {
            foreach (List<ShapeSet> list in new[] { mshapeSets.spotList, mshapeSets.lineList, mshapeSets.rectList, mshapeSets.ellipseList, mshapeSets.polygonList })
            {
                foreach (ShapeSet s in list)
                {
                    int cell = s.type == SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT || s.type == SDK_SHAPE_TYPE.SDK_SHAPEID_LINE ? 1 : 0;
                    s.point1 = map(s.point1, cell);
                    if (s.type != SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT)
                    {
                        s.point2 = map(s.point2, cell);
                    }
                    if (s.type == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX || s.type == SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE)
                    {
                        pointToPlace(ref s.point1, ref s.point2);
                    }
                    if (s.pointList != null)
                    {
                        s.pointList = s.pointList.ConvertAll(p => map(p, cell));
                        s.shape.pointList = s.pointList;
                    }
                    s.shape.SetLocation(s.point1, s.point2);
                    s.label.SetLocation(TagPlace(s));
                    foreach (TempMarkControl mark in new[] { s.markMax, s.markMin }.Where(m => m != null))
                    {
                        mark.SetLocation(map(mark.point, 1));
                    }
                }
            }
        }

        /// <summary>
        /// A quarter turn clockwise of the shapes, and of the shown size with them, so that turns
        /// in a row (closing the window turns the shapes back) each use the height of their own
        /// turn. The rotate menu sets the shown size afresh after it.
        /// </summary>
        private void RotateShapes()
        {
            MoveShapes(RotatePoint);
            ushort height = imgShowHeight;
            imgShowHeight = imgShowWidth;
            imgShowWidth = height;
        }

        private void FlipYShapes()
        {
            MoveShapes(FlipYPoint);
        }

        /// <summary>
        /// Scales the shapes and the free labels by picRatio / oldRatio after the picture changed
        /// size. The shapes go cell for cell (a cell of the old size, RealPerPic * picRatio /
        /// oldRatio raw cells a pixel, to its place at the new size), so that no turn loses a cell.
        /// </summary>
        private void AdjustShapeLocationAfterPicRatioChanged(double oldRatio)
        {
            double oldPerPic = RealPerPic * picRatio / oldRatio;
            MoveShapes((p, cell) => realToPicPoint(new Point((int)Math.Round(p.X * oldPerPic), (int)Math.Round(p.Y * oldPerPic))));
            foreach (PureLabel label in mlabels ?? new List<PureLabel>())
            {
                label.Location = RatioPoint(oldRatio, picRatio, label.Location);
            }
        }
        #endregion

        #region 标签
        public void AddLabel(Point pt)
        {
            changeLabelNo = -1;
            pureLabelEdit.ShowEdit(new Point(pictureBox1.Left + pt.X, pictureBox1.Top + pt.Y), "");
        }

        public void ChangeLibel(int no)
        {
            PureLabel label = mlabels == null ? null : mlabels.Find(l => l.no == no);
            if (label != null)
            {
                changeLabelNo = no;
                pureLabelEdit.ShowEdit(new Point(pictureBox1.Left + label.Left, pictureBox1.Top + label.Top), label.labelText);
            }
        }

        public void DelLabel(int no)
        {
            PureLabel label = mlabels == null ? null : mlabels.Find(l => l.no == no);
            if (label != null)
            {
                mlabels.Remove(label);
                pictureBox1.Controls.Remove(label);
                label.Dispose();
            }
        }

        /// <summary>
        /// The edited text goes to the label being changed, or becomes a new label where the
        /// editor stood; an empty text changes nothing.
        /// </summary>
        private void pureLabelControl1_AfterOK(object sender, EventArgs e)
        {
            int no = changeLabelNo;
            changeLabelNo = -1;
            string text = pureLabelEdit.LabelText;
            if (text.Trim().Length == 0)
            {
                return;
            }
            if (mlabels == null)
            {
                mlabels = new List<PureLabel>();
            }
            PureLabel label = mlabels.Find(l => l.no == no);
            if (label == null)
            {
                label = new PureLabel(this, pictureBox1, mlabels.Count == 0 ? 1 : mlabels.Max(l => l.no) + 1);
                label.Location = new Point(pureLabelEdit.Left - pictureBox1.Left, pureLabelEdit.Top - pictureBox1.Top);
                mlabels.Add(label);
            }
            label.setText(text, pureLabelEdit.LabelFont, pureLabelEdit.LabelColor);
            label.BringToFront();
        }

        private void pureLabelControl1_AfterCancel(object sender, EventArgs e)
        {
            changeLabelNo = -1;
        }
        #endregion

        #region 窗口
        /// <summary>
        /// A click on a delta line of the grid opens the delta editor on it; the span slider sets
        /// the span texts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (dataGridShapes != null)
            {
                dataGridShapes.DataClick += (s, data) =>
                {
                    if (data == null || !data.isDelta)
                    {
                        return;
                    }
                    panelDeltaEdit.Visible = false;
                    curDeltaDataNo = data.no;
                    curDeltaParam1 = curDeltaParam2 = null;
                    comboBoxP1Name.SelectedIndex = -1;
                    comboBoxP2Name.SelectedIndex = -1;
                    comboBoxP1Value.Visible = comboBoxP2Value.Visible = TextBoxReferValue.Visible = false;
                    panelDeltaEdit.Visible = true;
                    panelDeltaEdit.BringToFront();
                    // The measurement panel scrolls back to the editor, should it be scrolled past it.
                    panelTopRight.ScrollControlIntoView(panelDeltaEdit);
                };
            }
            if (SliderControl != null)
            {
                SliderControl.SpanChanged += SliderControl_SpanChanged;
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// A span set with the sliders (in the shown unit, as the slider's range): the span texts
        /// follow and the span is no longer automatic.
        /// </summary>
        private void SliderControl_SpanChanged(object sender, float maxNow, float minNow)
        {
            isAutoTempSpan = false;
            spanMaxNow = maxNow;
            spanMinNow = minNow;
            textBoxSpanMaxNow.Text = maxNow.ToString("#.0") + tempUnitStr;
            textBoxSpanMinNow.Text = minNow.ToString("#.0") + tempUnitStr;
        }

        /// <summary>
        /// Back to the span of the file: its lowest and highest temperature.
        /// </summary>
        private void buttonAutoSpan_Click(object sender, EventArgs e)
        {
            if (!isIRDataLoaded || SliderControl == null)
            {
                return;
            }
            isAutoTempSpan = true;
            spanMaxNow = maxTemp;
            spanMinNow = minTemp;
            textBoxSpanMaxNow.Text = maxTemp.ToString("#.0") + tempUnitStr;
            textBoxSpanMinNow.Text = minTemp.ToString("#.0") + tempUnitStr;
            SliderControl.SetSlide(maxSpanTemp, minSpanTemp, spanMaxNow, spanMinNow, ref histogram, curPalleteIndex);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            PaintGradient(panel1, e.Graphics);
        }

        /// <summary>
        /// 1:1, the image at the size of the file (turned with it).
        /// </summary>
        private void MenuItemZoomSource_Click(object sender, EventArgs e)
        {
            bool turned = m_RotFlip.Rotate == 90 || m_RotFlip.Rotate == 270;
            ShowAtSize(turned ? imgHeightFromFile : imgWidthFromFile, turned ? imgWidthFromFile : imgHeightFromFile);
        }

        /// <summary>
        /// Fit, the image as large as the picture panel takes it, keeping its aspect.
        /// </summary>
        private void MenuItemZoomScreen_Click(object sender, EventArgs e)
        {
            if (imgShowWidth == 0 || imgShowHeight == 0)
            {
                return;
            }
            Size room = pictureBox1.Parent.ClientSize;
            double ratio = Math.Min((double)room.Width / imgShowWidth, (double)room.Height / imgShowHeight);
            ShowAtSize((int)(imgShowWidth * ratio), (int)(imgShowHeight * ratio));
        }

        /// <summary>
        /// Shows the current view again at width x height; the shapes and labels scale with it.
        /// </summary>
        private void ShowAtSize(int width, int height)
        {
            Bitmap source = image_model == 4 ? vi_bitmap : image_model == 9 ? shoot_bitmap : ir_bitmap;
            if (source == null || width <= 0 || height <= 0 || imgShowWidth == 0)
            {
                return;
            }
            picRatio = (double)width / imgShowWidth;
            imgShowWidth = (ushort)width;
            imgShowHeight = (ushort)height;
            pictureBox1.Size = new Size(width, height);
            m_bitmap = GetVisualImageAdapter(CopyBitmep(source), false);
            pictureBox1.Image = m_bitmap;
            CenterizePicturebox();
            AdjustShapeLocationAfterPicRatioChanged(1);
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Saves the picture as shown, with the free labels and the shapes, as JPEG, PNG or BMP.
        /// </summary>
        private void buttonSavePictureAs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "JPEG|*.jpg|PNG|*.png|BMP|*.bmp", FileName = Path.GetFileNameWithoutExtension(labelFileName.Text) })
            {
                if (pictureBox1.Image != null && dialog.ShowDialog() == DialogResult.OK)
                {
                    SavePicture(dialog.FileName, pictureBox1, mlabels, mshapeSets);
                }
            }
        }

        /// <summary>
        /// However the window closes, its timers stop.
        /// </summary>
        private void IRAnalysisForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerDeltaEditClose.Stop();
            if (reportTimer != null)
            {
                reportTimer.Stop();
            }
        }
        #endregion
    }
}
