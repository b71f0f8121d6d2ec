using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Util;
using Thermal;

namespace ComprehensiveAnalysis
{
    /// <summary>
    /// Results of a comparative, map or temperature-difference analysis: each group's files in
    /// time order (number, thumbnail, name, time, position) on its own page, and all GPS points
    /// and tracks on a map. A double-click opens a file as the main window does.
    /// </summary>
    public class CompAnalysisForm : Form
    {
        private static readonly Color[] trackColors = { Color.Red, Color.Blue, Color.Green, Color.DarkOrange };

        private string tempUnit;
        private TabControl tabControlGroups;
        private Label labelConditions;
        private GMapControl mapControl;
        private GMapOverlay tracksOverlay = new GMapOverlay("tracks");
        private RectLatLng tracksArea;

        public CompAnalysisForm(string tempUnit)
        {
            this.tempUnit = tempUnit;
            this.Text = "综合分析";
            this.ClientSize = new Size(1100, 700);
            this.StartPosition = FormStartPosition.CenterScreen;

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            this.tabControlGroups = new TabControl();
            this.tabControlGroups.Dock = DockStyle.Fill;
            this.labelConditions = new Label();
            this.labelConditions.Dock = DockStyle.Top;
            this.labelConditions.Visible = false;
            split.Panel1.Controls.Add(this.tabControlGroups);
            split.Panel1.Controls.Add(this.labelConditions);

            this.mapControl = new GMapControl();
            this.mapControl.Dock = DockStyle.Fill;
            this.mapControl.MapProvider = GMapProviders.AMap;
            this.mapControl.MinZoom = 2;
            this.mapControl.MaxZoom = 24;
            this.mapControl.Zoom = 12;
            this.mapControl.ShowCenter = false;
            this.mapControl.Position = ConvertGPS.gps84_To_Gcj02(new PointLatLng(39.912279, 116.414617));
            this.mapControl.Overlays.Add(this.tracksOverlay);
            split.Panel2.Controls.Add(this.mapControl);
            this.Controls.Add(split);
            split.SplitterDistance = 600;
        }

        /// <summary>
        /// Groups: IR images, other images, IR videos, other videos. False when there is nothing to show.
        /// </summary>
        public bool SetFileInfos(List<FileInfoCompAnalysis>[] fileInfos)
        {
            return ShowGroups(fileInfos, new string[] { "红外图像", "可见光图像", "红外视频", "可见光视频" }, 2, false);
        }

        /// <summary>
        /// Groups: images of the map folder, images of the selected folder.
        /// </summary>
        public bool SetFileInfosMap(List<FileInfoCompAnalysis>[] fileInfos)
        {
            return ShowGroups(fileInfos, new string[] { "地图目录图像", "分析目录图像" }, -1, false);
        }

        /// <summary>
        /// Groups: images of the temperature folder with their messages, images of the selected
        /// folder whose temperature difference (max - min) meets the condition. dtempConditions is
        /// "temperature folder;condition", as ImageDtempContrastForm writes it (comparer and value
        /// in the unit shown). False when no image of the selected folder meets it.
        /// </summary>
        public bool SetFileInfosDtemp(List<FileInfoCompAnalysis>[] fileInfos, string dtempConditions)
        {
            if (fileInfos == null)
                return false;
            Match condition = Regex.Match(dtempConditions.Substring(dtempConditions.LastIndexOf(';') + 1), "(>=|<=|>|<|=)(-?[0-9.]+)");
            string comparer = condition.Groups[1].Value;
            decimal value = decimal.Parse(condition.Groups[2].Value, CultureInfo.InvariantCulture);
            // ΔT at the shown precision, as the filter dialog compares it.
            fileInfos[1] = fileInfos[1].Where(f =>
            {
                int c = Convert.ToDecimal((f.maxtemp - f.mintemp).ToString(COMMON.floatFormat)).CompareTo(value);
                return comparer.Contains(c > 0 ? ">" : c < 0 ? "<" : "=");
            }).ToList();
            if (fileInfos[1].Count == 0 || !ShowGroups(fileInfos, new string[] { "温度文件图像", "厂站图像" }, -1, true))
                return false;
            this.labelConditions.Text = "温差对比：" + dtempConditions;
            this.labelConditions.Visible = true;
            return true;
        }

        /// <summary>
        /// Groups from firstVideoGroup on hold videos (-1: none).
        /// </summary>
        private bool ShowGroups(List<FileInfoCompAnalysis>[] fileInfos, string[] titles, int firstVideoGroup, bool withMsg)
        {
            if (fileInfos == null || !fileInfos.Any(g => g != null && g.Count > 0))
                return false;
            List<PointLatLng> all = new List<PointLatLng>();
            for (int i = 0; i < fileInfos.Length && i < titles.Length; i++)
            {
                List<FileInfoCompAnalysis> group = fileInfos[i] == null ? new List<FileInfoCompAnalysis>() : fileInfos[i].OrderBy(f => f.time).ToList();
                bool video = firstVideoGroup >= 0 && i >= firstVideoGroup;
                TabPage page = new TabPage(titles[i] + "(" + group.Count + ")");
                ListView list = NewList(group, withMsg);
                list.MouseDoubleClick += (s, e) =>
                {
                    ListViewItem item = list.GetItemAt(e.X, e.Y);
                    if (item != null)
                        OpenFile(((FileInfoCompAnalysis)item.Tag).name, video);
                };
                page.Controls.Add(list);
                this.tabControlGroups.TabPages.Add(page);
                foreach (FileInfoCompAnalysis info in group)
                    all.AddRange(AddTrack(info, trackColors[i % trackColors.Length]));
            }
            if (all.Count > 0)
            {
                double minLat = all.Min(p => p.Lat), maxLat = all.Max(p => p.Lat);
                double minLng = all.Min(p => p.Lng), maxLng = all.Max(p => p.Lng);
                double pad = 0.001;
                this.tracksArea = new RectLatLng(maxLat + pad, minLng - pad, maxLng - minLng + 2 * pad, maxLat - minLat + 2 * pad);
            }
            return true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fitted once the map has its size.
            if (this.tracksOverlay.Markers.Count > 0)
                this.mapControl.SetZoomToFitRect(this.tracksArea);
        }

        /// <summary>
        /// The file's marker and, with more than one point, its track; returns the map points.
        /// </summary>
        private List<PointLatLng> AddTrack(FileInfoCompAnalysis info, Color color)
        {
            List<PointLatLng> points = new List<PointLatLng>();
            if (info.GPSWithTimes != null)
                points.AddRange(info.GPSWithTimes.Select(g => ConvertGPS.gps84_To_Gcj02(new PointLatLng(g.latitude, g.longitude))));
            else if (info.latitude != 0 || info.longitude != 0)
                points.Add(ConvertGPS.gps84_To_Gcj02(new PointLatLng(info.latitude, info.longitude)));
            if (points.Count == 0)
                return points;
            GMarkerGoogle marker = new GMarkerGoogle(points[0], GMarkerGoogleType.green);
            marker.ToolTipText = info.tag + " " + info.shortname + " " + info.time.ToString("yyyy-MM-dd HH:mm:ss");
            this.tracksOverlay.Markers.Add(marker);
            if (points.Count > 1)
            {
                GMapRoute route = new GMapRoute(points, info.shortname);
                route.Stroke = new Pen(color, 2);
                this.tracksOverlay.Routes.Add(route);
            }
            return points;
        }

        /// <summary>
        /// A list of the files, in the given order, with their thumbnails.
        /// </summary>
        internal static ListView NewList(List<FileInfoCompAnalysis> group, bool withMsg)
        {
            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.MultiSelect = false;
            list.SmallImageList = new ImageList();
            list.SmallImageList.ColorDepth = ColorDepth.Depth24Bit;
            list.SmallImageList.ImageSize = new Size(64, 48);
            list.Columns.Add("序号", 110);
            list.Columns.Add("文件名", 140);
            list.Columns.Add("时间", 140);
            list.Columns.Add("纬度", 90);
            list.Columns.Add("经度", 90);
            if (withMsg)
                list.Columns.Add("温差信息", 200);
            foreach (FileInfoCompAnalysis info in group)
            {
                ListViewItem item = new ListViewItem(info.tag.ToString());
                if (info.image != null)
                {
                    list.SmallImageList.Images.Add(info.image);
                    item.ImageIndex = list.SmallImageList.Images.Count - 1;
                }
                item.SubItems.Add(info.shortname);
                item.SubItems.Add(info.time.ToString("yyyy-MM-dd HH:mm:ss"));
                item.SubItems.Add(info.latitude.ToString("F6"));
                item.SubItems.Add(info.longitude.ToString("F6"));
                if (withMsg)
                    item.SubItems.Add(info.dtempMsg);
                item.Tag = info;
                list.Items.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Opens a file as the main window does: an image in the analysis window, a video in the
        /// video window.
        /// </summary>
        private void OpenFile(string filename, bool video)
        {
            if (video)
            {
                VLCSingleForm single_form = new VLCSingleForm(filename);
                single_form.Show();
                return;
            }
            IRAnalysis.IRAnalysisForm form = new IRAnalysis.IRAnalysisForm(filename, this.tempUnit);
            if (form.is_show)
            {
                form.Show();
            }
            else
            {
                form.Dispose();
            }
        }
    }
}
