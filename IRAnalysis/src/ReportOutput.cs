using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ValvaVik;

namespace IRAnalysis
{
    /// <summary>
    /// Report dialog of the jpg analysis window: the Word template, the file the report is saved to,
    /// and, when the image has a GPS point, a map image of that alarm point taken with the map dialog.
    /// After OK: _modelPath and _openFilePath hold the template, _savePath the report file, _mapPath
    /// the map image in a temporary file (null without a map); the caller deletes that file.
    /// </summary>
    public partial class ReportOutput : Form
    {
        public string _modelPath;
        public string _savePath;
        public string _openFilePath;
        public string _mapPath;

        private string atalsType;
        private double[] lngLat;
        private Image mapImage;

        public ReportOutput(string atalsType, double[] lngLat, string imageFile, string templatePath)
        {
            InitializeComponent();
            this.atalsType = atalsType;
            this.lngLat = lngLat;
            // Same rule as the analysis windows: exactly "en" is English, anything else Chinese.
            if ("en".Equals(Thread.CurrentThread.CurrentUICulture.Name))
            {
                Text = "Report";
                labelTemplate.Text = "Template";
                labelSave.Text = "Save to";
                buttonMap.Text = "Map...";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
            }
            textBoxTemplate.Text = templatePath;
            // The report is offered beside the image, under the image's name. The callers build
            // paths with '\', which is no separator outside Windows.
            FileInfo image = new FileInfo(imageFile.Replace('\\', Path.DirectorySeparatorChar));
            textBoxSave.Text = Path.Combine(image.DirectoryName, Path.GetFileNameWithoutExtension(image.Name) + ".docx");
            // An image without GPS has the point 0,0: no map for it.
            buttonMap.Enabled = lngLat[0] != 0 || lngLat[1] != 0;
        }

        private void buttonTemplate_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Word|*.docx";
            dialog.FileName = textBoxTemplate.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBoxTemplate.Text = dialog.FileName;
            }
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.OverwritePrompt = true;
            dialog.Filter = "Word|*.docx";
            dialog.FileName = textBoxSave.Text;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBoxSave.Text = dialog.FileName;
            }
        }

        // The map dialog centred on the alarm point; its save button returns the current view.
        private void buttonMap_Click(object sender, EventArgs e)
        {
            MapForm map = new MapForm(atalsType, new List<double[]> { lngLat }, FunctionCode.GETIMG);
            if (map.ShowDialog() == DialogResult.OK && map.MapImg != null)
            {
                mapImage = map.MapImg;
                labelMap.Text = "✓";
            }
            map.Dispose();
        }

        // A report needs a file to go to: OK waits for one.
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBoxSave.Text.Trim() == "")
            {
                textBoxSave.Focus();
                return;
            }
            _modelPath = textBoxTemplate.Text;
            _openFilePath = textBoxTemplate.Text;
            _savePath = textBoxSave.Text;
            if (mapImage != null)
            {
                _mapPath = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks + ".jpg");
                mapImage.Save(_mapPath, ImageFormat.Jpeg);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
