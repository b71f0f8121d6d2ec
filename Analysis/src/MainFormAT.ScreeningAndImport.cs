/*
 * Screens thermal image files on a worker thread against temperature, shooting-time and geographic
 * conditions, and imports TIFF images from a camera over FTP into the form's list view.
 * filterThread walks the file list and calls DoFilterWithParam to decode each image into a bitmap
 * plus a FileInfoToShow holding min/max temperature and shooting time. It then applies
 * TimeParamFilter and a distance or polygon test, and marshals each outcome to the UI thread,
 * where addListViewTwo advances the progress bar and shows the chosen files.
 * ProgressCloseButtonClick stops a run through stopEvent, and EndFilter hides the progress panel
 * when the loop ends or fails. The FTP side caches the remote .tif name list in ftpList, fetches a
 * first batch of thumbnails on a background thread, and downloads into ftpLocalPath only when
 * IsInsideFolder keeps the target inside it.
 */
using AnalysisSDKAdapter;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Analysis.Properties;
using System.IO;
using Communication;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using GMap.NET;
using GMap.NET.WindowsForms;
using FTPClient;
using System.Management;
using System.Text;
using NativeWifi;
using System.Linq;
using TiffextDll;

namespace Analysis
{
    public partial class MainFormAT : BaseForm
    {
        /** Filter Thread **/
        private delegate void DelegateEndFilter();
        /// <summary>
        /// Delegate shape for passing one FilterResult from filterThread to the UI thread; a
        /// skipped non-image file is passed as null.
        /// </summary>
        public delegate void AddListViewUITwo(FilterResult ficon);
        /// <summary>
        /// Worker-thread body for screening; fParam must be a FilteringParam. Each result reaches
        /// the UI through this.Invoke, which blocks until the UI thread has handled it. That keeps
        /// addListViewTwo seeing files in order and lets the bitmap be disposed safely once the
        /// call returns.
        /// </summary>
        private void filterThread(Object fParam)
        {
            try
            {
                // The end delegate is created on first use and reused on later runs; both the
                // normal exit and the error exit invoke it.
                if (myEndFilter == null)
                {
                    myEndFilter = new DelegateEndFilter(this.EndFilter);
                }
                double rater = 0;
                GMap.NET.PointLatLng point = new GMap.NET.PointLatLng();
                List<PointLatLng> gmPoints = new List<PointLatLng>();
                String gts = null;
                GMapPolygon gon = null;
                // Cleared before the parameter checks, so even a rejected run leaves no
                // coordinates from an earlier screening.
                gpsList.Clear();
                // These checks return before any file is touched and without invoking myEndFilter.
                if (fParam == null)
                {
                    return;
                }
                FilteringParam fp = (FilteringParam)fParam;
                if (fp.files == null)
                {
                    return;
                }
                if (fp.Filters == null)
                {
                    return;
                }
                // A geographic condition applies only when both the type and the coordinate text
                // are non-empty; otherwise gts stays null and every image that passes the other
                // filters is kept.
                if (!"".Equals(fp.GeographicQueryType) && !"".Equals(fp.GeographicQueryNum))
                {
                    gts = fp.GeographicQueryType;
                    // Spaces are stripped so that "116.3, 39.9; 500" parses the same as
                    // "116.3,39.9;500".
                    fp.GeographicQueryNum = fp.GeographicQueryNum.Replace(" ", "");
                    if ("中心点距离".Equals(gts))//中心点距离
                    {
                        // Format is "lng,lat;...;radius": the last segment is the radius and each
                        // earlier one is a pair. The loop overwrites point on every pass, so with
                        // several pairs only the one just before the radius is used. Example:
                        // "116.3,39.9;500" gives Lng 116.3, Lat 39.9, rater 500. With no ';' this
                        // branch does nothing and point and rater stay zero.
                        String[] ss = fp.GeographicQueryNum.Split(';');
                        if (ss.Length > 1)
                        {
                            for (int i = 0; i < ss.Length - 1; i++)
                            {
                                String[] sss = ss[i].Split(',');
                                point.Lng = Convert.ToDouble(sss[0]);
                                point.Lat = Convert.ToDouble(sss[1]);
                            }
                            rater = Convert.ToDouble(ss[ss.Length - 1]);
                        }
                    }
                    else
                    {
                        // Any other query type is treated as a polygon, with each ';' segment
                        // being one "lng,lat" vertex. A malformed segment throws here and ends the
                        // whole run through the catch below.
                        foreach (String point1 in fp.GeographicQueryNum.Split(';'))
                        {
                            String[] pp = point1.Split(',');
                            // PointLatLng takes latitude first, so pp[1] is passed before pp[0].
                            GMap.NET.PointLatLng pll = new GMap.NET.PointLatLng(Convert.ToDouble(pp[1]), Convert.ToDouble(pp[0]));
                            gmPoints.Add(pll);
                        }
                        gon = new GMapPolygon(gmPoints, "多边形区域");
                    }
                }
                foreach (String file in fp.files)
                {
                    // Waits up to 100 ms per file for a stop request, so the poll also paces the
                    // loop. Once ProgressCloseButtonClick sets stopEvent the loop breaks, and the
                    // run still ends through myEndFilter.
                    if (stopEvent.WaitOne(100))
                    {
                        break;
                    }
                    // The extension is lowercased so the lookup in COMMON.m_imgExtentions ignores
                    // case.
                    string ext = Path.GetExtension(file).ToLower();
                    // Only listed extensions are decoded. Other files still cause one UI call
                    // below, so progress steps match the file count.
                    if (COMMON.m_imgExtentions.Contains(ext))
                    {
                        Bitmap mapbit = null;
                        IRAnalysis.FileInfoToShow fileInfoToShow;
                        // Decodes the file and applies the temperature filters; mapbit and
                        // fileInfoToShow come back null when decoding fails.
                        bool choised = DoFilterWithParam(file, fp.Filters, out mapbit, out fileInfoToShow);//对图片文件进行筛选
                        if (choised)
                        {
                            // The time check runs only after the temperature filters pass, because
                            // fileInfoToShow is filled only for files that decoded.
                            choised = TimeParamFilter(fileInfoToShow, fp.StartTime, fp.EndTime);//对图像拍摄时间进行筛选
                        }

                        if (choised)
                        {
                            FileInfoWithIcon ficon;
                            // A null bitmap yields an entry built from the path alone.
                            if (mapbit == null)
                            {
                                ficon = new FileInfoWithIcon(file);
                            }
                            else
                            {
                                ficon = new FileInfoWithIcon(file, mapbit, fileInfoToShow);
                            }
                            FilterResult fr = new FilterResult();
                            // With a geographic condition, the image's GPS position decides
                            // Choised. For every image kept, gpsList records longitude first, then
                            // latitude.
                            if (gts != null)
                            {
                                GMap.NET.PointLatLng p = new GMap.NET.PointLatLng(fileInfoToShow.latitude, fileInfoToShow.longitude);
                                if ("中心点距离".Equals(gts))//中心点距离
                                {
                                    // A new GMapControl is created for each image to reach its
                                    // provider's projection. The distance is multiplied by 1000
                                    // before it is compared with rater, so the radius is read in
                                    // units one thousandth of GetDistance's unit. A distance
                                    // exactly equal to the radius still counts as inside.
                                    double d = (new GMap.NET.WindowsForms.GMapControl()).MapProvider.Projection.GetDistance(point, p) * 1000;
                                    if (rater >= d)
                                    {
                                        fr.Choised = true;
                                        gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                                    }
                                    else
                                    {
                                        fr.Choised = false;
                                    }
                                }
                                else
                                {
                                    // Polygon membership is tested on the latitude/longitude point
                                    // built above from the image's metadata.
                                    if (gon.IsInside(p))
                                    {
                                        fr.Choised = true;
                                        gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                                    }
                                    else
                                    {
                                        fr.Choised = false;
                                    }
                                }
                            }
                            else
                            {
                                // Without a geographic condition, every image that passed the
                                // other filters is kept and its coordinates are recorded.
                                fr.Choised = true;
                                gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                            }

                            fr.ficon = ficon;
                            // Invoke returns only after addListViewTwo has run on the UI thread,
                            // so ficon is no longer in use when the loop continues.
                            this.Invoke(myAddListViewUITwo, new object[] { fr });
                        }
                        else
                        {
                            // Files that failed a filter are still sent, with Choised false, so
                            // the UI advances its progress for them.
                            FileInfoWithIcon ficon;
                            if (mapbit == null)
                            {
                                ficon = new FileInfoWithIcon(file);
                            }
                            else
                            {
                                ficon = new FileInfoWithIcon(file, mapbit, fileInfoToShow);
                            }
                            FilterResult fr = new FilterResult();
                            fr.Choised = false;
                            fr.ficon = ficon;
                            this.Invoke(myAddListViewUITwo, new object[] { fr });
                        }
                        // The decoded bitmap is disposed only after the synchronous UI call has
                        // returned.
                        if (mapbit != null)
                        {
                            mapbit.Dispose();
                            mapbit = null;
                        }
                        Application.DoEvents();
                    }
                    else
                    {
                        // Non-image files send null; addListViewTwo counts the step and returns
                        // without adding anything.
                        this.Invoke(myAddListViewUITwo, new object[] { null });
                        Application.DoEvents();
                    }
                }
                this.Invoke(myEndFilter);
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                // Any failure except a thread abort, such as a malformed coordinate or an
                // unparseable shooting time, ends the whole run and hides the progress panel. A
                // ThreadAbortException skips this and reaches only the finally.
                this.Invoke(myEndFilter);
            }
            finally
            {
                // A collection is forced on every exit path, including aborts.
                GC.Collect();
            }
        }
        /// <summary>
        /// Returns whether the shooting time lies in the requested range, inclusive at both ends. A
        /// bound whose Year is 1 (the default DateTime) counts as unset. Example: start unset and
        /// end set lets through only times at or before the end; both unset lets every image
        /// through.
        /// </summary>
        private bool TimeParamFilter(IRAnalysis.FileInfoToShow fileInfoToShow, DateTime StartTimeParam, DateTime EndTimeParam)
        {
            int flagST = StartTimeParam.Year;
            int flagET = EndTimeParam.Year;
            if (flagST == 1 && flagET == 1)
            {
                return true;
            }
            else if (flagST == 1 && flagET != 1)
            {
                if (DateTime.Compare(fileInfoToShow.picshoottime, EndTimeParam) <= 0)
                {
                    return true;
                }
                return false;
            }
            else if (flagST != 1 && flagET == 1)
            {
                if (DateTime.Compare(fileInfoToShow.picshoottime, StartTimeParam) >= 0)
                {
                    return true;
                }
                return false;
            }
            // Both bounds are set, so start <= shoot time <= end must hold. A start later than the
            // end rejects every image.
            if (DateTime.Compare(fileInfoToShow.picshoottime, StartTimeParam) >= 0 && DateTime.Compare(fileInfoToShow.picshoottime, EndTimeParam) <= 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Decodes one file into a bitmap and a FileInfoToShow, then requires every filter to pass.
        /// There are three decode paths: a recognised type whose name contains ".tif" goes through
        /// the TIFF extension API, other recognised types go through SDKAdapter, and unrecognised
        /// types go through IRAInterface.ReadFile with an EXIF time. Failed decoding returns false
        /// with both outputs null. Parse exceptions propagate to the caller, because the try here
        /// has only a finally.
        /// </summary>
        private bool DoFilterWithParam(String filename, Filter[] filters, out Bitmap btmap, out IRAnalysis.FileInfoToShow fileInfoToShow)
        {
            try
            {
                // FileTypeManager picks the reader. inValid does not mean the file is rejected; it
                // selects the IRAInterface path further down.
                AnalysisSDKAdapter.FileType type = AnalysisSDKAdapter.FileTypeManager.isFileType(filename);
                btmap = null;
                fileInfoToShow = null;
                float[] tmptemp = null;
                if (type != AnalysisSDKAdapter.FileType.inValid)
                {
                    //自研数据源代码增加--begin

                    //tif readImg
                    if (filename.IndexOf(".tif") != -1)
                    {
                        // The ".tif" test above is case-sensitive and matches anywhere in the
                        // path, so "a.tiff" takes this branch and "A.TIF" does not.
                        IntPtr tif_file = TiffextApi.TIFFdytOpen(filename, "r");

                        // The file is accepted only with a non-zero handle, a valid TIFF tag, and
                        // a version equal to rallefenTifVersion or "12000". Anything else closes
                        // the handle and counts as not matching.
                        if (tif_file == IntPtr.Zero || !TiffextApi.TIFF_validTIFFTag(tif_file) || (!rallefenTifVersion.Equals(TiffextApi.TIFF_getVersion(tif_file).ToString()) && !"12000".Equals(TiffextApi.TIFF_getVersion(tif_file).ToString())))
                        {
                            btmap = null;
                            fileInfoToShow = null;
                            TiffextApi.TIFFdytClose(tif_file);
                            return false;
                        }
                        // read file
                        try
                        {
                        // From here on, the inner finally closes tif_file on every exit, including
                        // the early returns.
                        TiffextApi.tiffFRAMEINFO frameinfo = new TiffextApi.tiffFRAMEINFO();
                        // The native reader writes into an unmanaged buffer sized for the struct.
                        // The buffer is copied into frameinfo with PtrToStructure and freed on
                        // both the failure and the success path.
                        IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextApi.tiffFRAMEINFO)));
                        if (TiffextApi.TIFF_readCurrentFrameInfo(tif_file, structPtr) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readCurrentFrameInfo");
                            Marshal.FreeHGlobal(structPtr);
                            return false;
                        }

                        frameinfo = (TiffextApi.tiffFRAMEINFO)Marshal.PtrToStructure(structPtr, typeof(TiffextApi.tiffFRAMEINFO));
                        Marshal.FreeHGlobal(structPtr);

                        // Holds one int per pixel in row-major order. Passing ref imagedata[0]
                        // gives the native call the start of the array, pinned for the duration of
                        // the call.
                        int[] imagedata = new int[(int)(frameinfo.imagewidth * frameinfo.imageheight)];
                        TiffextApi.TIFF_readCurrentFrameRGBA(tif_file, frameinfo.imagewidth, frameinfo.imageheight, ref imagedata[0]);
                        btmap = new Bitmap((int)frameinfo.imagewidth, (int)frameinfo.imageheight);
                        for (int y = 0; y < frameinfo.imageheight; y++)
                        {
                            for (int i = 0; i < frameinfo.imagewidth; i++)
                            {
                                // Index y * width + i walks rows in order. Example: with width
                                // 640, pixel x 3, y 2 is element 2*640+3 = 1283. Each int is
                                // unpacked by RGBAToColor.
                                btmap.SetPixel(i, y, RGBAToColor(imagedata[y * frameinfo.imagewidth + i]));
                            }
                        }

                        // Resolution comes from the decoded bitmap, not from the temperature data.
                        fileInfoToShow = new IRAnalysis.FileInfoToShow();
                        fileInfoToShow.resolutex = btmap.Width;
                        fileInfoToShow.resolutey = btmap.Height;

                        // Temperatures are read after the current frame is moved to 1; the frame
                        // info above came from the frame that was current at open.
                        TiffextApi.TIFF_setCurrentFrame(tif_file, (UInt16)1);
                        // read temprature
                        TiffextApi.tiffIRFRAMEINFO irFrameInfo = new TiffextApi.tiffIRFRAMEINFO();
                        IntPtr structPtr1 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextApi.tiffIRFRAMEINFO)));
                        // A failed temperature read also discards the bitmap, so this path never
                        // returns a picture without temperatures.
                        if (TiffextApi.TIFF_readTemperatureData(tif_file, structPtr1) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readTemperatureData");
                            Marshal.FreeHGlobal(structPtr1);
                            btmap.Dispose();
                            btmap = null;
                            fileInfoToShow = null;
                            return false;
                        }

                        irFrameInfo = (TiffextApi.tiffIRFRAMEINFO)Marshal.PtrToStructure(structPtr1, typeof(TiffextApi.tiffIRFRAMEINFO));
                        Marshal.FreeHGlobal(structPtr1);

                        // Unit codes 1, 2 and 3 are paired with ℃, ℉ and K in COMMON.m_TempUnit.
                        // When code and display unit agree, the values are copied; otherwise they
                        // are converted to the display unit, e.g. code 1 with ℉ uses C_TO_F. A
                        // code outside 1 to 3 leaves maxtemp and mintemp at their defaults.
                        fileInfoToShow.tempUnit = irFrameInfo.temperatureunit;
                        if ((fileInfoToShow.tempUnit == 1 && "℃".Equals(COMMON.m_TempUnit)) ||
                            (fileInfoToShow.tempUnit == 2 && "℉".Equals(COMMON.m_TempUnit)) ||
                            (fileInfoToShow.tempUnit == 3 && "K".Equals(COMMON.m_TempUnit)))
                        {
                            fileInfoToShow.maxtemp = (float)irFrameInfo.temperaturemax;
                            fileInfoToShow.mintemp = (float)irFrameInfo.temperaturemin;
                        }
                        else
                        {
                            switch (fileInfoToShow.tempUnit)
                            {
                                case 1:
                                    if ("℉".Equals(COMMON.m_TempUnit))
                                    {
                                        fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, (float)irFrameInfo.temperaturemax);
                                        fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, (float)irFrameInfo.temperaturemin);
                                    }
                                    else
                                    {
                                        fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, (float)irFrameInfo.temperaturemax);
                                        fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, (float)irFrameInfo.temperaturemin);
                                    }
                                    break;
                                case 2:
                                    if ("℃".Equals(COMMON.m_TempUnit))
                                    {
                                        fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, (float)irFrameInfo.temperaturemax);
                                        fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, (float)irFrameInfo.temperaturemin);
                                    }
                                    else
                                    {
                                        fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, (float)irFrameInfo.temperaturemax);
                                        fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, (float)irFrameInfo.temperaturemin);
                                    }
                                    break;
                                case 3:
                                    if ("℃".Equals(COMMON.m_TempUnit))
                                    {
                                        fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, (float)irFrameInfo.temperaturemax);
                                        fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, (float)irFrameInfo.temperaturemin);
                                    }
                                    else
                                    {
                                        fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, (float)irFrameInfo.temperaturemax);
                                        fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, (float)irFrameInfo.temperaturemin);
                                    }
                                    break;
                            }
                        }

                        // read attr
                        TiffextApi.tiffCOVERFRAMEINFO coverinfo = new TiffextApi.tiffCOVERFRAMEINFO();
                        IntPtr structPtr2 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextApi.tiffCOVERFRAMEINFO)));
                        // A failed cover-frame read is only logged; the buffer is still marshalled
                        // and its datetime parsed below.
                        if (TiffextApi.TIFF_readCoverFrameInfo(tif_file, structPtr2) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readCoverFrameInfo");
                        }

                        coverinfo = (TiffextApi.tiffCOVERFRAMEINFO)Marshal.PtrToStructure(structPtr2, typeof(TiffextApi.tiffCOVERFRAMEINFO));
                        Marshal.FreeHGlobal(structPtr2);

                        // Convert.ToDateTime throws on text it cannot parse. The exception leaves
                        // this method and ends the whole filtering run in filterThread's catch.
                        fileInfoToShow.picshoottime = Convert.ToDateTime(coverinfo.datetime);
                        }
                        finally
                        {
                            TiffextApi.TIFFdytClose(tif_file);
                        }
                    }
                    else
                    {
                        //img readImg
                        if (SDKAdapter.GetImg(filename, type, ref btmap))
                        {
                            // The SDK path returns temperatures as a flat per-pixel array. The
                            // code below treats them as Celsius, since only C_TO_K and C_TO_F are
                            // applied to them.
                            SDKAdapter.GetImgTempData(filename, type, ref tmptemp);

                            fileInfoToShow = new IRAnalysis.FileInfoToShow();
                            fileInfoToShow.resolutex = btmap.Width;
                            fileInfoToShow.resolutey = btmap.Height;
                            // Min and max both start at the first value and are updated in one
                            // pass; a null or empty array throws here.
                            fileInfoToShow.maxtemp = fileInfoToShow.mintemp = tmptemp[0];
                            foreach (float temp in tmptemp)
                            {
                                if (temp < fileInfoToShow.mintemp)
                                {
                                    fileInfoToShow.mintemp = temp;
                                }
                                else if (temp > fileInfoToShow.maxtemp)
                                {
                                    fileInfoToShow.maxtemp = temp;
                                }
                            }

                            AnalysisSDKAdapter.ImgAttr imgAttr = new ImgAttr();
                            // When the attributes cannot be read, picshoottime keeps its default
                            // (Year 1), and TimeParamFilter compares that value.
                            if (SDKAdapter.GetImgAttr(filename, type, ref imgAttr))
                            {
                                fileInfoToShow.picshoottime = imgAttr.ShootingTime;
                            }

                            // ℃ needs no change and K converts with C_TO_K. Any other setting is
                            // treated as Fahrenheit.
                            if ("℃".Equals(COMMON.m_TempUnit))
                            {

                            }
                            else if ("K".Equals(COMMON.m_TempUnit))
                            {
                                fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, fileInfoToShow.maxtemp);
                                fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, fileInfoToShow.mintemp);
                            }
                            else
                            {
                                fileInfoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, fileInfoToShow.maxtemp);
                                fileInfoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, fileInfoToShow.mintemp);
                            }
                        }else{
                            btmap = null;
                            fileInfoToShow = null;
                            return false;
                        }
                    }
                }
                else
                {
                    //自研数据源代码增加--end
                    if (IRAnalysis.IRAInterface.ReadFile(filename, out tmptemp, out btmap, out fileInfoToShow) == 0)
                    {
                        // ReadFile returning 0 is the success case. The file is then opened again
                        // as an Image only to read its EXIF shooting time, and disposed right
                        // after.
                        Image image = Image.FromFile(filename);
                        String timestr = fnPicShootTime(image);
                        // An empty result leaves picshoottime as ReadFile set it; a non-empty one
                        // must be readable by DateTime.Parse or it throws.
                        if (timestr != "")
                        {
                            fileInfoToShow.picshoottime = DateTime.Parse(timestr);
                        }
                        image.Dispose();
                    }
                    else
                    {
                        btmap = null;
                        fileInfoToShow = null;
                        return false;
                    }
                }
                // Filters are checked in array order and combined with AND, stopping at the first
                // failure. An empty filter array lets the file through.
                bool filtersResult = true;
                for (int i = 0, size = filters.Count(); i < size; i++)
                {
                    filtersResult = JudgeOneFilter(filters[i], fileInfoToShow);
                    if (filtersResult == false)
                    {
                        return filtersResult;
                    }
                }
                if (tmptemp != null)
                {
                    tmptemp = null;
                }
                return filtersResult;
            }
            finally {
                // A collection is forced after each file, whichever path returned.
                GC.Collect();
            }
        }

        /// <summary>
        /// Unpacks a native pixel int into a Color. The low byte (held in B) is passed as red, bits
        /// 8 to 15 as green, bits 16 to 23 (held in R) as blue, and the top byte as alpha. Example:
        /// 0xFF0000FF gives alpha 255, red 255, green 0, blue 0. The signed shift by 24 gives a
        /// negative value when the top bit is set, and masking with 0xff brings it back to 0 to
        /// 255.
        /// </summary>
        private System.Drawing.Color RGBAToColor(int color) {
            int B = color & 0xFF;
            int G = color & 0xFF00;
            G >>= 8;
            int R = color & 0xFF0000;
            R >>= 16;
            return Color.FromArgb(color>>24 & 0xff,B,G,R);
        }
         
        
        /// <summary>
        /// Returns the shooting-time text from the first property item with id 36867, rewritten so
        /// DateTime.Parse can read it. Returns "" when that property is absent or not longer than
        /// p_reginfolen. The first p_reginfolen characters have ':' replaced with '-', and the
        /// remainder is appended with its final character dropped.
        /// </summary>
        public string fnPicShootTime(Image objImage)
        {
            Encoding ascii = Encoding.ASCII;
            foreach (System.Drawing.Imaging.PropertyItem p in objImage.PropertyItems)
            {
                //36867和306这两个ID对应的Value不一样，最好用36867
                if (p.Id == 36867)
                {
                    string str = ascii.GetString(p.Value);
                    if (!"".Equals(str) && str.Length > p_reginfolen)
                    {
                        return str.Substring(0, p_reginfolen).Replace(":", "-") + str.Substring(p_reginfolen, str.Length - p_reginfolen - 1);
                    }

                }
            }
            return "";
        }
        /// <summary>
        /// Runs on the UI thread through Invoke from filterThread; clearing m_FilterThread marks
        /// that no screening run is active.
        /// </summary>
        public void EndFilter()
        {
            progressStopPanel.Visible = false;
            m_FilterThread = null;
            System.GC.Collect();

        }
        /// <summary>
        /// Checks one filter against the image's minimum and maximum only. For Temp, Lower and
        /// LowerOrEque test maxtemp, so the whole image must be below the value; Higher and
        /// HigerOrEque test mintemp, so the whole image must be above it. Example: maxtemp 48.2
        /// passes Lower 50, while 50.0 fails. Comparers or filter types not handled here leave the
        /// filter passing.
        /// </summary>
        private bool JudgeOneFilter(Filter filter, IRAnalysis.FileInfoToShow fileInfoToShow)
        {
            double value = Convert.ToDouble(filter.value);//比较条件中的温度值
            // Temperature spread of the image, used by the TempDiff cases.
            double deltemp = fileInfoToShow.maxtemp - fileInfoToShow.mintemp;//图像温度差值
            FilterType ft = filter.filterType;//查询种类，温度，温差
            switch (ft)
            {
                case FilterType.Temp://"指定温度"
                    switch (filter.filterComparer)//查询条件种类，小于，小于等于，等于，大于，大于等于
                    {
                        case FilterComparer.EqueLower:
                            // The min is rounded through COMMON.floatFormat before the decimal
                            // comparison, so equality holds at display precision. Example: with
                            // one decimal, 36.649 becomes 36.6 and equals a filter value of 36.6.
                            if (Convert.ToDecimal(fileInfoToShow.mintemp.ToString(COMMON.floatFormat)) != filter.value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.EqueHigh:
                            if (Convert.ToDecimal(fileInfoToShow.maxtemp.ToString(COMMON.floatFormat)) != filter.value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.Lower:
                            if (fileInfoToShow.maxtemp >= value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            if (fileInfoToShow.maxtemp > value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.Higher:
                            if (fileInfoToShow.mintemp <= value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            if (fileInfoToShow.mintemp < value)
                            {
                                return false;
                            }
                            break;
                    }
                    break;
                case FilterType.TempDiff://"温度差"
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            if (Convert.ToDecimal(deltemp.ToString(COMMON.floatFormat)) != filter.value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.Lower:
                            if (deltemp >= value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            if (deltemp > value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.Higher:
                            if (deltemp <= value)
                            {
                                return false;
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            if (deltemp < value)
                            {
                                return false;
                            }
                            break;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Pixel-level variant that evaluates a filter against every temperature value. For Temp it
        /// returns true as soon as any single pixel meets the comparison. TempDiff uses the spread
        /// between the largest and smallest pixel. AreaPercent counts matching pixels and compares
        /// their share with Percentvalue / 100. Anything unmatched returns false. Expects a
        /// non-empty array: TempDiff reads temp[0] and AreaPercent divides by temp.Length.
        /// </summary>
        private bool JudgeOneFilter(Filter filter, float[] temp)
        {
            decimal value = filter.value;//比较条件中的温度值
            FilterType ft = filter.filterType;//查询种类，温度，温差
            switch (ft)
            {
                case FilterType.Temp:
                    switch (filter.filterComparer)//查询条件种类，小于，小于等于，等于，大于，大于等于
                    {
                        case FilterComparer.Eque:
                            foreach (float i in temp)
                            {
                                if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) == value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.Lower:
                            foreach (float i in temp)
                            {
                                if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) < value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            foreach (float i in temp)
                            {
                                if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) <= value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.Higher:
                            foreach (float i in temp)
                            {
                                if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) > value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            foreach (float i in temp)
                            {
                                if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) >= value)
                                {
                                    return true;
                                }
                            }
                            break;
                    }
                    break;
                case FilterType.TempDiff:
                    {
                        float deltemp, max, min;
                        // The continue skips the min check after a new max is found. Because max
                        // and min both start at temp[0], a value above max cannot also be below
                        // min.
                        max = min = temp[0];

                        foreach (float i in temp)
                        {
                            if (i > max)
                            {
                                max = i;
                                continue;
                            }
                            else if (i < min)
                            {
                                min = i;
                            }
                        }
                        deltemp = max - min;
                        switch (filter.filterComparer)
                        {
                            case FilterComparer.Eque:
                                if (Convert.ToDecimal(deltemp.ToString(COMMON.floatFormat)) == value)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Lower:
                                if (Convert.ToDecimal(deltemp.ToString(COMMON.floatFormat)) < value)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.LowerOrEque:
                                if (Convert.ToDecimal(deltemp.ToString(COMMON.floatFormat)) <= value)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Higher:
                                if (Convert.ToDecimal(deltemp.ToString(COMMON.floatFormat)) > value)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.HigerOrEque:
                                if (Convert.ToDecimal(deltemp.ToString(COMMON.floatFormat)) >= value)
                                {
                                    return true;
                                }
                                break;
                        }
                        break;
                    }
                case FilterType.AreaPercent:
                    {
                        // Percentvalue is given in percent, so 25 becomes 0.25 here.
                        decimal percent = filter.Percentvalue / 100;
                        int amount = 0;
                        switch (filter.filterComparer)//先记录符合温度比较条件的像素，再判断占比是否符合比较条件
                        {
                            case FilterComparer.Eque:
                                foreach (float i in temp)
                                {
                                    if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) == value)
                                    {
                                        amount++;
                                    }
                                }
                                break;
                            case FilterComparer.Lower:
                                foreach (float i in temp)
                                {
                                    if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) < value)
                                    {
                                        amount++;
                                    }
                                }
                                break;
                            case FilterComparer.LowerOrEque:
                                foreach (float i in temp)
                                {
                                    if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) <= value)
                                    {
                                        amount++;
                                    }
                                }
                                break;
                            case FilterComparer.Higher:
                                foreach (float i in temp)
                                {
                                    if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) > value)
                                    {
                                        amount++;
                                    }
                                }
                                break;
                            case FilterComparer.HigerOrEque:
                                foreach (float i in temp)
                                {
                                    if (Convert.ToDecimal(i.ToString(COMMON.floatFormat)) >= value)
                                    {
                                        amount++;
                                    }
                                }
                                break;
                        }
                        // Example: 100 pixels with 30 above value under comparer Higher give
                        // amount 30. With PercentfilterComparer Higher and Percentvalue 25, the
                        // share 0.30 > 0.25 returns true.
                        switch (filter.PercentfilterComparer)//先记录符合温度比较条件的像素，再判断占比是否符合比较条件
                        {
                            case FilterComparer.Eque:
                                if ((Convert.ToDecimal(amount) / Convert.ToDecimal(temp.Length)) == percent)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Lower:
                                if ((Convert.ToDecimal(amount) / Convert.ToDecimal(temp.Length)) < percent)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.LowerOrEque:
                                if ((Convert.ToDecimal(amount) / Convert.ToDecimal(temp.Length)) <= percent)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Higher:
                                if ((Convert.ToDecimal(amount) / Convert.ToDecimal(temp.Length)) > percent)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.HigerOrEque:
                                if ((Convert.ToDecimal(amount) / Convert.ToDecimal(temp.Length)) >= percent)
                                {
                                    return true;
                                }
                                break;
                        }
                        break;
                    }
            }
            return false;
        }

        //显示筛选结果
        public void addListViewTwo(FilterResult fret)
        {
            // The progress bar moves before the null checks, so every file counts as one step,
            // including non-image files sent as null.
            progressStop.Forward();
            if (fret == null)
            {
                return;
            }
            if (fret.ficon == null)
            {
                return;
            }
            // Only chosen results are added to the view; rejected ones are just released.
            if (fret.Choised)
            {
                addListView(fret.ficon);
            }

            // The large icon is disposed once addListView returns, so addListView has to take what
            // it needs from it during the call.
            if (fret.ficon.largeIcon != null)
            {
                fret.ficon.largeIcon.Dispose();
            }
            fret.ficon.largeIcon = null;

            // References are dropped so each file's bitmap memory can be reclaimed instead of
            // building up over a long run.
            fret.ficon.fileInfoShow = null;
            fret.ficon = null;
            fret = null;
        }
        //FTP获取文件部分
        private void ProgressCloseButtonClick(Object sender, EventArgs e)
        {
            // During an FTP download, the close button aborts that thread and hides the panel
            // itself. Otherwise it only signals stopEvent; filterThread sees this within its 100
            // ms wait and hides the panel through EndFilter.
            if (is_ftp_download)
            {
                if (ftpDownloadThread != null && ftpDownloadThread.IsAlive)
                {
                    ftpDownloadThread.Abort();
                    ftpDownloadThread = null;
                }
                progressStopPanel.Visible = false;
                is_ftp_download = false;
                return;
            }
            stopEvent.Set();
        }
        /// <summary>
        /// Fills the list view with the camera's .tif files. The remote listing is fetched once and
        /// kept in ftpList until it is cleared. When present, arryViewItem and tftpImages restore
        /// the earlier view without contacting the camera.
        /// </summary>
        private void ftp_import()
        {
            treeViewLocal.SelectedNode = null;
            // Downloads later land in ftpLocalPath, so the folder is created up front.
            if (!Directory.Exists(ftpLocalPath))
            {
                Directory.CreateDirectory(ftpLocalPath);
            }
            is_ftp_items = true;
            myListView.Items.Clear();
            myListView.LargeImageList = new ImageList();
            myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            // Any running local list loader is aborted so it cannot add items to the list being
            // rebuilt.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
            gpsList.Clear();
            if (ftpList == null)
            {

                try
                {
                    ftpList = rallefenFtpClient.GetFileList();
                }
                catch (Exception)
                {
                    // A failed listing shows an error box and leaves ftpList null, so the next
                    // call retries the listing.
                    MyMsgBox(languageCode, "ftpErrMsg", "ftpErrTitle", 1, "");
                    is_ftp_items = false;
                    return;
                }
                // Walking backwards keeps indexes valid while RemoveAt shifts later items; every
                // name without ".tif" is removed.
                for (int i = ftpList.Count() - 1; i >= 0; i--)
                {
                    if (ftpList[i].IndexOf(".tif") == -1)
                    {
                        ftpList.RemoveAt(i);
                    }
                }
            }
            if (ftpList == null)
            {
                return;
            }
            if (arryViewItem != null)
            {

                // Cached items are put back, and ftpShowIndex points at the last one, so later
                // batches continue after it.
                listViewCount = arryViewItem.Length;

                for (int i = 0; i < listViewCount; i++)
                {
                    myListView.Items.Add(arryViewItem[i]);
                }
                myListView.LargeImageList = tftpImages;
                ftpShowIndex = listViewCount - 1;
                StatusLabel.Text = listViewCount.ToString();
            }
            else
            {
                refreshedaftertimerenabled = true;
                listViewCount = 0;
                StatusLabel.Text = listViewCount.ToString();
                ftpShowIndex = 0;
                int end = 0;
                // Only the first batch is requested now, with end capped at the list size.
                // Example: 25 names and ftpBatchCount 10 give end 10; 7 names give end 7.
                if (ftpShowIndex + ftpBatchCount > ftpList.Count())
                {
                    end = ftpList.Count();
                }
                else
                {
                    end = ftpShowIndex + ftpBatchCount;
                }

                List<String> ftpNameList = new List<string>();
                for (int i = 0; i < end; i++)
                {
                    ftpNameList.Add(ftpList[i]);
                }
                // Thumbnails are fetched on a background thread, which does not keep the process
                // alive on exit.
                tftpThread = new Thread(GetFtpThumbnail);
                tftpThread.IsBackground = true;
                tftpThread.Start(ftpNameList);
            }
        }

        private void wifi_import_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Requests the stream for each .tif name in order; the first failure stops the batch.
        /// </summary>
        private void GetFtpThumbnail(Object ftpNameList)
        {
            List<String> names = (List<String>)ftpNameList;
            for (int i = 0; i < names.Count(); i++)
            {
                if (names[i].IndexOf(".tif") != -1)
                {
                    try
                    {
                        rallefenFtpClient.GetFtpFileStream(names[i]);
                    }
                    catch (Exception)
                    {
                        Console.WriteLine("获取缩略图失败！");
                        // On failure, a cached view with fewer than 40 items is discarded and
                        // ftpList is set to null, so the next ftp_import fetches the listing
                        // again.
                        if (arryViewItem != null)
                        {
                            if (arryViewItem.Length < 40)
                            {
                                arryViewItem = null;
                            }

                        }
                        ftpList.Clear();
                        ftpList = null;
                        is_ftp_items = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Downloads each name into ftpLocalPath. A name whose resolved path would leave that
        /// folder is skipped. A failed download shows a message and the loop moves on to the next
        /// name.
        /// </summary>
        private void DownloadTifFile(Object names)
        {
            List<String> subList = (List<String>)names;
            for (int i = 0; i < subList.Count(); i++)
            {
                String localPath = ftpLocalPath + "\\" + subList[i];
                try
                {
                    if (!IsInsideFolder(ftpLocalPath, localPath))
                    {
                        continue;
                    }
                    rallefenFtpClient.Download(subList[i], localPath);
                }
                catch (Exception)
                {
                    MyMsgBox(languageCode, "ftpErrMsg", "downFailure", 1, "");
                }
            }
            // Completion is posted to the UI synchronization context, so DownLoadTifFileEnd runs
            // on the UI thread after the last file.
            mainThreadSynContext.Post(this.DownLoadTifFileEnd, null);
        }
        /// <summary>
        /// Checks that path resolves to something strictly inside baseDir. The trailing separator
        /// on root stops a sibling such as D:\ftp2\a.tif from matching D:\ftp, and the length test
        /// rejects the folder itself. Example: base D:\ftp with name ..\x.tif resolves to D:\x.tif
        /// and is rejected.
        /// </summary>
        private static bool IsInsideFolder(String baseDir, String path)
        {
            String root = Path.GetFullPath(baseDir + "\\");
            String full = Path.GetFullPath(path);
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Runs on the UI thread, so the one-second sleep holds the UI before the panel hides and
        /// is_ftp_download is cleared.
        /// </summary>
        private void DownLoadTifFileEnd(Object obj)
        {
            Thread.Sleep(1000);
            progressStopPanel.Visible = false;
            is_ftp_download = false;
        }
        /// <summary>
        /// Advances the progress bar only while the panel is shown, so steps that arrive after it
        /// was closed are ignored.
        /// </summary>
        private void DownLoadStep(Object obj)
        {
            if (progressStopPanel.Visible)
            {
                progressStop.Forward();
            }
        }
        /// <summary>
        /// Resets the list view and count, aborts any loader still running, then hands the given
        /// paths to addListViewThread on a new thread.
        /// </summary>
        private void loadingFtpFile(string[] filespath)
        {

            refreshedaftertimerenabled = true;
            myListView.Items.Clear();
            myListView.LargeImageList = new ImageList();
            myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            listViewCount = 0;
            StatusLabel.Text = listViewCount.ToString();
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
            gpsList.Clear();
            m_ListViewThread = new Thread(this.addListViewThread);
            m_ListViewThread.Start(filespath);
        }
        /// <summary>
        /// OK from the connection dialog imports using any cached listing and thumbnails. Yes drops
        /// both caches first, so the camera is listed again.
        /// </summary>
        private void button_adddir(object sender, EventArgs e)
        {
            //通过tcp/ip建立图片传送连接
            wifi_connect wf = new wifi_connect();
            DialogResult wifi_dialog = wf.ShowDialog();

            //判断用户单击OK退出选择相机连接界面
            if (wifi_dialog == DialogResult.OK)
            {
                ftp_import();
            }
            else if (wifi_dialog == DialogResult.Yes)
            {
                if (arryViewItem != null)
                {
                    arryViewItem = null;
                }
                if (ftpList != null)
                {
                    ftpList.Clear();
                    ftpList = null;
                }
                ftp_import();
            }
        }
        /// <summary>
        /// Decodes only the first SSIDLength bytes of the SSID buffer as UTF-8, so unused trailing
        /// bytes are left out of the name.
        /// </summary>
        private static string GetStringForSSID(Wlan.Dot11Ssid ssid)
        {
            return Encoding.UTF8.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
        }
    }
}
