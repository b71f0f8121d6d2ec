using System.Reflection;
using System.Windows.Forms;

namespace Analysis
{
    /// <summary>
    /// The about dialog: what the program is and its version.
    /// </summary>
    public partial class about : Form
    {
        public about()
        {
            InitializeComponent();
            // This is the assembly version, not the file version.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Only exactly "zh" keeps the Chinese designer texts.
            if ("zh".Equals(Thermal.COMMON.m_Language))
            {
                labelVersion.Text = "版本 " + version;
            }
            else
            {
                Text = "About";
                labelTitle.Text = "Thermal image inspection";
                labelVersion.Text = "Version " + version;
                buttonOK.Text = "OK";
            }
        }
    }
}
