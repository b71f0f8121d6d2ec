using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ComprehensiveAnalysis;
using Thermal;
using Xunit;
using W = Tests.MainWindowTests;

namespace Tests
{
    // The folder analyses, the filter dialog and the about dialog, started from the items of the
    // main window's menus (tree menu: the folder with its subfolders; list menu, Tag "0": the files
    // listed), on folders of generated radiometric jpegs with GPS and shooting times. The window is
    // built and driven with MainWindowTests' helpers. Needs DISPLAY (Xvfb) and MONO_IOMAP=all.
    [Collection("WinForms")]
    public class FolderAnalysesTests : IDisposable
    {
        static readonly DateTime T0 = new DateTime(2024, 5, 1, 10, 0, 0);
        // WGS-84 lng, lat, alt: A, B and C within 210 m of each other, Far about 10 km away.
        static readonly double[] A = { 116.3900, 39.9050, 20 }, B = { 116.3900, 39.9066, 20 }, C = { 116.3924, 39.9050, 20 }, Far = { 116.5000, 39.9500, 20 };

        readonly MainWindowTests w = new MainWindowTests();
        MainFormAT form;

        public void Dispose() { w.Dispose(); }

        // The window with the folders (and one more: a single data folder is not listed) as roots.
        void Open(params string[] folders)
        {
            W.WriteConfig(string.Join(";", folders) + ";" + w.Dir("Other"));
            form = w.Open();
        }

        void Jpg(string folder, string name, int minute, double[] gps, float hot = 60f, string vendor = "Ireye")
        {
            W.Jpg(Path.Combine(folder, name + ".jpg"), vendor, hot, T0.AddMinutes(minute), gps);
        }

        void Select(string folder, int files) { w.Select(W.Node(w.Tree.Nodes, folder), files); }

        ToolStripMenuItem Item(string name) { return W.Get<ToolStripMenuItem>(form, name); }

        // Clicks a menu item; answers the dialogs it opens with answer (by type) and returns their
        // types and titles in order, but for the progress window (a short run may end unseen).
        static List<string> Run(ToolStripItem item, Action<Form> answer)
        {
            return W.Answering(item.PerformClick, answer).Where(s => !s.StartsWith("ProgressForm"))
                .Select(s => s.Substring(0, s.IndexOf(": ", s.IndexOf(": ") + 2))).ToList();
        }

        // Tab titles of a result window and the file names of each page in the order shown.
        static string[] Groups(Form f)
        {
            return W.Get<TabControl>(f, "tabControlGroups").TabPages.Cast<TabPage>()
                .Select(p => p.Text + " " + string.Join(",", Names((ListView)p.Controls[0]))).ToArray();
        }

        static IEnumerable<string> Names(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text);
        }

        [Fact]
        public void Comparative_analysis_groups_a_folder_in_time_order_and_stops_on_request()
        {
            string a = w.Dir("A"), sub = Path.Combine(a, "sub");
            Directory.CreateDirectory(sub);
            Jpg(a, "late", 30, A);
            Jpg(a, "early", 0, B, vendor: "Yoseen");
            Jpg(sub, "middle", 15, C);
            using (Bitmap b = new Bitmap(64, 48)) b.Save(Path.Combine(a, "photo.png"));
            Open(a);
            Select(a, 3);

            string[] groups = null;
            List<string> seen = Run(Item("MenuItemTreeviewCompAnalysis"), f => { if (f is CompAnalysisForm) { groups = Groups(f); f.Close(); } });
            Assert.Equal(new[] { "CompAnalysisForm: 综合分析" }, seen);
            Assert.Equal(new[] { "红外图像(3) early,middle,late", "可见光图像(1) photo", "红外视频(0) ", "可见光视频(0) " }, groups);

            // Stop in the progress window: the run ends without a result window.
            for (int i = 0; i < 40; i++) File.Copy(Path.Combine(a, "late.jpg"), Path.Combine(sub, "copy" + i + ".jpg"));
            seen = W.Answering(Item("MenuItemTreeviewCompAnalysis").PerformClick, f =>
            {
                if (f is ProgressForm) W.Get<Button>(((ProgressForm)f).progressWithStopControl1, "buttonStop").PerformClick();
            });
            Assert.Equal(new[] { "ProgressForm: 综合分析当前目录及子目录: 综合分析当前目录及子目录" }, seen);
            Assert.Null(W.Get<Thread>(form, "m_compAnalysisThread"));
        }

        // ImageDtempContrastForm: picks folder in its tree, and for the contrast its condition.
        static void Pick(Form f, string folder, decimal dtemp = 0)
        {
            TreeView tree = W.Get<TreeView>(f, "treeViewFolders");
            tree.SelectedNode = W.Node(tree.Nodes, folder);
            W.Get<NumericUpDown>(f, "numericValue").Value = dtemp;
            W.Get<Button>(f, "buttonOK").PerformClick();
        }

        [Fact]
        public void Map_analysis_and_temperature_difference_contrast_pair_the_folder_with_one_picked()
        {
            string a = w.Dir("A"), map = w.Dir("Map"), temps = w.Dir("Temps");
            Jpg(a, "a2", 20, A);
            Jpg(a, "a1", 10, B, 30f, vendor: "Wuhan");
            Jpg(map, "m1", 5, C);
            Jpg(temps, "t1", 0, A);
            File.WriteAllText(Path.Combine(temps, "t1.txt"), "温差>=5℃ 一般缺陷\nsecond line");
            Jpg(temps, "t2", 1, B);
            Open(a, map, temps);
            Select(a, 2);

            string[] groups = null;
            string conditions = null, message = null;
            decimal dtemp = 5;
            Action<Form> answer = f =>
            {
                if (f is ImageDtempContrastForm) Pick(f, f.Text == "地理分析" ? map : temps, dtemp);
                if (f.GetType().Name == "MessageBoxForm") { message = W.Get<string>(f, "msgbox_text"); f.Close(); }
                if (!(f is CompAnalysisForm)) return;
                groups = Groups(f);
                conditions = W.Get<Label>(f, "labelConditions").Text;
                message = ((ListView)W.Get<TabControl>(f, "tabControlGroups").TabPages[0].Controls[0]).Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Last().Text;
                f.Close();
            };
            Assert.Equal(new[] { "ImageDtempContrastForm: 地理分析", "CompAnalysisForm: 综合分析" },
                Run(Item("toolStripMenuItemMapAnalysis"), answer));
            Assert.Equal(new[] { "地图目录图像(1) m1", "分析目录图像(2) a1,a2" }, groups);

            // Only images with a .txt beside them are temperature files; its first line is shown.
            Assert.Equal(new[] { "ImageDtempContrastForm: 温差对比", "CompAnalysisForm: 综合分析" },
                Run(Item("MenuItemDtempContrast"), answer));
            Assert.Equal(new[] { "温度文件图像(1) t1", "厂站图像(2) a1,a2" }, groups);
            Assert.Equal("温差对比：" + temps + ";温差>=5.00℃", conditions);
            Assert.Equal("温差>=5℃ 一般缺陷", message);

            // Of the analysed images, those whose difference (max - min: a1 10, a2 40) meets the
            // condition are listed; with none left, the main window says there is no data.
            dtemp = 20;
            Assert.Equal(new[] { "ImageDtempContrastForm: 温差对比", "CompAnalysisForm: 综合分析" },
                Run(Item("MenuItemDtempContrast"), answer));
            Assert.Equal(new[] { "温度文件图像(1) t1", "厂站图像(1) a2" }, groups);
            dtemp = 90;
            Assert.Equal(new[] { "ImageDtempContrastForm: 温差对比", "MessageBoxForm: " },
                Run(Item("MenuItemDtempContrast"), answer));
            Assert.Equal("所选目录下，无可供分析的有效数据！", message);

            // Cancelled: nothing runs.
            Assert.Equal(new[] { "ImageDtempContrastForm: 地理分析" }, Run(Item("toolStripMenuItemMapAnalysis"), f => W.Get<Button>(f, "buttonCancel").PerformClick()));
        }

        [Fact]
        public void Develop_standard_lists_the_listed_images_in_time_order_and_saves_the_standard_beside_one()
        {
            string a = w.Dir("A"), sub = Path.Combine(a, "sub");
            Directory.CreateDirectory(sub);
            Jpg(a, "second", 20, A);
            File.WriteAllText(Path.Combine(a, "second.txt"), "温差>=5℃\nsecond line");
            Jpg(a, "first", 10, B);
            Jpg(sub, "below", 0, C);
            Open(a);
            Select(a, 2);

            string[] names = null, messages = null;
            List<string> seen = Run(Item("MenuItemListVDevelopStandard"), f =>
            {
                if (!(f is ImgStandardDevelopForm)) return;
                ListView list = W.All(f).OfType<ListView>().Single();
                names = Names(list).ToArray();
                Func<string[]> shown = () => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text ?? "").ToArray();
                messages = shown();
                list.Items[0].Selected = true;
                W.All(f).OfType<TextBox>().Single().Text = "温差>=8℃";
                W.All(f).OfType<Button>().Single().PerformClick();
                messages = messages.Concat(shown()).ToArray();
                f.Close();
            });
            Assert.Equal(new[] { "ImgStandardDevelopForm: 制定图像温差标准" }, seen);
            Assert.Equal(new[] { "first", "second" }, names);
            // The first line of a .txt beside an image is shown; the one saved replaces it in the list.
            Assert.Equal(new[] { "", "温差>=5℃", "温差>=8℃", "温差>=5℃" }, messages);
            Assert.Equal("温差>=8℃", File.ReadAllText(Path.Combine(a, "first.txt")));
        }

        [Fact]
        public void Filter_dialog_filters_the_folder_again_within_results_by_place_picked_on_the_map_and_stops()
        {
            string a = w.Dir("A");
            Jpg(a, "hotA", 0, A, 60f);
            Jpg(a, "hotFar", 1, Far, 60f);
            Jpg(a, "coolB", 2, B, 30f);
            Jpg(a, "warmC", 3, C, 45f);
            Open(a);
            Select(a, 4);

            var runs = new List<string>();
            List<string> seen = Run(Item("MenuItemTreeviewFilter"), f =>
            {
                if (!(f is ImageFilterForm)) return;
                ListView results = W.Get<ListView>(f, "listViewResult");
                Func<string> names = () => string.Join(",", results.Items.Cast<ListViewItem>().Select(i => Path.GetFileNameWithoutExtension(i.Text)).OrderBy(n => n));
                Action<string> run = button =>
                {
                    W.Get<Button>(f, button).PerformClick();
                    w.WaitFor(() => W.Get<Thread>(f, "m_FilterThread") == null, button);
                    runs.Add(names());
                };
                // Dialogs opened over the filter dialog, answered by answer.
                Func<Action, Action<Form>, string> over = (act, answer) =>
                    string.Join(";", W.Answering(act, d => { if (d != f) answer(d); }).Where(d => !d.StartsWith("ImageFilterForm")).Select(d => d.Substring(0, d.IndexOf(':'))));
                // Temperature > 50 AND at least 99 % of the pixels >= 20, OR difference >= 25.
                FilterCombox first = W.Get<FilterCombox>(f, "filterCombox1");
                first.Type = FilterType.Temp;
                first.Comparer = FilterComparer.Higher;
                first.Digits = 50;
                W.Get<Button>(f, "buttonAddFilter").PerformClick();
                W.Get<Button>(f, "buttonAddFilter").PerformClick();
                List<FilterCombox> rows = W.Get<List<FilterCombox>>(f, "filters");
                rows[1].Join = FilterJoin.AND;
                rows[1].Type = FilterType.AreaPercent;
                rows[1].Comparer = FilterComparer.HigerOrEque;
                rows[1].Digits = 20;
                rows[1].PercentComparer = FilterComparer.HigerOrEque;
                rows[1].PercentDigits = 99;
                rows[2].Join = FilterJoin.OR;
                rows[2].Type = FilterType.TempDiff;
                rows[2].Comparer = FilterComparer.HigerOrEque;
                rows[2].Digits = 25;
                run("buttonFilterPath");

                // A circle of about 300 m around A (C inside, 205 m away), drawn on the map of the
                // results: its centre comes back in WGS-84, as the images' GPS; in the map's own
                // frame (some hundred metres off) it would leave A out.
                runs.Add(over(W.Get<Button>(f, "buttonMap").PerformClick, m =>
                {
                    var map = (MapForm)m;
                    W.Get<ToolStripButton>(map, "buttonCircle").PerformClick();
                    var edge = new[] { A[0] + 0.0035, A[1] };
                    MapTests.Drag(MapTests.Map(map), MapTests.Pixel(map, A), MapTests.Pixel(map, edge));
                    W.Get<Button>(map, "buttonSave").PerformClick();
                }));
                Assert.Equal("中心点距离", W.Get<ComboBox>(f, "GeographicQueryType").Text);
                run("buttonFilterResult");

                // A result opens in the analysis window.
                Rectangle at = results.Items[0].Bounds;
                runs.Add(over(() => W.Call(f, "listViewResult_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, at.X + at.Width / 2, at.Y + at.Height / 2, 0)), d => d.Close()));

                // A place that is no "lng,lat;metres" is refused before anything runs.
                TextBox place = W.Get<TextBox>(f, "GeographicQueryNum");
                place.Text = "116.39;500";
                runs.Add(over(W.Get<Button>(f, "buttonFilterPath").PerformClick, d => { runs.Add(W.Get<string>(d, "msgbox_text")); d.Close(); }) + " " + names());

                // Stop: the run ends before the first file.
                place.Text = "";
                W.Get<Button>(f, "buttonFilterPath").PerformClick();
                W.Get<Button>(W.Get<ProgressWithStopControl>(f, "progressStop"), "buttonStop").PerformClick();
                w.WaitFor(() => W.Get<Thread>(f, "m_FilterThread") == null, "stopped filter");
                runs.Add(names() + "|" + W.Get<Panel>(f, "panelActionButtons").Visible);
                f.Close();
            });
            Assert.Equal(new[] { "ImageFilterForm: 红外图像过滤" }, seen);
            Assert.Equal(new[] { "hotA,hotFar,warmC", "MapForm", "hotA,warmC", "IRAnalysisForm",
                "输入格式有误,格式应为:经度,纬度;距离（米）", "MessageBoxForm hotA,warmC", "|True" }, runs);
        }

        [Fact]
        public void About_dialog_opens_from_the_system_menu_and_menu_texts_follow_the_language()
        {
            Open(w.Dir("A"));
            List<string> seen = W.Answering(Item("MenuItemAbout").PerformClick);
            Assert.StartsWith("about: 关于", seen.Single());
            Assert.Contains("版本 ", seen.Single());
            Assert.Equal("综合分析", Item("MenuItemTreeviewCompAnalysis").Text);
            W.Get<ComboBox>(form, "comboBox_language").SelectedIndex = 1;
            Assert.Equal(new[] { "Comparative analysis", "Map analysis", "Temperature-difference contrast", "Develop temperature-difference standard", "Filter", "About" },
                new[] { "MenuItemTreeviewCompAnalysis", "toolStripMenuItemMapAnalysis", "MenuItemDtempContrast", "MenuItemListVDevelopStandard", "MenuItemTreeviewFilter", "MenuItemAbout" }.Select(n => Item(n).Text));
            W.Get<ComboBox>(form, "comboBox_language").SelectedIndex = 0;

            // The links of the about tab start the mail client and the browser: here their
            // stand-ins in stubs/hosts, put on PATH relative to the repo (tests/bin/Debug/net48).
            string hosts = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(FolderAnalysesTests).Assembly.Location), "..", "..", "..", "..", "stubs", "hosts"));
            Environment.SetEnvironmentVariable("PATH", hosts + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            W.Get<TabControl>(form, "tabControl_tool").SelectedTab = W.Get<TabPage>(form, "tabPage_about");
            foreach (LinkLabel link in new[] { W.Get<LinkLabel>(form, "linkLabel_email"), W.Get<LinkLabel>(form, "linkLabel_website") })
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            Assert.True(form.Visible);
        }
    }
}
