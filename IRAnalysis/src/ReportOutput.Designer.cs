namespace IRAnalysis
{
    partial class ReportOutput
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
            this.labelTemplate = new System.Windows.Forms.Label();
            this.textBoxTemplate = new System.Windows.Forms.TextBox();
            this.buttonTemplate = new System.Windows.Forms.Button();
            this.labelSave = new System.Windows.Forms.Label();
            this.textBoxSave = new System.Windows.Forms.TextBox();
            this.buttonSaveAs = new System.Windows.Forms.Button();
            this.buttonMap = new System.Windows.Forms.Button();
            this.labelMap = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTemplate
            // 
            this.labelTemplate.Location = new System.Drawing.Point(12, 15);
            this.labelTemplate.Name = "labelTemplate";
            this.labelTemplate.Size = new System.Drawing.Size(70, 20);
            this.labelTemplate.Text = "报告模板";
            // 
            // textBoxTemplate
            // 
            this.textBoxTemplate.Location = new System.Drawing.Point(85, 12);
            this.textBoxTemplate.Name = "textBoxTemplate";
            this.textBoxTemplate.Size = new System.Drawing.Size(300, 21);
            // 
            // buttonTemplate
            // 
            this.buttonTemplate.Location = new System.Drawing.Point(391, 11);
            this.buttonTemplate.Name = "buttonTemplate";
            this.buttonTemplate.Size = new System.Drawing.Size(35, 23);
            this.buttonTemplate.Text = "...";
            this.buttonTemplate.Click += new System.EventHandler(this.buttonTemplate_Click);
            // 
            // labelSave
            // 
            this.labelSave.Location = new System.Drawing.Point(12, 47);
            this.labelSave.Name = "labelSave";
            this.labelSave.Size = new System.Drawing.Size(70, 20);
            this.labelSave.Text = "保存路径";
            // 
            // textBoxSave
            // 
            this.textBoxSave.Location = new System.Drawing.Point(85, 44);
            this.textBoxSave.Name = "textBoxSave";
            this.textBoxSave.Size = new System.Drawing.Size(300, 21);
            // 
            // buttonSaveAs
            // 
            this.buttonSaveAs.Location = new System.Drawing.Point(391, 43);
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.Size = new System.Drawing.Size(35, 23);
            this.buttonSaveAs.Text = "...";
            this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
            // 
            // buttonMap
            // 
            this.buttonMap.Location = new System.Drawing.Point(85, 76);
            this.buttonMap.Name = "buttonMap";
            this.buttonMap.Size = new System.Drawing.Size(80, 23);
            this.buttonMap.Text = "地图...";
            this.buttonMap.Click += new System.EventHandler(this.buttonMap_Click);
            // 
            // labelMap
            // 
            this.labelMap.Location = new System.Drawing.Point(171, 80);
            this.labelMap.Name = "labelMap";
            this.labelMap.Size = new System.Drawing.Size(30, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(270, 112);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(351, 112);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "取消";
            // 
            // ReportOutput
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(438, 147);
            this.Controls.Add(this.labelTemplate);
            this.Controls.Add(this.textBoxTemplate);
            this.Controls.Add(this.buttonTemplate);
            this.Controls.Add(this.labelSave);
            this.Controls.Add(this.textBoxSave);
            this.Controls.Add(this.buttonSaveAs);
            this.Controls.Add(this.buttonMap);
            this.Controls.Add(this.labelMap);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportOutput";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报告输出";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelTemplate;
        private System.Windows.Forms.TextBox textBoxTemplate;
        private System.Windows.Forms.Button buttonTemplate;
        private System.Windows.Forms.Label labelSave;
        private System.Windows.Forms.TextBox textBoxSave;
        private System.Windows.Forms.Button buttonSaveAs;
        private System.Windows.Forms.Button buttonMap;
        private System.Windows.Forms.Label labelMap;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
