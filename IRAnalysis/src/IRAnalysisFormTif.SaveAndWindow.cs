using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using AnalysisSDKAdapter;
using TiffextDll;

namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        private void buttonCloseForm_Click(object sender, EventArgs e)
        {
            DialogResult result;
            List<ShapeSet> spots = mshapeSets.spotList;
            List<ShapeSet> lines = mshapeSets.lineList;
            List<ShapeSet> rects = mshapeSets.rectList;
            List<ShapeSet> ellips = mshapeSets.ellipseList;
            List<ShapeSet> polygons = mshapeSets.polygonList;
            // When is_objs is false and every shape list is empty, the form closes without asking,
            // since there is nothing to save.
            if (!is_objs)
            {
                if (rects.Count == 0 && spots.Count == 0 && lines.Count == 0 && ellips.Count == 0 && polygons.Count == 0)
                {
                    //如果没有添加新图形，则关闭退出
                    Close();
                    return;
                }
            }
            string title = resourceManager.GetString("prompt");
            string message = resourceManager.GetString("saveObjs");
            MessageBoxEx.ButtonMsg btmsg;
            //获取当前区域名称
            string cultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            // Only the exact culture name "en" gets English buttons. Every other culture,
            // including "en-US", gets the Chinese Yes/No buttons.
            if ("en".Equals(cultureName))
            {
                btmsg = MessageBoxEx.ButtonMsg.YesNo_en;
            }
            else
            {
                btmsg = MessageBoxEx.ButtonMsg.YesNo_zh;
            }
            result = MessageBoxEx.Show(btmsg, message, title, "");
            if (result == DialogResult.No)
            {
                Close();
                return;
            }
            // Flips are undone only after the user chooses to save. On "No" the form closes with
            // the shapes still flipped, which is harmless because nothing is written.
            if (m_RotFlip.FlipX)
            {
                FlipXShapes();
            }
            if (m_RotFlip.FlipY)
            {
                FlipYShapes();
            }
            //先翻转、旋转回去
            if (m_RotFlip.Rotate != 0)
            {
                // RotateShapes runs (4 - Rotate/90) times so the total turn comes to a full
                // circle. For example, Rotate = 90 gives 3 calls and Rotate = 270 gives 1. The
                // flips act on the turned picture (the rotate handler keeps that form), so they
                // are undone first.
                for (int i = 0; i < (4 - m_RotFlip.Rotate / 90); i++)
                {
                    //旋转
                    RotateShapes();
                }
            }
            // The order here is a contract with writeirTifObjs. Its switch treats index 0 as
            // spots, 1 as lines, 2 as rectangles, 3 as ellipses and 4 as polygons.
            List<List<ShapeSet>> alllist = new List<List<ShapeSet>>();
            alllist.Add(spots);
            alllist.Add(lines);
            alllist.Add(rects);
            alllist.Add(ellips);
            alllist.Add(polygons);

            //读取原文件
            IntPtr tifRead = TiffextDll.TiffextApi.TIFFdytOpen(filename, "r");
            // On any open or validation failure the method returns without closing the form or
            // touching the file.
            if (tifRead == IntPtr.Zero)
            {
                Console.WriteLine("failed.");
                return;
            }
            if (!TiffextDll.TiffextApi.TIFF_validTIFFTag(tifRead))
            {
                Console.WriteLine("invalid tiff file.");
                TiffextDll.TiffextApi.TIFFdytClose(tifRead);
                return;
            }
            ushort version = TiffextDll.TiffextApi.TIFF_getVersion(tifRead);
            Console.WriteLine("version:" + version.ToString());

            TiffextDll.TiffextApi.tiffCOVERFRAMEINFO coverInfo = new TiffextDll.TiffextApi.tiffCOVERFRAMEINFO();
            List<TiffextDll.TiffextApi.tiffFRAMEINFO> frameInfos = new List<TiffextDll.TiffextApi.tiffFRAMEINFO>();
            List<int[]> frameRgbas = new List<int[]>();
            TiffextDll.TiffextApi.tiffIRFRAMEINFO irFrameInfo = new TiffextDll.TiffextApi.tiffIRFRAMEINFO();
            TiffextDll.TiffextApi.tiffIMAGESHIFTINFO shiftInfo = new TiffextDll.TiffextApi.tiffIMAGESHIFTINFO();
            TiffextDll.TiffextApi.tiffGPSINFO gpsInfo = new TiffextDll.TiffextApi.tiffGPSINFO();
            // This is only an initial capacity. The buffer is replaced by a larger one when an IR
            // frame reports more temperature cells.
            float[] temperatures = new float[76800];
            IntPtr irObjs = IntPtr.Zero;
            ushort irObjNum = 0;
            int frameIndex = 0;
            do
            {
                // Each native read fills unmanaged memory that is copied into a managed struct and
                // then freed. Every path through the branch frees the pointer once.
                IntPtr framePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffFRAMEINFO)));
                if (TiffextDll.TiffextApi.TIFF_readCurrentFrameInfo(tifRead, framePtr) != 0)
                {
                    Marshal.FreeHGlobal(framePtr);
                    Console.WriteLine("fail to read frame " + frameIndex.ToString());
                }
                else
                {
                    TiffextDll.TiffextApi.tiffFRAMEINFO frameInfo = (TiffextDll.TiffextApi.tiffFRAMEINFO)Marshal.PtrToStructure(framePtr, typeof(TiffextDll.TiffextApi.tiffFRAMEINFO));
                    Marshal.FreeHGlobal(framePtr);
                    TiffextDll.TiffextApi.printframeinfo(ref frameInfo);
                    frameInfos.Add(frameInfo);
                    // Frame 0 is always handled as the cover frame, whatever its imagetype. Later
                    // frames are dispatched on imagetype 1 (infrared) or 2 (visible).
                    if (frameIndex == 0)
                    {
                        //封面帧
                        IntPtr coverPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffCOVERFRAMEINFO)));
                        if (TiffextDll.TiffextApi.TIFF_readCoverFrameInfo(tifRead, coverPtr) != 0)
                        {
                            Console.WriteLine("fail to read cover");
                        }
                        else
                        {
                            coverInfo = (TiffextDll.TiffextApi.tiffCOVERFRAMEINFO)Marshal.PtrToStructure(coverPtr, typeof(TiffextDll.TiffextApi.tiffCOVERFRAMEINFO));
                            TiffextDll.TiffextApi.printcoverinfo(ref coverInfo);
                        }
                        Marshal.FreeHGlobal(coverPtr);
                    }
                    else if (frameInfo.imagetype == 1)
                    {
                        //红外帧：温度数据和分析对象
                        IntPtr irPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffIRFRAMEINFO)));
                        if (TiffextDll.TiffextApi.TIFF_readTemperatureData(tifRead, irPtr) != 0)
                        {
                            Marshal.FreeHGlobal(irPtr);
                            Console.WriteLine("fail to TIFF_readTemperatureData");
                        }
                        else
                        {
                            irFrameInfo = (TiffextDll.TiffextApi.tiffIRFRAMEINFO)Marshal.PtrToStructure(irPtr, typeof(TiffextDll.TiffextApi.tiffIRFRAMEINFO));
                            Marshal.FreeHGlobal(irPtr);
                            TiffextDll.TiffextApi.printirframeinfo(ref irFrameInfo);
                            // The product is computed in long so that large width × height values
                            // cannot wrap. For example, 640 × 480 = 307200 is accepted and grows
                            // the buffer. Counts of zero or less, or counts above int.MaxValue,
                            // are rejected before any allocation.
                            long temperatureCount = (long)irFrameInfo.temperaturewidth * irFrameInfo.temperatureheight;
                            if (temperatureCount <= 0 || temperatureCount > int.MaxValue)
                            {
                                Console.WriteLine("fail to TIFF_readTemperature");
                            }
                            else
                            {
                                if (temperatureCount > temperatures.Length)
                                {
                                    temperatures = new float[(int)temperatureCount];
                                }
                                // Passing temperatures[0] by ref hands the native side the address
                                // of the first element. The array must therefore be non-empty and
                                // at least temperatureCount long, which the check above
                                // guarantees.
                                if (TiffextDll.TiffextApi.TIFF_readTemperature(tifRead, ref temperatures[0]) != 0)
                                {
                                    Console.WriteLine("fail to TIFF_readTemperature");
                                }
                            }
                        }
                        // IR objects are read for every infrared frame even if the temperature
                        // read failed. Only their count is logged; the shapes written later come
                        // from the form's lists.
                        if (TiffextDll.TiffextApi.TIFF_readIRObjs(tifRead, ref irObjs, out irObjNum) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readIRObjs");
                        }
                        else
                        {
                            Console.WriteLine("get " + irObjNum.ToString() + " ir objs");
                            TiffextDll.TiffextApi.printIRObjsinfo(irObjs, irObjNum);
                        }
                    }
                    else if (frameInfo.imagetype == 2)
                    {
                        //可见光帧：偏移和GPS信息
                        IntPtr shiftPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffIMAGESHIFTINFO)));
                        if (TiffextDll.TiffextApi.TIFF_readShiftInfo(tifRead, shiftPtr) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readShiftInfo");
                        }
                        else
                        {
                            shiftInfo = (TiffextDll.TiffextApi.tiffIMAGESHIFTINFO)Marshal.PtrToStructure(shiftPtr, typeof(TiffextDll.TiffextApi.tiffIMAGESHIFTINFO));
                            TiffextDll.TiffextApi.printshiftinfo(ref shiftInfo);
                        }
                        Marshal.FreeHGlobal(shiftPtr);
                        IntPtr gpsPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffGPSINFO)));
                        if (TiffextDll.TiffextApi.TIFF_readGPSInfo(tifRead, gpsPtr) != 0)
                        {
                            Console.WriteLine("failt to TIFF_readGPSInfo");
                        }
                        else
                        {
                            gpsInfo = (TiffextDll.TiffextApi.tiffGPSINFO)Marshal.PtrToStructure(gpsPtr, typeof(TiffextDll.TiffextApi.tiffGPSINFO));
                            TiffextDll.TiffextApi.printGPSinfo(ref gpsInfo);
                        }
                        Marshal.FreeHGlobal(gpsPtr);
                    }
                    // The RGBA buffer holds one int per pixel, e.g. 640 × 480 gives 307200 ints. A
                    // frame is added to frameRgbas only when the native read succeeds.
                    long pixelCount = (long)frameInfo.imagewidth * frameInfo.imageheight;
                    if (pixelCount <= 0 || pixelCount > int.MaxValue)
                    {
                        Console.WriteLine("fail to TIFF_readCurrentFrameRGBA");
                    }
                    else
                    {
                        int[] rgba = new int[(int)pixelCount];
                        if (TiffextDll.TiffextApi.TIFF_readCurrentFrameRGBA(tifRead, frameInfo.imagewidth, frameInfo.imageheight, ref rgba[0]) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readCurrentFrameRGBA");
                        }
                        else
                        {
                            frameRgbas.Add(rgba);
                        }
                    }
                }
                frameIndex++;
            } while (frameIndex < 3 && TiffextDll.TiffextApi.TIFF_nextFrame(tifRead) == 0);
            TiffextDll.TiffextApi.TIFFdytClose(tifRead);
            if (frameInfos.Count == 0 || frameInfos.Count != frameIndex || frameRgbas.Count != frameInfos.Count)
            {
                Console.WriteLine("incomplete frame data, file not rewritten.");
                return;
            }

            //清空原文件后重新写入
            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
            fs.Close();
            fs.Dispose();
            IntPtr tifWrite = TiffextDll.TiffextApi.TIFFdytOpen(filename, "w");
            if (tifWrite == IntPtr.Zero)
            {
                Console.WriteLine("write tiff failed.");
                return;
            }
            TiffextDll.TiffextApi.TIFF_setTIFFTag(tifWrite);
            TiffextDll.TiffextApi.TIFF_setVersion(tifWrite);
            // The write loop mirrors the read loop. It uses the same frame order, cover at index
            // 0, and type-specific data for imagetype 1 and 2, so the rewritten file keeps its
            // layout.
            frameIndex = 0;
            do
            {
                TiffextDll.TiffextApi.tiffFRAMEINFO frameInfo = frameInfos[frameIndex];
                if (TiffextDll.TiffextApi.TIFF_writeCurrentFrameInfo(tifWrite, ref frameInfo) != 0)
                {
                    Console.WriteLine("TIFF_writeCurrentFrameInfo fail at " + frameIndex.ToString());
                }
                if (frameIndex == 0)
                {
                    if (TiffextDll.TiffextApi.TIFF_writeCoverFrameInfo(tifWrite, ref coverInfo) != 0)
                    {
                        Console.WriteLine("TIFF_writeCoverFrameInfo fail");
                    }
                }
                else if (frameInfo.imagetype == 1)
                {
                    if (TiffextDll.TiffextApi.TIFF_writeTemperatureData(tifWrite, ref irFrameInfo) != 0)
                    {
                        Console.WriteLine("TIFF_writeTemperatureData fail");
                    }
                    long temperatureCount = (long)irFrameInfo.temperaturewidth * irFrameInfo.temperatureheight;
                    // The temperature block is written only when the buffer holds at least width ×
                    // height values.
                    if (temperatureCount > temperatures.Length)
                    {
                        Console.WriteLine("TIFF_writeTemperature fail");
                    }
                    else if (TiffextDll.TiffextApi.TIFF_writeTemperature(tifWrite, ref temperatures[0], irFrameInfo.temperaturewidth, irFrameInfo.temperatureheight, irFrameInfo.temperature_bytes_pix, irFrameInfo.temperaturemethod) != 0)
                    {
                        Console.WriteLine("TIFF_writeTemperature fail");
                    }
                    //写入分析对象
                    if (writeirTifObjs(tifWrite, alllist) != 0)
                    {
                        Console.WriteLine("TIFF_writeTemperatureData fail");
                    }
                }
                else if (frameInfo.imagetype == 2)
                {
                    if (TiffextDll.TiffextApi.TIFF_writeShiftInfo(tifWrite, ref shiftInfo) != 0)
                    {
                        Console.WriteLine("TIFF_writeShiftInfo fail");
                    }
                    if (TiffextDll.TiffextApi.TIFF_writeGPSInfo(tifWrite, ref gpsInfo) != 0)
                    {
                        Console.WriteLine("TIFF_writeGPSInfo fail");
                    }
                }
                if (TiffextDll.TiffextApi.TIFF_writeRGBACurrentFrame(tifWrite, frameInfo.imagewidth, frameInfo.imageheight, ref frameRgbas[frameIndex][0]) != 0)
                {
                    Console.WriteLine("TIFF_writeRGBACurrentFrame fail");
                }
                frameIndex++;
            } while (frameIndex < frameInfos.Count && TiffextDll.TiffextApi.TIFF_writeFrame(tifWrite) == 0);
            TiffextDll.TiffextApi.TIFFdytClose(tifWrite);
            Close();
        }

        /// <summary>
        /// Packs every shape into unmanaged IR object structs and writes them in one call. Objects
        /// are stored in list order: spots, lines, rectangles, ellipses, polygons.
        /// </summary>
        private int writeirTifObjs(IntPtr tif, List<List<ShapeSet>> shaps)
        {
            //先获取分析图形总数
            UInt16 ObjNum = 0;


            foreach (List<ShapeSet> l in shaps)
            {
                // The total is kept in a UInt16 because that is the count type TIFF_writeIRObjs
                // takes.
                ObjNum += (UInt16)l.Count();
            }
            IntPtr[] objs = new IntPtr[ObjNum];

            // i indexes objs across all five lists, so each struct lands after the ones from
            // earlier lists.
            int i = 0;
            //先转换point对象
            for (int type_index = 0; type_index < shaps.Count; type_index++)
            {
                switch (type_index)
                {
                    case 0:
                        foreach (ShapeSet s in shaps[type_index])
                        {
                            TiffextDll.TiffextApi.IR_OBJ point;
                            point.name = s.name;
                            point.type = global::TiffextDll.TiffextApi.IR_OBJ_TYPE.IRTYPEOBJ_SPOT;//data spot
                            // bytes gives the coordinate payload size: one point of two 16-bit
                            // values is 4 bytes.
                            point.bytes = 4;
                            // Convert.ToInt16 throws OverflowException if the image coordinate
                            // falls outside the short range.
                            point.x0 = Convert.ToInt16(picXtoRealX(s.point1.X));
                            point.y0 = Convert.ToInt16(picYtoRealY(s.point1.Y));

                            IntPtr ptionter = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.IR_OBJ)));
                            Marshal.StructureToPtr(point, ptionter, false);
                            objs[i] = ptionter;
                            i++;
                        }
                        break;
                    case 1:
                        foreach (ShapeSet s in shaps[type_index])
                        {
                            //2线
                            TiffextDll.TiffextApi.IR_OBJ_LINE line;

                            line.name = s.name;
                            line.type = global::TiffextDll.TiffextApi.IR_OBJ_TYPE.IRTYPEOBJ_VEC;//data line

                            // Two points of two 16-bit values each give 8 bytes.
                            line.bytes = 8;
                            line.x0 = Convert.ToInt16(picXtoRealX(s.point1.X));
                            line.y0 = Convert.ToInt16(picYtoRealY(s.point1.Y));
                            line.x1 = Convert.ToInt16(picXtoRealX(s.point2.X));
                            line.y1 = Convert.ToInt16(picYtoRealY(s.point2.Y));

                            IntPtr ptionter = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.IR_OBJ_LINE)));
                            Marshal.StructureToPtr(line, ptionter, false);
                            objs[i] = ptionter;
                            i++;
                        }
                        break;
                    case 2:

                        foreach (ShapeSet s in shaps[type_index])
                        {

                            //3矩形
                            TiffextDll.TiffextApi.IR_OBJ_SQUARE square;

                            square.name = s.name;
                            square.type = global::TiffextDll.TiffextApi.IR_OBJ_TYPE.IRTYPEOBJ_RECT;//data rect

                            square.bytes = 8;
                            square.x0 = Convert.ToInt16(picXtoRealX(s.point1.X));
                            square.y0 = Convert.ToInt16(picYtoRealY(s.point1.Y));
                            square.x1 = Convert.ToInt16(picXtoRealX(s.point2.X));
                            square.y1 = Convert.ToInt16(picYtoRealY(s.point2.Y));

                            IntPtr ptionter = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.IR_OBJ_SQUARE)));
                            Marshal.StructureToPtr(square, ptionter, false);
                            objs[i] = ptionter;
                            i++;
                        }
                        break;
                    case 3:
                        foreach (ShapeSet s in shaps[type_index])
                        {
                            TiffextDll.TiffextApi.IR_OBJ_ELLIPSE ellipse;
                            ellipse.name = s.name;
                            ellipse.type = global::TiffextDll.TiffextApi.IR_OBJ_TYPE.IRTYPEOBJ_ELLIPSE;//data ellipse
                            ellipse.bytes = 8;

                            ellipse.x0 = Convert.ToInt16(picXtoRealX(s.point1.X));
                            ellipse.y0 = Convert.ToInt16(picYtoRealY(s.point1.Y));
                            ellipse.x1 = Convert.ToInt16(picXtoRealX(s.point2.X));
                            ellipse.y1 = Convert.ToInt16(picYtoRealY(s.point2.Y));
                            IntPtr ptionter = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.IR_OBJ_ELLIPSE)));

                            Marshal.StructureToPtr(ellipse, ptionter, false);
                            objs[i] = ptionter;
                            i++;
                        }

                        break;
                    case 4:
                        foreach (ShapeSet s in shaps[type_index])
                        {
                            TiffextDll.TiffextApi.IR_OBJ_POLYGON polygon;
                            polygon.name = s.name;
                            polygon.type = global::TiffextDll.TiffextApi.IR_OBJ_TYPE.IRTYPEOBJ_HOT_AREA; //data polygon
                            // Each vertex takes 4 bytes, e.g. 5 points give 20. The array below
                            // holds x and y interleaved, so 5 points give 10 shorts.
                            polygon.bytes = (ushort)(s.pointCount * 4);
                            List<Point> list = s.pointList;
                            short[] mps = new short[2 * list.Count];
                            for (int i_p = 0; i_p < list.Count; i_p++)
                            {
                                mps[i_p * 2] = Convert.ToInt16(picXtoRealX(list[i_p].X));
                                mps[i_p * 2+1] = Convert.ToInt16(picYtoRealY(list[i_p].Y));
                            }
                            polygon.spots = mps;
                            IntPtr ptionter = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.IR_OBJ_POLYGON)));
                            Marshal.StructureToPtr(polygon, ptionter, false);
                            objs[i] = ptionter;
                            i++;
                        }
                        break;
                }
            }


            int ret = TiffextDll.TiffextApi.TIFF_writeIRObjs(tif, objs, ObjNum);
            if (ret != 0)
            {
                Console.WriteLine("TIFF_writeIRObjs fail.");
            }

            return ret;
        }

        private void panelTopLeft_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color start = Color.FromArgb(93, 93, 93);//颜色变化始色
            Color end = Color.FromArgb(34, 34, 34);//颜色变化终端色
            Rectangle rect = this.panelTopLeft.ClientRectangle;
            // A zero-height rectangle cannot build a LinearGradientBrush, which throws an
            // ArgumentException. A fixed height of 700 is used in that case.
            if (rect.Height == 0) rect.Height = 700;
            System.Drawing.Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(rect, start, end, System.Drawing.Drawing2D.LinearGradientMode.Vertical);//参数：规定矩形区域、始色、终色、颜色变化方向
            g.FillRectangle(b, rect);
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)  //判断是否为鼠标左键  
            {
                isMouseDown = true;
                // The form location and the cursor position are both recorded in screen
                // coordinates. The drag offset therefore stays correct while the form itself moves
                // under the cursor.
                this.FormLocation = this.Location;  //鼠标左键按下,获取窗体当前位置  
                this.mouseOffset = Control.MousePosition;//记录鼠标按下的位置  
            }
        }
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            int xOffset = 0;
            int yOffset = 0;
            if (isMouseDown)    //判断是否已经点击鼠标左键  
            {
                Point pt = Control.MousePosition;
                // For example, if the cursor moves from (500,300) to (520,310), the offsets are
                // -20 and -10. The form moves 20 right and 10 down from where the drag started.
                xOffset = mouseOffset.X - pt.X;
                yOffset = mouseOffset.Y - pt.Y;
                this.Location = new Point(FormLocation.X - xOffset, FormLocation.Y - yOffset);//根据鼠标坐标计算窗体位置  
            }
        }
        //图形旋转
        private void buttonRotate_Click(object sender, EventArgs e)
        {
            pictureBox1.Cursor = Cursors.Default;
            // Choosing a toolbar menu resets the drawing tool, so a following click on the picture
            // does not start a shape.
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
            // The menu is anchored to the clicked button but positioned using buttonSelect's size.
            // This assumes the toolbar buttons share one size.
            contextMenuStripRotate.Show(((System.Windows.Forms.Button)sender), new System.Drawing.Point(buttonSelect.Width, buttonSelect.Height - 23));
        }
        //图片放缩
        private void buttonZoom_Click(object sender, EventArgs e)
        {
            pictureBox1.Cursor = Cursors.Default;
            m_curShapeType = SDK_SHAPE_TYPE.SDK_SHAPEID_OTHERS;
            contextMenuStripZoom.Show(((System.Windows.Forms.Button)sender), new System.Drawing.Point(buttonSelect.Width, buttonSelect.Height - 23));
        }
        //绘图设置单选
        private void SingleCheck(object sender)
        {
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = false;
            toolStripMenuItem6.Checked = false;
            toolStripMenuItem7.Checked = false;
            toolStripMenuItem8.Checked = false;
            toolStripMenuItem9.Checked = false;
            ((ToolStripMenuItem)sender).Checked = true;
        }
        //切换色板
        private void MenuItemColorPallete_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // Each palette item's Tag holds its palette index as text. It must parse as a byte and
            // index palleteBitmaps.
            byte curIndex = byte.Parse(item.Tag.ToString());
            SingleCheck(sender);//色表单选
            buttonPallete.BackgroundImage = item.Image;
            // The preview, slider and curPalleteIndex change only when ChangePalette succeeds. The
            // check mark and button image follow the click either way.
            if (ChangePalette(curIndex))
            {
                pictureBoxPaletteStand.Image = palleteBitmaps[curIndex];
                SliderControl.DrawPallete(curIndex);//刷新条
                curPalleteIndex = curIndex;
            }
            // The check mark is also shown in the item text by appending "   √" to the selected
            // palette's name.
            if (toolStripMenuItem2.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红   √";
                toolStripMenuItem3.Text = "白热";
                toolStripMenuItem4.Text = "黑热";
                toolStripMenuItem5.Text = "彩虹";
                toolStripMenuItem6.Text = "辐蓝";
                toolStripMenuItem7.Text = "铁红";
                toolStripMenuItem8.Text = "高红";
                toolStripMenuItem9.Text = "低蓝";
            }
            else if (toolStripMenuItem3.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红";
                toolStripMenuItem3.Text = "白热   √";
                toolStripMenuItem4.Text = "黑热";
                toolStripMenuItem5.Text = "彩虹";
                toolStripMenuItem6.Text = "辐蓝";
                toolStripMenuItem7.Text = "铁红";
                toolStripMenuItem8.Text = "高红";
                toolStripMenuItem9.Text = "低蓝";
            }
            else if (toolStripMenuItem4.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红";
                toolStripMenuItem3.Text = "白热";
                toolStripMenuItem4.Text = "黑热   √";
                toolStripMenuItem5.Text = "彩虹";
                toolStripMenuItem6.Text = "辐蓝";
                toolStripMenuItem7.Text = "铁红";
                toolStripMenuItem8.Text = "高红";
                toolStripMenuItem9.Text = "低蓝";
            }
            else if (toolStripMenuItem5.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红";
                toolStripMenuItem3.Text = "白热";
                toolStripMenuItem4.Text = "黑热";
                toolStripMenuItem5.Text = "彩虹   √";
                toolStripMenuItem6.Text = "辐蓝";
                toolStripMenuItem7.Text = "铁红";
                toolStripMenuItem8.Text = "高红";
                toolStripMenuItem9.Text = "低蓝";
            }
            else if (toolStripMenuItem6.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红";
                toolStripMenuItem3.Text = "白热";
                toolStripMenuItem4.Text = "黑热";
                toolStripMenuItem5.Text = "彩虹";
                toolStripMenuItem6.Text = "辐蓝   √";
                toolStripMenuItem7.Text = "铁红";
                toolStripMenuItem8.Text = "高红";
                toolStripMenuItem9.Text = "低蓝";
            }
            else if (toolStripMenuItem7.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红";
                toolStripMenuItem3.Text = "白热";
                toolStripMenuItem4.Text = "黑热";
                toolStripMenuItem5.Text = "彩虹";
                toolStripMenuItem6.Text = "辐蓝";
                toolStripMenuItem7.Text = "铁红   √";
                toolStripMenuItem8.Text = "高红";
                toolStripMenuItem9.Text = "低蓝";
            }
            else if (toolStripMenuItem8.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红";
                toolStripMenuItem3.Text = "白热";
                toolStripMenuItem4.Text = "黑热";
                toolStripMenuItem5.Text = "彩虹";
                toolStripMenuItem6.Text = "辐蓝";
                toolStripMenuItem7.Text = "铁红";
                toolStripMenuItem8.Text = "高红   √";
                toolStripMenuItem9.Text = "低蓝";
            }
            else if (toolStripMenuItem9.Checked)
            {
                toolStripMenuItem2.Text = "增强铁红";
                toolStripMenuItem3.Text = "白热";
                toolStripMenuItem4.Text = "黑热";
                toolStripMenuItem5.Text = "彩虹";
                toolStripMenuItem6.Text = "辐蓝";
                toolStripMenuItem7.Text = "铁红";
                toolStripMenuItem8.Text = "高红";
                toolStripMenuItem9.Text = "低蓝   √";
            }
        }

        //以下窗口化相关的代码段

        private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MaxAndNormal();
        }
        private void MaxAndNormal()
        {
            if (this.WindowState == FormWindowState.Maximized) 
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.panel_form_max.BackgroundImage = global::IRAnalysis.Properties.Resources.form_Max_e;
            }
            else
            {
                // Maximised size is capped to the primary screen's working area, so the window
                // fits the area left by the taskbar.
                this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                this.panel_form_max.BackgroundImage = global::IRAnalysis.Properties.Resources.from_max_e;
            }
        }

        /// <summary>
        /// Index 0 is treated as longitude (E/W) and index 1 as latitude (N/S). The result array
        /// has room for those two only.
        /// </summary>
        private string[] conversionCoordinates(double[] coordinates)
        {
            string[] resultString = new string[2];
            int d = 0;
            int m = 0;
            double s = 0.0;

            for (int i = 0; i < coordinates.Length; i++)
            {
                String my_NSEW = "";
                // The value is split on '.' in its string form. The integer part gives degrees,
                // and the fraction is turned into minutes and seconds.
                string[] temps = Convert.ToString(coordinates[i]).Split('.');

                if (i == 0)
                {
                    if (Convert.ToDouble(temps[0]) < 0)
                    {
                        my_NSEW = "W";
                    }
                    else
                    {
                        my_NSEW = "E";
                    }

                }
                else if (Convert.ToDouble(temps[0]) < 0)
                {
                    my_NSEW = "S";
                }
                else
                {
                    my_NSEW = "N";
                }

                if (temps.Length == 1)
                {
                    d = Convert.ToInt32(temps[0]);
                    m = 0;
                    s = 0.0;
                }
                else
                {
                    d = Convert.ToInt32(temps[0]);
                    // Worked example: 120.5 gives d = 120, and 0.5 × 60 = 30 gives m = 30 and s =
                    // 0, printed as "E 120°30′0″". The hemisphere letter comes from the sign of
                    // the integer part, and d keeps that sign.
                    String[] temp_ms = Convert.ToString(Convert.ToDouble("0." + temps[1]) * 60).Split('.');
                    if (temp_ms.Length == 1)
                    {
                        m = Convert.ToInt32(temp_ms[0]);
                        s = 0.0;
                    }
                    else
                    {
                        m = Convert.ToInt32(temp_ms[0]);
                        // Seconds are rounded to two decimals.
                        s = Math.Round(Convert.ToDouble("0." + temp_ms[1]) * 60, 2);
                    }

                }
                String shuxing = my_NSEW + " " + d + "°" + m + "′" + s + "″";
                resultString[i] = shuxing;
            }




            return resultString;
        }

        private void buttonFormMax_Click(object sender, EventArgs e)
        {
            MaxAndNormal();
            // After maximising or restoring, the adapt menu action runs so that the image is
            // refitted to the new window size.
            this.adapt_ToolStripMenuItem.PerformClick(); // 模拟点击
        }

        private void buttonFormMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
    }
}
