using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AnalysisSDKAdapter;
using ComprehensiveAnalysis;
using GMap.NET.WindowsForms;
using IrSample;
using Xunit;
using static Tests.MainWindowTests;

namespace Tests
{
    // The comparative-analysis windows given result groups as the main window's sort steps build
    // them, and the video window. Needs DISPLAY.
    [Collection("WinForms")]
    public class CompAnalysisTests : IDisposable
    {
        /// <summary>
        /// Every shot time is this plus the minutes given to Images, so the 1-minute image reads
        /// "2024-05-01 10:01:00".
        /// </summary>
        static readonly DateTime T0 = new DateTime(2024, 5, 1, 10, 0, 0);
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and Dispose
        /// removes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "comp-" + Guid.NewGuid().ToString("N"));

        public CompAnalysisTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        // Stand-in radiometric JPEGs shot at T0 + minutes, written in the order given, read back
        // through the SDK adapter; the group is sorted by time and numbered from 1, as the main
        // window hands it over.
        List<FileInfoCompAnalysis> Images(string prefix, params int[] minutes)
        {
            List<FileInfoCompAnalysis> group = new List<FileInfoCompAnalysis>();
            foreach (int m in minutes)
            {
                string path = Path.Combine(dir, prefix + m + ".jpg");
                // 16 × 12 = 192 cells of 20 to 26 degrees. The values are the same in every image,
                // so only time and GPS tell the images apart.
                float[] temps = Enumerable.Range(0, 16 * 12).Select(i => 20f + i % 7).ToArray();
                // The longitude moves 0.001 per minute. The 1-minute image reads 116.391 and
                // latitude 39.905, which are the row values checked below.
                SampleFile.Write(path, null, "Yoseen", 16, 12, temps,
                    gps: new[] { 116.39 + m * 0.001, 39.905, 20 }, shootingTime: T0.AddMinutes(m));
                FileType type = FileTypeManager.isFileType(path);
                Bitmap image = null;
                ImgAttr attr = new ImgAttr();
                Assert.True(SDKAdapter.GetImg(path, type, ref image) && SDKAdapter.GetImgAttr(path, type, ref attr));
                FileInfoCompAnalysis info = new FileInfoCompAnalysis();
                info.name = path;
                info.shortname = Path.GetFileNameWithoutExtension(path);
                info.image = image;
                info.latitude = attr.Latitude;
                info.longitude = attr.Longitude;
                info.time = attr.ShootingTime;
                info.GPSWithTimes = new List<GPSandTime> { new GPSandTime(info.time, info.latitude, info.longitude) };
                group.Add(info);
            }
            // Files are written in the order given, so this sort is what makes "ir" 5, 1, 3 come
            // back as ir1, ir3, ir5 with tags 1, 2, 3.
            group = group.OrderBy(f => f.time).ToList();
            for (int i = 0; i < group.Count; i++) group[i].tag = i + 1;
            return group;
        }

        static string Video(string path)
        {
            // Needs ffmpeg on PATH. This is 2 s at 10 frames/s, 160 × 120, and yuv420p keeps it
            // decodable by common players.
            Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=duration=2:size=160x120:rate=10 -pix_fmt yuv420p \"" + path + "\"") { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return path;
        }

        // The groups, their order and the map and temperature-difference results are checked
        // through the main window (FolderAnalysesTests); here the row details and the video track.
        [Fact]
        public void Comparative_result_rows_show_number_time_and_gps_and_the_map_the_video_track()
        {
            // IR images, other images, IR videos (with a three-point track from its subtitles), other videos.
            FileInfoCompAnalysis video = new FileInfoCompAnalysis { name = Video(Path.Combine(dir, "v.mp4")), shortname = "v", image = new Bitmap(8, 8), time = T0, tag = 1 };
            video.GPSWithTimes = Enumerable.Range(0, 3).Select(i => new GPSandTime(T0.AddSeconds(i), 39.9 + i * 0.001, 116.4)).ToList();
            video.latitude = 39.9; video.longitude = 116.4;
            var groups = new[] { Images("ir", 5, 1, 3), Images("vis", 2), new List<FileInfoCompAnalysis> { video }, new List<FileInfoCompAnalysis>() };

            CompAnalysisForm form = new CompAnalysisForm("℃");
            Assert.True(form.SetFileInfos(groups));
            ListViewItem first = All(form).OfType<ListView>().First().Items[0];
            // The first row is ir1, the earliest shot, although ir5 was written first.
            Assert.Equal(new[] { "1", "ir1", "2024-05-01 10:01:00", "39.905000", "116.391000" }, first.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal(0, first.ImageIndex);
            GMapOverlay tracks = All(form).OfType<GMapControl>().Single().Overlays.Single();
            // Five markers, one for each file over all the groups (three IR, one other image, one
            // video). The one route holds the video's three track points.
            Assert.Equal(5, tracks.Markers.Count);
            Assert.Equal(3, tracks.Routes.Single().Points.Count);
        }

        [Fact]
        public void Empty_results_are_refused_and_the_title_bar_window_opens_empty()
        {
            Func<List<FileInfoCompAnalysis>> none = () => new List<FileInfoCompAnalysis>();
            Assert.False(new CompAnalysisForm("℃").SetFileInfos(null));
            Assert.False(new CompAnalysisForm("℃").SetFileInfos(new[] { none(), none(), none(), none() }));
            Assert.False(new CompAnalysisForm("℃").SetFileInfosMap(new[] { none(), none() }));
            Assert.False(new CompAnalysisForm("℃").SetFileInfosDtemp(new[] { none(), none() }, dir + ";>3"));
            Assert.False(new ImgStandardDevelopForm().SetFileInfos(new[] { none() }));
            CompAnalysisForm form = new CompAnalysisForm("℃");
            // Closing on Shown lets ShowDialog return. Without it the modal loop would block the
            // test.
            form.Shown += (s, e) => form.Close();
            form.ShowDialog();
            // A window given no results builds no list view.
            Assert.Empty(All(form).OfType<ListView>());
        }

        [Fact]
        public void Video_window_shows_the_first_frame_and_the_length()
        {
            VLCSingleForm form = new VLCSingleForm(Video(Path.Combine(dir, "clip.mp4")));
            Vlc.VlcSurface surface = All(form).OfType<Vlc.VlcSurface>().Single();
            Assert.Equal("", surface.Error);
            // The range allows for the container's rounding of the 2 s length.
            Assert.InRange(surface.Length, 1.9f, 2.1f);
            Assert.Equal(new Size(160, 120), surface.Frame.Size);
            // testsrc's first frame: colour bars, so not one colour.
            Assert.True(Enumerable.Range(0, 8).Select(i => surface.Frame.GetPixel(i * 20, 30).ToArgb()).Distinct().Count() > 3);
            form.Shown += (s, e) => form.Close();
            form.ShowDialog();
        }
    }
}
