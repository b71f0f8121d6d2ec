/*
 * Reads temperature statistics for measurement shapes out of m_dataTempMatrix, a grid indexed [x,
 * y] in raw sensor cells, and keeps that grid, the displayed bitmap and the overlay shapes aligned
 * when the view is rotated, mirrored or rescaled. The line, rectangle and ellipse readers each map
 * picture coordinates to raw cells and clamp to irRawDataWidth and irRawDataHeight. Each then
 * fills the caller's buffer, tracks the hottest and coldest cell, averages the samples, maps the
 * extreme cells back to picture coordinates and passes max, min and mean to ShapeTempTransverter
 * with tempUnit. The rotate and flip menu handlers stash the picture box's child controls and turn
 * the bitmap. They then move every shape with a per-point mapping, rebuild the matrix and restore
 * the controls, and the point mappings, matrix rebuilds and size swaps depend on the order the
 * handlers use. Palette changes go through the SDK handle and reload the image, and the tool
 * buttons set the cursor and m_curShapeType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Runtime.InteropServices;


namespace IRAnalysis
{
    public partial class IRAnalysisForm : AnalysisForm
    {
        //每次取一条线上温度值, 相当于取一个matrix（f[0][0]的值-> (p1.x,p1.y)的温度值)
        private bool getLineTemp(Point p1, Point p2, ref float[] f, ref float atemp, ref Point pmax, ref float tmax, ref Point pmin, ref float tmin)
        {
            // Returns false with every output untouched when no IR data is loaded or both
            // endpoints lie past the same edge of the shown image; a line that only crosses an
            // edge is kept and clipped later against the raw grid. On success f is filled from
            // index 0, atemp holds the mean of the samples and pmax and pmin come back in picture
            // coordinates.
            if (isIRDataLoaded == false)
            {
                return false;
            }
            if (p1.X >= imgShowWidth && p2.X >= imgShowWidth)
            {//是否边界
                return false;
            }
            if (p1.X < 0 && p2.X < 0)
            {
                return false;
            }
            if (p1.Y >= imgShowHeight && p2.Y >= imgShowHeight)
            {
                return false;
            }
            if (p1.Y < 0 && p2.Y < 0)
            {
                return false;
            }
            //picpoint转换为realpoint get exact matrix value
            p1 = picPoint2RealPoint(p1);
            p2 = picPoint2RealPoint(p2);


            // index walks f while sum and CountN build the mean; atemp is reset here, so the false
            // returns further down leave it at 0.
            int index = 0;
            float sum = 0;
            atemp = 0;         
            int CountN = 0;
            // Four cases follow: vertical, horizontal, then slanted lines stepped along whichever
            // axis changes more, so each step yields exactly one candidate cell and no cell is
            // read twice.
            if (p1.X == p2.X)
            {//p1.x==p2.x
                //判断两端点是否相同
                if (p1.Y == p2.Y)
                {//p1 = p2
                    return false;
                }
                // Swapping puts p1 on top so the loop can count j upward from p1.Y.
                if (p1.Y > p2.Y)
                {
                    Point temp = p1;
                    p1 = p2;
                    p2 = temp;
                }
                //越界判断
                if (p1.Y < 0)
                {
                    p1.Y = 0;
                }
                // The bottom end is clamped only when it exceeds irRawDataHeight; the loop below
                // stops before p2.Y, so the bottom endpoint's own cell is not read.
                if (p2.Y > irRawDataHeight)
                {
                    p2.Y = irRawDataHeight - 1;
                }
                // The vertical run reads p2.Y - p1.Y cells and f must already hold that many; a
                // shorter buffer makes the method return false rather than growing it. Example:
                // p1.Y = 10 and p2.Y = 25 read rows 10 to 24, fifteen values.
                if (f.Count() < (p2.Y - p1.Y))
                {
                    return false;
                }
                int i = p1.X;
                int j = p1.Y;
                // Seeding both extremes with the first cell lets the minimum test be an else-if,
                // since a later value cannot be both a new maximum and a new minimum. Ties keep
                // the earlier cell, and only pmax.Y and pmin.Y change because X is fixed on a
                // vertical line.
                tmax = tmin = m_dataTempMatrix[i, j];
                pmax = pmin = p1;
                for (j = p1.Y; j < p2.Y; j++)
                {
                    float data = 0;
                    data = m_dataTempMatrix[i, j];
                    sum += data;
                    f[index++] = data;
                    CountN++;
                    if (data > tmax)
                    {
                        tmax = data;
                        pmax.Y = j;
                    }
                    else if (data < tmin)
                    {
                        tmin = data;
                        pmin.Y = j;
                    }
                }
                atemp = sum / CountN;
                // The samples left in f are the unconverted matrix values; only tmax, tmin and
                // atemp are handed by reference to ShapeTempTransverter with tempUnit, and they
                // keep whatever it writes into them.
                pmax = realPoint2PicPoint(pmax);
                pmin = realPoint2PicPoint(pmin);
                ShapeTempTransverter(tempUnit, ref tmax, ref tmin, ref atemp);
                return true;
            }
            else if (p1.Y == p2.Y)
            {//k = 0;
                //判断两端点是否相同
                if (p1.X == p2.X)
                {//p1 = p2
                    return false;
                }
                // Horizontal case, mirroring the vertical one: p1 becomes the left end so i counts
                // up from p1.X.
                if (p1.X > p2.X)
                {
                    Point temp = p1;
                    p1 = p2;
                    p2 = temp;
                }
                //越界判断
                if (p1.X < 0)
                {
                    p1.X = 0;
                }
                // As with the vertical case, the right end is clamped only past irRawDataWidth,
                // and the loop stops before p2.X.
                if (p2.X > irRawDataWidth)
                {
                    p2.X = irRawDataWidth - 1;
                }

                // f must hold p2.X - p1.X values. Example: p1.X = 4 and p2.X = 12 read columns 4
                // to 11, eight values, all on row p1.Y.
                if (f.Count() < (p2.X - p1.X))
                {
                    return false;
                }

                int i = p1.X;
                int j = p1.Y;
                // Same seeding as the vertical case; here only the X of pmax and pmin moves
                // because the row is fixed.
                tmax = tmin = m_dataTempMatrix[i, j];
                pmax = pmin = p1;
                for (i = p1.X; i < p2.X; i++)
                {
                    float data = 0;
                    data = m_dataTempMatrix[i, j];
                    sum += data;
                    f[index++] = data;
                    CountN++;
                    if (data > tmax)
                    {
                        tmax = data;
                        pmax.X = i;
                    }
                    else if (data < tmin)
                    {
                        tmin = data;
                        pmin.X = i;
                    }
                }
                atemp = sum / CountN;
                pmax = realPoint2PicPoint(pmax);
                pmin = realPoint2PicPoint(pmin);
                ShapeTempTransverter(tempUnit, ref tmax, ref tmin, ref atemp);
                return true;
            }
            else if (Math.Abs(p1.X - p2.X) >= Math.Abs(p1.Y - p2.Y))
            {//update pmax/pmin for Label
                // Shallow slant, |dx| >= |dy|: one sample per column, with the row taken from the
                // line equation. Swapping makes p1 the left end, so k and the offset i - p1.X are
                // measured from it.
                if (p1.X > p2.X)
                {
                    Point temp = p1;
                    p1 = p2;
                    p2 = temp;
                }
                int startx, endx;//upper and lower bound
                //越界判断
                startx = p1.X;

                // Only the column range is clipped to the grid; the endpoints stay as they were so
                // the line equation keeps its true slope, and rows outside the grid are dropped
                // inside the loop.
                if (startx < 0)
                {
                    startx = 0;
                }
                endx = p2.X;
                if (endx >= irRawDataWidth)
                {
                    endx = irRawDataWidth - 1;
                }

                // NaN marks "no sample yet" because columns can be skipped, so the first kept cell
                // is not known in advance; pmax and pmin stay Point.Empty if nothing is kept.
                pmax = pmin = Point.Empty;
                sum = 0;
                tmax = tmin = float.NaN;
                CountN = 0;
                // k = dy/dx is finite because the equal-X case was taken above. Example: p1 = (0,
                // 0) and p2 = (4, 2) give k = 0.5, so columns 0 to 4 use rows 0, 0, 1, 1, 2.
                double k = ((double)(p1.Y - p2.Y)) / ((double)(p1.X - p2.X));
                for (int i = startx; i <= endx; i++)
                {
                    //update y coordinate value
                    double y = k * (i - p1.X) + p1.Y;
                    // delta is the fractional part of y, negative when y is negative because the
                    // cast truncates toward zero. The test drops a column only when y lies within
                    // 0.001 of the next integer away from zero; otherwise the row used is y
                    // truncated toward zero.
                    double delta = y - (int)y;
                    if ((0.999 > delta) && (delta > -0.999))
                    {
                        int j = (int)y;
                        // Rows outside the grid are skipped, not clamped, so a line leaving the
                        // top or bottom contributes only its inside cells.
                        if (j >= 0 && j < irRawDataHeight)
                        {
                            float data = 0;
                            data = m_dataTempMatrix[i, j];
                            sum += data;
                            // f receives one value per kept column, packed from index 0 with no
                            // gaps for skipped columns.
                            f[index++] = data;
                            CountN++;

                            // float.NaN.Equals(x) is true when x is NaN, unlike the == operator,
                            // so this catches the unset sentinel. Max and min are tested
                            // separately because the first kept cell must set both.
                            if (float.NaN.Equals(tmax) || data > tmax)
                            {
                                tmax = data;
                                pmax.X = i;
                                pmax.Y = j;
                            }
                            if (float.NaN.Equals(tmin) || data < tmin)
                            {
                                tmin = data;
                                pmin.X = i;
                                pmin.Y = j;
                            }
                        }
                    }
                }

                // When no column is kept, CountN is 0 and the float division gives NaN for atemp;
                // tmax and tmin also stay NaN, and the method still returns true.
                atemp = sum / CountN;
                pmax = realPoint2PicPoint(pmax);
                pmin = realPoint2PicPoint(pmin);
                ShapeTempTransverter(tempUnit, ref tmax, ref tmin, ref atemp);
                return true;
            }
            else//update pmax/pmin for Label
            {
                // Steep slant, |dy| > |dx|: one sample per row, the branch above with the axes
                // swapped. Here i is the row and j the column, hence the [j, i] index into the [x,
                // y] matrix.
                if (p1.Y > p2.Y)
                {
                    Point temp = p1;
                    p1 = p2;
                    p2 = temp;
                }
                int starty, endy;//upper and lower bound
                //越界判断
                starty = p1.Y;
                if (starty < 0)
                {
                    starty = 0;
                }
                endy = p2.Y;
                if (endy >= irRawDataHeight)
                {
                    endy = irRawDataHeight - 1;
                }
                sum = 0;
                tmax = tmin = float.NaN;
                pmax = pmin = Point.Empty; ;
                CountN = 0;
                // k = dx/dy. Example: p1 = (3, 0) and p2 = (5, 4) give k = 0.5, so rows 0 to 4 use
                // columns 3, 3, 4, 4, 5.
                double k = ((double)(p1.X - p2.X)) / ((double)(p1.Y - p2.Y));
                for (int i = starty; i <= endy; i++)
                {
                    //update x coordinate value
                    double x = k * (i - p1.Y) + p1.X;
                    double delta = x - (int)x;
                    if ((0.999 > delta) && (delta > -0.999))
                    {
                        int j = (int)x;
                        if (j >= 0 && j < irRawDataWidth)
                        {
                            float data = 0;
                            data = m_dataTempMatrix[j, i];
                            sum += data;
                            f[index++] = data;
                            CountN++;

                            if (float.NaN.Equals(tmax) || data > tmax)
                            {
                                tmax = data;
                                pmax.X = j;
                                pmax.Y = i;
                            }
                            if (float.NaN.Equals(tmin) || data < tmin)
                            {
                                tmin = data;
                                pmin.X = j;
                                pmin.Y = i;
                            }
                        }

                    }
                }

                atemp = sum / CountN;
                pmax = realPoint2PicPoint(pmax);
                pmin = realPoint2PicPoint(pmin);
                ShapeTempTransverter(tempUnit, ref tmax, ref tmin, ref atemp);
                return true;
            }


        }

        private bool getRectTemp(Point p, int w,int h, ref float[] f, ref float atemp, ref Point pmax, ref float tmax, ref Point pmin, ref float tmin)
        {
            // Returns false only when no IR data is loaded; otherwise f is filled and the method
            // returns true.
            if (isIRDataLoaded == false)
            {
                return false;
            }
            // p is the top-left corner and w and h the size in picture pixels. All three are
            // scaled to raw cells before the inclusive ends are computed, so a 3 by 2 box at raw
            // (5, 4) covers columns 5 to 7 and rows 4 to 5.
            p = picPoint2RealPoint(p);
            w = picXtoRealX(w);
            h = picYtoRealY(h);
            //p1
            int yStart = p.Y;
            //p4
            int yEnd = p.Y + h - 1;
            //p1
            int xStart = p.X;
            //p2
            int xEnd = p.X + w - 1;
            //越界判断
            if (yStart < 0)
            {
                yStart = 0;
            }
            if (yEnd >= irRawDataHeight)
            {
                yEnd = irRawDataHeight - 1;
            }
            if (xStart < 0)
            {
                xStart = 0;
            }
            if (xEnd >= irRawDataWidth)
            {
                xEnd = irRawDataWidth - 1;
            }
            // The buffer is replaced when its length differs from w * h, and because f is passed
            // by ref the caller receives the new array. The size follows the unclipped w * h, so a
            // box hanging over an edge leaves the trailing slots unwritten.
            if (f.Length != w * h)
            {
                f = new float[w * h];
            }
            int index = 0;
            atemp = 0;
            // Extremes are seeded from the clamped top-left cell, which makes the else-if minimum
            // test sound as in the line reader. Values enter f row by row, left to right.
            tmax = tmin = m_dataTempMatrix[xStart, yStart];
            pmax = pmin = new Point(xStart, yStart);
            float sum = 0;
            int CountN = 0;
            for (int i = yStart; i <= yEnd; i++)
            {
                for (int j = xStart; j <= xEnd; j++)
                {
                    float data = 0;
                    data = m_dataTempMatrix[j, i];
                    sum += data;
                    f[index++] = data;
                    CountN++;
                    if (data > tmax)
                    {
                        tmax = data;
                        pmax.X = j;
                        pmax.Y = i;
                    }
                    else if (data < tmin)
                    {
                        tmin = data;
                        pmin.X = j;
                        pmin.Y = i;
                    }
                }
            }
            // CountN equals the clipped area, (xEnd - xStart + 1) * (yEnd - yStart + 1).
            atemp = sum / CountN;
            pmax = realPoint2PicPoint(pmax);
            pmin = realPoint2PicPoint(pmin);
            ShapeTempTransverter(tempUnit, ref tmax, ref tmin, ref atemp);
            return true;
        }


        private bool getEllipseTemp(Point p, int w, int h, ref float[] f, ref float atemp, ref Point pmax, ref float tmax, ref Point pmin, ref float tmin)
        {
            // p, w and h describe the ellipse's bounding box in picture pixels. After scaling to
            // raw cells, the ellipse has semi-axes w/2 and h/2 around the box centre. Returns
            // false only when no IR data is loaded.
            if (isIRDataLoaded == false)
            {
                return false;
            }
            p = picPoint2RealPoint(p);
            w = picXtoRealX(w);
            h = picYtoRealY(h);
                float peakWidth = w / 2f;
                float peakHeight = h / 2f;//椭圆长短轴
                // The centre can fall on a half cell; a 5-cell width puts it at p.X + 2.5.
                PointF center = new PointF(p.X + peakWidth, p.Y + peakHeight);
                int yStart = p.Y;
                int yEnd = p.Y + h -1;
                int xStart = p.X;
                int xEnd = p.X + w -1;
                //越界判断
                if (yStart < 0)
                {
                    yStart = 0;
                }
                if (yEnd >= irRawDataHeight)
                {
                    yEnd = irRawDataHeight - 1;
                }
                if (xStart < 0)
                {
                    xStart = 0;
                }
                if (xEnd >= irRawDataWidth)
                {
                    xEnd = irRawDataWidth - 1;
                }
                // CanshuA is a squared, CanshuB is b squared and CanshuK is their ratio, so the
                // half-width of the chord in row i is sqrt(a² - (a²/b²)(i - cy)²), that is a times
                // sqrt(1 - ((i - cy)/b)²).
                float CanshuA = peakWidth * peakWidth;
                float CanshuB = peakHeight * peakHeight;
                float CanshuK = CanshuA / CanshuB;
                int index = 0;
                int CountN = 0;
                atemp = 0;
                // NaN again marks "no sample yet", because rows can be skipped or clipped.
                tmax = tmin = Single.NaN;
                pmax = pmin = Point.Empty;
                float sum = 0;
                for (int i = yStart; i <= yEnd; i++)
                {
                    // Example with a 4 by 4 box at (0, 0): a = b = 2 and the centre is (2, 2). Row
                    // 0 gives delta 0, one cell at x = 2. Rows 1 and 3 give delta ≈ 1.73, x from 0
                    // to 4 clamped to 3. Row 2 gives delta 2, also 0 to 3. That makes 13 cells in
                    // all.
                    float delta = CanshuA - CanshuK * (i - center.Y) * (i - center.Y);
                    delta = (float)Math.Sqrt(delta);
                    // Math.Round with 0 digits rounds halves to the even integer, so a chord edge
                    // at exactly x.5 goes to the even neighbour.
                    int p1x = (int)Math.Round((center.X - delta), 0);
                    int p2x = (int)Math.Round((center.X + delta), 0);
                    // A chord lying wholly right or left of the clipped box skips its row; a chord
                    // overlapping the box is cut to xStart..xEnd.
                    if (p1x > xEnd)
                    {
                        continue;
                    }
                    if (p1x < xStart)
                    {
                        p1x = xStart;//可能取值越界
                    }
                    if (p2x < xStart)
                    {
                        continue;
                    }
                    if (p2x > xEnd)
                    {
                        p2x = xEnd;
                    }
                    for (int j = p1x; j <= p2x; j++)
                    {
                        float data = 0;
                        data = m_dataTempMatrix[j, i];
                        // Cells are packed row by row from index 0 into f as passed in, so the
                        // caller's buffer sets the capacity.
                        f[index++] = data;
                        sum += data;
                        CountN += 1;
                        if (Single.NaN.Equals(tmax) || data > tmax)
                        {
                            tmax = data;
                            pmax.X = j;
                            pmax.Y = i;
                        }
                        if (Single.NaN.Equals(tmin) || data < tmin)
                        {
                            tmin = data;
                            pmin.X = j;
                            pmin.Y = i;
                        }
                    }
                }
                // If every row was skipped, CountN is 0, so atemp becomes NaN and tmax and tmin
                // stay NaN.
                atemp = sum / CountN;
                pmax = realPoint2PicPoint(pmax);
                pmin = realPoint2PicPoint(pmin);
                ShapeTempTransverter(tempUnit, ref tmax, ref tmin, ref atemp);
                return true;

        }

        private bool ChangePalette(byte palette)
        {
            // Without an SDK handle nothing is sent and the shown image is left as it is.
            if (IntPtr.Zero == m_sdkhandle) return false;

            int iret;
            SDK_PALETTE sdkpalette;
            sdkpalette = new SDK_PALETTE();
            sdkpalette.bMode = palette;
            

            SDK_DATA sdkdata;
            sdkdata = new SDK_DATA();
            sdkdata.enType = SDK_DATA_TYPE.SDK_DATAID_PALETTE;
            // SDK_DATA carries its payload as a raw pointer tagged by enType, so the SDK_PALETTE
            // holding the palette byte in bMode is copied into a block from AllocHGlobal.
            sdkdata.pvData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SDK_PALETTE)));
            // StructureToPtr with fDeleteOld set to false writes into the block without first
            // releasing any previous contents, which fits memory that was just allocated.
            System.Runtime.InteropServices.Marshal.StructureToPtr(sdkpalette, sdkdata.pvData, false);
            // A nonzero return from IR_SDK_DataOption counts as failure, and the current bitmap
            // stays on screen.
            if ((iret = IRAInterface.IR_SDK_DataOption(m_sdkhandle, ref sdkdata, 1)) != 0)
            {                
                return false;
            }
            // On success the image is fetched again with GetIRImage, shown, and the picture box is
            // recentred in its parent.
            m_bitmap = GetIRImage();
            pictureBox1.Image = m_bitmap;
            CenterizePicturebox();
            return true;
        }

        private void SetPalletteCbx(byte palette)
        {
            // palette indexes palleteBitmaps directly, so it must be a valid index there. The same
            // swatch goes on the palette button and the stand picture box, and Invalidate makes
            // the button repaint its new background.
            this.buttonPallete.BackgroundImage = palleteBitmaps[palette];
            this.pictureBoxPaletteStand.Image = palleteBitmaps[palette];
            this.buttonPallete.Invalidate();
        }

        private void RallefenSetPalletteCbx(int palette)
        {
            // Same as SetPalletteCbx, but reads DytpalleteBitmaps with an int index.
            this.buttonPallete.BackgroundImage = DytpalleteBitmaps[palette];
            this.pictureBoxPaletteStand.Image = DytpalleteBitmaps[palette];
            this.buttonPallete.Invalidate();
        }

        private void comboBoxPalette_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        //在图片大小变化后，根据原比例对各shape位置调整
        private void AdjustShapeLocationAfterPicRatioChanged(double oldRatio)
        {
           
            // Every stored coordinate is scaled by picRatio / oldRatio through RatioPoint, so this
            // must run after picRatio holds the new ratio, with oldRatio being the ratio the
            // shapes were laid out for. A spot keeps only point1 and passes Point.Empty as its
            // second corner, and its label sits at the shape's new location.
            foreach(ShapeSet iSpot in mshapeSets.spotList)
            {
                Point pNew = RatioPoint(oldRatio, this.picRatio, iSpot.point1);
                iSpot.point1 = pNew;
                iSpot.shape.SetLocation(pNew, Point.Empty);
                iSpot.label.SetLocation(iSpot.shape.Location);
            }
            foreach (ShapeSet iRect in mshapeSets.rectList)
            {               
                // A box scales both corners. Its max and min marks are optional and move only when
                // present.
                Point pNew1 = RatioPoint(oldRatio, this.picRatio, iRect.point1);
                Point pNew2 = RatioPoint(oldRatio, this.picRatio, iRect.point2);
                
                iRect.point1 = pNew1;
                iRect.point2 = pNew2;
                iRect.shape.SetLocation(pNew1, pNew2);
                iRect.label.SetLocation(iRect.shape.Location);
                if (iRect.markMax != null)
                {
                    Point pMax = RatioPoint(oldRatio, this.picRatio, iRect.markMax.point);
                    iRect.markMax.SetLocation(pMax);
                }
                if (iRect.markMin != null)
                {
                    Point pMin = RatioPoint(oldRatio, this.picRatio, iRect.markMin.point);
                    iRect.markMin.SetLocation(pMin);
                }
            }
            foreach(ShapeSet iEllipse in mshapeSets.ellipseList)
            {
                Point pNew1 = RatioPoint(oldRatio, this.picRatio, iEllipse.point1);
                Point pNew2 = RatioPoint(oldRatio, this.picRatio, iEllipse.point2);
                iEllipse.point1 = pNew1;
                iEllipse.point2 = pNew2;
                iEllipse.shape.SetLocation(pNew1, pNew2);
                // The ellipse label sits 10 px left of the horizontal middle, on the top edge.
                // Example: corners (20, 30) and (60, 10) give (20 + 20 - 10, 10) = (30, 10).
                Point labelPos = new Point(pNew1.X < pNew2.X ? pNew1.X + (pNew2.X - pNew1.X) / 2 - 10: pNew2.X + (pNew1.X - pNew2.X) / 2 - 10, pNew1.Y < pNew2.Y ? pNew1.Y : pNew2.Y);
                iEllipse.label.SetLocation(labelPos);
                if (iEllipse.markMax != null)
                {
                    Point pMax = RatioPoint(oldRatio, this.picRatio, iEllipse.markMax.point);
                    iEllipse.markMax.SetLocation(pMax);
                }
                if (iEllipse.markMin != null)
                {
                    Point pMin = RatioPoint(oldRatio, this.picRatio, iEllipse.markMin.point);
                    iEllipse.markMin.SetLocation(pMin);
                }
            }

            foreach (ShapeSet iLine in mshapeSets.lineList)
            {
                Point pNew1 = RatioPoint(oldRatio, this.picRatio, iLine.point1);
                Point pNew2 = RatioPoint(oldRatio, this.picRatio, iLine.point2);
                iLine.point1 = pNew1;
                iLine.point2 = pNew2;
                iLine.shape.SetLocation(pNew1, pNew2);
                Point labelPos;

                // A line label goes to the upper endpoint, or to the left one on a horizontal
                // line. Example: (50, 40) and (10, 40) put it at (10, 40).
                if (pNew1.Y < pNew2.Y)
                {
                    labelPos = pNew1;
                }
                else if (pNew1.Y == pNew2.Y)
                {
                    if (pNew1.X < pNew2.X)
                    {
                        labelPos = pNew1;
                    }
                    else
                    {
                        labelPos = pNew2;
                    }
                }
                else
                {
                    labelPos = pNew2;
                }
                iLine.label.SetLocation(labelPos);
                if (iLine.markMax != null)
                {
                    Point pMax = RatioPoint(oldRatio, this.picRatio, iLine.markMax.point);
                    iLine.markMax.SetLocation(pMax);
                }
                if (iLine.markMin != null)
                {
                    Point pMin = RatioPoint(oldRatio, this.picRatio, iLine.markMin.point);
                    iLine.markMin.SetLocation(pMin);
                }
            }
            foreach (ShapeSet iPolygon in mshapeSets.polygonList)
            {
                List<Point> pNewList = new List<Point>();
                List<Point> pList = iPolygon.pointList;
                
                // The label point starts at the first vertex and is moved to scaled vertices that
                // lie higher up, as each vertex is scaled in turn.
                Point labelPoint = pList[0];
                foreach(Point p in pList)
                {
                    Point pNew = RatioPoint(oldRatio, this.picRatio, p);
                    if (labelPoint.Equals(p))
                    {
                        labelPoint = pNew;
                    }
                    else
                    {
                        if (pNew.Y < labelPoint.Y)
                        {
                            labelPoint = pNew;
                        }
                    }
                    pNewList.Add(pNew);
                }

                // The new vertex list is stored on both the shape set and its shape, so both hold
                // the scaled polygon.
                iPolygon.pointList = pNewList;
                iPolygon.shape.pointList = pNewList;
                iPolygon.shape.SetLocation(iPolygon.point1, iPolygon.point2);
                
                iPolygon.label.SetLocation(labelPoint);
                if (iPolygon.markMax != null)
                {
                    Point pMax = RatioPoint(oldRatio, this.picRatio, iPolygon.markMax.point);
                    iPolygon.markMax.SetLocation(pMax);
                }
                if (iPolygon.markMin != null)
                {
                    Point pMin = RatioPoint(oldRatio, this.picRatio, iPolygon.markMin.point);
                    iPolygon.markMin.SetLocation(pMin);
                }
            }
            // Free labels in mlabels are moved by scaling their Location; the list may be null, in
            // which case it is skipped.
            if (this.mlabels != null)
            {
                foreach (PureLabel iLabel in this.mlabels)
                {
                    Point pNew = RatioPoint(oldRatio, this.picRatio, iLabel.Location);
                    iLabel.Location = pNew;
                }
            }
        }

        private void RotateShapes()//重新调整异性shape的位置
        {
            // Applies RotatePoint to every spot, box, ellipse, line and mark, and hands polygons
            // to MovePolygons. RotatePoint reads imgShowHeight, so this must run while it still
            // holds the height before the turn; MenuItemRotate90_Click swaps the sizes only
            // afterwards.
            foreach (ShapeSet iSpot in mshapeSets.spotList)
            {
                Point pNew = RotatePoint(iSpot.point1);
                iSpot.point1 = pNew;
                iSpot.shape.SetLocation(pNew, Point.Empty);
                iSpot.label.SetLocation(iSpot.shape.Location);
            }
            foreach (ShapeSet iRect in mshapeSets.rectList)
            {
                // Both corners are rotated as given, so afterwards point1 need not be the top-left
                // one; (0, 0) becomes (H - 1, 0), the top-right.
                Point pNew1 = RotatePoint(iRect.point1);
                Point pNew2 = RotatePoint(iRect.point2);
                iRect.point1 = pNew1;
                iRect.point2 = pNew2;
                iRect.shape.SetLocation(pNew1, pNew2);
                iRect.label.SetLocation(iRect.shape.Location);
                if (iRect.markMax != null)
                {
                    Point pMax = RotatePoint(iRect.markMax.point);
                    iRect.markMax.SetLocation(pMax);
                }
                if (iRect.markMin != null)
                {
                    Point pMin = RotatePoint(iRect.markMin.point);
                    iRect.markMin.SetLocation(pMin);
                }
            }
            foreach (ShapeSet iEllipse in mshapeSets.ellipseList)
            {
                Point pNew1 = RotatePoint(iEllipse.point1);
                Point pNew2 = RotatePoint(iEllipse.point2);
                iEllipse.point1 = pNew1;
                iEllipse.point2 = pNew2;
                iEllipse.shape.SetLocation(pNew1, pNew2);
                // Unlike the rescaling path, the ellipse label here follows the shape's location
                // rather than sitting above its centre.
                iEllipse.label.SetLocation(iEllipse.shape.Location);
                if (iEllipse.markMax != null)
                {
                    Point pMax = RotatePoint(iEllipse.markMax.point);
                    iEllipse.markMax.SetLocation(pMax);
                }
                if (iEllipse.markMin != null)
                {
                    Point pMin = RotatePoint(iEllipse.markMin.point);
                    iEllipse.markMin.SetLocation(pMin);
                }
            }

            foreach (ShapeSet iLine in mshapeSets.lineList)
            {
                Point pNew1 = RotatePoint(iLine.point1);
                Point pNew2 = RotatePoint(iLine.point2);
                iLine.point1 = pNew1;
                iLine.point2 = pNew2;
                iLine.shape.SetLocation(pNew1, pNew2);
                Point labelPos;
                // Same label rule as in rescaling: the upper endpoint, or the left one on a
                // horizontal line.
                if (pNew1.Y < pNew2.Y)
                {
                    labelPos = pNew1;
                }
                else if (pNew1.Y == pNew2.Y)
                {
                    if (pNew1.X < pNew2.X)
                    {
                        labelPos = pNew1;
                    }
                    else
                    {
                        labelPos = pNew2;
                    }
                }
                else
                {
                    labelPos = pNew2;
                }
                iLine.label.SetLocation(labelPos);
                if (iLine.markMax != null)
                {
                    Point pMax = RotatePoint(iLine.markMax.point);
                    iLine.markMax.SetLocation(pMax);
                }
                if (iLine.markMin != null)
                {
                    Point pMin = RotatePoint(iLine.markMin.point);
                    iLine.markMin.SetLocation(pMin);
                }
            }
            // Polygons go through the shared helper with the same mapping, so vertices, label and
            // marks all turn alike.
            MovePolygons(RotatePoint);
           

        }

        private void FlipYShapes()//重新调整异性shape的位置
        {
            // Mirrors every shape top to bottom with FlipYPoint, which reads imgShowHeight. A
            // vertical flip leaves the shown size unchanged, so running FlipYMatrix before or
            // after does not change the points.
            foreach (ShapeSet iSpot in mshapeSets.spotList)
            {
                Point pNew = FlipYPoint(iSpot.point1);
                iSpot.point1 = pNew;
                iSpot.shape.SetLocation(pNew, Point.Empty);
                iSpot.label.SetLocation(iSpot.shape.Location);
            }
            foreach (ShapeSet iRect in mshapeSets.rectList)
            {
                Point pNew1 = FlipYPoint(iRect.point1);
                Point pNew2 = FlipYPoint(iRect.point2);
                iRect.point1 = pNew1;
                iRect.point2 = pNew2;
                iRect.shape.SetLocation(pNew1, pNew2);
                iRect.label.SetLocation(iRect.shape.Location);
                if (iRect.markMax != null)
                {
                    Point pMax = FlipYPoint(iRect.markMax.point);
                    iRect.markMax.SetLocation(pMax);
                }
                if (iRect.markMin != null)
                {
                    Point pMin = FlipYPoint(iRect.markMin.point);
                    iRect.markMin.SetLocation(pMin);
                }
            }
            foreach (ShapeSet iEllipse in mshapeSets.ellipseList)
            {
                Point pNew1 = FlipYPoint(iEllipse.point1);
                Point pNew2 = FlipYPoint(iEllipse.point2);
                iEllipse.point1 = pNew1;
                iEllipse.point2 = pNew2;
                iEllipse.shape.SetLocation(pNew1, pNew2);
                iEllipse.label.SetLocation(iEllipse.shape.Location);
                if (iEllipse.markMax != null)
                {
                    Point pMax = FlipYPoint(iEllipse.markMax.point);
                    iEllipse.markMax.SetLocation(pMax);
                }
                if (iEllipse.markMin != null)
                {
                    Point pMin = FlipYPoint(iEllipse.markMin.point);
                    iEllipse.markMin.SetLocation(pMin);
                }
            }

            foreach (ShapeSet iLine in mshapeSets.lineList)
            {
                Point pNew1 = FlipYPoint(iLine.point1);
                Point pNew2 = FlipYPoint(iLine.point2);
                iLine.point1 = pNew1;
                iLine.point2 = pNew2;
                iLine.shape.SetLocation(pNew1, pNew2);
                Point labelPos;
                if (pNew1.Y < pNew2.Y)
                {
                    labelPos = pNew1;
                }
                else if (pNew1.Y == pNew2.Y)
                {
                    if (pNew1.X < pNew2.X)
                    {
                        labelPos = pNew1;
                    }
                    else
                    {
                        labelPos = pNew2;
                    }
                }
                else
                {
                    labelPos = pNew2;
                }
                iLine.label.SetLocation(labelPos);
                if (iLine.markMax != null)
                {
                    Point pMax = FlipYPoint(iLine.markMax.point);
                    iLine.markMax.SetLocation(pMax);
                }
                if (iLine.markMin != null)
                {
                    Point pMin = FlipYPoint(iLine.markMin.point);
                    iLine.markMin.SetLocation(pMin);
                }
            }
            MovePolygons(FlipYPoint);
          

        }

        private void FlipXShapes()//重新调整异性shape的位置
        {
            // Left-to-right counterpart using FlipXPoint and imgShowWidth, with the same label
            // rules as RotateShapes.
            foreach (ShapeSet iSpot in mshapeSets.spotList)
            {
                Point pNew = FlipXPoint(iSpot.point1);
                iSpot.point1 = pNew;
                iSpot.shape.SetLocation(pNew, Point.Empty);
                iSpot.label.SetLocation(iSpot.shape.Location);
            }
            foreach (ShapeSet iRect in mshapeSets.rectList)
            {
                                
                Point pNew1 = FlipXPoint(iRect.point1);
                Point pNew2 = FlipXPoint(iRect.point2);
                iRect.point1 = pNew1;
                iRect.point2 = pNew2;
                iRect.shape.SetLocation(pNew1, pNew2);
                iRect.label.SetLocation(iRect.shape.Location);
                if (iRect.markMax != null)
                {
                    Point pMax = FlipXPoint(iRect.markMax.point);
                    iRect.markMax.SetLocation(pMax);
                }
                if (iRect.markMin != null)
                {
                    Point pMin = FlipXPoint(iRect.markMin.point);
                    iRect.markMin.SetLocation(pMin);
                }
            }
            foreach (ShapeSet iEllipse in mshapeSets.ellipseList)
            {
                Point pNew1 = FlipXPoint(iEllipse.point1);
                Point pNew2 = FlipXPoint(iEllipse.point2);
                iEllipse.point1 = pNew1;
                iEllipse.point2 = pNew2;
                iEllipse.shape.SetLocation(pNew1, pNew2);
                iEllipse.label.SetLocation(iEllipse.shape.Location);
                if (iEllipse.markMax != null)
                {
                    Point pMax = FlipXPoint(iEllipse.markMax.point);
                    iEllipse.markMax.SetLocation(pMax);
                }
                if (iEllipse.markMin != null)
                {
                    Point pMin = FlipXPoint(iEllipse.markMin.point);
                    iEllipse.markMin.SetLocation(pMin);
                }
            }

            foreach (ShapeSet iLine in mshapeSets.lineList)
            {
                Point pNew1 = FlipXPoint(iLine.point1);
                Point pNew2 = FlipXPoint(iLine.point2);
                iLine.point1 = pNew1;
                iLine.point2 = pNew2;
                iLine.shape.SetLocation(pNew1, pNew2);
                Point labelPos;
                if (pNew1.Y < pNew2.Y)
                {
                    labelPos = pNew1;
                }
                else if (pNew1.Y == pNew2.Y)
                {
                    if (pNew1.X < pNew2.X)
                    {
                        labelPos = pNew1;
                    }
                    else
                    {
                        labelPos = pNew2;
                    }
                }
                else
                {
                    labelPos = pNew2;
                }
                iLine.label.SetLocation(labelPos);
                if (iLine.markMax != null)
                {
                    Point pMax = FlipXPoint(iLine.markMax.point);
                    iLine.markMax.SetLocation(pMax);
                }
                if (iLine.markMin != null)
                {
                    Point pMin = FlipXPoint(iLine.markMin.point);
                    iLine.markMin.SetLocation(pMin);
                }
            }
            MovePolygons(FlipXPoint);
            
        }

        /// <summary>
        /// Moves every polygon vertex and mark with the given point mapping; the label follows the
        /// topmost vertex.
        /// </summary>
        private void MovePolygons(Func<Point, Point> move)
        {
            foreach (ShapeSet iPolygon in mshapeSets.polygonList)
            {
                List<Point> pNewList = new List<Point>();
                Point labelPoint = Point.Empty;
                foreach (Point p in iPolygon.pointList)
                {
                    Point pNew = move(p);
                    // The first new vertex always seeds labelPoint, so the Point.Empty start never
                    // survives a non-empty list. A later vertex replaces it only when strictly
                    // higher, so ties keep the earlier one.
                    if (pNewList.Count == 0 || pNew.Y < labelPoint.Y)
                    {
                        labelPoint = pNew;
                    }
                    pNewList.Add(pNew);
                }
                iPolygon.pointList = pNewList;
                iPolygon.shape.pointList = pNewList;
                iPolygon.shape.SetLocation(iPolygon.point1, iPolygon.point2);
                // An empty vertex list leaves the label at Point.Empty.
                iPolygon.label.SetLocation(labelPoint);
                if (iPolygon.markMax != null)
                {
                    iPolygon.markMax.SetLocation(move(iPolygon.markMax.point));
                }
                if (iPolygon.markMin != null)
                {
                    iPolygon.markMin.SetLocation(move(iPolygon.markMin.point));
                }
            }
        }

        private Point RatioPoint(double oldRatio, double newRatio, Point p)
        {
            // Each coordinate is multiplied by newRatio / oldRatio and truncated toward zero: with
            // oldRatio 2 and newRatio 3, (5, 3) becomes (7, 4). Because of the truncation, scaling
            // back need not return the start: (7, 4) from 3 to 2 gives (4, 2).
            Point pNew = new Point() { X= (int)(p.X * newRatio / oldRatio), Y = (int)(p.Y * newRatio / oldRatio) };
            return pNew;
        }

        private int RatioInt(double oldRatio, double newRatio, int x)
        {
            // Single-value form of RatioPoint, truncating the same way.
            return (int)(x * newRatio / oldRatio);
        }

        /// <summary>
        /// A clockwise quarter turn maps pixel (x, y) to (H - 1 - y, x), where H is the shown height
        /// before rotation, as the bitmap's own turn does. With H = 240, (10, 20) becomes (219, 10).
        /// </summary>
        private Point RotatePoint(Point p)
        {
            Point pNew = new Point() { X = imgShowHeight - 1 - p.Y, Y = p.X };
            return pNew;
        }

       
        private Point FlipYPoint(Point p)
        {//因为s.size变化了，相应的位置也要改动
            // Mirrors across the horizontal middle: with a height of 240, (10, 20) becomes (10,
            // 219), and applying it twice gives back the original point.
            Point pNew = new Point() { X = p.X, Y = imgShowHeight - 1 - p.Y};
            return pNew;
        }

        private Point FlipXPoint(Point p)
        {//因为s.size变化了，相应的位置也要改动
            // Mirrors across the vertical middle: with a width of 320, (10, 20) becomes (309, 20).
            Point pNew = new Point() { X = imgShowWidth - 1 - p.X, Y = p.Y};
            return pNew;
        }



        private void RotateMatrix()
        {
            // With no matrix there is nothing to turn, and the raw sizes are left unswapped as
            // well.
            if (m_dataTempMatrix == null)
                return;
            float[,] dataTempMatrixNew = null;
            // The new grid has its dimensions swapped, since the matrix is [x, y] and a quarter
            // turn exchanges width and height.
            dataTempMatrixNew = new float[irRawDataHeight, irRawDataWidth];
            for (int i = 0; i < irRawDataWidth; i++)
            {
                int new_i = i;
                int new_j = 0;
                // Walking each old column from the bottom while new_j counts up writes old[x, y]
                // to new[H - 1 - y, x], with H the old raw height. This is the clockwise mapping
                // RotatePoint applies to shapes. Example: with H = 3, old[1, 0] lands in new[2,
                // 1].
                for (int j = irRawDataHeight-1; j >= 0; j--)
                {
                    dataTempMatrixNew[new_j++, new_i] = m_dataTempMatrix[i, j];
                }
            }
            m_dataTempMatrix = null;
            m_dataTempMatrix = dataTempMatrixNew;
            // The raw sizes are swapped last because the loops above index with the old ones.
            ushort temp = irRawDataHeight;
            irRawDataHeight = irRawDataWidth;
            irRawDataWidth = temp;
        }

        private void FlipYMatrix()
        {
            if (m_dataTempMatrix == null)
                return;
            float[,] dataTempMatrixNew = null;
            // Dimensions stay the same; each column is reversed top to bottom, new[x, y] = old[x,
            // H - 1 - y], matching FlipYPoint.
            dataTempMatrixNew = new float[irRawDataWidth, irRawDataHeight];
            for (int i = 0; i < irRawDataWidth; i++)
            {
                for (int j = 0; j < irRawDataHeight; j++)
                {
                    dataTempMatrixNew[i, j] = m_dataTempMatrix[i, irRawDataHeight - j - 1];
                }
            }
            m_dataTempMatrix = null;
            m_dataTempMatrix = dataTempMatrixNew;
        }


        private void FlipXMatrix()
        {

            if (m_dataTempMatrix == null)
                return;
            float[,] dataTempMatrixNew = null;
            // Dimensions stay the same; columns are reversed, new[x, y] = old[W - 1 - x, y],
            // matching FlipXPoint.
            dataTempMatrixNew = new float[irRawDataWidth, irRawDataHeight];
            for (int i = 0; i < irRawDataWidth; i++)
            {
                for (int j = 0; j < irRawDataHeight; j++)
                {
                    dataTempMatrixNew[i, j] = m_dataTempMatrix[irRawDataWidth - i - 1, j];
                }
            }
            m_dataTempMatrix = null;
            m_dataTempMatrix = dataTempMatrixNew;
        }

        private void CenterizePicturebox()
        {
            // Centres pictureBox1 in its parent's client area using integer halves. An 800 by 600
            // area and a 640 by 480 box give (80, 60), and a box larger than the area gets
            // negative coordinates, so it overhangs evenly.
            Size panelSize = pictureBox1.Parent.ClientSize;
            Point pictureBoxLocation = new Point((panelSize.Width - pictureBox1.Width) / 2, (panelSize.Height - pictureBox1.Height) / 2);
            pictureBox1.Location = pictureBoxLocation;
        }

        private void MenuItemRotate90_Click(object sender, EventArgs e)
        {
            
            
            // cs holds the picture box's child controls while the view is transformed: they are
            // copied out and removed so the refresh and the moves happen without them, then added
            // back at the end. The stash is taken only when cs is null, so one already present is
            // kept.
            if (cs == null)
            {
                Control.ControlCollection controls = this.pictureBox1.Controls;

                cs = new Control[controls.Count];

                controls.CopyTo(cs, 0);

                pictureBox1.Controls.Clear();
            }
            pictureBox1.Refresh();

            
            // The accumulated rotation is kept in 0, 90, 180 or 270, as "rotate, then flip" for the
            // redraw: after a single mirror a clockwise turn is 270.
            m_RotFlip.Rotate += (m_RotFlip.FlipX != m_RotFlip.FlipY) ? 270 : 90;
            // Both possible additions are below 360, so one subtraction brings the sum back into 0
            // to 270.
            if (m_RotFlip.Rotate >= 360)
                m_RotFlip.Rotate -= 360;


            // Rotate90FlipNone turns the bitmap clockwise, and the box takes the bitmap's swapped
            // size before it is recentred.
            m_bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
            pictureBox1.Width = m_bitmap.Width;
            pictureBox1.Height = m_bitmap.Height;
            pictureBox1.Image = m_bitmap;
            CenterizePicturebox();
         
            // Order matters here. RotateShapes reads imgShowHeight before the swap below,
            // RotateMatrix swaps the raw sizes itself, and only then are the shown sizes
            // exchanged.
            RotateShapes();

            RotateMatrix();
            ushort temp = imgShowHeight;
            imgShowHeight = imgShowWidth;
            imgShowWidth = temp;

            pictureBox1.Refresh();

            // The child controls return after the final refresh, and cs is cleared for the next
            // transform.
            if (cs != null)
            {
                pictureBox1.Controls.AddRange(cs);

                cs = null;
            }
        }

        private void MenuItemFlipX_Click(object sender, EventArgs e)
        {
            if (cs == null)
            {
                Control.ControlCollection controls = this.pictureBox1.Controls;

                cs = new Control[controls.Count];

                controls.CopyTo(cs, 0);

                pictureBox1.Controls.Clear();
            }
            pictureBox1.Refresh();


            // FlipX is toggled so the accumulated state matches the bitmap. A mirror keeps the
            // bitmap's size, so neither the box nor imgShowWidth changes.
            m_RotFlip.FlipX = !m_RotFlip.FlipX;
            m_bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            pictureBox1.Image = m_bitmap;

            // Shapes and matrix are mirrored with the same x to W - 1 - x rule. Neither step
            // changes a size, so their relative order does not matter.
            FlipXShapes();
            //temperatureData
            FlipXMatrix();
            

            pictureBox1.Refresh();

            if (cs != null)
            {
                pictureBox1.Controls.AddRange(cs);

                cs = null;
            }
        }

        private void MenuItemFlipY_Click(object sender, EventArgs e)
        {
            if (cs == null)
            {
                Control.ControlCollection controls = this.pictureBox1.Controls;

                cs = new Control[controls.Count];

                controls.CopyTo(cs, 0);

                pictureBox1.Controls.Clear();
            }
            pictureBox1.Refresh();


            m_RotFlip.FlipY = !m_RotFlip.FlipY;
            // Rotate180FlipX is the same transform as a vertical mirror, RotateNoneFlipY, so the
            // bitmap is flipped top to bottom in step with FlipYShapes and FlipYMatrix.
            m_bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            pictureBox1.Image = m_bitmap;

            FlipYShapes();

            //temperatureData
            FlipYMatrix();

            pictureBox1.Refresh();

            if (cs != null)
            {
                pictureBox1.Controls.AddRange(cs);

                cs = null;
            }
        }


        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // Select mode sets the default cursor and the OTHERS shape type, without calling
            // darw_pic_base.
            pictureBox1.Cursor = Cursors.Default;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
        }

        private void buttonLabel_Click(object sender,EventArgs e)
        {
            // The label tool sets its cursor and the LABEL type, also without calling
            // darw_pic_base.
            pictureBox1.Cursor = curLabel;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_LABEL;
        }

        private void buttonPoint_Click(object sender, EventArgs e)
        {
            // Each drawing tool sets its cursor and m_curShapeType, then calls darw_pic_base.
            pictureBox1.Cursor = curPoint;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_SPOT;
            darw_pic_base();

        }

        private void buttonRect_Click(object sender, EventArgs e)
        {
            pictureBox1.Cursor = curRect;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_BOX;
            darw_pic_base();
        }

        private void button_polygon_Click(object sender, EventArgs e)
        {
            // The polygon tool reuses the rectangle cursor, curRect.
            pictureBox1.Cursor = curRect;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_POLYGON;
            darw_pic_base();
        }

        private void buttonElipse_Click(object sender, EventArgs e)
        {
            pictureBox1.Cursor = curElipse;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_ELIPSE;
            darw_pic_base();
        }

        private void buttonLine_Click(object sender, EventArgs e)
        {
            pictureBox1.Cursor = curLine;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_LINE;
            darw_pic_base();
        }
    }
}
