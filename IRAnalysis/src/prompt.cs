using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IRAnalysis
{
    /// <summary>
    /// The note "generating the report" that the tif analysis window shows while it writes the
    /// report, and hides when done.
    /// </summary>
    public class prompt : Form
    {
        private bool painted;

        public prompt()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            // Same rule as the analysis windows: exactly "en" is English, anything else Chinese.
            label.Text = "en".Equals(Thread.CurrentThread.CurrentUICulture.Name) ? "Generating the report..." : "正在生成报告，请稍候...";
            label.Paint += (s, e) => painted = true;
            Controls.Add(label);
            ClientSize = new Size(240, 60);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
        }

        // The report is written on the UI thread right after Show(): let the note come up and
        // paint first (at most half a second).
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            for (int i = 0; value && !painted && i < 50; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
