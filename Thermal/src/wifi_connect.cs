using System.Globalization;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// Asked before importing from the camera: the user joins the camera's Wi-Fi, then chooses to
    /// read the camera's file list (Yes, the default) or to import the list already read (OK).
    /// Cancel imports nothing. Joining the Wi-Fi is left to the system.
    /// </summary>
    public partial class wifi_connect : Form
    {
        public wifi_connect()
        {
            InitializeComponent();
            if (!CultureInfo.CurrentUICulture.Name.StartsWith("zh"))
            {
                Text = "Import from camera";
                labelInfo.Text = "Connect this computer to the camera's Wi-Fi, then import its files.";
                buttonImport.Text = "Import";
                buttonReload.Text = "Read again";
                buttonCancel.Text = "Cancel";
            }
        }
    }
}
