/*
 * Filters infrared images, either all images in a folder or the current result list, by
 * temperature rules and an optional geographic area, and shows the matches as thumbnails. Each
 * filter button validates the geographic text, gathers file paths, copies the filter rows into
 * Filter objects and starts filterThread on a worker thread with one FilteringParam. The worker
 * reads each file through IRAInterface, evaluates the chained rules, tests the file's GPS position
 * against a center distance or a polygon, and hands every outcome to addListView through Invoke,
 * finishing with EndFilter. The progress control's stop button signals stopEvent to end the loop
 * early, and gpsList collects the positions of chosen files for the map dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using GMap.NET.WindowsForms;
using GMap.NET;
using IRAnalysis;
using ComprehensiveAnalysis;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;

namespace Analysis
{
    public partial class ImageFilterForm : Form
    {
        /// <summary>
        /// Passed unchanged to MapForm when the map input dialog opens.
        /// </summary>
        string atalsType;//新增加的类型

        /// <summary>
        /// Folder scanned by the filter-from-path button; also shown in labelPath.
        /// </summary>
        string path;
        /// <summary>
        /// Worker running filterThread; null when idle, cleared by EndFilter or when a new run or
        /// form closing aborts it.
        /// </summary>
        Thread m_FilterThread;
        /// <summary>
        /// Created once in the constructor so the worker can Invoke addListView on the UI thread
        /// for each file.
        /// </summary>
        AddListViewUI myAddListViewUI;
        DelegateEndFilter myEndFilter;
        /// <summary>
        /// Signalled by the progress stop button; the worker's WaitOne(100) consumes the signal,
        /// and as an AutoResetEvent it then resets by itself.
        /// </summary>
        AutoResetEvent stopEvent;
        /// <summary>
        /// Filter rows in screen order; index 0 is the designer row, and ReadFilterFromInterface
        /// copies them in this order, which fixes the AND/OR chain.
        /// </summary>
        List<FilterCombox> filters = new List<FilterCombox>();
        /// <summary>
        /// Number of matched files shown in the status bar; reset to 0 at the start of each run.
        /// </summary>
        int resultcount;
        /// <summary>
        /// Longitude/latitude pairs ([0] longitude, [1] latitude) of files chosen in the last run,
        /// cleared when the worker starts and handed to MapForm.
        /// </summary>
        List<double[]> gpsList = new List<double[]>();

        /// <summary>
        /// Temperature unit passed on to IRAnalysisForm when a result is opened.
        /// </summary>
        String tempUnit = "";

        public delegate void AddListViewUI(FilterResult fret);
        public delegate void DelegateEndFilter();

        /// <summary>
        /// InitializeComponent must run before the fields below touch filterCombox1, labelPath and
        /// progressStop, since it creates them.
        /// </summary>
        public ImageFilterForm(string spath,string atalsType,string unit)
        {
            this.tempUnit = unit;
            this.atalsType = atalsType;
            InitializeComponent();

            stopEvent = new AutoResetEvent(false);
            myAddListViewUI = new AddListViewUI(addListView);
            myEndFilter = new DelegateEndFilter(EndFilter);

            // The first row gets Tag 0, the base for the Tag numbering of added rows, and is made
            // non-closable so the list always keeps at least this row.
            filterCombox1.Tag = 0;
            filters.Add(filterCombox1);
            filterCombox1.Closable = false;

            path = spath;
            labelPath.Text = path;

            // Wires the progress control's stop button to ProgressCloseButtonClick, which signals
            // stopEvent.
            progressStop.CloseButton_click = new ProgressWithStopControl.CloseButtonClick(ProgressCloseButtonClick);

        }

        private void buttonAddFilter_Click(object sender, EventArgs e)
        {
            // New rows show the join selector, so each added rule can be chained with AND or OR to
            // the rule above it.
            FilterCombox fcombox = new FilterCombox();
            fcombox.Closable = true;
            fcombox.JoinVisible = true;

            // New rows are placed relative to the current last row, so the stack grows downward in
            // the same panel.
            FilterCombox lastfcombox = filters[filters.Count - 1];

            fcombox.Parent = lastfcombox.Parent;
            fcombox.Tag = (int)(lastfcombox.Tag) + 1;//.tag原本为0下一个指向1,1->2……
            // Example: last row Top 35 and Height 26 gives the new row Top 35 + 26 + 10 = 71.
            fcombox.Top = lastfcombox.Top + lastfcombox.Height + 10;//每一个都比之前高
            fcombox.Left = lastfcombox.Left;
            // Only added rows get this close handler; the designer row was made non-closable in
            // the constructor.
            fcombox.CloseButton_click = new FilterCombox.CloseButtonClick(FilterCloseButtonClick);

            filters.Add(fcombox);
            fcombox.Visible = true;
        }

        /// <summary>
        /// Removes a filter row and shifts the rows below it up to close the gap.
        /// </summary>
        private void FilterCloseButtonClick(object sender, EventArgs e)
        {
            FilterCombox fcombox = (FilterCombox)sender;
            fcombox.Visible = false;
            // The index is taken before removal, so afterwards it points at the row that slid into
            // the removed row's place, where re-layout starts.
            int i = filters.IndexOf(fcombox);
            filters.Remove(fcombox);
            fcombox.Dispose();
            fcombox = null;

            // Example: rows at 35, 71, 107 and the middle one closed; i is 1, and the row that was
            // at 107 moves to 35 + 26 + 10 = 71.
            for (int j = i; j < filters.Count; ++j )
            {
                if (j != 0)
                {
                    FilterCombox fc = filters[j];
                    FilterCombox lastFilterCombox = filters[j - 1];
                    fc.Top = lastFilterCombox.Top + lastFilterCombox.Height + 10; ;
                }
            }
        }

        /// <summary>
        /// Only sets the event; the worker notices it at its next per-file wait, so stopping is not
        /// immediate.
        /// </summary>
        private void ProgressCloseButtonClick(object sender, EventArgs e)
        {
            stopEvent.Set();
        }
        //从结果中筛选
        private void buttonFilterResult_Click(object sender, EventArgs e)
        {
            //地理筛选
            FilteringParam fParam = new FilteringParam();
            // Geographic mode and text are read before validation; when either is empty no area
            // test applies and the worker leaves its type as null.
            fParam.GeographicQueryType = GeographicQueryType.Text;
            fParam.GeographicQueryNum = this.GeographicQueryNum.Text;
            if (!"".Equals(fParam.GeographicQueryType) && !"".Equals(fParam.GeographicQueryNum))
            {
                //判断中心点距离
                string regExCenter = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)){2,})*$";
                //判断多边形输入
                string regExPolygon = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?))*$";
                // The center-distance option expects "lng,lat;meters"; on a mismatch a message is
                // shown and nothing starts.
                if ("中心点距离".Equals(fParam.GeographicQueryType))
                {
                    if (!Regex.IsMatch(fParam.GeographicQueryNum, regExPolygon))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;距离（米）");
                        return;
                    }

                }
                else
                {
                    if (!Regex.IsMatch(fParam.GeographicQueryNum, regExCenter))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;经度,纬度;经度,纬度...");
                        return;
                    }
                }
            }
            // Results are rebuilt into full paths from COMMON.m_curPath and each item's file name
            // text, not from the form's own path field.
            List<string> temp = new List<string>();
            foreach (ListViewItem item in listViewResult.Items)
            {
                temp.Add(COMMON.m_curPath + "\\" + item.Text);
            }
            string[] files = temp.ToArray();

            // With no results the method returns before touching the progress UI, so the action
            // buttons stay visible.
            if (files.Count() == 0)
            {
                return;
            }
            // Swaps the action buttons for the progress control; EndFilter swaps them back when
            // the worker finishes.
            progressStop.SetProgress(files.Count(), 0, 1);
            panelActionButtons.Visible = false;//隐藏 
            progressStop.Visible = true;//显示
            fParam.files = files;
            // The rows are copied into Filter objects here, so edits made during the run do not
            // affect it.
            fParam.Filters = ReadFilterFromInterface();

            listViewResult.Items.Clear();
            // A fresh ImageList restarts image indices at 0, which matches addListView setting
            // ImageIndex to Count - 1 after each add.
            listViewResult.LargeImageList = new ImageList();
            listViewResult.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            resultcount = 0;
            StatusLabel.Text = "当前数量:" + resultcount.ToString();

            // A still-running previous worker is aborted so only one run feeds the list at a time.
            if ((m_FilterThread != null) && (m_FilterThread.IsAlive))
            {
                m_FilterThread.Abort();
                m_FilterThread = null;
            }
            // The FilteringParam is passed as the thread start object and cast back inside
            // filterThread.
            m_FilterThread = new Thread(filterThread);
            m_FilterThread.Start(fParam);
        }
        //从路径中筛选
        private void buttonFilterPath_Click(object sender, EventArgs e)
        {
            //地理筛选
            FilteringParam fParam = new FilteringParam();
            fParam.GeographicQueryType = GeographicQueryType.Text;
            fParam.GeographicQueryNum = this.GeographicQueryNum.Text;

            if (!"".Equals(fParam.GeographicQueryType) && !"".Equals(fParam.GeographicQueryNum))
            {
                //判断中心点距离
                string regExCenter = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)){2,})*$";
                //判断多边形输入
                string regExPolygon = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?))*$";
                if ("中心点距离".Equals(fParam.GeographicQueryType))
                {
                    if (!Regex.IsMatch(fParam.GeographicQueryNum, regExPolygon))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;距离（米）");
                        return;
                    }
                }
                else
                {
                    if (!Regex.IsMatch(fParam.GeographicQueryNum, regExCenter))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;经度,纬度;经度,纬度...");
                        return;
                    }
                }
                
            }

            // Directory.GetFiles with no search option lists only the top folder; the extension is
            // lowercased before the membership test against COMMON.m_imgExtentions.
            string[] temp = Directory.GetFiles(path);
            List<string> froms = new List<string>();
            foreach (var item in temp)
            {
                if (COMMON.m_imgExtentions.Contains(System.IO.Path.GetExtension(item).ToLower()))//筛选图片格式
                {
                    froms.Add(item);
                }
            }
            temp = froms.ToArray();
            // Unlike the result button, an empty folder still starts a run; the worker's loop does
            // nothing and EndFilter restores the buttons.
            progressStop.SetProgress(temp.Count(), 0, 1);
            panelActionButtons.Visible = false;//隐藏 
            progressStop.Visible = true;//显示
            fParam.files = temp;
            fParam.Filters = ReadFilterFromInterface();

            listViewResult.Items.Clear();
            listViewResult.LargeImageList = new ImageList();
            listViewResult.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            resultcount = 0;
            StatusLabel.Text = "当前数量:" + resultcount.ToString();


            if ((m_FilterThread != null) && (m_FilterThread.IsAlive))
            {
                m_FilterThread.Abort();
                m_FilterThread = null;
            }
            m_FilterThread = new Thread(filterThread);
            m_FilterThread.Start(fParam);
        }

        /// <summary>
        /// Runs on the UI thread through Invoke, once per file the worker visits, whether or not
        /// that file matched.
        /// </summary>
        public void addListView(FilterResult fret)
        {
            // Progress advances before the null checks, so non-image files, which arrive as null,
            // still count toward the total.
            progressStop.Forward();

            if (fret == null)
            {
                return;
            }

            if (fret.ficon == null)
            {
                return;
            }
            // Only chosen results reach the list; rejected ones fall through to the cleanup below.
            if (fret.Choised)
            {
                resultcount++;
                StatusLabel.Text = "当前数量:" + resultcount.ToString();
                listViewResult.LargeImageList.Images.Add(fret.ficon.largeIcon);
                ListViewItem li = new ListViewItem();
                // The tag keeps the file type that the double-click handler switches on.
                li.Tag = fret.ficon.type;
                li.Text = fret.ficon.fileInfoShow.filename;
                // Points at the icon just appended, since items and icons are added in step.
                li.ImageIndex = listViewResult.LargeImageList.Images.Count - 1;
                li.SubItems.Add(fret.ficon.fileInfoShow.createtime.ToString());
                // N0 groups the byte size with separators, for example 1234567 shows as
                // "1,234,567" in a culture using commas.
                li.SubItems.Add(string.Format("{0:N0}", fret.ficon.fileInfoShow.size));
                listViewResult.Items.Add(li);
            }


            // The icon bitmap is disposed after being handed to the ImageList, and the references
            // are dropped for both matched and rejected files.
            if (fret.ficon.largeIcon != null)
            {
                fret.ficon.largeIcon.Dispose();
            }
            fret.ficon.largeIcon = null;
            fret.ficon.fileInfoShow = null;
            fret.ficon = null;
            fret = null;
        }

        /// <summary>
        /// Called through Invoke at the end of a normal or stopped run; restores the action buttons
        /// and clears the thread reference so the next run starts fresh.
        /// </summary>
        public void EndFilter()
        {
            progressStop.Visible = false;//隐藏 
            panelActionButtons.Visible = true;//显示
            m_FilterThread = null;
            GC.Collect();
        }

        /// <summary>
        /// Worker body: parses the geographic criterion once, then for each file waits briefly for
        /// a stop signal, filters, tests the position and reports to the UI.
        /// </summary>
        private void filterThread(object fParam)
        {
            try
            {
                double distance = 0;
                PointLatLng middlePoint = new PointLatLng();
                List<PointLatLng> points = new List<PointLatLng>();
                String type = null;
                GMapPolygon polygonArealer = null;
                // Cleared at the start of each run, so the map dialog sees only positions from the
                // latest run.
                gpsList.Clear();//GPS点集合
                if (fParam == null)
                {
                    return;
                }
                FilteringParam fPar = (FilteringParam)fParam;
                if (fPar.files == null)
                {
                    return;
                }
                if (fPar.Filters == null)
                {
                    return;
                }
                // The same validation as the buttons runs again here; afterwards type stays null
                // when no geographic criterion was given, which skips the area test.
                if (!"".Equals(fPar.GeographicQueryType) && !"".Equals(fPar.GeographicQueryNum))
                {
                    //判断中心点距离
                    string regExCenter = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)){2,})*$";
                    //判断多边形输入
                    string regExPolygon = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?))*$";
                    if ("中心点距离".Equals(fPar.GeographicQueryType))
                    {
                        if (!Regex.IsMatch(fPar.GeographicQueryNum, regExPolygon))
                        {
                            MessageBox.Show("输入格式有误,格式应为:经度,纬度;距离（米）");
                            return;
                        }

                    }
                    else
                    {
                        if (!Regex.IsMatch(fPar.GeographicQueryNum, regExCenter))
                        {
                            MessageBox.Show("输入格式有误,格式应为:经度,纬度;经度,纬度;经度,纬度...");
                            return;
                        }
                    }
                    type = fPar.GeographicQueryType;
                    // Spaces are removed so that input like "120.1, 30.2; 500" splits cleanly.
                    fPar.GeographicQueryNum = fPar.GeographicQueryNum.Replace(" ", "");
                    if ("中心点距离".Equals(type))
                    {
                        // Example: "120.1,30.2;500" splits into two parts, giving a center at
                        // longitude 120.1, latitude 30.2 and a distance of 500.
                        String[] datas = fPar.GeographicQueryNum.Split(';');
                        if (datas.Length > 1)
                        {
                            // Every part before the last is parsed as a point, and each overwrites
                            // the center, so with several pairs the last one wins.
                            for (int i = 0; i < datas.Length - 1; i++)
                            {
                                String[] lng_lan = datas[i].Split(',');
                                middlePoint.Lng = Convert.ToDouble(lng_lan[0]);
                                middlePoint.Lat = Convert.ToDouble(lng_lan[1]);
                            }
                            distance = Convert.ToDouble(datas[datas.Length - 1]);
                        }
                    }
                    else
                    {
                        //【添加点集合】
                        String[] strPolygons = fPar.GeographicQueryNum.Split(';');
                        // Each "lng,lat" part becomes a vertex; PointLatLng takes latitude first,
                        // hence index 1 before index 0.
                        foreach (String str in strPolygons)
                        {
                            String[] strPoints = str.Split(',');
                            PointLatLng point = new PointLatLng(Convert.ToDouble(strPoints[1]), Convert.ToDouble(strPoints[0]));
                            points.Add(point);
                        }

                        // The polygon is used only for IsInside tests below; it is not added to
                        // any map.
                        polygonArealer = new GMapPolygon(points, "多边形区域");
                    }
                }
                foreach (string file in fPar.files)
                {
                    //当前线程是否需要停止，等待0.1秒
                    if (stopEvent.WaitOne(100))
                    {
                        // Reached when the stop button has signalled; otherwise WaitOne blocks 100
                        // ms per file, so 600 files spend at least 60 s waiting, and the loop exit
                        // still reaches EndFilter.
                        break;
                    }
                    string fExtension = System.IO.Path.GetExtension(file).ToLower();
                    // Non-image files skip reading and filtering and are reported as null so only
                    // the progress moves.
                    if (COMMON.m_imgExtentions.Contains(fExtension))
                    {
                        Bitmap btmap = null;
                        FileInfoToShow fileInfoToShow;
                        // False covers both a file that IRAInterface could not read and one that
                        // failed the rule chain.
                        if (DoFilterWithParam(file, fPar.Filters, out btmap, out fileInfoToShow))
                        {
                            //筛选条件过滤
                            FileInfoWithIcon fileinfoicon;
                            // Without a bitmap the icon is built from the path alone; otherwise
                            // the thumbnail and file details are used.
                            if (btmap == null)
                            {
                                fileinfoicon = new FileInfoWithIcon(file);
                            }
                            else
                            {
                                //新增根据类型区分文件图标
                                fileinfoicon = new FileInfoWithIcon(file, btmap, fileInfoToShow);
                            }
                            FilterResult fret = new FilterResult();//文件过滤结果

                            // The geographic test runs only for files that already passed the
                            // temperature rules.
                            if (type != null)
                            {
                                // The file's stored latitude and longitude are placed in GMap's
                                // latitude-first order.
                                PointLatLng fileLatLng = new PointLatLng(fileInfoToShow.latitude, fileInfoToShow.longitude);
                                //判断中心点距离
                                if ("中心点距离".Equals(type))
                                {
                                    // The projection's distance is in kilometres, so it is
                                    // multiplied by 1000 to compare with the meters entered;
                                    // example: 0.35 km becomes 350 m, which passes a 500 m limit.
                                    double mDistance = new GMapControl().MapProvider.Projection.GetDistance(middlePoint, fileLatLng)*1000;

                                    if (distance >= mDistance)
                                    {
                                        fret.Choised = true;
                                        gpsList.Add(new[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                                    }
                                    else
                                    {
                                        fret.Choised = false;
                                    }
                                }
                                //找交集的点
                                else if (polygonArealer.IsInside(fileLatLng))
                                {
                                    fret.Choised = true;
                                    gpsList.Add(new[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                                }
                                else
                                {
                                    fret.Choised = false;
                                }
                            }
                            else
                            {
                                // With no geographic criterion every file that passed the rules is
                                // chosen and its position still goes into gpsList.
                                fret.Choised = true;
                                gpsList.Add(new[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                            }

                            fret.ficon = fileinfoicon;
                            // Invoke blocks until addListView has finished on the UI thread, so
                            // fret is not used here afterwards.
                            this.Invoke(myAddListViewUI, fret);
                        }
                        else
                        {
                            // Rejected files are still sent, marked not chosen, so addListView
                            // advances the progress and disposes the icon.
                            FileInfoWithIcon fileinfoicon;
                            if (btmap == null)
                            {
                                fileinfoicon = new FileInfoWithIcon(file);
                            }
                            else
                            {
                                fileinfoicon = new FileInfoWithIcon(file, btmap, fileInfoToShow);
                            }
                            FilterResult fret = new FilterResult();//文件过滤结果

                            fret.Choised = false;
                            fret.ficon = fileinfoicon;
                            this.Invoke(myAddListViewUI, fret);

                        }

                        // The bitmap from IRAInterface is disposed once the icon has been built
                        // from it.
                        if (btmap != null)
                        {
                            btmap.Dispose();
                            btmap = null;
                        }

                        Application.DoEvents();
                    }
                    else
                    {
                        // A null result advances the progress bar for a non-image file without
                        // adding anything.
                        this.Invoke(myAddListViewUI, (object)null);
                        Application.DoEvents();
                    }
                }


                // Reached after the last file or after a stop; puts the action buttons back on the
                // UI thread.
                this.Invoke(myEndFilter);
            }
            finally
            {
                GC.Collect();
            }
        }

        //获取从接口中读取的过滤条件
        private Filter[] ReadFilterFromInterface()
        {
            // Copies each row's join, type, comparer and value; the join of the first row shapes
            // the chain as DoFilterWithParam walks it.
            List<Filter> filters = new List<Filter>();
            foreach (FilterCombox fc in this.filters)
            {
                Filter filter = new Filter();
                filter.filterJoin = fc.Join;//join
                filter.filterType = fc.Type;
                filter.filterComparer = fc.Comparer;
                filter.value = fc.Digits;
                // The second comparer and percentage are copied only for AreaPercent rows, the
                // only type that reads them.
                if (filter.filterType == FilterType.AreaPercent)
                {
                    filter.PercentfilterComparer = fc.PercentComparer;
                    filter.Percentvalue = fc.PercentDigits;
                }
                filters.Add(filter);
            }
            return filters.ToArray();
        }

        /// <summary>
        /// Reads the file's temperature array, bitmap and details, then evaluates the filter chain
        /// left to right and returns whether the file passes.
        /// </summary>
        private bool DoFilterWithParam(string filename, Filter[] filters,out Bitmap btmap,out FileInfoToShow fileInfoToShow)
        {
            btmap = null;
            fileInfoToShow = null;
            float[] temp = null;
            try
            {
                // A nonzero result from ReadFile counts as failure; both outputs are reset and the
                // file is rejected.
                if (IRAInterface.ReadFile(filename, out temp, out btmap, out fileInfoToShow) != 0)
                {
                    btmap = null;
                    fileInfoToShow = null;
                    return false;
                }

                bool ret = true;
                int i = 0;
                // The chain is walked with ret as the running result: while it is true, an OR row
                // returns true at once and an AND row is evaluated; while it is false, AND rows
                // are skipped and OR rows are evaluated.
                int filter_length = filters.Count();
                while (i < filter_length)
                {
                    if (ret)
                    {
                        // Example: rows A(AND), B(OR), C(AND); if A fails, B is evaluated, then C
                        // only if B passed; if A passes, reaching B returns true without checking
                        // B or C.
                        if (filters[i].filterJoin == FilterJoin.OR)
                        {
                            return true;
                        }
                        else
                        {
                            ret = JudgeOneFilter(filters[i], temp);
                            i++;
                        }
                    }
                    else
                    {
                        // A failed chain stays failed through AND rows; only a later OR row can
                        // set ret back to true.
                        if (filters[i].filterJoin == FilterJoin.AND)
                        {
                            i++;
                        }
                        else
                        {
                            ret = JudgeOneFilter(filters[i], temp);
                            i++;
                        }
                    }

                }
                if(temp != null)
                {
                    temp = null;
                }
                // With an empty filter array the loop never runs and the file passes.
                return ret;
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Tests one rule against a temperature array and returns true when it holds; a type or
        /// comparer not handled below falls through to false.
        /// </summary>
        private bool JudgeOneFilter(Filter filter, float[] temp)
        {
            decimal value = filter.value;
            FilterType type = filter.filterType;
            switch (type)
            {
                case FilterType.Temp:
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            foreach (float temp2 in temp)
                            {
                                // Each reading is rounded by formatting with COMMON.floatFormat
                                // and parsing to decimal before comparing, so equality works at
                                // display precision rather than raw float precision.
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) == value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.Lower:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) < value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) <= value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.Higher:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) > value)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) >= value)
                                {
                                    return true;
                                }
                            }
                            break;
                    }
                    break;

                case FilterType.TempDiff:
                    // Needs at least one reading, since max and min both start at temp[0].
                    float tempmax = temp[0], tempmin = temp[0], tempdiff;
                    foreach (float temp2 in temp)
                    {
                        if (temp2 > tempmax)
                        {
                            tempmax = temp2;
                            // Skipping the min check after a new maximum is harmless: a value
                            // above the current max cannot be below the current min, which never
                            // exceeds it.
                            continue;
                        }
                        if (temp2 < tempmin)
                        {
                            tempmin = temp2;
                        }
                    }
                    // Example: readings 20.5, 31.0 and 18.2 give a difference of 12.8, then
                    // rounded and compared like a single reading.
                    tempdiff = tempmax - tempmin;
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            if (Convert.ToDecimal(tempdiff.ToString(COMMON.floatFormat)) == value)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.Lower:
                            if (Convert.ToDecimal(tempdiff.ToString(COMMON.floatFormat)) < value)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            if (Convert.ToDecimal(tempdiff.ToString(COMMON.floatFormat)) <= value)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.Higher:
                            if (Convert.ToDecimal(tempdiff.ToString(COMMON.floatFormat)) > value)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            if (Convert.ToDecimal(tempdiff.ToString(COMMON.floatFormat)) >= value)
                            {
                                return true;
                            }
                            break;
                    }
                    break;

                case FilterType.AreaPercent:
                    // The percentage is entered as a whole number, so 30 becomes 0.30 for
                    // comparison with a 0 to 1 fraction.
                    decimal percent = filter.Percentvalue / 100;
                    int count = 0;
                    // First counts readings that meet the value test with the main comparer; the
                    // share of such readings is then checked with the second comparer.
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) == value)
                                {
                                    count++;
                                }
                            }
                            break;
                        case FilterComparer.Lower:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) < value)
                                {
                                    count++;
                                }
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) <= value)
                                {
                                    count++;
                                }
                            }
                            break;
                        case FilterComparer.Higher:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) > value)
                                {
                                    count++;
                                }
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            foreach (float temp2 in temp)
                            {
                                if (Convert.ToDecimal(temp2.ToString(COMMON.floatFormat)) >= value)
                                {
                                    count++;
                                }
                            }
                            break;
                    }

                    // When PercentfilterComparer is NONE no case matches and the rule fails.
                    switch (filter.PercentfilterComparer)
                    {
                        case FilterComparer.Eque:
                            // Example: 25 of 100 readings above the value gives 0.25; with "higher
                            // or equal" 30 percent this is false, with "lower" it is true.
                            if ((decimal)count / temp.Length == percent)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.Lower:
                            if ((decimal)count / temp.Length < percent)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            if ((decimal)count / temp.Length <= percent)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.Higher:
                            if ((decimal)count / temp.Length > percent)
                            {
                                return true;
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            if ((decimal)count / temp.Length >= percent)
                            {
                                return true;
                            }
                            break;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// A running worker is aborted on close so it does not Invoke into a closed form.
        /// </summary>
        private void ImageFilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((m_FilterThread != null) && (m_FilterThread.IsAlive))
            {
                m_FilterThread.Abort();
                m_FilterThread = null;
            }
        }

        /// <summary>
        /// Opens the analysis window for a double-clicked image result; clicks on empty space are
        /// ignored.
        /// </summary>
        private void listViewResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo hitInfo = listViewResult.HitTest(e.X, e.Y);
            if (hitInfo.Item == null)
            {
                return;
            }
            // The tag is the FileTypeAT stored in addListView; MOV and GPS items do nothing.
            switch ((FileTypeAT)hitInfo.Item.Tag)
            {
                case FileTypeAT.MOV:
                    break;
                case FileTypeAT.GPS:
                    break;
                case FileTypeAT.IMG:
                    // The path is rebuilt from COMMON.m_curPath and the item's file name, and the
                    // dialog is modal, so this form waits until it closes.
                    IRAnalysisForm newIRAForm = new IRAnalysisForm(COMMON.m_curPath + "\\" + hitInfo.Item.Text, tempUnit);
                    newIRAForm.ShowDialog();
                    break;
            }

        }
        //新增添加框颜色
        private void panelTop_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color gradientStart = Color.FromArgb(93, 93, 93);  //渐变的起始
            Color gradienEnd = Color.FromArgb(34, 34, 34); //渐变的结束   
            // Vertical gradient over the title panel, from a lighter grey at the top to a darker
            // one at the bottom.
            Brush fillbrush = new LinearGradientBrush(this.panelTop.ClientRectangle, gradientStart, gradienEnd, LinearGradientMode.Vertical);//定义一个矩行画刷
            g.FillRectangle(fillbrush, this.panelTop.ClientRectangle);
        }

        //点击关闭按钮关闭当前窗体
        private void button1_Click(object sender, EventArgs e)
        {
            // The close path runs ImageFilterForm_FormClosing, which aborts a running filter.
            this.Close();
        }

        //窗体是否在移动
        private bool isMouseDown;                       
        //保存鼠标按下时，窗体的坐标
        private System.Drawing.Point FormLocation; 
        //保存鼠标按下时，鼠标的坐标
        private System.Drawing.Point mouseOffset;

        //鼠标按下事件
        private void panelTop_MouseDown(object sender, MouseEventArgs e)
        {
            // Dragging the title panel moves the borderless form; only the left button starts a
            // drag, recording the form and cursor positions in screen coordinates.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                isMouseDown = true;
                this.FormLocation = this.Location;
                this.mouseOffset = Control.MousePosition; 
            }
        }

        //鼠标移动事件
        private void panelTop_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                int xOffset = 0;
                int yOffset = 0;
                System.Drawing.Point pt = Control.MousePosition; 

                // Example: form at (100,100), press at (500,300), cursor now at (520,310); offsets
                // are -20 and -10, so the form moves to (120,110).
                xOffset = mouseOffset.X - pt.X;
                yOffset = mouseOffset.Y - pt.Y;

                this.Location = new System.Drawing.Point(FormLocation.X - xOffset, FormLocation.Y - yOffset);
            }
        }

        //鼠标弹起事件
        private void panelTop_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag, so later moves over the panel no longer shift
            // the form.
            isMouseDown = false;
        }


        #region "地图录入"
        /// <summary>
        /// Opens MapForm so the user can draw the geographic criterion; on OK its mode and text
        /// fill the two input fields used by the next run.
        /// </summary>
        private void buttonMap_Click(object sender, EventArgs e)
        {
            // The list from the last run is passed as is, so the map shows the positions of files
            // chosen in that run.
            List<double[]> atlasArea = this.gpsList;//图集覆盖范围
            //调用地图
            MapForm mapForm = new MapForm(atalsType, atlasArea);
            mapForm.StartPosition = FormStartPosition.CenterScreen;
            mapForm.ShowDialog();
            // Results are read only on OK; a cancelled dialog leaves the fields unchanged, and the
            // form is disposed either way.
            if (mapForm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                this.GeographicQueryType.Text = mapForm.geographicQueryType;
                this.GeographicQueryNum.Text = mapForm.geographicQueryNum;
            }
            mapForm.Dispose();
            mapForm = null;
        }
        #endregion
    }
}
