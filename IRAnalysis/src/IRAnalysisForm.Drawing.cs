using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AnalysisSDKAdapter;

namespace IRAnalysis
{
    /// <summary>
    /// The handlers the designer wires and the members the other parts call that no other file
    /// of this form holds: drawing the measurement tools on the picture, labels, palette menu,
    /// zoom, saving the picture and the borderless window chrome.
    /// </summary>
    public partial class IRAnalysisForm : AnalysisForm
    {
        #region 画图鼠标事件
        /// <summary>
        /// A double-click closes the polygon being drawn; with fewer than three points the tool
        /// is dropped.
        /// </summary>
        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON && e.Button == MouseButtons.Left)
            {
                EndPolygon();
            }
        }

        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT)
            {
                float temp = float.NaN;
                getPointTemp(e.X, e.Y, ref temp);
                AddPoint(e.Location, temp);
                EndTool();
            }
            else if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_LABEL)
            {
                // The editor is pulled back inside the panel when it would run past its right edge.
                Point pt = e.Location;
                if (pureLabelEdit.Width + pt.X > panelPicture.Width)
                {
                    pt.X = panelPicture.Width - pureLabelEdit.Width - 5;
                }
                AddLabel(pt);
                EndTool();
            }
            else if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON && e.Button != MouseButtons.Right)
            {
                pointList.Add(e.Location);
                DrawPolygonPreview(pointList);
            }
        }

        /// <summary>
        /// The right button closes a polygon or drops any other tool; the left button starts a
        /// box, ellipse or line.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
                {
                    EndPolygon();
                }
                else
                {
                    EndTool();
                    RestorePicture();
                    return;
                }
            }
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX || m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE ||
                m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_LINE)
            {
                m_MouseDownPoint = e.Location;
            }
        }

        /// <summary>
        /// Leaving the picture abandons a polygon in progress.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                pointList.Clear();
                EndTool();
                RestorePicture();
            }
        }

        /// <summary>
        /// Rubber band of the shape being drawn, painted straight on the control so that the
        /// next Refresh wipes it.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                List<Point> pl = new List<Point>(pointList);
                pl.Add(e.Location);
                DrawPolygonPreview(pl);
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Rectangle rect = new Rectangle(Math.Min(e.X, m_MouseDownPoint.X), Math.Min(e.Y, m_MouseDownPoint.Y),
                Math.Abs(e.X - m_MouseDownPoint.X), Math.Abs(e.Y - m_MouseDownPoint.Y));
            switch (m_curShapeType)
            {
                case SDK_SHAPE_TYPE.SDK_SHAPEID_BOX:
                    pictureBox1.Refresh();
                    using (Graphics g = pictureBox1.CreateGraphics()) g.DrawRectangle(m_ShapePen, rect);
                    break;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE:
                    pictureBox1.Refresh();
                    using (Graphics g = pictureBox1.CreateGraphics())
                    {
                        g.DrawRectangle(m_DashPen, rect);
                        g.DrawEllipse(m_ShapePen, rect);
                    }
                    break;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_LINE:
                    pictureBox1.Refresh();
                    using (Graphics g = pictureBox1.CreateGraphics()) g.DrawLine(m_ShapePen, m_MouseDownPoint, e.Location);
                    break;
            }
        }

        /// <summary>
        /// Releasing the button gives the picture its image back (a polygon goes on until it is
        /// closed) and ends a box, ellipse or line: the temperatures under the shape are read and
        /// the shape is added.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                return;
            }
            RestorePicture();
            if (m_curShapeType != SDK_SHAPE_TYPE.SDK_SHAPEID_BOX && m_curShapeType != SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE &&
                m_curShapeType != SDK_SHAPE_TYPE.SDK_SHAPEID_LINE)
            {
                return;
            }

            float avg = float.NaN, max = float.NaN, min = float.NaN;
            Point pmax = Point.Empty, pmin = Point.Empty;
            Point p1 = m_MouseDownPoint, p2 = e.Location;
            Point topLeft = new Point(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y));
            // Both end pixels count, so a click without a drag gives 1 x 1 and adds nothing.
            int width = Math.Abs(p1.X - p2.X) + 1;
            int height = Math.Abs(p1.Y - p2.Y) + 1;
            SDK_SHAPE_TYPE type = m_curShapeType;
            EndTool();
            if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_LINE)
            {
                if (width == 1 && height == 1)
                {
                    return;
                }
                float[] values = new float[width + height];
                getLineTemp(p1, p2, ref values, ref avg, ref pmax, ref max, ref pmin, ref min);
                AddLine(p1, p2, avg, pmax, max, pmin, min);
            }
            else
            {
                if (width < 2 || height < 2)
                {
                    return;
                }
                float[] values = new float[width * height];
                Point bottomRight = new Point(Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
                if (type == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX)
                {
                    getRectTemp(topLeft, width, height, ref values, ref avg, ref pmax, ref max, ref pmin, ref min);
                    AddRect(topLeft, bottomRight, avg, pmax, max, pmin, min);
                }
                else
                {
                    getEllipseTemp(topLeft, width, height, ref values, ref avg, ref pmax, ref max, ref pmin, ref min);
                    AddElipse(topLeft, bottomRight, avg, pmax, max, pmin, min);
                }
            }
            pictureBox1.Refresh();
        }

        private void DrawPolygonPreview(List<Point> pl)
        {
            if (pl.Count < 2)
            {
                return;
            }
            pictureBox1.Refresh();
            using (Graphics g = pictureBox1.CreateGraphics())
            using (Pen pen = new Pen(Color.FromArgb(200, Color.White)))
            {
                if (pl.Count > 2)
                {
                    g.DrawPolygon(pen, pl.ToArray());
                }
                else
                {
                    g.DrawLine(pen, pl[0], pl[1]);
                }
            }
        }

        /// <summary>
        /// Adds the polygon drawn so far when it has at least three points, then drops the tool.
        /// </summary>
        private void EndPolygon()
        {
            RestorePicture();
            if (pointList.Count > 2)
            {
                float max = float.NaN, min = float.NaN, avg = float.NaN;
                Point pmax = Point.Empty, pmin = Point.Empty;
                float[] values = new float[0];
                getPolygonTemp(pointList.ToArray(), ref values, ref max, ref pmax, ref min, ref pmin, ref avg);
                AddPloygon(new List<Point>(pointList), max, pmax, min, pmin, avg);
            }
            pointList.Clear();
            EndTool();
            pictureBox1.Refresh();
        }

        private void EndTool()
        {
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
            pictureBox1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Undoes darw_pic_base: the screen grab under the rubber band is dropped, the picture
        /// shows its image again and the shape controls come back.
        /// </summary>
        private void RestorePicture()
        {
            if (pictureBox1.Image != null && pictureBox1.Image != m_bitmap)
            {
                Image grab = pictureBox1.Image;
                pictureBox1.Image = m_bitmap;
                grab.Dispose();
            }
            if (cs != null)
            {
                pictureBox1.Controls.AddRange(cs);
                cs = null;
            }
        }

        /// <summary>
        /// While a shape is being drawn, the picture shows a screen grab of itself with its shape
        /// controls, which are taken off, so the rubber band can be redrawn over plain pixels.
        /// </summary>
        private void darw_pic_base()
        {
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }
            cutImage = CopyControlImage(pictureBox1);
            if (cs == null)
            {
                cs = new Control[pictureBox1.Controls.Count];
                pictureBox1.Controls.CopyTo(cs, 0);
                pictureBox1.Controls.Clear();
            }
            if (cutImage != null)
            {
                pictureBox1.Image = cutImage;
                cutImage = null;
            }
            pictureBox1.Refresh();
        }

        #endregion

        #region 多边形温度
        /// <summary>
        /// Statistics over the grid cells whose centres lie inside the polygon pts (picture
        /// coordinates). Values are returned in the display unit and the extremes' places in
        /// picture coordinates. False when no temperatures are loaded or no cell is inside.
        /// </summary>
        private bool getPolygonTemp(Point[] pts, ref float[] f, ref float tmax, ref Point pmax, ref float tmin, ref Point pmin, ref float atemp)
        {
            if (!isIRDataLoaded || pts.Length < 3)
            {
                return false;
            }
            Point[] real = Array.ConvertAll(pts, p => picPoint2RealPoint(p));
            List<float> values = new List<float>();
            float sum = 0;
            int x0 = Math.Max(0, real.Min(p => p.X)), x1 = Math.Min(irRawDataWidth - 1, real.Max(p => p.X));
            int y0 = Math.Max(0, real.Min(p => p.Y)), y1 = Math.Min(irRawDataHeight - 1, real.Max(p => p.Y));
            for (int y = y0; y <= y1; y++)
            {
                for (int x = x0; x <= x1; x++)
                {
                    if (!InPolygon(real, x + 0.5f, y + 0.5f))
                    {
                        continue;
                    }
                    float data = m_dataTempMatrix[x, y];
                    if (values.Count == 0 || data > tmax)
                    {
                        tmax = data;
                        pmax = new Point(x, y);
                    }
                    if (values.Count == 0 || data < tmin)
                    {
                        tmin = data;
                        pmin = new Point(x, y);
                    }
                    values.Add(data);
                    sum += data;
                }
            }
            if (values.Count == 0)
            {
                return false;
            }
            f = values.ToArray();
            atemp = sum / values.Count;
            pmax = realPoint2PicPoint(pmax);
            pmin = realPoint2PicPoint(pmin);
            ShapeTempTransverter(tempUnit, ref tmax, ref tmin, ref atemp);
            return true;
        }
        #endregion

        #region 工具栏
        private void buttonDelta_Click(object sender, EventArgs e)
        {
            this.dataGridShapes.AddDelta();
        }

        private void buttonRotate_Click(object sender, EventArgs e)
        {
            EndTool();
            contextMenuStripRotate.Show((Button)sender, new Point(buttonSelect.Width, buttonSelect.Height - 23));
        }

        private void buttonZoom_Click(object sender, EventArgs e)
        {
            EndTool();
            contextMenuStripZoom.Show((Button)sender, new Point(buttonSelect.Width, buttonSelect.Height - 23));
        }

        /// <summary>
        /// 1:1: the picture takes the image's own size (turned with the image), centred in the
        /// panel, and the shapes follow.
        /// </summary>
        private void MenuItemZoomSource_Click(object sender, EventArgs e)
        {
            bool turned = m_RotFlip.Rotate == 90 || m_RotFlip.Rotate == 270;
            ShowAtSize(turned ? imgHeightFromFile : imgWidthFromFile, turned ? imgWidthFromFile : imgHeightFromFile);
        }

        /// <summary>
        /// Fit: the picture fills the panel keeping the image's aspect ratio.
        /// </summary>
        private void MenuItemZoomScreen_Click(object sender, EventArgs e)
        {
            if (m_bitmap == null || imgShowWidth == 0 || imgShowHeight == 0)
            {
                return;
            }
            Size panel = pictureBox1.Parent.ClientSize;
            double ratio = Math.Min((double)panel.Width / imgShowWidth, (double)panel.Height / imgShowHeight);
            ShowAtSize((int)(imgShowWidth * ratio), (int)(imgShowHeight * ratio));
        }

        /// <summary>
        /// Renders the picture again at width x height and moves the shapes and labels by the
        /// change of scale.
        /// </summary>
        private void ShowAtSize(int width, int height)
        {
            if (m_bitmap == null || width <= 0 || height <= 0 || imgShowWidth == 0)
            {
                return;
            }
            double oldRatio = picRatio;
            picRatio = picRatio * width / imgShowWidth;
            imgShowWidth = (ushort)width;
            imgShowHeight = (ushort)height;
            pictureBox1.Size = new Size(width, height);
            Bitmap old = m_bitmap;
            if (m_sdkhandle != IntPtr.Zero)
            {
                m_bitmap = GetIRImage();
            }
            else if (isIRDataLoaded)
            {
                Bitmap b = null;
                SDKAdapter.GetImg(filename, _mFileType, ref b);
                m_bitmap = GetVisualImageAdapter(b, false);
            }
            else
            {
                m_bitmap = GetVisualImage(false);
            }
            pictureBox1.Image = m_bitmap;
            if (old != null && old != m_bitmap)
            {
                old.Dispose();
            }
            CenterizePicturebox();
            AdjustShapeLocationAfterPicRatioChanged(oldRatio);
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Saves the picture as it is shown, with the free labels and the measurement shapes,
        /// to an image file the user chooses.
        /// </summary>
        private void buttonSavePictureAs_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image == null)
            {
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "JPEG|*.jpg|PNG|*.png|BMP|*.bmp";
                dialog.FileName = Path.GetFileNameWithoutExtension(labelFileName.Text);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                SavePicture(dialog.FileName, pictureBox1, mlabels, mshapeSets);
            }
        }

        /// <summary>
        /// Auto span: the span goes back to the data's own lowest and highest temperature, in the
        /// SDK too, and the picture is drawn again in it.
        /// </summary>
        private void buttonAutoSpan_Click(object sender, EventArgs e)
        {
            if (!isIRDataLoaded)
            {
                return;
            }
            isAutoTempSpan = true;
            spanMaxNow = maxTemp;
            spanMinNow = minTemp;
            ShowSpanText();
            SliderControl.SetSlide(maxSpanTemp, minSpanTemp, spanMaxNow, spanMinNow, ref histogram, curPalleteIndex);
            ChangeSpan();
        }

        /// <summary>
        /// A palette chosen from the menu is ticked, drawn on the palette button and, when the SDK
        /// takes it, the image is rendered again with it.
        /// </summary>
        private void MenuItemColorPallete_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            byte index = byte.Parse(item.Tag.ToString());
            foreach (ToolStripItem other in contextMenuPallete.Items)
            {
                ((ToolStripMenuItem)other).Checked = other == item;
            }
            buttonPallete.BackgroundImage = palleteBitmaps[index];
            if (ChangePalette(index))
            {
                pictureBoxPaletteStand.Image = palleteBitmaps[index];
                SliderControl.DrawPallete(index);
                curPalleteIndex = index;
            }
        }

        /// <summary>
        /// The palette bar of a file that carries its palette as a picture: the picture scaled to
        /// the palette box.
        /// </summary>
        private Bitmap DrawPalleteArticle(Bitmap pallete)
        {
            if (pallete == null)
            {
                return null;
            }
            Size size = pictureBoxPaletteStand.ClientSize;
            Bitmap bar = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (Graphics g = Graphics.FromImage(bar))
            {
                g.InterpolationMode = InterpolationMode.High;
                g.DrawImage(pallete, new Rectangle(Point.Empty, bar.Size));
            }
            return bar;
        }

        /// <summary>
        /// Longitude and latitude in degrees as degree-minute-second texts with E/W and N/S.
        /// </summary>
        private string[] conversionCoordinates(double[] coordinates)
        {
            return new string[] { new DoubleDMS(coordinates[0]).ToString(2), new DoubleDMS(coordinates[1]).ToString(1) };
        }

        private void panelRight_ClientSizeChanged(object sender, EventArgs e)
        {
            if (this.dataGridShapes != null)
            {
                this.dataGridShapes.ParentChangeWidth();
            }
        }

        // Two round buttons of the tool panel that no part of the program gives a job; the form
        // keeps them hidden.
        private void button4_Click(object sender, EventArgs e)
        {
        }

        private void button5_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 窗口
        private void panelTopLeft_Paint(object sender, PaintEventArgs e)
        {
            PaintGradient((Control)sender, e.Graphics);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            PaintGradient((Control)sender, e.Graphics);
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                FormLocation = this.Location;
                mouseOffset = Control.MousePosition;
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (isMouseDown)
            {
                Point pt = Control.MousePosition;
                this.Location = new Point(FormLocation.X + pt.X - mouseOffset.X, FormLocation.Y + pt.Y - mouseOffset.Y);
            }
        }

        private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            buttonFormMax_Click(sender, e);
        }

        /// <summary>
        /// Maximised (within the working area) and back; the picture is fitted again.
        /// </summary>
        private void buttonFormMax_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.form_Max_e;
            }
            else
            {
                MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
                WindowState = FormWindowState.Maximized;
                panel_form_max.BackgroundImage = IRAnalysis.Properties.Resources.from_max_e;
            }
            adapt_ToolStripMenuItem.PerformClick();
        }

        private void buttonFormMin_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void buttonCloseForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closing stops the report message timer, removes the mouse hook and releases the SDK handle.
        /// </summary>
        private void IRAnalysisForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (reportTimer != null)
            {
                reportTimer.Stop();
            }
            if (mh != null)
            {
                mh.UnHook();
                mh = null;
            }
            if (m_sdkhandle != IntPtr.Zero)
            {
                IRAInterface.IR_SDK_Detory(ref m_sdkhandle);
                m_sdkhandle = IntPtr.Zero;
            }
        }
        #endregion
    }
}
