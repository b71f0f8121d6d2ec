using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Thermal;
using TiffSample;
using Xunit;

namespace Tests
{
    // The main window (Thermal.MainFormAT) as Program.Main builds it, driven through its
    // handlers, on folders made with the stand-ins' generators. Runs unregistered. Needs DISPLAY
    // (Xvfb) and MONO_IOMAP=all (the window builds paths with '\').
    [Collection("WinForms")]
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, so runs never share files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "mainwin-" + Guid.NewGuid().ToString("N"));
        readonly byte[] savedConfig;
        // The window sets the thread's UI culture for its language.
        readonly System.Globalization.CultureInfo savedCulture = Thread.CurrentThread.CurrentUICulture;
        MainFormAT form;

        static string Startup { get { return Application.StartupPath; } }
        static string ConfigPath { get { return Path.Combine(Startup, "ThermalPipeLine.exe.Config"); } }
        static string License { get { return Path.Combine(Startup, "license.txt"); } }

        public MainWindowTests()
        {
            Directory.CreateDirectory(root);
            savedConfig = SavedConfig();
            // Every test starts unregistered; Dispose deletes the file again.
            File.Delete(License);
        }

        public void Dispose()
        {
            // A test that closed the window through its close button has already disposed it.
            if (form != null && !form.IsDisposed) form.Dispose();
            // The window changes the thread's UI culture, and later tests run on this thread.
            Thread.CurrentThread.CurrentUICulture = savedCulture;
            RestoreConfig(savedConfig);
            File.Delete(License);
            // A file still held open makes the delete throw; the folder is then left behind rather
            // than failing the test.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        internal string Dir(string name)
        {
            string dir = Path.Combine(root, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The values go into the XML as given. DataPath is a ';'-separated list of folders, and ""
        /// means none.
        /// </summary>
        internal static void WriteConfig(string dataPath, string unit = "℃", string language = "zh")
        {
            File.WriteAllText(ConfigPath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration><appSettings>"
                + "<add key=\"DataPath\" value=\"" + dataPath + "\" /><add key=\"TempUnit\" value=\"" + unit + "\" />"
                + "<add key=\"Language\" value=\"" + language + "\" /><add key=\"CameraFtpHost\" value=\"127.0.0.1\" />"
                + "</appSettings></configuration>");
        }

        // The config beside the program as found, put back after the test (deleted if there was none).
        internal static byte[] SavedConfig()
        {
            // null means there was no config; RestoreConfig then deletes the one the test wrote.
            return File.Exists(ConfigPath) ? File.ReadAllBytes(ConfigPath) : null;
        }

        internal static void RestoreConfig(byte[] saved)
        {
            if (saved != null) File.WriteAllBytes(ConfigPath, saved);
            else File.Delete(ConfigPath);
        }

        internal static Configuration OpenConfig()
        {
            // Opened from the file on every call, so the value is what the window last wrote, not
            // a copy cached at start.
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = ConfigPath }, ConfigurationUserLevel.None);
        }

        static string Setting(string key)
        {
            // Settings[key] is null for a missing key, so a key the window never wrote throws
            // here.
            return OpenConfig().AppSettings.Settings[key].Value;
        }

        // Program.Main's window, shown; its camera folder (Picture) is a scratch folder.
        internal MainFormAT Open(string picture = null)
        {
            form = new MainFormAT();
            // Must be set before Show: the camera folder becomes the tree's first root while the
            // window loads.
            Set(form, "ftpLocalPath", picture ?? Dir("Picture"));
            form.Show();
            // Lets the load and show handlers run before the test goes on.
            Application.DoEvents();
            return form;
        }

        // A field of o, declared by its type or a base type.
        internal static T Get<T>(object o, string field)
        {
            // GetField with NonPublic does not return private fields declared in a base class, so
            // each base type is searched in turn.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, field);
        }

        static void Set(object o, string field, object value)
        {
            // Unlike Get, this searches only the runtime type's own fields; a field declared in a
            // base class gives null here and the call throws.
            o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }

        // Raises event what (e.g. "MouseDown") on c, as the control does.
        internal static void Raise(Control c, string what, EventArgs e)
        {
            // The protected On<what> method is looked up on Control, but Invoke dispatches
            // virtually, so an override in the control's own class runs.
            typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        internal static void Call(object o, string handler, EventArgs e = null)
        {
            // Handlers take (sender, e). Sender is null and e defaults to EventArgs.Empty, so a
            // handler that reads sender cannot be driven this way.
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, e ?? EventArgs.Empty });
        }

        internal void WaitFor(Func<bool> done, string what)
        {
            // Polls every 20 ms and pumps messages between polls. The listing thread hands its
            // items over through Invoke, so without DoEvents it would wait on this thread for
            // ever. After 30 s the timeout message carries the window's state.
            for (var sw = Stopwatch.StartNew(); !done(); Thread.Sleep(20))
            {
                if (sw.ElapsedMilliseconds > 30000) throw new TimeoutException(what + DebugState());
                Application.DoEvents();
            }
        }

        // Runs act; every modal dialog it opens is described ("Type: title: texts") and answered by
        // answer (default: its first button that closes it).
        internal static List<string> Answering(Action act, Action<Form> answer = null)
        {
            var seen = new List<string>();
            var opened = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, and a modal dialog's own message loop
            // keeps pumping, so ticks still fire while act() is blocked inside ShowDialog. A
            // threading timer would touch the dialogs from another thread.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // opened.Add is false for a form already handled, so a dialog still open at the
                // next tick is not described or answered twice. ToList takes a copy first because
                // answering closes forms and changes OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && opened.Add(f)).ToList())
                {
                    seen.Add(f.GetType().Name + ": " + f.Text + ": " + string.Join("|", All(f).OfType<Label>().Select(l => l.Text)));
                    if (answer != null) answer(f);
                    else All(f).OfType<Button>().First(b => b.DialogResult != DialogResult.None).PerformClick();
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        internal static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grand in All(child)) yield return grand;
            }
        }

        internal static Action<Form> Click(DialogResult result)
        {
            // First throws if no button gives result.
            return f => All(f).OfType<Button>().First(b => b.DialogResult == result).PerformClick();
        }

        internal MyListView List { get { return Get<MyListView>(form, "myListView"); } }
        internal TreeViewNew Tree { get { return Get<TreeViewNew>(form, "treeViewLocal"); } }

        // Selects a folder in the tree and waits until its listing thread is done.
        internal void Select(TreeNode node, int files)
        {
            Tree.SelectedNode = node;
            // Both conditions are needed. Right after selection the thread may not have started
            // yet (Idle is true while the field is null), and the old folder's count can match for
            // a moment.
            WaitFor(() => List.Items.Count == files && Idle("m_ListViewThread"), "listing of " + node.FullPath);
        }

        bool Idle(string thread)
        {
            Thread t = Get<Thread>(form, thread);
            // A null field means no thread has been started yet.
            return t == null || !t.IsAlive;
        }

        string DebugState()
        {
            if (form == null) return "";
            Thread t = Get<Thread>(form, "m_ListViewThread");
            return " items=" + List.Items.Count + " thread=" + (t == null ? "null" : t.ThreadState.ToString()) + " cur=" + COMMON.m_curPath;
        }

        internal static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // Single throws when no node, or more than one, has that text.
            return nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        // A radiometric jpeg of 20 °C with a hot spot (IrAnalysisSDK's or the adapter's layout by vendor).
        internal static void Jpg(string path, string vendor, float hot = 60f, DateTime? time = null, double[] gps = null)
        {
            int w = 40, h = 30;
            // All 1200 pixels are 20 °C except pixel (5, 5), index 205, so the file's maximum is
            // hot and its minimum 20.
            float[] t = Enumerable.Repeat(20f, w * h).ToArray();
            t[5 + 5 * w] = hot;
            IrSample.SampleFile.Write(path, null, vendor, w, h, t,
                gps: gps ?? new[] { 114.3, 30.5, 20.0 }, shootingTime: time ?? new DateTime(2024, 5, 1, 10, 0, 0));
        }

        // A camera tif of 160 x 120 whose temperatures run from min to max.
        static void Tif(string path, float min = 20f, float max = 40f)
        {
            SampleTiff t = SampleTiff.Make(new DateTime(2024, 5, 1, 10, 30, 0), 30.5, 114.3);
            // Maps the sample's 20..40 range linearly onto min..max. For min 30 and max 45, 20
            // becomes 30, 30 becomes 37.5 and 40 becomes 45. The header's min and max are then set
            // to match.
            for (int i = 0; i < t.Temperatures.Length; i++) t.Temperatures[i] = min + (t.Temperatures[i] - 20f) * (max - min) / 20f;
            t.IrInfo.temperaturemin = min;
            t.IrInfo.temperaturemax = max;
            t.Write(path);
        }

        static void Picture(string path, ImageFormat format)
        {
            using (Bitmap b = new Bitmap(64, 48))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.SteelBlue);
                b.Save(path, format);
            }
        }

        ListViewItem Item(string name)
        {
            return List.Items.Cast<ListViewItem>().Single(i => i.Text == name);
        }

        string Row(string name)
        {
            ListViewItem item = Item(name);
            // Subitems 4 to 9 are the detail columns; the first of them is the pixel size.
            return string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(4).Take(6).Select(s => s.Text));
        }

        // Real pointer events through the X server's XTEST extension, as a user's mouse makes them.
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, UIntPtr delay);

        static void Pointer(IntPtr display, Point p, bool? press = null)
        {
            // Screen -1 means the current screen, and button 1 is the left button.
            if (press == null) XTestFakeMotionEvent(display, -1, p.X, p.Y, UIntPtr.Zero);
            else XTestFakeButtonEvent(display, 1, press.Value, UIntPtr.Zero);
            // Without the flush the fake events can stay in Xlib's buffer and never reach the
            // server.
            XFlush(display);
            // About 200 ms of pumping so the window has received and handled the event before the
            // next step.
            for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(20); }
        }

        static void Drag(IntPtr display, Point from, Size by)
        {
            Pointer(display, from);
            Pointer(display, from, true);
            // A motion between press and release, so the window sees the drag move and not only
            // its end point.
            Pointer(display, from + new Size(by.Width / 2, by.Height / 2));
            Pointer(display, from + by);
            Pointer(display, from + by, false);
        }

        [Fact]
        public void Starts_unregistered_with_its_borderless_window_chrome()
        {
            WriteConfig("");
            Open();
            // No license.txt: the check refuses, and the window runs as for every user.
            Assert.False(Get<bool>(form, "p_regok"));
            Assert.False(Get<bool>(form, "p_timeok"));
            Assert.Equal(new DateTime(1900, 1, 1), Get<DateTime>(form, "p_oTime"));
            Assert.True(Get<System.Windows.Forms.Timer>(form, "timerReg").Enabled);
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Assert.Equal("热成像图像分析", Get<Label>(form, "label_company_name").Text);

            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                // The title bar moves the window (leftwards: the 1200 px window is centred on a 1280 px screen).
                Point at = form.Location;
                Drag(display, new Point(form.Left + 900, form.Top + 20), new Size(-30, 40));
                Assert.Equal(at + new Size(-30, 40), form.Location);
                // Near the right edge and the bottom edge the cursor offers a resize, and a drag resizes.
                Size size = form.Size;
                // 4 px inside the right edge, within the resize border; the bottom edge is probed
                // 3 px inside below.
                Pointer(display, new Point(form.Right - 4, form.Top + 300));
                Assert.Equal(Cursors.SizeWE, form.Cursor);
                Drag(display, new Point(form.Right - 4, form.Top + 300), new Size(50, 0));
                Pointer(display, new Point(form.Left + 600, form.Bottom - 3));
                Assert.Equal(Cursors.SizeNS, form.Cursor);
                Drag(display, new Point(form.Left + 600, form.Bottom - 3), new Size(0, 30));
                Assert.Equal(size + new Size(50, 30), form.Size);
            }
            finally
            {
                // Parks the pointer at the screen's corner, outside the centred window, so the
                // next window does not start with it over an edge.
                Pointer(display, Point.Empty);
                XCloseDisplay(display);
            }

            // Maximise caps the size at the working area (Xvfb has no window manager to show the state).
            Call(form, "buttonFormMax_Click");
            // Only MaximumSize is checked; the window state is not observable here.
            Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, form.MaximumSize);
            Call(form, "buttonClose_Click");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Registration_dialog_shows_the_machine_code_and_saves_the_code_which_the_check_still_refuses()
        {
            WriteConfig("");
            Open();
            string[] texts = null;
            List<string> dialogs = Answering(() => Call(form, "MenuItem_Regist_Click"), f =>
            {
                List<TextBox> boxes = All(f).OfType<TextBox>().ToList();
                texts = boxes.Select(b => b.Text).ToArray();
                // The code has the form date, '#', then text. It is saved as typed, and the check
                // refuses it.
                boxes[1].Text = "2099-12-31#c2lnbmF0dXJl";
                // The save button is the one without a DialogResult. A button with one would only
                // close the dialog.
                All(f).OfType<Button>().First(b => b.DialogResult == DialogResult.None).PerformClick();
            });
            Assert.Contains("未注册", dialogs.Single());
            Assert.Equal(DeviceHelperClient.GetMachineCode(), texts[0]);
            // license.txt holds the machine code on its first line and the registration code on
            // its second.
            Assert.Equal(new[] { texts[0], "2099-12-31#c2lnbmF0dXJl" }, File.ReadAllLines(License));

            // Next start: the code is read, but without the maker's public key nothing verifies.
            form.Dispose();
            Open();
            Assert.False(Get<bool>(form, "p_regok"));
            Assert.False(Get<bool>(form, "p_timeok"));
            Assert.Equal("2099-12-31#c2lnbmF0dXJl", COMMON.m_Registration);
        }

        [Fact]
        public void Tree_shows_the_data_folders_and_adds_creates_renames_and_deletes_folders()
        {
            string a = Dir("A"), b = Dir("B"), extra = Dir("C");
            Directory.CreateDirectory(Path.Combine(a, "sub", "deep"));
            // The first folder of DataPath is missing: the others still become roots.
            WriteConfig(Path.Combine(root, "missing") + ";" + a + ";" + b);
            Open();
            // The missing folder gives no node; the camera folder comes first.
            Assert.Equal(new[] { Get<string>(form, "ftpLocalPath"), a, b }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode sub = Node(Node(Tree.Nodes, a).Nodes, "sub");
            Assert.Equal("deep", sub.Nodes[0].Text);
            Select(sub, 0);

            // New folder under the selected one, through its dialog.
            Answering(() => Call(form, "MenuItemCreateFolder_Click"), f =>
            {
                All(f).OfType<TextBox>().Single().Text = "made";
                All(f).OfType<Button>().First(x => x.DialogResult != DialogResult.Cancel).PerformClick();
            });
            Assert.True(Directory.Exists(Path.Combine(a, "sub", "made")));
            TreeNode made = Node(sub.Nodes, "made");

            // Rename by label edit.
            Call(form, "treeViewLocal_AfterLabelEdit", new NodeLabelEditEventArgs(made, "renamed"));
            Assert.True(Directory.Exists(Path.Combine(a, "sub", "renamed")));
            Assert.Equal("renamed", made.Text);

            // Delete, confirmed.
            Tree.SelectedNode = made;
            List<string> asked = Answering(() => Call(form, "MenuItemTreeViewDelete_Click"), Click(DialogResult.Yes));
            Assert.Contains("确定要删除文件夹", asked.Single());
            Assert.False(Directory.Exists(Path.Combine(a, "sub", "renamed")));

            // A renamed folder's sub-folders move with it: the one below is renamed next.
            Call(form, "treeViewLocal_AfterLabelEdit", new NodeLabelEditEventArgs(sub, "moved"));
            // No dialog must open: the child's path has followed its renamed parent.
            Assert.Empty(Answering(() => Call(form, "treeViewLocal_AfterLabelEdit", new NodeLabelEditEventArgs(Node(sub.Nodes, "deep"), "deeper"))));
            Assert.True(Directory.Exists(Path.Combine(a, "moved", "deeper")));

            // Add root folders: each is listed and written to DataPath; one already listed is refused.
            string data = Dir("D"), other = Dir("E");
            Assert.Single(AddFolder(extra));
            Assert.Single(AddFolder(other));
            Assert.Contains(AddFolder(extra), d => d.Contains("该文件夹已存在"));
            Assert.Equal(new[] { a, b, extra, other }, Roots());
            Assert.Equal(a + ";" + b + ";" + extra + ";" + other, Setting("DataPath"));

            // Set the data folder: it replaces all data folders, then a folder is added beside it.
            Answering(() => Call(form, "MenuItemSetDataFolder_Click"), f =>
            {
                ((FolderBrowserDialog)Get<CommonDialog>(f, "owner")).SelectedPath = data;
                f.DialogResult = DialogResult.OK;
            });
            Assert.Equal(new[] { data }, Roots());
            Assert.Equal(data, Setting("DataPath"));
            AddFolder(extra);

            // At the next start those folders are the roots, and their files list.
            Jpg(Path.Combine(data, "one.jpg"), "Ireye");
            form.Dispose();
            Open();
            Assert.Equal(new[] { data, extra }, Roots());
            Select(Node(Tree.Nodes, data), 1);
        }

        // Adds a root folder through the folder dialog; a message box it brings is closed.
        List<string> AddFolder(string folder) => Answering(() => Call(form, "MenuItemAddFolder_Click"), f =>
        {
            // Only a MessageForm gets OK; any other modal is taken to be the folder dialog.
            if (f.GetType().Name == "MessageForm") Click(DialogResult.OK)(f);
            else
            {
                ((FolderBrowserDialog)Get<CommonDialog>(f, "owner")).SelectedPath = folder;
                f.DialogResult = DialogResult.OK;
            }
        });

        /// <summary>
        /// Skips the first root, which is always the camera folder.
        /// </summary>
        IEnumerable<string> Roots() => Tree.Nodes.Cast<TreeNode>().Skip(1).Select(n => n.Text);

        [Fact]
        public void Lists_radiometric_jpegs_camera_tiffs_and_plain_pictures_with_details()
        {
            string a = Dir("A"), picture = Dir("Picture");
            Jpg(Path.Combine(a, "ireye.jpg"), "Ireye");
            Jpg(Path.Combine(a, "yoseen.jpg"), "Yoseen", 50f);
            Picture(Path.Combine(a, "plain.bmp"), ImageFormat.Bmp);
            Picture(Path.Combine(a, "plain.png"), ImageFormat.Png);
            File.WriteAllText(Path.Combine(a, "notes.txt"), "not listed");
            // The camera folder as the window joins it: StartupPath + @"\Picture".
            picture = root + "\\Picture";
            Tif(Path.Combine(picture, "cam.tif"));
            Jpg(Path.Combine(picture, "cam.jpg"), "Ireye");
            WriteConfig(a + ";" + Dir("B"));
            Open(picture);

            // Four items: notes.txt is not listed.
            Select(Node(Tree.Nodes, a), 4);
            Assert.StartsWith("40 x 30 pixel", Row("ireye.jpg"));
            Assert.Contains("60.00℃ | 20.00℃", Row("ireye.jpg"));
            Assert.Contains("50.00℃ | 20.00℃", Row("yoseen.jpg"));
            Assert.StartsWith("64 x 48 pixel", Row("plain.bmp"));
            Assert.StartsWith("64 x 48 pixel", Row("plain.png"));
            // One large-icon image per listed file.
            Assert.Equal(4, List.LargeImageList.Images.Count);

            // Selecting a file shows its details.
            Item("ireye.jpg").Selected = true;
            Application.DoEvents();
            Assert.Equal("60.00℃", Get<Label>(form, "labelPMaxTemp").Text);
            Assert.Equal("40 x 30 pixel", Get<Label>(form, "labelPPixle").Text);
            Assert.Equal("2024-05-01 10:00:00", Get<Label>(form, "labelPShootTime").Text);

            Call(form, "MenuItemSelectAll_Click");
            Assert.Equal(4, List.SelectedItems.Count);
            File.Delete(Path.Combine(a, "plain.png"));
            Call(form, "MenuItemUpdate_Click");
            WaitFor(() => List.Items.Count == 3 && Idle("m_ListViewThread"), "refresh");

            // The camera folder lists its tifs through tiffext.
            Select(Node(Tree.Nodes, picture), 2);
            Assert.StartsWith("160 x 120 pixel", Row("cam.tif"));
            Assert.Contains("60.00℃ | 20.00℃", Row("cam.jpg"));
            Assert.Contains("40.00℃ | 20.00℃", Row("cam.tif"));
            // So does the root of a USB drive; without one, a message says so.
            if (!DriveInfo.GetDrives().Any(d => d.DriveType == DriveType.Removable))
                Assert.Contains("未检测到U盘！", Answering(() => Call(form, "usb_import_Click")).Single());

            SaveScreenshot(a);
        }

        // One look at the window with a folder listed.
        void SaveScreenshot(string folder)
        {
            // Three files remain in the folder after plain.png was deleted.
            Select(Node(Tree.Nodes, folder), 3);
            string png = Environment.GetEnvironmentVariable("MAINWINDOW_SCREENSHOT");
            // Without MAINWINDOW_SCREENSHOT no picture is taken.
            if (string.IsNullOrEmpty(png)) return;
            // Mono's DrawToBitmap paints only the form's background: the screen is copied instead.
            form.Activate();
            // About 400 ms of pumping so the activated window is painted before the screen is
            // copied.
            for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(20); }
            using (Bitmap bmp = new Bitmap(form.Width, form.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                bmp.Save(png, ImageFormat.Png);
            }
        }

        [Fact]
        public void List_cuts_copies_pastes_renames_and_deletes_files()
        {
            string a = Dir("A"), b = Dir("B");
            Jpg(Path.Combine(a, "one.jpg"), "Ireye");
            Jpg(Path.Combine(a, "two.jpg"), "Ireye");
            WriteConfig(a + ";" + b);
            Open();
            TreeNode na = Node(Tree.Nodes, a), nb = Node(Tree.Nodes, b);
            // Another folder clicked while A still lists (its first entry waits in Invoke): none of A's entries shows.
            Tree.SelectedNode = na;
            // Gives A's listing thread time to start and block in Invoke before B is selected.
            Thread.Sleep(500);
            Select(nb, 0);
            Select(na, 2);

            Item("one.jpg").Selected = true;
            Call(form, "MenuItemCopy_Click");
            Select(nb, 0);
            Call(form, "MenuItemPaste_Click");
            WaitFor(() => List.Items.Count == 1, "paste of the copy");
            Assert.True(File.Exists(Path.Combine(a, "one.jpg")) && File.Exists(Path.Combine(b, "one.jpg")), "step 1");

            Select(na, 2);
            Item("two.jpg").Selected = true;
            Call(form, "MenuItemCut_Click");
            Select(nb, 1);
            Call(form, "MenuItemPaste_Click");
            WaitFor(() => List.Items.Count == 2, "paste of the cut");
            Assert.False(File.Exists(Path.Combine(a, "two.jpg")));

            // Rename by label edit, committed with Enter (Mono's label then ends with its line break); a name already taken is refused with a message.
            Assert.Empty(Answering(() => Call(form, "myListView_AfterLabelEdit", new LabelEditEventArgs(Item("one.jpg").Index, "three.jpg\n"))));
            Assert.True(File.Exists(Path.Combine(b, Item("three.jpg").Text)), "step 2");
            LabelEditEventArgs taken = new LabelEditEventArgs(Item("two.jpg").Index, "three.jpg");
            List<string> refused = Answering(() => Call(form, "myListView_AfterLabelEdit", taken));
            // CancelEdit keeps the item's old name in the list.
            Assert.True(taken.CancelEdit, "step 3");
            Assert.Contains("该文件名已存在！", refused.Single());

            // Delete, confirmed with the count in the message.
            Call(form, "MenuItemUpdate_Click");
            WaitFor(() => List.Items.Count == 2 && Idle("m_ListViewThread"), "refresh");
            Item("three.jpg").Selected = true;
            List<string> asked = Answering(() => Call(form, "MenuItemListVDelete_Click"), Click(DialogResult.Yes));
            Assert.Contains("确定要删除这 1 个文件吗？", asked.Single());
            WaitFor(() => List.Items.Count == 1 && Idle("m_ListViewThread"), "listing after delete");
            Assert.Single(Directory.GetFiles(b));

            // Files that another program put on the clipboard with no drop effect are copied.
            Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(a, "one.jpg") }));
            Call(form, "MenuItemPaste_Click");
            WaitFor(() => List.Items.Count == 2 && Idle("m_ListViewThread"), "listing after the paste from another program");
            Assert.True(File.Exists(Path.Combine(a, "one.jpg")) && File.Exists(Path.Combine(b, "one.jpg")), "step 4");

            // Select all, a click on the item (which starts its rename), then a quick right click on it: the menu opens.
            Call(form, "MenuItemSelectAll_Click");
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                Point on = List.PointToScreen(Item("two.jpg").Bounds.Location + new Size(20, 20));
                Pointer(display, on);
                Pointer(display, on, true);
                Pointer(display, on, false);
                // Button 3 is the right button. These events are flushed and dispatched by the
                // next Pointer call.
                XTestFakeButtonEvent(display, 3, true, UIntPtr.Zero);
                XTestFakeButtonEvent(display, 3, false, UIntPtr.Zero);
                // A motion after the clicks flushes the right-button events and pumps them before
                // the menu is checked.
                Pointer(display, on);
                Assert.True(Get<ContextMenuStrip>(form, "contextMenuListView").Visible, "menu after the right click");
            }
            finally { XCloseDisplay(display); }
        }

        [Fact]
        public void Opens_jpgs_and_tifs_in_the_analysis_windows_and_asks_for_a_file_when_none_is_selected()
        {
            string a = Dir("A"), picture = Dir("Picture");
            Jpg(Path.Combine(a, "hot.jpg"), "Ireye");
            Tif(Path.Combine(picture, "cam.tif"));
            WriteConfig(a + ";" + Dir("B"));
            Open(picture);

            Select(Node(Tree.Nodes, a), 1);
            List.Items[0].Selected = true;
            Call(form, "MenuItemOpen_Click");
            // Single also checks that exactly one analysis window opened.
            Form jpg = Application.OpenForms.OfType<IRAnalysis.IRAnalysisForm>().Single();
            jpg.Close();

            Select(Node(Tree.Nodes, picture), 1);
            List.Items[0].Selected = true;
            Call(form, "MenuItemOpen_Click");
            Form tif = Application.OpenForms.OfType<IRAnalysis.IRAnalysisFormTif>().Single();
            tif.Close();

            List.SelectedItems.Clear();
            // With nothing selected a file dialog opens; its labels include "File name", and it is
            // cancelled.
            List<string> asked = Answering(() => Call(form, "MenuItemOpen_Click"), f => f.DialogResult = DialogResult.Cancel);
            Assert.Contains("File name", asked.Single());
        }

        [Fact]
        public void Screens_the_camera_folder_by_temperature_range_and_difference_and_stops_on_request()
        {
            string picture = Dir("Picture");
            Tif(Path.Combine(picture, "cool.tif"), 20f, 30f);
            Tif(Path.Combine(picture, "warm.tif"), 30f, 45f);
            Tif(Path.Combine(picture, "hot.tif"), 60f, 90f);
            WriteConfig("");
            Open(picture);
            Select(Node(Tree.Nodes, picture), 3);

            var section = Get<CheckBox>(form, "temp_section");
            section.Checked = true;
            Get<NumericUpDown>(form, "HighTemperature").Value = 50;
            Get<NumericUpDown>(form, "LowTemperature").Value = 25;
            Call(form, "filterButton_Click");
            Assert.True(Get<Panel>(form, "progressStopPanel").Visible);
            WaitFor(() => Idle("m_FilterThread"), "range screening");
            Application.DoEvents();
            // Only a file whose whole range lies within 25..50 is kept: cool (20..30) starts
            // below, hot (60..90) ends above, and warm (30..45) fits.
            Assert.Equal(new[] { "warm.tif" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));

            // Temperature difference of at least 15 (dTempType's first entry, 大于, is "greater than").
            section.Checked = false;
            Get<CheckBox>(form, "temp_differ").Checked = true;
            // The differences are cool 10, warm 15 and hot 30; only the last two exceed 12.
            Get<NumericUpDown>(form, "dTempNum").Value = 12;
            Call(form, "filterButton_Click");
            WaitFor(() => Idle("m_FilterThread"), "difference screening");
            Application.DoEvents();
            Assert.Equal(new[] { "hot.tif", "warm.tif" }, List.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s));

            // A difference equal to 15 (等于) matches 35.1 - 20.1 at the shown precision.
            Tif(Path.Combine(picture, "tenths.tif"), 20.1f, 35.1f);
            // Index 1 is 等于 ("equal to").
            Get<ComboBox>(form, "dTempType").SelectedIndex = 1;
            Get<NumericUpDown>(form, "dTempNum").Value = 15;
            Call(form, "filterButton_Click");
            WaitFor(() => Idle("m_FilterThread"), "equal difference screening");
            Application.DoEvents();
            // The differences are cool 10, warm 15, hot 30 and tenths 15. The two files at 15
            // match.
            Assert.Equal(new[] { "tenths.tif", "warm.tif" }, List.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s));

            // Stop: the thread ends before all files are screened.
            for (int i = 0; i < 30; i++) Tif(Path.Combine(picture, "more" + i + ".tif"), 60f, 90f);
            Call(form, "filterButton_Click");
            // Stop right after the start, while most of the 34 files are still unscreened.
            Call(form, "ProgressCloseButtonClick");
            WaitFor(() => Idle("m_FilterThread"), "stopped screening");
            Application.DoEvents();
            Assert.True(List.Items.Count < 32);
        }

        [Fact]
        public void Settings_write_unit_and_language_and_switch_texts_and_messages()
        {
            string a = Dir("A");
            Jpg(Path.Combine(a, "hot.jpg"), "Ireye", 100f);
            WriteConfig(a + ";" + Dir("B"));
            Open();
            Select(Node(Tree.Nodes, a), 1);

            Get<ComboBox>(form, "comboBox_unit").SelectedIndex = 1;
            Assert.Equal("℉", Setting("TempUnit"));
            WaitFor(() => List.Items.Count == 1 && Idle("m_ListViewThread"), "listing in ℉");
            // °F = °C × 9/5 + 32: the hot spot 100 °C gives 212 °F, and the background 20 °C gives
            // 68 °F.
            Assert.Contains("212.00℉ | 68.00℉", Row("hot.jpg"));
            Assert.Equal("℉", Get<Label>(form, "label_unit").Text);

            Get<ComboBox>(form, "comboBox_language").SelectedIndex = 1;
            Assert.Equal("en", Setting("Language"));
            Assert.Equal("Settings", Get<Button>(form, "button_setting").Text);
            Assert.Equal("Thermal Image Analysis", Get<Label>(form, "label_company_name").Text);
            // Messages follow: the report template is missing beside the program.
            List<string> said = Answering(() => Call(form, "report_model_Click"));
            // The template file is absent beside the program.
            Assert.Contains("Cannot open the report template template.docx.", said.Single());
            // The analysis windows read their English texts too.
            WaitFor(() => List.Items.Count == 1 && Idle("m_ListViewThread"), "listing in English");
            List.Items[0].Selected = true;
            Call(form, "MenuItemOpen_Click");
            Form jpg = Application.OpenForms.OfType<IRAnalysis.IRAnalysisForm>().Single();
            Assert.Equal("Rect", Get<Button>(jpg, "buttonRect").Text);
            jpg.Close();

            Get<ComboBox>(form, "comboBox_language").SelectedIndex = 0;
            Assert.Equal("zh", Setting("Language"));
            Assert.Equal("设置", Get<Button>(form, "button_setting").Text);
        }
    }
}
