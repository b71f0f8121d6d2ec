using System;
using System.Drawing;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// A progress bar with a stop button at its right end. The owner sets the bar with
    /// SetProgress, advances it with Forward and learns of the stop button through
    /// CloseButton_click.
    /// </summary>
    public class ProgressWithStopControl : UserControl
    {
        public delegate void CloseButtonClick(object sender, EventArgs e);

        /// <summary>
        /// Called with this control as sender when the stop button is clicked.
        /// </summary>
        public CloseButtonClick CloseButton_click;

        private ProgressBar progressBar;
        private Button buttonStop;

        public ProgressWithStopControl()
        {
            progressBar = new ProgressBar();
            buttonStop = new Button();
            buttonStop.Dock = DockStyle.Right;
            buttonStop.Width = 23;
            buttonStop.Text = "×";
            buttonStop.FlatStyle = FlatStyle.Flat;
            buttonStop.FlatAppearance.BorderSize = 0;
            buttonStop.Click += buttonStop_Click;
            progressBar.Dock = DockStyle.Fill;
            Controls.Add(progressBar);
            Controls.Add(buttonStop);
            Size = new Size(300, 23);
        }

        /// <summary>
        /// Starts the bar anew: range 0..maximum, at value, advancing by step on Forward().
        /// </summary>
        public void SetProgress(int maximum, int value, int step)
        {
            progressBar.Minimum = 0;
            progressBar.Maximum = Math.Max(maximum, 0);
            progressBar.Value = Math.Min(Math.Max(value, 0), progressBar.Maximum);
            progressBar.Step = step;
        }

        /// <summary>Advances the bar by the step given to SetProgress.</summary>
        public void Forward()
        {
            progressBar.PerformStep();
        }

        /// <summary>Advances the bar by step; it stops at the maximum.</summary>
        public void Forward(int step)
        {
            progressBar.Increment(step);
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            if (CloseButton_click != null)
                CloseButton_click(this, e);
        }
    }
}
