using System;
using System.Globalization;
using System.Windows.Forms;
using Thermal;

namespace ComprehensiveAnalysis
{
    /// <summary>
    /// Picks the second folder of a two-folder analysis from the main window's folder tree:
    /// the map folder for "geographicAnalysis", the temperature-file folder and the
    /// temperature-difference condition for "dtempcAnalysis". On OK it writes the owner's
    /// resultsText ("folder" or "folder;condition"); on cancel it writes nothing (the callers empty
    /// resultsText before showing it).
    /// </summary>
    public partial class ImageDtempContrastForm : Form
    {
        static readonly string[] comparerTexts = { ">=", ">", "<=", "<", "=" };

        private string analysisType;
        private bool zh = "zh".Equals(COMMON.m_Language);

        public ImageDtempContrastForm(string rootPath, string analysisType, TreeNodeCollection nodes)
        {
            InitializeComponent();
            this.analysisType = analysisType;
            bool dtemp = "dtempcAnalysis".Equals(analysisType);
            panelCondition.Visible = dtemp;
            if (zh)
            {
                Text = dtemp ? "温差对比" : "地理分析";
                labelRoot.Text = "分析目录：" + rootPath;
                labelPick.Text = dtemp ? "选择温度文件目录：" : "选择地图目录：";
            }
            else
            {
                Text = dtemp ? "Temperature-difference contrast" : "Map analysis";
                labelRoot.Text = "Folder analysed: " + rootPath;
                labelPick.Text = dtemp ? "Folder of the temperature files:" : "Map folder:";
                labelCondition.Text = "Temperature difference";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
            }
            comboComparer.Items.AddRange(comparerTexts);
            comboComparer.SelectedIndex = 0;
            labelUnit.Text = COMMON.m_TempUnit;
            foreach (TreeNode node in nodes)
                treeViewFolders.Nodes.Add((TreeNode)node.Clone());
        }

        /// <summary>Tree nodes carry their full path in Name; root nodes only in Text.</summary>
        private static string NodePath(TreeNode node)
        {
            return node.Name != "" ? node.Name : node.Text;
        }

        private void treeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            textBoxFolder.Text = NodePath(e.Node);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (treeViewFolders.SelectedNode == null)
            {
                MessageBox.Show(this, zh ? "请选择目录！" : "Choose a folder!", Text);
                return;
            }
            string result = NodePath(treeViewFolders.SelectedNode);
            if ("dtempcAnalysis".Equals(analysisType))
            {
                result += ";" + (zh ? "温差" : "ΔT") + comboComparer.Text
                    + numericValue.Value.ToString(COMMON.floatFormat, CultureInfo.InvariantCulture) + COMMON.m_TempUnit;
            }
            SetResult(result);
            DialogResult = DialogResult.OK;
        }

        private void SetResult(string text)
        {
            MainFormAT owner = Owner as MainFormAT;
            if (owner != null)
                owner.resultsText = text;
        }
    }
}
