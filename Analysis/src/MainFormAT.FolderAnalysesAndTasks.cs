/*
 * Scans infrared image folders, or the paths shown in the list view, on a worker thread. Each
 * .jpg/.bmp is read through one of two readers, and only images with GPS coordinates are kept;
 * these become time-ordered, numbered FileInfoCompAnalysis records. Menu handlers take the folder
 * from the selected tree node, pick directory or list mode from the menu item's Tag, size a
 * ProgressForm at twice the file count, start the thread and then block on the dialog. Workers
 * report progress to the UI thread through Invoke(myProgressStep): 1 for each stage a kept file
 * passes, 2 for a file skipped outright. A great-circle distance helper sits alongside.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

using GMap.NET.MapProviders;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

using IRAnalysis;
using AnalysisSDKAdapter;

namespace Analysis
{
    public partial class MainFormAT : BaseForm
    {
        //目录模式(dtemp)
        #region
        private List<FileInfoWithIcon> ComprehensiveAnalysisPathDtempOne(string rootpath, bool ifsub)
        {
            // Collects the geotagged thermal images from one folder, and from all its subfolders
            // when ifsub is true. An image counts only if a .txt with the same base name sits
            // beside it, and the first line of that .txt becomes AdditionalMsg. The shared
            // fileViewSource field is set to "client" before any check, so even an empty root path
            // changes it.
            fileViewSource = "client";
            // A null or empty root returns null rather than an empty list; the recursive step
            // below checks for null before merging.
            if (rootpath == null || rootpath == "")
            {
                return null;
            }
            List<FileInfoWithIcon> fileInfoWithIconGroup = new List<FileInfoWithIcon>();

            // Only the top level of rootpath is listed here; deeper folders are reached through
            // the recursion at the end.
            string[] filePaths = Directory.GetFiles(rootpath);
            List<string> filePathsTxt = new List<string>();
            // First pass records directory plus base name for every .txt, so images can be paired
            // in the second pass; for example "D:\scan\p01.txt" is stored as "D:\scan\p01".
            foreach (string filePath in filePaths)
            {
                if (Path.GetExtension(filePath).ToLower() == ".txt")
                {
                    string path = Path.GetDirectoryName(filePath);
                    string filename = Path.GetFileNameWithoutExtension(filePath);
                    // The key carries no extension, so p01.jpg and p01.bmp would both pair with
                    // p01.txt; only the extension is lower-cased, so the base names must match
                    // exactly, including letter case.
                    string pathName = path + "\\" + filename;
                    filePathsTxt.Add(pathName);
                }
            }
            // Second pass walks the same list again, .txt files included; anything that is not an
            // accepted image steps the progress by 2.
            foreach (string filePath in filePaths)
            {
                string expansionName = Path.GetExtension(filePath).ToLower();
                if (expansionName == ".jpg" || expansionName == ".bmp")
                {
                    string path = Path.GetDirectoryName(filePath);
                    string filename = Path.GetFileNameWithoutExtension(filePath);
                    string pathName = path + "\\" + filename;
                    if (filePathsTxt.Contains(pathName))//只有抽音成功时才可以比对
                    {
                        // A result other than FileType.NULL routes the file through SDKAdapter;
                        // otherwise IRAInterface.ReadFile is tried as the second reader.
                        AnalysisSDKAdapter.FileType type = AnalysisSDKAdapter.FileTypeManager.isFileType(filePath);

                        Bitmap imageout = null;
                        FileInfoToShow fileInfoShow = null;
                        if (type != FileType.NULL)
                        {
                            // If GetImg returns false the file adds no entry to the result.
                            if (SDKAdapter.GetImg(filePath, type, ref imageout))
                            {
                                // Starts as an empty array so that, if GetImgTempData supplies
                                // nothing, the length check below still has something to test.
                                float[] imgdatatemp = new float[0];
                                SDKAdapter.GetImgTempData(filePath, type, ref imgdatatemp);

                                fileInfoShow = new FileInfoToShow();
                                fileInfoShow.resolutex = imageout.Width;
                                fileInfoShow.resolutey = imageout.Height;

                                // With no temperature samples the file is counted as skipped (2
                                // units) and the loop moves on without building an entry.
                                if (imgdatatemp.Length == 0)
                                {
                                    this.Invoke(myProgressStep, new object[] { 2 });
                                    continue;
                                }
                                // Seeding both min and max from the first sample lets a single
                                // else-if do the scan, since one value cannot be both below the
                                // minimum and above the maximum. Example: {20.5, 18.0, 25.0}
                                // starts at 20.5/20.5, then 18.0 lowers min and 25.0 raises max,
                                // giving 18.0..25.0.
                                fileInfoShow.maxtemp = fileInfoShow.mintemp = imgdatatemp[0];
                                foreach (float valuetemp in imgdatatemp)
                                {
                                    if (valuetemp < fileInfoShow.mintemp)
                                    {
                                        fileInfoShow.mintemp = valuetemp;
                                    }
                                    else if (valuetemp > fileInfoShow.maxtemp)
                                    {
                                        fileInfoShow.maxtemp = valuetemp;
                                    }
                                }
                                // Bundles the path, bitmap and collected info into the record that
                                // is returned and later fed to the sort methods.
                                FileInfoWithIcon tempFileInfoWithIcon = new FileInfoWithIcon(filePath, imageout, fileInfoShow);

                                // Only images with both latitude and longitude nonzero are kept,
                                // so a point lying exactly on the equator or the prime meridian is
                                // dropped too.
                                if (fileInfoShow.latitude != 0 && fileInfoShow.longitude != 0)
                                {
                                    // The .txt was seen in the first pass. Only its first line is
                                    // read, and SortDtemp later copies that line into dtempMsg.
                                    StreamReader SRtemp = new StreamReader(pathName + ".txt");
                                    string tempsString = SRtemp.ReadLine();
                                    SRtemp.Close();

                                    tempFileInfoWithIcon.AdditionalMsg = tempsString;
                                    // filename is what the sort methods later copy into
                                    // FileInfoCompAnalysis.name and derive shortname from.
                                    tempFileInfoWithIcon.fileInfoShow.filename = filePath;//保存原始路径
                                    fileInfoWithIconGroup.Add(tempFileInfoWithIcon);

                                    // Only 1 unit here; the file's second unit is stepped by the
                                    // sort stage once IconToBmp succeeds.
                                    this.Invoke(myProgressStep, new object[] { 1 });
                                    Application.DoEvents();
                                }
                                else
                                {
                                    this.Invoke(myProgressStep, new object[] { 2 });
                                    Application.DoEvents();
                                }
                            }
                        }
                        else if (IRAInterface.ReadFile(filePath, out imageout, out fileInfoShow) == 0)
                        {

                            // ReadFile returning 0 is taken as success; a successful read that
                            // yields no image adds no entry.
                            if (imageout != null)
                            {
                                FileInfoWithIcon tempFileInfoWithIcon = new FileInfoWithIcon(filePath, imageout, fileInfoShow);

                                // Same geotag rule as the SDK branch, applied to the info that
                                // ReadFile returned.
                                if (tempFileInfoWithIcon.fileInfoShow.latitude != 0 && tempFileInfoWithIcon.fileInfoShow.longitude != 0)
                                {
                                    StreamReader SRtemp = new StreamReader(pathName + ".txt");
                                    string tempsString = SRtemp.ReadLine();
                                    SRtemp.Close();

                                    tempFileInfoWithIcon.AdditionalMsg = tempsString;
                                    tempFileInfoWithIcon.fileInfoShow.filename = filePath;

                                    fileInfoWithIconGroup.Add(tempFileInfoWithIcon);

                                    this.Invoke(myProgressStep, new object[] { 1 });
                                    Application.DoEvents();
                                }
                                else
                                {
                                    this.Invoke(myProgressStep, new object[] { 2 });
                                    Application.DoEvents();
                                }

                            }
                        }
                    }
                    else
                    {
                        // An image with no paired .txt counts as skipped.
                        this.Invoke(myProgressStep, new object[] { 2 });
                        Application.DoEvents();
                    }
                }
                else
                {
                    // Non-image files, including the .txt files themselves, count as skipped.
                    this.Invoke(myProgressStep, new object[] { 2 });
                    Application.DoEvents();
                }
            }

            // Each subfolder is scanned with ifsub true, so the whole tree under rootpath is
            // walked depth-first, and child results are appended after the parent's own files.
            if (ifsub)
            {
                string[] filesd = Directory.GetDirectories(rootpath);
                foreach (string file in filesd)
                {
                    List<FileInfoWithIcon> temResuit = ComprehensiveAnalysisPathDtempOne(file, true);

                    // Both null results (empty path) and empty lists are skipped when merging.
                    if (temResuit != null && temResuit.Count > 0)
                    {
                        fileInfoWithIconGroup.AddRange(temResuit);
                    }
                }
            }
            // For a nonempty rootpath the result is a list, empty when nothing qualifies.
            return fileInfoWithIconGroup;
        }

        /// <summary>
        /// 列表模式
        /// </summary>
        /// <param name="rootpath"></param>
        /// <param name="ifsub"></param>
        /// <param name="filePaths"></param>
        /// <returns></returns>
        private List<FileInfoWithIcon> ComprehensiveAnalysisPathDtempTwo(string rootpath, bool ifsub,string[] filePaths)
        {
            // Same collection as the paired-.txt variant, but with no .txt pairing and no
            // AdditionalMsg. When filePaths is supplied, exactly those paths are processed instead
            // of the folder listing, yet rootpath must still be nonempty or null is returned.
            fileViewSource = "client";
            if (rootpath == null || rootpath == "")
            {
                return null;
            }
            List<FileInfoWithIcon> fileInfoWithIconGroup = new List<FileInfoWithIcon>();

            string[] filePathstemp = null;
            // The supplied list applies only at the top level; the recursion below passes null, so
            // each subfolder lists its own files.
            if (filePaths != null)
            {
                filePathstemp = filePaths;
            }
            else
            {
                filePathstemp = Directory.GetFiles(rootpath);
            }
            
            foreach (string filePath in filePathstemp)
            {
                string expansionName = Path.GetExtension(filePath).ToLower();
                if (expansionName == ".jpg" || expansionName == ".bmp")
                {

                    AnalysisSDKAdapter.FileType type = AnalysisSDKAdapter.FileTypeManager.isFileType(filePath);

                    Bitmap imageout = null;
                    FileInfoToShow fileInfoShow = null;
                    if (type != FileType.NULL)
                    {
                        // When GetImg fails the file adds no entry.
                        if (SDKAdapter.GetImg(filePath, type, ref imageout))
                        {
                            float[] imgdatatemp = new float[0];
                            SDKAdapter.GetImgTempData(filePath, type, ref imgdatatemp);

                            fileInfoShow = new FileInfoToShow();
                            fileInfoShow.resolutex = imageout.Width;
                            fileInfoShow.resolutey = imageout.Height;

                            // Min and max are seeded from the first sample and widened in a single
                            // pass, as in the other collectors.
                            fileInfoShow.maxtemp = fileInfoShow.mintemp = imgdatatemp[0];
                            foreach (float valuetemp in imgdatatemp)
                            {
                                if (valuetemp < fileInfoShow.mintemp)
                                {
                                    fileInfoShow.mintemp = valuetemp;
                                }
                                else if (valuetemp > fileInfoShow.maxtemp)
                                {
                                    fileInfoShow.maxtemp = valuetemp;
                                }
                            }
                            FileInfoWithIcon tempFileInfoWithIcon = new FileInfoWithIcon(filePath, imageout, fileInfoShow);

                            // Only images with both coordinates nonzero are kept; no .txt is read
                            // in this variant.
                            if (fileInfoShow.latitude != 0 && fileInfoShow.longitude != 0)
                            {
                                
                                tempFileInfoWithIcon.fileInfoShow.filename = filePath;
                                fileInfoWithIconGroup.Add(tempFileInfoWithIcon);
                                this.Invoke(myProgressStep, new object[] { 1 });
                                Application.DoEvents();
                            }
                            else
                            {
                                this.Invoke(myProgressStep, new object[] { 2 });
                                Application.DoEvents();
                            }
                        }
                    }
                    else if (IRAnalysis.IRAInterface.ReadFile(filePath, out imageout, out fileInfoShow) == 0)
                    {
                        // ReadFile success with a null image adds nothing.
                        if (imageout != null)
                        {
                            FileInfoWithIcon tempFileInfoWithIcon = new FileInfoWithIcon(filePath, imageout, fileInfoShow);

                            // Same both-coordinates-nonzero rule for files read through
                            // IRAInterface.
                            if (tempFileInfoWithIcon.fileInfoShow.latitude != 0 && tempFileInfoWithIcon.fileInfoShow.longitude != 0)
                            {
                                tempFileInfoWithIcon.fileInfoShow.filename = filePath;
                                fileInfoWithIconGroup.Add(tempFileInfoWithIcon);
                                this.Invoke(myProgressStep, new object[] { 1 });
                                Application.DoEvents();
                            }
                            else
                            {
                                this.Invoke(myProgressStep, new object[] { 2 });
                                Application.DoEvents();
                            }
                        }
                    }

                }
                else
                {
                    // Non-image entries, whether from the folder or the supplied list, count as
                    // skipped.
                    this.Invoke(myProgressStep, new object[] { 2 });
                    Application.DoEvents();
                }
            }

            // When ifsub is true, subfolders of rootpath are scanned even if the top level used a
            // supplied path list.
            if (ifsub)
            {
                string[] filesd = Directory.GetDirectories(rootpath);
                foreach (string file in filesd)
                {
                    List<FileInfoWithIcon> temResuit = ComprehensiveAnalysisPathDtempTwo(file, true,null);

                    if (temResuit != null && temResuit.Count > 0)
                    {
                        fileInfoWithIconGroup.AddRange(temResuit);
                    }
                }
            }
            // Returns the accumulated list; empty if nothing qualified.
            return fileInfoWithIconGroup;
        }

        /// <summary>
        /// 制定目录模式的温差路线
        /// </summary>
        /// <param name="resultin"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] ComprehensiveAnalysisSortMap(List<FileInfoWithIcon>[] resultin,
            ComprehensiveAnalysis.CompAnalysisSortType type)
        {
            // Two output lists parallel resultin[0] and resultin[1]; resultin must therefore hold
            // at least two non-null lists.
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] resultNew = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>[2];
            resultNew[0] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            resultNew[1] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();

            foreach (FileInfoWithIcon fii_temp in resultin[0])
            {
                DateTime datetemp;
                // The capture time is used when it is later than 1 Jan 1800; otherwise the earlier
                // of createtime and modifytime is used. A file whose creation time is later than
                // its modification time gets the modification time.
                if (fii_temp.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    datetemp = fii_temp.fileInfoShow.picshoottime;
                }
                else if (fii_temp.fileInfoShow.createtime >= fii_temp.fileInfoShow.modifytime)
                {
                    datetemp = fii_temp.fileInfoShow.modifytime;
                }
                else
                {
                    datetemp = fii_temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis FICtemp = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                FICtemp.name = fii_temp.fileInfoShow.filename;
                FICtemp.shortname = Path.GetFileNameWithoutExtension(FICtemp.name);
                // IconToBmp converts the stored large icon; a null result drops the entry and
                // steps no progress for it.
                Bitmap ImgDtempOut = IconToBmp(fii_temp.largeIcon);
                if (ImgDtempOut != null)
                {
                    FICtemp.image = ImgDtempOut;
                    FICtemp.latitude = fii_temp.fileInfoShow.latitude;
                    FICtemp.longitude = fii_temp.fileInfoShow.longitude;
                    FICtemp.time = datetemp;
                    // A single-point GPS track pairing time and position is created when at least
                    // one coordinate is nonzero.
                    if (FICtemp.latitude != 0 || FICtemp.longitude != 0)
                    {
                        FICtemp.GPSWithTimes = new List<ComprehensiveAnalysis.GPSandTime>();
                        FICtemp.GPSWithTimes.Add(
                                new ComprehensiveAnalysis.GPSandTime(FICtemp.time, FICtemp.latitude, FICtemp.longitude));
                    }
                    // Insertion sort by ascending time: the entry goes before the first existing
                    // entry that is strictly later, so equal times keep arrival order. Example:
                    // existing times 10, 30 and new 20 give an insert at index 1, producing 10,
                    // 20, 30; a new 30 finds nothing later and is appended.
                    bool binlist = false;
                    for (int i = 0; i < resultNew[0].Count; i++)
                    {
                        if (resultNew[0][i].time > datetemp)
                        {
                            resultNew[0].Insert(i, FICtemp);
                            binlist = true;
                            break;
                        }
                    }
                    if (!binlist)
                    {
                        resultNew[0].Add(FICtemp);
                    }

                    // The second progress unit for this file; the first came from the collection
                    // stage.
                    this.Invoke(myProgressStep, new object[] { 1 });
                    Application.DoEvents();
                }
            }
            // Identical processing for the second input list, filling resultNew[1].
            foreach (FileInfoWithIcon fii_temp in resultin[1])
            {
                DateTime datetemp;
                if (fii_temp.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    datetemp = fii_temp.fileInfoShow.picshoottime;
                }
                else if (fii_temp.fileInfoShow.createtime >= fii_temp.fileInfoShow.modifytime)
                {
                    datetemp = fii_temp.fileInfoShow.modifytime;
                }
                else
                {
                    datetemp = fii_temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis FICtemp = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                FICtemp.name = fii_temp.fileInfoShow.filename;
                FICtemp.shortname = Path.GetFileNameWithoutExtension(FICtemp.name);
                Bitmap ImgDtempOut = IconToBmp(fii_temp.largeIcon);
                if (ImgDtempOut != null)
                {
                    FICtemp.image = ImgDtempOut;
                    FICtemp.latitude = fii_temp.fileInfoShow.latitude;
                    FICtemp.longitude = fii_temp.fileInfoShow.longitude;
                    FICtemp.time = datetemp;
                    if (FICtemp.latitude != 0 || FICtemp.longitude != 0)
                    {
                        FICtemp.GPSWithTimes = new List<ComprehensiveAnalysis.GPSandTime>();
                        FICtemp.GPSWithTimes.Add(
                                new ComprehensiveAnalysis.GPSandTime(FICtemp.time, FICtemp.latitude, FICtemp.longitude));
                    }
                    bool binlist = false;
                    for (int i = 0; i < resultNew[1].Count; i++)
                    {
                        if (resultNew[1][i].time > datetemp)
                        {
                            resultNew[1].Insert(i, FICtemp);
                            binlist = true;
                            break;
                        }
                    }
                    if (!binlist)
                    {
                        resultNew[1].Add(FICtemp);
                    }

                    this.Invoke(myProgressStep, new object[] { 1 });
                    Application.DoEvents();
                }
            }
            // Tags are 1-based positions in sorted order and restart at 1 for each of the two
            // lists.
            foreach (List<ComprehensiveAnalysis.FileInfoCompAnalysis> fileInfoCompAnalysisListTemp in resultNew)
            {
                int tag = 1;
                foreach (ComprehensiveAnalysis.FileInfoCompAnalysis line in fileInfoCompAnalysisListTemp)
                {
                    line.tag = tag++;
                }
            }
            // Returns both sorted lists, either of which may be empty.
            return resultNew;
        }

        /// <summary>
        /// 制定目录模式的温差标准
        /// </summary>
        /// <param name="resultin"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] ComprehensiveAnalysisSortDtemp(List<FileInfoWithIcon>[] resultin,
            ComprehensiveAnalysis.CompAnalysisSortType type)
        {
            // Builds the same two time-sorted, tagged lists as the map version, and also copies
            // each file's AdditionalMsg into dtempMsg.
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] resultNew = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>[2];
            resultNew[0] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            resultNew[1] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();

            foreach (FileInfoWithIcon fii_temp in resultin[0])
            {
                DateTime datetemp;
                // Time falls back from capture time to the earlier of create and modify time, as
                // in the other sort methods.
                if (fii_temp.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    datetemp = fii_temp.fileInfoShow.picshoottime;
                }
                else if (fii_temp.fileInfoShow.createtime >= fii_temp.fileInfoShow.modifytime)
                {
                    datetemp = fii_temp.fileInfoShow.modifytime;
                }
                else
                {
                    datetemp = fii_temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis FICtemp = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                FICtemp.name = fii_temp.fileInfoShow.filename;
                FICtemp.shortname = Path.GetFileNameWithoutExtension(FICtemp.name);
                // Entries whose icon cannot be converted are left out of the output.
                Bitmap ImgDtempOut = IconToBmp(fii_temp.largeIcon);
                if (ImgDtempOut != null)
                {
                    FICtemp.image = ImgDtempOut;
                    FICtemp.latitude = fii_temp.fileInfoShow.latitude;
                    FICtemp.longitude = fii_temp.fileInfoShow.longitude;
                    FICtemp.time = datetemp;
                    // AdditionalMsg is filled from the paired .txt's first line by the folder
                    // collector that requires .txt files.
                    FICtemp.dtempMsg = fii_temp.AdditionalMsg;
                    if (FICtemp.latitude != 0 || FICtemp.longitude != 0)
                    {
                        FICtemp.GPSWithTimes = new List<ComprehensiveAnalysis.GPSandTime>();
                        FICtemp.GPSWithTimes.Add(
                                new ComprehensiveAnalysis.GPSandTime(FICtemp.time, FICtemp.latitude, FICtemp.longitude));
                    }
                    // Ascending insertion by time; ties keep the input order.
                    bool binlist = false;
                    for (int i = 0; i < resultNew[0].Count; i++)
                    {
                        if (resultNew[0][i].time > datetemp)
                        {
                            resultNew[0].Insert(i, FICtemp);
                            binlist = true;
                            break;
                        }
                    }
                    if (!binlist)
                    {
                        resultNew[0].Add(FICtemp);
                    }

                    this.Invoke(myProgressStep, new object[] { 1 });
                    Application.DoEvents();
                }
            }
            // Same handling for the second input list.
            foreach (FileInfoWithIcon fii_temp in resultin[1])
            {
                DateTime datetemp;
                if (fii_temp.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    datetemp = fii_temp.fileInfoShow.picshoottime;
                }
                else if (fii_temp.fileInfoShow.createtime >= fii_temp.fileInfoShow.modifytime)
                {
                    datetemp = fii_temp.fileInfoShow.modifytime;
                }
                else
                {
                    datetemp = fii_temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis FICtemp = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                FICtemp.name = fii_temp.fileInfoShow.filename;
                FICtemp.shortname = Path.GetFileNameWithoutExtension(FICtemp.name);
                Bitmap ImgDtempOut = IconToBmp(fii_temp.largeIcon);
                if (ImgDtempOut != null)
                {
                    FICtemp.image = ImgDtempOut;
                    FICtemp.latitude = fii_temp.fileInfoShow.latitude;
                    FICtemp.longitude = fii_temp.fileInfoShow.longitude;
                    FICtemp.time = datetemp;
                    // Carries the .txt message into the second list's entries as well.
                    FICtemp.dtempMsg = fii_temp.AdditionalMsg;
                    if (FICtemp.latitude != 0 || FICtemp.longitude != 0)
                    {
                        FICtemp.GPSWithTimes = new List<ComprehensiveAnalysis.GPSandTime>();
                        FICtemp.GPSWithTimes.Add(
                                new ComprehensiveAnalysis.GPSandTime(FICtemp.time, FICtemp.latitude, FICtemp.longitude));
                    }
                    bool binlist = false;
                    for (int i = 0; i < resultNew[1].Count; i++)
                    {
                        if (resultNew[1][i].time > datetemp)
                        {
                            resultNew[1].Insert(i, FICtemp);
                            binlist = true;
                            break;
                        }
                    }
                    if (!binlist)
                    {
                        resultNew[1].Add(FICtemp);
                    }

                    this.Invoke(myProgressStep, new object[] { 1 });
                    Application.DoEvents();
                }
            }
            // Numbering starts over at 1 for each list.
            foreach (List<ComprehensiveAnalysis.FileInfoCompAnalysis> fileInfoCompAnalysisListTemp in resultNew)
            {
                int tag = 1;
                foreach (ComprehensiveAnalysis.FileInfoCompAnalysis line in fileInfoCompAnalysisListTemp)
                {
                    line.tag = tag++;
                }
            }
            return resultNew;
        }

        /// <summary>
        /// 计算直线距离
        /// </summary>
        /// <param name="longitude1"></param>
        /// <param name="latitude1"></param>
        /// <param name="longitude2"></param>
        /// <param name="latitude2"></param>
        /// <returns></returns>
        public static double DistanceAlgorithm(double longitude1, double latitude1, double longitude2, double latitude2)
        {
            // Haversine great-circle distance on a sphere of radius 6378137 m, returned in metres.
            // Note the argument order: longitude before latitude for each point.
            double radLat1 = rad(latitude1);
            double radLat2 = rad(latitude2);
            double a = radLat1 - radLat2;
            double b = rad(longitude1) - rad(longitude2);
            // a and b are the latitude and longitude differences in radians. Example: two points
            // on the equator one degree of longitude apart give a = 0 and b ≈ 0.0174533, so the
            // result is about 0.0174533 rad.
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            // Converts the central angle to metres: 0.0174533 × 6378137 ≈ 111319.4908.
            result = result * 6378137;
            // Rounds to four decimal places (0.1 mm), so 111319.49079… becomes 111319.4908.
            result = Math.Round(result * 10000) / 10000;
            return result;
        }
        private static double rad(double d)
        {
            // Degrees to radians: 180 gives π and 90 gives π/2.
            return d * Math.PI / 180.0;
        }
        #endregion
        #region 子菜单
        private void MenuItemServerSetting_Click(object sender, EventArgs e)
        {
        }
        #endregion

        private void mShowMsg()
        {
        }
        public void TaskGroupingTime()
        {
        }
        private void MenultemDevelopStandard_Click(object sender, EventArgs e)
        {
            // Views sourced from the server are not analysed; the handler calls mShowMsg and
            // returns.
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }

            //目录列表
            TreeNode nodeTemp = treeViewLocal.SelectedNode;
            // With no folder selected in the tree, nothing happens.
            if (nodeTemp == null)
            {
                return;
            }

            // Any list-view loading thread still running is aborted and cleared before analysis
            // starts.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }

            //是否完全载入
            bool datatype = true;    
            ToolStripMenuItem tsmItemTemp=(ToolStripMenuItem)sender;
            // A Tag of "0" selects list mode, which uses only the items shown in myListView; any
            // other or missing Tag means the whole folder tree.
            if (tsmItemTemp.Tag != null && tsmItemTemp.Tag.ToString() == "0")
            {
                datatype = false;
            }
            string filreTempe;
            //取到目录
            if (nodeTemp.Name == "")
            {
                // Tree nodes with an empty Name supply their folder path through Text instead.
                filreTempe = nodeTemp.Text;
            }
            else
            {
                filreTempe = nodeTemp.Name;
            }

            // This count sizes the progress bar in directory mode; list mode replaces it with the
            // list length.
            int Filecount = getFileCount(filreTempe, datatype);
            if (progressForm != null)
            {
                progressForm = null;
            }
            string[] filePaths = null;
            if(datatype)
            {
                // The maximum is twice the file count because each file adds 1 at collection and 1
                // at sorting, or 2 at once when skipped.
                progressForm = new ProgressForm("制定图像温差标准" + "当前目录及子目录", Filecount * 2, ProgressType.CompAnalysis);
            }
            else
            {
                // List mode rebuilds full paths from the list-view items.
                filePaths = getViewListPath();
                Filecount = filePaths.Count();
                progressForm = new ProgressForm("制定图像温差标准" + "当前显示列表", Filecount * 2, ProgressType.CompAnalysis);
            }
            // Wires the progress form's close button to the shared handler.
            progressForm.progressWithStopControl1.CloseButton_click += new ProgressWithStopControl.CloseButtonClick(progressWithStopControl1_CloseButton_click);

            // Only one analysis thread is kept in m_compAnalysisThread; a still-running one is
            // aborted before it is replaced.
            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                m_compAnalysisThread = null;
            }
            m_compAnalysisThread = new Thread(ImgStandardDevelop);
            // Arguments are packed in the order ImgStandardDevelop unpacks them. The mode flag
            // doubles as ifsub, so directory mode recurses into subfolders and list mode, with its
            // explicit paths, does not.
            m_compAnalysisThread.Start(new object[] { filreTempe, datatype, ComprehensiveAnalysis.CompAnalysisSortType.CAS_TIME, filePaths });
           
            // The thread is started first, so the worker's Invoke calls are handled by the modal
            // dialog's message loop while it is shown.
            progressForm.ShowDialog();//只有关了进度条不锁住
        }

        /// <summary>
        /// 温度标准制定（图像模式）
        /// </summary>
        /// <param name="param"></param>
        private void ImgStandardDevelop(object param)
        {
            // Runs on m_compAnalysisThread. The array holds folder, ifsub flag, sort type and an
            // optional path list (null in directory mode).
            object[] para = (object[])param;

            string rootpath = (string)para[0];
            bool ifsub = (bool)para[1];
            ComprehensiveAnalysis.CompAnalysisSortType sortType = (ComprehensiveAnalysis.CompAnalysisSortType)para[2];
            string[] filePaths = (string[])para[3];

            // Collection then sorting, each stepping the progress bar shared with the dialog.
            List<FileInfoWithIcon>[] result = ComprehensiveAnalysisPathImg(rootpath, ifsub, filePaths);
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] resultout = ComprehensiveAnalysisSortImg(result, sortType);
            // Drops the reference to the collected lists once they have been converted.
            result = null;

            // Hands the sorted list back to the UI thread through myProgressFinishedImg, tagged
            // with ProgressType.CompAnalysis.
            this.Invoke(myProgressFinishedImg, new object[] { ProgressType.CompAnalysis, resultout });
        }
        #region
        /// <summary>
        /// 图像模式
        /// </summary>
        /// <param name="rootpath"></param>
        /// <param name="ifsub"></param>
        /// <param name="filePaths"></param>
        /// <returns></returns>
        private List<FileInfoWithIcon>[] ComprehensiveAnalysisPathImg(string rootpath, bool ifsub, string[] filePaths)
        {
            // Same collection rules as the list-mode collector, but the single result list is
            // wrapped in a one-element array so it fits the array input of
            // ComprehensiveAnalysisSortImg.
            fileViewSource = "client";
            if (rootpath == null || rootpath == "")
            {
                return null;
            }
            List<FileInfoWithIcon>[] fileInfoWithIconGroup = new List<FileInfoWithIcon>[1];
            fileInfoWithIconGroup[0] = new List<FileInfoWithIcon>();

            string[] filePathstemp = null;
            if (filePaths != null)
            {
                filePathstemp = filePaths;
            }
            else
            {
                // Directory mode lists only the top level here; subfolders come from the recursion
                // below.
                filePathstemp = Directory.GetFiles(rootpath);
            }

            foreach (string filePath in filePathstemp)
            {
                string expansionName = Path.GetExtension(filePath).ToLower();
                if (expansionName == ".jpg" || expansionName == ".bmp")
                {

                    AnalysisSDKAdapter.FileType type = AnalysisSDKAdapter.FileTypeManager.isFileType(filePath);

                    Bitmap imageout = null;
                    FileInfoToShow fileInfoShow = null;
                    if (type != FileType.NULL)
                    {
                        if (SDKAdapter.GetImg(filePath, type, ref imageout))
                        {
                            float[] imgdatatemp = new float[0];
                            SDKAdapter.GetImgTempData(filePath, type, ref imgdatatemp);

                            fileInfoShow = new FileInfoToShow();
                            fileInfoShow.resolutex = imageout.Width;
                            fileInfoShow.resolutey = imageout.Height;

                            // No temperature samples means the file is skipped with 2 units.
                            if (imgdatatemp.Length == 0)
                            {
                                this.Invoke(myProgressStep, new object[] { 2 });
                                continue;
                            }
                            // Seeds min and max from the first sample, then widens them in one
                            // pass.
                            fileInfoShow.maxtemp = fileInfoShow.mintemp = imgdatatemp[0];
                            foreach (float valuetemp in imgdatatemp)
                            {
                                if (valuetemp < fileInfoShow.mintemp)
                                {
                                    fileInfoShow.mintemp = valuetemp;
                                }
                                else if (valuetemp > fileInfoShow.maxtemp)
                                {
                                    fileInfoShow.maxtemp = valuetemp;
                                }
                            }
                            FileInfoWithIcon tempFileInfoWithIcon = new FileInfoWithIcon(filePath, imageout, fileInfoShow);

                            // Only entries with both coordinates nonzero are added to the single
                            // list.
                            if (fileInfoShow.latitude != 0 && fileInfoShow.longitude != 0)
                            {

                                tempFileInfoWithIcon.fileInfoShow.filename = filePath;
                                fileInfoWithIconGroup[0].Add(tempFileInfoWithIcon);
                                this.Invoke(myProgressStep, new object[] { 1 });
                                Application.DoEvents();
                            }
                            else
                            {
                                this.Invoke(myProgressStep, new object[] { 2 });
                                Application.DoEvents();
                            }
                        }
                    }
                    else if (IRAnalysis.IRAInterface.ReadFile(filePath, out imageout, out fileInfoShow) == 0)
                    {
                        if (imageout != null)
                        {
                            FileInfoWithIcon tempFileInfoWithIcon = new FileInfoWithIcon(filePath, imageout, fileInfoShow);

                            // Same geotag filter for files read through IRAInterface.
                            if (tempFileInfoWithIcon.fileInfoShow.latitude != 0 && tempFileInfoWithIcon.fileInfoShow.longitude != 0)
                            {
                                tempFileInfoWithIcon.fileInfoShow.filename = filePath;
                                fileInfoWithIconGroup[0].Add(tempFileInfoWithIcon);
                                this.Invoke(myProgressStep, new object[] { 1 });
                                Application.DoEvents();
                            }
                            else
                            {
                                this.Invoke(myProgressStep, new object[] { 2 });
                                Application.DoEvents();
                            }
                        }
                    }

                }
                else
                {
                    // Anything other than .jpg/.bmp counts as skipped.
                    this.Invoke(myProgressStep, new object[] { 2 });
                    Application.DoEvents();
                }
            }

            if (ifsub)
            {
                string[] filesd = Directory.GetDirectories(rootpath);
                foreach (string file in filesd)
                {
                    // Subfolders are scanned from their own listings (null path list); only
                    // non-empty child results are merged.
                    List<FileInfoWithIcon>[] temResuit = ComprehensiveAnalysisPathImg(file, true, null);

                    if (temResuit != null && temResuit[0].Count > 0)
                    {
                        fileInfoWithIconGroup[0].AddRange(temResuit[0]);
                    }
                }
            }
            // Always a one-element array when rootpath is nonempty.
            return fileInfoWithIconGroup;
        }
        #endregion

        /// <summary>
        /// 制定温差标准（图像模式）
        /// </summary>
        /// <param name="resultin"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] ComprehensiveAnalysisSortImg(List<FileInfoWithIcon>[] resultin,
            ComprehensiveAnalysis.CompAnalysisSortType type)
        {
            // Single-list form of the time sort: one output list, filled from resultin[0] only.
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] resultNew = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>[1];
            resultNew[0] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();

            foreach (FileInfoWithIcon fii_temp in resultin[0])
            {
                DateTime datetemp;
                // Same time selection: capture time if later than 1 Jan 1800, else the earlier
                // file time.
                if (fii_temp.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    datetemp = fii_temp.fileInfoShow.picshoottime;
                }
                else if (fii_temp.fileInfoShow.createtime >= fii_temp.fileInfoShow.modifytime)
                {
                    datetemp = fii_temp.fileInfoShow.modifytime;
                }
                else
                {
                    datetemp = fii_temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis FICtemp = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                FICtemp.name = fii_temp.fileInfoShow.filename;
                FICtemp.shortname = Path.GetFileNameWithoutExtension(FICtemp.name);
                // Entries whose icon converts to null are left out and add no progress step.
                Bitmap ImgDtempOut = IconToBmp(fii_temp.largeIcon);
                if (ImgDtempOut != null)
                {
                    FICtemp.image = ImgDtempOut;
                    FICtemp.latitude = fii_temp.fileInfoShow.latitude;
                    FICtemp.longitude = fii_temp.fileInfoShow.longitude;
                    FICtemp.time = datetemp;
                    if (FICtemp.latitude != 0 || FICtemp.longitude != 0)
                    {
                        FICtemp.GPSWithTimes = new List<ComprehensiveAnalysis.GPSandTime>();
                        FICtemp.GPSWithTimes.Add(
                                new ComprehensiveAnalysis.GPSandTime(FICtemp.time, FICtemp.latitude, FICtemp.longitude));
                    }
                    // Insertion before the first strictly later entry keeps ascending order with
                    // ties in input order.
                    bool binlist = false;
                    for (int i = 0; i < resultNew[0].Count; i++)
                    {
                        if (resultNew[0][i].time > datetemp)
                        {
                            resultNew[0].Insert(i, FICtemp);
                            binlist = true;
                            break;
                        }
                    }
                    if (!binlist)
                    {
                        resultNew[0].Add(FICtemp);
                    }

                    // Second progress unit for each kept file.
                    this.Invoke(myProgressStep, new object[] { 1 });
                    Application.DoEvents();
                }
            }
            foreach (List<ComprehensiveAnalysis.FileInfoCompAnalysis> fileInfoCompAnalysisListTemp in resultNew)
            {
                int tag = 1;
                foreach (ComprehensiveAnalysis.FileInfoCompAnalysis line in fileInfoCompAnalysisListTemp)
                {
                    // Tags are 1-based positions after sorting.
                    line.tag = tag++;
                }
            }
            return resultNew;
        }
        #region 图像温差对比
        private void MenuItemDtempContrast_Click(object sender, EventArgs e)
        {
            // As with the standard menu, server-sourced views are not handled.
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }
            //目录列表
            TreeNode nodeTemp = treeViewLocal.SelectedNode;
            // Requires a selected tree node.
            if (nodeTemp == null)
            {
                return;
            }

            // A running list-view thread is aborted before the comparison dialog is shown.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }

            //控制阈值对话框显示内容
            TreeNodeCollection treeNodeCollection = this.treeViewLocal.Nodes;

            ImageDtempContrastForm imageDtempContrastForm;
            // analysisType is set before the dialog is built, and the constructor receives it.
            analysisType = "dtempcAnalysis";//图像温差对比

            string MainFolder;
            //取到目录
            if (nodeTemp.Name == "")
            {
                // Nodes with no Name use Text as the folder path, here and when constructing the
                // dialog.
                MainFolder = nodeTemp.Text;
                imageDtempContrastForm = new ImageDtempContrastForm(
                    nodeTemp.Text, analysisType, treeNodeCollection);//图像温差对比
            }
            else
            {
                MainFolder = nodeTemp.Name;
                imageDtempContrastForm = new ImageDtempContrastForm(
                    nodeTemp.Name, analysisType, treeNodeCollection);//图像温差对比
            }

            // Cleared before the dialog so leftover text from a previous run cannot pass the
            // emptiness check below.
            resultsText = "";
            imageDtempContrastForm.ShowDialog(this);
            // The dialog is disposed right after it closes; only resultsText carries its outcome.
            imageDtempContrastForm.Dispose();
            imageDtempContrastForm = null;
            // An empty resultsText after the dialog means no comparison runs. Otherwise it holds
            // ';'-separated values, and its first part is the second folder whose files are added
            // to the count below.
            if ("".Equals(resultsText))
            {
                return;
            }
            
            //是否完全载入
            bool datatype = true;
            ToolStripMenuItem tsmItemTemp = (ToolStripMenuItem)sender;
            // Tag "0" selects list mode, as in the standard menu.
            if (tsmItemTemp.Tag != null && tsmItemTemp.Tag.ToString() == "0")
            {
                datatype = false;
            }

            //取到目录
            int Filecount=getFileCount(MainFolder,datatype)
                            + getFileCount(resultsText.Split(';')[0], datatype);

            if (progressForm != null)
            {
                progressForm = null;
            }
            string[] filePaths = null;
            if (datatype)
            {
                // Directory mode sizes the bar at twice the combined count of the main folder and
                // the chosen folder.
                progressForm = new ProgressForm(
                    "温差对比" + "当前目录及子目录", Filecount * 2, ProgressType.CompAnalysis);
            }
            else
            {
                // List mode counts only the list-view items.
                filePaths = getViewListPath();
                Filecount = filePaths.Count();
                progressForm = new ProgressForm(
                    "温差对比析" + "当前显示列表", Filecount * 2, ProgressType.CompAnalysis);
            }
            // Hooks the close button to the same handler as the standard menu.
            progressForm.progressWithStopControl1.CloseButton_click += new ProgressWithStopControl.CloseButtonClick(progressWithStopControl1_CloseButton_click);

            // A previous analysis thread is aborted and replaced.
            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                m_compAnalysisThread = null;
            }
            // ComprehensiveAnalysisDtemp takes five arguments: folder, mode flag, sort type, the
            // dialog's resultsText and the optional path list.
            m_compAnalysisThread = new Thread(ComprehensiveAnalysisDtemp);
            m_compAnalysisThread.Start(new object[] { MainFolder, datatype, ComprehensiveAnalysis.CompAnalysisSortType.CAS_TIME, resultsText, filePaths });

            // Starting the thread first lets its Invoke calls run under this modal dialog.
            progressForm.ShowDialog();//只有关了进度条不锁住
        }
        #endregion
        /// <summary>
        /// 获取窗口显示列表
        /// </summary>
        /// <returns></returns>
        private string[] getViewListPath()
        {
            // Full paths are COMMON.m_curPath, a backslash and the item's Text, in list-view
            // order; for example C:\data with item p01.jpg gives C:\data\p01.jpg. The item Text is
            // taken to be a bare file name.
            ListView.ListViewItemCollection items = myListView.Items;
            // Sized to the item count and filled by position.
            string[] path = new string[items.Count];
            int tag = 0;
            foreach (ListViewItem item in items)
            {
                string fileFullName = COMMON.m_curPath + "\\" + item.Text;
                path[tag] = fileFullName;
                tag++;
            }
            // An empty list view yields an empty array, not null, so the collectors process no
            // files instead of listing the folder.
            return path;
        }
        private void toFilterThread()
        {
        }
        
    }
}
