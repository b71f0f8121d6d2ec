/*
 * Loads an infrared image file into the analysis form and maps between screen positions and its
 * temperature data. OpenFileAdapter gets attributes, bitmap and temperatures through SDKAdapter,
 * while OpenFile reads JPG metadata through JPG.JPGFile and infrared data through IRAInterface
 * with a native handle. When their reads succeed, both do the same work: fill the location and
 * image grids and the label_basics labels, fit pictureBox1 inside its parent, find the temperature
 * extremes, build the histogram, fill m_dataTempMatrix, then set isIRDataLoaded and the alarm
 * fields. When the file gives no infrared size, both show a visual image instead and return early.
 * The coordinate helpers and getPointTemp read irRawDataWidth/Height and imgShowWidth/Height,
 * which those loaders set, so they only give meaningful results after a load.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using AnalysisSDKAdapter;
using TiffextDll;
using System.Drawing.Drawing2D;

namespace IRAnalysis
{
    public partial class IRAnalysisForm : AnalysisForm
    {
        #region Methods
        //图像绘制显示
        public void OpenFileAdapter()
        {
            // An empty filename is rejected with an exception before any state changes. A null
            // filename passes this test.
            if (filename == "")
            {
                throw new Exception("文件名不能为空");
            }

            // position stays null until attribute reading succeeds. The catch block below uses
            // this to tell where a failure happened, and the alarm fields at the end read its
            // coordinates.
            JPG.JPOSITION position = null;

            Control parent;

            // An existing _mImgAttr is reused across calls. It is passed by ref so the SDK can
            // fill it or replace it.
            if (null == _mImgAttr)
            {
                _mImgAttr = new ImgAttr();
            }

            // Any failure while reading or showing metadata is ignored; if the attributes could not
            // be read, _mImgAttr is cleared so only the visual image is shown.
            try
            {
            	//获取红外数据
            	if (!SDKAdapter.GetImgAttr(filename, _mFileType, ref _mImgAttr))
				{
					// A false result ends the method here: nothing is drawn, the grids stay as
					// they were and isIRDataLoaded is not set.
					return;
				}
                if (null == _mImgAttr)
                {
                    return;
                }

				#region 显示数据

    			position = new JPG.JPOSITION();

                // conversionCoordinates gets longitude then latitude, and its result is read in
                // the same order: index 0 is shown as longitude and index 1 as latitude.
                string[] conversionInformation = conversionCoordinates(new double[] { _mImgAttr.Longitude, _mImgAttr.Latitude });

                position.x = _mImgAttr.Longitude;
                position.y = _mImgAttr.Latitude;
                position.z = _mImgAttr.Altitude;
                // Each grid row gets a fresh number from newDataNo. Every value written to a grid
                // is also copied into a matching label_basics label.
                locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("longitude"), conversionInformation[0]);
                locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("latitude"), conversionInformation[1]);
                locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("altitude"), _mImgAttr.Altitude.ToString("0.00") + " M");
                label_basics_10_1.Text = conversionInformation[0];
                label_basics_11_1.Text = conversionInformation[1];
                label_basics_12_1.Text = _mImgAttr.Altitude.ToString("0.00") + " M";
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageSize"), _mImgAttr.ImgWidth + " x " + _mImgAttr.ImgHeight.ToString());
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageWidth"), _mImgAttr.ImgWidth.ToString() + " pixel");
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageHeight"), _mImgAttr.ImgHeight.ToString() + " pixel");
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("hResolution"), _mImgAttr.ImgWidth.ToString() + " dpi");
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("vResolution"), _mImgAttr.ImgHeight.ToString() + " dpi");
                label_basics_1_1.Text = _mImgAttr.ImgWidth + " x " + _mImgAttr.ImgHeight.ToString();
                label_basics_2_1.Text = _mImgAttr.ImgWidth.ToString() + " pixel";
                label_basics_3_1.Text = _mImgAttr.ImgHeight.ToString() + " pixel";
                label_basics_4_1.Text = _mImgAttr.ImgWidth.ToString() + " dpi";
                label_basics_5_1.Text = _mImgAttr.ImgHeight.ToString() + " dpi";

				string strFileSize = "";
                // Size is treated as kilobytes. Values of 1024 and up are divided by 1024 and
                // rounded to two places, so 2048 gives "2MB" and 1536 gives "1.5MB", while 500
                // stays "500KB".
                if (_mImgAttr.Size >= 1024f)
                {
                    double tempFileSize = Math.Round(_mImgAttr.Size / 1024f, 2);
                    strFileSize = tempFileSize.ToString() + "MB";
                }
                else
                {
                    strFileSize = _mImgAttr.Size.ToString() + "KB";
                }

                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("fileSize"), strFileSize);
				
                // Both the creation and modification rows show ShootingTime, since the attributes
                // hold a single time.
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("creationTime"), _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss"));
                imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("modificationTime"), _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss"));
                label_basics_6_1.Text = strFileSize;
                label_basics_7_1.Text = _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss");
                label_basics_8_1.Text = _mImgAttr.ShootingTime.ToString("yyyy-MM-dd HH:mm:ss");

                #endregion

            }
            catch (Exception)
            {
                // position is assigned only after GetImgAttr succeeded, so null here means reading
                // the attributes failed. A failure later, while filling the grids, keeps the
                // attributes already read, and the image is still drawn from them.
                if (null == position)
                {
                    _mImgAttr = new ImgAttr();
                }
            }
         

            // Width and height are narrowed to ushort and copied both to the file-size fields and
            // to the raw-data sizes used by the coordinate helpers. The stride assumes three bytes
            // per pixel, so a 640-pixel row gives 1920.
            imgWidthFromFile = irRawDataWidth = (ushort)_mImgAttr.ImgWidth;
            imgHeightFromFile = irRawDataHeight = (ushort)_mImgAttr.ImgHeight;
            imgStrideFromFile = (ushort)(_mImgAttr.ImgWidth * 3);
            
            // A zero dimension means there is no infrared data. The visual image is shown instead,
            // none of the temperature state below is built, and isIRDataLoaded keeps its earlier
            // value.
            if (imgWidthFromFile == 0 || imgHeightFromFile == 0)
            {
                //文件打开失败，尝试打开视觉文件
                m_bitmap = GetVisualImage(true);
                pictureBox1.Image = m_bitmap;
                CenterizePicturebox();
                return;
            }
            
            parent = pictureBox1.Parent;
            // Fits the picture box inside its parent while keeping the image's aspect ratio.
            // picRatio is display pixels per raw pixel, and imgShowWidth/imgShowHeight become the
            // display size used by the coordinate helpers.
            double widthHeightRatio2 = (double)imgWidthFromFile / (double)imgHeightFromFile;   //图片的宽高比
            
            double widthHeightRatio1 = (double)parent.Width / (double)parent.Height;
            
            // The next test is a separate if, so an exactly equal ratio also runs the height-based
            // else branch below, which then sets the fit from the height side.
            if (widthHeightRatio2 == widthHeightRatio1)
            {
                //与放图片控件的宽高比一致，不需要调整
                picRatio = (double)parent.Width / (double)imgWidthFromFile;//显示图片比例
                pictureBox1.Width = parent.ClientSize.Width;
                pictureBox1.Height = parent.ClientSize.Height;
                imgShowWidth = (ushort)pictureBox1.Width;
                imgShowHeight = (ushort)pictureBox1.Height;
            }

            // Example: a 640x480 image (ratio 1.33) in an 800x500 parent (1.6) takes the else
            // branch, giving picRatio = 500/480 ≈ 1.042, height 500 and width (int)(1.042*640) =
            // 666. A 1000x400 image (2.5) takes this branch instead, giving picRatio 0.8, width
            // 800 and height 320.
            if (widthHeightRatio2 > widthHeightRatio1)
            {
                //并未与放图片控件的宽高比一致，以宽度为准
                picRatio = (double)parent.Width / (double)imgWidthFromFile;
                pictureBox1.Width = parent.ClientSize.Width;
                pictureBox1.Height = (int)(picRatio * imgHeightFromFile);
                imgShowWidth = (ushort)pictureBox1.Width;
                imgShowHeight = (ushort)pictureBox1.Height;
            }
            else
            {
                //并未与放图片控件的宽高比一致，以高度为准
                picRatio = (double)parent.Height / (double)imgHeightFromFile;
                pictureBox1.Height = parent.ClientSize.Height;
                pictureBox1.Width = (int)(picRatio * imgWidthFromFile);
                imgShowWidth = (ushort)pictureBox1.Width;
                imgShowHeight = (ushort)pictureBox1.Height;
            }

			// The SDK fills m_bitmap by ref. The bitmap returned by GetVisualImageYoseen replaces
			// it before it is shown and centred.
			SDKAdapter.GetImg(filename, _mFileType, ref m_bitmap);
            m_bitmap = GetVisualImageYoseen(m_bitmap, true);
			pictureBox1.Image = m_bitmap;
            CenterizePicturebox();
            //获取红外数据
            float[] tempDatas = new float[irRawDataWidth * irRawDataHeight];
            // The buffer is sized width*height before the call and is passed by ref, so the SDK
            // may fill it or swap in another array.
            SDKAdapter.GetImgTempData(filename, _mFileType, ref tempDatas);
            // Reading tempDatas[0] works because the zero-size case returned above. The else-if is
            // enough because the first element seeds both bounds, and a value above the current
            // max cannot also be below the min.
            minTemp = maxTemp = tempDatas[0];
            for (int i = 0; i < irRawDataWidth * irRawDataHeight; ++i)
            {
                if (tempDatas[i] > maxTemp)
                {
                    maxTemp = tempDatas[i];
                }
                else if (tempDatas[i] < minTemp)
                {
                    minTemp = tempDatas[i];
                }
            }

			// The histogram range is widened past the data by twice the gap between the data
			// extremes and the current span limits. Example: maxTemp 80 with spanMaxNow 60 gives a
			// tolerance of 40 and maxSpanTemp 120; minTemp 20 with spanMinNow 25 gives 10 and
			// minSpanTemp 10.
			spanTempTolerance = Math.Abs(maxTemp - spanMaxNow) * 2;
			maxSpanTemp = maxTemp + spanTempTolerance;
			spanTempTolerance = Math.Abs(minTemp - spanMinNow) * 2;
			minSpanTemp = minTemp - spanTempTolerance;
			
			// The bin count starts at m_histogrammaxcuts and drops to one bin per 0.1 degrees when
			// the range is narrower than that. A 5-degree range gives 50 bins under a cap of 256,
			// while a 110-degree range gives 1100 and keeps the cap.
			int cutsTemp = m_histogrammaxcuts;
			
			int tmpCal = (int)Math.Round((maxSpanTemp - minSpanTemp) / 0.1f);
			if (tmpCal > 0 && tmpCal < cutsTemp)
			{
				cutsTemp = tmpCal;
			}
			// float.Equals treats NaN as equal to NaN, unlike ==, so these tests do catch a NaN
			// span limit and replace it with 100 or 0.
			if (maxSpanTemp.Equals(float.NaN))
			{
				maxSpanTemp = 100.0f;
			}
			if (minSpanTemp.Equals(float.NaN))
			{
				minSpanTemp = 0.0f;
			}
			
			// Example: a range of 110 split into 256 bins gives a step of about 0.43.
			float stepLength = (maxSpanTemp - minSpanTemp) / (cutsTemp);
			histogram = new int[cutsTemp];
			
			for (int i = 0; i < irRawDataWidth * irRawDataHeight; ++i)
			{
				// NaN pixels are left out of the histogram. Each value is rounded to the nearest
				// bin: with minSpanTemp 10 and step 0.43, a pixel at 80 lands in bin 163. A pixel
				// at maxSpanTemp would give 256, which the clamp moves to the last bin, 255.
				if (!tempDatas[i].Equals(float.NaN))
				{
					int index = (int)Math.Round((tempDatas[i] - minSpanTemp) / stepLength);
					if (index >= cutsTemp)
					{
						index = cutsTemp - 1;
					}
					++histogram[index];
				}
			}
			
            // tmpMax and tmpMin are recomputed in this second pass and are the values the span
            // text boxes show. They cover every value, seeded from the first element visited.
            float tmpMax = 0;
            float tmpMin = 0;
            
            //mTempMatrix x y
            m_dataTempMatrix = new float[(int)irRawDataWidth, (int)irRawDataHeight];
            // The matrix is indexed [x, y] and reads tempDatas at y + x*height, so consecutive
            // input values run down one column. For a 4x3 image, element 5 becomes [1, 2].
            try
            {
                for (int x = 0; x < irRawDataWidth; ++x)
                {
                    for (int y = 0; y < irRawDataHeight; ++y)
                    {
                        if (0 == x && 0 == y)
                        {
                            tmpMax = tempDatas[y + x * irRawDataHeight];
                            tmpMin = tempDatas[y + x * irRawDataHeight];
                        }
                        else
                        {
                            if (tempDatas[y + x * irRawDataHeight] > tmpMax)
                            {
                                tmpMax = tempDatas[y + x * irRawDataHeight];
                            }

                            if (tempDatas[y + x * irRawDataHeight] < tmpMin)
                            {
                                tmpMin = tempDatas[y + x * irRawDataHeight];
                            }
                        }
                        m_dataTempMatrix[x, y] = tempDatas[y + x * irRawDataHeight];
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception here is only written to the console. The method goes on with
                // whatever part of the matrix and extremes was already filled.
                Console.Write(exp.ToString() );
            }

            //获取度数：
            float p = 0;
            float s = 0;

            // tempUnit picks the display unit. Values are treated as Celsius and converted only
            // for K and ℉; any other unit shows them as they are. The "#.0" format keeps one
            // decimal and drops a leading zero, so 0.5 shows as ".5".
            if ("K".Equals(tempUnit))
            {
                p = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, tmpMax);
                s = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, tmpMin);
            }
            else if ("℉".Equals(tempUnit))
            {
                p = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, tmpMax);
                s = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, tmpMin);
            }
            else
            {
                p = tmpMax;
                s = tmpMin;
            }
            textBoxSpanMaxNow.Text = p.ToString("#.0") + tempUnit;
            textBoxSpanMinNow.Text = s.ToString("#.0") + tempUnit;
            // Only CAT and TIF files update the palette controls. CAT selects the palette stored
            // in the attributes. TIF fetches the image again into a separate bitmap, turns it into
            // a strip with DrawPalleteArticle, and shows that strip on buttonPallete and
            // pictureBoxPaletteStand. Other file types leave the palette controls unchanged.
            switch (_mFileType)
            {
                case FileType.FILE_CAT:
                    RallefenSetPalletteCbx(_mImgAttr.Palette);
                    break;
                case FileType.FILE_TIF:
                    Bitmap pallete = null;
                    SDKAdapter.GetImg(filename, _mFileType, ref pallete);
                    Bitmap stickPallete = DrawPalleteArticle(pallete);
                    buttonPallete.BackgroundImage = stickPallete;
                    pictureBoxPaletteStand.Image = stickPallete;
                    // Invalidate makes the button repaint with its new background image.
                    buttonPallete.Invalidate();
                    break;
            }

			// This flag enables getPointTemp. It is set only after m_dataTempMatrix has been
			// rebuilt for this file.
			isIRDataLoaded = true;
            // The alarm location comes from the attribute coordinates copied into position at the
            // start of the try block.
            alarmLng = position.x;
            alarmLat = position.y;
            alarmAltitude = position.z;
        }
        //以前的图像绘制方式
        public void OpenFile()
        {
            // The same empty-name rule as in OpenFileAdapter applies.
            if (filename == "")
            {
                throw new Exception("文件名不能为空");
            }

            #region 读取JPG文件信息
			int nResult;
            // position is used at the end for the alarm location. This holds even when the JPG has
            // no GPS block, in which case position keeps the values of a new JPOSITION.
            JPG.JPOSITION position = null;

            try
            {
                position = new JPG.JPOSITION();
                JPG.JPGFile jpgFile = new JPG.JPGFile(filename);

                
                // The JPGFile getters return 0 on success. Each block is shown only when its
                // getter reports 0, so a missing item leaves its grid row and label untouched.
                if (0 == jpgFile.getGPSInfo(ref position))
                {
					DoubleDMS longitudeDMS = new DoubleDMS(position.x);
					DoubleDMS latitudeDMS = new DoubleDMS(position.y);
                    locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("longitude"), longitudeDMS.ToString(2));
                    locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("latitude"), latitudeDMS.ToString(1));
                    locationGrid.AddData(locationGrid.newDataNo(), resourceManager.GetString("altitude"), position.z.ToString("0.00") + " M");
                    label_basics_10_1.Text = longitudeDMS.ToString(2);
                    label_basics_11_1.Text = latitudeDMS.ToString(1);
                    label_basics_12_1.Text = position.z.ToString("0.00") + " M";
                }

                #region 检查型号和序列号
                {
                    string strCameraModel = "";
                    jpgFile.getCameraModel(ref strCameraModel);

                    string strSerialNumber = "";
                    jpgFile.getSerialNumber(ref strSerialNumber);
                }
                #endregion

                #region JPG文件信息
                // cx and cy are reused: they first hold the pixel size and are then overwritten
                // with the resolution.
                int cx = 0, cy = 0;
                if (0 == jpgFile.getImgSize(ref cx, ref cy))
                {
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageSize"), cx.ToString() + " x " + cy.ToString());
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageWidth"), cx.ToString() + " pixel");
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("imageHeight"), cy.ToString() + " pixel");
                    label_basics_1_1.Text = cx.ToString() + " x " + cy.ToString();
                    label_basics_2_1.Text = cx.ToString() + " pixel"; 
                    label_basics_3_1.Text = cy.ToString() + " pixel";
                }

                if (0 == jpgFile.getResolution(ref cx, ref cy))
                {
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("hResolution"), cx.ToString() + " dpi");
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("vResolution"), cy.ToString() + " dpi");
                    label_basics_4_1.Text = cx.ToString() + " dpi";
                    label_basics_5_1.Text = cy.ToString() + " dpi";
                }

                string strFileSize = "";
                if (0 == jpgFile.getFileSize(ref strFileSize))
                {
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("fileSize"), strFileSize);
                    label_basics_6_1.Text = strFileSize;
                }

                // Both times start at MinValue, so a failed getTime still leaves comparable values
                // for the choice below.
                DateTime CreationTime = DateTime.MinValue, ModificationTime = DateTime.MinValue;
                if (0 == jpgFile.getTime(ref CreationTime, ref ModificationTime))
                {
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("creationTime"), CreationTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    imageGrid.AddData(imageGrid.newDataNo(), resourceManager.GetString("modificationTime"), ModificationTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    label_basics_7_1.Text = CreationTime.ToString("yyyy-MM-dd HH:mm:ss");
                    label_basics_8_1.Text = ModificationTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                jpgFile.Dispose();

                // The earlier of the two times becomes the alarm shooting time. If getTime failed,
                // both are MinValue and that value is used.
                if (DateTime.Compare(CreationTime, ModificationTime) < 0)
                {
                    alarmShootingTime = CreationTime;
                }
                else
                {
                    alarmShootingTime = ModificationTime;
                }
                #endregion
            }
            catch (Exception)
            {
                // Any failure while reading JPG metadata only clears is_show. Opening the infrared
                // data below is still attempted.
                is_show = false;
            }
            #endregion

            //打开红外文件
            try
            {
                //打开文件
                if ((nResult = IRAInterface.IR_SDK_Read(filename, ref m_sdkhandle)) != 0)
                {
                    // A non-zero result is turned into an exception, so the same catch handles
                    // both an SDK error code and an exception thrown by the call.
                    throw new Exception("打开文件失败");
                }
            }
            catch (Exception)
            {
                // The handle is reset and the visual image is shown instead. If that also fails,
                // the caller gets a single open-file exception.
                m_sdkhandle = IntPtr.Zero;

                try
                {
                    m_bitmap = GetVisualImage(true);
                    pictureBox1.Image = m_bitmap;
                    CenterizePicturebox();
                    return;
                }
                catch (Exception)
                {
                    throw new Exception("打开文件失败");
                }
            }

            #region 读取红外数据参数
			// sdkData is reused for every query below, with only enType changing.
			// IR_SDK_DataOption fills pvData, and Marshal.PtrToStructure copies the block it
			// points to into the managed struct of the matching type.
			SDK_DATA sdkData = default(SDK_DATA);
            SDK_IR_IMG sdkIRImg;
            sdkData.enType = SDK_DATA_TYPE.SDK_DATAID_IR_IMG;
            if ((nResult = IRAInterface.IR_SDK_DataOption(m_sdkhandle, ref sdkData, 0)) != 0)
            {
                // Failing to read the image block is the only query error here that throws; the
                // later queries return without an exception.
                throw new Exception("读取图像失败");
            }
            sdkIRImg = (SDK_IR_IMG)Marshal.PtrToStructure(sdkData.pvData, typeof(SDK_IR_IMG));

            //初始化软件红外图像宽高
            imgWidthFromFile = irRawDataWidth = sdkIRImg.usWidth;
            imgHeightFromFile = irRawDataHeight = sdkIRImg.usHeight;
            // The stride assumes three bytes per pixel, as in OpenFileAdapter.
            imgStrideFromFile = (ushort)(sdkIRImg.usWidth * 3);

            // With a zero dimension, the analysis tools, palette, save, report and slider controls
            // are hidden. The SDK handle is released and cleared, and the visual image is shown
            // instead.
            if (imgWidthFromFile == 0 || imgHeightFromFile == 0)
            {
                //文件打开失败，尝试打开视觉文件
                buttonSelect.Visible = false;
                buttonPoint.Visible = false;
                buttonCircle.Visible = false;
                buttonLine.Visible = false;
                buttonRect.Visible = false;
                buttonDeltaFunc.Visible = false;
                buttonLabel.Visible = false;
                buttonPallete.Visible = false;
                buttonSavePictureAs.Visible = false;
                OutReport.Visible = false;
                panelSlider.Visible = false;
                button_polygon.Visible = false;
                IRAInterface.IR_SDK_Detory(ref m_sdkhandle);
                m_sdkhandle = IntPtr.Zero;
                m_bitmap = GetVisualImage(true);
                pictureBox1.Image = m_bitmap;
                CenterizePicturebox();
                return;
            }

            //读取伪彩类型
            sdkData.enType = SDK_DATA_TYPE.SDK_DATAID_PALETTE;
            if ((nResult = IRAInterface.IR_SDK_DataOption(m_sdkhandle, ref sdkData, 0)) != 0)
            {
                // An unreadable palette ends the method before the picture box is sized or the
                // infrared image is drawn.
                return;
            }

            SDK_PALETTE sdkPalette = (SDK_PALETTE)Marshal.PtrToStructure(sdkData.pvData, typeof(SDK_PALETTE));
            // curPalleteIndex keeps the palette mode stored in the file, and the combo box is set
            // to match it.
            curPalleteIndex = sdkPalette.bMode;
            SetPalletteCbx(sdkPalette.bMode);
            
            Control parent = pictureBox1.Parent;
            double widthHeightRatio2 = (double)imgWidthFromFile / (double)imgHeightFromFile;   //图片的宽高比
            
            double widthHeightRatio1 = (double)parent.Width / (double)parent.Height;
            
            // This is the same fit as in OpenFileAdapter, including an equal ratio also passing
            // through the height-based else branch.
            if (widthHeightRatio2 == widthHeightRatio1)
            {
                //与放图片控件的宽高比一致，不需要调整
                picRatio = (double)parent.Width / (double)imgWidthFromFile;
                pictureBox1.Width = parent.ClientSize.Width;
                pictureBox1.Height = parent.ClientSize.Height;
                imgShowWidth = (ushort)pictureBox1.Width;
                imgShowHeight = (ushort)pictureBox1.Height;
            }

            if (widthHeightRatio2 > widthHeightRatio1)
            {
                //并未与放图片控件的宽高比一致，以宽度为准
                picRatio = (double)parent.Width / (double)imgWidthFromFile;
                pictureBox1.Width = parent.ClientSize.Width;
                pictureBox1.Height = (int)(picRatio * imgHeightFromFile);
                imgShowWidth = (ushort)pictureBox1.Width;
                imgShowHeight = (ushort)pictureBox1.Height;
            }
            else
            {
                //并未与放图片控件的宽高比一致，以高度为准
                picRatio = (double)parent.Height / (double)imgHeightFromFile;
                pictureBox1.Height = parent.ClientSize.Height;
                pictureBox1.Width = (int)(picRatio * imgWidthFromFile);
                imgShowWidth = (ushort)pictureBox1.Width;
                imgShowHeight = (ushort)pictureBox1.Height;
            }

            // GetIRImage is called only after the handle is open and the display sizes above are
            // set.
            m_bitmap = GetIRImage();
            pictureBox1.Image = m_bitmap;
            CenterizePicturebox();

            //读取自动校温参数
			SDK_AGC sdkAGC;
            sdkData.enType = SDK_DATA_TYPE.SDK_DATAID_AGC;
            if ((nResult = IRAInterface.IR_SDK_DataOption(m_sdkhandle, ref sdkData, 0)) != 0)
            {
                return;
            }
            sdkAGC = (SDK_AGC)Marshal.PtrToStructure(sdkData.pvData, typeof(SDK_AGC));
            // isAuto is compared with 1, and any other value gives a manual span. spanMaxNow and
            // spanMinNow take the stored span limits, which also set the histogram range below.
            isAutoTempSpan = ((sdkAGC.isAuto == 1) ? true : false);

            spanMaxNow = sdkAGC.maxtemp;
            spanMinNow = sdkAGC.mintemp;
			//获取度数：
            float spanMax = 0;
            float spanMin = 0;
            
            if ("K".Equals(tempUnit))
            {
                spanMax = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, spanMaxNow);
                spanMin = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, spanMinNow);
            }
            else if ("℉".Equals(tempUnit))
            {
                spanMax = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, spanMaxNow);
                spanMin = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, spanMinNow);
            }
            else
            {
                spanMax = spanMaxNow;
                spanMin = spanMinNow;
            }
            textBoxSpanMaxNow.Text = spanMax.ToString("#.0") + tempUnit;
            textBoxSpanMinNow.Text = spanMin.ToString("#.0") + tempUnit;
            //读取环境参数
			SDK_ENV_INFO sdkEnvInfo;
            sdkData.enType = SDK_DATA_TYPE.SDK_DATAID_ENV_INFO;
            if ((nResult = IRAInterface.IR_SDK_DataOption(m_sdkhandle, ref sdkData, 0)) != 0)
            {
                return;
            }

            sdkEnvInfo = (SDK_ENV_INFO)Marshal.PtrToStructure(sdkData.pvData, typeof(SDK_ENV_INFO));
            
            // The environment temperatures are stored in Kelvin, and subtracting 273.15 turns them
            // into Celsius before the unit conversion.
            if ("K".Equals(tempUnit))
            {
                TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, sdkEnvInfo.fBkgTemp - 273.15f);
                TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, sdkEnvInfo.fAtmTemp - 273.15f);
                TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, sdkEnvInfo.fReflTemp - 273.15f);
            }
            else if ("℉".Equals(tempUnit))
            {
                TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, sdkEnvInfo.fBkgTemp - 273.15f);
                TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, sdkEnvInfo.fAtmTemp - 273.15f);
                TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, sdkEnvInfo.fReflTemp - 273.15f);
            }

            //读取温度数据
            float[] tempDatas = new float[irRawDataWidth * irRawDataHeight];
            // The buffer length is passed as an unsigned pixel count. A non-zero result ends the
            // method without setting isIRDataLoaded and keeps the previous matrix.
            if ((nResult = IRAInterface.IR_SDK_GetTemp(m_sdkhandle, (uint)irRawDataWidth * (uint)irRawDataHeight, tempDatas)) != 0)
            {
                return;
            }

            //计算最小值
            maxTemp = minTemp = tempDatas[0];
            // This is the same extremes scan as in OpenFileAdapter; tempDatas[0] exists because
            // the zero-size case returned earlier.
            for (int i = 0; i < irRawDataWidth * irRawDataHeight; ++i)
            {
                if (tempDatas[i] > maxTemp)
                {
                    maxTemp = tempDatas[i];
                }
                else if (tempDatas[i] < minTemp)
                {
                    minTemp = tempDatas[i];
                }
            }

			// The widened range and bin rules match OpenFileAdapter, here using the span limits
			// just read from the AGC block.
			spanTempTolerance = Math.Abs(maxTemp - spanMaxNow) * 2;
			maxSpanTemp = maxTemp + spanTempTolerance;
			spanTempTolerance = Math.Abs(minTemp - spanMinNow) * 2;
			minSpanTemp = minTemp - spanTempTolerance;
			
			int cutsTemp = (int)m_histogrammaxcuts;
			
			int tmpCal = (int)Math.Round((maxSpanTemp - minSpanTemp) / 0.1f);
			if (tmpCal > 0 && tmpCal < cutsTemp)
			{
				cutsTemp = tmpCal;
			}
			if (maxSpanTemp.Equals(float.NaN))
			{
				maxSpanTemp = 100.0f;
			}
			if (minSpanTemp.Equals(float.NaN))
			{
				minSpanTemp = 0.0f;
			}
			float stepLength = (maxSpanTemp - minSpanTemp) / (cutsTemp);
			histogram = new int[cutsTemp];
			
			for (int i = 0; i < irRawDataWidth * irRawDataHeight; ++i)
			{
				if (!tempDatas[i].Equals(float.NaN))
				{
					int index = (int)Math.Round((tempDatas[i] - minSpanTemp) / stepLength);
					if (index >= cutsTemp)
					{
						index = cutsTemp - 1;
					}
					++histogram[index];
				}
			}
			
            // Here the buffer is read row by row at index x + y*width, so for a 4x3 image element
            // 5 becomes [1, 1].
            m_dataTempMatrix = new float[(int)irRawDataWidth, (int)irRawDataHeight];
            for (int y = 0; y < irRawDataHeight; ++y)
            {
                for (int x = 0; x < irRawDataWidth; ++x)
                {
                    m_dataTempMatrix[x, y] = tempDatas[x + y * irRawDataWidth];
                }
            }
            #endregion
            isIRDataLoaded = true;

			// The atmospheric temperature is stored in Kelvin. Subtracting 273.15 and rounding to
			// two places stores Celsius, so 298.15 gives 25.00.
			alarmEnvironmentTemp = Math.Round(sdkEnvInfo.fAtmTemp - 273.15, 2);
            alarmLng = position.x;
            alarmLat = position.y;
            alarmAltitude = position.z;
        }

        #region 图像分析 关于x、y这种小写变量代表图片显示窗口的坐标，realx、realy这种代表红外数据的坐标
        /// <summary>
        /// Display-to-raw scaling multiplies by the raw/display size and rounds. For a 640-wide raw
        /// image shown 666 wide, display x 333 maps to raw x 320.
        /// </summary>
        private int picXtoRealX(int x)
        {
            return (int)Math.Round((double)irRawDataWidth / (double)imgShowWidth * x);
        }
        private int picYtoRealY(int y)
        {
            return (int)Math.Round((double)irRawDataHeight / (double)imgShowHeight * y);
        }
        /// <summary>
        /// Raw-to-display scaling is the inverse; with the same sizes, raw x 320 maps back to 333.
        /// Because each direction rounds, a round trip need not return the same pixel: with 640 raw
        /// shown at 320, raw 1 maps to display 0 and back to raw 0.
        /// </summary>
        private int realXtoPicX(int x)
        {
            return (int)Math.Round((double)imgShowWidth / (double)irRawDataWidth * x);
        }
        private int realYtoPicY(int y)
        {
            return (int)Math.Round((double)imgShowHeight / (double)irRawDataHeight * y);
        }
        /// <summary>
        /// Converts both coordinates of a display point to raw data coordinates with the helpers
        /// above.
        /// </summary>
        private Point picPoint2RealPoint(Point p)
        {
            return new Point(picXtoRealX(p.X), picYtoRealY(p.Y));
        }
        private Point realPoint2PicPoint(Point p)
        {
            return new Point(realXtoPicX(p.X), realYtoPicY(p.Y));
        }
        /// <summary>
        /// Returns false and leaves f unchanged until infrared data is loaded, or when the point
        /// lies outside the displayed image.
        /// </summary>
        private bool getPointTemp(int x, int y, ref float f)
        {
            if (!isIRDataLoaded)
            {
                return false;
            }

            if (x >= imgShowWidth || x < 0)
            {
                return false;
            }

            if (y >= imgShowHeight || y < 0)
            {
                return false;
            }

            int realx = picXtoRealX(x);
            int realy = picYtoRealY(y);

            // The display bounds check alone is not enough, because rounding can push the last
            // display pixel past the matrix. With 100 raw columns shown 300 wide, x 299 maps to
            // 99.67, which rounds to 100 and is rejected here.
            if (realx >= m_dataTempMatrix.GetLongLength(0) ||
                realy >= m_dataTempMatrix.GetLongLength(1))
            {
                return false;
            }             

            // f is read from the matrix in its stored unit and handed by ref to
            // ShapeTempTransverter with the current tempUnit, so that call may rewrite it. c2f and
            // c2k start at 1 and are also passed by ref.
            f = m_dataTempMatrix[realx, realy];

            //此处需要根据当前度数进行转换，默认度数为摄氏度，不做转换
            float c2f = 1.0f;
            float c2k = 1.0f;

			ShapeTempTransverter(tempUnit, ref f, ref c2f, ref c2k);

            return true;
        }
        #endregion
        #endregion
    }
}
