/*
 * Runs folder-wide analyses on a worker thread and returns the grouped results to the UI. The menu
 * handlers choose a root folder from the tree, or the list currently shown, and size a modal
 * ProgressForm. They then start m_compAnalysisThread with an object[] whose element order must
 * match the casts in the worker. The workers scan the files and group them by kind. They build
 * time-ordered FileInfoCompAnalysis lists, attaching GPS tracks read from subtitle files to videos
 * with the same base name. They report progress and the final result back through Invoke on the
 * myProgress delegates. The progress maximum is twice the file count. A scanned file usually
 * advances the bar once when read and once when sorted, and a skipped file advances it by two at
 * once.
 */
using AnalysisSDKAdapter;
using ComprehensiveAnalysis;
using IRAnalysis;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Thermal
{
    public partial class MainFormAT : BaseForm
    {
        #region 综合分析

        /// <summary>
        /// Starts a comprehensive analysis of the folder selected in treeViewLocal. The menu item's
        /// Tag chooses between a recursive folder scan and the list currently shown.
        /// </summary>
        private void MenuItemTreeviewCompAnalysis_Click(object sender, EventArgs e)
        {
            // Only local files can be analysed; when the view shows server files, a message is
            // shown instead.
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }
            TreeNode selectNode = treeViewLocal.SelectedNode;
            if (selectNode == null)
            {
                return;
            }
            // The list-view loader thread is stopped first so that it does not keep working over
            // the same files while the analysis runs.
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }


            string rootpath;

            // A tree node's Name holds its path when set; nodes with an empty Name fall back to
            // their Text.
            if (selectNode.Name != "")
            {
                rootpath = selectNode.Name;
            }
            else
            {
                rootpath = selectNode.Text;
            }
            bool ifsub = true;
            System.Windows.Forms.ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // A Tag of "0" means only the items currently shown in the list are analysed, with no
            // subfolders; any other Tag, or none, means a recursive scan.
            if (item.Tag != null && item.Tag.ToString() == "0")
            {
                ifsub = false;
            }
            // The file count sizes the progress bar; in list mode it is replaced below by the
            // number of listed paths.
            int maxvalue = getFileCount(rootpath, ifsub);

            if (progressForm != null)
            {
                progressForm = null;
            }
            string[] filePaths = null;
            if (ifsub)
            {
                // The maximum is doubled because a file advances the bar once while scanned and
                // once while sorted. For example, 10 files give a range of 20.
                progressForm = new ProgressForm("综合分析当前目录及子目录", maxvalue * 2, ProgressType.CompAnalysis);
            }
            else
            {
                // In list mode the worker receives these explicit paths and does not enumerate the
                // folder itself.
                filePaths = getViewListPath();
                maxvalue = filePaths.Count();
                progressForm = new ProgressForm("综合分析当前显示列表", maxvalue * 2, ProgressType.CompAnalysis);


            }
            // The close button on the progress form is wired to the shared handler, so the user
            // can stop the run.
            progressForm.progressWithStopControl1.CloseButton_click += progressWithStopControl1_CloseButton_click;

            // A previous analysis still running is aborted before a new thread takes over the
            // shared field.
            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                m_compAnalysisThread = null;
            }
            m_compAnalysisThread = new Thread(ComprehensiveAnalysis);

            CompAnalysisSortType sortType = CompAnalysisSortType.Time;
            // The worker unpacks this array by position: rootpath, ifsub, sortType, filePaths.
            // Changing the order here requires the same change in ComprehensiveAnalysis.
            object[] param = new object[] { rootpath, ifsub, sortType, filePaths };
            m_compAnalysisThread.Start(param);
           
            // ShowDialog blocks this handler but keeps pumping messages, which lets the worker's
            // Invoke calls for progress and completion run on the UI thread.
            progressForm.ShowDialog();

        }

        /// <param name="param">string rootpath,bool ifsub,CompAnalysisSortType sortType,string[] filePaths</param>
        private void ComprehensiveAnalysis(object param)
        {
            // Runs on m_compAnalysisThread. It unpacks the parameters in the order built by
            // MenuItemTreeviewCompAnalysis_Click.
            object[] fileparams = (object[])param;
            string rootPath = (string)fileparams[0];
            bool ifsub = (bool)fileparams[1];
            CompAnalysisSortType sortType = (CompAnalysisSortType)fileparams[2];
            string[] filePaths = (string[])fileparams[3];

            #region 读取文件
            // Scanning produces four raw groups; sorting turns them into four time-ordered lists
            // of FileInfoCompAnalysis.
            List<FileInfoWithIcon>[] resultin = ComprehensiveAnalysisPath(rootPath, ifsub, filePaths);
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] analysisResult = ComprehensiveAnalysisSort(resultin, sortType);
            resultin = null;
            #endregion
            // The result is handed to the UI thread through myProgressFinished together with the
            // progress type.
            this.Invoke(myProgressFinished, new object[] { ProgressType.CompAnalysis, analysisResult });
        }

        /// <summary>
        /// Returns null both for a null icon and when the conversion throws. Callers treat null as
        /// "no preview" and skip the file.
        /// </summary>
        private Bitmap IconToBmp(Icon icon)
        {
            if (icon == null)
            {
                return null;
            }
            Bitmap bmp = null;
            try
            {
                bmp = icon.ToBitmap();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Icon转Bmp出现错误:" + ex);
            }
            return bmp;
        }

        /// <summary>
        /// Turns the scanned groups into ordered display entries. Groups 0 and 1 become images
        /// sorted by time. Group 3 subtitles are parsed into GPS tracks in a temporary slot 4.
        /// Group 2 videos take their time and track from a matching subtitle and are then placed in
        /// slot 2 or 3.
        /// </summary>
        private List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] ComprehensiveAnalysisSort(List<FileInfoWithIcon>[] resultin, CompAnalysisSortType type)
        {
            // Slot 4 only holds subtitle tracks waiting to be matched with videos. It is left out
            // of the returned array, so subtitles without a matching video are dropped.
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] resultout = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>[5];
            resultout[0] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            resultout[1] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            resultout[2] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            resultout[3] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            resultout[4] = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>();
            // Radiometric images from scan group 0 go to result slot 0.
            foreach (FileInfoWithIcon imgfile in resultin[0])
            {
                DateTime time;
                // The shooting time is used when it is later than the year 1800 cut-off. Otherwise
                // the earlier of the creation and modification times is used: if the file was
                // created after its last modification, the modification time wins, and vice versa.
                if (imgfile.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    time = imgfile.fileInfoShow.picshoottime;//拍摄时间
                }
                else if (imgfile.fileInfoShow.createtime >= imgfile.fileInfoShow.modifytime)
                {
                    time = imgfile.fileInfoShow.modifytime;//文件修改日期
                }
                else
                {
                    time = imgfile.fileInfoShow.createtime;//文件创建日期
                }
                FileInfoCompAnalysis newinfo = new FileInfoCompAnalysis();
                newinfo.name = imgfile.fileInfoShow.filename;
                newinfo.shortname = Path.GetFileNameWithoutExtension(newinfo.name);
                // Files whose icon cannot be turned into a bitmap get no entry and no second
                // progress step.
                Bitmap bmp = IconToBmp(imgfile.largeIcon);
                if (bmp != null)
                {
                    newinfo.image = bmp;

                    newinfo.latitude = imgfile.fileInfoShow.latitude;
                    newinfo.longitude = imgfile.fileInfoShow.longitude;
                    newinfo.time = time;
                    // A position of exactly (0, 0) counts as "no GPS", so such images get no
                    // GPSWithTimes track.
                    if (newinfo.latitude != 0 || newinfo.longitude != 0)
                    {
                        newinfo.GPSWithTimes = new List<GPSandTime>();
                        newinfo.GPSWithTimes.Add(new GPSandTime(newinfo.time, newinfo.latitude, newinfo.longitude));
                    }

                    // Ordered insertion keeps the slot sorted by time, ascending. Only a strictly
                    // later entry triggers the insert, so equal times keep their arrival order.
                    // For example, times [1, 3] plus a new 3 give [1, 3, 3new].
                    bool flag = false;
                    for (int i = 0; i < resultout[0].Count; i++)
                    {
                        if (resultout[0][i].time > time)
                        {
                            resultout[0].Insert(i, newinfo);
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        resultout[0].Add(newinfo);
                    }
                    // This is the second progress step for this file; the first was made during
                    // the scan.
                    this.Invoke(myProgressStep, 1);
                }
            }
            // Non-radiometric images from scan group 1 follow the same time, GPS and ordering
            // rules into slot 1.
            foreach (FileInfoWithIcon imgfile in resultin[1])
            {
                DateTime time;
                if (imgfile.fileInfoShow.picshoottime > DateTime.Parse("1800-01-01"))
                {
                    time = imgfile.fileInfoShow.picshoottime;//拍摄时间
                }
                else if (imgfile.fileInfoShow.createtime >= imgfile.fileInfoShow.modifytime)
                {
                    time = imgfile.fileInfoShow.modifytime;//文件修改日期
                }
                else
                {
                    time = imgfile.fileInfoShow.createtime;//文件创建日期
                }
                FileInfoCompAnalysis newinfo = new FileInfoCompAnalysis();
                newinfo.name = imgfile.fileInfoShow.filename;
                newinfo.shortname = Path.GetFileNameWithoutExtension(newinfo.name);
                Bitmap bmp = IconToBmp(imgfile.largeIcon);
                if (bmp != null)
                {
                    newinfo.image = bmp;
                    newinfo.latitude = imgfile.fileInfoShow.latitude;
                    newinfo.longitude = imgfile.fileInfoShow.longitude;
                    newinfo.time = time;
                    if (newinfo.latitude != 0 || newinfo.longitude != 0)
                    {
                        newinfo.GPSWithTimes = new List<GPSandTime>();
                        newinfo.GPSWithTimes.Add(new GPSandTime(newinfo.time, newinfo.latitude, newinfo.longitude));
                    }

                    bool flag = false;
                    for (int i = 0; i < resultout[1].Count; i++)
                    {
                        if (resultout[1][i].time > time)
                        {
                            resultout[1].Insert(i, newinfo);
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        resultout[1].Add(newinfo);
                    }
                    this.Invoke(myProgressStep, 1);
                }
            }
            // Subtitles are parsed before videos so that slot 4 is complete when videos look for
            // their GPS track.
            foreach (FileInfoWithIcon sfile in resultin[3])
            {
                // A subtitle file with no usable GPS entry yields null and is skipped, but it
                // still advances the progress.
                List<GPSandTime> gpsWithTimes = ReadGPSfromFile(sfile.fileInfoShow.filename);
                if (gpsWithTimes != null)
                {
                    FileInfoCompAnalysis newinfo = new FileInfoCompAnalysis();
                    newinfo.name = sfile.fileInfoShow.filename;
                    newinfo.shortname = Path.GetFileNameWithoutExtension(newinfo.name);
                    // The first parsed entry supplies the start time and position, and the whole
                    // list becomes the track.
                    newinfo.latitude = gpsWithTimes[0].latitude;
                    newinfo.longitude = gpsWithTimes[0].longitude;
                    newinfo.time = gpsWithTimes[0].time;
                    newinfo.GPSWithTimes = gpsWithTimes;
                    resultout[4].Add(newinfo);
                }
                this.Invoke(myProgressStep, 1);
            }
            // Videos have no shooting time, so their time starts as the earlier of creation and
            // modification. It is replaced when a subtitle match is found.
            foreach (FileInfoWithIcon mfile in resultin[2])
            {
                if (mfile != null)
                {
                    DateTime time;
                    if (mfile.fileInfoShow.createtime >= mfile.fileInfoShow.modifytime)
                    {
                        time = mfile.fileInfoShow.modifytime;//文件修改日期
                    }
                    else
                    {
                        time = mfile.fileInfoShow.createtime;//文件创建日期
                    }
                    FileInfoCompAnalysis newinfo = new FileInfoCompAnalysis();
                    newinfo.name = mfile.fileInfoShow.filename;
                    newinfo.shortname = Path.GetFileNameWithoutExtension(newinfo.name);
                    newinfo.time = time;
                    Bitmap bmp = IconToBmp(mfile.largeIcon);
                    if (bmp != null)
                    {
                        newinfo.image = bmp;
                        #region 关联图像和视频
                        // A subtitle belongs to a video when both share the same file name without
                        // extension, in any folder.
                        List<int> relatedIndexes = new List<int>();
                        for (int itr = 0; itr < resultout[4].Count; itr++)
                        {
                            if (resultout[4][itr].shortname == newinfo.shortname)
                            {
                                relatedIndexes.Add(itr);
                            }

                        }
                        // A single match is taken over and removed from slot 4, so no other video
                        // can claim the same track.
                        if (relatedIndexes.Count == 1)
                        {
                            FileInfoCompAnalysis srtinfo = resultout[4][relatedIndexes[0]];
                            newinfo.time = srtinfo.time;
                            newinfo.latitude = srtinfo.latitude;
                            newinfo.longitude = srtinfo.longitude;
                            newinfo.GPSWithTimes = srtinfo.GPSWithTimes;
                            resultout[4].RemoveAt(relatedIndexes[0]);
                        }
                        else if (relatedIndexes.Count > 1)
                        {
                            // With several same-named subtitles, one in the video's own folder
                            // wins. Otherwise the one whose recorded span is closest to the
                            // video's length wins.
                            bool fileNameFlag = false;
                            //同名文件较多，关联优先级：同一目录 > 时长最接近
                            string path = Path.GetDirectoryName(newinfo.name);
                            foreach (int n in relatedIndexes)
                            {
                                // The first subtitle in the same directory is taken, and the
                                // search stops there.
                                if (path == Path.GetDirectoryName(resultout[4][n].name))
                                {
                                    FileInfoCompAnalysis srtinfo = resultout[4][n];
                                    newinfo.time = srtinfo.time;
                                    newinfo.latitude = srtinfo.latitude;
                                    newinfo.longitude = srtinfo.longitude;
                                    newinfo.GPSWithTimes = srtinfo.GPSWithTimes;
                                    resultout[4].RemoveAt(n);
                                    fileNameFlag = true;
                                    break;
                                }
                            }
                            // Example of the duration rule: candidate spans of 60 s and 118 s
                            // against a 120 s video give differences of 60 and 2, so the second is
                            // chosen.
                            if (!fileNameFlag)
                            {
                                int minIndex = -1;
                                float minValue = float.MaxValue;
                                foreach (int n in relatedIndexes)
                                {
                                    List<GPSandTime> gpsList = resultout[4][n].GPSWithTimes;
                                    // The span is the time between the first and last GPS entries.
                                    // A single-entry track counts as 1 second.
                                    float totalSeconds = gpsList.Count > 1 ? (float)(gpsList[gpsList.Count - 1].time - gpsList[0].time).TotalSeconds : 1;
                                    float tmpValue = Math.Abs(totalSeconds - mfile.fileInfoShow.totalSeconds);
                                    if (minValue > tmpValue)
                                    {
                                        minValue = tmpValue;
                                        minIndex = n;
                                    }
                                }
                                FileInfoCompAnalysis srtinfo = resultout[4][minIndex];
                                newinfo.time = srtinfo.time;
                                newinfo.latitude = srtinfo.latitude;
                                newinfo.longitude = srtinfo.longitude;
                                newinfo.GPSWithTimes = srtinfo.GPSWithTimes;
                                resultout[4].RemoveAt(minIndex);
                            }
                        }
                        #endregion
                        //判断是否为热像视频
                        bool seek = false, name = false, sor7 = false;
                        // A palette larger than 256 entries or a width above 1024 sets sor7.
                        // Otherwise, one of the listed width/height pairs sets seek.
                        if (bmp.Palette.Entries.Length > 256)
                        {
                            sor7 = true;
                        }
                        else if (mfile.fileInfoShow.resolutex > 1024)
                        {
                            sor7 = true;
                        }
                        else if (mfile.fileInfoShow.resolutex == 640 && mfile.fileInfoShow.resolutey == 512)
                        {
                            seek = true;
                        }
                        else if (mfile.fileInfoShow.resolutex == 640 && mfile.fileInfoShow.resolutey == 480)
                        {
                            seek = true;
                        }
                        else if (mfile.fileInfoShow.resolutex == 400 && mfile.fileInfoShow.resolutey == 300)
                        {
                            seek = true;
                        }
                        else if (mfile.fileInfoShow.resolutex == 384 && mfile.fileInfoShow.resolutey == 288)
                        {
                            seek = true;
                        }
                        else if (mfile.fileInfoShow.resolutex == 336 && mfile.fileInfoShow.resolutey == 256)
                        {
                            seek = true;
                        }
                        else if (mfile.fileInfoShow.resolutex == 320 && mfile.fileInfoShow.resolutey == 240)
                        {
                            seek = true;
                        }

                        // Only seek videos go to slot 2; sor7 and all other videos end up in slot
                        // 3.
                        int resultIndex = 3;

                        if (seek)
                        {
                            resultIndex = 2;
                        }
                        else if (sor7)
                        {
                            resultIndex = 3;
                        }
                        else
                        {
                            resultIndex = 3;
                        }

                        // The same ordered insertion as for images, keyed on the time possibly
                        // taken from the subtitle.
                        bool flag = false;
                        for (int i = 0; i < resultout[resultIndex].Count; i++)
                        {
                            if (resultout[resultIndex][i].time > newinfo.time)
                            {
                                resultout[resultIndex].Insert(i, newinfo);
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            resultout[resultIndex].Add(newinfo);
                        }
                        this.Invoke(myProgressStep, 1);
                    }

                }
            }

            // Only slots 0 to 3 are returned; unmatched subtitle tracks in slot 4 are discarded
            // here.
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] analysisResult0123 = new List<ComprehensiveAnalysis.FileInfoCompAnalysis>[4];
            analysisResult0123[0] = resultout[0];
            analysisResult0123[1] = resultout[1];
            analysisResult0123[2] = resultout[2];
            analysisResult0123[3] = resultout[3];
            resultout = null;
            // Each returned list gets a 1-based tag in its time order. For example, the
            // third-earliest video in slot 2 gets tag 3.
            foreach (var analysisResult in analysisResult0123)
            {
                int idIndex = 1;
                foreach (ComprehensiveAnalysis.FileInfoCompAnalysis res in analysisResult)
                {
                    res.tag = idIndex++;
                }
            }
            return analysisResult0123;
        }


        /// <summary>
        /// Parses a subtitle file into GPS points. Each record is an index line, a timing line, a
        /// date-time line and a GPS line. Returns null when no record yields a position.
        /// </summary>
        private List<GPSandTime> ReadGPSfromFile(string filename)
        {
            StreamReader sr = new StreamReader(filename, System.Text.Encoding.Default);
            String line;
            GPSandTime gps = null;
            List<GPSandTime> gpsWithTimes = new List<GPSandTime>();
            // st is the expected line within the current record (1 to 4). Any line that does not
            // fit the expected form restarts at 1, so that the next line is treated as a new
            // index.
            int st = 1;
            int num;
            //00:00:00,066 --> 00:00:00,083
            System.Text.RegularExpressions.Regex timeRegex = new System.Text.RegularExpressions.Regex(" --> ([0-9]{2}:[0-9]{2}:[0-9]{2})", System.Text.RegularExpressions.RegexOptions.Compiled);
            // The GPS line must begin with GPS( and hold three decimal numbers, the last followed
            // by M. Group 1 becomes latitude and group 2 longitude; the third is not used.
            System.Text.RegularExpressions.Regex gpsRegex = new System.Text.RegularExpressions.Regex(@"^GPS\(([0-9]{1,10}\.[0-9]{1,10})\,([0-9]{1,10}\.[0-9]{1,10})\,([0-9]{1,10}\.[0-9]{1,10})M\)", System.Text.RegularExpressions.RegexOptions.Compiled);
            while ((line = sr.ReadLine()) != null)
            {
                // Blank separator lines are skipped and do not advance st.
                if (line.Trim() == "")
                    continue;
                // The post-increment means each successful line moves the state on to the next
                // expected line.
                switch (st++)
                {
                    case 1:
                        // A record starts only at a whole-number index line; until one appears,
                        // the reader stays in state 1.
                        if (!int.TryParse(line, out num))//srt文件的第一行应为数字
                        {
                            st = 1;
                            gps = null;
                            break;
                        }
                        gps = new GPSandTime();
                        break;
                    case 2:
                        // The timing line is only checked for its "-->" form; the matched time is
                        // not stored.
                        System.Text.RegularExpressions.Match timeMatch = timeRegex.Match(line);
                        if (!timeMatch.Success)//srt文件的第二行的时间
                        {
                            st = 1;
                            gps = null;
                            break;
                        }

                        break;
                    case 3:
                        // The third line is parsed as a full date-time into the point created in
                        // state 1; a parse failure discards the record.
                        if (!DateTime.TryParse(line, out gps.time))//srt文件的第三行的时间
                        {
                            st = 1;
                            gps = null;
                            break;
                        }
                        break;
                    case 4:
                        // Whether or not the GPS line matches, the record ends here; only a
                        // matching line adds the point.
                        System.Text.RegularExpressions.Match gpsMatch = gpsRegex.Match(line);
                        if (gpsMatch.Success)
                        {
                            gps.latitude = double.Parse(gpsMatch.Groups[1].Value);
                            gps.longitude = double.Parse(gpsMatch.Groups[2].Value);
                            gpsWithTimes.Add(gps);
                        }
                        st = 1;
                        gps = null;
                        break;
                }

            }
            sr.Close();
            // Returning null rather than an empty list is how callers recognise a subtitle without
            // GPS data.
            if (gpsWithTimes.Count == 0)
                return null;
            return gpsWithTimes;

        }

        /// <summary>
        /// Loads an image through the SDK for a recognised file type and derives its size and
        /// temperature range. On success it appends a FileInfoWithIcon to result. The bitmap filled
        /// by GetImg reaches callers only through that item.
        /// </summary>
        private void LoadingData(string path, FileType fileType,Bitmap btmap,FileInfoToShow fileInfoToShow, List<FileInfoWithIcon> result)
        {           
            // When GetImg fails, the file gets no entry and both of its progress steps are made at
            // once.
            if (AnalysisSDKAdapter.SDKAdapter.GetImg(path, fileType, ref btmap))
            {
                float[] imgRaw = new float[0];
                AnalysisSDKAdapter.SDKAdapter.GetImgTempData(path, fileType, ref imgRaw);

                fileInfoToShow = new FileInfoToShow();
                fileInfoToShow.resolutex = btmap.Width;
                fileInfoToShow.resolutey = btmap.Height;
                // Min and max both start from the first temperature. An empty or null array leaves
                // them at their defaults.
                if (imgRaw != null && imgRaw.Length > 0)
                {
                    fileInfoToShow.maxtemp = fileInfoToShow.mintemp = imgRaw[0];
                }
                // Since both bounds start equal, a value can move at most one of them. For
                // example, [20, 15, 30] gives min 15, then max 30.
                foreach (float temp in imgRaw ?? new float[0])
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
                FileInfoWithIcon item = new FileInfoWithIcon(path, btmap, fileInfoToShow);

                // Positions are stored as longitude first, then latitude.
                gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });


                item.fileInfoShow.filename = path;
                result.Add(item);
                // Only one step is made here; the second comes when the entry is sorted.
                this.Invoke(myProgressStep, 1);
            }
            else
            {
                this.Invoke(myProgressStep, 2);
            }
            
        }

        /// <summary>
        /// Groups: 0 holds the radiometric images (SDK formats or IRAInterface.ReadFile), 1 other
        /// images, 2 videos, and 3 subtitle files. An empty root gives null.
        /// </summary>
        private List<FileInfoWithIcon>[] ComprehensiveAnalysisPath(string rootpath, bool ifsub, string[] filePaths)
        {
            // Marks the view source as local, which the menu handlers check before starting an
            // analysis.
            fileViewSource = "client";
            if (rootpath == null || rootpath == "")
            {
                return null;
            }

            List<FileInfoWithIcon>[] resultout = new List<FileInfoWithIcon>[4];
            resultout[0] = new List<FileInfoWithIcon>();
            resultout[1] = new List<FileInfoWithIcon>();
            resultout[2] = new List<FileInfoWithIcon>();
            resultout[3] = new List<FileInfoWithIcon>();

            // Explicit paths from the list view replace directory enumeration for this level.
            string[] paths=null;
            if (filePaths != null)
            {
                paths = filePaths;
            }
            else
            {
                paths = Directory.GetFiles(rootpath);
            }

            foreach (string path in paths)
            {
                string extname = Path.GetExtension(path).ToLower();
                // .jpg and .bmp files are first tested as radiometric images. Only those that fail
                // both readers fall into the ordinary image group.
                if (extname == ".jpg" || extname == ".bmp")
                {
                    //添加对sdk格式的支持
                    FileType fileType = FileTypeManager.isFileType(path);
                    Bitmap btmap = null;
                    FileInfoToShow fileInfoToShow = null;
                    // A file type the SDK recognises is loaded through LoadingData; others go to
                    // IRAInterface.ReadFile, where a return of 0 with a bitmap means success.
                    if (fileType != FileType.NotDefined)
                    {
                        LoadingData(path, fileType, btmap, null, resultout[0]);
                    }
                    else
                    {
                        if (IRAnalysis.IRAInterface.ReadFile(path, out btmap, out fileInfoToShow) == 0 && btmap != null)
                        {
                            FileInfoWithIcon file = new FileInfoWithIcon(path, btmap, fileInfoToShow);
                            file.fileInfoShow.filename = path;
                            resultout[0].Add(file);
                            this.Invoke(myProgressStep, 1);
                        }
                        else//不是图像文件
                        {                                           
                            // A .jpg or .bmp that neither reader accepts is kept as an ordinary
                            // image.
                            FileInfoWithIcon file = new FileInfoWithIcon(path);                                                           
                            file.fileInfoShow.filename = path;
                            resultout[1].Add(file);
                            this.Invoke(myProgressStep, 1);
                        }
                    }
                }
                else if (COMMON.m_imgExtentions.Contains(extname))
                {
                    // Other image extensions go straight to the ordinary image group without any
                    // temperature reading.
                    FileInfoWithIcon file = new FileInfoWithIcon(path);
                    file.fileInfoShow.filename = path;
                    resultout[1].Add(file);
                    this.Invoke(myProgressStep, 1);
                }
                else if (COMMON.m_movExtentions.Contains(extname))
                {
                    FileInfoWithIcon file = new FileInfoWithIcon(path);
                    file.fileInfoShow.filename = path;
                    resultout[2].Add(file);
                    this.Invoke(myProgressStep, 1);
                }
                else if (COMMON.m_srtExtentions.Contains(extname))
                {
                    FileInfoWithIcon file = new FileInfoWithIcon(path);
                    file.fileInfoShow.filename = path;
                    resultout[3].Add(file);
                    this.Invoke(myProgressStep, 1);
                }
                else
                {
                    // Unrecognised files are skipped and make both of their progress steps now.
                    this.Invoke(myProgressStep, 2);
                }
            }
            // Subfolders are scanned recursively, always from the directory with no path list, and
            // their groups are appended to the matching groups here.
            if (ifsub)
            {
                string[] subdirs = System.IO.Directory.GetDirectories(rootpath);
                foreach (string subdir in subdirs)
                {
                    List<FileInfoWithIcon>[] result = ComprehensiveAnalysisPath(subdir, true, null);
                    if (result != null)
                    {
                        if (result[0].Count > 0)
                        {
                            resultout[0].AddRange(result[0]);
                        }
                        if (result[1].Count > 0)
                        {
                            resultout[1].AddRange(result[1]);
                        }
                        if (result[2].Count > 0)
                        {
                            resultout[2].AddRange(result[2]);
                        }
                        if (result[3].Count > 0)
                        {
                            resultout[3].AddRange(result[3]);
                        }
                    }
                }
            }
            return resultout;
        }

        #endregion

        /// <summary>
        /// Starts a geographic analysis that combines the selected folder with a second path chosen
        /// in ImageDtempContrastForm.
        /// </summary>
        private void toolStripMenuItemMapAnalysis_Click(object sender, EventArgs e)
        {
            if ("server".Equals(fileViewSource))
            {
                mShowMsg();
                return;
            }
            TreeNode selectNode = treeViewLocal.SelectedNode;
            if (selectNode == null)
            {
                return;
            }
            if (m_ListViewThread != null && m_ListViewThread.IsAlive)
            {
                m_ListViewThread.Abort();
                m_ListViewThread = null;
            }

            TreeNodeCollection vTreeMapDtemp = this.treeViewLocal.Nodes;
            analysisType = "geographicAnalysis";
            string rootpath;
            ImageDtempContrastForm mDtemp; //地图分析比较
            if (selectNode.Name != "")
            {
                rootpath = selectNode.Name;
                mDtemp = new ImageDtempContrastForm(selectNode.Name, analysisType, vTreeMapDtemp);
            }
            else
            {
                rootpath = selectNode.Text;
                mDtemp = new ImageDtempContrastForm(selectNode.Text, analysisType, vTreeMapDtemp);
            }
            // resultsText is cleared before the dialog opens, so an empty value afterwards means
            // no second path was chosen and nothing is started.
            this.resultsText = "";
            mDtemp.ShowDialog(this); //地图分析比较
            mDtemp.Dispose();
            mDtemp = null;
            if ("".Equals(resultsText))
            {
                return;
            }            
            bool ifsub = true;
            System.Windows.Forms.ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.Tag != null && item.Tag.ToString() == "0")
            {
                ifsub = false;
            }
            // In folder mode the progress range covers both the selected folder and the chosen
            // path.
            int maxvalue1 = getFileCount(rootpath, ifsub);
            int maxvalue2 = getFileCount(resultsText, ifsub);
            int maxvalue = maxvalue1 + maxvalue2;

            if (progressForm != null)
            {
                progressForm = null;
            }
            string[] filePaths = null;
            if (ifsub)
            {
                progressForm = new ProgressForm("地理分析当前目录及子目录", maxvalue * 2, ProgressType.CompAnalysis);
            }
            else
            {
                // In list mode the range is reset to the number of listed items only.
                filePaths = getViewListPath();
                maxvalue = filePaths.Count();
                progressForm = new ProgressForm("地理分析当前显示列表", maxvalue * 2, ProgressType.CompAnalysis);
            }
            progressForm.progressWithStopControl1.CloseButton_click += progressWithStopControl1_CloseButton_click;

            if (m_compAnalysisThread != null)
            {
                if (m_compAnalysisThread.IsAlive)
                {
                    m_compAnalysisThread.Abort();
                }
                m_compAnalysisThread = null;
            }
            m_compAnalysisThread = new Thread(ComprehensiveAnalysisMap);
            CompAnalysisSortType sortType = CompAnalysisSortType.Time;
            // ComprehensiveAnalysisMap unpacks this array by position: rootpath, ifsub, sortType,
            // resultsText, filePaths.
            object[] param = new object[] { rootpath, ifsub, sortType, resultsText, filePaths };
            m_compAnalysisThread.Start(param);

            progressForm.ShowDialog();
        }
        private void ComprehensiveAnalysisMap(object param)
        {
            // Worker for the geographic analysis; it reads both folders, groups them with
            // ComprehensiveAnalysisSortMap and orders each group by time.
            object[] fileparams = (object[])param;
            string rootPath = (string)fileparams[0];
            bool ifsub = (bool)fileparams[1];
            CompAnalysisSortType sortType = (CompAnalysisSortType)fileparams[2];
            string mapPath = (string)fileparams[3];
            string[] filePaths = (string[])fileparams[4];
            #region 关联读取文件
            // The chosen path is always read as a whole directory. The list-view paths apply only
            // to the selected root.
            List<FileInfoWithIcon> resMap = ComprehensiveAnalysisPathMap(mapPath, ifsub, null);
            List<FileInfoWithIcon> resImg = ComprehensiveAnalysisPathMap(rootPath, ifsub, filePaths);
            List<FileInfoWithIcon>[] resultAll = new List<FileInfoWithIcon>[2];
            resultAll[0] = resMap;
            resultAll[1] = resImg;
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] analysisResult = ComprehensiveAnalysisSortMap(resultAll, sortType);

            FileInfoCompAnalysis tmpFile = new FileInfoCompAnalysis();
            // For each j, later items with an earlier time are swapped into position j, which
            // leaves each list ascending by time. For example, [3, 1, 2] becomes [1, 3, 2] and
            // then [1, 2, 3].
            for (int i = 0; i < analysisResult.Length; i++)
            {
                for (int j = 0; j < analysisResult[i].Count - 1; j++)
                {
                    for (int k = j; k < analysisResult[i].Count - 1; k++)
                    {
                        if (DateTime.Compare(analysisResult[i][j].time, analysisResult[i][k + 1].time) > 0)
                        {
                            tmpFile = analysisResult[i][k + 1];
                            analysisResult[i][k + 1] = analysisResult[i][j];
                            analysisResult[i][j] = tmpFile;
                        }
                    }
                }
            }
            resultAll = null;
            resMap = null;
            resImg = null;
            #endregion
            // The ordered groups are delivered to the UI thread through myProgressFinishedMap.
            this.Invoke(myProgressFinishedMap, new object[] { ProgressType.CompAnalysis, analysisResult });
        }
        private void ComprehensiveAnalysisDtemp(object param)
        {
            // Worker for the temperature comparison; the temperature path arrives as the fourth
            // parameter.
            object[] fileparams = (object[])param;
            string rootPath = (string)fileparams[0];            
            bool ifsub = (bool)fileparams[1];
            CompAnalysisSortType sortType = (CompAnalysisSortType)fileparams[2];
            string dTempPath = (string)fileparams[3]; //温度文件路径
            string[] filePaths = (string[])fileparams[4];
            List<FileInfoWithIcon> resDtempDir = new List<FileInfoWithIcon>();
            // Only the part of the path before the first ';' is used as the temperature directory.
            // The full string is still passed on to the result handler.
            string[] c151Text = dTempPath.Split(';');
            string cDir = c151Text[0];
            resDtempDir = ComprehensiveAnalysisPathDtempOne(cDir, ifsub);
            #region 关联读取文件
            List<FileInfoWithIcon> resImg = ComprehensiveAnalysisPathDtempTwo(rootPath, ifsub, filePaths);
            List<FileInfoWithIcon>[] resultAll = new List<FileInfoWithIcon>[2];
            resultAll[0] = resDtempDir; //温度文件
            resultAll[1] = resImg; //厂站文件
            List<ComprehensiveAnalysis.FileInfoCompAnalysis>[] analysisResult = ComprehensiveAnalysisSortDtemp(resultAll, sortType);

            // Same in-place ordering by time as in ComprehensiveAnalysisMap.
            FileInfoCompAnalysis tmpFile = new FileInfoCompAnalysis();
            for (int i = 0; i < analysisResult.Length; i++)
            {
                for (int j = 0; j < analysisResult[i].Count - 1; j++)
                {
                    for (int k = j; k < analysisResult[i].Count - 1; k++)
                    {
                        if (DateTime.Compare(analysisResult[i][j].time, analysisResult[i][k + 1].time) > 0)
                        {
                            tmpFile = analysisResult[i][k + 1];
                            analysisResult[i][k + 1] = analysisResult[i][j];
                            analysisResult[i][j] = tmpFile;
                        }
                    }
                }
            }
            
            #endregion
            // Invoke waits until the UI-thread handler returns. The images and icons it receives
            // are disposed right afterwards, so the handler must not keep using them beyond its
            // own run.
            this.Invoke(myProgressFinishedDtemp, new object[] { ProgressType.CompAnalysis, analysisResult, dTempPath });

            // Releases the icons of the scanned files once the results have been shown.
            for (int i = 0; i < resDtempDir.Count;i++)
            {
                resDtempDir[i].largeIcon.Dispose();
                resDtempDir[i].largeIcon = null;
                resDtempDir[i] = null;
            }
            for (int i = 0; i < resImg.Count; i++)
            {
                resImg[i].largeIcon.Dispose();
                resImg[i].largeIcon = null;
                resImg[i] = null;
            }
            resDtempDir = null;
            resImg = null;
            resultAll = null;
            //释放资源
            for (int i = 0; i < analysisResult[0].Count;i++ )
            {
                // Only groups 0 and 1 are released, which assumes the sort result has at least two
                // groups and that every entry carries an image.
                analysisResult[0][i].image.Dispose();
                analysisResult[0][i] =null;
            }
            for (int i = 0; i < analysisResult[1].Count; i++)
            {
                analysisResult[1][i].image.Dispose();
                analysisResult[1][i] = null;
            }
            analysisResult = null;
        }
        /// <summary>
        /// 读取可见光图像中位置(根据图像目录)信息
        /// </summary>
        private List<FileInfoWithIcon> ComprehensiveAnalysisPathMap(string rootpath, bool ifsub, string[] filePaths)
        {
            // Marks the view source as local, as ComprehensiveAnalysisPath does.
            fileViewSource = "client";
            if (rootpath == null || rootpath == "")
            {
                return null;
            }
            List<FileInfoWithIcon> imgFileMap = new List<FileInfoWithIcon>();
            string[] paths = new string[0];
            if (filePaths != null)
            {
                paths = filePaths;
            }
            else
            {
                paths = Directory.GetFiles(rootpath);
            }
            foreach (string path in paths)
            {
                string extname = Path.GetExtension(path).ToLower();
                // Only .jpg and .bmp files are considered; every other file makes both progress
                // steps at once.
                if (extname == ".jpg" || extname == ".bmp")
                {
                    //添加对新的温度读取方式兼容
                    FileType fileType = FileTypeManager.isFileType(path);
                    Bitmap btmap = null;
                    FileInfoToShow fileInfoToShow = null;
                    // SDK-recognised files are loaded through LoadingData, which also appends the
                    // image position to gpsList.
                    if (fileType != FileType.NotDefined)
                    {
                        LoadingData(path, fileType, btmap, null, imgFileMap);
                    }
                    else
                    {
                        if (IRAnalysis.IRAInterface.ReadFile(path, out btmap, out fileInfoToShow) == 0 && btmap != null)
                        {
                            FileInfoWithIcon file = new FileInfoWithIcon(path, btmap, fileInfoToShow);
                            if (file != null)
                            {
                                // Positions read by IRAInterface are appended as longitude first,
                                // then latitude, matching LoadingData.
                                gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                            }
                            file.fileInfoShow.filename = path;
                            imgFileMap.Add(file);
                            this.Invoke(myProgressStep, 1);
                            break;
                        }
                        else//不是图像文件
                        {
                            this.Invoke(myProgressStep, 2);
                            break;
                        }
                        
                    }
                 

                }
                else
                {
                    this.Invoke(myProgressStep, 2);
                }
            }
            // Subfolders are scanned recursively with no path list, and their entries are appended
            // to this level's list.
            if (ifsub)
            {
                string[] subdirs = System.IO.Directory.GetDirectories(rootpath);
                foreach (string subdir in subdirs)
                {
                    List<FileInfoWithIcon> result = ComprehensiveAnalysisPathMap(subdir, true, null);
                    if (result != null && result.Count > 0)
                    {
                        imgFileMap.AddRange(result);
                    }
                }
            }
            return imgFileMap;
        }    
    }
}
