/*
 * Builds the main form's folder tree and fills its file list, and also reads the config file,
 * embedded resources and license text, and serves the open, filter, cut, copy, paste and rename
 * menu items. Selecting a tree node sets COMMON.m_curPath and is_localTiffDir and then calls
 * ShowFilesInListView. That method aborts any running loader, clears gpsList and starts
 * addListViewThread on a new thread with the folder's file paths. The loader reads each file's
 * picture and temperature range, converts the range to COMMON.m_TempUnit, and passes each entry to
 * the UI thread through Invoke. LoadTestTree splits COMMON.m_DataDir, which ReadInitFile fills,
 * into the tree's root folders.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.Text;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Management;
using System.Security.Cryptography;
using Thermal;
using System.Drawing.Imaging;
using IRAnalysis;


namespace Thermal
{
    public partial class MainFormAT : BaseForm
    {
        #region 类函数定义
        /// <summary>
        /// Runs on the thread that ShowFilesInListView starts, and fpaths is the string[] of files
        /// in one folder. Each path becomes a FileInfoWithIcon. A file that can be read gets its
        /// picture and temperature range, and a longitude/latitude pair is added to gpsList for it.
        /// A file that can't be read gets a plain entry. Files that are not listed types get no
        /// entry at all.
        /// </summary>
        private void addListViewThread(object fpaths)
        {
            // Each entry goes to the list through Invoke. One still queued when this loader was
            // aborted (another folder listed, or a screening started) is dropped there.
            Thread listing = Thread.CurrentThread;
            // listing is captured before the loop, and m_ListViewThread is read on the UI thread
            // when the delegate runs. Once ShowFilesInListView or the closing handler has nulled
            // or replaced the field, every later call from this thread fails the check.
            AddListViewUI addThisListing = ficon => { if (listing == m_ListViewThread) addListView(ficon); };
            // The menu handlers refuse cut, copy, paste, open and filter while fileViewSource is
            // "server". Setting it to "client" here enables them for the listed folder.
            this.fileViewSource = "client";
            // A null argument adds nothing, so the list that ShowFilesInListView cleared stays
            // empty.
            if (fpaths == null)
            {
                return;
            }
            foreach (string str in (string[])fpaths)
            {
                // The extension is lowercased so that "PIC.JPG" matches ".jpg" and the later
                // Contains checks.
                string lower = Path.GetExtension(str).ToLower();
                FileInfoToShow infoToShow = null;
                // The .jpg and .bmp files first try the SDK adapter. Files the adapter does not
                // recognise fall through to IRAInterface.ReadFile.
                if ((lower == ".jpg") || (lower == ".bmp"))
                {
                    // A nonzero type sends the file through the SDK adapter. A zero result skips
                    // to the IRAInterface branch below.
                    AnalysisSDKAdapter.FileType type = AnalysisSDKAdapter.FileTypeManager.isFileType(str);
                    Bitmap image = null;
                    if (type != 0)
                    {
                        // If GetImg fails, the file still appears, but as a plain entry without
                        // picture or range.
                        if (AnalysisSDKAdapter.SDKAdapter.GetImg(str, type, ref image))
                        {
                            // tempData starts empty. If GetImgTempData leaves it empty or null,
                            // max and min keep the values a new FileInfoToShow starts with.
                            float[] tempData = new float[0];
                            AnalysisSDKAdapter.SDKAdapter.GetImgTempData(str, type, ref tempData);
                            infoToShow = new FileInfoToShow();
                            infoToShow.resolutex = image.Width;
                            infoToShow.resolutey = image.Height;
                            if (tempData != null && tempData.Length > 0)
                            {
                                // Both bounds are seeded from the first value, so the scan
                                // compares against real data. For example, {20.5, 18.0, 31.2}
                                // seeds 20.5, then 18.0 lowers the min and 31.2 raises the max.
                                // Because min never exceeds max, a value that lowers the min
                                // cannot also be above the max.
                                infoToShow.maxtemp = infoToShow.mintemp = tempData[0];
                            }
                            foreach (float temp in tempData ?? new float[0])
                            {
                                if (temp < infoToShow.mintemp)
                                {
                                    infoToShow.mintemp = temp;
                                }
                                else if (temp > infoToShow.maxtemp)
                                {
                                    infoToShow.maxtemp = temp;
                                }
                            }
                            // The SDK range is taken as Celsius. "K" converts to Kelvin, and any
                            // unit string other than "℃" or "K" converts to Fahrenheit.
                            if (!"℃".Equals(COMMON.m_TempUnit))
                            {
                                if ("K".Equals(COMMON.m_TempUnit))
                                {
                                    infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, infoToShow.maxtemp);
                                    infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, infoToShow.mintemp);
                                }
                                else
                                {
                                    infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, infoToShow.maxtemp);
                                    infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, infoToShow.mintemp);
                                }
                            }
                            FileInfoWithIcon fileInfoWithIcon = new FileInfoWithIcon(str, image, infoToShow);
                            // gpsList gains one pair per entry built with picture data. Plain
                            // entries add nothing, so gpsList indices need not match list view
                            // positions.
                            this.gpsList.Add(new Double[] { infoToShow.longitude, infoToShow.latitude });
                            // Invoke blocks this thread until the UI thread has run the delegate.
                            // Entries therefore reach the list one at a time, in the order of
                            // fpaths.
                            Invoke(addThisListing, new object[] { fileInfoWithIcon });
                        }
                        else
                        {
                            FileInfoWithIcon fileInfoWithIcon = new FileInfoWithIcon(str);
                            Invoke(addThisListing, new object[] { fileInfoWithIcon });
                        }
                    }
                    else if (IRAInterface.ReadFile(str, out image, out infoToShow) == 0 && image != null)
                    {
                        // As on the SDK path, the ReadFile range is taken as Celsius and converted
                        // to Kelvin for "K" and to Fahrenheit for any other non-"℃" unit.
                        if (!"℃".Equals(COMMON.m_TempUnit))
                        {
                            if ("K".Equals(COMMON.m_TempUnit))
                            {
                                infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, infoToShow.maxtemp);
                                infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, infoToShow.mintemp);
                            }
                            else
                            {
                                infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, infoToShow.maxtemp);
                                infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, infoToShow.mintemp);
                            }
                        }

                        FileInfoWithIcon fileInfoWithIcon = new FileInfoWithIcon(str, image, infoToShow);
                        this.gpsList.Add(new Double[] { infoToShow.longitude, infoToShow.latitude });
                        Invoke(addThisListing, new object[] { fileInfoWithIcon });
                    }
                    else
                    {
                        // A .jpg or .bmp that neither reader can open is still listed, but as a
                        // plain entry.
                        FileInfoWithIcon fileInfoWithIcon = new FileInfoWithIcon(str);
                        Invoke(addThisListing, new object[] { fileInfoWithIcon });
                    }
                }
                else
                {
                    //显示tif中图片文件的缩略图和基本信息
                    if (this.is_localTiffDir && (lower == ".tif"))
                    {
                        IntPtr pt = TiffextDll.TiffextApi.TIFFdytOpen(str, "r");
                        // This writes the tag check result and version to the console only.
                        // Nothing in the list depends on it.
                        Console.WriteLine("=====" + TiffextDll.TiffextApi.TIFF_validTIFFTag(pt).ToString() + TiffextDll.TiffextApi.TIFF_getVersion(pt).ToString());

                        // Files with a null handle, a failed tag check, or a version that is
                        // neither rallefenTifVersion nor "12000" still get a plain entry without
                        // thumbnail data.
                        if (pt == IntPtr.Zero || !TiffextDll.TiffextApi.TIFF_validTIFFTag(pt) || 
                            (!this.rallefenTifVersion.Equals(TiffextDll.TiffextApi.TIFF_getVersion(pt).ToString())&&!"12000".Equals(TiffextDll.TiffextApi.TIFF_getVersion(pt).ToString())))
                        {
                            FileInfoWithIcon fileInfoWithIcon = new FileInfoWithIcon(str);
                            Invoke(addThisListing, new object[] { fileInfoWithIcon });
                            continue;
                        }

                        // Each struct read below follows the same steps: allocate an unmanaged
                        // buffer the size of the struct, let the native call fill it, copy it with
                        // PtrToStructure, then free it. The managed copy stays valid after
                        // FreeHGlobal.
                        TiffextDll.TiffextApi.tiffFRAMEINFO framesize = new TiffextDll.TiffextApi.tiffFRAMEINFO();
                        infoToShow = new FileInfoToShow();

                        //获取宽和高
                        IntPtr size = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffFRAMEINFO)));
                        // Width, height, cover frame time and GPS are all read while the handle is
                        // still on the frame it opened on. They must stay above TIFF_nextFrame.
                        TiffextDll.TiffextApi.TIFF_readCurrentFrameInfo(pt, size);
                        framesize = (TiffextDll.TiffextApi.tiffFRAMEINFO)Marshal.PtrToStructure(size, typeof(TiffextDll.TiffextApi.tiffFRAMEINFO));
                        Marshal.FreeHGlobal(size);
                        infoToShow.resolutex = (int)framesize.imagewidth;
                        infoToShow.resolutey = (int)framesize.imageheight;

                        //获取拍摄时间
                        TiffextDll.TiffextApi.tiffCOVERFRAMEINFO dt = new TiffextDll.TiffextApi.tiffCOVERFRAMEINFO();
                        IntPtr time = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffCOVERFRAMEINFO)));
                        TiffextDll.TiffextApi.TIFF_readCoverFrameInfo(pt, time);
                        dt = (TiffextDll.TiffextApi.tiffCOVERFRAMEINFO)Marshal.PtrToStructure(time, typeof(TiffextDll.TiffextApi.tiffCOVERFRAMEINFO));
                        Marshal.FreeHGlobal(time);

                        // File name, times and size come from the file system, not the TIFF data.
                        // Only the shoot time comes from the cover frame.
                        FileInfo fileinfo = new FileInfo(str);
                        infoToShow.filename = fileinfo.Name;
                        infoToShow.createtime = fileinfo.CreationTime;
                        infoToShow.modifytime = fileinfo.LastWriteTime;
                        infoToShow.size = fileinfo.Length;
                        infoToShow.picshoottime = Convert.ToDateTime(dt.datetime);

                        //获取经纬度和海拔信息
                        TiffextDll.TiffextApi.tiffGPSINFO gpsinfo = new TiffextDll.TiffextApi.tiffGPSINFO();
                        IntPtr gpsfrm = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffGPSINFO)));
                        TiffextDll.TiffextApi.TIFF_readGPSInfo(pt, gpsfrm);
                        gpsinfo = (TiffextDll.TiffextApi.tiffGPSINFO)Marshal.PtrToStructure(gpsfrm, typeof(TiffextDll.TiffextApi.tiffGPSINFO));
                        Marshal.FreeHGlobal(gpsfrm);
                        infoToShow.longitude = Convert.ToDouble(gpsinfo.longitute);
                        infoToShow.latitude = Convert.ToDouble(gpsinfo.latitute);
                        infoToShow.altitude = Convert.ToDouble(gpsinfo.altitude);

                        //获取温度信息，判断选择的温度单位和温度帧返回的温度单位是否一致，不一致则进行转换
                        TiffextDll.TiffextApi.tiffIRFRAMEINFO temp = new TiffextDll.TiffextApi.tiffIRFRAMEINFO();
                        // The handle moves to the next frame before the temperature read, so the
                        // range comes from that frame rather than the one read above.
                        TiffextDll.TiffextApi.TIFF_nextFrame(pt);
                        IntPtr tempfrm = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffIRFRAMEINFO)));
                        TiffextDll.TiffextApi.TIFF_readTemperatureData(pt, tempfrm);
                        temp = (TiffextDll.TiffextApi.tiffIRFRAMEINFO)Marshal.PtrToStructure(tempfrm, typeof(TiffextDll.TiffextApi.tiffIRFRAMEINFO));
                        Marshal.FreeHGlobal(tempfrm);
                        // The unit code is 1 for ℃, 2 for ℉ and 3 for K, as the matching below
                        // shows.
                        infoToShow.tempUnit = temp.temperatureunit;
                        
                        // When the file's unit already matches the selected unit, the raw values
                        // are used. For example, code 2 with "℉" copies temperaturemax and
                        // temperaturemin unchanged.
                        if ((infoToShow.tempUnit == 1 && "℃".Equals(COMMON.m_TempUnit)) ||
                            (infoToShow.tempUnit == 2 && "℉".Equals(COMMON.m_TempUnit)) ||
                            (infoToShow.tempUnit == 3 && "K".Equals(COMMON.m_TempUnit)))
                        {
                            infoToShow.maxtemp = (float)temp.temperaturemax;
                            infoToShow.mintemp = (float)temp.temperaturemin;
                        }
                        else
                        {
                            //温度单位转换 摄氏 华氏 开尔文
                            switch (infoToShow.tempUnit)
                            {
                                case 1: //摄氏
                                    // For a Celsius file, any selection other than "℉" reaches
                                    // this branch only when it is not "℃", and it gets Kelvin.
                                    if ("℉".Equals(COMMON.m_TempUnit))
                                    {
                                        infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, (float)temp.temperaturemax);
                                        infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, (float)temp.temperaturemin);
                                    }
                                    else {
                                        infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, (float)temp.temperaturemax);
                                        infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, (float)temp.temperaturemin);
                                    }
                                    break;
                                case 2: //华氏
                                    // For a Fahrenheit file, any selection other than "℃" is
                                    // converted to Kelvin.
                                    if ("℃".Equals(COMMON.m_TempUnit))
                                    {
                                        infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, (float)temp.temperaturemax);
                                        infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, (float)temp.temperaturemin);
                                    }
                                    else
                                    {
                                        infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, (float)temp.temperaturemax);
                                        infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, (float)temp.temperaturemin);
                                    }
                                    break;
                                case 3: //开尔文
                                    // For a Kelvin file, any selection other than "℃" is converted
                                    // to Fahrenheit.
                                    if ("℃".Equals(COMMON.m_TempUnit))
                                    {
                                        infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, (float)temp.temperaturemax);
                                        infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, (float)temp.temperaturemin);
                                    }
                                    else
                                    {
                                        infoToShow.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, (float)temp.temperaturemax);
                                        infoToShow.mintemp = TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, (float)temp.temperaturemin);
                                    }
                                    break;
                                // Unit codes outside 1 to 3 leave max and min at the values a new
                                // FileInfoToShow starts with.
                                default:
                                    break;
                            }
                        }

                       // This overload takes the still-open handle pt, which is why the close
                       // comes after this call.
                       FileInfoWithIcon fileInfo = new FileInfoWithIcon(str,pt, infoToShow);
                       gpsList.Add(new Double[] { infoToShow.longitude, infoToShow.latitude });
                       Invoke(addThisListing, new object[] { fileInfo });

                       TiffextDll.TiffextApi.TIFFdytClose(pt);                      

                    }
                    else if (COMMON.m_imgExtentions.Contains(lower) || COMMON.m_srtExtentions.Contains(lower))
                    {
                        FileInfoWithIcon fileInfoWithIcon = new FileInfoWithIcon(str);
                        Invoke(addThisListing, new object[] { fileInfoWithIcon });
                    }                 
                }
            }
            // One full collection runs after the whole folder is done, not after each file.
            GC.Collect();
        }

        private void HintMessage(string message, int type = 0)
        {
        }

        /// <summary>
        /// Resource names are the assembly name plus ".resources." plus a file name. A name that is
        /// not embedded makes GetManifestResourceStream return null, and the Icon or Bitmap
        /// constructor then throws. MainFormAT_Shown puts several of these bitmaps into the tree's
        /// image lists, so this must run before the form is shown.
        /// </summary>
        private void LoadResources()
        {      
            //Load Resources         
            Assembly _assembly = Assembly.GetExecutingAssembly();
            string name = _assembly.GetName().Name.ToString();
            COMMON.m_icon_unknownfile_big = new Icon(_assembly.GetManifestResourceStream(name + ".resources.unknownfile.ico"));
            COMMON.m_icon_srtfile = new Icon(_assembly.GetManifestResourceStream(name + ".resources.GPSFILE.ico"));
            COMMON.m_bitmap_playvidoe = new Bitmap(_assembly.GetManifestResourceStream(name + ".resources.playvideo.png"));
            // Black pixels of the play overlay become transparent, so only the symbol shows when
            // it is drawn over a thumbnail.
            COMMON.m_bitmap_playvidoe.MakeTransparent(Color.Black);
            COMMON.m_bitmap_mergeFile = new Bitmap(_assembly.GetManifestResourceStream(name + ".resources.mergeFile.png"));
            COMMON.m_bitmap_openFile = new Bitmap(_assembly.GetManifestResourceStream(name + ".resources.openFile.png"));
            COMMON.m_bitmap_TabControlBack = new Bitmap(_assembly.GetManifestResourceStream(name + ".resources.tab_back.png"));
            COMMON.m_bitmap_TreeStyle = new Bitmap(_assembly.GetManifestResourceStream(name + ".resources.imageres.ico"));
            COMMON.m_bitmap_taskImg = new Bitmap(_assembly.GetManifestResourceStream(name + ".resources.taskImg.png"));
            COMMON.m_bitmap_fileImg = new Bitmap(_assembly.GetManifestResourceStream(name + ".resources.fileImg.png"));
        }

        /// <summary>
        /// The config file is always read as ThermalPipeLine.exe.Config in the startup folder,
        /// through a file map. Each setting has its own try block, so a failure on one still lets
        /// the later ones load. The OpenMappedExeConfiguration call itself is outside any try
        /// block.
        /// </summary>
        private void ReadInitFile()
        {
            string iniFile = string.Format("{0}\\ThermalPipeLine.exe.Config", Application.StartupPath);
            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();
            configFileMap.ExeConfigFilename = iniFile;

            m_config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            KeyValueConfigurationElement element;

            //文件存放目录
            try
            {
                // An absent DataPath uses the startup folder. With a semicolon-separated list,
                // only folders that exist are kept, joined again with ';'. For example,
                // "D:\a;E:\gone;F:\b" with E:\gone missing becomes "D:\a;F:\b". If none of the
                // listed folders exist, or a single path does not exist, StartupPath\Data is used
                // instead.
                element = m_config.AppSettings.Settings["DataPath"];
                if (element == null)
                {
                    COMMON.m_DataDir = Application.StartupPath;
                }
                else
                {
                    string path = element.Value;
                    if (path.IndexOf(";") != -1)
                    {
                        COMMON.m_DataDir = "";
                        string[] path_list = path.Split(';');
                        for (int i = 0; i < path_list.Length; i++)
                        {
                            if (System.IO.Directory.Exists(path_list[i]))
                            {
                                if ("".Equals(COMMON.m_DataDir))
                                {
                                    COMMON.m_DataDir = path_list[i];
                                }
                                else
                                {
                                    COMMON.m_DataDir = COMMON.m_DataDir + ';' + path_list[i];
                                }
                            }
                        }
                        if ("".Equals(COMMON.m_DataDir))
                        {
                            COMMON.m_DataDir = Application.StartupPath + "\\Data";
                        }
                    }
                    else
                    {
                        if (System.IO.Directory.Exists(element.Value))
                        {
                            COMMON.m_DataDir = element.Value;
                        }
                        else
                        {
                            COMMON.m_DataDir = Application.StartupPath + "\\Data";
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                COMMON.m_DataDir = Application.StartupPath + "\\Data";
                HintMessage("读取INI文件的数据存储位置参数出错：" + exp.Message);
            }

            // For a single folder, such as the StartupPath\Data fallback, the folder is created
            // when it does not exist yet. A failure here is caught, and the method goes on to the
            // map settings.
            if (!Directory.Exists(COMMON.m_DataDir))
            {
                try
                {
                    Directory.CreateDirectory(COMMON.m_DataDir);
                }
                catch
                {
                    HintMessage("创建数据目录失败!");
                }
            }

            //地图存放目录
            try
            {
                // An absent MapPath uses the startup folder. A path that does not exist uses
                // StartupPath\Map.
                element = m_config.AppSettings.Settings["MapPath"];
                if (element == null)
                {
                    COMMON.m_MapDir = Application.StartupPath;
                }
                else
                {
                    if (System.IO.Directory.Exists(element.Value))
                    {
                        COMMON.m_MapDir = element.Value;
                    }
                    else
                    {
                        COMMON.m_MapDir = Application.StartupPath + "\\Map";
                    }
                }
            }
            catch (System.Exception exp)
            {
                COMMON.m_DataDir = Application.StartupPath + "\\Map";
                HintMessage("读取INI文件的地图存储位置参数出错：" + exp.Message);
            }

            try
            {
                // DefaultMap is assigned only when present. Otherwise COMMON.m_DefaultMap keeps
                // whatever value it already had.
                element = m_config.AppSettings.Settings["DefaultMap"];
                if (element != null)
                {
                    COMMON.m_DefaultMap = element.Value;
                }
            }
            catch (System.Exception exp)
            {
                HintMessage("读取INI文件的默认地图参数出错：" + exp.Message);
            }

            try
            {
                // atalsType becomes "" when the key is absent or reading fails.
                // MenuItemTreeviewFilter_Click passes it to ImageFilterForm.
                element = m_config.AppSettings.Settings["AtalsType"];
                if (element != null)
                {
                    atalsType = element.Value;
                }
                else
                {
                    atalsType = "";
                }
            }
            catch (System.Exception exp)
            {
                atalsType = "";
                HintMessage("读取INI文件的默认地图参数出错：" + exp.Message);
            }

            try
            {
                // The code elsewhere compares the unit exactly with "℃", "℉" and "K". On the
                // .jpg/.bmp path, any other stored string converts to Fahrenheit.
                element = m_config.AppSettings.Settings["TempUnit"];
                if (element != null)
                {
                    COMMON.m_TempUnit = element.Value;
                }
                else {
                    COMMON.m_TempUnit = "℃";
                }
            }
            catch (System.Exception exp)
            {
                COMMON.m_TempUnit = "℃";
                HintMessage("读取INI文件的温度单位出错：" + exp.Message);
            }

            try
            {
                // The language code falls back to "zh" when the key is absent or reading fails.
                element = m_config.AppSettings.Settings["Language"];
                if (element != null)
                {
                    COMMON.m_Language = element.Value;
                }
                else
                {
                    COMMON.m_Language = "zh";
                }
            }
            catch (System.Exception exp)
            {
                COMMON.m_Language = "zh";
                HintMessage("读取INI文件的温度单位出错：" + exp.Message);
            }

            //文件服务器
            try
            {
                // DataServer and DownloadServerPath are assigned only when present. Otherwise
                // their COMMON fields keep their earlier values.
                element = m_config.AppSettings.Settings["DataServer"];
                if (element != null)
                {
                    COMMON.m_DataServer = element.Value;
                }
            }
            catch (System.Exception exp)
            {
                HintMessage("读取INI文件的数据服务器参数出错：" + exp.Message);
            }
            //文件服务器存放路径
            try
            {
                element = m_config.AppSettings.Settings["DownloadServerPath"];
                if (element != null)
                {
                    COMMON.m_serverPath = element.Value;
                }
            }
            catch (System.Exception exp)
            {
                HintMessage("读取INI文件的数据服务器参数出错：" + exp.Message);
            }
        }

        /// <summary>
        /// Reads license.txt from the startup folder as ASCII. The first line goes to
        /// COMMON.m_MachineCode and the second to COMMON.m_Registration. The method returns true
        /// when the registration value is not the empty string. A missing or unreadable file raises
        /// an IOException, which is caught, and the method returns false.
        /// </summary>
        private Boolean ReadRegistInfo()
        {
            try
            {
                System.IO.StreamReader myFile = new System.IO.StreamReader((string.Format("{0}\\license.txt", Application.StartupPath)), Encoding.ASCII);
                string[] strLine = new string[2];
                int row = 0;
                string line;
                //将许可证文件中的一行的值赋给strLine[]数组 
                do
                {
                    // Each read line is stored, including the null that ReadLine returns at end of
                    // file. The loop stops after two lines, so row never indexes past strLine. For
                    // example, "ABC" then "XYZ" gives {"ABC","XYZ"}.
                    strLine[row++] = line = myFile.ReadLine();
                } while ((line != null) && (row < 2));
                //写到许可证信息里面 
                COMMON.m_MachineCode = strLine[0];
                COMMON.m_Registration = strLine[1];
                if (COMMON.m_Registration != "")
                {
                    return true;
                }
            }
            catch (IOException e)
            {
                Console.WriteLine(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Stores p_regok and then p_timeok in two consecutive slots of the ring buffer p_reginfo,
        /// builds the tree and its image lists, and starts timerReg. The timer interval depends on
        /// the slot index reached.
        /// </summary>
        private void MainFormAT_Shown(object sender, EventArgs e)
        {
            this.p_reginfo[this.p_irandom] = this.p_regok; //存储历史信息
            p_irandom = this.p_irandom += 1; //存储历史信息数组下标自加1
            // For example, with p_irandom 4 and p_reginfolen 8, p_regok goes to slot 4 and
            // p_timeok to slot 5. If p_irandom was 7, the index wraps to 0 and p_timeok goes to
            // slot 0.
            this.p_irandom = this.p_irandom >= p_reginfolen ? 0 : this.p_irandom; //超出范围则回到0

            this.p_reginfo[this.p_irandom] = this.p_timeok; //存储历史信息
            LoadTestTree();
            Image im = Thermal.COMMON.m_bitmap_TreeStyle;
            Image taskim = Thermal.COMMON.m_bitmap_taskImg;
            Image fileim = Thermal.COMMON.m_bitmap_fileImg;
            // The order of the Add calls fixes the image indices: 0 for the tree style icon, 1 for
            // task and 2 for file. Tree nodes use index 0.
            ImageList imglist = new ImageList();
            imglist.Images.Add(im);
            imglist.Images.Add(taskim);
            imglist.Images.Add(fileim);
            ImageList arrowlist = new ImageList();
            Image image1 = Thermal.COMMON.m_bitmap_mergeFile;
            Image image2 = Thermal.COMMON.m_bitmap_openFile;
            arrowlist.Images.Add(image1);
            arrowlist.Images.Add(image2);
            this.treeViewLocal.arrowImageList = arrowlist;
            this.treeViewLocal.ImageList = imglist;
            // Index 0 gives a 10000 ms interval. Any other index gives 1000 ms per step, so index
            // 5 gives 5000 ms.
            this.timerReg.Interval = (Int32)(this.p_irandom == 0 ? 10 * 1000 : 1000 * this.p_irandom);
            timerReg.Enabled = true;
        }

        /// <summary>
        /// Builds the roots of treeViewLocal. The ftp local path node comes first, and its
        /// subfolders are not loaded. Each data folder follows it with its whole subfolder tree.
        /// Root nodes carry the path as Text and have an empty Name. For example, "D:\a;D:\a;E:\b"
        /// gives the roots ftpLocalPath, D:\a and E:\b.
        /// </summary>
        private void LoadTestTree()
        {
            //加载所有盘符
            path_list = new List<string>();//同tif数据本地缓存路径一样

            // Each folder of the data path, one or several, becomes a root after the ftp local
            // path node. Duplicate folders after the first are dropped.
            string[] paths = COMMON.m_DataDir.Split(';');
            for (int i = 0; i < paths.Length; i++)
            {
                if (i == 0)
                {
                    path_list.Add(paths[i]);
                }
                else if (!path_list.Contains(paths[i]))
                {
                    path_list.Add(paths[i]);
                }
            }
            TreeNode node1 = new TreeNode(this.ftpLocalPath);
            node1.ImageIndex = 0;
            this.treeViewLocal.Nodes.Add(node1);
            foreach (string path in path_list)
            {
                TreeNode node = new TreeNode(path);
                node.ImageIndex = 0; //ICONINDEX_DEFAULT
                this.treeViewLocal.Nodes.Add(node);
                GetLocalTreeView(path, node);
            }
        }

        /// <summary>
        /// Recursively adds every subfolder under node, so the entire tree is built up front. Each
        /// child's Name is its full path and its Text is the folder name. Directory.GetDirectories
        /// throws for a missing or inaccessible folder, and nothing here catches it.
        /// </summary>
        private void GetLocalTreeView(String path, TreeNode node)
        {
            String[] direcoryArray = Directory.GetDirectories(path);
            foreach (String directionPath in direcoryArray)
            {
                // Both the normal and the selected image index are 0, the tree style icon.
                TreeNode node1 = new TreeNode(Path.GetFileName(directionPath), 0, 0);
                node1.Name = directionPath;
                node.Nodes.Add(node1);
                GetLocalTreeView(directionPath, node1);
            }

        }

        /// <summary>
        /// Unchecks the two temperature options, aborts tftpThread, and then lists the selected
        /// folder. When is_ftp_items is set, the current items and LargeImageList are saved into
        /// arryViewItem and tftpImages. This must happen first, because ShowFilesInListView clears
        /// the items and replaces the image list.
        /// </summary>
        private void treeViewLocal_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.temp_differ.Checked)
            {
                this.temp_differ.Checked = false;
            }
            if (this.temp_section.Checked) {
                this.temp_section.Checked = false;
            }
            //停止之前加载显示文件列表的线程
            if (this.tftpThread != null && this.tftpThread.IsAlive)
            {
                this.tftpThread.Abort();
                this.tftpThread = null;
            }

            if (this.is_ftp_items)
            { //如果本次点击的是添加ftp下载的内容才进行加载
                this.is_ftp_items = false;
                if (this.arryViewItem != null)
                {
                    this.arryViewItem = null;
                }
                this.arryViewItem = new ListViewItem[this.myListView.Items.Count];
                this.tftpImages = this.myListView.LargeImageList;
                this.myListView.Items.CopyTo(this.arryViewItem, 0);
            }

            // FullPath joins the root text, which is the data folder path, with the folder names
            // below it, using the tree's path separator. The result serves as the folder for
            // listing and for the open, cut, copy and paste paths.
            COMMON.m_curPath = e.Node.FullPath;
            // Only the ftp local path root itself matches, not its subfolders. That node turns on
            // .tif parsing in addListViewThread and sends Open to OpenTifFile.
            if (ftpLocalPath.Equals(COMMON.m_curPath))
            {
                is_localTiffDir = true;
            }
            else
            {
                is_localTiffDir = false;
            }

            this.tabControlFileInfo.Visible = false;
            ShowFilesInListView(COMMON.m_curPath);
        }

        /// <summary>
        /// A folder that does not exist returns before the items are cleared, so the previous list
        /// stays on screen. Only files directly in the folder are listed, not subfolders.
        /// listViewCount and the status label start again from zero.
        /// </summary>
        private void ShowFilesInListView(string path) { 
            this.refreshedaftertimerenabled = true;
            if(!System.IO.Directory.Exists(path)){
                return ;
            }
            String[] files = System.IO.Directory.GetFiles(path);
            myListView.Items.Clear();
            myListView.LargeImageList = new ImageList();
            // All thumbnails in the new image list use COMMON.iconMaxWidth by
            // COMMON.iconMaxHeight.
            myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            this.listViewCount = 0;
            this.StatusLabel.Text = listViewCount.ToString();
            // The previous loader is aborted before gpsList is cleared and a new loader starts.
            // Otherwise an old thread could keep adding entries for the folder it was listing;
            // an entry it had already handed to Invoke is dropped (addListViewThread).
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
            gpsList.Clear();
            m_ListViewThread = new Thread(addListViewThread);
            m_ListViewThread.Start(files);
        }
        
        /// <summary>
        /// Aborts a running loader so it stops calling Invoke on the form as it closes.
        /// </summary>
        private void MainFormAT_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
        }

        /// <summary>
        /// Opens the filter dialog on the selected folder. A root node has an empty Name, so its
        /// Text, which is the path, is used. A child node's Name holds its full directory path. The
        /// dialog is modal and is disposed once it closes.
        /// </summary>
        private void MenuItemTreeviewFilter_Click(object sender, EventArgs e)
        {
            if (!"server".Equals(fileViewSource))
            {
                TreeNode tn = treeViewLocal.SelectedNode;
                if (tn == null)
                {
                    return;
                }

                ImageFilterForm filterform;                

                if (tn.Name == "")
                {
                    filterform = new ImageFilterForm(tn.Text, atalsType, COMMON.m_TempUnit);
                }
                else
                {
                    filterform = new ImageFilterForm(tn.Name, atalsType, COMMON.m_TempUnit);
                }

                filterform.ShowDialog();
                filterform.Dispose();
                filterform = null;
            }
        }

        private void treeViewLocal_MouseUp(object sender, MouseEventArgs e)
        {
            TreeView tv = sender as TreeView;
            //获取鼠标右键单击时,鼠标在tv中所在位置
            Point p = tv.PointToClient(Cursor.Position);

            //根据鼠标位置获取当前结点
            TreeNode selectedNode = tv.HitTest(p.X, p.Y).Node;
        }

        /// <summary>
        /// With no selection, this asks for a file. An extension in the image list opens as IMG and
        /// one in the movie list as MOV. Anything else becomes GPS, which OpenOneFile ignores. With
        /// a selection, the last selected item opens. Its Tag must hold a FileTypeAT, and its Text
        /// must be the file name inside COMMON.m_curPath.
        /// </summary>
        private void MenuItemOpen_Click(object sender, EventArgs e)
        {
            if ("server".Equals(fileViewSource))
            {
                return;
            }

                if (myListView.SelectedItems.Count == 0)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.Filter = "热图文件(*.jpg,*.fff,*.lcd,*.jpeg)|*.jpg;*.fff;*.lcd;*.jpeg|视频(*.mov,*.mpg,*.mp4,*.avi)|*.mov;*.mpg;*.mp4;*.avi";

                    if (openFileDialog.ShowDialog() == DialogResult.OK && openFileDialog.FileName != "")
                    {
                        String extend = Path.GetExtension(openFileDialog.FileName).ToLower();
                        FileTypeAT type;
                        if (COMMON.m_imgExtentions.Contains(extend))
                        {
                            type = FileTypeAT.IMG;
                        }
                        else if (COMMON.m_movExtentions.Contains(extend))
                        {
                            type = FileTypeAT.MOV;
                        }
                        else
                        {
                            type = FileTypeAT.GPS;
                        }
                        OpenOneFile(type, openFileDialog.FileName);
                        return;
                    }
                }
                else
                {
                    ListViewItem item = myListView.SelectedItems[myListView.SelectedItems.Count - 1];
                    FileTypeAT type = (FileTypeAT)item.Tag;

                    // Items listed from the ftp local path root open in the TIFF analysis form
                    // instead.
                    if (this.is_localTiffDir)
                    {
                        this.OpenTifFile(type, COMMON.m_curPath + "\\" + item.Text);
                        return;
                    }

                    OpenOneFile(type, COMMON.m_curPath + "\\" + item.Text);
                    
                }
        }

        /// <summary>
        /// IMG opens an IRAnalysisForm, but shows it only when its is_show flag is true after
        /// construction; otherwise the form is disposed. MOV opens a VLCSingleForm. GPS and any
        /// other type open nothing.
        /// </summary>
        private void OpenOneFile(FileTypeAT type, string filename)
        {
            switch (type)
            {
                case FileTypeAT.IMG:
                        IRAnalysis.IRAnalysisForm form = new IRAnalysis.IRAnalysisForm(filename, COMMON.m_TempUnit);
                        if (form.is_show)
                        {
                            form.Show();
                        }
                        else
                        {
                            form.Dispose();
                        }
                break;
                case FileTypeAT.MOV:
                    ComprehensiveAnalysis.VLCSingleForm single_form = new ComprehensiveAnalysis.VLCSingleForm(filename);
                    single_form.Show();
                    break;
                case FileTypeAT.GPS:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only IMG opens anything. is_init is cleared only after Show returns, so anything the
        /// form does while being shown sees the value set by its constructor.
        /// </summary>
        private void OpenTifFile(FileTypeAT type, String fileName)
        {
            if (FileTypeAT.IMG == type)
            {
                IRAnalysisFormTif form = new IRAnalysisFormTif(fileName, COMMON.m_TempUnit);
                form.Show();
                form.is_init = false;
            }
        }

        /// <summary>
        /// Puts full paths of all selected items on the clipboard marked as a move. Paste then
        /// moves the files instead of copying them.
        /// </summary>
        private void MenuItemCut_Click(object sender, EventArgs e)
        {
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }

            if (myListView.SelectedItems.Count == 0)
            {
                return;
            }
            List<string> files = new List<string>();
            foreach (ListViewItem item in myListView.SelectedItems)
            {
                files.Add(Path.Combine(COMMON.m_curPath, item.Text));
            }

            CopyToClipboard(files.ToArray(), true);
        }

        /// <summary>
        /// Puts the paths on the clipboard as FileDrop, together with a four-byte "Preferred
        /// DropEffect" stream. MenuItemPaste_Click reads the first byte back as a DragDropEffects
        /// value.
        /// </summary>
        private void CopyToClipboard(string[] files, bool cut)
        {
            if (files == null)
            {
                return;
            }
            IDataObject dataObj = new DataObject(DataFormats.FileDrop, files);
            MemoryStream dropEffect = new MemoryStream(4);
            // The first byte is 2, which is DragDropEffects.Move, for cut. For copy it is 5, which
            // is Copy | Link. The other three bytes are zero.
            byte[] moveEffect = new byte[] { (byte)(cut ? 2 : 5), 0, 0, 0 };
            dropEffect.Write(moveEffect, 0, moveEffect.Length);
            // The position is rewound so that a reader of the stream starts at the effect byte
            // rather than at its end.
            dropEffect.Position = 0;
            dataObj.SetData("Preferred DropEffect", dropEffect);
            Clipboard.SetDataObject(dataObj);
        }

        private void MenuItemCopy_Click(object sender, EventArgs e)
        {
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }

            if (myListView.SelectedItems.Count == 0)
            {
                return;
            }
            List<string> files = new List<string>();
            foreach (ListViewItem item in myListView.SelectedItems)
            {
                files.Add(Path.Combine(COMMON.m_curPath, item.Text));
            }

            CopyToClipboard(files.ToArray(), false);
        }

        /// <summary>
        /// Moves or copies the clipboard's files into COMMON.m_curPath. Without FileDrop data, the
        /// method returns and the clipboard is left as it was.
        /// </summary>
        private void MenuItemPaste_Click(object sender, EventArgs e)
        {
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }

            IDataObject iData = Clipboard.GetDataObject();
            string[] files;

            if (iData.GetDataPresent(DataFormats.FileDrop))
            {
                files = (string[])iData.GetData(DataFormats.FileDrop);
            }
            else
            {
                return;
            }

            System.IO.MemoryStream effectStream = iData.GetData("Preferred DropEffect", true) as System.IO.MemoryStream;
            // Without an effect stream, the paste defaults to Copy. A first byte of 2 takes the
            // move branch. A first byte of 5 lacks the Move bit but has the Copy bit, so it
            // copies.
            DragDropEffects dragDropEffect = effectStream != null ? (DragDropEffects)effectStream.ReadByte() : DragDropEffects.Copy;
            int filecount = 0;

            // Paths that no longer exist are skipped in both branches.
            if ((dragDropEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                foreach (string file in files)
                {
                    if (System.IO.File.Exists(file))
                    {
                        // A file cut from the current folder is left in place instead of being
                        // renamed onto itself with a prefix.
                        if (Path.GetDirectoryName(file) == COMMON.m_curPath)
                        {
                            continue;
                        }
                        string fileName = Path.GetFileName(file);
                        // The prefix is added again until the name is free. If "a.jpg" and
                        // "剪切a.jpg" both exist, the file becomes "剪切剪切a.jpg".
                        while (System.IO.File.Exists(Path.Combine(COMMON.m_curPath, fileName)))
                        {
                            fileName = "剪切" + fileName;
                        }
                        try { System.IO.File.Move(file, Path.Combine(COMMON.m_curPath, fileName)); }
                        catch (Exception ex) { MyMsgBox(languageCode, "moveFileFailure", "moveFileTitle", 1, ex.Message); }
                        // The count rises even when the move threw, so one failed file still
                        // triggers the refresh.
                        filecount++;
                    }
                }
            }
            else if ((dragDropEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                foreach (string file in files)
                {
                    if (System.IO.File.Exists(file))
                    {
                        string fileName = Path.GetFileName(file);
                        // Copies use their own prefix, repeated in the same way, so an existing
                        // "b.jpg" makes the copy "复制b.jpg".
                        while (System.IO.File.Exists(Path.Combine(COMMON.m_curPath, fileName)))
                        {
                            fileName = "复制" + fileName;
                        }
                        try { System.IO.File.Copy(file, Path.Combine(COMMON.m_curPath, fileName)); }
                        catch (Exception ex) { MyMsgBox(languageCode, "copyFileFailure", "copyFileTitle", 1, ex.Message); }
                        filecount++;
                    }
                }
            }

            // The clipboard is cleared after every paste that had file data, so a copied set
            // pastes only once.
            Clipboard.Clear();
            if (filecount > 0)
            {
                // The folder is listed again only when at least one file was handled, which
                // restarts the loader thread.
                ShowFilesInListView(COMMON.m_curPath);
            }
        }

        /// <summary>
        /// Puts the last selected item's label into edit mode. No file is renamed in this method.
        /// </summary>
        private void MenuItemRename_Click(object sender, EventArgs e)
        {
            if (myListView.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = myListView.SelectedItems[myListView.SelectedItems.Count - 1];
            item.Focused = true;
            item.BeginEdit();
        }
        #endregion
    }
}
