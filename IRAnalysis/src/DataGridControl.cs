using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// A titled table of name/value lines, as the analysis windows show their measurements and
    /// the file's parameters, location and image information. A line may hold sub-values (max,
    /// min, average of a shape), each on a row of its own under the line's name. Delta lines show
    /// the difference between two measurements, or between one and the reference value; the
    /// delta editor of the window changes what they subtract through OnDeltaChange and
    /// OnReferValueChange. PaintOnGraphic draws the table into the report picture.
    /// </summary>
    public class DataGridControl : UserControl
    {
        public delegate void DataClickHandler(object sender, Data data);
        /// <summary>
        /// A click on a line (on its name, value or one of its sub-values).
        /// </summary>
        public event DataClickHandler DataClick;

        public List<Data> DataLines = new List<Data>();
        public string title;
        public string unit;
        /// <summary>
        /// Name of the reference value among the choices of the delta editor.
        /// </summary>
        public string referShortName;
        public float referValue = 0f;
        public Font titleFont;
        public Font valueFont;
        public Brush titleBrush;
        public Brush valueBrush;
        public StringFormat nameFormat;
        public StringFormat valueFormat;
        public int rowHeight = 22;

        readonly List<KeyValuePair<Data, int>> rows = new List<KeyValuePair<Data, int>>();

        public DataGridControl(string title, string unit)
        {
            this.title = title;
            this.unit = unit ?? "";
            referShortName = "en".Equals(Thread.CurrentThread.CurrentUICulture.Name) ? "Ref" : "参考值";
            titleFont = new Font("Microsoft YaHei", 9f, FontStyle.Bold);
            valueFont = new Font("Microsoft YaHei", 9f);
            titleBrush = new SolidBrush(Color.White);
            valueBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
            nameFormat = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
            valueFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
            BackColor = Color.FromArgb(50, 50, 50);
            ForeColor = Color.White;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            RefreshGrid();
        }

        /// <summary>
        /// The next free line number: one past the highest in use.
        /// </summary>
        public int newDataNo()
        {
            int max = 0;
            foreach (Data d in DataLines)
                max = Math.Max(max, d.no);
            return max + 1;
        }

        public void AddData(int no, string name, string value)
        {
            AddData(no, name, value, null);
        }

        /// <summary>
        /// Adds a line; subs (may be null) are its sub-values.
        /// </summary>
        public Data AddData(int no, string name, string value, List<SubData> subs)
        {
            Data data = new Data { no = no, name = name, value = value, subs = subs };
            DataLines.Add(data);
            RefreshGrid();
            return data;
        }

        /// <summary>
        /// Adds a delta line: the first measurement (its first value) minus the reference value,
        /// until the delta editor picks others. Returns its number.
        /// </summary>
        public int AddDelta()
        {
            int count = 1;
            foreach (Data d in DataLines)
                if (d.isDelta)
                    count++;
            Data delta = new Data { no = newDataNo(), name = "Δ" + count, isDelta = true };
            Data first = DataLines.Find(t => !t.isDelta);
            if (first != null)
            {
                delta.deltaLineNo[0] = first.no;
                delta.deltaSubIndex[0] = first.subs != null && first.subs.Count > 0 ? 0 : -1;
            }
            DataLines.Add(delta);
            RefreshGrid();
            return delta.no;
        }

        /// <summary>
        /// Sets what slot (0 = first, 1 = second operand) of delta line dataNo measures: line lineNo
        /// (-1 = the reference value), its sub-value subIndex (-1 = the line's own value).
        /// </summary>
        public void OnDeltaChange(int dataNo, int slot, int lineNo, int subIndex)
        {
            Data delta = DataLines.Find(t => t.no == dataNo && t.isDelta);
            if (delta == null || slot < 0 || slot > 1)
                return;
            delta.deltaLineNo[slot] = lineNo;
            delta.deltaSubIndex[slot] = lineNo < 0 ? -1 : subIndex;
            RefreshGrid();
        }

        /// <summary>
        /// A new reference value; every delta line that uses it (dataNo among them) follows.
        /// </summary>
        public void OnReferValueChange(int dataNo, float value)
        {
            referValue = value;
            RefreshGrid();
        }

        /// <summary>
        /// The value of one operand, NaN when it cannot be read.
        /// </summary>
        public float OperandValue(int lineNo, int subIndex)
        {
            if (lineNo < 0)
                return referValue;
            Data line = DataLines.Find(t => t.no == lineNo);
            if (line == null)
                return float.NaN;
            string text = line.value;
            if (subIndex >= 0 && line.subs != null && subIndex < line.subs.Count)
                text = line.subs[subIndex].value;
            return ParseValue(text);
        }

        static float ParseValue(string text)
        {
            if (text == null)
                return float.NaN;
            string sep = Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            Match m = Regex.Match(text, "[-+]?\\d+(" + sep + "\\d+)?");
            float v;
            if (m.Success && float.TryParse(m.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out v))
                return v;
            return float.NaN;
        }

        /// <summary>
        /// Name of an operand as the delta line shows it, e.g. "S1 max" or "Ref".
        /// </summary>
        string OperandName(int lineNo, int subIndex)
        {
            if (lineNo < 0)
                return referShortName;
            Data line = DataLines.Find(t => t.no == lineNo);
            if (line == null)
                return "?";
            if (subIndex >= 0 && line.subs != null && subIndex < line.subs.Count)
                return line.name + " " + line.subs[subIndex].name;
            return line.name;
        }

        /// <summary>
        /// Recomputes the delta lines, lays the rows out and repaints. Call it after changing lines.
        /// </summary>
        public void RefreshGrid()
        {
            foreach (Data d in DataLines)
            {
                if (!d.isDelta)
                    continue;
                float v = OperandValue(d.deltaLineNo[0], d.deltaSubIndex[0]) - OperandValue(d.deltaLineNo[1], d.deltaSubIndex[1]);
                d.value = float.IsNaN(v) ? "--" : v.ToString("0.00");
            }
            rows.Clear();
            foreach (Data d in DataLines)
            {
                if (d.subs != null && d.subs.Count > 0)
                {
                    rows.Add(new KeyValuePair<Data, int>(d, -1));
                    for (int i = 0; i < d.subs.Count; i++)
                        rows.Add(new KeyValuePair<Data, int>(d, i));
                }
                else
                {
                    rows.Add(new KeyValuePair<Data, int>(d, -2));
                }
            }
            Height = (rows.Count + 1) * rowHeight + 1;
            Invalidate();
        }

        public void ParentChangeWidth()
        {
            if (Parent != null)
                Width = Parent.ClientSize.Width - Left;
            Invalidate();
        }

        /// <summary>
        /// The texts of row i: name, value (with unit); kind -1 = a line's title, -2 = a one-value line.
        /// </summary>
        void RowText(int i, out string name, out string value, out bool isTitle)
        {
            Data d = rows[i].Key;
            int sub = rows[i].Value;
            isTitle = sub == -1;
            if (sub == -1)
            {
                name = d.name;
                value = "";
            }
            else if (sub >= 0)
            {
                name = "    " + d.subs[sub].name;
                value = d.subs[sub].value + unit;
            }
            else
            {
                name = d.isDelta ? d.name + "  " + OperandName(d.deltaLineNo[0], d.deltaSubIndex[0]) + " - " + OperandName(d.deltaLineNo[1], d.deltaSubIndex[1]) : d.name;
                value = d.value + (d.isDelta && d.value == "--" ? "" : unit);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Brush head = new SolidBrush(Color.FromArgb(70, 70, 70)))
            using (Pen line = new Pen(Color.FromArgb(80, 80, 80)))
            {
                g.FillRectangle(head, 0, 0, Width, rowHeight);
                g.DrawString(title, titleFont, titleBrush, new RectangleF(4, 0, Width - 8, rowHeight), nameFormat);
                for (int i = 0; i < rows.Count; i++)
                {
                    string name, value;
                    bool isTitle;
                    RowText(i, out name, out value, out isTitle);
                    int y = (i + 1) * rowHeight;
                    g.DrawString(name, isTitle ? titleFont : valueFont, isTitle ? titleBrush : valueBrush, new RectangleF(4, y, Width * 0.6f - 4, rowHeight), nameFormat);
                    g.DrawString(value, valueFont, valueBrush, new RectangleF(Width * 0.4f, y, Width * 0.6f - 4, rowHeight), valueFormat);
                    g.DrawLine(line, 0, y + rowHeight - 1, Width, y + rowHeight - 1);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = e.Y / rowHeight - 1;
            if (i >= 0 && i < rows.Count && DataClick != null)
                DataClick(this, rows[i].Key);
        }

        /// <summary>
        /// Draws the measurement lines (not the title) into a picture, top left, on a dark
        /// translucent ground: the report image. Nothing when there are no lines.
        /// </summary>
        public void PaintOnGraphic(Graphics g)
        {
            if (rows.Count == 0)
                return;
            int nameWidth = 0, valueWidth = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                string name, value;
                bool isTitle;
                RowText(i, out name, out value, out isTitle);
                nameWidth = Math.Max(nameWidth, TextRenderer.MeasureText(name, isTitle ? titleFont : valueFont).Width);
                valueWidth = Math.Max(valueWidth, TextRenderer.MeasureText(value, valueFont).Width);
            }
            int h = TextRenderer.MeasureText("0", valueFont).Height + 2;
            int x = 2, y = 2;
            using (Brush ground = new SolidBrush(Color.FromArgb(120, Color.Black)))
                g.FillRectangle(ground, x, y, nameWidth + valueWidth + 12, rows.Count * h + 4);
            for (int i = 0; i < rows.Count; i++)
            {
                string name, value;
                bool isTitle;
                RowText(i, out name, out value, out isTitle);
                int top = y + 2 + i * h;
                g.DrawString(name, isTitle ? titleFont : valueFont, titleBrush, new RectangleF(x + 4, top, nameWidth, h), nameFormat);
                g.DrawString(value, valueFont, titleBrush, new RectangleF(x + 4 + nameWidth, top, valueWidth + 4, h), valueFormat);
            }
        }
    }
}
