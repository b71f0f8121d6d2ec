/*
 * Runs the temperature-difference standard and contrast analyses for the main form. Menu handlers
 * take a folder from the tree or the files in the current list, size a modal progress dialog, and
 * start a worker thread. The scan methods turn .jpg/.bmp files into FileInfoWithIcon records with
 * image size and min/max temperature, and keep only records whose latitude and longitude are both
 * non-zero. The sort methods then turn those records into time-ordered FileInfoCompAnalysis lists
 * with 1-based tags. Fields shared across these calls include fileViewSource, progressForm,
 * resultsText and the worker threads, and progress goes back to the UI thread through Invoke on
 * myProgressStep.
 */
using AnalysisSDKAdapter;
using ComprehensiveAnalysis;
using IRAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Management;
using System.Timers;
using System.Drawing;


namespace Thermal
{
    public partial class MainFormAT : BaseForm
    {
         /// <summary>
         /// Scans one folder, and its subfolders when ifsub is true, for .jpg/.bmp images that have
         /// a .txt file with the same directory and base name. Each kept image gets the first line
         /// of its .txt as AdditionalMsg. Results from the current folder come first, followed by
         /// each subfolder's results in the order Directory.GetDirectories lists them.
         /// </summary>
         List<FileInfoWithIcon> ComprehensiveAnalysisPathDtempOne(string rootpath, bool ifsub)
         {
             // Marks the view source as "client" even when the path turns out empty, so later
             // "server" checks in the menu handlers let actions through.
             fileViewSource = "client";
             // An empty or null path returns null rather than an empty list, which is why the
             // recursive call below checks for null.
             if (rootpath == null || rootpath == "")
             {
                 return null;
             }
             List<FileInfoWithIcon> result = new List<FileInfoWithIcon>();        
             // Lists only the files directly in this folder; deeper levels come from the recursion
             // at the end. A folder that does not exist makes GetFiles throw, and nothing here
             // catches it.
             string[] files = Directory.GetFiles(rootpath);
                     //检查grlt数据是否存在
             List<string> grltList = new List<string>();
             // First pass: builds a directory-plus-base-name key for every .txt file, e.g.
             // "C:\data\p1.txt" gives "C:\data\p1", so the second pass can test whether an image
             // is paired.
             foreach (string fileSingle in files)
             {
                 string ext = Path.GetExtension(fileSingle).ToLower();
                 if (ext == ".txt")
                 {
                     string dirPath = Path.GetDirectoryName(fileSingle);
                     string shortname = Path.GetFileNameWithoutExtension(fileSingle);
                     // Built with the same backslash join as the image key below, so a paired
                     // image and .txt produce identical strings.
                     string grltfile = dirPath + "\\" + shortname;
                     grltList.Add(grltfile);
                 }
             }
             // Second pass: each file in the folder reports progress exactly once in this loop,
             // except when image decoding fails in one of the branches below.
             foreach (string fileSingle in files)
             {
                 string ext = Path.GetExtension(fileSingle).ToLower();
                 // Only the extension is lower-cased, so "p1.JPG" still counts as an image. The
                 // base name is compared by List.Contains, which is case-sensitive, so "P1.jpg"
                 // does not pair with "p1.txt".
                 if (ext == ".jpg" || ext == ".bmp")
                 {
                     string dirPath = Path.GetDirectoryName(fileSingle);
                     string shortname = Path.GetFileNameWithoutExtension(fileSingle);
                     string name =dirPath+"\\"+shortname;
                     if (grltList.Contains(name))
                     {
                         // A recognised FileType is decoded through SDKAdapter; FileType.None
                         // falls back to IRAInterface.ReadFile further down.
                         AnalysisSDKAdapter.FileType type = FileTypeManager.isFileType(fileSingle);
                         Bitmap m_img = null;
                         IRAnalysis.FileInfoToShow m_info = null;
                         if (type != FileType.None)
                         {
                             // If the image cannot be read, the file is skipped without any
                             // progress step.
                             if (SDKAdapter.GetImg(fileSingle, type, ref m_img))
                             {
                                 // Starts as an empty array that GetImgTempData replaces by ref. A
                                 // null or empty result counts two progress units and skips the
                                 // file, so temp[0] below is always present.
                                 float[] temp = new float[0];
                                 SDKAdapter.GetImgTempData( fileSingle, type, ref temp);
                                 if (temp == null || temp.Length == 0)
                                 {
                                     this.Invoke(myProgressStep, 2);
                                     continue;
                                 }
                                 m_info = new FileInfoToShow();
                                 m_info.resolutex = m_img.Width;
                                 m_info.resolutey = m_img.Height;
                                 // Seeds min and max with the first sample and widens them. The
                                 // else-if is enough because min never exceeds max, so a value
                                 // below min cannot also be above max. Example: {20.5, 18.0, 31.2}
                                 // gives min 18.0 and max 31.2.
                                 m_info.maxtemp = m_info.mintemp = temp[0];
                                 foreach (float tem in temp)
                                 {
                                     if (tem < m_info.mintemp)
                                     {
                                         m_info.mintemp = tem;
                                     }
                                     else if (tem > m_info.maxtemp)
                                     {
                                         m_info.maxtemp = tem;
                                     }
                                 }
                                 FileInfoWithIcon fileinfowithicon = new FileInfoWithIcon(fileSingle, m_img, m_info);
                                 // Kept only when both coordinates are non-zero, so a point lying
                                 // exactly on the equator or the prime meridian is dropped as
                                 // well.
                                 if (m_info.latitude != 0 && m_info.longitude != 0)
                                 {
                                     // Reads only the first line of the paired .txt. An empty file
                                     // makes ReadLine return null, which leaves AdditionalMsg
                                     // null.
                                     StreamReader sreader = new StreamReader(name + ".txt");
                                     string msg = sreader.ReadLine();
                                     sreader.Close();
                                     fileinfowithicon.AdditionalMsg = msg;
                                     // Stores the full scanned path as the filename that the sort
                                     // methods later copy into FileInfoCompAnalysis.name.
                                     fileinfowithicon.fileInfoShow.filename = fileSingle;
                                     result.Add(fileinfowithicon);

                                     // A kept file advances progress by one here and by one more
                                     // when a sort method converts it. A rejected file advances by
                                     // two at once, so every file adds up to the
                                     // file-count-times-two maximum set by the menu handlers.
                                     this.Invoke(myProgressStep, 1);
                                 }
                                 else
                                 {
                                     this.Invoke(myProgressStep, 2);
                                 }
                             }
                         }
                         else
                         {
                             // ReadFile signals success with 0. A non-zero result or a null image
                             // skips the file without a progress step.
                             if (IRAInterface.ReadFile(fileSingle, out m_img, out m_info) == 0)
                             {
                                 if (m_img != null)
                                 {
                                     FileInfoWithIcon fileinfowithicon = new FileInfoWithIcon(fileSingle, m_img, m_info);
                                     // On this path the coordinates come from the info that
                                     // ReadFile filled in, not from a freshly built
                                     // FileInfoToShow.
                                     if (fileinfowithicon.fileInfoShow.latitude != 0 && fileinfowithicon.fileInfoShow.longitude != 0)
                                     {
                                         StreamReader sreader = new StreamReader(name + ".txt");
                                         string msg = sreader.ReadLine();
                                         sreader.Close();
                                         fileinfowithicon.AdditionalMsg = msg;
                                         fileinfowithicon.fileInfoShow.filename = fileSingle;
                                         result.Add(fileinfowithicon);

                                         this.Invoke(myProgressStep, 1);
                                     }
                                     else
                                     {
                                         this.Invoke(myProgressStep, 2);
                                     }
                                 }
                             }
                         }
                     }
                     else
                     {
                         // An image with no matching .txt is rejected and counts its two units in
                         // one step.
                         this.Invoke(myProgressStep, 2);
                     }
                 }//files 是jpg文件，再判断是否存在GRLT.txt文件是否存在，不存在的就不加入
                 else
                 {
                     // Non-image files, including the paired .txt files themselves, also advance
                     // progress by two.
                     this.Invoke(myProgressStep, 2);
                 }
             }
             // Recurses depth-first with ifsub true, so the whole tree below rootpath is visited
             // and each level's results are appended after its parent's.
             if (ifsub)
             {
                 string[] fileFolder = Directory.GetDirectories(rootpath);
                 for (int i = 0; i < fileFolder.Length; i++)
                 {
                     List<FileInfoWithIcon> resultTemp = ComprehensiveAnalysisPathDtempOne(fileFolder[i], true);
                     if (resultTemp != null && resultTemp.Count > 0)
                     {
                         result.AddRange(resultTemp);
                     }
                 }
             }
             return result;
         }

         /// <summary>
         /// 图像对比
         /// </summary>
         /// <param name="rootpath"></param>
         /// <param name="ifsub"></param>
         /// <returns></returns>
         List<FileInfoWithIcon> ComprehensiveAnalysisPathDtempTwo(string rootpath, bool ifsub,string[] filePaths)
         {
             // Same scan as ComprehensiveAnalysisPathDtempOne, except that no .txt pairing is
             // needed and no AdditionalMsg is read, and the caller can supply the top-level file
             // list.
             fileViewSource = "client";
             if (rootpath == null || rootpath == "")
             {
                 return null;
             }
             List<FileInfoWithIcon> result = new List<FileInfoWithIcon>();

             string[] files = null;
             // A supplied filePaths replaces the directory listing only at this level; the
             // recursive calls pass null and read their folders from disk.
             if (filePaths != null)
             {
                 files = filePaths;
             }
             else
             {
                 files = Directory.GetFiles(rootpath);
             }
             foreach (string fileSingle in files)
             {
                 string ext = Path.GetExtension(fileSingle).ToLower();
                 // Every .jpg/.bmp is considered here, whether or not a .txt with the same name
                 // exists.
                 if (ext == ".jpg" || ext == ".bmp")
                 {
                         AnalysisSDKAdapter.FileType type = FileTypeManager.isFileType(fileSingle);
                         Bitmap m_img = null;
                         IRAnalysis.FileInfoToShow m_info = null;
                         if (type != FileType.None)
                         {
                             if (SDKAdapter.GetImg(fileSingle, type, ref m_img))
                             {
                                 float[] temp = new float[0];
                                 SDKAdapter.GetImgTempData(fileSingle, type, ref temp);
                                 // Null or empty temperature data counts two progress units and
                                 // skips the file, which keeps temp[0] below valid.
                                 if (temp == null || temp.Length == 0)
                                 {
                                     this.Invoke(myProgressStep, 2);
                                     continue;
                                 }
                                 m_info = new FileInfoToShow();
                                 m_info.resolutex = m_img.Width;
                                 m_info.resolutey = m_img.Height;
                                 m_info.maxtemp = m_info.mintemp = temp[0];
                                 foreach (float tem in temp)
                                 {
                                     if (tem < m_info.mintemp)
                                     {
                                         m_info.mintemp = tem;
                                     }
                                     else if (tem > m_info.maxtemp)
                                     {
                                         m_info.maxtemp = tem;
                                     }
                                 }
                                 FileInfoWithIcon fileinfowithicon = new FileInfoWithIcon(fileSingle, m_img, m_info);
                                 // Uses the same rule that both coordinates must be non-zero.
                                 // Files without a position are rejected with two progress units.
                                 if (m_info.latitude != 0 && m_info.longitude != 0)
                                 {
                                     fileinfowithicon.fileInfoShow.filename = fileSingle;
                                     result.Add(fileinfowithicon);

                                     this.Invoke(myProgressStep, 1);
                                 }
                                 else
                                 {
                                     this.Invoke(myProgressStep, 2);
                                 }
                             }
                         }
                         else
                         {
                             if (IRAInterface.ReadFile(fileSingle, out m_img, out m_info) == 0)
                             {
                                 if (m_img != null)
                                 {
                                     FileInfoWithIcon fileinfowithicon = new FileInfoWithIcon(fileSingle, m_img, m_info);
                                     if (fileinfowithicon.fileInfoShow.latitude != 0 && fileinfowithicon.fileInfoShow.longitude != 0)
                                     {
                                         fileinfowithicon.fileInfoShow.filename = fileSingle;
                                         result.Add(fileinfowithicon);

                                         this.Invoke(myProgressStep, 1);
                                     }
                                     else
                                     {
                                         this.Invoke(myProgressStep, 2);
                                     }
                                 }
                             }
                         }
                 }
                 else
                 {
                     this.Invoke(myProgressStep, 2);
                 }
             }
             // Even when filePaths was supplied, ifsub true still walks rootpath's subfolders from
             // disk.
             if (ifsub)
             {
                 string[] fileFolder = Directory.GetDirectories(rootpath);
                 for (int i = 0; i < fileFolder.Length; i++)
                 {
                     List<FileInfoWithIcon> resultTemp = ComprehensiveAnalysisPathDtempTwo(fileFolder[i], true,null);
                     if (resultTemp != null && resultTemp.Count > 0)
                     {
                         result.AddRange(resultTemp);
                     }
                 }
             }
             return result;
         }

        /// <summary>
        /// Converts two scanned lists into two time-ordered FileInfoCompAnalysis lists, handling
        /// each in the same way. resultin must hold at least two non-null lists, because both
        /// resultin[0] and resultin[1] are read.
        /// </summary>
        List<FileInfoCompAnalysis>[] ComprehensiveAnalysisSortMap(List<FileInfoWithIcon>[] resultin, CompAnalysisSortType type)
        {
            List<FileInfoCompAnalysis>[] result = new List<FileInfoCompAnalysis>[2];
            result[0] = new List<FileInfoCompAnalysis>();
            result[1] = new List<FileInfoCompAnalysis>();
            foreach (FileInfoWithIcon fileinfo in resultin[0])
            {
                DateTime time;
                // A shoot time later than 1800-01-01 wins. Otherwise the earlier of creation and
                // modification time is used, e.g. created 10:05 and modified 09:30 gives 09:30.
                if (fileinfo.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    time = fileinfo.fileInfoShow.picshoottime;
                }
                else if (fileinfo.fileInfoShow.createtime >= fileinfo.fileInfoShow.modifytime)
                {
                    time = fileinfo.fileInfoShow.modifytime;
                }
                else
                {
                    time = fileinfo.fileInfoShow.createtime;
                }
                FileInfoCompAnalysis compinfo = new FileInfoCompAnalysis();
                compinfo.name = fileinfo.fileInfoShow.filename;
                compinfo.shortname = Path.GetFileNameWithoutExtension(compinfo.name);
                // If the large icon cannot be turned into a bitmap, the file is dropped without a
                // progress step.
                Bitmap img = IconToBmp(fileinfo.largeIcon);
                if (img != null)
                {
                    compinfo.image = img;
                    compinfo.latitude = fileinfo.fileInfoShow.latitude;
                    compinfo.longitude = fileinfo.fileInfoShow.longitude;
                    compinfo.time = time;

                    // Needs only one non-zero coordinate. The single GPSandTime entry pairs the
                    // chosen time with the position.
                    if (compinfo.latitude != 0 || compinfo.longitude != 0)
                    {
                        compinfo.GPSWithTimes = new List<GPSandTime>();
                        compinfo.GPSWithTimes.Add(new GPSandTime(compinfo.time, compinfo.latitude, compinfo.longitude));
                    }
                    // Inserts before the first entry with a strictly later time, so entries with
                    // equal times keep their input order. Example: existing times 10, 20, 20 and a
                    // new 15 go in at index 1, while a new 20 goes after both 20s.
                    bool inserted = false;
                    for (int i = 0; i < result[0].Count; i++)
                    {
                        if (result[0][i].time > time) { result[0].Insert(i, compinfo); inserted = true; break; }
                    }
                    if (!inserted) { result[0].Add(compinfo); }

                    // This is the second progress unit for a file that the scan kept.
                    this.Invoke(myProgressStep, 1);
                }
            }

            // The second input list is processed with the same time rule and ordering into
            // result[1].
            foreach (FileInfoWithIcon fileinfo in resultin[1])
            {
                DateTime time;
                if (fileinfo.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    time = fileinfo.fileInfoShow.picshoottime;
                }
                else if (fileinfo.fileInfoShow.createtime >= fileinfo.fileInfoShow.modifytime)
                {
                    time = fileinfo.fileInfoShow.modifytime;
                }
                else
                {
                    time = fileinfo.fileInfoShow.createtime;
                }
                FileInfoCompAnalysis compinfo = new FileInfoCompAnalysis();
                compinfo.name = fileinfo.fileInfoShow.filename;
                compinfo.shortname = Path.GetFileNameWithoutExtension(compinfo.name);
                Bitmap img = IconToBmp(fileinfo.largeIcon);
                if (img != null)
                {
                    compinfo.image = img;
                    compinfo.latitude = fileinfo.fileInfoShow.latitude;
                    compinfo.longitude = fileinfo.fileInfoShow.longitude;
                    compinfo.time = time;

                    if (compinfo.latitude != 0 || compinfo.longitude != 0)
                    {
                        compinfo.GPSWithTimes = new List<GPSandTime>();
                        compinfo.GPSWithTimes.Add(new GPSandTime(compinfo.time, compinfo.latitude, compinfo.longitude));
                    }
                    bool inserted = false;
                    for (int i = 0; i < result[1].Count; i++)
                    {
                        if (result[1][i].time > time) { result[1].Insert(i, compinfo); inserted = true; break; }
                    }
                    if (!inserted) { result[1].Add(compinfo); }

                    this.Invoke(myProgressStep, 1);
                }
            }

            // Numbers each list from 1 on its own, e.g. lists of 3 and 2 entries get tags 1,2,3
            // and 1,2.
            foreach (List<FileInfoCompAnalysis> compinfolist in result)
            {
                int i = 1;
                foreach (FileInfoCompAnalysis compinfo in compinfolist)
                {
                    compinfo.tag = i++;
                }
            }
            return result;
        }


         /// <summary>
         /// Same as ComprehensiveAnalysisSortMap, except that it also carries the first line of
         /// each image's .txt file into dtempMsg, and the analysed images' max and min temperatures.
         /// </summary>
         List<FileInfoCompAnalysis>[] ComprehensiveAnalysisSortDtemp(List<FileInfoWithIcon>[] resultin, CompAnalysisSortType type)
         {
             // Both output lists get dtempMsg. Only the second list's entries get maxtemp and
             // mintemp set here.
             List<FileInfoCompAnalysis>[] result = new List<FileInfoCompAnalysis>[2];
             result[0] = new List<FileInfoCompAnalysis>();
             result[1] = new List<FileInfoCompAnalysis>();
             foreach (FileInfoWithIcon fileinfo in resultin[0])
             {
                 DateTime time;
                 if (fileinfo.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                 {
                     time = fileinfo.fileInfoShow.picshoottime;
                 }
                 else if (fileinfo.fileInfoShow.createtime >= fileinfo.fileInfoShow.modifytime)
                 {
                     time = fileinfo.fileInfoShow.modifytime;
                 }
                 else
                 {
                     time = fileinfo.fileInfoShow.createtime;
                 }
                 FileInfoCompAnalysis compinfo = new FileInfoCompAnalysis();
                 compinfo.name = fileinfo.fileInfoShow.filename;
                 compinfo.shortname = Path.GetFileNameWithoutExtension(compinfo.name);
                 Bitmap img = IconToBmp(fileinfo.largeIcon);
                 if (img != null)
                 {
                     compinfo.image = img;
                     compinfo.latitude = fileinfo.fileInfoShow.latitude;
                     compinfo.longitude = fileinfo.fileInfoShow.longitude;
                     compinfo.time = time;
                     // AdditionalMsg is the first line of the paired .txt when the record came
                     // from that scan, and null when the file was empty.
                     compinfo.dtempMsg = fileinfo.AdditionalMsg;

                     if (compinfo.latitude != 0 || compinfo.longitude != 0)
                     {
                         compinfo.GPSWithTimes = new List<GPSandTime>();
                         compinfo.GPSWithTimes.Add(new GPSandTime(compinfo.time, compinfo.latitude, compinfo.longitude));
                     }
                     bool inserted = false;
                     for (int i = 0; i < result[0].Count; i++)
                     {
                         if (result[0][i].time > time) { result[0].Insert(i, compinfo); inserted = true; break; }
                     }
                     if (!inserted) { result[0].Add(compinfo); }

                     this.Invoke(myProgressStep, 1);
                 }
             }

             foreach (FileInfoWithIcon fileinfo in resultin[1])
             {
                 DateTime time;
                 if (fileinfo.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                 {
                     time = fileinfo.fileInfoShow.picshoottime;
                 }
                 else if (fileinfo.fileInfoShow.createtime >= fileinfo.fileInfoShow.modifytime)
                 {
                     time = fileinfo.fileInfoShow.modifytime;
                 }
                 else
                 {
                     time = fileinfo.fileInfoShow.createtime;
                 }
                 FileInfoCompAnalysis compinfo = new FileInfoCompAnalysis();
                 compinfo.name = fileinfo.fileInfoShow.filename;
                 compinfo.shortname = Path.GetFileNameWithoutExtension(compinfo.name);
                 Bitmap img = IconToBmp(fileinfo.largeIcon);
                 if (img != null)
                 {
                     compinfo.image = img;
                     compinfo.latitude = fileinfo.fileInfoShow.latitude;
                     compinfo.longitude = fileinfo.fileInfoShow.longitude;
                     compinfo.time = time;
                     compinfo.dtempMsg = fileinfo.AdditionalMsg;
                     // The scan leaves °C; the contrast's condition is in the unit shown.
                     compinfo.maxtemp = fileinfo.fileInfoShow.maxtemp;
                     compinfo.mintemp = fileinfo.fileInfoShow.mintemp;
                     // Compares against the "℃" sign exactly. "K" converts to kelvin, and any
                     // other unit string is treated as Fahrenheit.
                     if (!"℃".Equals(COMMON.m_TempUnit))
                     {
                         TEMP_UNIT_CONVERSION toShown = "K".Equals(COMMON.m_TempUnit) ? TEMP_UNIT_CONVERSION.C_TO_K : TEMP_UNIT_CONVERSION.C_TO_F;
                         compinfo.maxtemp = TempConversion(toShown, compinfo.maxtemp);
                         compinfo.mintemp = TempConversion(toShown, compinfo.mintemp);
                     }

                     if (compinfo.latitude != 0 || compinfo.longitude != 0)
                     {
                         compinfo.GPSWithTimes = new List<GPSandTime>();
                         compinfo.GPSWithTimes.Add(new GPSandTime(compinfo.time, compinfo.latitude, compinfo.longitude));
                     }
                     bool inserted = false;
                     for (int i = 0; i < result[1].Count; i++)
                     {
                         if (result[1][i].time > time) { result[1].Insert(i, compinfo); inserted = true; break; }
                     }
                     if (!inserted) { result[1].Add(compinfo); }

                     this.Invoke(myProgressStep, 1);
                 }
             }

             // Tags restart at 1 for each list, after all insertions are done, so they follow the
             // final time order.
             foreach (List<FileInfoCompAnalysis> compinfolist in result)
             {
                 int i = 1;
                 foreach (FileInfoCompAnalysis compinfo in compinfolist)
                 {
                     compinfo.tag = i++;
                 }
             }
             return result;
         }
         /// <summary>
         /// Great-circle distance in metres by the haversine formula on a sphere of radius 6378137
         /// m. Arguments go longitude before latitude. Example: (0,0) to (0,1) gives 111319.4908.
         /// </summary>
         public static double DistanceAlgorithm(double longitude1, double latitude1, double longitude2, double latitude2)
         {
             double radLat1 = rad(latitude1);
             double radLat2 = rad(latitude2);
             double a = radLat1 - radLat2;
             double b = rad(longitude1) - rad(longitude2);
             // Haversine: a and b are the latitude and longitude differences in radians, and
             // 2·asin(√(sin²(a/2) + cos φ1·cos φ2·sin²(b/2))) is the central angle, which is then
             // multiplied by the radius.
             double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2))) * 6378137.0;
             // Rounds to four decimal places, e.g. 111319.490793 becomes 111319.4908.
             result = Math.Round(result * 10000) / 10000;
             return result;
         }

         /// <summary>
         /// Degrees to radians, e.g. 180 gives π.
         /// </summary>
         private static double rad(double d)
         {
             return d * Math.PI / 180.0;
         }

         private void MenuItemServerSetting_Click(object sender, EventArgs e)
         {
         }

        /// <summary>
        /// Has no body, and the handlers return right after calling it, so a "server" view makes
        /// those menu actions end with no effect.
        /// </summary>
        private void mShowMsg()
        {
        }

        public void TaskGroupingTime()
        {
        }

        /// <summary>
        /// Builds a temperature-difference standard from the selected tree folder, or from the
        /// current list when the menu item's Tag is "0", on a worker thread behind a modal progress
        /// dialog.
        /// </summary>
        private void MenultemDevelopStandard_Click(object sender, EventArgs e)
        {
            // Gives up when the view comes from the server; the scans only read the local file
            // system.
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }
            //当前选中的节点
            TreeNode selectNode = treeViewLocal.SelectedNode;
            // With no folder selected there is nothing to analyse.
            if (selectNode == null)
            {
                return;
            }
            //停止LISTVIEW绑定线程
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                // Stops the list-binding worker so it does not run alongside the analysis, and
                // clears the field so it is not aborted again.
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }

            string name;
            // Nodes with an empty Name use their Text as the folder path.
            if (selectNode.Name == "")
            {
                name = selectNode.Text;
            }
            else
            {
                name = selectNode.Name;
            }
            // Defaults to the folder and its subfolders. Only a Tag of exactly "0" limits the run
            // to the displayed list.
            bool ifsub = true;
            ToolStripMenuItem currMenuItem = (ToolStripMenuItem)sender;
            if (currMenuItem.Tag != null)
            {
                if (currMenuItem.Tag.ToString() == "0")
                {
                    ifsub = false;
                }
            }
            // The count sizes the progress maximum at two units per file; list mode replaces it
            // with the list length below.
            int filecount = getFileCount(name, ifsub);

            if (progressForm != null)
            {
                progressForm = null;
            }
            string[] fileArr = null;
            if (ifsub)
            {
                progressForm = new ProgressForm("制定图像温差标准当前目录及子目录", filecount * 2, ProgressType.CompAnalysis);
            }
            else
            {
                // In list mode the displayed file paths replace the directory listing, and the
                // worker does not recurse.
                fileArr = getViewListPath();
                filecount = fileArr.Count();
                progressForm = new ProgressForm("制定图像温差标准当前显示列表", filecount * 2, ProgressType.CompAnalysis);
            }
            // The close-button handler is attached before the worker starts, so the user can stop
            // it as soon as the dialog appears.
            progressForm.progressWithStopControl1.CloseButton_click += new ProgressWithStopControl.CloseButtonClick(progressWithStopControl1_CloseButton_click);
            // Aborts any earlier analysis worker so that m_compAnalysisThread only ever refers to
            // the one started below.
            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                m_compAnalysisThread = null;
            }
            //启动进度条及子线程
            m_compAnalysisThread = new Thread(ImgStandardDevelop);
            // Parameters are passed by position in an object array: path, ifsub, sort type, file
            // list. ImgStandardDevelop reads them in that same order.
            m_compAnalysisThread.Start(new object[] { name, ifsub, CompAnalysisSortType.FileSortByTime, fileArr });
            // Started after the worker, and modal. Its message loop lets the worker's Invoke calls
            // reach the UI thread until the dialog closes.
            progressForm.ShowDialog();
        }

        /// <summary>
        /// Worker-thread entry point: it scans, sorts, and then passes the result to the UI thread.
        /// </summary>
        private void ImgStandardDevelop(object param)
        {
            object[] paras = (object[])param;
            string rootpath = (string)paras[0];
            bool ifsub = (bool)paras[1];
            CompAnalysisSortType type = (CompAnalysisSortType)paras[2];
            // Null unless the run is in list mode, in which case it holds the displayed files.
            string[] filePaths = (string[])paras[3];
            // Returns null when rootpath is empty, and ComprehensiveAnalysisSortImg would then
            // throw on resultin[0].
            List<FileInfoWithIcon>[] resultIcon = ComprehensiveAnalysisPathImg(rootpath, ifsub, filePaths);
            //sort and get the real time
            List<FileInfoCompAnalysis>[] result = ComprehensiveAnalysisSortImg(resultIcon, type);
            resultIcon = null;
            // The finished handler runs on the UI thread through Invoke and receives the single
            // sorted list in an array.
            this.Invoke(myProgressFinishedImg, new object[] { ProgressType.CompAnalysis, result });
        }


        /// <summary>
        /// Image scan that wraps its list in a one-element array, the shape
        /// ComprehensiveAnalysisSortImg expects in resultin[0].
        /// </summary>
        List<FileInfoWithIcon>[] ComprehensiveAnalysisPathImg(string rootpath, bool ifsub, string[] filePaths)
        {
            fileViewSource = "client";
            if (rootpath == null || rootpath == "")
            {
                return null;
            }
            // Recursive results are merged into result[0], so the array always keeps exactly one
            // list.
            List<FileInfoWithIcon>[] result = new List<FileInfoWithIcon>[1];
            result[0] = new List<FileInfoWithIcon>();
            string[] files = null;
            if (filePaths != null)
            {
                files = filePaths;
            }
            else
            {
                files = Directory.GetFiles(rootpath);
            }
            foreach (string fileSingle in files)
            {
                string ext = Path.GetExtension(fileSingle).ToLower();
                if (ext == ".jpg" || ext == ".bmp")
                {
                    AnalysisSDKAdapter.FileType type = FileTypeManager.isFileType(fileSingle);
                    Bitmap m_img = null;
                    IRAnalysis.FileInfoToShow m_info = null;
                    if (type != FileType.None)
                    {
                        if (SDKAdapter.GetImg(fileSingle, type, ref m_img))
                        {
                            float[] temp = new float[0];
                            SDKAdapter.GetImgTempData(fileSingle, type, ref temp);
                            m_info = new FileInfoToShow();
                            m_info.resolutex = m_img.Width;
                            m_info.resolutey = m_img.Height;
                            // Same min/max seeding as the other scans, starting from the first
                            // temperature sample.
                            m_info.maxtemp = m_info.mintemp = temp[0];
                            foreach (float tem in temp)
                            {
                                if (tem < m_info.mintemp)
                                {
                                    m_info.mintemp = tem;
                                }
                                else if (tem > m_info.maxtemp)
                                {
                                    m_info.maxtemp = tem;
                                }
                            }
                            FileInfoWithIcon fileinfowithicon = new FileInfoWithIcon(fileSingle, m_img, m_info);
                            // Only images with both coordinates non-zero are kept. The rest count
                            // two progress units.
                            if (m_info.latitude != 0 && m_info.longitude != 0)
                            {
                                fileinfowithicon.fileInfoShow.filename = fileSingle;
                                result[0].Add(fileinfowithicon);

                                this.Invoke(myProgressStep, 1);
                            }
                            else
                            {
                                this.Invoke(myProgressStep, 2);
                            }
                        }
                    }
                    else
                    {
                        if (IRAInterface.ReadFile(fileSingle, out m_img, out m_info) == 0)
                        {
                            if (m_img != null)
                            {
                                FileInfoWithIcon fileinfowithicon = new FileInfoWithIcon(fileSingle, m_img, m_info);
                                if (fileinfowithicon.fileInfoShow.latitude != 0 && fileinfowithicon.fileInfoShow.longitude != 0)
                                {
                                    fileinfowithicon.fileInfoShow.filename = fileSingle;
                                    result[0].Add(fileinfowithicon);

                                    this.Invoke(myProgressStep, 1);
                                }
                                else
                                {
                                    this.Invoke(myProgressStep, 2);
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.Invoke(myProgressStep, 2);
                }
            }
            // Recurses into subfolders from disk with a null file list and appends any non-empty
            // results.
            if (ifsub)
            {
                string[] fileFolder = Directory.GetDirectories(rootpath);
                for (int i = 0; i < fileFolder.Length; i++)
                {
                    List<FileInfoWithIcon>[] resultTemp = ComprehensiveAnalysisPathImg(fileFolder[i], true, null);
                    if (resultTemp != null && resultTemp[0].Count > 0)
                    {
                        result[0].AddRange(resultTemp[0]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Single-list version of the sort: it uses the same time choice, the same insertion order
        /// for equal times, and 1-based tags.
        /// </summary>
        List<FileInfoCompAnalysis>[] ComprehensiveAnalysisSortImg(List<FileInfoWithIcon>[] resultin, CompAnalysisSortType type)
        {
            List<FileInfoCompAnalysis>[] result = new List<FileInfoCompAnalysis>[1];
            result[0] = new List<FileInfoCompAnalysis>();
            foreach (FileInfoWithIcon fileinfo in resultin[0])
            {
                DateTime time;
                if (fileinfo.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    time = fileinfo.fileInfoShow.picshoottime;
                }
                else if (fileinfo.fileInfoShow.createtime >= fileinfo.fileInfoShow.modifytime)
                {
                    time = fileinfo.fileInfoShow.modifytime;
                }
                else
                {
                    time = fileinfo.fileInfoShow.createtime;
                }
                FileInfoCompAnalysis compinfo = new FileInfoCompAnalysis();
                compinfo.name = fileinfo.fileInfoShow.filename;
                compinfo.shortname = Path.GetFileNameWithoutExtension(compinfo.name);
                Bitmap img = IconToBmp(fileinfo.largeIcon);
                if (img != null)
                {
                    compinfo.image = img;
                    compinfo.latitude = fileinfo.fileInfoShow.latitude;
                    compinfo.longitude = fileinfo.fileInfoShow.longitude;
                    compinfo.time = time;

                    if (compinfo.latitude != 0 || compinfo.longitude != 0)
                    {
                        compinfo.GPSWithTimes = new List<GPSandTime>();
                        compinfo.GPSWithTimes.Add(new GPSandTime(compinfo.time, compinfo.latitude, compinfo.longitude));
                    }
                    bool inserted = false;
                    for (int i = 0; i < result[0].Count; i++)
                    {
                        if (result[0][i].time > time) { result[0].Insert(i, compinfo); inserted = true; break; }
                    }
                    if (!inserted) { result[0].Add(compinfo); }

                    this.Invoke(myProgressStep, 1);
                }
            }
            // Tags follow the final time order, starting at 1.
            foreach (List<FileInfoCompAnalysis> compinfolist in result)
            {
                int i = 1;
                foreach (FileInfoCompAnalysis compinfo in compinfolist)
                {
                    compinfo.tag = i++;
                }
            }
            return result;
        }


        /// <summary>
        /// Starts a temperature-difference contrast once a companion dialog has supplied a second
        /// selection, then runs ComprehensiveAnalysisDtemp on a worker thread behind a modal
        /// progress dialog.
        /// </summary>
        private void MenuItemDtempContrast_Click(object sender, EventArgs e)
        {
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }
            //当前选中的节点
            TreeNode selectNode = treeViewLocal.SelectedNode;
            if (selectNode == null)
            {
                return;
            }
            //停止LISTVIEW绑定线程
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }
            // The tree's root nodes are handed to the dialog alongside the selected path.
            TreeNodeCollection nodes = treeViewLocal.Nodes;
            // Set before the dialog is constructed, because the dialog receives this value.
            analysisType = "dtempcAnalysis";
            string name;
            ImageDtempContrastForm dtempcForm;
            if (selectNode.Name == "")
            {
                name = selectNode.Text;
                dtempcForm = new ImageDtempContrastForm(selectNode.Text, analysisType, nodes);
            }
            else
            {
                name = selectNode.Name;
                dtempcForm = new ImageDtempContrastForm(selectNode.Name, analysisType, nodes);
            }
            // Cleared before the modal dialog so that, if it is still empty afterwards, the
            // handler stops without starting any work.
            resultsText = "";
            dtempcForm.ShowDialog(this);
            // ShowDialog does not dispose the form when it closes, so it is disposed explicitly
            // here.
            dtempcForm.Dispose();
            dtempcForm = null;
            if ("".Equals(resultsText))
            {
                return;
            }
            bool ifsub = true;
            ToolStripMenuItem currMenuItem = (ToolStripMenuItem)sender;
            if (currMenuItem.Tag != null)
            {
                if (currMenuItem.Tag.ToString() == "0")
                {
                    ifsub = false;
                }
            }
            int filecount = getFileCount(name, ifsub);
            // The second folder is the text before the first ';' in resultsText, e.g. "C:\b;x"
            // gives "C:\b". Text without ';' is used whole.
            int filecountTwo = getFileCount(resultsText.Split(';')[0], ifsub);
            // The folder-mode progress maximum covers both folders at two units per file.
            int sumCount = filecount + filecountTwo;
            if (progressForm != null)
            {
                progressForm = null;
            }
            string[] fileArr = null;
            if (ifsub)
            {
                progressForm = new ProgressForm("温差对比当前目录及子目录", sumCount * 2, ProgressType.CompAnalysis);
            }
            else
            {
                fileArr = getViewListPath();
                // List mode counts only the displayed files, so the second folder adds nothing to
                // the progress maximum.
                sumCount = fileArr.Count();
                progressForm = new ProgressForm("温差对比析当前显示列表", sumCount * 2, ProgressType.CompAnalysis);
            }
            // The close handler is hooked before the worker starts.
            progressForm.progressWithStopControl1.CloseButton_click += new ProgressWithStopControl.CloseButtonClick(progressWithStopControl1_CloseButton_click);
            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                m_compAnalysisThread = null;
            }
            //启动进度条及子线程
            m_compAnalysisThread = new Thread(ComprehensiveAnalysisDtemp);
            // This five-element array differs from the standard handler's array: resultsText sits
            // fourth and the file list fifth, an order the thread method relies on.
            m_compAnalysisThread.Start(new object[] { name, ifsub, CompAnalysisSortType.FileSortByTime, resultsText, fileArr });
            progressForm.ShowDialog();
        }

        /// <summary>
        /// Rebuilds full paths for the list view's items in display order, assuming each item's
        /// Text is a file name inside COMMON.m_curPath.
        /// </summary>
        private string[] getViewListPath()
        {
            ListView.ListViewItemCollection items = myListView.Items;
            string[] viewListPath = new string[items.Count];
            int _i=0;
            foreach (ListViewItem t in items)
            {
                // Example: m_curPath "C:\data" with item "p1.jpg" gives "C:\data\p1.jpg".
                string v = COMMON.m_curPath + "\\" + t.Text;
                viewListPath[_i] = v;
                _i++;
            }
            return viewListPath;
        }


        private void toFilterThread()
        {

        }

    }
}
