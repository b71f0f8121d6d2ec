namespace ComprehensiveAnalysis
{
    partial class ImageDtempContrastForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelRoot = new System.Windows.Forms.Label();
            this.labelPick = new System.Windows.Forms.Label();
            this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.panelCondition = new System.Windows.Forms.Panel();
            this.labelCondition = new System.Windows.Forms.Label();
            this.comboComparer = new System.Windows.Forms.ComboBox();
            this.numericValue = new System.Windows.Forms.NumericUpDown();
            this.labelUnit = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelCondition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericValue)).BeginInit();
            this.SuspendLayout();
            // 
            // labelRoot
            // 
            this.labelRoot.AutoEllipsis = true;
            this.labelRoot.Location = new System.Drawing.Point(12, 9);
            this.labelRoot.Name = "labelRoot";
            this.labelRoot.Size = new System.Drawing.Size(400, 20);
            // 
            // labelPick
            // 
            this.labelPick.Location = new System.Drawing.Point(12, 32);
            this.labelPick.Name = "labelPick";
            this.labelPick.Size = new System.Drawing.Size(400, 20);
            // 
            // treeViewFolders
            // 
            this.treeViewFolders.HideSelection = false;
            this.treeViewFolders.Location = new System.Drawing.Point(12, 55);
            this.treeViewFolders.Name = "treeViewFolders";
            this.treeViewFolders.Size = new System.Drawing.Size(400, 260);
            this.treeViewFolders.TabIndex = 0;
            this.treeViewFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFolders_AfterSelect);
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Location = new System.Drawing.Point(12, 321);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.ReadOnly = true;
            this.textBoxFolder.Size = new System.Drawing.Size(400, 21);
            this.textBoxFolder.TabIndex = 1;
            // 
            // panelCondition
            // 
            this.panelCondition.Controls.Add(this.labelCondition);
            this.panelCondition.Controls.Add(this.comboComparer);
            this.panelCondition.Controls.Add(this.numericValue);
            this.panelCondition.Controls.Add(this.labelUnit);
            this.panelCondition.Location = new System.Drawing.Point(12, 348);
            this.panelCondition.Name = "panelCondition";
            this.panelCondition.Size = new System.Drawing.Size(400, 28);
            // 
            // labelCondition
            // 
            this.labelCondition.Location = new System.Drawing.Point(0, 5);
            this.labelCondition.Name = "labelCondition";
            this.labelCondition.Size = new System.Drawing.Size(150, 20);
            this.labelCondition.Text = "温差";
            // 
            // comboComparer
            // 
            this.comboComparer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboComparer.Location = new System.Drawing.Point(156, 2);
            this.comboComparer.Name = "comboComparer";
            this.comboComparer.Size = new System.Drawing.Size(60, 20);
            this.comboComparer.TabIndex = 2;
            // 
            // numericValue
            // 
            this.numericValue.DecimalPlaces = 2;
            this.numericValue.Location = new System.Drawing.Point(222, 2);
            this.numericValue.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericValue.Name = "numericValue";
            this.numericValue.Size = new System.Drawing.Size(90, 21);
            this.numericValue.TabIndex = 3;
            // 
            // labelUnit
            // 
            this.labelUnit.Location = new System.Drawing.Point(318, 5);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(40, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(256, 386);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(337, 386);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            // 
            // ImageDtempContrastForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(424, 421);
            this.Controls.Add(this.labelRoot);
            this.Controls.Add(this.labelPick);
            this.Controls.Add(this.treeViewFolders);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.panelCondition);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageDtempContrastForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.panelCondition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelRoot;
        private System.Windows.Forms.Label labelPick;
        private System.Windows.Forms.TreeView treeViewFolders;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.Panel panelCondition;
        private System.Windows.Forms.Label labelCondition;
        private System.Windows.Forms.ComboBox comboComparer;
        private System.Windows.Forms.NumericUpDown numericValue;
        private System.Windows.Forms.Label labelUnit;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
