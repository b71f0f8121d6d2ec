/*
 * Scans a chosen folder, or the file list currently shown, and turns the files into time-ordered
 * groups for comprehensive or geographic analysis. The menu handlers run on the UI thread. Each
 * one aborts any earlier worker in m_compAnalysisThread, opens a modal progress dialog and starts
 * a worker thread. The worker first collects files by kind (the ComprehensiveAnalysisPath family)
 * and then builds sorted records with GPS data (the sort step). It hands the result back to the UI
 * through Invoke on a finished delegate. Throughout the run, progress reaches the dialog through
 * Invoke(myProgressStep, n). The shared state is fileViewSource, progressForm, the two thread
 * fields, gpsList and resultsText.
 */
using AnalysisSDKAdapter;
using FTPClient;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Hprose.Client;
using IRAnalysis;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Analysis
{
    public partial class MainFormAT : BaseForm
    {
        /// <summary>
        /// Handles the comprehensive-analysis menu item. The scope comes from the clicked item's
        /// Tag: "0" means only the files in the current list view, and any other value means the
        /// selected folder plus all its subfolders. The method blocks in ShowDialog until the
        /// progress form closes.
        /// </summary>
        private void MenuItemTreeviewCompAnalysis_Click(object sender, EventArgs e)
        {
            // Analysis only reads local files, so when the view shows server files a message is
            // shown and nothing starts.
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }
            TreeNode selectedNode = this.treeViewLocal.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }
            // A running list-view loader is aborted first so it stops feeding the list while the
            // analysis thread works.
            if (this.m_ListViewThread != null && this.m_ListViewThread.IsAlive)
            {
                this.m_ListViewThread.Abort();
                this.m_ListViewThread = null;
            }
            string path;
            // Nodes with an empty Name carry their path in Text; all other nodes carry it in Name.
            if (selectedNode.Name == "")
            {
                path = selectedNode.Text;
            }
            else
            {
                path = selectedNode.Name;
            }
            bool ifsub = true;
            ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;
            if (clickedItem.Tag != null && clickedItem.Tag.ToString() == "0")
            {
                ifsub = false;
            }
            // The progress maximum is count*2. The collection pass steps 1 per recognised file and
            // the sort pass steps about 1 more, while unrecognised files step 2 at once. For
            // example, 10 files give a maximum of 20.
            int count = getFileCount(path, ifsub);
            if (this.progressForm != null)
            {
                // This only drops the reference to the previous dialog; a fresh one is built
                // below.
                this.progressForm = null;
            }
            string[] filePaths = null;
            if (ifsub)
            {
                this.progressForm = new ProgressForm(("综合分析当前目录及子目录"), count * 2, ProgressType.CompAnalysis);
            }
            else
            {
                // In list mode the shown paths replace the folder scan, and the count is
                // recomputed from them, so the earlier getFileCount value is discarded.
                filePaths = getViewListPath();
                count = filePaths.Count();
                this.progressForm = new ProgressForm("综合分析当前显示列表", count * 2, ProgressType.CompAnalysis);
            }
            // Lets the dialog's close button reach the stop handler of this form.
            this.progressForm.progressWithStopControl1.CloseButton_click += new ProgressWithStopControl.CloseButtonClick(progressWithStopControl1_CloseButton_click);
            // Only one analysis worker is kept. An earlier live one is aborted before its field is
            // replaced.
            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                this.m_compAnalysisThread = null;
            }
            this.m_compAnalysisThread = new Thread(ComprehensiveAnalysis);
            // The array order must match the unpacking in ComprehensiveAnalysis: path, ifsub, sort
            // type, then the file list (null in folder mode).
            this.m_compAnalysisThread.Start(new object[] { path, ifsub, global::Analysis.ComprehensiveAnalysis.CompAnalysisSortType.CapturTime, filePaths });
            // Modal, so this handler waits here while the worker reports progress through Invoke
            // calls.
            progressForm.ShowDialog();
        }

        /// <summary>
        /// 综合分析
        /// </summary>
        /// <param name="param"></param>
        private void ComprehensiveAnalysis(object param)
        {
            // The casts rely on the exact order built by the click handler. Any reordering throws
            // InvalidCastException on the worker thread.
            object[] subs = (object[])param;
            string path = (string)subs[0];
            bool ifsub = (bool)subs[1];
            ComprehensiveAnalysis.CompAnalysisSortType sttype = (ComprehensiveAnalysis.CompAnalysisSortType)subs[2];
            string[] filePaths = (string[])subs[3];

            // Collection must finish before sorting, because the sort pairs videos with GPS files
            // from the whole scan.
            List<FileInfoWithIcon>[] fileResult = ComprehensiveAnalysisPath(path, ifsub, filePaths);
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] results = ComprehensiveAnalysisSort(fileResult, sttype);
            fileResult = null;
            // Invoke runs the finished delegate on the UI thread and waits for it, passing the
            // four sorted lists.
            this.Invoke(myProgressFinished, ProgressType.CompAnalysis, results);
        }

        /// <summary>
        /// Icon转Bmp
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        private Bitmap IconToBmp(Icon icon)
        {
            // A missing icon yields null. Callers treat that as a reason to skip the file.
            if (icon == null)
            {
                return null;
            }
            // Conversion errors are only written to the console, and the method then returns null.
            Bitmap bmp = null;
            try
            {
                bmp = icon.ToBitmap();
            }
            catch (Exception e)
            {
                Console.WriteLine("Icon转Bmp出现错误:" + e);
            }
            return bmp;
        }

        /// <summary>
        /// Builds the analysis records. Group 0 becomes slot 0 and group 1 becomes slot 1. GPS
        /// files (group 3) are parsed into a scratch slot 4. Videos (group 2) are then paired with
        /// those tracks and placed in slot 2 or 3. Only slots 0-3 are returned, and each is
        /// numbered from 1 in time order.
        /// </summary>
        private List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] ComprehensiveAnalysisSort(List<FileInfoWithIcon>[] resultin, ComprehensiveAnalysis.CompAnalysisSortType type)
        {
            // Slot 4 holds GPS tracks waiting to be paired with videos. Tracks are removed when
            // matched, and any left over are dropped at the end.
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] result = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>[5];
            result[0] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            result[1] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            result[2] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            result[3] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            result[4] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();

            //处理jpg
            foreach (FileInfoWithIcon temp in resultin[0])
            {
                DateTime time;
                // A shooting time after 1800-01-01 is taken as real. Otherwise the earlier of
                // creation and modification time is used. Example: created 10:05 and modified
                // 09:50 gives 09:50. Equal values take the modification time, which is the same
                // instant.
                if (temp.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01")) //若图片上有拍摄时间，取图片上的拍摄时间
                {
                    time = temp.fileInfoShow.picshoottime;
                }
                else if (temp.fileInfoShow.createtime >= temp.fileInfoShow.modifytime)//若没有拍摄时间，则取创建与更改中较小的一个
                {
                    time = temp.fileInfoShow.modifytime;
                }
                else
                {
                    time = temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis file = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                file.name = temp.fileInfoShow.filename;
                file.shortname = Path.GetFileNameWithoutExtension(file.name);
                // Files whose icon cannot become a bitmap are skipped, and no progress step is
                // reported for them.
                Bitmap bmp = IconToBmp(temp.largeIcon);
                if (bmp == null)
                {
                    continue;
                }
                file.image = bmp;
                file.latitude = temp.fileInfoShow.latitude;
                file.longitude = temp.fileInfoShow.longitude;
                file.time = time;
                // A position of exactly 0,0 counts as no GPS fix, so GPSWithTimes stays unset for
                // that image.
                if(file.latitude!=0 || file.longitude!=0) //过滤经纬度为0的点
                {
                    file.GPSWithTimes = new List<ComprehensiveAnalysis.GPSandTime>();
                    file.GPSWithTimes.Add(new ComprehensiveAnalysis.GPSandTime(file.time, file.latitude, file.longitude));
                }
                // Insertion keeps the list ascending. The file goes before the first entry with a
                // strictly later time, so equal times keep scan order. Example: times [9,11] and a
                // new 10 give index 1; a new 11 goes after the existing 11.
                bool bCompared = false;
                for (int i = 0; i < result[0].Count; i++)
                {
                    if (result[0][i].time > time)
                    {
                        result[0].Insert(i, file);
                        bCompared = true;
                        break;
                    }
                }
                if (!bCompared)
                {
                    result[0].Add(file);
                }
                this.Invoke(myProgressStep, 1);
                Application.DoEvents();
            }

            //处理bmp
            foreach (FileInfoWithIcon temp in resultin[1])
            {
                // Same timestamp, icon, GPS and ordering rules as the image loop above, feeding
                // slot 1.
                DateTime time;
                if (temp.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01")) //若图片上有拍摄时间，取图片上的拍摄时间
                {
                    time = temp.fileInfoShow.picshoottime;
                }
                else if (temp.fileInfoShow.createtime >= temp.fileInfoShow.modifytime)//若没有拍摄时间，则取创建与更改中较小的一个
                {
                    time = temp.fileInfoShow.modifytime;
                }
                else
                {
                    time = temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis file = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                file.name = temp.fileInfoShow.filename;
                file.shortname = Path.GetFileNameWithoutExtension(file.name);
                Bitmap bmp = IconToBmp(temp.largeIcon);
                if (bmp == null)
                {
                    continue;
                }
                file.image = bmp;
                file.latitude = temp.fileInfoShow.latitude;
                file.longitude = temp.fileInfoShow.longitude;
                file.time = time;
                if (file.latitude != 0 || file.longitude != 0) //过滤经纬度为0的点
                {
                    file.GPSWithTimes = new List<ComprehensiveAnalysis.GPSandTime>();
                    file.GPSWithTimes.Add(new ComprehensiveAnalysis.GPSandTime(file.time, file.latitude, file.longitude));
                }
                bool bCompared = false;
                for (int i = 0; i < result[1].Count; i++)
                {
                    if (result[1][i].time > time)
                    {
                        result[1].Insert(i, file);
                        bCompared = true;
                        break;
                    }
                }
                if (!bCompared)
                {
                    result[1].Add(file);
                }
                this.Invoke(myProgressStep, 1);
                Application.DoEvents();
            }

            //处理srt插入数组result[4]中
            foreach (FileInfoWithIcon temp in resultin[3])
            {
                // GPS files are handled before videos because the video loop searches slot 4 for
                // them. Only files with at least one parsed fix are kept. The first fix supplies
                // the position and start time, and slot 4 stays in scan order.
                List<ComprehensiveAnalysis.GPSandTime> list = ReadGPSfromFile(temp.fileInfoShow.filename);
                if (list != null)
                {
                    ComprehensiveAnalysis.FileInfoCompAnalysis file = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                    file.name = temp.fileInfoShow.filename;
                    file.shortname = Path.GetFileNameWithoutExtension(file.name);
                    file.latitude = list[0].latitude;
                    file.longitude = list[0].longitude;
                    file.time = list[0].time;
                    file.GPSWithTimes = list;

                    result[4].Add(file);
                }
                this.Invoke(myProgressStep, 1);
                Application.DoEvents();
            }

            //处理mp4
            foreach (FileInfoWithIcon temp in resultin[2])
            {
                // Null entries are skipped without a progress step.
                if (temp == null)
                {
                    continue;
                }
                DateTime time;
                // Videos never use a shooting time. They start from the earlier of creation and
                // modification time, and a matched GPS track overrides this below.
                if (temp.fileInfoShow.createtime >= temp.fileInfoShow.modifytime)//取创建与更改中较小的一个
                {
                    time = temp.fileInfoShow.modifytime;
                }
                else
                {
                    time = temp.fileInfoShow.createtime;
                }
                ComprehensiveAnalysis.FileInfoCompAnalysis file = new ComprehensiveAnalysis.FileInfoCompAnalysis();
                file.name = temp.fileInfoShow.filename;
                file.shortname = Path.GetFileNameWithoutExtension(file.name);
                file.time = time;

                Bitmap bmp = IconToBmp(temp.largeIcon);
                if (bmp == null)
                {
                    continue;
                }
                file.image = bmp;
                //将同名的GPS和视频结合起来
                List<int> indexList = new List<int>();
                // Finds every GPS track with the same name without extension, in any folder.
                // Example: clip.mp4 matches clip.srt wherever it was scanned.
                for (int i = 0; i < result[4].Count; i++)
                {
                    if (result[4][i].shortname == file.shortname)
                    {
                        indexList.Add(i);
                    }
                }
                // A single candidate is taken directly. It is removed from slot 4 so no later
                // video can claim the same track.
                if (indexList.Count == 1)
                {
                    ComprehensiveAnalysis.FileInfoCompAnalysis srtFile = result[4][indexList[0]];
                    file.time = srtFile.time;
                    file.latitude = srtFile.latitude;
                    file.longitude = srtFile.longitude;
                    file.GPSWithTimes = srtFile.GPSWithTimes;

                    result[4].RemoveAt(indexList[0]);
                }
                else if (indexList.Count > 1)
                {
                    //1如果有在同一个目录的gps文件，选择那一个
                    bool catched = false;
                    // With several candidates, a track in the video's own directory wins, and the
                    // first such index is used.
                    string path1 = Path.GetDirectoryName(file.name);
                    foreach (int index in indexList)
                    {
                        string path2 = Path.GetDirectoryName(result[4][index].name);
                        if (path1 == path2)
                        {
                            ComprehensiveAnalysis.FileInfoCompAnalysis srtFile = result[4][index];
                            file.time = srtFile.time;
                            file.latitude = srtFile.latitude;
                            file.longitude = srtFile.longitude;
                            file.GPSWithTimes = srtFile.GPSWithTimes;
                            result[4].RemoveAt(index);
                            catched = true;
                            break;
                        }
                    }
                    if (!catched)
                    {
                        //2如果不在同一个目录的gps文件，选择最接近时间的那个gps文件
                        int n = -1;
                        // Otherwise the chosen track is the one whose span (last fix time minus
                        // first) is closest to the video's totalSeconds. A one-fix track counts as
                        // 1 second. Example: a 120 s video against tracks spanning 100 s and 130 s
                        // gives deltas 20 and 10, so the second wins. The strict > keeps the
                        // earlier track on ties.
                        float timeDelta = float.MaxValue;
                        foreach (int index in indexList)
                        {
                            List<ComprehensiveAnalysis.GPSandTime> list = result[4][index].GPSWithTimes;
                            //gps结束时间-视频文件时长
                            float totalsecond = list.Count > 1 ? (float)(list[list.Count - 1].time - list[0].time).TotalSeconds : 1;

                            float ftimeDelta = Math.Abs(totalsecond - temp.fileInfoShow.totalSeconds);

                            if (timeDelta > ftimeDelta)
                            {
                                timeDelta = ftimeDelta;
                                n = index;
                            }
                        }
                        {
                            ComprehensiveAnalysis.FileInfoCompAnalysis srtFile = result[4][n];
                            file.time = srtFile.time;
                            file.latitude = srtFile.latitude;
                            file.longitude = srtFile.longitude;
                            file.GPSWithTimes = srtFile.GPSWithTimes;
                            result[4].RemoveAt(n);
                        }
                    }
                };
                //通过图像和分辨率判断红外视频 是否为IR视频
                bool bIR = false;
                bool bCurSys = false;

                // The tests run in order. A palette over 256 entries or a width over 1024 sets
                // bCurSys. Only after those does an exact thermal resolution (640x512, 640x480,
                // 400x300, 384x288, 336x256 or 320x240) set bIR, so a wide frame is never classed
                // as IR.
                if (bmp.Palette.Entries.Length > 256)
                {
                    bCurSys = true;
                }
                else if (temp.fileInfoShow.resolutex > 1024)
                {
                    bCurSys = true;
                }
                else if (temp.fileInfoShow.resolutex == 640 && temp.fileInfoShow.resolutey == 512)
                {
                    bIR = true;
                }
                else if (temp.fileInfoShow.resolutex == 640 && temp.fileInfoShow.resolutey == 480)
                {
                    bIR = true;
                }
                else if (temp.fileInfoShow.resolutex == 400 && temp.fileInfoShow.resolutey == 300)
                {
                    bIR = true;
                }
                else if (temp.fileInfoShow.resolutex == 384 && temp.fileInfoShow.resolutey == 288)
                {
                    bIR = true;
                }
                else if (temp.fileInfoShow.resolutex == 336 && temp.fileInfoShow.resolutey == 256)
                {
                    bIR = true;
                }
                else if (temp.fileInfoShow.resolutex == 320 && temp.fileInfoShow.resolutey == 240)
                {
                    bIR = true;
                }

                // Slot 3 is the default, so videos matching neither test also land there. Example:
                // 1920x1080 goes to slot 3 by width, 640x512 to slot 2, and 800x600 to slot 3 by
                // default.
                int DataType = 3; //0:图像，1：可见光； 2：红外视频；  3：超光谱视频
                if (bIR)
                {
                    DataType = 2;
                }
                else if (bCurSys)
                {
                    DataType = 3;
                }

                // Same ascending insertion as the images, but keyed on file.time, which may now be
                // the GPS start time.
                bool bCompared = false;
                for (int i = 0; i < result[DataType].Count; i++)
                {
                    if (result[DataType][i].time > file.time)
                    {
                        result[DataType].Insert(i, file);
                        bCompared = true;
                        break;
                    }
                }
                if (!bCompared)
                {
                    result[DataType].Add(file);
                }
                this.Invoke(myProgressStep, 1);
                Application.DoEvents();
            }

            // Copies out only slots 0-3, which discards any GPS tracks no video claimed.
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] result2 = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>[4];

            result2[0] = result[0];
            result2[1] = result[1];
            result2[2] = result[2];
            result2[3] = result[3];
            result = null;

            foreach (List<ComprehensiveAnalysis.FileInfoCompAnalysis> re in result2)
            {
                // Numbering restarts at 1 for each list and follows the final time order. Example:
                // three IR images get tags 1, 2 and 3.
                int i = 1;
                foreach (ComprehensiveAnalysis.FileInfoCompAnalysis tag in re)
                {
                    tag.tag = i++;
                }
            }
            return result2;
        }

        /// <summary>
        /// 读取srt GPS数据
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private List<ComprehensiveAnalysis.GPSandTime> ReadGPSfromFile(string filename)
        {
            // Parses subtitle-style blocks of four non-blank lines: an integer index, a time-range
            // line, a date-time line and a GPS line. Encoding.Default is the system ANSI code
            // page.
            StreamReader sr = new StreamReader(filename, Encoding.Default);
            string line;
            // flag is the expected position in the current block. It is advanced only for
            // non-blank lines, so blank separators never shift it.
            int flag = 1;
            int n;
            ComprehensiveAnalysis.GPSandTime temp = null;
            List<ComprehensiveAnalysis.GPSandTime> list = new List<ComprehensiveAnalysis.GPSandTime>();

            System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(" --> ([0-9]{2}:[0-9]{2}:[0-9]{2})", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Regex r2 = new System.Text.RegularExpressions.Regex("^GPS\\(([0-9]{1,10}\\.[0-9]{1,10})\\,([0-9]{1,10}\\.[0-9]{1,10})\\,([0-9]{1,10}\\.[0-9]{1,10})M\\)", System.Text.RegularExpressions.RegexOptions.Compiled);

            while ((line = sr.ReadLine()) != null)  // 直接从文件流里读数据进行操作，很奇妙
            {
                if (line.Trim() == "") // 空
                {
                    continue;
                }
                // Any line that fails its check sets flag back to 1 and drops the partial record.
                // Parsing then resynchronises at the next line that reads as an integer.
                switch (flag++)
                {
                    case 1: //取序号
                        // The index value is not used; the line only has to parse as an integer to
                        // open a block.
                        if (!int.TryParse(line, out n))
                        {
                            flag = 1;
                            temp = null;
                            continue;
                        }
                        temp = new ComprehensiveAnalysis.GPSandTime();
                        break;
                    case 2: //取时间
                        // The range line must contain " --> " followed by hh:mm:ss. The captured
                        // texts are not used further.
                        System.Text.RegularExpressions.Match m1 = r1.Match(line);
                        if (m1.Success)
                        {
                            string time1 = m1.Groups[0].Value;
                            string time2 = m1.Groups[1].Value;
                        }
                        else
                        {
                            flag = 1;
                            temp = null;
                            continue;
                        }
                        break;
                    case 3: //取时间
                        // The third line must parse as a DateTime, and that value becomes the fix
                        // time.
                        if (!DateTime.TryParse(line, out temp.time))
                        {
                            flag = 1;
                            temp = null;
                            continue;
                        }
                        break;
                    case 4: //取GPS坐标
                        // Expects GPS(a,b,cM). The first number is stored as latitude and the
                        // second as longitude, and the third is matched but ignored. Each number
                        // needs a decimal point and has no sign, so "GPS(30,120,5M)" fails the
                        // match.
                        System.Text.RegularExpressions.Match m2 = r2.Match(line);
                        if (m2.Success)
                        {
                            temp.latitude = Double.Parse(m2.Groups[1].Value);
                            temp.longitude = Double.Parse(m2.Groups[2].Value);
                            list.Add(temp);
                        }
                        // After the fourth line the block ends whether or not the GPS line
                        // matched, so an unmatched block adds nothing.
                        flag = 1;
                        temp = null;
                        break;
                    default:
                        break;
                }
            }
            // An empty result becomes null, which makes the sort step skip the file.
            if (list.Count == 0)
            {
                return null;
            }
            return list;
        }

        /// <summary>
        /// Handles an image the SDK recognises. It loads the bitmap and temperature array, fills a
        /// new FileInfoToShow with size and min/max temperature, appends a longitude/latitude pair
        /// to gpsList and sends the file to the list view. btmap and fileInfoToShow are value
        /// parameters, so the objects made here stay local.
        /// </summary>
        private void LoadingData(string path, FileType fileType, Bitmap btmap, 
            FileInfoToShow fileInfoToShow)
        {
            if (SDKAdapter.GetImg(path, fileType, ref btmap))
            {
                float[] data = new float[0];
                SDKAdapter.GetImgTempData(path, fileType, ref data);

                fileInfoToShow = new FileInfoToShow();
                fileInfoToShow.resolutex = btmap.Width;
                fileInfoToShow.resolutey = btmap.Height;
                if (data != null && data.Length > 0)
                {
                    // Min and max are seeded from the first value, which makes the else-if scan
                    // enough. Example: [20,18,25] gives min 18 and max 25. With no data both keep
                    // the defaults of the new object.
                    fileInfoToShow.maxtemp = fileInfoToShow.mintemp = data[0];
                }
                foreach (float f in data ?? new float[0])
                {
                    if (f < fileInfoToShow.mintemp)
                    {
                        fileInfoToShow.mintemp = f;
                    }
                    else if (f > fileInfoToShow.maxtemp)
                    {
                        fileInfoToShow.maxtemp = f;
                    }
                }

                FileInfoWithIcon file = new FileInfoWithIcon(path,
                    btmap, fileInfoToShow);
                // The pair is stored with longitude first and latitude second.
                gpsList.Add(new double[] {
                    fileInfoToShow.longitude
                    , fileInfoToShow.latitude }
                    );
                this.Invoke(myAddListViewUI, file);
                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                // If the SDK cannot load the image, the file is still listed with its path only.
                FileInfoWithIcon file = new FileInfoWithIcon(path);
                this.Invoke(myAddListViewUI, file);
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// 按类型收集综合分析的文件：0红外图像，1可见光图像，2视频，3GPS
        /// </summary>
        private List<FileInfoWithIcon>[] ComprehensiveAnalysisPath(string rootpath, bool ifsub, string[] filePaths)
        {
            // Resets the view source to local files as a side effect, even when the root is empty
            // and the method returns null.
            fileViewSource = "client";
            if (rootpath == null || rootpath == "")
            {
                return null;
            }
            List<FileInfoWithIcon>[] result = new List<FileInfoWithIcon>[4];
            result[0] = new List<FileInfoWithIcon>();
            result[1] = new List<FileInfoWithIcon>();
            result[2] = new List<FileInfoWithIcon>();
            result[3] = new List<FileInfoWithIcon>();

            string[] files = null;
            // In list mode only the given paths are used. In folder mode only the files directly
            // in rootpath are read here, and subfolders are handled below.
            if (filePaths != null)
            {
                files = filePaths;
            }
            else
            {
                files = Directory.GetFiles(rootpath);
            }

            foreach (string file in files)
            {
                string extension = Path.GetExtension(file).ToLower();
                // SDK-recognised jpg/bmp files go through LoadingData. That shows them in the list
                // view but adds them to no group and reports no step here. Otherwise a ReadFile
                // result of 0 with a bitmap puts the file in group 0, and anything else puts it in
                // group 1.
                if (extension == ".jpg" || extension == ".bmp")
                {
                    FileType fileType = FileTypeManager.isFileType(file);
                    Bitmap btmap = null;
                    FileInfoToShow fileInfoToShow = null;
                    if (fileType != FileType.Undefined)
                    {
                        LoadingData(file, fileType, btmap,
                            fileInfoToShow);
                    }
                    else if (IRAnalysis.IRAInterface.ReadFile(file, out btmap, out fileInfoToShow) == 0 && btmap != null)
                    {
                        FileInfoWithIcon fileInfo = new FileInfoWithIcon(file, btmap, fileInfoToShow);
                        // The full path is stored because the sort step derives names and
                        // directories from it and reads GPS files by it.
                        fileInfo.fileInfoShow.filename = file;
                        result[0].Add(fileInfo);
                        this.Invoke(myProgressStep, 1);
                        Application.DoEvents();
                    }
                    else
                    {
                        FileInfoWithIcon fileInfo = new FileInfoWithIcon(file);
                        fileInfo.fileInfoShow.filename = file;
                        result[1].Add(fileInfo);
                        this.Invoke(myProgressStep, 1);
                        Application.DoEvents();
                    }
                }
                else if (COMMON.m_imgExtentions.Contains(extension))
                {
                    FileInfoWithIcon fileInfo = new FileInfoWithIcon(file);
                    fileInfo.fileInfoShow.filename = file;
                    result[1].Add(fileInfo);
                    this.Invoke(myProgressStep, 1);
                    Application.DoEvents();
                }
                else if (COMMON.m_movExtentions.Contains(extension))
                {
                    FileInfoWithIcon fileInfo = new FileInfoWithIcon(file);
                    fileInfo.fileInfoShow.filename = file;
                    result[2].Add(fileInfo);
                    this.Invoke(myProgressStep, 1);
                    Application.DoEvents();
                }
                else if (COMMON.m_srtExtentions.Contains(extension))
                {
                    FileInfoWithIcon fileInfo = new FileInfoWithIcon(file);
                    fileInfo.fileInfoShow.filename = file;
                    result[3].Add(fileInfo);
                    this.Invoke(myProgressStep, 1);
                    Application.DoEvents();
                }
                else
                {
                    // A file of no handled kind steps 2 at once, since it never reaches the sort
                    // step's second step.
                    this.Invoke(myProgressStep, 2);
                    Application.DoEvents();
                }
            }
            // Subfolders are scanned recursively in folder mode and their groups appended in
            // directory order. List mode arrives here with ifsub false, so it never recurses.
            if (ifsub)
            {
                string[] dirs = Directory.GetDirectories(rootpath);
                foreach (string dir in dirs)
                {
                    List<FileInfoWithIcon>[] temp = ComprehensiveAnalysisPath(dir, true, null);
                    if (temp != null)
                    {
                        if (temp[0].Count > 0)
                        {
                            result[0].AddRange(temp[0]);
                        }
                        if (temp[1].Count > 0)
                        {
                            result[1].AddRange(temp[1]);
                        }
                        if (temp[2].Count > 0)
                        {
                            result[2].AddRange(temp[2]);
                        }
                        if (temp[3].Count > 0)
                        {
                            result[3].AddRange(temp[3]);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 统一影像地理分析菜单
        /// </summary>
        private void toolStripMenuItemMapAnalysis_Click(object sender, EventArgs e)
        {
            // Geographic analysis menu: asks for a second path through ImageDtempContrastForm,
            // then scans both the selected path and that second path on a worker thread.
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }
            TreeNode selectedNode = this.treeViewLocal.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }

            if (this.m_ListViewThread != null && this.m_ListViewThread.IsAlive)
            {
                this.m_ListViewThread.Abort();
                this.m_ListViewThread = null;
            }
            TreeNodeCollection nodes = this.treeViewLocal.Nodes;
            // Set before the dialog is built because the dialog receives it as its mode.
            this.analysisType = "geographicAnalysis";
            string path;
            ImageDtempContrastForm collectForm;
            if (selectedNode.Name == "")
            {
                path = selectedNode.Text;
                collectForm = new ImageDtempContrastForm(selectedNode.Text, analysisType, nodes);
            }
            else
            {
                path = selectedNode.Name;
                collectForm = new ImageDtempContrastForm(selectedNode.Name, analysisType, nodes);
            }

            // Cleared before the dialog opens, so an empty value afterwards means no second path
            // was supplied and nothing is started.
            this.resultsText = "";
            collectForm.ShowDialog(this);
            collectForm.Dispose();
            collectForm = null;
            if ("".Equals(this.resultsText))
            {
                return;
            }
            bool ifsub = true;
            ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;
            if (clickedItem.Tag != null && clickedItem.Tag.ToString() == "0")
            {
                ifsub = false;
            }
            // Both paths are counted so the progress maximum covers the two scans. List mode later
            // replaces this with the shown list's size.
            int count1 = getFileCount(path, ifsub);
            int count2 = getFileCount(this.resultsText, ifsub);
            int count = count1 + count2;

            if (this.progressForm != null)
            {
                this.progressForm = null;
            }
            string[] filePaths = null;
            if (ifsub)
            {
                this.progressForm = new ProgressForm(("地理分析当前目录及子目录"), count * 2, ProgressType.CompAnalysis);
            }
            else
            {
                filePaths = getViewListPath();
                count = filePaths.Count();
                this.progressForm = new ProgressForm("地理分析当前显示列表", count * 2, ProgressType.CompAnalysis);
            }
            this.progressForm.progressWithStopControl1.CloseButton_click += new ProgressWithStopControl.CloseButtonClick(progressWithStopControl1_CloseButton_click);
            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                this.m_compAnalysisThread = null;
            }
            this.m_compAnalysisThread = new Thread(ComprehensiveAnalysisMap);
            // The order must match ComprehensiveAnalysisMap: path, ifsub, sort type, second path,
            // file list.
            this.m_compAnalysisThread.Start(new object[] { path, ifsub, global::Analysis.ComprehensiveAnalysis.CompAnalysisSortType.CapturTime, resultsText, filePaths });
            progressForm.ShowDialog();
        }

        /// <summary>
        /// 综合分析地理分析
        /// </summary>
        /// <param name="param"></param>
        private void ComprehensiveAnalysisMap(object param)
        {
            // The second path is always scanned as a folder (null list), and only the selected
            // path can use the shown list.
            object[] subs = (object[])param;
            string path = (string)subs[0];
            bool ifsub = (bool)subs[1];
            ComprehensiveAnalysis.CompAnalysisSortType sttype = (ComprehensiveAnalysis.CompAnalysisSortType)subs[2];
            string strDtempPath = (string)subs[3];
            string[] filePaths = (string[])subs[4];
            List<FileInfoWithIcon> fileResultDtemp = ComprehensiveAnalysisPathMap(strDtempPath, ifsub, null);
            List<FileInfoWithIcon> fileResultCapture = ComprehensiveAnalysisPathMap(path, ifsub, filePaths);
            List<FileInfoWithIcon>[] resultin = new List<FileInfoWithIcon>[2];
            resultin[0] = fileResultDtemp;
            resultin[1] = fileResultCapture;
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] resultout = ComprehensiveAnalysisSortMap(resultin, sttype);
            ComprehensiveAnalysis.FileInfoCompAnalysis mTemp = new ComprehensiveAnalysis.FileInfoCompAnalysis();
            // Each list is sorted ascending by time with an exchange sort: any later item earlier
            // than the one at j is swapped into j. Example: [3,1,2] becomes [1,3,2] and then
            // [1,2,3].
            for (int i = 0; i < resultout.Length; i++)
            {
                for (int j = 0; j < resultout[i].Count - 1; j++)
                {
                    for (int m = j; m < resultout[i].Count - 1; m++)
                    {
                        if (DateTime.Compare(resultout[i][j].time, resultout[i][m + 1].time) > 0)
                        {
                            mTemp = resultout[i][m + 1];
                            resultout[i][m + 1] = resultout[i][j];
                            resultout[i][j] = mTemp;
                        }
                    }
                }
            }
            resultin = null;
            fileResultDtemp = null;
            fileResultCapture = null;

            // The sorted lists go to the UI thread through myProgressFinishedMap, which Invoke
            // waits for.
            this.Invoke(myProgressFinishedMap, ProgressType.CompAnalysis, resultout);
        }

        //地理分析中的综合分析
        private void ComprehensiveAnalysisDtemp(object param)
        {
            object[] subs = (object[])param;
            string path = (string)subs[0];
            bool ifsub = (bool)subs[1];
            ComprehensiveAnalysis.CompAnalysisSortType sttype = (ComprehensiveAnalysis.CompAnalysisSortType)subs[2];
            string strDtempPath = (string)subs[3];
            string[] filePaths = (string[])subs[4];
            // The second path may hold several paths separated by ';'. Only the first is scanned,
            // but the full string still goes to the finished delegate.
            string[] strDtempPaths = strDtempPath.Split(';');
            string strDtempPathNew = strDtempPaths[0];
            List<FileInfoWithIcon> fileResultDtemp = ComprehensiveAnalysisPathDtempOne(strDtempPathNew, ifsub);
            List<FileInfoWithIcon> fileResultCapture = ComprehensiveAnalysisPathDtempTwo(path, ifsub, filePaths);
            List<FileInfoWithIcon>[] resultin = new List<FileInfoWithIcon>[2];
            resultin[0] = fileResultDtemp;
            resultin[1] = fileResultCapture;
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] resultout = ComprehensiveAnalysisSortDtemp(resultin, sttype);
            ComprehensiveAnalysis.FileInfoCompAnalysis mTemp = new ComprehensiveAnalysis.FileInfoCompAnalysis();
            // Same ascending exchange sort as in ComprehensiveAnalysisMap.
            for (int i = 0; i < resultout.Length; i++)
            {
                for (int j = 0; j < resultout[i].Count - 1; j++)
                {
                    for (int m = j; m < resultout[i].Count - 1; m++)
                    {
                        if (DateTime.Compare(resultout[i][j].time, resultout[i][m + 1].time) > 0)
                        {
                            mTemp = resultout[i][m + 1];
                            resultout[i][m + 1] = resultout[i][j];
                            resultout[i][j] = mTemp;
                        }
                    }
                }
            }
            // Invoke returns only after the UI delegate finishes. The icons and images are
            // disposed right after, so the delegate must take what it needs during the call.
            this.Invoke(myProgressFinishedDtemp, ProgressType.CompAnalysis, resultout, strDtempPath);

            for (int i = 0; i < fileResultDtemp.Count; i++)
            {
                fileResultDtemp[i].largeIcon.Dispose();
                fileResultDtemp[i].largeIcon = null;
                fileResultDtemp[i] = null;
            }
            for (int i = 0; i < fileResultCapture.Count; i++)
            {
                fileResultCapture[i].largeIcon.Dispose();
                fileResultCapture[i].largeIcon = null;
                fileResultCapture[i] = null;
            }
            fileResultDtemp = null;
            fileResultCapture = null;
            resultin = null;
            // Only images in output lists 0 and 1 are disposed here.
            for (int i = 0; i < resultout[0].Count; i++)
            {
                resultout[0][i].image.Dispose();
                resultout[0][i] = null;
            }
            for (int i = 0; i < resultout[1].Count; i++)
            {
                resultout[1][i].image.Dispose();
                resultout[1][i] = null;
            }
            resultout = null;
        }

        //仅统一影像地理分析
        private List<FileInfoWithIcon> ComprehensiveAnalysisPathMap(string rootpath, bool ifsub, string[] filePaths)
        {
            // Handles only jpg/bmp files. Each one is sent to the list view through LoadingData or
            // myAddListViewUI, and none is added to result. So the returned list is empty at every
            // level, including after the recursive merge.
            fileViewSource = "client";
            if (rootpath == null || rootpath == "")
            {
                return null;
            }
            List<FileInfoWithIcon> result = new List<FileInfoWithIcon>();

            string[] files = null;
            if (filePaths != null)
            {
                files = filePaths;
            }
            else
            {
                files = Directory.GetFiles(rootpath);
            }

            foreach (string file in files)
            {
                string extension = Path.GetExtension(file).ToLower();
                if (extension == ".jpg" || extension == ".bmp")
                {
                    FileType fileType = FileTypeManager.isFileType(file);
                    Bitmap btmap = null;
                    FileInfoToShow fileInfoToShow = null;
                    if (fileType != FileType.Undefined)
                    {
                        LoadingData(file, fileType, btmap,
                            fileInfoToShow);
                    }
                    else
                    {
                        if (IRAnalysis.IRAInterface.ReadFile(file, out btmap, out fileInfoToShow) == 0 && btmap != null)
                        {
                            FileInfoWithIcon fileInfo = new FileInfoWithIcon(file, btmap, fileInfoToShow);
                            // For a file ReadFile can read, a longitude/latitude pair is appended
                            // to gpsList before it is listed.
                            gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                            this.Invoke(myAddListViewUI, fileInfo);
                            Application.DoEvents();
                            continue;
                        }
                        else
                        {
                            // Unreadable images are still listed by path.
                            FileInfoWithIcon fileInfo = new FileInfoWithIcon(file);
                            this.Invoke(myAddListViewUI, fileInfo);
                            Application.DoEvents();
                            continue;
                        }
                    }
                }
                else
                {
                    // Non-image files step the progress by 2, matching the collection step in
                    // ComprehensiveAnalysisPath.
                    this.Invoke(myProgressStep, 2);
                    Application.DoEvents();
                }
            }
            // Recurses into subfolders in folder mode, passing no list so each level reads its own
            // directory.
            if (ifsub)
            {
                string[] dirs = Directory.GetDirectories(rootpath);
                foreach (string dir in dirs)
                {
                    List<FileInfoWithIcon> temp = ComprehensiveAnalysisPathMap(dir, true, null);
                    if (temp != null && temp.Count > 0)
                    {
                        result.AddRange(temp);
                    }
                }
            }
            return result;
        }
    }
}
