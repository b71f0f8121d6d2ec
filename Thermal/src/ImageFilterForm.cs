/*
 * Lets the user build a list of threshold rows (temperature, temperature difference, area
 * percentage) plus an optional geographic condition, then scans thermal images on a background
 * thread. The image files come either from a directory or from the names already shown in the
 * result list. For each file, filterThread calls DoFilterWithParam, which reads the temperature
 * array through IRAInterface.ReadFile and combines the per-row verdicts of JudgeOneFilter. It then
 * applies the distance or polygon check and hands a FilterResult to the UI thread through Invoke,
 * where addListView advances the progress bar and lists accepted files. The stop button sets
 * stopEvent, which the worker polls between files, and EndFilter restores the action buttons when
 * the loop ends. Coordinates of accepted files collect in gpsList for the map dialog, which can
 * write a geographic query back into the inputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using IRAnalysis;

namespace Thermal
{
    /// <summary>
    /// 过滤窗体
    /// </summary>
    public partial class ImageFilterForm : Form
    {
        #region 成员变量
        //路径
        private string atalsType;
        /// <summary>
        /// Directory scanned by "filter from path" and shown in labelPath; the result-list run
        /// builds its paths from COMMON.m_curPath instead.
        /// </summary>
        string path;
        /// <summary>
        /// Worker thread of the current run; set to null by EndFilter and by the form-closing
        /// handler, and checked with IsAlive before a new run starts.
        /// </summary>
        Thread m_FilterThread = null;
        /// <summary>
        /// Both delegates are built once in the constructor and passed to Invoke, so calls made
        /// from the worker run on the UI thread.
        /// </summary>
        AddListViewUI myAddListViewUI;
        DelegateEndFilter myEndFilter;
        /// <summary>
        /// Auto-reset event: one Set is consumed by the worker's next WaitOne, which then breaks
        /// the file loop.
        /// </summary>
        System.Threading.AutoResetEvent stopEvent;
        /// <summary>
        /// Number of files listed in the current run; reset to 0 and shown in StatusLabel when a
        /// run starts, incremented in addListView.
        /// </summary>
        int resultcount;//搜索结果数量

        /// <summary>
        /// Drag state for the borderless form: set on left-button press over the title panel,
        /// cleared on release.
        /// </summary>
        bool isMouseDown;//是否鼠标按下
        Point FormLocation;//窗体位置
        Point mouseOffset;//鼠标位置
        #endregion

        #region 委托

        /// <summary>
        /// 添加listView过滤结果委托
        /// </summary>
        /// <param name="fret"></param>
        public delegate void AddListViewUI(FilterResult fret);

        /// <summary>
        /// 过滤结束委托
        /// </summary>
        public delegate void DelegateEndFilter();

        #endregion

        #region 公共事件

        /// <summary>
        /// 添加listView过滤结果
        /// </summary>
        /// <param name="fret"></param>
        public void addListView(FilterResult fret)
        {
            // Advances progress before the null checks, so each worker call moves the bar one
            // step, including the null calls made for non-image files.
            progressStop.Forward();
            if (fret == null)
                return;
            if (fret.ficon == null)
                return;
            // Only accepted files are listed; rejected ones still pass through here just to
            // advance progress and release their data.
            if (fret.Choised)
            {
                resultcount++;
                StatusLabel.Text = resultcount.ToString();
                // The icon is appended first and the item's ImageIndex is set to the last image
                // index. This keeps item and image aligned because both are only added together
                // here and both are reset at the start of a run.
                listViewResult.LargeImageList.Images.Add(fret.ficon.largeIcon);
                ListViewItem ls = new ListViewItem();
                // The file type kept in Tag is cast back to FileTypeAT by
                // listViewResult_MouseDoubleClick.
                ls.Tag = fret.ficon.type;
                ls.Text = fret.ficon.fileInfoShow.filename;
                ls.ImageIndex = listViewResult.LargeImageList.Images.Count - 1;
                ls.SubItems.Add(fret.ficon.fileInfoShow.createtime.ToString());
                // N0 prints the size with group separators and no decimals, e.g. 1234567 becomes
                // "1,234,567" in an en-US culture.
                ls.SubItems.Add(string.Format("{0:N0}", fret.ficon.fileInfoShow.size));
                listViewResult.Items.Add(ls);
            }
            // Releases the per-file icon and file info after use, whether or not the file was
            // listed.
            if (fret.ficon.largeIcon != null)
                fret.ficon.largeIcon.Dispose();
            fret.ficon.largeIcon = null;
            fret.ficon.fileInfoShow = null;
            fret.ficon = null;
            fret = null;
        }

        /// <summary>
        /// 委托方法 过滤结束
        /// </summary>
        public void EndFilter()
        {
            // Runs on the UI thread after the worker loop ends, either normally or after a stop.
            // It swaps the progress bar back for the two filter buttons.
            progressStop.Visible = false;
            panelActionButtons.Visible = true;
            // Clearing the reference lets the next run and the closing handler see that no worker
            // is held.
            m_FilterThread = null;
            System.GC.Collect();
        }

        #endregion

        #region 私有成员



        /// <summary>
        /// 过滤器
        /// </summary>
        List<FilterCombox> filters = new List<FilterCombox>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="spath">路径</param>
        public ImageFilterForm(string spath, string atalsType, string unit)
        {
            // tempUnit is only passed on to IRAnalysisForm, and atalsType only to MapForm.
            tempUnit = unit;
            this.atalsType = atalsType;
            InitializeComponent();

            // Starts unsignalled so the first run is not stopped at once.
            stopEvent = new System.Threading.AutoResetEvent(false);
            myAddListViewUI = new AddListViewUI(addListView);
            myEndFilter = new DelegateEndFilter(EndFilter);

            // Row tags count up from 0; each added row takes the last row's tag plus one, and tags
            // are not renumbered when a row is removed.
            filterCombox1.Tag = 0;
            filters.Add(filterCombox1);
            // The first row gets no close handler here, so filters always keeps at least one
            // entry; buttonAddFilter_Click relies on that when it reads filters[filters.Count -
            // 1].
            filterCombox1.Closable = false;

            path = spath;
            labelPath.Text = path;

            // The stop button on the progress control only signals stopEvent; the worker notices
            // at its next poll.
            progressStop.CloseButton_click = new ProgressWithStopControl.CloseButtonClick(ProgressCloseButtonClick);
        }

        /// <summary>
        /// 添加过滤器按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddFilter_Click(object sender, EventArgs e)
        {
            // New rows are closable and show the AND/OR choice, unlike the first row whose join
            // stays hidden at AND.
            FilterCombox addFilter = new FilterCombox();
            addFilter.Closable = true;
            addFilter.JoinVisible = true;
            FilterCombox lastFilter = filters[filters.Count - 1];
            // Shares the last row's parent panel (panel2, which scrolls) and stacks 10 px below
            // it. For example, a first row at Top 35 with Height 26 puts the next at 71 and the
            // one after at 107.
            addFilter.Parent = lastFilter.Parent;
            addFilter.Tag = (int)lastFilter.Tag + 1;
            addFilter.Top = lastFilter.Top + lastFilter.Height + 10;
            addFilter.Left = lastFilter.Left;
            // Only added rows get this close handler, so removal never reaches the first row
            // through this form.
            addFilter.CloseButton_click = new FilterCombox.CloseButtonClick(FilterCloseButtonClick);
            filters.Add(addFilter);
            addFilter.Visible = true;
        }
        /// <summary>
        /// 过滤条件控件关闭按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterCloseButtonClick(object sender, EventArgs e)
        {
            // Removes and disposes the row, then re-stacks the rows that followed it.
            FilterCombox tempFilter = (FilterCombox)sender;
            tempFilter.Visible = false;
            int idx = filters.IndexOf(tempFilter);
            filters.Remove(tempFilter);
            tempFilter.Dispose();
            tempFilter = null;

            // Each row from the removed index on is placed 10 px under its predecessor. For rows
            // at 35, 71 and 107 with Height 26, removing the one at 71 moves the last row to 35 +
            // 26 + 10 = 71. The i != 0 guard skips row 0, which has no predecessor.
            for (int i = idx; i < filters.Count; i++)
            {
                if (i != 0)
                {
                    FilterCombox tif = filters[i];
                    FilterCombox ti = filters[i - 1];
                    tif.Top = ti.Top + ti.Height + 10;
                }
            }
        }

        /// <summary>
        /// 进度条上停止按钮单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressCloseButtonClick(object sender, EventArgs e)
        {
            // Takes effect only at the worker's next WaitOne, so the file being processed finishes
            // first.
            stopEvent.Set();
        }

        /// <summary>
        /// 从结果中筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFilterResult_Click(object sender, EventArgs e)
        {

            //搜集筛选参数
            FilteringParam fParam = new FilteringParam();
            // A geographic condition applies only when both the type and the text are non-empty;
            // any type text other than the centre-distance entry is treated as a polygon.
            fParam.GeographicQueryType = GeographicQueryType.Text;
            fParam.GeographicQueryNum = GeographicQueryNum.Text;
            if (!"".Equals(fParam.GeographicQueryType) && !"".Equals(fParam.GeographicQueryNum))
            {
                // The range pattern needs a "lng,lat" pair followed by at least two more
                // ";lng,lat" pairs, i.e. three or more vertices such as "1,1;2,2;3,1". The point
                // pattern needs "lng,lat;distance" such as "116.4,39.9;500". Neither allows
                // spaces, and both allow an optional minus and decimals.
                string rangeReg = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)){2,})*$";
                string pointReg = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?))*$";
                if ("中心点距离".Equals(fParam.GeographicQueryType))
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(fParam.GeographicQueryNum, pointReg))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;距离（米）");
                        return;
                    }
                }
                else
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(fParam.GeographicQueryNum, rangeReg))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;经度,纬度;经度,纬度...");
                        return;
                    }
                }
            }

            //获取listView中结果集
            List<string> files = new List<string>();
            // Paths are rebuilt from each item's text, the file name set in addListView, joined to
            // COMMON.m_curPath.
            foreach (ListViewItem lvi in listViewResult.Items)
            {
                files.Add(COMMON.m_curPath + "\\" + lvi.Text);
            }
            string[] filesResult = files.ToArray();
            // With an empty list nothing changes: the buttons stay visible and no worker starts.
            if (filesResult.Count() == 0)
                return;
            // The bar is sized to the file count; addListView advances it once per file.
            progressStop.SetProgress(filesResult.Count(), 0, 1);
            panelActionButtons.Visible = false;
            progressStop.Visible = true;

            fParam.files = filesResult;
            // Thresholds are read on the UI thread before the worker starts, so the worker uses
            // this array rather than the live controls.
            fParam.Filters = ReadFilterFromInterface();

            // The list is cleared only after its names were collected above. A fresh ImageList
            // restarts the image indexes that addListView assigns.
            listViewResult.Items.Clear();
            listViewResult.LargeImageList = new ImageList();
            listViewResult.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            resultcount = 0;
            StatusLabel.Text = resultcount.ToString();
            // A worker still running from an earlier run is aborted before the new one starts, so
            // only one worker feeds the list.
            if (m_FilterThread != null && m_FilterThread.IsAlive)
            {
                m_FilterThread.Abort();
                m_FilterThread = null;
            }
            // fParam travels to filterThread as the object argument of ParameterizedThreadStart.
            m_FilterThread = new Thread(new ParameterizedThreadStart(filterThread));
            m_FilterThread.Start(fParam);
        }

        /// <summary>
        /// 从路径中筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFilterPath_Click(object sender, EventArgs e)
        {
            //搜集筛选参数
            FilteringParam fParam = new FilteringParam();
            fParam.GeographicQueryType = GeographicQueryType.Text;
            fParam.GeographicQueryNum = GeographicQueryNum.Text;
            if (!"".Equals(fParam.GeographicQueryType) && !"".Equals(fParam.GeographicQueryNum))
            {
                string rangeReg = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)){2,})*$";
                string pointReg = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?))*$";
                if ("中心点距离".Equals(fParam.GeographicQueryType))
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(fParam.GeographicQueryNum, pointReg))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;距离（米）");
                        return;
                    }
                }
                else
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(fParam.GeographicQueryNum, rangeReg))
                    {
                        MessageBox.Show("输入格式有误,格式应为:经度,纬度;经度,纬度;经度,纬度...");
                        return;
                    }
                }
            }
            //获取目录下所有文件
            string[] files = Directory.GetFiles(path);
            //筛选图像文件
            List<string> filesRes = new List<string>();
            foreach (string filename in files)
            {
                if (COMMON.m_imgExtentions.Contains(Path.GetExtension(filename).ToLower()))
                {
                    filesRes.Add(filename);
                }
            }
            files = filesRes.ToArray();

            // There is no empty check on this path: with zero files the worker's loop is empty and
            // EndFilter restores the buttons at once.
            progressStop.SetProgress(files.Count(), 0, 1);
            panelActionButtons.Visible = false;
            progressStop.Visible = true;

            fParam.files = files;
            fParam.Filters = ReadFilterFromInterface();

            listViewResult.Items.Clear();
            listViewResult.LargeImageList = new ImageList();
            listViewResult.LargeImageList.ImageSize = new Size(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
            resultcount = 0;
            StatusLabel.Text = resultcount.ToString();
            if (m_FilterThread != null && m_FilterThread.IsAlive)
            {
                m_FilterThread.Abort();
                m_FilterThread = null;
            }
            m_FilterThread = new Thread(new ParameterizedThreadStart(filterThread));
            m_FilterThread.Start(fParam);
        }

        /// <summary>
        /// 从界面读取过滤条件
        /// </summary>
        private Filter[] ReadFilterFromInterface()
        {
            // One Filter per row in list order. The percent comparer and value are copied only for
            // AreaPercent rows; other rows keep Filter's defaults for them.
            List<Filter> result = new List<Filter>();
            foreach (FilterCombox filterCombox in filters)
            {
                Filter filter = new Filter();
                filter.filterJoin = filterCombox.Join;
                filter.filterType = filterCombox.Type;
                filter.filterComparer = filterCombox.Comparer;
                filter.value = filterCombox.Digits;
                if (filter.filterType == FilterType.AreaPercent)
                {
                    filter.PercentfilterComparer = filterCombox.PercentComparer;
                    filter.Percentvalue = filterCombox.PercentDigits;
                }
                result.Add(filter);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Longitude/latitude pairs of the files accepted in the latest run. The worker clears it
        /// at start and adds to it, and buttonMap_Click hands it to the map dialog.
        /// </summary>
        private List<double[]> gpsList = new List<double[]>();

        /// <summary>
        /// 过滤处理函数
        /// </summary>
        /// <param name="fParam"></param>
        private void filterThread(object fParam)
        {
            // The finally block forces a collection whether the run ends normally, stops early or
            // returns on missing parameters.
            try
            {
                gpsList.Clear();
                if (fParam == null)
                    return;
                FilteringParam filteringParam = (FilteringParam)fParam;
                //取得需要过滤的文件列表
                string[] files = filteringParam.files;
                if (files == null)
                    return;
                Filter[] filters = filteringParam.Filters;
                if (filters == null)
                    return;
                string geographicQueryType = filteringParam.GeographicQueryType;//点查询/范围查询
                string geographicQueryNum = filteringParam.GeographicQueryNum;//点查询/范围查询
                string gcType = null;//生效的地理查询类型
                double distance = 0.00;//距离
                GMap.NET.PointLatLng lonlat = new GMap.NET.PointLatLng();
                List<GMap.NET.PointLatLng> rangePoints = new List<GMap.NET.PointLatLng> { };//范围查询多边形边点
                GMap.NET.WindowsForms.GMapPolygon p = null;//多边形构成
                // The same patterns as the buttons are checked again before parsing.
                if (!"".Equals(geographicQueryType) && !"".Equals(geographicQueryNum))
                {
                    string rangeReg = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)){2,})*$";
                    string pointReg = "^((-)?\\d+(\\.\\d+)?(,(-)?\\d+(\\.\\d+)?)(;(-)?\\d+(\\.\\d+)?))*$";
                    if ("中心点距离".Equals(geographicQueryType))
                    {
                        if (!System.Text.RegularExpressions.Regex.IsMatch(geographicQueryNum, pointReg))
                        {
                            MessageBox.Show("输入格式有误,格式应为:经度,纬度;距离（米）");
                            return;
                        }
                    }
                    else
                    {
                        if (!System.Text.RegularExpressions.Regex.IsMatch(geographicQueryNum, rangeReg))
                        {
                            MessageBox.Show("输入格式有误,格式应为:经度,纬度;经度,纬度;经度,纬度...");
                            return;
                        }
                    }
                    //缓存查询参数
                    gcType = geographicQueryType;


                    //去除输入中哦的空格
                    geographicQueryNum = geographicQueryNum.Replace(" ", "");
                    //点查询
                    if ("中心点距离".Equals(geographicQueryType))
                    {
                        //拆分多组点
                        string[] gcList = geographicQueryNum.Split(';');
                        // Every part but the last is a "lng,lat" pair read into lonlat, longitude
                        // first; the last part is the radius in metres. "116.4,39.9;500" gives Lng
                        // 116.4, Lat 39.9 and a distance of 500.
                        if (gcList.Length > 1)
                        {
                            //拆分点
                            for (int i = 0; i < gcList.Length - 1; i++)
                            {
                                string[] gc = gcList[i].Split(',');
                                lonlat.Lng = Convert.ToDouble(gc[0]);
                                lonlat.Lat = Convert.ToDouble(gc[1]);
                            }
                            //最后一个数字为半径
                            distance = Convert.ToDouble(gcList[gcList.Length - 1]);
                        }

                    }
                    else//范围查询
                    {
                        //拆分多组点
                        string[] larr = geographicQueryNum.Split(';');
                        // Each "lng,lat" part becomes a vertex. PointLatLng takes latitude first,
                        // hence gc[1] before gc[0]: "116.3,39.8" becomes PointLatLng(39.8, 116.3).
                        foreach (string l in larr)
                        {
                            //拆分点
                            string[] gc = l.Split(',');
                            GMap.NET.PointLatLng temp = new GMap.NET.PointLatLng(Convert.ToDouble(gc[1]), Convert.ToDouble(gc[0]));

                            rangePoints.Add(temp);
                        }
                        p = new GMap.NET.WindowsForms.GMapPolygon(rangePoints, "多边形区域");
                    }
                }
                //循环处理所有文件
                foreach (string filename in files)
                {
                    // Blocks up to 100 ms per file when no stop is pending, so 600 files spend at
                    // least 60 s waiting here. A pending stop returns true and leaves the loop,
                    // and EndFilter is still invoked below.
                    if (stopEvent.WaitOne(100))
                        break;

                    // Files with other extensions are reported as null, which only advances the
                    // progress bar.
                    if (COMMON.m_imgExtentions.Contains(Path.GetExtension(filename).ToLower()))
                    {
                        Bitmap btmap = null;
                        FileInfoToShow fileInfoToShow;
                        // True only when the file was read and its temperatures pass the AND/OR
                        // combination of the threshold rows.
                        if (DoFilterWithParam(filename, filters, out btmap, out fileInfoToShow))
                        {
                            FileInfoWithIcon ficon;
                            if (btmap == null)
                            {
                                ficon = new FileInfoWithIcon(filename);
                            }
                            else
                            {

                                ficon = new FileInfoWithIcon(filename, btmap, fileInfoToShow);

                            }
                            //经纬度筛选
                            FilterResult fResult = new FilterResult();
                            // gcType is set only when a geographic condition was given and passed
                            // validation; accepted files are then kept or dropped by location.
                            if (gcType != null)
                            {

                                // The file's position is taken from its file info, latitude first
                                // as PointLatLng expects.
                                GMap.NET.PointLatLng latlng = new GMap.NET.PointLatLng(fileInfoToShow.latitude, fileInfoToShow.longitude);
                                if ("中心点距离".Equals(gcType))
                                {
                                    // A new map control supplies its provider's projection.
                                    // GetDistance returns kilometres, so multiplying by 1000 gives
                                    // metres to compare with the typed radius: 0.35 km becomes 350
                                    // m and passes a 500 m radius.
                                    double resDis = new GMap.NET.WindowsForms.GMapControl().MapProvider.Projection.GetDistance(lonlat, latlng) * 1000;
                                    if (distance >= resDis)
                                    {

                                        fResult.Choised = true;
                                        //缓存点数据
                                        gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                                    }
                                    else
                                    {

                                        fResult.Choised = false;
                                    }
                                }
                                else
                                {
                                    // Keeps files whose position lies inside the polygon built
                                    // from the typed vertices.
                                    if (p.IsInside(latlng))
                                    {

                                        fResult.Choised = true;
                                        //缓存点数据
                                        gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                                    }
                                    else
                                    {

                                        fResult.Choised = false;
                                    }
                                }
                            }
                            else
                            {

                                // With no geographic condition every file that passed the
                                // thresholds is listed and its coordinates recorded.
                                fResult.Choised = true;
                                //缓存点数据
                                gpsList.Add(new double[] { fileInfoToShow.longitude, fileInfoToShow.latitude });
                            }
                            fResult.ficon = ficon;
                            // Invoke blocks until addListView has run on the UI thread, which also
                            // releases the icon and file info.
                            this.Invoke(myAddListViewUI, new object[] { fResult });
                        }
                        else
                        {
                            // Rejected files are still sent, unchosen, so the progress bar
                            // advances once per image file.
                            FileInfoWithIcon ficon;
                            if (btmap == null)
                            {
                                ficon = new FileInfoWithIcon(filename);
                            }
                            else
                            {

                                ficon = new FileInfoWithIcon(filename, btmap, fileInfoToShow);
                            }
                            FilterResult fResult = new FilterResult();
                            fResult.Choised = false;
                            fResult.ficon = ficon;
                            this.Invoke(myAddListViewUI, new object[] { fResult });
                        }
                        // The bitmap returned by ReadFile is released only after the synchronous
                        // Invoke above has returned.
                        if (btmap != null)
                        {
                            btmap.Dispose();
                            btmap = null;
                        }
                    }
                    else
                    {
                        this.Invoke(myAddListViewUI, new object[] { null });
                    }

                }
                // Reached after all files are done or after a stop; restores the action buttons on
                // the UI thread.
                this.Invoke(myEndFilter);
            }
            finally
            {
                System.GC.Collect();
            }
        }
        /// <summary>
        /// 根据过滤条件过滤一张红外图像（ir或者jpg）
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="filters">过滤条件</param>
        /// <param name="btmap">图像</param>
        /// <returns>是否符合条件</returns>
        private bool DoFilterWithParam(string filename, Filter[] filters, out Bitmap btmap, out IRAnalysis.FileInfoToShow fileInfoToShow)
        {
            // Both outputs are set up front so they are defined on every path, including an
            // exception from ReadFile.
            btmap = null;
            fileInfoToShow = null;
            float[] temp = null;
            try
            {
                int ret = IRAInterface.ReadFile(filename, out temp, out btmap, out fileInfoToShow);
                // A non-zero result from ReadFile counts as a failed read; the outputs are cleared
                // and the file is rejected.
                if (ret != 0)
                {
                    btmap = null;
                    fileInfoToShow = null;
                    return false;
                }
                //根据条件依次过滤
                bool ret2 = true;
                int idx = 0;
                int count = filters.Count();
                while (idx < count)
                {
                    if (ret2)//and
                    {
                        if (filters[idx].filterJoin == FilterJoin.OR)
                        {
                            return true;
                        }
                        ret2 = JudgeOneFilter(filters[idx], temp);
                        idx = idx + 1;
                    }
                    else//or
                    {
                        if (filters[idx].filterJoin == FilterJoin.AND)
                        {
                            idx = idx + 1;
                        }
                        else
                        {
                            ret2 = JudgeOneFilter(filters[idx], temp);
                            idx = idx + 1;
                        }
                    }
                }
                if (temp != null)
                {
                    temp = null;
                }
                return ret2;
            }
            finally
            {
                System.GC.Collect();
            }
        }

        /// <summary>
        /// 判断单个文件是否符合一个筛选条件
        /// </summary>
        /// <param name="filter">筛选条件</param>
        /// <param name="temp">温度矩阵</param>
        /// <returns>筛选条件</returns>
        private bool JudgeOneFilter(Filter filter, float[] temp)
        {
            // The row's threshold; every comparison below is made in decimal against this value.
            decimal digit = filter.value;
            switch (filter.filterType)
            {
                //温度
                case FilterType.Temp:
                    // True as soon as any single point meets the comparison; a comparer not
                    // listed, such as NONE, falls through to false.
                    switch (filter.filterComparer)
                    {
                        case FilterComparer.Eque:
                            foreach (var t in temp)
                            {
                                // Each point is first formatted with COMMON.floatFormat and parsed
                                // back, so the rounded shown value is compared. With a format such
                                // as "F1", 36.54 becomes 36.5 and equals a threshold of 36.5.
                                if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) == digit)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.Lower:
                            foreach (var t in temp)
                            {
                                if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) < digit)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.LowerOrEque:
                            foreach (var t in temp)
                            {
                                if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) <= digit)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.Higher:
                            foreach (var t in temp)
                            {
                                if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) > digit)
                                {
                                    return true;
                                }
                            }
                            break;
                        case FilterComparer.HigerOrEque:
                            foreach (var t in temp)
                            {
                                if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) >= digit)
                                {
                                    return true;
                                }
                            }
                            break;
                    }
                    break;
                //温差
                case FilterType.TempDiff:
                    {
                        // Finds the range in one pass starting from the first point. For {30, 25,
                        // 41}, max is 41 and min is 25, giving a difference of 16, which passes
                        // ">= 15".
                        float max = temp[0], min = temp[0];
                        foreach (var t in temp)
                        {
                            if (t > max)
                            {
                                max = t;
                            }
                            else if (t < min)
                            {
                                min = t;
                            }
                        }
                        float diff = max - min;
                        switch (filter.filterComparer)
                        {
                            case FilterComparer.Eque:
                                // The difference is rounded through the same format as single
                                // points before it is compared.
                                if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) == digit)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Lower:
                                if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) < digit)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.LowerOrEque:
                                if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) <= digit)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Higher:
                                if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) > digit)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.HigerOrEque:
                                if (Convert.ToDecimal(diff.ToString(COMMON.floatFormat)) >= digit)
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    break;
                //面积
                case FilterType.AreaPercent:
                    {
                        // The percent field is entered as a whole percentage, so 20 becomes 0.20
                        // to compare with the fraction of matching points.
                        decimal dep = filter.Percentvalue / 100;
                        // Counts the points that meet the row's temperature comparison; the share
                        // of all points is then tested against the percent comparer.
                        int i = 0;
                        switch (filter.filterComparer)
                        {
                            case FilterComparer.Eque:
                                foreach (var t in temp)
                                {
                                    if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) == digit)
                                    {
                                        i++;
                                    }
                                }
                                break;
                            case FilterComparer.Lower:
                                foreach (var t in temp)
                                {
                                    if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) < digit)
                                    {
                                        i++;
                                    }
                                }
                                break;
                            case FilterComparer.LowerOrEque:
                                foreach (var t in temp)
                                {
                                    if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) <= digit)
                                    {
                                        i++;
                                    }
                                }
                                break;
                            case FilterComparer.Higher:
                                foreach (var t in temp)
                                {
                                    if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) > digit)
                                    {
                                        i++;
                                    }
                                }
                                break;
                            case FilterComparer.HigerOrEque:
                                foreach (var t in temp)
                                {
                                    if (Convert.ToDecimal(t.ToString(COMMON.floatFormat)) >= digit)
                                    {
                                        i++;
                                    }
                                }
                                break;
                        }
                        switch (filter.PercentfilterComparer)
                        {
                            case FilterComparer.Eque:
                                // Example: 19200 of 76800 points above 40 gives 0.25, which passes
                                // "> 20" because 0.25 > 0.20. A percent comparer not listed, such
                                // as NONE, yields false.
                                if (((decimal)i) / (decimal)temp.Length == dep)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Lower:
                                if (((decimal)i) / ((decimal)temp.Length) < dep)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.LowerOrEque:
                                if (((decimal)i) / ((decimal)temp.Length) <= dep)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.Higher:
                                if (((decimal)i) / ((decimal)temp.Length) > dep)
                                {
                                    return true;
                                }
                                break;
                            case FilterComparer.HigerOrEque:
                                if (((decimal)i) / ((decimal)temp.Length) >= dep)
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageFilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a worker still running before the form goes away, since the worker calls
            // Invoke on this form after each file.
            if (m_FilterThread != null && m_FilterThread.IsAlive)
            {
                m_FilterThread.Abort();
                m_FilterThread = null;
            }
        }
        /// <summary>
        /// listiView双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click on empty space hits no item and does nothing.
            ListViewHitTestInfo info = listViewResult.HitTest(e.X, e.Y);
            ListViewItem item = info.Item;
            if (item == null)
            {
                return;
            }
            switch ((FileTypeAT)item.Tag)//后两个暂时无法实现
            {
                case FileTypeAT.IMG:
                    // The file path is rebuilt from COMMON.m_curPath and the item text, and the
                    // analysis form opens modally with the same temperature unit.
                    IRAnalysisForm newForm = new IRAnalysisForm(COMMON.m_curPath + "\\" + item.Text, tempUnit);
                    newForm.ShowDialog();
                    break;
                case FileTypeAT.MOV:
                    break;
                case FileTypeAT.GPS:
                    break;
            }
        }
        //绘制头部
        private void panelTop_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            var colorFrom = Color.FromArgb(93, 93, 93);
            var colorTo = Color.FromArgb(34, 34, 34);
            // Fills the title panel with a vertical gradient from grey (93,93,93) at the top to
            // near black (34,34,34) at the bottom.
            var brush = new System.Drawing.Drawing2D.LinearGradientBrush(panelTop.ClientRectangle, colorFrom, colorTo, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            g.FillRectangle(brush, panelTop.ClientRectangle);
        }
        //关闭窗体
        private void button1_Click(object sender, EventArgs e)
        {
            // Closing goes through ImageFilterForm_FormClosing, which stops a running worker.
            this.Close();
        }

        #region 窗体移动
        /// <summary>
        /// Screen coordinates from Control.MousePosition keep the drag independent of the panel's
        /// own coordinates; the form has no border to drag by.
        /// </summary>
        private void panelTop_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;//已经按下
                FormLocation = this.Location;//记住初试位置
                mouseOffset = Control.MousePosition;//得到鼠标指针的坐标
            }
        }
        private void panelTop_MouseMove(object sender, MouseEventArgs e)
        {
            int _x = 0;
            int _y = 0;
            if (isMouseDown)//如果已经按下，就移动窗体
            {
                Point pt = Control.MousePosition;
                // Moves the form by the cursor's travel since the press. With the cursor starting
                // at (500,300) and the form at (200,100), a cursor at (530,320) gives _x = -30 and
                // _y = -20, so the form moves to (230,120).
                _x = mouseOffset.X - pt.X;//移动的宽度
                _y = mouseOffset.Y - pt.Y;//移动的高度
                this.Location = new Point(FormLocation.X - _x, FormLocation.Y - _y);//根据鼠标指针位置计算窗体新位置
            }
        }
        private void panelTop_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        #endregion

        /// <summary>
        /// The initializer runs before the constructor body, which overwrites this value.
        /// </summary>
        private string tempUnit = "";

        private void buttonMap_Click(object sender, EventArgs e)
        {
            // The map dialog receives the coordinates gathered by the latest run. On OK its query
            // type and text replace the inputs, which the filter buttons then validate as if they
            // had been typed.
            var frm = new ComprehensiveAnalysis.MapForm(atalsType, gpsList);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {
                GeographicQueryType.Text = frm.geographicQueryType;
                GeographicQueryNum.Text = frm.geographicQueryNum;
            }
            frm.Dispose();
            frm = null;
        }
        #endregion

    }
}
