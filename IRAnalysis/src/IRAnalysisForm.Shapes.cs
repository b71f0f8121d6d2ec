using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// Measurement shapes and free labels of the picture: each shape gets its outline, its name
    /// tag, marks on its hottest and coldest point and a line in the measurement grid.
    /// </summary>
    public partial class IRAnalysisForm : AnalysisForm
    {
        #region 添加图形
        public void AddPoint(Point p, float temp)
        {
            ShapeSet s = NewShape(SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT, "S", mshapeSets.newSpotNo(), p, Point.Empty, temp, temp, temp);
            s.label.SetLocation(s.shape.Location);
            s.dataNo = AddShapeLine(s.name, temp.ToString(floatFormat), null);
            mshapeSets.spotList.Add(s);
        }

        public void AddLine(Point p1, Point p2, float avg, Point maxPt, float max, Point minPt, float min)
        {
            ShapeSet s = NewShape(SDK_SHAPE_TYPE.SDK_SHAPEID_LINE, "L", mshapeSets.newLineNo(), p1, p2, avg, max, min);
            // The tag goes on the upper end, or on the left end of a level line.
            s.label.SetLocation(p1.Y < p2.Y || (p1.Y == p2.Y && p1.X < p2.X) ? p1 : p2);
            AddMarks(s, maxPt, minPt);
            mshapeSets.lineList.Add(s);
        }

        public void AddRect(Point p1, Point p2, float avg, Point maxPt, float max, Point minPt, float min)
        {
            ShapeSet s = NewShape(SDK_SHAPE_TYPE.SDK_SHAPEID_BOX, "R", mshapeSets.newRectNo(), p1, p2, avg, max, min);
            s.label.SetLocation(s.shape.Location);
            AddMarks(s, maxPt, minPt);
            mshapeSets.rectList.Add(s);
        }

        public void AddElipse(Point p1, Point p2, float avg, Point maxPt, float max, Point minPt, float min)
        {
            ShapeSet s = NewShape(SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE, "E", mshapeSets.newEllipseNo(), p1, p2, avg, max, min);
            s.label.SetLocation(s.shape.Location);
            AddMarks(s, maxPt, minPt);
            mshapeSets.ellipseList.Add(s);
        }

        public void AddPloygon(List<Point> points, float max, Point maxPt, float min, Point minPt, float avg)
        {
            ShapeSet s = new ShapeSet();
            s.pointList = points;
            s.pointCount = points.Count;
            s.shape = new ShapeControl(SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON, m_ShapePen, bmpPoint);
            s.shape.pointList = points;
            s = NewShape(s, SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON, "P", mshapeSets.newPolygonNo(), points[0], points[0], avg, max, min);
            // The tag goes on the topmost vertex.
            Point top = points[0];
            foreach (Point p in points)
            {
                if (p.Y < top.Y)
                {
                    top = p;
                }
            }
            s.label.SetLocation(top);
            AddMarks(s, maxPt, minPt);
            mshapeSets.polygonList.Add(s);
        }

        private ShapeSet NewShape(SDK_SHAPE_TYPE type, string prefix, int no, Point p1, Point p2, float avg, float max, float min)
        {
            ShapeSet s = new ShapeSet();
            s.shape = new ShapeControl(type, m_ShapePen, bmpPoint);
            return NewShape(s, type, prefix, no, p1, p2, avg, max, min);
        }

        /// <summary>
        /// Fills s, places its outline and name tag on the picture and offers its name to the
        /// delta editor.
        /// </summary>
        private ShapeSet NewShape(ShapeSet s, SDK_SHAPE_TYPE type, string prefix, int no, Point p1, Point p2, float avg, float max, float min)
        {
            s.type = type;
            s.no = no;
            s.name = prefix + no;
            s.point1 = p1;
            s.point2 = p2;
            s.tempAvr = avg;
            s.tempMax = max;
            s.tempMin = min;
            s.shape.SetLocation(p1, p2);
            pictureBox1.Controls.Add(s.shape);
            s.label = new LabelControl(new Font("Arial", 9), Color.White, Color.FromArgb(50, 50, 50));
            s.label.Text = s.name;
            pictureBox1.Controls.Add(s.label);
            s.label.BringToFront();
            comboBoxP1Name.Items.Add(s.name);
            comboBoxP2Name.Items.Add(s.name);
            return s;
        }

        /// <summary>
        /// Marks on the hottest and coldest point, and the grid line with max, min and average.
        /// </summary>
        private void AddMarks(ShapeSet s, Point maxPt, Point minPt)
        {
            s.markMax = new TempMarkControl(bmpMaxTemp, true);
            s.markMax.SetLocation(maxPt);
            s.markMin = new TempMarkControl(bmpMinTemp, false);
            s.markMin.SetLocation(minPt);
            pictureBox1.Controls.Add(s.markMax);
            pictureBox1.Controls.Add(s.markMin);
            s.markMax.BringToFront();
            s.markMin.BringToFront();
            List<SubData> subs = new List<SubData>();
            subs.Add(new SubData("max", s.tempMax.ToString(floatFormat)));
            subs.Add(new SubData("min", s.tempMin.ToString(floatFormat)));
            subs.Add(new SubData("avg", s.tempAvr.ToString(floatFormat)));
            s.dataNo = AddShapeLine(s.name, "", subs);
        }

        private int AddShapeLine(string name, string value, List<SubData> subs)
        {
            int no = dataGridShapes.newDataNo();
            dataGridShapes.AddData(no, name, value, subs);
            return no;
        }
        #endregion

        #region 标签
        /// <summary>
        /// Opens the label editor at pt (picture coordinates) for a new label.
        /// </summary>
        public void AddLabel(Point pt)
        {
            changeLabelNo = -1;
            pureLabelEdit.ShowEdit(new Point(pt.X + pictureBox1.Left, pt.Y + pictureBox1.Top), "");
        }

        /// <summary>
        /// Opens the label editor on label no with its text.
        /// </summary>
        public void ChangeLibel(int no)
        {
            PureLabel label = FindLabel(no);
            if (label == null)
            {
                return;
            }
            changeLabelNo = no;
            pureLabelEdit.ShowEdit(new Point(label.Left + pictureBox1.Left, label.Top + pictureBox1.Top), label.labelText);
        }

        public void DelLabel(int no)
        {
            PureLabel label = FindLabel(no);
            if (label == null)
            {
                return;
            }
            mlabels.Remove(label);
            pictureBox1.Controls.Remove(label);
            label.Dispose();
        }

        private PureLabel FindLabel(int no)
        {
            return mlabels == null ? null : mlabels.Find(t => t.no == no);
        }

        /// <summary>
        /// The editor's text becomes a new label where the editor stood, or the new text of the
        /// label being changed; an empty text adds nothing.
        /// </summary>
        private void pureLabelControl1_AfterOK(object sender, EventArgs e)
        {
            string text = pureLabelEdit.LabelText;
            PureLabel label = FindLabel(changeLabelNo);
            changeLabelNo = -1;
            if (text.Trim().Length == 0)
            {
                return;
            }
            if (label == null)
            {
                if (mlabels == null)
                {
                    mlabels = new List<PureLabel>();
                }
                int no = 1;
                foreach (PureLabel l in mlabels)
                {
                    no = Math.Max(no, l.no + 1);
                }
                label = new PureLabel(this, pictureBox1, no);
                mlabels.Add(label);
                label.Location = new Point(pureLabelEdit.Left - pictureBox1.Left, pureLabelEdit.Top - pictureBox1.Top);
            }
            label.setText(text, pureLabelEdit.LabelFont, pureLabelEdit.LabelColor);
            label.BringToFront();
        }

        private void pureLabelControl1_AfterCancel(object sender, EventArgs e)
        {
            changeLabelNo = -1;
        }
        #endregion

        #region 温差与温宽
        /// <summary>
        /// Joins the measurement grid (a click on a delta line opens the delta editor) and the
        /// span slider to the window once Init has made them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (dataGridShapes != null)
            {
                dataGridShapes.DataClick += dataGridShapes_DataClick;
            }
            if (SliderControl != null)
            {
                SliderControl.SpanChanged += SliderControl_SpanChanged;
            }
            base.OnLoad(e);
        }

        private void dataGridShapes_DataClick(object sender, Data data)
        {
            if (data == null || !data.isDelta)
            {
                return;
            }
            // The choices are set while the editor is hidden, so its handlers leave the line as
            // it is until the user picks.
            panelDeltaEdit.Visible = false;
            curDeltaDataNo = data.no;
            curDeltaParam1 = curDeltaParam2 = null;
            comboBoxP1Name.SelectedIndex = -1;
            comboBoxP2Name.SelectedIndex = -1;
            comboBoxP1Value.Visible = comboBoxP2Value.Visible = false;
            TextBoxReferValue.Visible = false;
            panelDeltaEdit.Visible = true;
            panelDeltaEdit.BringToFront();
            // The measurement panel scrolls back to the editor, should it be scrolled past it.
            panelTopRight.ScrollControlIntoView(panelDeltaEdit);
        }

        /// <summary>
        /// A span set with the sliders: the span texts follow, the span is no longer automatic
        /// and the picture is drawn again in it.
        /// </summary>
        private void SliderControl_SpanChanged(object sender, float maxNow, float minNow)
        {
            isAutoTempSpan = false;
            spanMaxNow = maxNow;
            spanMinNow = minNow;
            ShowSpanText();
            ChangeSpan();
        }

        /// <summary>
        /// Sets the span through the SDK (SDK_DATAID_AGC: automatic, or manual from spanMinNow to
        /// spanMaxNow in degrees C) and fetches the picture again, as ChangePalette does.
        /// </summary>
        private void ChangeSpan()
        {
            if (IntPtr.Zero == m_sdkhandle) return;
            SDK_AGC agc = new SDK_AGC { isAuto = isAutoTempSpan ? 1 : 0, maxtemp = spanMaxNow, mintemp = spanMinNow };
            SDK_DATA data = new SDK_DATA { enType = SDK_DATA_TYPE.SDK_DATAID_AGC, pvData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SDK_AGC))) };
            Marshal.StructureToPtr(agc, data.pvData, false);
            int ret = IRAInterface.IR_SDK_DataOption(m_sdkhandle, ref data, 1);
            Marshal.FreeHGlobal(data.pvData);
            if (ret == 0)
            {
                m_bitmap = GetIRImage();
                pictureBox1.Image = m_bitmap;
            }
        }

        private void ShowSpanText()
        {
            float max = spanMaxNow, min = spanMinNow, unused = 0;
            ShapeTempTransverter(tempUnit, ref max, ref min, ref unused);
            textBoxSpanMaxNow.Text = max.ToString("#.0") + tempUnit;
            textBoxSpanMinNow.Text = min.ToString("#.0") + tempUnit;
        }
        #endregion
    }

    /// <summary>
    /// The Win32 RECT of the gdi32 GetBoundsRect declaration of the analysis windows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DRAWRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// The Win32 POINT of the gdi32 CreatePolygonRgn declaration of the analysis windows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DRAWPOINT
    {
        public int x;
        public int y;
    }
}
