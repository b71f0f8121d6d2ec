/*
 * Loads a multi-frame thermal TIFF through a native TiffextApi handle and fills the form's shared
 * state from it. Metadata feeds _mImgAttr, the grids and the basics labels, and pictureBox1 is
 * sized to its parent. Frames 0, 1 and 2 become the visible, infrared and cropped visible bitmaps.
 * Frame 1 is read again for its temperature grid, which sets maxTemp, minTemp, the histogram and
 * m_dataTempMatrix. The stored measurement shapes are then redrawn from that matrix in the display
 * unit named by tempUnitStr. The handle is closed on the early return, after the last read, and in
 * both catch blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using JPG;
using TiffextDll;
using static TiffextDll.TiffextApi;

namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        /// <summary>
        /// Reads the file named by filename and updates form fields, grids, labels and picture
        /// boxes in place; nothing is returned. Failures inside the outer try are caught there,
        /// printed to the console, and leave whatever state was already written, so a caller cannot
        /// tell a partial load from a full one except by the fields themselves.
        /// </summary>
        public void OpenFileTif()
        {

            // 加载图片
            if (filename == "")
            {
                // The check sits before the outer try, so this is the one exception callers can
                // receive; a null filename does not equal "" and goes on to the open call.
                throw new Exception("文件名不能为空");
            }

            JPOSITION gpsInfo = null;

            // _mImgAttr is created only once and then reused, so a second open overwrites it; the
            // fields used in this method are each reassigned below.
            if (_mImgAttr == null)
            {
                _mImgAttr = new AnalysisSDKAdapter.ImgAttr();
            }

            // tiff starts as IntPtr.Zero so the outer catch can tell whether there is a handle to
            // close; the inner catch resets it to Zero after closing for the same reason.
            IntPtr tiff = IntPtr.Zero;
            try
            {
                // The handle returned here is passed to every later TiffextApi call. No frame is
                // selected before the first reads, so they act on whichever frame the open call
                // leaves current, until TIFF_setCurrentFrame changes it.
                tiff = TiffextApi.TIFFdytOpen(filename, "r");

                // Errors in the metadata section close the handle in the inner catch and are
                // rethrown to the outer catch, which then finds tiff already Zero and only logs.
                try
                {
                    tiffFRAMEINFO frameInfo = new tiffFRAMEINFO();
                    // Each native struct is read the same way: allocate an unmanaged buffer of its
                    // marshalled size, let the native call fill it, copy it into the managed
                    // struct with PtrToStructure, then free the buffer. A nonzero return is only
                    // logged; the struct is still copied from the buffer and used.
                    IntPtr ptrframeinfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tiffFRAMEINFO)));
                    if (TiffextApi.TIFF_readCurrentFrameInfo(tiff, ptrframeinfo) != 0)
                    {
                        Console.WriteLine("fail to TIFF_readCurrentFrameInfo");
                    }
                    frameInfo = (tiffFRAMEINFO)(Marshal.PtrToStructure(ptrframeinfo, typeof(tiffFRAMEINFO)));
                    Marshal.FreeHGlobal(ptrframeinfo);

                    tiffCOVERFRAMEINFO coverInfo = new tiffCOVERFRAMEINFO();
                    IntPtr ptrcoverinfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tiffCOVERFRAMEINFO)));
                    if (TiffextApi.TIFF_readCoverFrameInfo(tiff, ptrcoverinfo) != 0)
                    {
                        Console.WriteLine("fail to TIFF_readCoverFrameInfo");
                    }
                    coverInfo = (tiffCOVERFRAMEINFO)(Marshal.PtrToStructure(ptrcoverinfo, typeof(tiffCOVERFRAMEINFO)));
                    Marshal.FreeHGlobal(ptrcoverinfo);

                    tiffGPSINFO gpsinfo = new tiffGPSINFO();
                    IntPtr ptrgpsinfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tiffGPSINFO)));
                    if (TiffextApi.TIFF_readGPSInfo(tiff, ptrgpsinfo) != 0)
                    {
                        Console.WriteLine("fail to TIFF_readGPSInfo");
                    }
                    gpsinfo = (tiffGPSINFO)(Marshal.PtrToStructure(ptrgpsinfo, typeof(tiffGPSINFO)));
                    Marshal.FreeHGlobal(ptrgpsinfo);

                    // The frame dimensions are cast to int here and later become the IR raw size,
                    // the bitmap sizes and the pixel buffer sizes.
                    _mImgAttr.ImgWidth = (int)frameInfo.imagewidth;
                    _mImgAttr.ImgHeight = (int)frameInfo.imageheight;
                    // 属性页 - 长宽像素解析
                    FileInfo fileInfoIr = new FileInfo(filename);
                    // File times and length come from FileInfo, not from TIFF tags; only
                    // ShootingTime below is taken from the cover frame record.
                    _mImgAttr.CreationTime = fileInfoIr.CreationTime;
                    _mImgAttr.UpdateTime = fileInfoIr.LastWriteTime;
                    _mImgAttr.Size = fileInfoIr.Length;
                    // 文件统一采用系统时间的方式处理
                    _mImgAttr.ShootingTime = Convert.ToDateTime(coverInfo.datetime);
                    // Convert.ToDateTime above and these coordinate conversions throw
                    // FormatException when given text they cannot parse, which sends control to
                    // the inner catch and abandons the load.
                    _mImgAttr.Longitude = Convert.ToDouble(gpsinfo.longitute);
                    _mImgAttr.Latitude = Convert.ToDouble(gpsinfo.latitute);
                    // Altitude is not read from the file; it is fixed at 0, so the altitude row
                    // and label show "0.00 M" and the z value later copied to alarmAltitude is 0.
                    _mImgAttr.Altitude = 0;
                    if (gpsinfo.speed != null)
                    {
                        // float.Parse uses the current culture and throws on empty or malformed
                        // text, ending the load through the inner catch; only a null speed falls
                        // back to 0.
                        _mImgAttr.Speed = float.Parse(gpsinfo.speed);
                    }
                    else
                    {
                        _mImgAttr.Speed = 0;
                    }
                    _mImgAttr.ManufacturersName = coverInfo.make; //巡检仪
                    // gpsInfo is filled from _mImgAttr here and read again only at the end, where
                    // its x, y and z become alarmLng, alarmLat and alarmAltitude.
                    gpsInfo = new JPOSITION();
                    string[] strTitudeAndLongitude;

                    // 计算坐标
                    strTitudeAndLongitude = conversionCoordinates(new double[] { _mImgAttr.Longitude, _mImgAttr.Latitude });
                    // conversionCoordinates receives longitude first and latitude second; its
                    // result is used with index 0 as the longitude text and index 1 as the
                    // latitude text in both the grid and the labels.
                    gpsInfo.x = _mImgAttr.Longitude; // 经度
                    gpsInfo.y = _mImgAttr.Latitude; // 纬度
                    gpsInfo.z = _mImgAttr.Altitude; // 海拔
                    // 属性参数 - 位置信息
                    locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("longitude"), strTitudeAndLongitude[0]);
                    locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("latitude"), strTitudeAndLongitude[1]);
                    locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("altitude"), _mImgAttr.Altitude.ToString("0.00") + " M");
                    // 基本参数 - 位置信息

                    label_basics_10_1.Text = strTitudeAndLongitude[0];
                    label_basics_11_1.Text = strTitudeAndLongitude[1];
                    label_basics_12_1.Text = _mImgAttr.Altitude.ToString("0.00") + " M";

                    // 属性参数 - 图片基本信息
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageSize"), _mImgAttr.ImgWidth + " x " + _mImgAttr.ImgHeight);
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageWidth"), _mImgAttr.ImgWidth + " pixel");
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageHeight"), _mImgAttr.ImgHeight + " pixel");
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("hResolution"), _mImgAttr.ImgWidth + " dpi");
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("vResolution"), _mImgAttr.ImgHeight + " dpi");

                    // 基本参数 - 图片基本信息
                    label_basics_1_1.Text = _mImgAttr.ImgWidth + " x " + _mImgAttr.ImgHeight;
                    label_basics_2_1.Text = _mImgAttr.ImgWidth + " pixel";
                    label_basics_3_1.Text = _mImgAttr.ImgHeight + " pixel";
                    label_basics_4_1.Text = _mImgAttr.ImgWidth + " dpi";
                    label_basics_5_1.Text = _mImgAttr.ImgHeight + " dpi";
                    //文件大小
                    string sizeValue = "";
                    // Lengths of at least 1,048,576 get an MB suffix, lengths from 1,024 up to
                    // that get KB, and anything smaller is shown as the raw count with a "bit"
                    // suffix, e.g. a length of 800 shows as "800bit".
                    if (_mImgAttr.Size >= 1024 * 1024)
                    {
                        double num = Math.Round(_mImgAttr.Size / (1024 * 1024), 2);
                        sizeValue = num.ToString() + "MB";
                    }
                    else if (_mImgAttr.Size >= 1024)
                    {
                        double num = Math.Round(_mImgAttr.Size / 1024, 2);
                        sizeValue = num.ToString() + "KB";
                    }
                    else
                    {
                        sizeValue = _mImgAttr.Size.ToString() + "bit";
                    }
                    // 属性参数 - 图片基本信息
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("fileSize"), sizeValue);
                    // Both time rows, and labels 7 and 8 below, are formatted from ShootingTime,
                    // so the CreationTime and UpdateTime values stored above are kept in _mImgAttr
                    // but not shown here.
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("creationTime"), _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("modificationTime"), _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    // 基本参数 - 图片基本信息
                    label_basics_6_1.Text = sizeValue;
                    label_basics_7_1.Text = _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss");
                    label_basics_8_1.Text = _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                catch (Exception)
                {
                    // Closing and zeroing before rethrowing keeps the outer catch, which tests
                    // tiff against IntPtr.Zero, from closing the same handle a second time.
                    TiffextApi.TIFFdytClose(tiff);
                    tiff = IntPtr.Zero;
                    throw;
                }

                // The chained assignment makes the file size and the raw IR size identical; the
                // ushort cast keeps only the low 16 bits, so a width or height above 65,535 would
                // wrap.
                imgWidthFromFile = irRawDataWidth = (ushort)(_mImgAttr.ImgWidth);
                imgHeightFromFile = irRawDataHeight = (ushort)(_mImgAttr.ImgHeight);
                // Stride is three bytes per pixel of width, e.g. 640 pixels give 1,920; it is also
                // cast to ushort, so widths above 21,845 wrap.
                imgStrideFromFile = (ushort)(_mImgAttr.ImgWidth * 3);

                // 如果打开全是综合图的文件（5已去掉）
                if (imgWidthFromFile == 0 || imgHeightFromFile == 0)
                {
                    // A zero width or height leaves nothing to size against, so the composite
                    // image from GetVisualImage(true) is shown, the handle is closed, and the
                    // method returns before any IR bitmap, temperature data, histogram or palette
                    // is set.
                    m_bitmap = GetVisualImage(true);
                    pictureBox1.Image = m_bitmap;
                    CenterizePicturebox();
                    TiffextApi.TIFFdytClose(tiff);
                    return;
                }
                // 调整picturebox1大小
                Control forFit = pictureBox1.Parent;
                // pictureBox1 is fitted inside its parent while keeping the image's aspect ratio.
                // The first test is not joined to the second by else, so when the ratios are
                // exactly equal the first block runs and then the second test's else block also
                // runs, leaving the height-fitted values in place.
                if (
                    ((double)imgWidthFromFile / imgHeightFromFile)
                    ==
                    (forFit.Width / (double)forFit.Height)
                )
                {
                    // Equal ratios: the box takes the parent's whole client area and picRatio is
                    // parent width over image width.
                    picRatio = 1.0 * forFit.Width / imgWidthFromFile;
                    pictureBox1.Width = forFit.ClientSize.Width;
                    pictureBox1.Height = forFit.ClientSize.Height;
                    imgShowWidth = (UInt16)(pictureBox1.Width);
                    imgShowHeight = (UInt16)(pictureBox1.Height);
                }
                if (
                    ((double)imgWidthFromFile / imgHeightFromFile)
                    >
                    (forFit.Width / (double)forFit.Height)
                )
                {
                    // Image relatively wider than the parent: width fills the parent and height
                    // follows the ratio. E.g. a 640×480 image in an 800×800 parent gives picRatio
                    // 1.25, width 800 and height (int)(1.25 × 480) = 600.
                    picRatio = 1.0 * forFit.Width / imgWidthFromFile;
                    pictureBox1.Width = forFit.ClientSize.Width;
                    pictureBox1.Height = (int)(picRatio * imgHeightFromFile);
                    imgShowWidth = (UInt16)(pictureBox1.Width);
                    imgShowHeight = (UInt16)(pictureBox1.Height);
                }
                else
                {
                    // Image relatively taller: height fills the parent and width follows. E.g.
                    // 640×480 in an 800×500 parent: 1.333 is below 1.6, so picRatio = 500 / 480 ≈
                    // 1.0417, height 500 and width (int)(1.0417 × 640) = 666.
                    picRatio = 1.0 * forFit.Height / imgHeightFromFile;
                    pictureBox1.Height = forFit.ClientSize.Height;
                    pictureBox1.Width = (int)(picRatio * imgWidthFromFile);
                    imgShowWidth = (UInt16)(pictureBox1.Width);
                    imgShowHeight = (UInt16)(pictureBox1.Height);
                }


                // ----- 可见光
                shoot_bitmap = new Bitmap(_mImgAttr.ImgWidth, _mImgAttr.ImgHeight);
                // PixelCount throws OverflowException rather than letting width × height overflow
                // the array length. Passing ref vis[0] hands the native reader the address of the
                // first element, so the array must already hold width × height ints before the
                // call.
                int[] vis = new int[PixelCount(_mImgAttr.ImgWidth, _mImgAttr.ImgHeight)];
                TiffextApi.TIFF_readCurrentFrameRGBA(tiff, (UInt32)(_mImgAttr.ImgWidth), (UInt32)(_mImgAttr.ImgHeight), ref vis[0]);
                for (int i = 0; i < _mImgAttr.ImgHeight; i++)
                {
                    for (int j = 0; j < _mImgAttr.ImgWidth; j++)
                    {
                        // The buffer is row-major: pixel (j, i) is at i × width + j, e.g. x = 3, y
                        // = 2 in a 640-wide frame is index 1283. RGBAToColor turns each packed int
                        // into the Color given to SetPixel.
                        shoot_bitmap.SetPixel(j, i, RGBAToColor(vis[i * _mImgAttr.ImgWidth + j]));
                    }
                }
                pictureBox_shoot.Image = shoot_bitmap;

                // ----- 红外
                TiffextApi.TIFF_setCurrentFrame(tiff, 1);
                // Frame 1 is selected just above and read at the same size as the visible frame,
                // using the _mImgAttr dimensions rather than a frame info of its own.
                int[] ir = new int[PixelCount(_mImgAttr.ImgWidth, _mImgAttr.ImgHeight)];
                TiffextApi.TIFF_readCurrentFrameRGBA(tiff, (UInt32)(_mImgAttr.ImgWidth), (UInt32)(_mImgAttr.ImgHeight), ref ir[0]);
                ir_bitmap = new Bitmap(_mImgAttr.ImgWidth, _mImgAttr.ImgHeight);
                for (int i = 0; i < _mImgAttr.ImgHeight; i++)
                {
                    for (int j = 0; j < _mImgAttr.ImgWidth; j++)
                    {
                        ir_bitmap.SetPixel(j, i, RGBAToColor(ir[i * _mImgAttr.ImgWidth + j]));
                    }
                }

                // ------ 可见光裁剪
                TiffextApi.TIFF_setCurrentFrame(tiff, 2);
                // Frame 2 is read with a shift record whose imagechopx, imagechopy, imagechopwidth
                // and imagechopheight give the region that KiCut keeps from that frame.
                tiffIMAGESHIFTINFO imgShiftInfo = new tiffIMAGESHIFTINFO();
                IntPtr ptrShift = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tiffIMAGESHIFTINFO)));
                if (TiffextApi.TIFF_readShiftInfo(tiff, ptrShift) != 0)
                {
                    Console.WriteLine("fail to TIFF_readShiftInfo");
                }
                imgShiftInfo = (tiffIMAGESHIFTINFO)(Marshal.PtrToStructure(ptrShift, typeof(tiffIMAGESHIFTINFO)));
                Marshal.FreeHGlobal(ptrShift);

                // Frame 2 gets its own frame info, and its width and height size the buffer and
                // bitmap here instead of _mImgAttr.
                tiffFRAMEINFO chopFrameInfo = new tiffFRAMEINFO();
                IntPtr ptrChopFrameInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tiffFRAMEINFO)));
                if (TiffextApi.TIFF_readCurrentFrameInfo(tiff, ptrChopFrameInfo) != 0)
                {
                    Console.WriteLine("fail to TIFF_readCurrentFrameInfo");
                }
                chopFrameInfo = (tiffFRAMEINFO)(Marshal.PtrToStructure(ptrChopFrameInfo, typeof(tiffFRAMEINFO)));
                Marshal.FreeHGlobal(ptrChopFrameInfo);
                //文件尺寸
                int[] vi = new int[PixelCount(chopFrameInfo.imagewidth, chopFrameInfo.imageheight)];
                // Unlike the two reads above, this one passes the uint dimensions from
                // chopFrameInfo directly.
                TiffextApi.TIFF_readCurrentFrameRGBA(tiff, chopFrameInfo.imagewidth, chopFrameInfo.imageheight, ref vi[0]);
                Bitmap temp_img = new Bitmap((int) chopFrameInfo.imagewidth, (int) chopFrameInfo.imageheight);
                for (int i = 0; i < chopFrameInfo.imageheight; i++)
                {
                    for (int j = 0; j < chopFrameInfo.imagewidth; j++)
                    {
                        temp_img.SetPixel(j, i, RGBAToColor(vi[i * chopFrameInfo.imagewidth + j]));
                    }
                }

                // The cropped region is passed to KiResizeImage with the IR frame's width and
                // height, and the result becomes vi_bitmap, the image placed beside ir_bitmap.
                Bitmap temp_img2 = KiCut(temp_img, imgShiftInfo.imagechopx, imgShiftInfo.imagechopy, (int)imgShiftInfo.imagechopwidth, (int)imgShiftInfo.imagechopheight);
                vi_bitmap = KiResizeImage(temp_img2,
                                _mImgAttr.ImgWidth,
                                _mImgAttr.ImgHeight
                            );
                // ir_bitmap_max is a separate copy made by CopyBitmep, and that copy, not
                // ir_bitmap itself, is what GetVisualImageYoseen receives below; temp_img is
                // disposed once KiCut has produced temp_img2.
                ir_bitmap_max = CopyBitmep(ir_bitmap);
                temp_img.Dispose();

                pictureBox_tif_ir.Image = ir_bitmap;
                pictureBox_tif_vi.Image = vi_bitmap;

                // pictureBox1 shows the image GetVisualImageYoseen builds from the IR copy, and
                // image_model is set to 3 before CenterizePicturebox positions the resized box.
                m_bitmap = GetVisualImageYoseen(ir_bitmap_max, true);
                pictureBox1.Image = m_bitmap;
                image_model = 3;
                CenterizePicturebox();

                tiffIRFRAMEINFO irframeinfo = new tiffIRFRAMEINFO();
                // Frame 2 is still current after the crop read, so frame 1 is selected again
                // before its temperature record is read.
                TiffextApi.TIFF_setCurrentFrame(tiff, 1);
                IntPtr ptrirframeinfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tiffIRFRAMEINFO)));
                if (TiffextApi.TIFF_readTemperatureData(tiff, ptrirframeinfo) != 0)
                {
                    Console.WriteLine("fail to TIFF_readTemperatureData");
                }
                irframeinfo = (tiffIRFRAMEINFO)(Marshal.PtrToStructure(ptrirframeinfo, typeof(tiffIRFRAMEINFO)));
                Marshal.FreeHGlobal(ptrirframeinfo);

                // 取得温度单位（0 - UNIT_TYPE_UNKNOWN，1 - UNIT_TYPE_CELSIUS，2 - UNIT_TYPE_FAHRENHEIT，3 - UNIT_TYPE_KELVIN）
                tempUnit = irframeinfo.temperatureunit;

                // 界面上的温度
                if (
                    "℃".Equals(tempUnitStr)
                )
                {
                    // 无需转换
                }
                else if ("℉".Equals(tempUnitStr)) // 从摄氏度转换到华氏度
                {
                    // The ambient value is treated as Celsius whatever tempUnit says, and any
                    // display string other than ℃ or ℉ is taken as Kelvin. The int cast drops the
                    // fraction, so a converted 298.15 becomes 298 and is displayed as 298.00.
                    irframeinfo.irambienttemp = (int)(TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, irframeinfo.irambienttemp));
                }
                else // 从摄氏度转换到开氏度
                {
                    irframeinfo.irambienttemp = (int)(TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, irframeinfo.irambienttemp));
                }
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("ambientTemperature"), irframeinfo.irambienttemp.ToString("0.00") + tempUnitStr);
                label_basics_9_1.Text = irframeinfo.irambienttemp.ToString("0.00") + tempUnitStr;

                // The buffer is sized from the temperature grid, while the histogram and matrix
                // loops below walk it with irRawDataWidth × irRawDataHeight, so they expect both
                // grids to have the same size.
                float[] temp = new float[PixelCount(irframeinfo.temperaturewidth, irframeinfo.temperatureheight)];
                // isIRDataLoaded is set here on a zero return and set again unconditionally near
                // the end of the method.
                if (TiffextApi.TIFF_readTemperature(tiff, ref temp[0]) == 0)
                {
                    isIRDataLoaded = true;
                }


                // 如果设定所需温度单位为原温度单位，则直接取数据读取数据
                if (
                    (
                        (
                            tempUnit == (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS
                            &&
                            "℃".Equals(tempUnitStr)
                        )
                        ||
                        (
                            tempUnit == (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT
                            &&
                            "℉".Equals(tempUnitStr)
                        )
                        ||
                        (
                            tempUnit == (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN
                            &&
                            "K".Equals(tempUnitStr)
                        )
                    )
                )
                {
                    // When the file's unit already matches tempUnitStr the stored extremes are
                    // used as they are; e.g. a Celsius file shown in ℃ copies temperaturemax and
                    // temperaturemin directly.
                    maxTemp = irframeinfo.temperaturemax;
                    minTemp = irframeinfo.temperaturemin;
                }
                else
                {
                    // On a mismatch the file unit picks the source of the conversion and
                    // tempUnitStr the target; inside each case the else branch covers every
                    // display string other than the one tested. An unknown or unlisted unit
                    // changes nothing, so maxTemp and minTemp keep their values from before this
                    // call.
                    switch (tempUnit)
                    {
                        case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS:
                            if ("℉".Equals(tempUnitStr))
                            {
                                maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, irframeinfo.temperaturemax);
                                minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, irframeinfo.temperaturemin);
                            } else {
                                maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, irframeinfo.temperaturemax);
                                minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, irframeinfo.temperaturemin);
                             }
                            break;
                        case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT:
                            if ("℃".Equals(tempUnitStr))
                            {
                                maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, irframeinfo.temperaturemax);
                                minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, irframeinfo.temperaturemin);
                            } else {
                                maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, irframeinfo.temperaturemax);
                                minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, irframeinfo.temperaturemin);
                            }
                            break;
                        case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN:
                            if ("℃".Equals(tempUnitStr))
                            {
                                maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, irframeinfo.temperaturemax);
                                minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, irframeinfo.temperaturemin);
                            } else {
                                maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, irframeinfo.temperaturemax);
                                minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, irframeinfo.temperaturemin);
                            }
                            break;
                        case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_UNKNOWN:
                        default:
                            break;
                    }
                }

                // The span range is widened on each side by twice the distance between the image
                // extreme and the current span setting. E.g. maxTemp 40 with spanMaxNow 35 gives
                // tolerance 10 and maxSpanTemp 50; minTemp 20 with spanMinNow 22 gives 4 and
                // minSpanTemp 16. spanTempTolerance ends holding the minimum-side value.
                spanTempTolerance = Math.Abs(maxTemp - spanMaxNow) * 2;
                maxSpanTemp = maxTemp + spanTempTolerance;
                spanTempTolerance = Math.Abs(minTemp - spanMinNow) * 2;
                minSpanTemp = minTemp - spanTempTolerance;

                // cutNum
                int cut = m_histogrammaxcuts;
                // span counts 0.1-degree steps across the range and caps the bin count, so bins
                // are never much narrower than 0.1 degree. E.g. a range of 20.0 to 20.5 gives span
                // 5, and cut drops to 5 when m_histogrammaxcuts is larger; a span of 0 or less
                // leaves m_histogrammaxcuts in place.
                int span = (int)Math.Round((maxSpanTemp - minSpanTemp) / 0.1f);
                if (span > 0 && span < cut)
                {
                    cut = span;
                }

                // float.Equals returns true for NaN compared with NaN, unlike ==, which is always
                // false for NaN. These fallbacks run after span has already been computed from the
                // values as they were.
                if (maxSpanTemp.Equals(float.NaN))//如果直方图的秩恒定，以避免被零除，则设置起始温度和特定值。
                {
                    maxSpanTemp = 100;
                }
                if (minSpanTemp.Equals(float.NaN))//如果直方图的秩恒定，以避免被零除，则设置起始温度和特定值。
                {
                    minSpanTemp = 0;
                }

                // Each bin is interval degrees wide starting at minSpanTemp; with 20.0 to 20.5 and
                // cut 5, interval is 0.1.
                float interval = (maxSpanTemp - minSpanTemp) / cut;
                histogram = new int[cut];

                for (int i = 0; i < irRawDataWidth *irRawDataHeight; i++)
                {
                    // 统计温度值在范围内的数据的数量
                    if (!temp[i].Equals(float.NaN))
                    {
                        // Math.Round picks the nearest bin, e.g. 20.26 gives 2.6 and bin 3. A
                        // value equal to maxSpanTemp rounds to cut and is folded into the last
                        // bin; values below the range give negative indices and values well above
                        // give indices past the end, and the bounds test drops both. NaN readings
                        // are skipped by the Equals test.
                        int idx = (int)(Math.Round((temp[i] - minSpanTemp) / interval));
                        if (idx == cut)
                        {
                            idx = cut - 1;
                        }
                        if (idx >= 0 && idx < cut)
                        {
                            histogram[idx]++;
                        }
                    }
                }

                // The matrix is indexed [x, y] while temp is row-major, so element [i, j] comes
                // from temp[i + j × width]; e.g. x = 3, y = 2 in a 640-wide grid reads temp[1283].
                // Spot objects below read temperatures from this matrix, so it must be filled
                // before them.
                m_dataTempMatrix = new float[irRawDataWidth, irRawDataHeight];
                for (int j = 0; j < irRawDataHeight; j++)
                {
                    for (int i = 0; i < irRawDataWidth; i++)
                    {
                        m_dataTempMatrix[i, j] = temp[i + j * irRawDataWidth];
                    }
                }

                IntPtr objs = IntPtr.Zero;
                UInt16 len = 0;

                // Through objs the native call returns a pointer to an array of len object
                // pointers; each pointer addresses a record whose layout depends on its type.
                int ret = TiffextApi.TIFF_readIRObjs(tiff, ref objs, out len);
                if (ret != 0)
                {
                    Console.WriteLine("fail to TIFF_readTemperature");
                }

                // isOriUnit is true exactly when the file's unit matches tempUnitStr, the same
                // test used for maxTemp and minTemp above; the shape loop converts temperatures
                // only when it is false.
                bool isOriUnit = true;
                // 只有当展示的温度数据单位需要转换时需要转换
                if (
                    !(
                        (
                            tempUnit == (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS
                            &&
                            "℃".Equals(tempUnitStr)
                        )
                        ||
                        (
                            tempUnit == (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT
                            &&
                            "℉".Equals(tempUnitStr)
                        )
                        ||
                        (
                            tempUnit == (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN
                            &&
                            "K".Equals(tempUnitStr)
                        )
                    )
                )
                {
                    isOriUnit = false;
                }

                // Objects are handled only when the call succeeded and returned a non-null,
                // non-empty list; otherwise no overlay is added and Refresh is not called.
                if (ret == 0 && len > 0 && objs != IntPtr.Zero)
                {
                    IntPtr[] objlist = new IntPtr[len];
                    // Marshal.Copy copies the len pointer values from native memory into objlist
                    // so each record can be visited from managed code.
                    Marshal.Copy(objs, objlist, 0, len);

                    // These locals hide the form fields maxTemp and minTemp for the rest of this
                    // block, so shape statistics never overwrite the image extremes; after the
                    // block the text boxes at the end read the fields again.
                    float maxTemp = 0f;
                    float minTemp = 0f;
                    Point maxPoint = new Point();
                    Point minPoint = new Point();
                    float avgTemp = 0f;
                    float[] objtemp;
                    Point starPoint, endPoint, startPiximgPoint, endPiximgPoint;
                    foreach (IntPtr obj in objlist)
                    {
                        // Each record starts with a one-byte type tag, so that byte is read alone
                        // to choose the structure used to marshal the whole record.
                        IR_OBJ_TYPE type = (IR_OBJ_TYPE)(byte)Marshal.PtrToStructure(obj, typeof(Byte));

                        switch (type)
                        {
                            case IR_OBJ_TYPE.IR_OBJ_SPOT: //
                                {
                                    // Spot coordinates are file pixel coordinates: they index
                                    // m_dataTempMatrix directly, and only the marker position is
                                    // mapped into the picture with realToPicPoint. A coordinate
                                    // outside the matrix throws IndexOutOfRangeException, which
                                    // ends the load through the outer catch.
                                    IR_OBJ pt1 = (IR_OBJ)Marshal.PtrToStructure(obj, typeof(IR_OBJ));
                                    starPoint = new Point((int)pt1.x0, (int)pt1.y0);
                                    float temperature = 0;
                                    temperature = m_dataTempMatrix[starPoint.X, starPoint.Y];

                                    if (!isOriUnit)
                                    {
                                        // The conversion follows the one used for maxTemp and
                                        // minTemp: source unit from tempUnit, target from
                                        // tempUnitStr, and an unknown unit leaves the reading
                                        // unchanged. Each shape case below repeats this block for
                                        // its own values.
                                        switch (tempUnit)
                                        {
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS: //是摄氏度
                                                if ("℉".Equals(tempUnitStr))
                                                {
                                                    temperature = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, temperature);
                                                } else {
                                                    temperature = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, temperature);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT: //是华氏度
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    temperature = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, temperature);
                                                } else {
                                                    temperature = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, temperature);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN: //是开尔文
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    temperature = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, temperature);
                                                } else {
                                                    temperature = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, temperature);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_UNKNOWN: //未知
                                            default:
                                                break;
                                        }
                                    }

                                    AddPoint(realToPicPoint(starPoint),temperature);
                                    is_objs = true;
                                }

                                break;
                            case IR_OBJ_TYPE.IR_OBJ_LINE: //
                                {
                                    IR_OBJ_LINE pt2 = (IR_OBJ_LINE)Marshal.PtrToStructure(obj, typeof(IR_OBJ_LINE));
                                    starPoint = new Point((int)pt2.x0, (int)pt2.y0);
                                    endPoint = new Point((int)pt2.x1, (int)pt2.y1);
                                    startPiximgPoint = realToPicPoint(starPoint);
                                    endPiximgPoint = realToPicPoint(endPoint);
                                    // Endpoints are mapped into picture coordinates first and the
                                    // sizes are inclusive spans, e.g. x from 10 to 14 gives width
                                    // 5. The line is skipped only when both spans are 1, that is
                                    // when both ends land on the same picture pixel; continue
                                    // moves on to the next object of the foreach.
                                    int width = Math.Abs(endPiximgPoint.X - startPiximgPoint.X) + 1;
                                    int height = Math.Abs(endPiximgPoint.Y - startPiximgPoint.Y) + 1;
                                    if (width < 2 && height < 2)
                                    {
                                        continue;
                                    }

                                    objtemp = new float[width + height];
                                    // getLineTemp works from the picture-space endpoints and
                                    // returns the samples plus the maximum, minimum and average
                                    // with their positions through out parameters.
                                    getLineTemp(startPiximgPoint, endPiximgPoint, out objtemp, out maxTemp, out maxPoint, out minTemp, out minPoint, out avgTemp);

                                    if (!isOriUnit)
                                    {
                                        // The three statistics are converted together so they stay
                                        // in one unit; maxPoint and minPoint are positions and are
                                        // left as returned.
                                        switch (tempUnit)
                                        {
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS: //是摄氏度
                                                if ("℉".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT: //是华氏度
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN: //是开尔文
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_UNKNOWN: //未知
                                            default:
                                                break;
                                        }
                                    }

                                    // AddLine receives picture coordinates and the converted
                                    // values, and is_objs is set only once a shape has actually
                                    // been added.
                                    AddLine(
                                        startPiximgPoint,
                                        endPiximgPoint,
                                        maxTemp,
                                        maxPoint,
                                        minTemp,
                                        minPoint,
                                        avgTemp
                                        );
                                    is_objs = true;
                                }

                                break;
                            case IR_OBJ_TYPE.IR_OBJ_RECT: //
                                {
                                    IR_OBJ_SQUARE pt3 = (IR_OBJ_SQUARE)Marshal.PtrToStructure(obj, typeof(IR_OBJ_SQUARE));
                                    starPoint = new Point((int)pt3.x0, (int)pt3.y0);
                                    endPoint = new Point((int)pt3.x1, (int)pt3.y1);
                                    startPiximgPoint = realToPicPoint(starPoint);
                                    endPiximgPoint = realToPicPoint(endPoint);
                                    int width = Math.Abs(endPiximgPoint.X - startPiximgPoint.X) + 1;
                                    int height = Math.Abs(endPiximgPoint.Y - startPiximgPoint.Y) + 1;
                                    // A rectangle needs at least two picture pixels in both
                                    // directions; a box that collapses to one row or column after
                                    // mapping is skipped.
                                    if (width < 2 || height < 2)
                                    {
                                        continue;
                                    }

                                    objtemp = new float[width * height];

                                    // getRectTemp gets the mapped start point plus the inclusive
                                    // width and height, while AddRect below gets both mapped
                                    // corners.
                                    getRectTemp(startPiximgPoint, width, height, out objtemp, out maxTemp, out maxPoint, out minTemp, out minPoint, out avgTemp);

                                    if (!isOriUnit)
                                    {
                                        switch (tempUnit)
                                        {
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS: //是摄氏度
                                                if ("℉".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT: //是华氏度
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN: //是开尔文
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_UNKNOWN: //未知
                                            default:
                                                break;
                                        }
                                    }

                                    AddRect(
                                        startPiximgPoint,
                                        endPiximgPoint,
                                        maxTemp,
                                        maxPoint,
                                        minTemp,
                                        minPoint,
                                        avgTemp
                                        );
                                    is_objs = true;
                                }

                                break;
                            case IR_OBJ_TYPE.IR_OBJ_ELLIPSE: //
                                {
                                    IR_OBJ_ELLIPSE pt4 = (IR_OBJ_ELLIPSE)Marshal.PtrToStructure(obj, typeof(IR_OBJ_ELLIPSE));
                                    starPoint = new Point((int)pt4.x0, (int)pt4.y0);
                                    endPoint = new Point((int)pt4.x1, (int)pt4.y1);
                                    startPiximgPoint = realToPicPoint(starPoint);
                                    endPiximgPoint = realToPicPoint(endPoint);
                                    int width = Math.Abs(endPiximgPoint.X - startPiximgPoint.X) + 1;
                                    int height = Math.Abs(endPiximgPoint.Y - startPiximgPoint.Y) + 1;
                                    // Together the two checks match the rectangle rule: an ellipse
                                    // spanning fewer than two picture pixels in either direction
                                    // is skipped.
                                    if (width < 2)
                                    {
                                        continue;
                                    }
                                    if (height < 2)
                                    {
                                        continue;
                                    }

                                    objtemp = new float[width * height];

                                    getEllipseTemp(startPiximgPoint, width, height, out objtemp, out maxTemp, out maxPoint, out minTemp, out minPoint, out avgTemp);

                                    if (!isOriUnit)
                                    {
                                        switch (tempUnit)
                                        {
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS: //是摄氏度
                                                if ("℉".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT: //是华氏度
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN: //是开尔文
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_UNKNOWN: //未知
                                            default:
                                                break;
                                        }
                                    }

                                    AddElipse(
                                        startPiximgPoint,
                                        endPiximgPoint,
                                        maxTemp,
                                        maxPoint,
                                        minTemp,
                                        minPoint,
                                        avgTemp
                                        );
                                    is_objs = true;
                                }

                                break;
                            case IR_OBJ_TYPE.IR_OBJ_TRIANGLE: //
                                {
                                    IR_OBJ_TRIANGLE pt5 = (IR_OBJ_TRIANGLE)Marshal.PtrToStructure(obj, typeof(IR_OBJ_TRIANGLE));
                                    break;
                                }
                            case IR_OBJ_TYPE.IR_OBJ_PLOYGON: //
                                {
                                    IR_OBJ_POLYGON pt6 = (IR_OBJ_POLYGON)Marshal.PtrToStructure(obj, typeof(IR_OBJ_POLYGON));
                                    maxTemp = 0;
                                    minTemp = 0;
                                    avgTemp = 0;
                                    objtemp = new float[0];
                                    // A polygon stores its vertices in spots as x, y pairs, and
                                    // the vertex count is bytes / 4; e.g. bytes = 24 gives 6
                                    // vertices read from spots[0] to spots[11].
                                    Point[] points = new Point[pt6.bytes / 4];
                                    for (int i = 0; i < points.Length; i++)
                                    {
                                        // Each vertex is mapped into picture coordinates before
                                        // getPolygonTemp sees it, so both that helper and
                                        // AddPloygon work in picture space.
                                        Point p = new Point((int) (pt6.spots[i * 2]), (int)(pt6.spots[i * 2 + 1]));
                                        points[i] = realToPicPoint(p);
                                    }
                                    getPolygonTemp(points, out objtemp, out maxTemp, out maxPoint, out minTemp, out minPoint, out avgTemp);

                                    if (!isOriUnit)
                                    {
                                        switch (tempUnit)
                                        {
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_CELSIUS: //是摄氏度
                                                if ("℉".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_FAHRENHEIT: //是华氏度
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_KELVIN: //是开尔文
                                                if ("℃".Equals(tempUnitStr))
                                                {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, avgTemp);
                                                } else {
                                                    maxTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, maxTemp);
                                                    minTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, minTemp);
                                                    avgTemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, avgTemp);
                                                }
                                                break;
                                            case (int)TIFF_IMAGE_TEMPERATURE_UNIT.UNIT_TYPE_UNKNOWN: //未知
                                            default:
                                                break;
                                        }
                                    }

                                    AddPloygon(points.ToList(),
                                        maxTemp,
                                        maxPoint,
                                        minTemp,
                                        minPoint,
                                        avgTemp
                                        );
                                    is_objs = true;
                                }

                                break;
                            default:
                                break;
                        }
                    }
                    // Refresh repaints the form once after all overlays have been added.
                    this.Refresh();
                }

                // On the normal path the handle is closed here, after the last native read.
                TiffextApi.TIFFdytClose(tiff);
                // These read the form fields maxTemp and minTemp, already in display units. The
                // "#.0" format drops a leading zero, so 0.4 shows as ".4", while 36 shows as
                // "36.0".
                textBoxSpanMaxNow.Text = maxTemp.ToString("#.0") + tempUnitStr;
                textBoxSpanMinNow.Text = minTemp.ToString("#.0") + tempUnitStr;
                int x;
                // irlut from the temperature record picks which palleteBitmaps entry is shown;
                // eight codes map to indices 0 to 7, and any other code falls back to index 0, the
                // same as code 16.
                switch (irframeinfo.irlut)
                {
                    case 16:
                        x = 0;
                        break;
                    case 1:
                        x = 1;
                        break;
                    case 17:
                        x = 2;
                        break;
                    case 102:
                        x = 3;
                        break;
                    case 8:
                        x = 4;
                        break;
                    case 105:
                        x = 5;
                        break;
                    case 107:
                        x = 6;
                        break;
                    case 10:
                        x = 7;
                        break;
                    default:
                        x = 0;
                        break;
                }
                // The same bitmap backs the palette button and pictureBoxPaletteStand; Invalidate
                // makes the button repaint with its new background.
                Bitmap b = palleteBitmaps[x];
                buttonPallete.BackgroundImage = b;
                pictureBoxPaletteStand.Image = b;
                buttonPallete.Invalidate();

                // Reaching this line sets isIRDataLoaded even when TIFF_readTemperature returned
                // nonzero.
                isIRDataLoaded = true;
                // gpsInfo is always assigned by this point, because any exception before its
                // creation leaves through the inner catch and never gets here.
                alarmLng = gpsInfo.x;
                alarmLat = gpsInfo.y;
                alarmAltitude = gpsInfo.z;
            }
            catch (Exception ex)
            {
                // Exceptions are printed and swallowed, so OpenFileTif returns normally after a
                // failed load; the handle is closed only if tiff is still non-zero, which is why
                // the inner catch zeroes it.
                if (tiff != IntPtr.Zero)
                {
                    TiffextApi.TIFFdytClose(tiff);
                }
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Multiplies frame dimensions into an array length. Negative sizes are rejected, and the
        /// checked block makes either the long product or its conversion to int throw
        /// OverflowException when it is too large: 640 × 480 returns 307,200, while 70,000 × 70,000
        /// = 4.9 billion exceeds int.MaxValue and throws. Taking long lets uint frame sizes be
        /// passed without a narrowing cast.
        /// </summary>
        private static int PixelCount(long width, long height)
        {
            if (width < 0 || height < 0)
            {
                throw new OverflowException("invalid frame size");
            }
            return checked((int)(width * height));
        }
    }
}
