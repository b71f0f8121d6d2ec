using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Vlc;

namespace ComprehensiveAnalysis
{
    /// <summary>
    /// The video window: one video on the player's surface.
    /// </summary>
    public class VLCSingleForm : Form
    {
        private VlcSurface vlcSurface;

        public VLCSingleForm(string file)
        {
            this.Text = Path.GetFileName(file);
            this.ClientSize = new Size(800, 600);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.vlcSurface = new VlcSurface();
            this.vlcSurface.Dock = DockStyle.Fill;
            this.Controls.Add(this.vlcSurface);
            this.vlcSurface.Open(file);
        }
    }
}
