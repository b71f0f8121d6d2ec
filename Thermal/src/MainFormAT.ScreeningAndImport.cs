using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AnalysisSDKAdapter;
using FTPClient;
using GMap.NET;
using GMap.NET.WindowsForms;
using IRAnalysis;
using NativeWifi;
using TiffextDll;

namespace Thermal
{
    public partial class MainFormAT : BaseForm
    {
        private void filterThread(object fParam)
        {
            try
            {
                if (this.myEndFilter == null)
                    this.myEndFilter = new MainFormAT.DelegateEndFilter(this.EndFilter);
                double radius = 0.0;
                PointLatLng pointLatLng = new PointLatLng();
                List<PointLatLng> points = new List<PointLatLng>();
                string GeographicQueryType = null;
                GMapPolygon gmapPolygon = null;
                // gpsList is cleared before the parameter checks, so even an early return leaves
                // it empty.
                this.gpsList.Clear();
                if (fParam == null)
                    return;
                FilteringParam filteringParam = (FilteringParam)fParam;
                if (filteringParam.files == null)
                    return;
                if (filteringParam.Filters == null)
                    return;
                if (!"".Equals(filteringParam.GeographicQueryType) && !"".Equals(filteringParam.GeographicQueryNum))
                {
                    GeographicQueryType = filteringParam.GeographicQueryType;
                    filteringParam.GeographicQueryNum = filteringParam.GeographicQueryNum.Replace(" ", "");
                    if ("中心点距离".Equals(GeographicQueryType))
                    {
                        string[] strArray = filteringParam.GeographicQueryNum.Split(';');
                        if (strArray.Length > 1)
                        {
                            // Every entry but the last is read as "lng,lat" and overwrites the
                            // same point, so only the last pair before the radius is used as the
                            // centre. The final entry is the radius.
                            for (int index = 0; index < strArray.Length - 1; ++index)
                            {
                                string[] strArray2 = strArray[index].Split(',');
                                pointLatLng.Lng = Convert.ToDouble(strArray2[0]);
                                pointLatLng.Lat = Convert.ToDouble(strArray2[1]);
                            }
                            radius = Convert.ToDouble(strArray[strArray.Length - 1]);
                        }
                    }
                    else
                    {
                        foreach (string str in filteringParam.GeographicQueryNum.Split(';'))
                        {
                            string[] strArray2 = str.Split(',');
                            // Input pairs are "lng,lat" but PointLatLng takes (lat, lng), so the
                            // two fields are swapped here.
                            PointLatLng pointLatLng2 = new PointLatLng(Convert.ToDouble(strArray2[1]), Convert.ToDouble(strArray2[0]));
                            points.Add(pointLatLng2);
                        }
                        gmapPolygon = new GMapPolygon(points, "多边形区域");
                    }
                }
                foreach (string filename in filteringParam.files)
                {
                    // This waits up to 100 ms on every file even when no stop is requested, and it
                    // ends the loop once the close button sets the event.
                    if (this.stopEvent.WaitOne(100))
                        break;
                    string lower = Path.GetExtension(filename).ToLower();
                    if (COMMON.m_imgExtentions.Contains(lower))
                    {
                        Bitmap btmap = null;
                        FileInfoToShow fileInfoToShow;
                        bool flag = this.DoFilterWithParam(filename, filteringParam.Filters, out btmap, out fileInfoToShow);
                        if (flag)
                            flag = this.TimeParamFilter(fileInfoToShow, filteringParam.StartTime, filteringParam.EndTime);
                        if (flag)
                        {
                            FileInfoWithIcon ficon = btmap == null ? new FileInfoWithIcon(filename) : new FileInfoWithIcon(filename, btmap, fileInfoToShow);
                            FilterResult ret = new FilterResult();
                            // Without a geographic query, every file that passed the filters is
                            // chosen and its position recorded.
                            if (GeographicQueryType != null)
                            {
                                PointLatLng pnt = new PointLatLng(fileInfoToShow.latitude, fileInfoToShow.longitude);
                                if ("中心点距离".Equals(GeographicQueryType))
                                {
                                    // GetDistance returns kilometres and is scaled to metres, so
                                    // the radius is in metres. The boundary is inclusive: a point
                                    // exactly at the radius is chosen.
                                    if (radius >= new GMapControl().MapProvider.Projection.GetDistance(pointLatLng, pnt) * 1000.0)
                                    {
                                        ret.Choised = true;
                                        this.gpsList.Add(new double[2]
                                        {
                                            fileInfoToShow.longitude,
                                            fileInfoToShow.latitude
                                        });
                                    }
                                    else
                                        ret.Choised = false;
                                }
                                else if (gmapPolygon.IsInside(pnt))
                                {
                                    ret.Choised = true;
                                    this.gpsList.Add(new double[2]
                                    {
                                        fileInfoToShow.longitude,
                                        fileInfoToShow.latitude
                                    });
                                }
                                else
                                    ret.Choised = false;
                            }
                            else
                            {
                                ret.Choised = true;
                                this.gpsList.Add(new double[2]
                                {
                                    fileInfoToShow.longitude,
                                    fileInfoToShow.latitude
                                });
                            }
                            ret.ficon = ficon;
                            // Invoke blocks until the UI thread has run addListViewTwo, so btmap
                            // is disposed below only after the UI is done with this result.
                            this.Invoke(this.myAddListViewUITwo, ret);
                        }
                        else
                        {
                            FileInfoWithIcon ficon = btmap == null ? new FileInfoWithIcon(filename) : new FileInfoWithIcon(filename, btmap, fileInfoToShow);
                            FilterResult ret = new FilterResult();
                            ret.Choised = false;
                            ret.ficon = ficon;
                            this.Invoke(this.myAddListViewUITwo, ret);
                        }
                        if (btmap != null)
                        {
                            btmap.Dispose();
                            btmap = null;
                        }
                    }
                    else
                    {
                        // A null result still goes to the UI so the progress bar advances once per
                        // file, including files that are skipped.
                        this.Invoke(this.myAddListViewUITwo, (object)null);
                    }
                }
                this.Invoke(this.myEndFilter);
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                // The end callback also runs on failure, so the progress panel hides and
                // m_FilterThread is cleared. An abort skips it.
                this.Invoke(this.myEndFilter);
            }
            finally
            {
                GC.Collect();
            }
        }

        private bool TimeParamFilter(FileInfoToShow fileInfoToShow, DateTime StartTimeParam, DateTime EndTimeParam)
        {
            int year1 = StartTimeParam.Year;
            int year2 = EndTimeParam.Year;
            // Year 1 is default(DateTime) and means "no bound". Both bounds are inclusive.
            // Example: with only EndTime set, a shot taken exactly at EndTime passes.
            if (year1 == 1 && year2 == 1)
                return true;
            if (year1 == 1 && year2 != 1)
            {
                if (DateTime.Compare(fileInfoToShow.picshoottime, EndTimeParam) <= 0)
                    return true;
                return false;
            }
            if (year1 != 1 && year2 == 1)
            {
                if (DateTime.Compare(fileInfoToShow.picshoottime, StartTimeParam) >= 0)
                    return true;
                return false;
            }
            if (DateTime.Compare(fileInfoToShow.picshoottime, StartTimeParam) >= 0 && DateTime.Compare(fileInfoToShow.picshoottime, EndTimeParam) <= 0)
                return true;
            return false;
        }

        private bool DoFilterWithParam(
          string filename,
          Filter[] filters,
          out Bitmap btmap,
          out FileInfoToShow fileInfoToShow)
        {
            FileType fileType = FileTypeManager.isFileType(filename);
            btmap = null;
            fileInfoToShow = null;
            float[] temps = null;
            try
            {
                if (fileType != FileType.FILETYPE_UNKNOWN)
                {
                    if (filename.IndexOf(".tif") != -1)
                    {
                        IntPtr tiff = TiffextApi.TIFFdytOpen(filename, "r");
                        // Only TIFFs whose version equals rallefenTifVersion or "12000" are read.
                        // Everything else is rejected before any frame is touched.
                        if (tiff == IntPtr.Zero || !TiffextApi.TIFF_validTIFFTag(tiff) || (!this.rallefenTifVersion.Equals(((int)TiffextApi.TIFF_getVersion(tiff)).ToString()) && !"12000".Equals(((int)TiffextApi.TIFF_getVersion(tiff)).ToString())))
                        {
                            btmap = null;
                            fileInfoToShow = null;
                            TiffextApi.TIFFdytClose(tiff);
                            // This close is explicit because it sits outside the try whose finally
                            // closes the handle on every later return.
                            return false;
                        }
                        // There is no catch here. An exception from the native reads or from date
                        // parsing leaves this method and ends the whole filter run in
                        // filterThread.
                        try
                        {
                        IntPtr frameInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextApi.tiffFRAMEINFO)));
                        if (TiffextApi.TIFF_readCurrentFrameInfo(tiff, frameInfoPtr) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readCurrentFrameInfo");
                            Marshal.FreeHGlobal(frameInfoPtr);
                            return false;
                        }
                        TiffextApi.tiffFRAMEINFO tiffFrameinfo = (TiffextApi.tiffFRAMEINFO)Marshal.PtrToStructure(frameInfoPtr, typeof(TiffextApi.tiffFRAMEINFO));
                        Marshal.FreeHGlobal(frameInfoPtr);
                        int[] rgba = new int[(int)(tiffFrameinfo.imagewidth * tiffFrameinfo.imageheight)];
                        TiffextApi.TIFF_readCurrentFrameRGBA(tiff, tiffFrameinfo.imagewidth, tiffFrameinfo.imageheight, ref rgba[0]);
                        btmap = new Bitmap((int)tiffFrameinfo.imagewidth, (int)tiffFrameinfo.imageheight);
                        for (int y = 0; y < tiffFrameinfo.imageheight; ++y)
                        {
                            for (int x = 0; x < tiffFrameinfo.imagewidth; ++x)
                                btmap.SetPixel(x, y, this.RGBAToColor(rgba[y * tiffFrameinfo.imagewidth + x]));
                        }
                        fileInfoToShow = new FileInfoToShow();
                        fileInfoToShow.resolutex = btmap.Width;
                        fileInfoToShow.resolutey = btmap.Height;
                        // The preview image comes from the current frame, and the temperature data
                        // is read only after switching to frame 1. Keep this order.
                        TiffextApi.TIFF_setCurrentFrame(tiff, (ushort)1U);
                        IntPtr irFrameInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextApi.tiffIRFRAMEINFO)));
                        if (TiffextApi.TIFF_readTemperatureData(tiff, irFrameInfoPtr) != 0)
                        {
                            Console.WriteLine("fail to TIFF_readTemperatureData");
                            Marshal.FreeHGlobal(irFrameInfoPtr);
                            btmap.Dispose();
                            btmap = null;
                            fileInfoToShow = null;
                            return false;
                        }
                        TiffextApi.tiffIRFRAMEINFO tiffIrframeinfo = (TiffextApi.tiffIRFRAMEINFO)Marshal.PtrToStructure(irFrameInfoPtr, typeof(TiffextApi.tiffIRFRAMEINFO));
                        Marshal.FreeHGlobal(irFrameInfoPtr);
                        fileInfoToShow.tempUnit = tiffIrframeinfo.temperatureunit;
                        // Unit codes 1, 2 and 3 pair with ℃, ℉ and K. When the file already uses
                        // the display unit, the values are copied unchanged.
                        if (fileInfoToShow.tempUnit == 1 && "℃".Equals(COMMON.m_TempUnit) || fileInfoToShow.tempUnit == 2 && "℉".Equals(COMMON.m_TempUnit) || fileInfoToShow.tempUnit == 3 && "K".Equals(COMMON.m_TempUnit))
                        {
                            fileInfoToShow.maxtemp = tiffIrframeinfo.temperaturemax;
                            fileInfoToShow.mintemp = tiffIrframeinfo.temperaturemin;
                        }
                        else
                        {
                            // A code other than 1 to 3 leaves maxtemp and mintemp unset.
                            switch (fileInfoToShow.tempUnit)
                            {
                                case 1:
                                    if ("℉".Equals(COMMON.m_TempUnit))
                                    {
                                        fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_F, tiffIrframeinfo.temperaturemax);
                                        fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_F, tiffIrframeinfo.temperaturemin);
                                        break;
                                    }
                                    fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_K, tiffIrframeinfo.temperaturemax);
                                    fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_K, tiffIrframeinfo.temperaturemin);
                                    break;
                                case 2:
                                    if ("℃".Equals(COMMON.m_TempUnit))
                                    {
                                        fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.F_TO_C, tiffIrframeinfo.temperaturemax);
                                        fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.F_TO_C, tiffIrframeinfo.temperaturemin);
                                        break;
                                    }
                                    fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.F_TO_K, tiffIrframeinfo.temperaturemax);
                                    fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.F_TO_K, tiffIrframeinfo.temperaturemin);
                                    break;
                                case 3:
                                    if ("℃".Equals(COMMON.m_TempUnit))
                                    {
                                        fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.K_TO_C, tiffIrframeinfo.temperaturemax);
                                        fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.K_TO_C, tiffIrframeinfo.temperaturemin);
                                        break;
                                    }
                                    fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.K_TO_F, tiffIrframeinfo.temperaturemax);
                                    fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.K_TO_F, tiffIrframeinfo.temperaturemin);
                                    break;
                            }
                        }
                        IntPtr coverInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextApi.tiffCOVERFRAMEINFO)));
                        if (TiffextApi.TIFF_readCoverFrameInfo(tiff, coverInfoPtr) != 0)
                            Console.WriteLine("fail to TIFF_readCoverFrameInfo");
                        TiffextApi.tiffCOVERFRAMEINFO tiffCoverframeinfo = (TiffextApi.tiffCOVERFRAMEINFO)Marshal.PtrToStructure(coverInfoPtr, typeof(TiffextApi.tiffCOVERFRAMEINFO));
                        Marshal.FreeHGlobal(coverInfoPtr);
                        // Convert.ToDateTime throws on text it cannot parse, which aborts the
                        // filter run as noted above.
                        fileInfoToShow.picshoottime = Convert.ToDateTime(tiffCoverframeinfo.datetime);
                        }
                        finally
                        {
                            TiffextApi.TIFFdytClose(tiff);
                        }
                    }
                    else
                    {
                        if (!SDKAdapter.GetImg(filename, fileType, ref btmap))
                        {
                            btmap = null;
                            fileInfoToShow = null;
                            return false;
                        }
                        SDKAdapter.GetImgTempData(filename, fileType, ref temps);
                        // Files without temperature data are rejected and their bitmap is released
                        // here, because the caller only gets null back.
                        if (temps == null || temps.Length == 0)
                        {
                            btmap.Dispose();
                            btmap = null;
                            return false;
                        }
                        fileInfoToShow = new FileInfoToShow();
                        fileInfoToShow.resolutex = btmap.Width;
                        fileInfoToShow.resolutey = btmap.Height;
                        // Seeding both extremes with the first sample makes the else-if safe: a
                        // value cannot be both below the minimum and above the maximum.
                        fileInfoToShow.maxtemp = fileInfoToShow.mintemp = temps[0];
                        foreach (float t in temps)
                        {
                            if (t < fileInfoToShow.mintemp)
                                fileInfoToShow.mintemp = t;
                            else if (t > fileInfoToShow.maxtemp)
                                fileInfoToShow.maxtemp = t;
                        }
                        ImgAttr imgAttr = new ImgAttr();
                        if (SDKAdapter.GetImgAttr(filename, fileType, ref imgAttr))
                            fileInfoToShow.picshoottime = imgAttr.ShootingTime;
                        // SDK temperatures are taken as ℃. Any display unit other than ℃ or K is
                        // treated as ℉.
                        if (!"℃".Equals(COMMON.m_TempUnit))
                        {
                            if ("K".Equals(COMMON.m_TempUnit))
                            {
                                fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_K, fileInfoToShow.maxtemp);
                                fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_K, fileInfoToShow.mintemp);
                            }
                            else
                            {
                                fileInfoToShow.maxtemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_F, fileInfoToShow.maxtemp);
                                fileInfoToShow.mintemp = this.TempConversion(MainFormAT.TEMP_UNIT_CONVERSION.C_TO_F, fileInfoToShow.mintemp);
                            }
                        }
                    }
                }
                else
                {
                    if (IRAInterface.ReadFile(filename, out temps, out btmap, out fileInfoToShow) != 0)
                    {
                        btmap = null;
                        fileInfoToShow = null;
                        return false;
                    }
                    // Backslashes are turned into the platform separator before the file is opened
                    // for its metadata.
                    Image image = Image.FromFile(filename.Replace('\\', Path.DirectorySeparatorChar));
                    string timeParsed = this.fnPicShootTime(image);
                    // An empty result means no shooting time was found, and the time from ReadFile
                    // is kept.
                    if (timeParsed != "")
                        fileInfoToShow.picshoottime = DateTime.Parse(timeParsed);
                    image.Dispose();
                }
                bool matched = true;
                // Filters are combined with AND and stop at the first miss. An empty filter array
                // matches every file.
                for (int index = 0; index < filters.Length; ++index)
                {
                    matched = this.JudgeOneFilter(filters[index], fileInfoToShow);
                    if (!matched)
                        return matched;
                }
                if (temps != null)
                    temps = (float[])null;
                return matched;
            }
            finally
            {
                GC.Collect();
            }
        }

        private Color RGBAToColor(int color)
        {
            // Unpacks a packed pixel with alpha in bits 24-31, red in bits 0-7, green in 8-15 and
            // blue in 16-23. The alpha byte needs the 0xFF mask because >> on a negative int
            // sign-extends. Example: 0xFF0000FF gives alpha 255, red 255, green 0, blue 0.
            return Color.FromArgb(color >> 24 & (int)byte.MaxValue, color & (int)byte.MaxValue, (65280 & color) >> 8, (16711680 & color) >> 16);
        }

        public string fnPicShootTime(Image objImage)
        {
            Encoding ascii = Encoding.ASCII;
            foreach (System.Drawing.Imaging.PropertyItem propertyItem in objImage.PropertyItems)
            {
                if (propertyItem.Id == 36867)
                {
                    string str = ascii.GetString(propertyItem.Value);
                    // The first p_reginfolen characters get ':' replaced by '-'. The rest is
                    // copied without its last character. A value no longer than p_reginfolen
                    // yields "".
                    if (!"".Equals(str) && str.Length > p_reginfolen)
                        return str.Substring(0, p_reginfolen).Replace(":", "-") + str.Substring(p_reginfolen, str.Length - p_reginfolen - 1);
                }
            }
            return "";
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. Clearing m_FilterThread marks that no filter is
        /// running.
        /// </summary>
        public void EndFilter()
        {
            this.progressStopPanel.Visible = false;
            this.m_FilterThread = null;
            GC.Collect();
        }

        private bool JudgeOneFilter(Filter filter, FileInfoToShow fileInfoToShow)
        {
            double value = Convert.ToDouble(filter.value);
            double tempDiff = fileInfoToShow.maxtemp - fileInfoToShow.mintemp;
            switch (filter.filterType)
            {
                case FilterType.Temp:
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.EqueLower:
                            // Equality compares the value after formatting with floatFormat, so it
                            // matches at displayed precision. Example: with a one-decimal format,
                            // 36.04 becomes 36.0 and equals a filter of 36.0.
                            if (Convert.ToDecimal(fileInfoToShow.mintemp.ToString(COMMON.floatFormat)) != filter.value)
                                return false;
                            break;
                        case FilterComparer.EqueHigh:
                            if (Convert.ToDecimal(fileInfoToShow.maxtemp.ToString(COMMON.floatFormat)) != filter.value)
                                return false;
                            break;
                        case FilterComparer.Lower:
                            // "Lower" tests the maximum and "Higher" tests the minimum, so the
                            // whole image must lie on that side of the value.
                            if (fileInfoToShow.maxtemp >= value)
                                return false;
                            break;
                        case FilterComparer.LowerOrEque:
                            if (fileInfoToShow.maxtemp > value)
                                return false;
                            break;
                        case FilterComparer.Higher:
                            if (fileInfoToShow.mintemp <= value)
                                return false;
                            break;
                        case FilterComparer.HigerOrEque:
                            if (fileInfoToShow.mintemp < value)
                                return false;
                            break;
                    }
                    break;
                case FilterType.TempDiff:
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            if (Convert.ToDecimal(tempDiff.ToString(COMMON.floatFormat)) != filter.value)
                                return false;
                            break;
                        case FilterComparer.Lower:
                            if (tempDiff >= value)
                                return false;
                            break;
                        case FilterComparer.LowerOrEque:
                            if (tempDiff > value)
                                return false;
                            break;
                        case FilterComparer.Higher:
                            if (tempDiff <= value)
                                return false;
                            break;
                        case FilterComparer.HigerOrEque:
                            if (tempDiff < value)
                                return false;
                            break;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Temp passes when any single sample meets the condition. TempDiff and AreaPercent need a
        /// non-empty array: temp[0] and the division by temp.Length fail on an empty one.
        /// </summary>
        private bool JudgeOneFilter(Filter filter, float[] temp)
        {
            Decimal value = filter.value;
            switch (filter.filterType)
            {
                case FilterType.Temp:
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) == value)
                                    return true;
                            }
                            break;
                        case FilterComparer.Lower:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) < value)
                                    return true;
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) <= value)
                                    return true;
                            }
                            break;
                        case FilterComparer.Higher:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) > value)
                                    return true;
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) >= value)
                                    return true;
                            }
                            break;
                    }
                    break;
                case FilterType.TempDiff:
                    float min;
                    float max = min = temp[0];
                    foreach (float t in temp)
                    {
                        if (t > max)
                            max = t;
                        else if (t < min)
                            min = t;
                    }
                    float diff = max - min;
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) == value)
                                return true;
                            break;
                        case FilterComparer.Lower:
                            if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) < value)
                                return true;
                            break;
                        case FilterComparer.LowerOrEque:
                            if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) <= value)
                                return true;
                            break;
                        case FilterComparer.Higher:
                            if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) > value)
                                return true;
                            break;
                        case FilterComparer.HigerOrEque:
                            if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) >= value)
                                return true;
                            break;
                    }
                    break;
                case FilterType.AreaPercent:
                    // The AreaPercent filter compares the fraction of matching samples with
                    // Percentvalue / 100. Example: 250 of 1000 samples above the value gives 0.25,
                    // which passes "Higher" against a Percentvalue of 20 (0.20).
                    Decimal num6 = filter.Percentvalue / new Decimal(100);
                    int num7 = 0;
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) == value)
                                    ++num7;
                            }
                            break;
                        case FilterComparer.Lower:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) < value)
                                    ++num7;
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) <= value)
                                    ++num7;
                            }
                            break;
                        case FilterComparer.Higher:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) > value)
                                    ++num7;
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            foreach (float f in temp)
                            {
                                if (Convert.ToDecimal(f.ToString(COMMON.floatFormat)) >= value)
                                    ++num7;
                            }
                            break;
                    }
                    switch (filter.PercentfilterComparer)
                    {
                        case FilterComparer.Eque:
                            if ((Decimal)num7 / (Decimal)temp.Length == num6)
                                return true;
                            break;
                        case FilterComparer.Lower:
                            if ((Decimal)num7 / (Decimal)temp.Length < num6)
                                return true;
                            break;
                        case FilterComparer.LowerOrEque:
                            if ((Decimal)num7 / (Decimal)temp.Length <= num6)
                                return true;
                            break;
                        case FilterComparer.Higher:
                            if ((Decimal)num7 / (Decimal)temp.Length > num6)
                                return true;
                            break;
                        case FilterComparer.HigerOrEque:
                            if ((Decimal)num7 / (Decimal)temp.Length >= num6)
                                return true;
                            break;
                    }
                    break;
            }
            return false;
        }

        public void addListViewTwo(FilterResult fret)
        {
            // Forward runs before the null checks so every file, matched or not, moves the
            // progress bar.
            this.progressStop.Forward();
            if (fret == null)
                return;
            if (fret.ficon == null)
                return;
            if (fret.Choised)
                this.addListView(fret.ficon);
            // The icon is disposed right after addListView returns, so nothing added to the list
            // view may keep referring to this bitmap.
            if (fret.ficon.largeIcon != null)
                fret.ficon.largeIcon.Dispose();
            fret.ficon.largeIcon = null;
            fret.ficon.fileInfoShow = null;
            fret.ficon = null;
            fret = null;
        }

        private void ProgressCloseButtonClick(object sender, EventArgs e)
        {
            if (this.is_ftp_download)
            {
                if (this.ftpDownloadThread != null && this.ftpDownloadThread.IsAlive)
                {
                    // An FTP download is stopped by aborting its thread. A filter run is instead
                    // stopped cooperatively through stopEvent, which filterThread polls per file.
                    this.ftpDownloadThread.Abort();
                    this.ftpDownloadThread = null;
                }
                this.progressStopPanel.Visible = false;
                this.is_ftp_download = false;
            }
            else
                this.stopEvent.Set();
        }

        private void ftp_import()
        {
            this.treeViewLocal.SelectedNode = null;
            if (!Directory.Exists(this.ftpLocalPath))
                Directory.CreateDirectory(this.ftpLocalPath);
            this.is_ftp_items = true;
            this.myListView.Items.Clear();
            this.myListView.LargeImageList = new ImageList();
            this.myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            if (this.m_ListViewThread != null && this.m_ListViewThread.IsAlive)
            {
                this.m_ListViewThread.Abort();
                this.m_ListViewThread = null;
            }
            this.gpsList.Clear();
            // The remote list is fetched only when no cached list exists. Clearing ftpList forces
            // a refetch on the next import.
            if (this.ftpList == null)
            {
                try
                {
                    this.ftpList = this.rallefenFtpClient.GetFileList();
                }
                catch (Exception ex)
                {
                    this.MyMsgBox(this.languageCode, "ftpErrMsg", "ftpErrTitle", 1, "");
                    this.is_ftp_items = false;
                    return;
                }
                // This iterates backwards so RemoveAt does not shift entries still to be checked.
                // IndexOf(".tif") keeps any name containing ".tif" anywhere, including ".tiff".
                for (int index = this.ftpList.Count - 1; index >= 0; --index)
                {
                    if (this.ftpList[index].IndexOf(".tif") == -1)
                        this.ftpList.RemoveAt(index);
                }
            }
            if (this.ftpList == null)
                return;
            // Cached list items are restored without contacting the server, and ftpShowIndex
            // points at the last restored item.
            if (this.arryViewItem != null)
            {
                this.listViewCount = this.arryViewItem.Length;
                for (int index = 0; index < this.listViewCount; ++index)
                    this.myListView.Items.Add(this.arryViewItem[index]);
                this.myListView.LargeImageList = this.tftpImages;
                this.ftpShowIndex = this.listViewCount - 1;
                this.StatusLabel.Text = this.listViewCount.ToString();
            }
            else
            {
                this.refreshedaftertimerenabled = true;
                this.listViewCount = 0;
                this.StatusLabel.Text = this.listViewCount.ToString();
                this.ftpShowIndex = 0;
                // The first batch is min(ftpBatchCount, ftpList.Count) names. Example: a batch of
                // 20 with 7 files fetches 7.
                int num = this.ftpShowIndex + this.ftpBatchCount <= this.ftpList.Count ? this.ftpShowIndex + this.ftpBatchCount : this.ftpList.Count;
                List<string> stringList = new List<string>();
                for (int index = 0; index < num; ++index)
                    stringList.Add(this.ftpList[index]);
                this.tftpThread = new Thread(new ParameterizedThreadStart(this.GetFtpThumbnail));
                this.tftpThread.IsBackground = true;
                this.tftpThread.Start(stringList);
            }
        }

        private void wifi_import_Click(object sender, EventArgs e)
        {
        }

        private void GetFtpThumbnail(object ftpNameList)
        {
            List<string> stringList = (List<string>)ftpNameList;
            for (int index = 0; index < stringList.Count; ++index)
            {
                if (stringList[index].IndexOf(".tif") != -1)
                {
                    try
                    {
                        this.rallefenFtpClient.GetFtpFileStream(stringList[index]);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("获取缩略图失败！");
                        // On the first failure the cached list is dropped so the next import
                        // refetches. Cached view items are dropped only when there are fewer than
                        // 40 of them.
                        if (this.arryViewItem != null && this.arryViewItem.Length < 40)
                            this.arryViewItem = (ListViewItem[])null;
                        this.ftpList.Clear();
                        this.ftpList = (List<string>)null;
                        this.is_ftp_items = false;
                        break;
                    }
                }
            }
        }

        private void DownloadTifFile(object names)
        {
            List<string> stringList = (List<string>)names;
            for (int index = 0; index < stringList.Count; ++index)
            {
                string str = this.ftpLocalPath + "\\" + stringList[index];
                try
                {
                    // Remote names are joined onto the local folder as they come, so each target
                    // is checked to resolve inside ftpLocalPath before anything is written.
                    if (!this.IsInFtpLocalPath(str))
                    {
                        this.MyMsgBox(this.languageCode, "ftpErrMsg", "downFailure", 1, "");
                        continue;
                    }
                    this.rallefenFtpClient.Download(stringList[index], str);
                }
                catch (Exception ex)
                {
                    this.MyMsgBox(this.languageCode, "ftpErrMsg", "downFailure", 1, "");
                }
            }
            // The end handler is posted to the UI thread because it touches controls. A failed
            // file only shows a message, and the loop goes on with the next name.
            this.mainThreadSynContext.Post(new SendOrPostCallback(this.DownLoadTifFileEnd), null);
        }

        private bool IsInFtpLocalPath(string path)
        {
            string basePath = Path.GetFullPath(this.ftpLocalPath + "\\");
            string fullPath = Path.GetFullPath(path);
            // The base path carries a trailing separator, so a sibling such as "ftp2" never
            // matches base "ftp". The length test rejects the base directory itself. A name like
            // "..\x" resolves outside the base and is refused.
            return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void DownLoadTifFileEnd(object obj)
        {
            // This runs on the UI thread, so the sleep freezes the form for one second before the
            // panel hides.
            Thread.Sleep(1000);
            this.progressStopPanel.Visible = false;
            this.is_ftp_download = false;
        }

        private void DownLoadStep(object obj)
        {
            // Steps arriving after the panel has been closed are ignored.
            if (!this.progressStopPanel.Visible)
                return;
            this.progressStop.Forward();
        }

        private void loadingFtpFile(string[] filespath)
        {
            this.refreshedaftertimerenabled = true;
            this.myListView.Items.Clear();
            this.myListView.LargeImageList = new ImageList();
            this.myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            this.listViewCount = 0;
            this.StatusLabel.Text = this.listViewCount.ToString();
            // A running list thread is aborted first so two threads never fill the same list view.
            if (this.m_ListViewThread != null && this.m_ListViewThread.IsAlive)
            {
                this.m_ListViewThread.Abort();
                this.m_ListViewThread = null;
            }
            this.gpsList.Clear();
            this.m_ListViewThread = new Thread(new ParameterizedThreadStart(this.addListViewThread));
            this.m_ListViewThread.Start(filespath);
        }

        private void button_adddir(object sender, EventArgs e)
        {
            try
            {
                DialogResult dialogResult = new wifi_connect().ShowDialog();
                // OK reuses the cached FTP list and items. Yes drops both caches so the import
                // starts from a fresh server listing. Any other result does nothing.
                if (dialogResult == DialogResult.OK)
                {
                    this.ftp_import();
                }
                else
                {
                    if (dialogResult != DialogResult.Yes)
                        return;
                    if (this.arryViewItem != null)
                        this.arryViewItem = (ListViewItem[])null;
                    if (this.ftpList != null)
                    {
                        this.ftpList.Clear();
                        this.ftpList = (List<string>)null;
                    }
                    this.ftp_import();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("err  WIFI :" + ex.ToString());
            }
        }

        private static string GetStringForSSID(Wlan.Dot11Ssid ssid)
        {
            // The SSID buffer is fixed-size, so only the first SSIDLength bytes form the name.
            return Encoding.UTF8.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
        }
    }
}
