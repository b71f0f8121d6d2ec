using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using IRAnalysis;
using TiffSample;
using Xunit;
using static Tests.MainWindowTests;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Tests
{
    // The report button of both analysis windows (OutReport_Click), driven as the user does: a
    // generated file opened as the main window opens it, two shapes drawn on the picture, the
    // report made through the dialogs the window opens, and the .docx read back. Needs DISPLAY.
    [Collection("WinForms")]
    public class ReportTests : IDisposable
    {
        const string Unit = "℃";

        // The windows read the template and the program's config beside the program, here the test
        // host: the built template is put there for the tests, and both are left as found.
        readonly byte[] savedConfig;
        readonly bool addedTemplate;
        readonly string dir = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));

        public ReportTests()
        {
            Directory.CreateDirectory(dir);
            savedConfig = SavedConfig();
            addedTemplate = !File.Exists(Template);
            if (addedTemplate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Template));
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), "report_template", "template.docx"), Template);
            }
        }

        public void Dispose()
        {
            RestoreConfig(savedConfig);
            if (addedTemplate) Directory.Delete(Path.GetDirectoryName(Template), true);
            Directory.Delete(dir, true);
        }

        // A tool button, then a drag over the picture from a to b (fractions of its size).
        static void Draw(Form form, string tool, PointF a, PointF b)
        {
            Raise(Get<Button>(form, tool), "Click", EventArgs.Empty);
            PictureBox pic = Get<PictureBox>(form, "pictureBox1");
            Point p = new Point((int)(a.X * pic.Width), (int)(a.Y * pic.Height));
            Point q = new Point((int)(b.X * pic.Width), (int)(b.Y * pic.Height));
            MapTests.Drag(pic, p, q);
            Application.DoEvents();
        }

        static void DrawTwoShapes(Form form)
        {
            Draw(form, "buttonRect", new PointF(0.1f, 0.1f), new PointF(0.4f, 0.4f));
            Draw(form, "buttonCircle", new PointF(0.5f, 0.5f), new PointF(0.8f, 0.9f));
            Assert.Equal(2, Get<DataGridControl>(form, "dataGridShapes").DataLines.Count);
        }

        static string AllText(Control c)
        {
            return c.Text + "\n" + string.Concat(c.Controls.Cast<Control>().Select(AllText));
        }

        // Clicks the report button. Each modal window that opens meanwhile goes to answer; message
        // boxes (MessageBoxEx) are closed and their text returned.
        static List<string> ClickReport(Form form, Action<Form> answer)
        {
            List<string> messages = new List<string>();
            Exception error = null;
            Answering(() => Raise(Get<Button>(form, "OutReport"), "Click", EventArgs.Empty), f =>
            {
                try
                {
                    if (f.GetType().DeclaringType == typeof(MessageBoxEx))
                    {
                        messages.Add(AllText(f));
                        f.Close();
                    }
                    else answer(f);
                }
                catch (Exception ex) { error = ex; f.Close(); }
            });
            if (error != null) throw new Exception("in a dialog", error);
            return messages;
        }

        // Mono's save dialog: accept the name the window proposes.
        static void AcceptSaveDialog(Form f)
        {
            Button save = f.Controls.OfType<Button>().Single(b => b.Text == "Save");
            save.PerformClick();
        }

        static void AcceptReportOutput(Form f)
        {
            Assert.IsType<ReportOutput>(f);
            ((Button)f.Controls.Find("buttonOK", true).Single()).PerformClick();
        }

        static string BookmarkText(W.Body body, string name)
        {
            W.BookmarkStart start = body.Descendants<W.BookmarkStart>().Single(b => b.Name == name);
            string text = "";
            for (OpenXmlElement e = start.NextSibling(); e != null && !(e is W.BookmarkEnd); e = e.NextSibling())
                text += e.InnerText;
            return text;
        }

        // Reads the report back: the max and min text, the IR picture in its bookmark, and a
        // measurements table with one merged title row per shape, whose values carry the unit.
        static void AssertReport(string path, Form form, string max, string min)
        {
            Assert.True(File.Exists(path), path);
            using (WordprocessingDocument doc = WordprocessingDocument.Open(path, false))
            {
                W.Body body = doc.MainDocumentPart.Document.Body;
                Assert.Equal(max, BookmarkText(body, "MaxTemp"));
                Assert.Equal(min, BookmarkText(body, "MinTemp"));
                W.BookmarkStart ir = body.Descendants<W.BookmarkStart>().Single(b => b.Name == "IRImg");
                Assert.NotNull(ir.NextSibling<W.Run>().GetFirstChild<W.Drawing>());
                Assert.Single(doc.MainDocumentPart.ImageParts);

                W.Paragraph mark = (W.Paragraph)body.Descendants<W.BookmarkStart>().Single(b => b.Name == "Mesurments").Parent;
                W.Table table = Assert.IsType<W.Table>(mark.PreviousSibling());
                List<W.TableRow> titles = table.Elements<W.TableRow>().Where(r => r.Elements<W.TableCell>().Count() == 1).ToList();
                List<Data> shapes = Get<DataGridControl>(form, "dataGridShapes").DataLines;
                Assert.Equal(shapes.Select(d => d.name), titles.Select(r => r.InnerText));
                Assert.All(table.Elements<W.TableRow>().Except(titles), r => Assert.EndsWith(Unit, r.Elements<W.TableCell>().Last().InnerText));
            }
        }

        static void SetTemplateSetting(string value)
        {
            Configuration config = OpenConfig();
            config.AppSettings.Settings.Remove("TemplateWordPath");
            if (value != null) config.AppSettings.Settings.Add("TemplateWordPath", value);
            config.Save(ConfigurationSaveMode.Modified);
        }

        static string Template { get { return Path.Combine(Application.StartupPath, "report_template", "template.docx"); } }

        // A radiometric jpg of 20 to 45.5 °C, left to right.
        string MakeJpg()
        {
            int w = 160, h = 120;
            float[] temps = new float[w * h];
            for (int i = 0; i < temps.Length; i++) temps[i] = 20f + 25.5f * (i % w) / (w - 1);
            string path = Path.Combine(dir, "a.jpg");
            IrSample.SampleFile.Write(path, null, "Ireye", w, h, temps);
            return path;
        }

        // A tif of 20 to 40 °C without analysis objects of its own.
        string MakeTif()
        {
            SampleTiff tif = SampleTiff.Make(new DateTime(2024, 5, 1, 10, 30, 0), 30.5, 114.3);
            tif.Objects.Clear();
            string path = Path.Combine(dir, "a.tif");
            tif.Write(path);
            return path;
        }

        [Fact]
        public void Jpg_window_report_holds_temperatures_picture_and_one_table_row_group_per_shape()
        {
            SetTemplateSetting(null);
            string jpg = MakeJpg();
            IRAnalysisForm form = new IRAnalysisForm(jpg, Unit);
            Assert.True(form.is_show);
            form.Show();
            try
            {
                Application.DoEvents();
                DrawTwoShapes(form);
                List<string> messages = ClickReport(form, AcceptReportOutput);
                Assert.Empty(messages);
                AssertReport(Path.Combine(dir, "a.docx"), form, "45.5" + Unit, "20" + Unit);
                // The template chosen is kept in the config.
                Assert.Equal(Template, OpenConfig().AppSettings.Settings["TemplateWordPath"].Value.Replace('\\', '/'));
            }
            finally { form.Close(); }
        }

        [Fact]
        public void Tif_window_report_holds_temperatures_picture_and_one_table_row_group_per_shape()
        {
            IRAnalysisFormTif form = new IRAnalysisFormTif(MakeTif(), Unit);
            form.Show();
            try
            {
                Application.DoEvents();
                DrawTwoShapes(form);
                List<string> messages = ClickReport(form, AcceptSaveDialog);
                Assert.Empty(messages);
                // The name the window proposes: the image's name with ".docx".
                AssertReport(Path.Combine(dir, "a.docx"), form, "40" + Unit, "20" + Unit);
                Assert.Equal(new[] { Path.Combine(dir, "a.docx") }, Directory.GetFiles(dir).Where(f => !f.EndsWith(".tif")));
            }
            finally { form.Close(); }
        }

        [Fact]
        public void Missing_template_gives_the_windows_messages_and_no_report()
        {
            // The tif window needs the template beside the program and says so before asking anything.
            string moved = Template + ".away";
            File.Move(Template, moved);
            try
            {
                IRAnalysisFormTif tif = new IRAnalysisFormTif(MakeTif(), Unit);
                tif.Show();
                try
                {
                    List<string> messages = ClickReport(tif, f => { throw new Exception("unexpected dialog " + f.Text); });
                    string text = Get<ResourceManager>(tif, "resourceManager").GetString("modeNotExist");
                    Assert.Contains(text, Assert.Single(messages));
                }
                finally { tif.Close(); }
            }
            finally { File.Move(moved, Template); }

            // The jpg window takes the template from the config; one that is gone fails the report.
            SetTemplateSetting(Path.Combine(dir, "gone.docx"));
            IRAnalysisForm form = new IRAnalysisForm(MakeJpg(), Unit);
            form.Show();
            try
            {
                List<string> messages = ClickReport(form, AcceptReportOutput);
                string text = Get<ResourceManager>(form, "resourceManager").GetString("failedGenerateReport");
                Assert.Contains(text, Assert.Single(messages));
                Assert.False(File.Exists(Path.Combine(dir, "a.docx")));
            }
            finally { form.Close(); }
        }
    }
}
