/*
 * Rotates and mirrors the thermal view, and runs the mouse-driven tools that draw measurement
 * shapes on it. Each rotate or flip handler first moves the child controls of pictureBox1 into cs.
 * It then updates m_RotFlip, moves every shape with the cell-based point maps, and rebuilds
 * m_dataTempMatrix the same way, so shapes and temperatures stay on the same cells. Finally it
 * redraws the bitmap and puts the controls back. A tool button sets m_curShapeType and takes a
 * snapshot of the picture as the drawing base. Mouse events then draw a rubber band, and on
 * release or on finishing a polygon they read temperatures and add the shape.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AnalysisSDKAdapter;
using ValvaVik;
using Label = System.Windows.Forms.Label;

#endregion

namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        #region flipShapes


        /// <summary>
        /// 同时翻转所有图形
        /// </summary>
        private void FlipXShapes()
        {
            //点
            foreach (ShapeSet ss in mshapeSets.spotList)
            {
                // A spot stands for the cell it sits on, so it is mirrored with cell 1. With a
                // width of 160 cells, a spot on cell 10 lands on cell 149.
                Point pt = FlipXPoint(ss.point1, 1);

                ss.point1 = pt;
                ss.shape.SetLocation(pt, Point.Empty);
                ss.label.SetLocation(ss.shape.Location);

            }

            //矩形
            foreach (ShapeSet ss1 in mshapeSets.rectList)
            {
                // Box corners are cell edges, so they mirror with cell 0. The left corner becomes
                // the right one, which is why pointToPlace reorders the pair below.
                Point pt1 = FlipXPoint(ss1.point1);
                Point pt2 = FlipXPoint(ss1.point2);
                // Keeps point1 at the top left and point2 at the bottom right after the mirror.
                // With a width of 160, x values 10 and 50 become 150 and 110, and are swapped back
                // to 110 and 150.
                pointToPlace(ref pt1, ref pt2);

                ss1.point1 = pt1;
                ss1.point2 = pt2;
                ss1.shape.SetLocation(pt1, pt2);
                ss1.label.SetLocation(ss1.shape.Location);
                if (ss1.markMax != null)
                {
                    // The max and min marks point at single cells, so they mirror like spots, with
                    // cell 1.
                    Point ptM = FlipXPoint(ss1.markMax.point, 1);
                    ss1.markMax.SetLocation(ptM);
                }
                if (ss1.markMin != null)
                {
                    Point ptN = FlipXPoint(ss1.markMin.point, 1);
                    ss1.markMin.SetLocation(ptN);
                }
            }

            //椭圆
            foreach (ShapeSet ss1 in mshapeSets.ellipseList)
            {
                Point pt1 = FlipXPoint(ss1.point1);
                Point pt2 = FlipXPoint(ss1.point2);
                pointToPlace(ref pt1, ref pt2);

                ss1.point1 = pt1;
                ss1.point2 = pt2;
                ss1.shape.SetLocation(pt1, pt2);
                ss1.label.SetLocation(ss1.shape.Location);
                if (ss1.markMax != null)
                {
                    Point ptM = FlipXPoint(ss1.markMax.point, 1);
                    ss1.markMax.SetLocation(ptM);
                }
                if (ss1.markMin != null)
                {
                    Point ptN = FlipXPoint(ss1.markMin.point, 1);
                    ss1.markMin.SetLocation(ptN);
                }
            }
            //线
            foreach (ShapeSet ss1 in mshapeSets.lineList)
            {
                // Line ends are cells and keep their order, so a line's direction is unchanged and
                // no reordering is done.
                Point pt1 = FlipXPoint(ss1.point1, 1);
                Point pt2 = FlipXPoint(ss1.point2, 1);

                ss1.point1 = pt1;
                ss1.point2 = pt2;
                ss1.shape.SetLocation(pt1, pt2);
                // The label is anchored at the upper end of the line. When both ends share a Y, it
                // goes at the left end, so the label follows the line's new shape after the
                // mirror.
                Point pt0 = new Point();
                if (pt1.Y < pt2.Y)
                {
                    pt0 = pt1;

                }
                else if (pt1.Y == pt2.Y)
                {
                    if (pt1.X < pt2.X)
                    {
                        pt0 = pt1;
                    }
                    else
                    {
                        pt0 = pt2;
                    }
                }
                else
                {
                    pt0 = pt2;

                }
                ss1.label.SetLocation(pt0);
                if (ss1.markMax != null)
                {
                    Point ptM = FlipXPoint(ss1.markMax.point, 1);
                    ss1.markMax.SetLocation(ptM);
                }
                if (ss1.markMin != null)
                {
                    Point ptN = FlipXPoint(ss1.markMin.point, 1);
                    ss1.markMin.SetLocation(ptN);
                }
            }

            //多边形
            foreach (ShapeSet ss in mshapeSets.polygonList)
            {
                // Polygon vertices are corners, so they mirror with cell 0. The mirrored list
                // replaces the list on both the ShapeSet and its shape.
                List<Point> pl = new List<Point>();
                foreach (Point pt in ss.pointList)
                {
                    Point p = FlipXPoint(pt);
                    pl.Add(p);
                }
                ss.pointList = pl;
                ss.shape.pointList = pl;
                ss.shape.SetLocation(ss.point1, ss.point2);
                ss.label.SetLocation(ss.shape.Location);
                if (ss.markMax != null)
                {
                    Point ptM = FlipXPoint(ss.markMax.point, 1);
                    ss.markMax.SetLocation(ptM);
                }
                if (ss.markMin != null)
                {
                    Point ptN = FlipXPoint(ss.markMin.point, 1);
                    ss.markMin.SetLocation(ptN);
                }
            }

        }

        #endregion
        #region 图像翻转过程中计算图形坐标

        /// <summary>
        /// 根据显示比率的变化,根据比例，换算图形坐标
        /// </summary>
        /// <param name="oldRatio">原图像显示比率</param>
        /// <param name="newRatio">新图像显示比率</param>
        /// <param name="p">点p坐标</param>
        /// <returns></returns>
        private Point RatioPoint(double oldRatio, double newRatio, Point p)
        {
            // Scales both coordinates by newRatio / oldRatio and truncates toward zero. For
            // example, going from ratio 1 to 1.5 turns (10, 20) into (15, 30).
            return new Point((int)(p.X * newRatio / oldRatio), (int)(p.Y * newRatio / oldRatio));
        }

        private int RatioInt(double oldRatio, double newRatio, int x)
        {
            // Scales one length the same way as RatioPoint. With oldRatio 2 and newRatio 1, the
            // value 15 becomes 7.
            return (int)(x * newRatio / oldRatio);
        }

        /// <summary>
        /// Turns and mirrors go from cell to cell of the temperature matrix, as RotateMatrix and
        /// Flip*Matrix do, so that they undo exactly. A corner of cells (a box's corners, a
        /// polygon's points: cell 0) turns as it is; a point that stands for its cell (a spot, a
        /// line's end, a mark: cell 1) goes to its turned cell, one cell short of the corner.
        /// </summary>
        private Point RotatePoint(Point p, int cell = 0)
        {
            // Maps (x, y) to (imgShowHeight - y, x), a clockwise turn about the shown image. It
            // must use imgShowHeight from before the rotation. For example, with a height of 120
            // cells, a spot on cell (10, 30) goes to cell (89, 10).
            Point r = picToRealPoint(p);
            return realToPicPoint(new Point(picYtoRealY(imgShowHeight) - cell - r.Y, r.X));
        }
        /// <summary>
        /// 计算翻转以后图形的y坐标
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private Point FlipYPoint(Point p, int cell = 0)
        {
            // Mirrors y across the shown height with the same cell rule as FlipXPoint. With a
            // height of 120 cells, cell 30 at cell 1 becomes cell 89, and applying it twice gives
            // back the original point.
            Point r = picToRealPoint(p);
            return realToPicPoint(new Point(r.X, picYtoRealY(imgShowHeight) - cell - r.Y));
        }
        /// <summary>
        /// 计算翻转以后图形的X坐标
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private Point FlipXPoint(Point p, int cell = 0)
        {
            // Mirrors x across the shown width. With a width of 160 cells, cell 10 becomes cell
            // 149. Doing it twice gives back the original point, which is how a second left-right
            // flip undoes the first.
            Point r = picToRealPoint(p);
            return realToPicPoint(new Point(picXtoRealX(imgShowWidth) - cell - r.X, r.Y));
        }
        #endregion
        #region 温度阵列的翻转

        /// <summary>
        /// 翻转温度数组,顺时针90度
        /// </summary>
        private void RotateMatrix()
        {
            // Nothing to turn when no temperature data is loaded; the sizes are left unswapped
            // too.
            if (m_dataTempMatrix == null) return;

            float[,] tempMatrix = null;
            // The first index is x and the second is y, so the turned matrix is allocated with its
            // dimensions swapped: old height by old width.
            tempMatrix = new float[irRawDataHeight, irRawDataWidth];

            for (int i = 0; i < irRawDataWidth; i++)
            {
                int x = i;
                int y = 0;
                for (int j = irRawDataHeight - 1; j >= 0; j--)
                {
                    // Writes old cell (i, j) to new cell (irRawDataHeight - 1 - j, i), a clockwise
                    // turn. With a height of 120, old cell (10, 30) goes to (89, 10), which
                    // matches RotatePoint with cell 1.
                    tempMatrix[y++, x] = m_dataTempMatrix[i, j];
                }
            }
            m_dataTempMatrix = null;
            m_dataTempMatrix = tempMatrix;
            // The width and height are swapped only after the copy, because the loops above index
            // with the old sizes.
            ushort temp =
                irRawDataHeight;
            irRawDataHeight = irRawDataWidth;
            irRawDataWidth = temp;
        }
        /// <summary>
        /// 翻转温度数组,上下翻转
        /// </summary>
        private void FlipYMatrix()
        {
            if (m_dataTempMatrix == null) return;

            float[,] tempMatrix = null;
            tempMatrix = new float[irRawDataWidth, irRawDataHeight];
            for (int j = 0; j < irRawDataWidth; j++)
            {
                for (int k = 0; k < irRawDataHeight; k++)
                {
                    // New row k reads old row irRawDataHeight - 1 - k. With a height of 120, row 0
                    // takes row 119; doing it twice restores the matrix.
                    tempMatrix[j, k] = m_dataTempMatrix[j, irRawDataHeight - k - 1];
                }
            }

            m_dataTempMatrix = null;
            m_dataTempMatrix = tempMatrix;
        }

        /// <summary>
        /// 翻转温度数组,左右翻转
        /// </summary>
        private void FlipXMatrix()
        {
            if (m_dataTempMatrix == null) return;

            float[,] tempMatrix = null;
            tempMatrix = new float[irRawDataWidth, irRawDataHeight];
            for (int j = 0; j < irRawDataWidth; j++)
            {
                for (int k = 0; k < irRawDataHeight; k++)
                {
                    // New column j reads old column irRawDataWidth - 1 - j, which mirrors the
                    // matrix the same way FlipXPoint mirrors shapes.
                    tempMatrix[j, k] = m_dataTempMatrix[irRawDataWidth - j - 1, k];
                }
            }
            m_dataTempMatrix = null;
            m_dataTempMatrix = tempMatrix;
        }
        #endregion

        #region Center PicBox

        /// <summary>
        /// 图像无法完全显示在容器时，默认居中
        /// </summary>
        private void CenterizePicturebox()
        {
            Size container = this.pictureBox1.Parent.ClientSize;
            // Integer halving of the spare space. When the picture box is bigger than its parent
            // the offset is negative: a 600-wide box in a 400-wide client sits at x = -100, so
            // both sides are cut equally.
            Point newLocation = new Point((container.Width - this.pictureBox1.Width) / 2, (container.Height - this.pictureBox1.Height) / 2);
            this.pictureBox1.Location = newLocation;
        }

        #endregion

        /// <summary>
        /// 顺时针旋转90
        /// </summary>
        private void MenuItemRotate90_Click(object sender, EventArgs e)
        {
            // Outside image_model 9, the shape controls are moved off the picture box into cs for
            // the redraw. The cs null test keeps a second call from overwriting controls that are
            // already stashed.
            if (image_model != 9)
            {
                #region 删除图片上的框框
                if (cs == null)
                {
                    Control.ControlCollection c = this.pictureBox1.Controls;
                    cs = new Control[c.Count];
                    c.CopyTo(cs, 0);
                    this.pictureBox1.Controls.Clear();
                }
                pictureBox1.Refresh();
                #endregion
            }
            #region GDataAD.Instance.图片旋转参数
            // Rotate is kept within 0, 90, 180 and 270. The state stays "rotate, then flip", as
            // GetVisualImageAdapter redraws it: after a single mirror a clockwise turn is 270.
            m_RotFlip.Rotate += (m_RotFlip.FlipX != m_RotFlip.FlipY) ? 270 : 90;
            // Keeps Rotate in range. For example, 270 + 90 wraps to 0.
            if (m_RotFlip.Rotate >= 360)
            {
                m_RotFlip.Rotate -= 360;
            }
            #endregion
            #region  翻转所有图形
            // Shapes must be turned first, while imgShowWidth and imgShowHeight still hold the
            // sizes from before the turn. RotateMatrix then turns the data and swaps
            // irRawDataWidth and irRawDataHeight.
            this.RotateShapes();
            this.RotateMatrix();
            #endregion
            #region 旋转图片显示比率

            // Turns the current bitmap so its Width and Height hold the new orientation, which the
            // sizing below reads. For the three known image modes the bitmap is rebuilt afterwards
            // from its source.
            m_bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
            double oldRatio = 1;
            // A turn swaps width and height but keeps their sum. A box whose sum equals the file
            // image's sum is treated as native size (ratio 1), and it just takes the turned
            // bitmap's size.
            if (this.pictureBox1.Width + this.pictureBox1.Height == imgHeightFromFile + imgWidthFromFile)
            {
                this.picRatio = 1.0;
                /*当显示图像为原图时，旋转90度后，图片需要重新设置大小*/
                this.pictureBox1.Height = this.m_bitmap.Height;
                this.pictureBox1.Width = this.m_bitmap.Width;
                this.imgShowWidth = (ushort)pictureBox1.Width;
                this.imgShowHeight = (ushort)pictureBox1.Height;
            }
            else
            {
                // Otherwise the image is fitted into the container by comparing aspect ratios. The
                // image's wider side is stretched to the container and the other side is scaled by
                // picRatio.
                Control piccontainer = this.pictureBox1.Parent;
                double ratio1 = (double)m_bitmap.Width / (double)m_bitmap.Height;//宽高比
                double ratio2 = (double)piccontainer.Width / (double)piccontainer.Height;//容器大小比
                if (ratio1 == ratio2)
                {
                    this.picRatio = (double)piccontainer.Width / (double)m_bitmap.Width;
                    this.pictureBox1.Width = piccontainer.ClientSize.Width;
                    this.pictureBox1.Height = piccontainer.ClientSize.Height;
                    this.imgShowWidth = (ushort)pictureBox1.Width;
                    this.imgShowHeight = (ushort)pictureBox1.Height;
                }
                if (ratio1 > ratio2)
                {
                    this.picRatio = (double)piccontainer.Width / (double)m_bitmap.Width;
                    this.pictureBox1.Width = piccontainer.ClientSize.Width;
                    this.pictureBox1.Height = (int)(this.picRatio * m_bitmap.Height); ;
                    this.imgShowWidth = (ushort)pictureBox1.Width;
                    this.imgShowHeight = (ushort)pictureBox1.Height;
                }
                else
                {
                    // Height-limited fit. For example, a 240×320 bitmap in a 640×480 container
                    // gives picRatio = 480 / 320 = 1.5, a height of 480 and a width of 360.
                    this.picRatio = (double)piccontainer.Height / (double)m_bitmap.Height;
                    this.pictureBox1.Height = piccontainer.ClientSize.Height;
                    this.pictureBox1.Width = (int)(this.picRatio * m_bitmap.Width); ;
                    this.imgShowWidth = (ushort)pictureBox1.Width;
                    this.imgShowHeight = (ushort)pictureBox1.Height;
                }
            }
            #endregion
            /*旋转后的图形坐标，已经通过调用RotateShapes方法获得*/
            #region 显示新图像
            switch (image_model)
            {
                // Rebuilds the bitmap for the current mode from a fresh copy of its source,
                // disposing the previous copy first. GetVisualImageAdapter then draws it with the
                // state held in m_RotFlip.
                case (int)ScreenModel.shoot_ir_model:
                    if (ir_bitmap_max != null)
                    {
                        ir_bitmap_max.Dispose();
                        ir_bitmap_max = null;
                    }
                    ir_bitmap_max = CopyBitmep(ir_bitmap);
                    m_bitmap = ir_bitmap_max;
                    break;
                case (int)ScreenModel.shoot_visual_model:
                    if (vi_bitmap_max != null)
                    {
                        vi_bitmap_max.Dispose();
                        vi_bitmap_max = null;
                    }
                    vi_bitmap_max = CopyBitmep(vi_bitmap);
                    m_bitmap = vi_bitmap_max;
                    break;
                case (int)ScreenModel.file_model:
                    if (ir_bitmap_max != null)
                    {
                        ir_bitmap_max.Dispose();
                        ir_bitmap_max = null;
                    }
                    ir_bitmap_max = CopyBitmep(shoot_bitmap);
                    m_bitmap = ir_bitmap_max;
                    break;
                default:
                    break;
            }
            // oldRatio is always 1 here; the shapes were already moved by RotateShapes before the
            // new display ratio was set.
            m_bitmap = GetVisualImageAdapter(m_bitmap, false);
            pictureBox1.Image = m_bitmap;
            CenterizePicturebox();//居中
            AdjustShapeLocationAfterPicRatioChanged(oldRatio);
            pictureBox1.Refresh();
            #endregion
            #region 重新显示图片上的框框
            // Puts back the controls stashed at the start and clears cs, so the next operation
            // stashes them again.
            if (image_model != 9)
            {
                if (cs != null)
                {
                    pictureBox1.Controls.AddRange(cs);
                    cs = null;
                }
            }
            #endregion
        }
        /// <summary>
        /// 左右翻转
        /// </summary>
        private void MenuItemFlipX_Click(object sender, EventArgs e)
        {
            if (image_model != 9)
            {
                #region 删除图片上的框框
                if (cs == null)
                {
                    Control.ControlCollection c = this.pictureBox1.Controls;
                    cs = new Control[c.Count];
                    c.CopyTo(cs, 0);
                    this.pictureBox1.Controls.Clear();
                }
                pictureBox1.Refresh();
                #endregion
            }
            // Toggling the flag keeps m_RotFlip in step for later redraws. Two left-right flips
            // cancel out.
            m_RotFlip.FlipX = !m_RotFlip.FlipX;

            //同时翻转图片和图形
            // The shown bitmap was drawn (scaled); its copy takes the mirror (CopyBitmep).
            m_bitmap = CopyBitmep(m_bitmap);
            m_bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            pictureBox1.Image = m_bitmap;
            // FlipXShapes runs while imgShowWidth is unchanged, since a mirror does not change the
            // size, and the matrix is mirrored to match.
            FlipXShapes();
            FlipXMatrix();
            pictureBox1.Refresh();
            #region 重新显示图片上的框框
            if (image_model != 9)
            {
                if (cs != null)
                {
                    pictureBox1.Controls.AddRange(cs);
                    cs = null;
                }
            }
            #endregion
        }
        /// <summary>
        /// 上下翻转
        /// </summary>
        private void MenuItemFlipY_Click(object sender, EventArgs e)
        {
            if (image_model != 9)
            {
                #region 删除图片上的框框
                if (cs == null)
                {
                    Control.ControlCollection c = this.pictureBox1.Controls;
                    cs = new Control[c.Count];
                    c.CopyTo(cs, 0);
                    this.pictureBox1.Controls.Clear();
                }
                pictureBox1.Refresh();
                #endregion
            }
            // Same steps as the left-right flip but about the horizontal axis, for the flag, the
            // shapes and the matrix.
            m_RotFlip.FlipY = !m_RotFlip.FlipY;
            //同时翻转图片和图形
            m_bitmap = CopyBitmep(m_bitmap);
            // A 180° turn followed by a left-right mirror is the same as an up-down mirror.
            m_bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            pictureBox1.Image = m_bitmap;
            FlipYShapes();
            FlipYMatrix();
            pictureBox1.Refresh();
            #region 重新显示图片上的框框
            if (image_model != 9)
            {
                if (cs != null)
                {
                    pictureBox1.Controls.AddRange(cs);
                    cs = null;
                }
            }
            #endregion
        }

        #region 选择工具
        private void buttonSelect_Click_1(object sender, EventArgs e)
        {
            // Leaves every drawing mode and frees any snapshot left from a tool that was started
            // but not used.
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }

        }
        #endregion

        /// <summary>
        /// 标签工具
        /// </summary>
        private void buttonLabel_Click(object sender, EventArgs e)
        {
            // The label tool does not check for file_model and takes no snapshot; it only waits
            // for a click.
            this.pictureBox1.Cursor = curLabel;
            //记录工具标志
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_LABEL;

        }

        /// <summary>
        /// 点工具
        /// </summary>
        private void buttonPoint_Click_1(object sender, EventArgs e)
        {
            // Shapes cannot be added to an image opened from a file, so the tool is refused with a
            // message and no state changes.
            if (image_model == (int)ScreenModel.file_model)
            {
                MyMsgBox(languageCode, "notEdit", "prompt", 1, "");
                return;
            }

            this.pictureBox1.Cursor = curPoint;

            //记录工具标志
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT;
            // Freezes the current view as the base image so the rubber-band drawing during the
            // mouse moves can be wiped by a plain Refresh.
            darw_pic_base();
        }

        /// <summary>
        /// 矩形工具
        /// </summary>
        private void buttonRect_Click(object sender, EventArgs e)
        {
            if (image_model == (int)ScreenModel.file_model)
            {
                MyMsgBox(languageCode, "notEdit", "prompt", 1, "");
                return;
            }
            this.pictureBox1.Cursor = curRect;
            //记录工具标志
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_BOX;
            darw_pic_base();

        }

        /// <summary>
        /// 多边形
        /// </summary>
        private void button_polygon_Click(object sender, EventArgs e)
        {
            if (image_model == (int)ScreenModel.file_model)
            {
                MyMsgBox(languageCode, "notEdit", "prompt", 1, "");
                return;
            }
            // The polygon tool reuses the rectangle cursor.
            this.pictureBox1.Cursor = curRect;
            //记录工具标志
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON;
            darw_pic_base();
        }

        /// <summary>
        /// 椭圆工具
        /// </summary>
        private void buttonElipse_Click(object sender, EventArgs e)
        {
            if (image_model == (int)ScreenModel.file_model)
            {
                MyMsgBox(languageCode, "notEdit", "prompt", 1, "");
                return;
            }
            this.pictureBox1.Cursor = curElipse;

            //记录工具标志
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE;
            darw_pic_base();
        }

        /// <summary>
        /// 线工具
        /// </summary>
        private void buttonLine_Click(object sender, EventArgs e)
        {
            if (image_model == (int)ScreenModel.file_model)
            {
                MyMsgBox(languageCode, "notEdit", "prompt", 1, "");
                return;
            }
            this.pictureBox1.Cursor = curLine;

            //记录工具标志
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_LINE;
            darw_pic_base();
        }
        private void darw_pic_base()
        {
            // Frees any earlier snapshot so that a new tool click does not leak the old one.
            if (cutImage != null)
            {
                cutImage.Dispose();
                cutImage = null;
            }
            // Takes the snapshot before the controls are removed below.
            cutImage = CopyControlImage(pictureBox1);   //对当前区域抓图
            // Detaches the shape controls so they do not cover the rubber band. They are restored
            // on mouse up, or by a later rotate or flip.
            if (cs == null)
            {
                Control.ControlCollection c = this.pictureBox1.Controls;
                cs = new Control[c.Count];
                c.CopyTo(cs, 0);
                this.pictureBox1.Controls.Clear();
            }
            if (cutImage != null)
            {
                // After the snapshot becomes the picture box image, the field is cleared so that a
                // later dispose of cutImage cannot free the image being shown.
                pictureBox1.Image = cutImage;  //将抓到图像做为picturebox底层
                cutImage = null;
            }

            pictureBox1.Refresh();
        }
        #region 计算数据

        /// <summary>
        /// 对象的delta属性，代表最大温度和最低温度查
        /// </summary>
        private void buttonDelta_Click(object sender, EventArgs e)
        {
            // Works out the difference between the highest and lowest temperature and adds it to
            // the shapes grid.
            this.dataGridShapes.AddDelta();
        }
        #endregion

        #region  画图鼠标事件




        /// <summary>
        /// 双击响应事件，只有在画多边形时产生，
        /// </summary>
        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A left double-click ends a polygon. With three or more points the polygon is
            // measured and added; with fewer it is dropped. Either way the tool resets and the
            // points are cleared.
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON && e.Button == MouseButtons.Left)
            {
                if (pointList.Count > 2)
                {
                    float maxTemp = 0;
                    float minTemp = 0;
                    float aveTemp = 0;
                    Point maxTempLocate = new Point();
                    Point minTempLocate = new Point();
                    float[] values = new float[0];
                    // values is filled by getPolygonTemp but only the max, min, mean and their
                    // locations are passed on to AddPloygon.
                    getPolygonTemp(pointList.ToArray(), out values, out maxTemp, out maxTempLocate, out minTemp, out minTempLocate, out aveTemp);
                    AddPloygon(pointList, maxTemp, maxTempLocate, minTemp, minTempLocate, aveTemp);
                    m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                    this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                    pointList.Clear();

                    this.pictureBox1.Refresh();
                }
                else
                {
                    m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                    this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                    pointList.Clear();

                    this.pictureBox1.Refresh();
                }
            }
        }
        /// <summary>
        /// 鼠标点击响应，控制除小三角形以为所有工具的画图鼠标点击
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            #region 小三角
            // The spot tool places a spot on a single click: it reads the temperature under the
            // cursor, adds the spot and returns to selection mode.
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT)
            {
                #region 小三角时
                //获取当前位置的温度
                float temp = float.NaN;
                getPointTemp(e.Location.X, e.Location.Y, out temp);

                AddPoint(e.Location, temp);
                m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                #endregion
            }
            #endregion

            #region 标签
            else if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_LABEL)
            {
                #region 标签
                Point pt;
                // Keeps the label inside panelPicture, with a 5-pixel margin. For example, with a
                // panel 400 wide and a label 100 wide, a click at x 350 puts the label at x 295.
                if ((pureLabelEdit.Width + e.Location.X) > panelPicture.Width)
                {
                    pt = new Point(panelPicture.Width - pureLabelEdit.Width - 5, e.Location.Y);
                }
                else
                {
                    pt = e.Location;
                }
                AddLabel(pt);
                m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                #endregion
            }
            #endregion
            // Each non-right click adds a polygon vertex. From two points on, the outline drawn so
            // far is painted straight onto the control and is erased by the next Refresh.
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON && e.Button != MouseButtons.Right)
            {
                pointList.Add(e.Location);
                if (pointList.Count > 2)
                {
                    this.pictureBox1.Refresh();
                    this.pictureBox1.CreateGraphics().DrawPolygon(new Pen(Color.FromArgb(200, Color.White)), pointList.ToArray());
                }
                else
                {
                    if(pointList.Count == 2)
                    {                        
                        this.pictureBox1.Refresh();
                        this.pictureBox1.CreateGraphics().DrawLine(new Pen(Color.FromArgb(200, Color.White)),pointList[0].X,pointList[0].Y,pointList[1].X,pointList[1].Y);
                    }                    
                }
            }
        }
        /// <summary>
        /// 鼠标down响应，控制  椭圆、多边形、线、矩形鼠标Dwon.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // A right press ends the polygon in the same way as a double-click. For any other tool
            // it cancels the tool and frees the snapshot, and returns before any anchor is
            // recorded.
            if (e.Button == MouseButtons.Right)
            {
                #region 鼠标右击事件
                if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
                {
                    if (pointList.Count > 2)
                    {
                        float maxTemp = 0;
                        float minTemp = 0;
                        float aveTemp = 0;
                        Point maxTempLocate = new Point();
                        Point minTempLocate = new Point();
                        float[] values = new float[0];
                        getPolygonTemp(pointList.ToArray(), out values, out maxTemp, out maxTempLocate, out minTemp, out minTempLocate, out aveTemp);
                        AddPloygon(pointList, maxTemp, maxTempLocate, minTemp, minTempLocate, aveTemp);
                        m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                        this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                        pointList.Clear();

                        this.pictureBox1.Refresh();
                    }
                    else
                    {
                        m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                        this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                        pointList.Clear();

                        this.pictureBox1.Refresh();
                    }
                }
                else
                {
                    this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                    m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
                    if (cutImage != null)
                    {
                        cutImage.Dispose();
                        cutImage = null;
                    }
                    return;
                }
                #endregion
            }

            // Box, ellipse and line are dragged shapes; the press point is their fixed corner or
            // start until mouse up.
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX ||
                m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE ||
                m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_LINE)
            {
                m_MouseDownPoint = e.Location;
            }



        }
        /// <summary>
        /// 鼠标移出pictureControl框
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the picture box abandons a polygon in progress, dropping its points.
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
                pointList.Clear();

                this.pictureBox1.Refresh();
            }
        }
        /// <summary>
        /// 鼠标移动响应，多边形、线、椭圆、矩形画图响应
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                Graphics g = this.pictureBox1.CreateGraphics();
                // Previews the polygon with the cursor as a trial last vertex without adding it to
                // pointList. It is drawn as a line at two points and as a closed outline from
                // three.
                List<Point> pl = new List<Point>();
                foreach (Point p in pointList)
                {
                    pl.Add(p);
                }
                pl.Add(e.Location);
                if (pl.Count > 2)
                {
                    this.pictureBox1.Refresh();
                    g.DrawPolygon(new Pen(Color.FromArgb(200, Color.White)), pl.ToArray());
                }
                else
                {
                    if(pl.Count == 2)
                    {
                        this.pictureBox1.Refresh();
                        g.DrawLine(new Pen(Color.FromArgb(200, Color.White)), pl[0].X, pl[0].Y,pl[1].X,pl[1].Y);
                    }
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_BOX ||
                        m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE ||
                        m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_LINE)
                    {
                        // Refresh wipes the previous frame of the rubber band back to the
                        // snapshot, then this frame is drawn on a new Graphics.
                        this.pictureBox1.Refresh();
                        Graphics g = this.pictureBox1.CreateGraphics();
                        switch (m_curShapeType)
                        {
                            case SDK_SHAPE_TYPE.SDK_SHAPEID_BOX:

                                Rectangle rect = new Rectangle();
                                // Normalises the drag into a rectangle from whichever corner is
                                // top left. For example, pressing at (50, 40) and moving to (10,
                                // 60) gives X 10, Y 40, width 40 and height 20.
                                rect.X = e.X < m_MouseDownPoint.X ? e.X : m_MouseDownPoint.X;
                                rect.Y = e.Y < m_MouseDownPoint.Y ? e.Y : m_MouseDownPoint.Y;
                                rect.Width = Math.Abs(e.X - m_MouseDownPoint.X);
                                rect.Height = Math.Abs(e.Y - m_MouseDownPoint.Y);
                                g.DrawRectangle(m_ShapePen, rect);
                                break;
                            case SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE:
                                rect = new Rectangle();
                                rect.X = e.X < m_MouseDownPoint.X ? e.X : m_MouseDownPoint.X;
                                rect.Y = e.Y < m_MouseDownPoint.Y ? e.Y : m_MouseDownPoint.Y;
                                rect.Width = Math.Abs(e.X - m_MouseDownPoint.X);
                                rect.Height = Math.Abs(e.Y - m_MouseDownPoint.Y);
                                // The ellipse preview also shows its dashed bounding box.
                                g.DrawRectangle(m_DashPen, rect);
                                g.DrawEllipse(m_ShapePen, rect);

                                break;
                            case SDK_SHAPE_TYPE.SDK_SHAPEID_LINE:
                                g.DrawLine(m_ShapePen, m_MouseDownPoint, e.Location);

                                break;


                        }
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标松开响应   画图形
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {

            // Polygons finish on a double-click or a right press, not on mouse up.
            if (m_curShapeType == SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                return;
            }

            // In file_model no tool can be chosen, so there is nothing to add.
            if (image_model == (int)ScreenModel.file_model) return;
            float temp = float.NaN;
            float maxTemp = temp;
            float minTemp = temp;
            float aveTemp = temp;
            float[] values = null;
            Point minTempLocate = Point.Empty;
            Point maxTempLocate = Point.Empty;
            /*刷新图形*/
            this.pictureBox1.Image.Dispose();
            // The snapshot shown during drawing was disposed above. The real image is rebuilt from
            // its source for the mode and redrawn with the current rotate and flip state.
            switch (image_model)
            {
                case (int)ScreenModel.shoot_ir_model:
                    if (ir_bitmap_max != null)
                    {
                        ir_bitmap_max.Dispose();
                        ir_bitmap_max = null;
                    }
                    ir_bitmap_max = CopyBitmep(ir_bitmap);
                    m_bitmap = ir_bitmap_max;
                    break;
                case (int)ScreenModel.shoot_visual_model:
                    if (vi_bitmap_max != null)
                    {
                        vi_bitmap_max.Dispose();
                        vi_bitmap_max = null;
                    }
                    vi_bitmap_max = CopyBitmep(vi_bitmap);
                    m_bitmap = vi_bitmap_max;
                    break;
                case (int)ScreenModel.file_model:
                    if (ir_bitmap_max != null)
                    {
                        ir_bitmap_max.Dispose();
                        ir_bitmap_max = null;
                    }
                    ir_bitmap_max = CopyBitmep(shoot_bitmap);
                    m_bitmap = ir_bitmap_max;
                    break;
                default:
                    break;
            }
            m_bitmap = GetVisualImageAdapter(m_bitmap, false);
            pictureBox1.Image = m_bitmap;

            // Brings back the shape controls detached by darw_pic_base before the new shape is
            // added.
            if (cs != null)
            {
                pictureBox1.Controls.AddRange(cs);
                cs = null;
            }

            int width;
            int height;
            Point minPoint;

            Point temppoint = new Point(0, 0);
            switch (m_curShapeType)
            {
                case SDK_SHAPE_TYPE.SDK_SHAPEID_BOX:
                    minPoint = new Point(m_MouseDownPoint.X < e.Location.X ? m_MouseDownPoint.X : e.Location.X, m_MouseDownPoint.Y < e.Location.Y ? m_MouseDownPoint.Y : e.Location.Y);
                    // Counts pixels inclusively, so a drag from x 10 to 14 spans 5. A value under
                    // 2 means no movement on that axis; the method then returns with the tool
                    // still selected.
                    width = Math.Abs(m_MouseDownPoint.X - e.Location.X) + 1;
                    if (width < 2)
                    {
                        return;
                    }
                    height = Math.Abs(m_MouseDownPoint.Y - e.Location.Y) + 1;
                    if (height < 2)
                    {
                        return;
                    }
                    // One slot per pixel in the box. getRectTemp fills the values and returns the
                    // mean, the max, the min and where the max and min lie.
                    values = new float[width * height];
                    getRectTemp(minPoint, width, height, out values, out aveTemp, out maxTempLocate, out maxTemp, out minTempLocate, out minTemp);

                    temppoint = e.Location;
                    // Sorts the press point and release point so AddRect gets the top-left and
                    // bottom-right corners. This rewrites m_MouseDownPoint in place.
                    pointToPlace(ref m_MouseDownPoint, ref temppoint);

                    AddRect(m_MouseDownPoint, temppoint, aveTemp, maxTempLocate, maxTemp, minTempLocate, minTemp);
                    this.pictureBox1.Refresh();

                    break;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE:

                    minPoint = new Point(m_MouseDownPoint.X < e.Location.X ? m_MouseDownPoint.X : e.Location.X, m_MouseDownPoint.Y < e.Location.Y ? m_MouseDownPoint.Y : e.Location.Y);
                    width = Math.Abs(m_MouseDownPoint.X - e.Location.X) + 1;
                    if (width < 2)
                    {
                        return;
                    }
                    height = Math.Abs(m_MouseDownPoint.Y - e.Location.Y) + 1;
                    if (height < 2)
                    {
                        return;
                    }
                    values = new float[width * height];
                    getEllipseTemp(minPoint, width, height, out values, out aveTemp, out maxTempLocate, out maxTemp, out minTempLocate, out minTemp);

                    temppoint = e.Location;
                    pointToPlace(ref m_MouseDownPoint, ref temppoint);

                    AddElipse(m_MouseDownPoint, temppoint, aveTemp, maxTempLocate, maxTemp, minTempLocate, minTemp);
                    this.pictureBox1.Refresh();
                    break;
                case SDK_SHAPE_TYPE.SDK_SHAPEID_LINE:

                    width = Math.Abs(m_MouseDownPoint.X - e.Location.X) + 1;
                    if (width < 1)
                    {
                        return;
                    }
                    height = Math.Abs(m_MouseDownPoint.Y - e.Location.Y) + 1;
                    // A line is refused only when the press and release are on the same pixel. A
                    // purely horizontal or vertical line is kept.
                    if (width == 1 && height == 1)
                    {
                        return;
                    }
                    if (height < 1)
                    {
                        return;
                    }
                    // The line's samples are read between the press and release points as given,
                    // without reordering the ends.
                    values = new float[width + height];
                    getLineTemp(m_MouseDownPoint, e.Location, out values, out aveTemp, out maxTempLocate, out maxTemp, out minTempLocate, out minTemp);

                    temppoint = e.Location;

                    AddLine(m_MouseDownPoint, temppoint, aveTemp, maxTempLocate, maxTemp, minTempLocate, minTemp);
                    this.pictureBox1.Refresh();
                    break;
            }
            // After a shape is added, the tool falls back to selection mode with the default
            // cursor.
            if (m_curShapeType != SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON)
            {
                m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;

                this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// 将左上角设为p1，右下角设为p2
        /// </summary>
        private void pointToPlace(ref Point p1, ref Point p2)
        {
            // Returns at once when the points are already strictly ordered. Otherwise the smaller
            // X and Y go to p1 and the larger to p2. For example, (50, 10) and (10, 40) become
            // (10, 10) and (50, 40).
            if (p1.X < p2.X && p1.Y < p2.Y)
            {
                return;
            }
            Point ptLeft = new Point(0, 0);
            Point ptRight = new Point(0, 0);
            if (p1.X < p2.X)
            {
                ptLeft.X = p1.X;
                ptRight.X = p2.X;
            }
            else
            {
                ptLeft.X = p2.X;
                ptRight.X = p1.X;
            }
            if (p1.Y < p2.Y)
            {
                ptLeft.Y = p1.Y;
                ptRight.Y = p2.Y;
            }
            else
            {
                ptLeft.Y = p2.Y;
                ptRight.Y = p1.Y;
            }
            p1 = ptLeft;
            p2 = ptRight;
        }

        #endregion






        #region 子窗体尺寸变化

        /// <summary>
        /// 拖动窗体，改变数据面板的大小
        /// </summary>
        private void panelRight_ClientSizeChanged(object sender, EventArgs e)
        {
            // Null-guarded so a resize before the grid exists does nothing.
            if (this.dataGridShapes != null)
            {
                this.dataGridShapes.ParentChangeWidth();
            }
        }


        #endregion
        #region 画图function
        public void ShowTempHint(float temp)
        {
            // Converts the screen mouse position to picture-box coordinates and offsets the hint
            // by 10 pixels on each axis so it sits beside the cursor.
            Point p = Control.MousePosition;
            p = this.pictureBox1.PointToClient(p);
            p.Offset(10, 10);
            this.LabelTempHint.Location = p;
            this.LabelTempHint.Text = temp.ToString(floatFormat);
            // Index 0 puts the hint at the front of the picture box's z-order, above any shape
            // controls.
            this.pictureBox1.Controls.SetChildIndex(LabelTempHint, 0);
            LabelTempHint.Visible = true;
            LabelTempHint.Invalidate();
        }
        public void HideTempHint()
        {
            // Moves the hint to the back of the z-order before hiding it.
            this.pictureBox1.Controls.SetChildIndex(LabelTempHint, int.MaxValue);

            this.LabelTempHint.Visible = false;
        }
        #endregion

    }
}
