using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// Modal progress window of a long run: the title names the run, the bar counts to maximum
    /// and its stop button is the only way to close the window early (the owner subscribes to
    /// progressWithStopControl1.CloseButton_click and reads progressType to know what to stop).
    /// </summary>
    public partial class ProgressForm : Form
    {
        public ProgressType progressType;

        public ProgressForm(string title, int maximum, ProgressType type)
        {
            InitializeComponent();
            progressType = type;
            Text = labelTitle.Text = title;
            progressWithStopControl1.SetProgress(maximum, 0, 1);
        }
    }
}
