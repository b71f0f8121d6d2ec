using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ComprehensiveAnalysis
{
    /// <summary>
    /// Develops the temperature-difference standard of a set of images: lists the geotagged
    /// images in time order with their messages, and saves the message entered for an image as
    /// the first line of the .txt beside it, which the temperature-difference contrast reads.
    /// </summary>
    public class ImgStandardDevelopForm : Form
    {
        private ListView listViewImages;
        private TextBox textBoxMsg;
        private Button buttonSave;

        public ImgStandardDevelopForm()
        {
            this.Text = "制定图像温差标准";
            this.ClientSize = new Size(900, 600);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.textBoxMsg = new TextBox();
            this.textBoxMsg.Dock = DockStyle.Fill;
            this.buttonSave = new Button();
            this.buttonSave.Text = "保存标准";
            this.buttonSave.Dock = DockStyle.Right;
            this.buttonSave.Click += buttonSave_Click;
            Panel panel = new Panel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = this.textBoxMsg.Height + 4;
            panel.Controls.Add(this.textBoxMsg);
            panel.Controls.Add(this.buttonSave);
            this.Controls.Add(panel);
        }

        /// <summary>
        /// One group: the images. False when there is nothing to show.
        /// </summary>
        public bool SetFileInfos(List<FileInfoCompAnalysis>[] fileInfos)
        {
            if (fileInfos == null || fileInfos.Length == 0 || fileInfos[0] == null || fileInfos[0].Count == 0)
                return false;
            List<FileInfoCompAnalysis> images = fileInfos[0].OrderBy(f => f.time).ToList();
            foreach (FileInfoCompAnalysis info in images)
            {
                string txt = Path.ChangeExtension(info.name, ".txt");
                if (File.Exists(txt))
                    info.dtempMsg = File.ReadLines(txt).FirstOrDefault();
            }
            this.listViewImages = CompAnalysisForm.NewList(images, true);
            this.listViewImages.SelectedIndexChanged += listViewImages_SelectedIndexChanged;
            this.Controls.Add(this.listViewImages);
            this.listViewImages.BringToFront();
            return true;
        }

        private void listViewImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewImages.SelectedItems.Count > 0)
                this.textBoxMsg.Text = ((FileInfoCompAnalysis)this.listViewImages.SelectedItems[0].Tag).dtempMsg;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (this.listViewImages == null || this.listViewImages.SelectedItems.Count == 0)
                return;
            ListViewItem item = this.listViewImages.SelectedItems[0];
            FileInfoCompAnalysis info = (FileInfoCompAnalysis)item.Tag;
            // Only the first line is replaced; the lines after it stay.
            string txt = Path.ChangeExtension(info.name, ".txt");
            string text = File.Exists(txt) ? File.ReadAllText(txt) : "";
            int rest = text.IndexOfAny(new[] { '\r', '\n' });
            File.WriteAllText(txt, this.textBoxMsg.Text + (rest < 0 ? "" : text.Substring(rest)));
            info.dtempMsg = this.textBoxMsg.Text;
            item.SubItems[item.SubItems.Count - 1].Text = this.textBoxMsg.Text;
        }
    }
}
