using System;
using System.IO;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// Asks for the name of a new folder under parentPath. On OK, foldername holds the name and
    /// newfolder the full path; the caller creates it.
    /// </summary>
    public partial class CreateFolderForm : Form
    {
        public string newfolder;
        public string foldername;
        private string parentPath;

        public CreateFolderForm(string parentPath)
        {
            InitializeComponent();
            this.parentPath = parentPath;
            if (!"zh".Equals(COMMON.m_Language))
            {
                Text = "New folder";
                labelName.Text = "Folder name:";
                textBoxName.Text = "New folder";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string name = textBoxName.Text.Trim();
            if (name.Length == 0)
                return;
            string path = Path.Combine(parentPath, name);
            if (Directory.Exists(path))
            {
                MessageBox.Show(this, "zh".Equals(COMMON.m_Language) ? "文件夹已存在！" : "The folder already exists!", Text);
                return;
            }
            foldername = name;
            newfolder = path;
            DialogResult = DialogResult.OK;
        }
    }
}
