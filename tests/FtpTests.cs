using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Thermal;
using TiffSample;
using Xunit;
using static Tests.MainWindowTests;

namespace Tests
{
    // Import from the camera and download its files, in the main window, against Debian's
    // pyftpdlib on 127.0.0.1 as the camera's FTP server (anonymous: the window logs in with an
    // empty user and password). Needs DISPLAY (Xvfb) and python3-pyftpdlib.
    [Collection("WinForms")]
    public class FtpTests : IDisposable
    {
        // For its WaitFor; puts the program's config back when done.
        readonly MainWindowTests w = new MainWindowTests();

        public void Dispose() { w.Dispose(); }

        static readonly string[] Tifs = { "IR_0001.tif", "IR_0002.tif", "IR_0003.tif" };

        sealed class FtpServer : IDisposable
        {
            public readonly string Dir = TempDir("camera");
            readonly Process process;
            public readonly int Port = PushTests.FreePort();

            public FtpServer()
            {
                for (int i = 0; i < Tifs.Length; i++)
                    SampleTiff.Make(new DateTime(2024, 5, 1, 10, i, 0), 30.5, 114.3).Write(Path.Combine(Dir, Tifs[i]));
                File.WriteAllText(Path.Combine(Dir, "notes.txt"), "not an image");
                string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
                process = Process.Start(new ProcessStartInfo(python, "-m pyftpdlib -i 127.0.0.1 -p " + Port + " -d " + Dir)
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                for (var sw = Stopwatch.StartNew(); ; Thread.Sleep(100))
                {
                    try { using (new TcpClient("127.0.0.1", Port)) return; }
                    catch (SocketException) { if (sw.ElapsedMilliseconds > 10000 || process.HasExited) throw new Exception("pyftpdlib did not start"); }
                }
            }

            public void Dispose()
            {
                if (!process.HasExited) process.Kill();
                process.WaitForExit();
            }
        }

        static string TempDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ftptests-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        // The main window as the program starts it, with the camera host setting pointing at
        // 127.0.0.1 and its Picture folder in a scratch folder.
        static MainFormAT Open(int port, string picture)
        {
            // The FTP threads post back to the UI thread's context, which Application.Run installs.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new MainFormAT();
            typeof(MainFormAT).GetField("ftpLocalPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, picture);
            KeyValueConfigurationCollection settings = Get<Configuration>(form, "m_config").AppSettings.Settings;
            settings.Remove("CameraFtpHost");
            settings.Add("CameraFtpHost", "127.0.0.1:" + port);
            form.Show();
            Application.DoEvents();
            return form;
        }

        // Runs act, answering every dialog it opens: wifi_connect with "read again" (Yes: the
        // window starts with an empty list, so OK would show nothing), any other with its first
        // button. Returns the dialogs as "type: title: texts".
        static List<string> Answering(Action act)
        {
            return MainWindowTests.Answering(act, f => All(f).OfType<Button>()
                .First(b => f is wifi_connect ? b.DialogResult == DialogResult.Yes : b.DialogResult != DialogResult.None).PerformClick());
        }

        static MyListView List(MainFormAT form) { return Get<MyListView>(form, "myListView"); }

        // button_adddir, its dialog answered, then the thumbnails waited for.
        List<string> Import(MainFormAT form, int count)
        {
            List<string> dialogs = Answering(() => Call(form, "button_adddir"));
            w.WaitFor(() => List(form).Items.Count == count && !Get<Thread>(form, "tftpThread").IsAlive, "thumbnails");
            return dialogs;
        }

        [Fact]
        public void Import_lists_the_camera_tif_files_with_thumbnails()
        {
            using (var server = new FtpServer())
            {
                MainFormAT form = Open(server.Port, TempDir("Picture"));
                try
                {
                    List<string> dialogs = Import(form, Tifs.Length);
                    Assert.Equal("wifi_connect", dialogs.Single().Split(':')[0]);
                    // Only the .tif files, each decoded (its size known).
                    Assert.Equal(Tifs, List(form).Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
                    foreach (ListViewItem item in List(form).Items)
                        Assert.Equal("160 x 120 pixel", item.SubItems[4].Text);
                    Assert.Equal(Tifs.Length, List(form).LargeImageList.Images.Count);
                }
                finally { form.Close(); }
            }
        }

        [Fact]
        public void Download_writes_the_file_into_Picture_and_the_list_shows_it_as_local()
        {
            using (var server = new FtpServer())
            {
                string picture = TempDir("Picture");
                MainFormAT form = Open(server.Port, picture);
                try
                {
                    Import(form, Tifs.Length);
                    List(form).Items.Cast<ListViewItem>().Single(i => i.Text == Tifs[1]).Selected = true;
                    Call(form, "MenuItemTftpDown_Click");
                    w.WaitFor(() => !Get<bool>(form, "is_ftp_download"), "download");
                    Assert.Equal(File.ReadAllBytes(Path.Combine(server.Dir, Tifs[1])), File.ReadAllBytes(Path.Combine(picture, Tifs[1])));

                    // The Picture node lists it from the disk, with the camera data read from the
                    // file (temperatures), which the camera list does not show.
                    TreeView tree = Get<TreeView>(form, "treeViewLocal");
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == picture);
                    w.WaitFor(() => List(form).Items.Count == 1 && !Get<Thread>(form, "m_ListViewThread").IsAlive, "local list");
                    ListViewItem local = List(form).Items[0];
                    Assert.Equal(Tifs[1], local.Text);
                    Assert.Equal("40.00" + COMMON.m_TempUnit, local.SubItems[8].Text);
                    Assert.Equal("20.00" + COMMON.m_TempUnit, local.SubItems[9].Text);
                    Assert.False(Get<bool>(form, "is_ftp_items"));
                }
                finally { form.Close(); }
            }
        }

        [Fact]
        public void Import_with_the_camera_server_down_shows_the_ftp_error()
        {
            MainFormAT form = Open(PushTests.FreePort(), TempDir("Picture"));
            try
            {
                List<string> dialogs = Answering(() => Call(form, "button_adddir"));
                ResourceManager text = Get<ResourceManager>(form, "resourceManager");
                Assert.Equal(2, dialogs.Count);
                Assert.Equal("MessageForm: " + text.GetString("ftpErrTitle") + ": " + text.GetString("ftpErrMsg"), dialogs[1]);
                Assert.Empty(List(form).Items);
                Assert.False(Get<bool>(form, "is_ftp_items"));
            }
            finally { form.Close(); }
        }
    }
}
