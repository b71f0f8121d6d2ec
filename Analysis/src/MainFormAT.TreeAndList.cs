/*
 * Builds the local folder tree and the thumbnail list of MainFormAT, reads startup settings and
 * the license file, and handles opening, cutting, copying, pasting and renaming files.
 * ReadInitFile fills COMMON.m_DataDir, which LoadTestTree (called from MainFormAT_Shown) turns
 * into tree nodes. Selecting a node sets COMMON.m_curPath and is_localTiffDir, and
 * ShowFilesInListView then starts addListViewThread on a worker thread. That thread reads each
 * file's image and temperature range and hands each item to the UI thread through Invoke. The menu
 * handlers work on m_curPath plus the item text, and do nothing (or show mShowMsg) while
 * fileViewSource is "server".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AnalysisSDKAdapter;
using Hprose.Common;
using IRAnalysis;

namespace Analysis
{
    public partial class MainFormAT : BaseForm
    {
        /// <summary>
        /// 添加缩略图到ListView
        /// </summary>
        /// <param name="fpaths"></param>
        private void addListViewThread(object fpaths)
        {
            // Marks the list as holding local files; the cut, copy, paste, open and filter
            // handlers below refuse to act only when this field is "server".
            fileViewSource = "client";
            if (fpaths == null)
            {
                return;
            }
            // The argument is the string array handed to Thread.Start in ShowFilesInListView; each
            // path is tried in turn, and a file that matches none of the branches below gets no
            // list item at all.
            string[] filesPath = fpaths as string[];
            foreach (string p in filesPath)
            {
                string ext = Path.GetExtension(p).ToLower();
                FileInfoToShow fits = null;
                // .jpg and .bmp files are first offered to the SDK adapter; if it does not
                // recognise the type, IRAInterface.ReadFile is tried, and if that fails too the
                // file is listed with a plain icon.
                if (ext == ".jpg" || ext == ".bmp")
                {
                    AnalysisSDKAdapter.FileType df04_type = FileTypeManager.isFileType(p);
                    Bitmap img = null;
                    if (df04_type != FileType.UN_KNOW_FILE)
                    {
                        if (SDKAdapter.GetImg(p, df04_type, ref img))
                        {
                            // Receives the per-pixel temperatures from the SDK; the code below
                            // reads temps[0], so it relies on the call filling at least one value.
                            float[] temps = new float[] { };
                            SDKAdapter.GetImgTempData(p, df04_type, ref temps);
                            fits = new FileInfoToShow();
                            fits.resolutex = img.Width;
                            fits.resolutey = img.Height;
                            // Min and max both start at the first sample, so the else-if is
                            // enough: no value can be below the current minimum and above the
                            // current maximum at once. For temps {30.5, 20, 41} the loop ends with
                            // mintemp 20 and maxtemp 41.
                            fits.maxtemp = fits.mintemp = temps[0];
                            foreach (var item in temps)
                            {
                                if (item < fits.mintemp)
                                {
                                    fits.mintemp = item;
                                }
                                else if (item > fits.maxtemp)
                                {
                                    fits.maxtemp = item;
                                }
                            }
                            // The SDK values are handled as Celsius; they are converted only when
                            // the configured unit is not "℃", with "K" giving Kelvin and any other
                            // unit string giving Fahrenheit.
                            if (!"℃".Equals(COMMON.m_TempUnit))
                            {
                                if ("K".Equals(COMMON.m_TempUnit))
                                {
                                    fits.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, fits.maxtemp);
                                    fits.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, fits.mintemp);
                                }
                                else
                                {
                                    fits.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, fits.maxtemp);
                                    fits.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, fits.mintemp);
                                }
                            }
                            FileInfoWithIcon fii2 = new FileInfoWithIcon(p, img, fits);
                            // gpsList gets one longitude/latitude pair for each file that produced
                            // a thumbnail with data, in list order; ShowFilesInListView clears it
                            // before each new folder.
                            this.gpsList.Add(new double[] { fits.longitude, fits.latitude });
                            // Invoke runs myAddListViewUI on the UI thread and waits for it to
                            // finish, so the list controls are only touched there; DoEvents
                            // follows each added item.
                            this.Invoke(myAddListViewUI, new object[] { fii2 });
                            Application.DoEvents();

                        }
                        else
                        {
                            // The SDK knows the type but gave no image, so the file is still
                            // listed, without thumbnail data or a gpsList entry.
                            FileInfoWithIcon fii2 = new FileInfoWithIcon(p);
                            this.Invoke(myAddListViewUI, new object[] { fii2 });
                            Application.DoEvents();
                        }
                    }
                    else if (IRAnalysis.IRAInterface.ReadFile(p, out img, out fits) == 0 && img != null)
                    {
                        // ReadFile returned 0 with an image; its temperatures are converted the
                        // same way as in the SDK path above, from Celsius to K or ℉ as configured.
                        if (!"℃".Equals(COMMON.m_TempUnit))
                        {
                            if ("K".Equals(COMMON.m_TempUnit))
                            {
                                fits.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, fits.maxtemp);
                                fits.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, fits.mintemp);
                            }
                            else
                            {
                                fits.maxtemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, fits.maxtemp);
                                fits.mintemp = TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, fits.mintemp);
                            }
                        }
                        FileInfoWithIcon fii2 = new FileInfoWithIcon(p, img, fits);
                        this.gpsList.Add(new double[] { fits.longitude, fits.latitude });
                        this.Invoke(myAddListViewUI, new object[] { fii2 });
                        Application.DoEvents();
                    }
                    else
                    {
                        FileInfoWithIcon fii2 = new FileInfoWithIcon(p);
                        this.Invoke(myAddListViewUI, new object[] { fii2 });
                        Application.DoEvents();
                    }
                }
                else if (is_localTiffDir && ext == ".tif")
                {
                    // This branch is only taken while the ftpLocalPath node is selected; in other
                    // folders a .tif file falls through to the extension-list test at the end of
                    // the loop.
                    IntPtr h_Tiff = TiffextDll.TiffextApi.TIFFdytOpen(p, "r");
                    Console.WriteLine("=====" + TiffextDll.TiffextApi.TIFF_validTIFFTag(h_Tiff).ToString() + TiffextDll.TiffextApi.TIFF_getVersion(h_Tiff).ToString());

                    // Only a file with a non-zero handle, a valid tag and a version equal to
                    // rallefenTifVersion or "12000" gets a thumbnail with data. Any other .tif is
                    // listed with a plain file icon.
                    if (
                        h_Tiff == IntPtr.Zero || 
                        !TiffextDll.TiffextApi.TIFF_validTIFFTag(h_Tiff) ||
                        (!rallefenTifVersion.Equals(TiffextDll.TiffextApi.TIFF_getVersion(h_Tiff).ToString())
                        && !"12000".Equals(TiffextDll.TiffextApi.TIFF_getVersion(h_Tiff).ToString()))
                        )
                    {
                        FileInfoWithIcon fii2 = new FileInfoWithIcon(p);
                        this.Invoke(myAddListViewUI, new object[] { fii2 });
                        Application.DoEvents();
                    }
                    else
                    {
                        TiffextDll.TiffextApi.tiffFRAMEINFO tiffFrameInfo = new TiffextDll.TiffextApi.tiffFRAMEINFO();
                        fits = new FileInfoToShow();

                        // Each native read follows the same pattern: allocate an unmanaged buffer
                        // the size of the struct, let the DLL fill it, copy it into the managed
                        // struct with PtrToStructure, then free the buffer at once.
                        IntPtr ptr_tiffFRAMEINFO = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffFRAMEINFO)));
                        TiffextDll.TiffextApi.TIFF_readCurrentFrameInfo(h_Tiff, ptr_tiffFRAMEINFO);
                        tiffFrameInfo = (TiffextDll.TiffextApi.tiffFRAMEINFO)Marshal.PtrToStructure(ptr_tiffFRAMEINFO, typeof(TiffextDll.TiffextApi.tiffFRAMEINFO));
                        Marshal.FreeHGlobal(ptr_tiffFRAMEINFO);

                        // The resolution comes from the current frame, before the handle is moved
                        // on to the next frame further down.
                        fits.resolutex = (int)tiffFrameInfo.imagewidth;//读写平台
                        fits.resolutey = (int)tiffFrameInfo.imageheight;//读写平台

                        TiffextDll.TiffextApi.tiffCOVERFRAMEINFO tiffCoverFrameInfo = new TiffextDll.TiffextApi.tiffCOVERFRAMEINFO();
                        IntPtr ptr_tiffCOVERFRAMEINFO = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffCOVERFRAMEINFO)));
                        TiffextDll.TiffextApi.TIFF_readCoverFrameInfo(h_Tiff, ptr_tiffCOVERFRAMEINFO);
                        tiffCoverFrameInfo = (TiffextDll.TiffextApi.tiffCOVERFRAMEINFO)Marshal.PtrToStructure(ptr_tiffCOVERFRAMEINFO, typeof(TiffextDll.TiffextApi.tiffCOVERFRAMEINFO));
                        Marshal.FreeHGlobal(ptr_tiffCOVERFRAMEINFO);

                        // Name, times and size come from the file system, not from the TIFF tags.
                        FileInfo fileInfo = new FileInfo(p);
                        fits.filename = fileInfo.Name;//读写平台
                        fits.createtime = fileInfo.CreationTime;//读写平台
                        fits.modifytime = fileInfo.LastWriteTime;//读写平台
                        fits.size = fileInfo.Length;//读写平台

                        fits.picshoottime = Convert.ToDateTime(tiffCoverFrameInfo.datetime);//读写平台

                        TiffextDll.TiffextApi.tiffGPSINFO tiffGPSINFO = new TiffextDll.TiffextApi.tiffGPSINFO();
                        IntPtr ptr_tiffGPSINFO = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffGPSINFO)));
                        TiffextDll.TiffextApi.TIFF_readGPSInfo(h_Tiff, ptr_tiffGPSINFO);
                        tiffGPSINFO = (TiffextDll.TiffextApi.tiffGPSINFO)Marshal.PtrToStructure(ptr_tiffGPSINFO, typeof(TiffextDll.TiffextApi.tiffGPSINFO));
                        Marshal.FreeHGlobal(ptr_tiffGPSINFO);

                        // These coordinates also go into gpsList once the item is added.
                        fits.longitude = Convert.ToDouble(tiffGPSINFO.longitute);//读写平台
                        fits.latitude = Convert.ToDouble(tiffGPSINFO.latitute);//读写平台
                        fits.altitude = Convert.ToDouble(tiffGPSINFO.altitude);//读写平台

                        TiffextDll.TiffextApi.tiffIRFRAMEINFO tiffIRFrameInfo = new TiffextDll.TiffextApi.tiffIRFRAMEINFO();
                        // TIFF_nextFrame is called before the temperature read, so the temperature
                        // data comes from the frame after the one whose info was read above;
                        // moving these calls changes which frame is read.
                        TiffextDll.TiffextApi.TIFF_nextFrame(h_Tiff);
                        IntPtr ptr_tiffIRFRAMEINFO = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TiffextDll.TiffextApi.tiffIRFRAMEINFO)));
                        TiffextDll.TiffextApi.TIFF_readTemperatureData(h_Tiff, ptr_tiffIRFRAMEINFO);
                        tiffIRFrameInfo = (TiffextDll.TiffextApi.tiffIRFRAMEINFO)Marshal.PtrToStructure(ptr_tiffIRFRAMEINFO, typeof(TiffextDll.TiffextApi.tiffIRFRAMEINFO));
                        Marshal.FreeHGlobal(ptr_tiffIRFRAMEINFO);

                        fits.tempUnit = tiffIRFrameInfo.temperatureunit;

                        //温度及单位的转换
                        if ((fits.tempUnit == 1 && "℃".Equals(COMMON.m_TempUnit))
                            || (fits.tempUnit == 2 && "℉".Equals(COMMON.m_TempUnit))
                            || (fits.tempUnit == 3 && "K".Equals(COMMON.m_TempUnit)))
                        {
                            // The file's unit already equals the configured unit, so max and min
                            // are copied without conversion.
                            fits.maxtemp = (float)tiffIRFrameInfo.temperaturemax;//读写平台
                            fits.mintemp = (float)tiffIRFrameInfo.temperaturemin;
                        }
                        else
                        {
                            // Units differ: the case picks the file's unit and the inner test
                            // picks the target, so any configured unit other than the one tested
                            // falls to the else. Example: unit 2 (℉) with "K" configured gives
                            // F_TO_K. A unit code outside 1 to 3 matches no case and leaves
                            // maxtemp and mintemp as new FileInfoToShow set them.
                            switch (fits.tempUnit)
                            {
                                case 1://℃
                                    {
                                        if ("℉".Equals(COMMON.m_TempUnit))
                                        {
                                            fits.maxtemp = this.TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, (float)tiffIRFrameInfo.temperaturemax);
                                            fits.mintemp = this.TempConversion(TEMP_UNIT_CONVERSION.C_TO_F, (float)tiffIRFrameInfo.temperaturemin);
                                        }
                                        else
                                        {
                                            fits.maxtemp = this.TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, (float)tiffIRFrameInfo.temperaturemax);
                                            fits.mintemp = this.TempConversion(TEMP_UNIT_CONVERSION.C_TO_K, (float)tiffIRFrameInfo.temperaturemin);
                                        }
                                    }
                                    break;
                                case 2:// ℉
                                    {
                                        if ("℃".Equals(COMMON.m_TempUnit))
                                        {
                                            fits.maxtemp = this.TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, (float)tiffIRFrameInfo.temperaturemax);
                                            fits.mintemp = this.TempConversion(TEMP_UNIT_CONVERSION.F_TO_C, (float)tiffIRFrameInfo.temperaturemin);
                                        }
                                        else
                                        {
                                            fits.maxtemp = this.TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, (float)tiffIRFrameInfo.temperaturemax);
                                            fits.mintemp = this.TempConversion(TEMP_UNIT_CONVERSION.F_TO_K, (float)tiffIRFrameInfo.temperaturemin);
                                        }
                                    }
                                    break;
                                case 3://K
                                    {
                                        if ("℃".Equals(COMMON.m_TempUnit))
                                        {
                                            fits.maxtemp = this.TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, (float)tiffIRFrameInfo.temperaturemax);
                                            fits.mintemp = this.TempConversion(TEMP_UNIT_CONVERSION.K_TO_C, (float)tiffIRFrameInfo.temperaturemin);
                                        }
                                        else
                                        {
                                            fits.maxtemp = this.TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, (float)tiffIRFrameInfo.temperaturemax);
                                            fits.mintemp = this.TempConversion(TEMP_UNIT_CONVERSION.K_TO_F, (float)tiffIRFrameInfo.temperaturemin);
                                        }
                                    }
                                    break;
                            }

                        }

                        // The open TIFF handle is passed to FileInfoWithIcon and stays open
                        // through the Invoke below, which waits for the UI thread; TIFFdytClose
                        // runs only after both.
                        FileInfoWithIcon fii2 = new FileInfoWithIcon(p, h_Tiff, fits);
                        this.gpsList.Add(new double[] { fits.longitude, fits.latitude });
                        this.Invoke(myAddListViewUI, new object[] { fii2 });
                        Application.DoEvents();
                        TiffextDll.TiffextApi.TIFFdytClose(h_Tiff);
                    }
                }
                else if (COMMON.m_imgExtentions.Contains(ext) || COMMON.m_srtExtentions.Contains(ext))
                {//导入其他类型的图片文件类型
                    // Other image types and srt files get a plain icon with no temperature data.
                    FileInfoWithIcon fii2 = new FileInfoWithIcon(p);
                    this.Invoke(myAddListViewUI, new object[] { fii2 });
                    Application.DoEvents();
                }
            }
            // Forces one collection after every file in the folder has been handled.
            GC.Collect();
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="message">提示信息</param>
        /// <param name="type">提示框类型 0:一般提示，1:警告提示，2:错误提示</param>
        private void HintMessage(String message, int type = 0)
        {

        }

        /// <summary>
        /// 加载本地资源
        /// </summary>
        private void LoadResources()
        {
            // Each resource name is the assembly's simple name followed by ".resources." and the
            // file name; GetManifestResourceStream returns null for a name that is not embedded,
            // so renaming the assembly or a resource breaks these loads.
            System.Reflection.Assembly Ass = System.Reflection.Assembly.GetExecutingAssembly();
            String NameSpace = Ass.GetName().Name.ToString();

            COMMON.m_icon_unknownfile_big = new System.Drawing.Icon(Ass.GetManifestResourceStream(NameSpace + ".resources.unknownfile.ico"));
            COMMON.m_icon_srtfile = new Icon(Ass.GetManifestResourceStream(NameSpace + ".resources.GPSFILE.ico"));
            COMMON.m_bitmap_playvidoe = new Bitmap(Ass.GetManifestResourceStream(NameSpace + ".resources.playvideo.png"));
            // Black pixels of the play-video bitmap become transparent.
            COMMON.m_bitmap_playvidoe.MakeTransparent(Color.Black);
            COMMON.m_bitmap_mergeFile = new Bitmap(Ass.GetManifestResourceStream(NameSpace + ".resources.mergeFile.png"));
            COMMON.m_bitmap_openFile = new Bitmap(Ass.GetManifestResourceStream(NameSpace + ".resources.openFile.png"));
            COMMON.m_bitmap_TabControlBack = new Bitmap(Ass.GetManifestResourceStream(NameSpace + ".resources.tab_back.png"));
            // imageres.ico is loaded as a Bitmap, not an Icon; it becomes image 0 of the tree
            // image list in MainFormAT_Shown.
            COMMON.m_bitmap_TreeStyle = new Bitmap(Ass.GetManifestResourceStream(NameSpace + ".resources.imageres.ico"));
            // taskImg and fileImg become images 1 and 2 of that same list.
            COMMON.m_bitmap_taskImg = new Bitmap(Ass.GetManifestResourceStream(NameSpace + ".resources.taskImg.png"));
            COMMON.m_bitmap_fileImg = new Bitmap(Ass.GetManifestResourceStream(NameSpace + ".resources.fileImg.png"));
        }

        /// <summary>
        /// 读取初始化INI文件
        /// </summary>
        private void ReadInitFile()
        {
            // Settings come from ThermalPipeLine.exe.Config in the startup folder, opened through
            // an explicit file map instead of the running executable's own config; each setting
            // below is read in its own try block, so one bad entry leaves the others to load.
            string exeConfigFile = string.Format("{0}\\ThermalPipeLine.exe.Config", Application.StartupPath);
            System.Configuration.ExeConfigurationFileMap map
                = new System.Configuration.ExeConfigurationFileMap();
            map.ExeConfigFilename = exeConfigFile;

            m_config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, System.Configuration.ConfigurationUserLevel.None);
            System.Configuration.KeyValueConfigurationElement kve;

            #region 读取数据存储位置参数
            try
            {
                kve = m_config.AppSettings.Settings["DataPath"];
                // A missing DataPath key uses the startup folder itself, while a single path that
                // does not exist uses StartupPath\Data instead.
                if (kve == null)
                {
                    COMMON.m_DataDir = Application.StartupPath;
                }
                else
                {
                    String path = kve.Value;
                    // A semicolon-separated list keeps only the entries that exist as directories,
                    // joined again with ';' in the same order. For "A;B;C" with B missing the
                    // result is "A;C"; if none exist, StartupPath\Data is used. LoadTestTree later
                    // splits this same string.
                    if (path.IndexOf(";") != -1)
                    {
                        COMMON.m_DataDir = "";
                        string[] path_array = path.Split(';');
                        for (int i = 0; i < path_array.Length; i++)
                        {
                            if (System.IO.Directory.Exists(path_array[i]))
                            {
                                // The first existing entry starts the string, so the result has no
                                // leading ';'.
                                if ("".Equals(COMMON.m_DataDir))
                                {
                                    COMMON.m_DataDir = path_array[i];
                                    continue;
                                }
                                COMMON.m_DataDir = COMMON.m_DataDir + ";" + path_array[i];

                            }
                        }
                        if ("".Equals(COMMON.m_DataDir))
                        {
                            COMMON.m_DataDir = Application.StartupPath + "\\Data";
                        }
                    }
                    else if (System.IO.Directory.Exists(kve.Value))
                    {
                        COMMON.m_DataDir = kve.Value;
                    }
                    else
                    {
                        COMMON.m_DataDir = Application.StartupPath + "\\Data";
                    }
                }
            }
            catch (System.Exception ex)
            {
                COMMON.m_DataDir = Application.StartupPath + "\\Data";
                this.HintMessage("读取INI文件的数据存储位置参数出错：" + ex.Message);
            }
            // A missing data directory is created; a failure goes to HintMessage and startup
            // continues.
            if (!Directory.Exists(COMMON.m_DataDir))
            {
                try
                {
                    Directory.CreateDirectory(COMMON.m_DataDir);
                }
                catch
                {
                    this.HintMessage("创建数据目录失败!");
                }
            }
            #endregion

            #region 读取地图存储位置参数
            try
            {
                kve = m_config.AppSettings.Settings["MapPath"];
                // MapPath follows the same rule: key absent gives StartupPath, an existing folder
                // is used as given, anything else gives StartupPath\Map.
                if (kve == null)
                {
                    COMMON.m_MapDir = Application.StartupPath;
                }
                else if (System.IO.Directory.Exists(kve.Value))
                {
                    COMMON.m_MapDir = kve.Value;
                }
                else
                {
                    COMMON.m_MapDir = Application.StartupPath + "\\Map";
                }
            }
            catch (System.Exception ex)
            {
                COMMON.m_DataDir = Application.StartupPath + "\\Map";
                this.HintMessage("读取INI文件的地图存储位置参数出错：" + ex.Message);
            }
            #endregion

            #region 读取默认地图参数
            try
            {
                kve = m_config.AppSettings.Settings["DefaultMap"];
                // DefaultMap is only overwritten when the key exists; otherwise m_DefaultMap keeps
                // the value it already had.
                if (kve != null)
                {
                    COMMON.m_DefaultMap = kve.Value;
                }
            }
            catch (System.Exception ex)
            {
                this.HintMessage("读取INI文件的默认地图参数出错：" + ex.Message);
            }
            #endregion

            #region 读取星系类别地图参数
            try
            {
                kve = m_config.AppSettings.Settings["AtalsType"];
                if (kve != null)
                {
                    // atalsType is handed to ImageFilterForm in MenuItemTreeviewFilter_Click; an
                    // absent or unreadable key gives "".
                    atalsType = kve.Value;
                }
                else
                {
                    atalsType = "";
                }
            }
            catch (System.Exception ex)
            {
                atalsType = "";
                this.HintMessage("读取INI文件的默认地图参数出错：" + ex.Message);
            }
            #endregion

            #region 读取温度单位
            try
            {
                kve = m_config.AppSettings.Settings["TempUnit"];
                if (kve != null)
                {
                    // The value is stored as written; code in this file compares it exactly with
                    // "℃", "K" and "℉", and the default is "℃".
                    COMMON.m_TempUnit = kve.Value;
                }
                else
                {
                    COMMON.m_TempUnit = "℃";
                }
            }
            catch (System.Exception ex)
            {
                COMMON.m_TempUnit = "℃";
                this.HintMessage("读取INI文件的温度单位出错：" + ex.Message);
            }
            #endregion

            #region 读取语言区域设置
            try
            {
                kve = m_config.AppSettings.Settings["Language"];
                if (kve != null)
                {
                    // Language falls back to "zh" when absent or unreadable.
                    COMMON.m_Language = kve.Value;
                }
                else
                {
                    COMMON.m_Language = "zh";
                }
            }
            catch (System.Exception ex)
            {
                COMMON.m_Language = "zh";
                this.HintMessage("读取INI文件的温度单位出错：" + ex.Message);
            }
            #endregion
            try
            {
                kve = m_config.AppSettings.Settings["DataServer"];//文件列表展示方式的控制,0为只展示本地文件，1 本地FTP文件混合展示,2 索引FTP文件
                if (kve != null)
                {
                    // Only set when the key exists; no default is assigned here.
                    COMMON.m_DataServer = kve.Value;
                }
            }
            catch (System.Exception ex)
            {
                this.HintMessage("读取INI文件的数据服务器参数出错：" + ex.Message);
            }
            #region 读取所配置的ftp服务器路径

            try
            {
                kve = m_config.AppSettings.Settings["DownloadServerPath"];
                if (kve != null)
                {
                    // Stored in m_serverPath only when the key exists.
                    COMMON.m_serverPath = kve.Value;
                }
            }
            catch (System.Exception ex)
            {
                this.HintMessage("读取INI文件的数据服务器参数出错：" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// 读取注册信息
        /// </summary>
        /// <returns></returns>
        private bool ReadRegistInfo()
        {
            try
            {
                // license.txt is read from the startup folder as ASCII.
                string filename = string.Format("{0}\\license.txt", Application.StartupPath);
                StreamReader sr = new StreamReader(filename, Encoding.ASCII);
                string[] content = new string[2];
                int i = 0;
                string line;
                // The do-while stores lines until two have been read or ReadLine returns null at
                // end of file; the first line is taken as machine code, the second as
                // registration.
                do
                {
                    content[i++] = line = sr.ReadLine();
                }
                while (line != null && i < 2);
                COMMON.m_MachineCode = content[0];
                COMMON.m_Registration = content[1];
                // Returns true only when the registration line is not the empty string; every
                // other path ends in false.
                if (COMMON.m_Registration != "")
                    return true;

            }
            catch (IOException e)
            {
                // Only IOException is caught; FileNotFoundException and DirectoryNotFoundException
                // derive from it, so a missing license file also yields false.
                Console.WriteLine(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// 主界面显示完成B
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainFormAT_Shown(object sender, EventArgs e)
        {
            // p_regok is stored at the current index, the index is advanced and wrapped to 0 when
            // it reaches p_reginfolen, and p_timeok is stored at the new index. With p_irandom 3
            // and p_reginfolen 4, p_regok goes to slot 3, the index becomes 4 and wraps to 0, and
            // p_timeok goes to slot 0.
            p_reginfo[p_irandom++] = p_regok;
            p_irandom = p_irandom >= p_reginfolen ? 0 : p_irandom;
            p_reginfo[p_irandom] = p_timeok;
            //调用载入树的方法显示文件目录
            LoadTestTree();
            //加载树图标
            Image style = COMMON.m_bitmap_TreeStyle;
            Image tftpImage = COMMON.m_bitmap_taskImg;
            Image tfileImage = COMMON.m_bitmap_fileImg;
            // Index order matters: image 0 is the folder style used by every node built in
            // LoadTestTree and GetLocalTreeView, followed by the task and file images.
            ImageList images = new ImageList();
            images.Images.Add(style);
            images.Images.Add(tftpImage);
            images.Images.Add(tfileImage);
            // The custom tree's arrowImageList takes the merge and open images, in that order.
            ImageList aImages = new ImageList();
            //加载树左侧箭头
            Image shang1 = COMMON.m_bitmap_mergeFile;
            Image xia1 = COMMON.m_bitmap_openFile;
            aImages.Images.Add(shang1);
            aImages.Images.Add(xia1);
            treeViewLocal.arrowImageList = aImages;
            treeViewLocal.ImageList = images;
            // The timer interval comes from the index: 0 gives 10000 ms, any other value gives
            // that many seconds. Continuing the example, index 0 gives 10 s; index 2 would give
            // 2000 ms.
            this.timerReg.Interval = p_irandom == 0 ? 10000 : 1000 * p_irandom;
            this.timerReg.Enabled = true;
        }
        /// <summary>
        /// 获取本地载入文件类别数据
        /// </summary>
        private void LoadTestTree()
        {
            // path_list is filled only when m_DataDir contains ';', dropping duplicates and
            // keeping first-seen order; with a single data directory it stays empty and the tree
            // gets only the ftpLocalPath node.
            path_list = new List<string>();
            TreeNode root;
            if (COMMON.m_DataDir.IndexOf(";") != -1)
            {
                string[] path_array = COMMON.m_DataDir.Split(';');
                for (int i = 0; i < path_array.Length; i++)
                {
                    if (i == 0)
                    {
                        path_list.Add(path_array[i]);
                    }
                    else if (!path_list.Contains(path_array[i]))
                    {
                        path_list.Add(path_array[i]);
                    }
                }
            }
            // The ftpLocalPath node gets no children here; treeViewLocal_AfterSelect recognises it
            // by comparing FullPath with ftpLocalPath. Top-level nodes have an empty Name, which
            // MenuItemTreeviewFilter_Click relies on.
            root = new TreeNode(ftpLocalPath);
            root.ImageIndex = 0;
            treeViewLocal.Nodes.Add(root);
            foreach (string p in path_list)
            {
                // Each data directory becomes a top-level node whose text is its full path, so a
                // child's FullPath (node texts joined with the tree's path separator, a backslash
                // by default) rebuilds the real directory path.
                TreeNode rootn = new TreeNode(p);
                rootn.ImageIndex = 0;
                treeViewLocal.Nodes.Add(rootn);
                GetLocalTreeView(p, rootn);
            }
        }

        //载入树目录数据获取
        private void GetLocalTreeView(string path, TreeNode node)
        {
            // Recurses through every subdirectory depth first, adding nodes in the order
            // GetDirectories returns them.
            string[] dirs = Directory.GetDirectories(path);
            foreach (string d in dirs)
            {
                // The node text is the last path segment, for "C:\Data\Line1" it is "Line1", with
                // image and selected image 0; Name keeps the full path for the filter dialog.
                TreeNode node2 = new TreeNode(d.Substring(d.LastIndexOf("\\") + 1, d.Length - d.LastIndexOf("\\") - 1), 0, 0);
                node2.Name = d;
                node.Nodes.Add(node2);
                GetLocalTreeView(d, node2);
            }
        }
        /// <summary>
        /// 返回选中树目录下所有文件目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewLocal_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Both temperature tool items are unchecked whenever another folder is chosen.
            if (temp_differ.Checked)
            {
                temp_differ.Checked = false;
            }
            if (temp_section.Checked)
            {
                temp_section.Checked = false;
            }
            // A running tftpThread is aborted before the list is refilled.
            if (tftpThread != null && tftpThread.IsAlive)
            {
                tftpThread.Abort();
                tftpThread = null;
            }
            // When the list was showing server items, the items and their image list are saved
            // into arryViewItem and tftpImages before ShowFilesInListView clears them.
            if (is_ftp_items)//主页面显示的是ftp服务器的目录
            {
                is_ftp_items = false;
                if (arryViewItem != null)
                {
                    arryViewItem = null;
                }
                arryViewItem = new ListViewItem[myListView.Items.Count];
                tftpImages = myListView.LargeImageList;
                myListView.Items.CopyTo(arryViewItem, 0);

            }
            // For nodes built by LoadTestTree, FullPath is the real folder path; m_curPath is then
            // used by the open, cut, copy and paste handlers.
            COMMON.m_curPath = e.Node.FullPath;
            // Only the ftpLocalPath node enables the .tif branch of addListViewThread and makes
            // MenuItemOpen_Click use OpenTifFile.
            if (this.ftpLocalPath.Equals(COMMON.m_curPath))
            {//根目录为加工目录
                is_localTiffDir = true;
            }
            else
            {
                is_localTiffDir = false;//不是根目录不显示tift文件
            }
            this.tabControlFileInfo.Visible = false;
            ShowFilesInListView(COMMON.m_curPath);//显示文件目录
        }
        /// <summary>
        /// 在ListView视图中显示文件
        /// </summary>
        /// <param name="path">文件路径</param>
        private void ShowFilesInListView(string path)
        {
            refreshedaftertimerenabled = true;
            // A missing folder is created first; GetFiles then lists only the files directly in
            // this folder, not in its subfolders.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string[] files = Directory.GetFiles(path);
            this.myListView.Items.Clear();
            // Each refresh gets a fresh image list with thumbnail size iconMaxWidth by
            // iconMaxHeight, dropping the previous folder's thumbnails.
            this.myListView.LargeImageList = new ImageList();
            this.myListView.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            this.listViewCount = 0;
            this.StatusLabel.Text = this.listViewCount.ToString();

            #region 中断原有读取缩略图的线程

            // The previous loader is aborted so only one thread adds items to the list.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }

            #endregion

            // gpsList is cleared before the new thread starts, since that thread appends to it.
            gpsList.Clear();
            m_ListViewThread = new Thread(new ParameterizedThreadStart(addListViewThread));
            m_ListViewThread.Start(files);
        }
        private void MainFormAT_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The loader thread is aborted when the form closes so it stops invoking onto the
            // form.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
        }
        private void MenuItemTreeviewFilter_Click(object sender, EventArgs e)
        {
            // Works only in local mode, on the selected tree node.
            if (!"server".Equals(this.fileViewSource))
            {
                TreeNode node = this.treeViewLocal.SelectedNode;
                if (node == null)
                {
                    return;
                }
                ImageFilterForm imgFilter;
                // Top-level nodes have an empty Name and carry their path in Text; subfolder nodes
                // carry the full path in Name, so the dialog gets a directory path either way.
                if ("".Equals(node.Name))
                {
                    imgFilter = new ImageFilterForm(node.Text, this.atalsType, COMMON.m_TempUnit);
                }
                else
                {
                    imgFilter = new ImageFilterForm(node.Name, this.atalsType, COMMON.m_TempUnit);
                }
                // The dialog is modal and disposed as soon as it closes.
                imgFilter.ShowDialog();
                imgFilter.Dispose();
                imgFilter = null;
            }
        }
        private void treeViewLocal_MouseUp(object sender, MouseEventArgs e)
        {
            TreeView tv = sender as TreeView;
            Point p = tv.PointToClient(Cursor.Position);
            TreeNode tn2 = tv.HitTest(p.X, p.Y).Node;
        }
        private void MenuItemOpen_Click(object sender, EventArgs e)
        {
            if (!"server".Equals(this.fileViewSource))
            {
                // With nothing selected, a file dialog picks the file instead.
                if (this.myListView.SelectedItems.Count == 0)
                {
                    OpenFileDialog openFD = new OpenFileDialog();
                    openFD.CheckFileExists = true;
                    openFD.CheckPathExists = true;
                    openFD.Filter = "热图文件(*.jpg,*.fff,*.lcd,*.jpeg)|*.jpg;*.fff;*.lcd;*.jpeg|视频(*.mov,*.mpg,*.mp4,*.avi)|*.mov;*.mpg;*.mp4;*.avi";
                    if (DialogResult.OK == openFD.ShowDialog() && openFD.FileName != "")
                    {
                        // The extension decides the type: m_imgExtentions gives IMG,
                        // m_movExtentions gives MOV, anything else GPS, which OpenOneFile ignores.
                        string ext = Path.GetExtension(openFD.FileName).ToLower();
                        FileTypeAT type;
                        if (COMMON.m_imgExtentions.Contains(ext))
                        {
                            type = FileTypeAT.IMG;
                        }
                        else if (COMMON.m_movExtentions.Contains(ext))
                        {
                            type = FileTypeAT.MOV;
                        }
                        else
                        {
                            type = FileTypeAT.GPS;
                        }
                        this.OpenOneFile(type, openFD.FileName);
                        return;
                    }
                    return;
                }
                else
                {
                    // With several items selected only the last one in SelectedItems is opened;
                    // its Tag holds the FileTypeAT and its text is joined to m_curPath to form the
                    // path.
                    ListViewItem lvItem = this.myListView.SelectedItems[this.myListView.SelectedItems.Count - 1];
                    FileTypeAT type = (FileTypeAT)lvItem.Tag;
                    if (is_localTiffDir)
                    {
                        this.OpenTifFile(type, COMMON.m_curPath + @"\" + lvItem.Text);

                    }
                    else
                    {
                        this.OpenOneFile(type, COMMON.m_curPath + @"\" + lvItem.Text);
                    }
                }
            }
        }
        /// <summary>
        /// 打开选中文件
        /// </summary>
        /// <param name="type">文件类型</param>
        /// <param name="filename">文件路径</param>
        private void OpenOneFile(FileTypeAT type, string filename)
        {
            // IMG and MOV each open a non-modal window; any other type does nothing.
            switch (type)
            {
                #region 显示热图
                case FileTypeAT.IMG:
                    {
                        IRAnalysis.IRAnalysisForm OneForm = new IRAnalysis.IRAnalysisForm(filename, COMMON.m_TempUnit);

                        // The form is shown only when its constructor set is_show; otherwise it is
                        // disposed at once.
                        if (OneForm.is_show)
                        {
                            OneForm.Show();
                        }
                        else
                        {
                            OneForm.Dispose();
                        }
                    }
                    break;
                #endregion

                #region 显示视频
                case FileTypeAT.MOV:
                    ComprehensiveAnalysis.VLCSingleForm form = new ComprehensiveAnalysis.VLCSingleForm(filename);
                    form.Show();
                    break;
                #endregion

                default:
                    break;
            }

        }
        /// <summary>
        /// 打开选中视频类型的TIFF格式文件
        /// </summary>
        /// <param name="type">文件类型</param>
        /// <param name="fileName">文件路径</param>
        private void OpenTifFile(FileTypeAT type, string fileName)
        {
            // Only IMG is handled; is_init is cleared after the window is shown.
            switch (type)
            {
                #region 显示热图

                case FileTypeAT.IMG:
                    {

                        IRAnalysisFormTif irForm = new IRAnalysisFormTif(fileName, COMMON.m_TempUnit);
                        irForm.Show();
                        irForm.is_init = false;


                    }
                    break;
                #endregion

            }
        }

        private void MenuItemCut_Click(object sender, EventArgs e)
        {
            // In server mode mShowMsg is shown and nothing is placed on the clipboard.
            if ("server".Equals(this.fileViewSource))
            {
                this.mShowMsg();
                return;
            }
            if (this.myListView.SelectedItems.Count != 0)
            {
                // Full paths are built from m_curPath and each item's text and passed with cut set
                // to true.
                List<string> files = new List<string>();
                foreach (ListViewItem item in this.myListView.SelectedItems)
                {
                    files.Add(COMMON.m_curPath + @"\" + item.Text);
                }
                CopyToClipboard(files.ToArray(), true);
            }
        }
        /// <summary>
        /// 复制选中文件到剪切板
        /// </summary>
        /// <param name="files"></param>
        /// <param name="cut"></param>
        private void CopyToClipboard(string[] files, bool cut)
        {

            if (files == null)
                return;
            // The file list goes on the clipboard as FileDrop plus a "Preferred DropEffect" entry,
            // the four-byte little-endian value the shell reads when pasting.
            IDataObject data = new DataObject(DataFormats.FileDrop, files);
            // For cut the value is 2 (Move), for copy 5 (Copy 1 plus Link 4), matching the
            // DragDropEffects values; MenuItemPaste_Click reads back only the first byte.
            MemoryStream dropEffect = new MemoryStream(4);
            //文件处理方式
            byte[] mem = new byte[] { (byte)(cut ? 2 : 5), 0, 0, 0 };

            dropEffect.Write(mem, 0, mem.Length);
            data.SetData("Preferred DropEffect", dropEffect);

            // Without a second argument, SetDataObject does not keep the data on the clipboard
            // after the application exits.
            Clipboard.SetDataObject(data);
        }

        private void MenuItemCopy_Click(object sender, EventArgs e)
        {
            if ("server".Equals(this.fileViewSource))
            {
                this.mShowMsg();
                return;
            }
            if (this.myListView.SelectedItems.Count != 0)
            {
                // Same as cut, but with cut set to false.
                List<string> files = new List<string>();
                foreach (ListViewItem item in this.myListView.SelectedItems)
                {
                    files.Add(COMMON.m_curPath + @"\" + item.Text);
                }
                CopyToClipboard(files.ToArray(), false);

            }
        }
        /// <summary>
        /// 粘贴剪切板中的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemPaste_Click(object sender, EventArgs e)
        {
            if ("server".Equals(this.fileViewSource))
            {
                this.mShowMsg();
                return;
            }

            IDataObject data = Clipboard.GetDataObject();
            string[] files;

            // Only file lists are pasted; any other clipboard content is ignored.
            if (data.GetDataPresent(DataFormats.FileDrop))
            {
                files = (string[])data.GetData(DataFormats.FileDrop);
            }
            else
            {
                return;
            }
            DragDropEffects dropEffect;
            // A missing DropEffect counts as Copy. A cut stores 2, which sets the Move bit; a copy
            // stores 5, which has the Copy bit but not the Move bit.
            MemoryStream dropEffects = data.GetData("Preferred DropEffect", true) as MemoryStream;
            dropEffect = dropEffects == null ? DragDropEffects.Copy : (DragDropEffects)dropEffects.ReadByte();
            int i = 0;
            if ((dropEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                foreach (string file in files)
                {
                    // Move skips files that no longer exist or already sit in the current folder.
                    if (File.Exists(file) && Path.GetDirectoryName(file) != BaseForm.COMMON.m_curPath)
                    {
                        string newName = Path.GetFileName(file);
                        // Name clashes get the prefix "剪切" repeatedly until the name is free:
                        // a.jpg becomes 剪切a.jpg, then 剪切剪切a.jpg.
                        while (File.Exists(Path.Combine(BaseForm.COMMON.m_curPath, newName)))
                            newName = "剪切" + newName;
                        try
                        {
                            File.Move(file, Path.Combine(BaseForm.COMMON.m_curPath, newName));
                        }
                        catch (Exception ex)
                        {
                            this.MyMsgBox(this.languageCode, "moveFileFailure", "moveFileTitle", 1, ex.Message);

                        }
                        // i counts every attempted file, failed ones included, and any attempt
                        // triggers the refresh below.
                        i++;
                    }
                }
            }
            else if ((dropEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        string newName = Path.GetFileName(file);
                        // Copy prefixes "复制" the same way, so pasting into the source folder
                        // creates a prefixed duplicate.
                        while (File.Exists(Path.Combine(BaseForm.COMMON.m_curPath, newName)))
                            newName = "复制" + newName;
                        try
                        {
                            File.Copy(file, Path.Combine(BaseForm.COMMON.m_curPath, newName));
                        }
                        catch (Exception ex)
                        {
                            this.MyMsgBox(this.languageCode, "copyFileFailure", "copyFileTitle", 1, ex.Message);
                        }
                        i++;
                    }
                }
            }
            // The clipboard is cleared after each paste, so its contents can be pasted only once,
            // whether copied or cut.
            Clipboard.Clear();
            if (i > 0)
            {
                // The refresh restarts the thumbnail loader for the current folder.
                ShowFilesInListView(BaseForm.COMMON.m_curPath);
            }
        }

        private void MenuItemRename_Click(object sender, EventArgs e)
        {
            if (this.myListView.SelectedItems.Count == 0)
            {
                return;
            }
            // Only the last selected item is edited; BeginEdit starts in-place label editing and
            // needs LabelEdit enabled on the list.
            ListViewItem selectedItem = this.myListView.SelectedItems[this.myListView.SelectedItems.Count - 1];
            selectedItem.Focused = true;
            selectedItem.BeginEdit();
        }

    }
}
