namespace Analysis
{
    partial class ImageFilterForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelPath = new System.Windows.Forms.Label();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonMap = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.GeographicQueryNum = new System.Windows.Forms.TextBox();
            this.GeographicQueryType = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonAddFilter = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panelFilterAction = new System.Windows.Forms.Panel();
            this.panelActionButtons = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.listViewResult = new System.Windows.Forms.ListView();
            this.filterCombox1 = new Analysis.FilterCombox();
            this.buttonFilterPath = new Analysis.RoundButtons(this.components);
            this.buttonFilterResult = new Analysis.RoundButtons(this.components);
            this.progressStop = new Analysis.ProgressWithStopControl();
            this.panelTop.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelFilterAction.SuspendLayout();
            this.panelActionButtons.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.SystemColors.Desktop;
            this.panelTop.Controls.Add(this.button1);
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Controls.Add(this.labelPath);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(815, 30);
            this.panelTop.TabIndex = 0;
            this.panelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTop_Paint);
            this.panelTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTop_MouseDown);
            this.panelTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTop_MouseMove);
            this.panelTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelTop_MouseUp);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button1.Location = new System.Drawing.Point(753, -1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(61, 30);
            this.button1.TabIndex = 2;
            this.button1.Text = "关闭";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "当前路径：";
            // 
            // labelPath
            // 
            this.labelPath.BackColor = System.Drawing.Color.Transparent;
            this.labelPath.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.labelPath.Location = new System.Drawing.Point(81, 9);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(231, 12);
            this.labelPath.TabIndex = 0;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.panelFilter);
            this.panelMiddle.Controls.Add(this.panelFilterAction);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMiddle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelMiddle.Location = new System.Drawing.Point(0, 30);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(815, 171);
            this.panelMiddle.TabIndex = 1;
            // 
            // panelFilter
            // 
            this.panelFilter.BackColor = System.Drawing.SystemColors.Control;
            this.panelFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFilter.Controls.Add(this.panel2);
            this.panelFilter.Controls.Add(this.panel1);
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFilter.Location = new System.Drawing.Point(0, 0);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(815, 139);
            this.panelFilter.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panel2.Controls.Add(this.buttonMap);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.GeographicQueryNum);
            this.panel2.Controls.Add(this.GeographicQueryType);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.filterCombox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel2.Location = new System.Drawing.Point(79, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(734, 137);
            this.panel2.TabIndex = 2;
            // 
            // buttonMap
            // 
            this.buttonMap.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.buttonMap.ForeColor = System.Drawing.Color.White;
            this.buttonMap.Location = new System.Drawing.Point(563, 7);
            this.buttonMap.Name = "buttonMap";
            this.buttonMap.Size = new System.Drawing.Size(75, 23);
            this.buttonMap.TabIndex = 9;
            this.buttonMap.Text = "地图录入";
            this.buttonMap.UseVisualStyleBackColor = false;
            this.buttonMap.Click += new System.EventHandler(this.buttonMap_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 17);
            this.label7.TabIndex = 8;
            this.label7.Text = "地理筛选:";
            // 
            // GeographicQueryNum
            // 
            this.GeographicQueryNum.Location = new System.Drawing.Point(211, 7);
            this.GeographicQueryNum.Name = "GeographicQueryNum";
            this.GeographicQueryNum.Size = new System.Drawing.Size(313, 23);
            this.GeographicQueryNum.TabIndex = 7;
            // 
            // GeographicQueryType
            // 
            this.GeographicQueryType.FormattingEnabled = true;
            this.GeographicQueryType.Items.AddRange(new object[] {
            "中心点距离",
            "多边形区域"});
            this.GeographicQueryType.Location = new System.Drawing.Point(84, 5);
            this.GeographicQueryType.Name = "GeographicQueryType";
            this.GeographicQueryType.Size = new System.Drawing.Size(121, 25);
            this.GeographicQueryType.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Location = new System.Drawing.Point(525, 104);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(201, 17);
            this.label6.TabIndex = 5;
            this.label6.Text = "         分比";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(525, 82);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(201, 22);
            this.label5.TabIndex = 4;
            this.label5.Text = "温区：符合要求温度点占总点数的百";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(525, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(201, 22);
            this.label4.TabIndex = 3;
            this.label4.Text = "温差：最高温与最低温差值符合条件";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(525, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(174, 22);
            this.label3.TabIndex = 2;
            this.label3.Text = "温度：存在符合条件的温度点";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Controls.Add(this.buttonAddFilter);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(79, 137);
            this.panel1.TabIndex = 0;
            // 
            // buttonAddFilter
            // 
            this.buttonAddFilter.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonAddFilter.ForeColor = System.Drawing.SystemColors.Desktop;
            this.buttonAddFilter.Location = new System.Drawing.Point(32, 41);
            this.buttonAddFilter.Name = "buttonAddFilter";
            this.buttonAddFilter.Size = new System.Drawing.Size(32, 29);
            this.buttonAddFilter.TabIndex = 1;
            this.buttonAddFilter.Text = "+";
            this.buttonAddFilter.UseVisualStyleBackColor = true;
            this.buttonAddFilter.Click += new System.EventHandler(this.buttonAddFilter_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "筛选条件：";
            // 
            // panelFilterAction
            // 
            this.panelFilterAction.Controls.Add(this.panelActionButtons);
            this.panelFilterAction.Controls.Add(this.progressStop);
            this.panelFilterAction.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFilterAction.Location = new System.Drawing.Point(0, 139);
            this.panelFilterAction.Name = "panelFilterAction";
            this.panelFilterAction.Size = new System.Drawing.Size(815, 32);
            this.panelFilterAction.TabIndex = 0;
            // 
            // panelActionButtons
            // 
            this.panelActionButtons.Controls.Add(this.buttonFilterPath);
            this.panelActionButtons.Controls.Add(this.buttonFilterResult);
            this.panelActionButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelActionButtons.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelActionButtons.Location = new System.Drawing.Point(0, 0);
            this.panelActionButtons.Name = "panelActionButtons";
            this.panelActionButtons.Size = new System.Drawing.Size(815, 32);
            this.panelActionButtons.TabIndex = 3;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.statusStrip1);
            this.panelBottom.Controls.Add(this.listViewResult);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 201);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(815, 480);
            this.panelBottom.TabIndex = 2;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Black;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 458);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(815, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.ForeColor = System.Drawing.Color.White;
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // listViewResult
            // 
            this.listViewResult.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.listViewResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewResult.Location = new System.Drawing.Point(0, 0);
            this.listViewResult.Name = "listViewResult";
            this.listViewResult.Size = new System.Drawing.Size(815, 480);
            this.listViewResult.TabIndex = 0;
            this.listViewResult.UseCompatibleStateImageBehavior = false;
            this.listViewResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewResult_MouseDoubleClick);
            // 
            // filterCombox1
            // 
            this.filterCombox1.Closable = true;
            this.filterCombox1.Comparer = Analysis.FilterComparer.HigerOrEque;
            this.filterCombox1.Digits = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.filterCombox1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.filterCombox1.Join = Analysis.FilterJoin.AND;
            this.filterCombox1.JoinVisible = false;
            this.filterCombox1.Location = new System.Drawing.Point(3, 35);
            this.filterCombox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.filterCombox1.Name = "filterCombox1";
            this.filterCombox1.PercentComparer = Analysis.FilterComparer.NONE;
            this.filterCombox1.PercentDigits = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.filterCombox1.PercentVisible = false;
            this.filterCombox1.Size = new System.Drawing.Size(500, 26);
            this.filterCombox1.TabIndex = 1;
            this.filterCombox1.Type = Analysis.FilterType.Temp;
            // 
            // buttonFilterPath
            // 
            this.buttonFilterPath.Font = new System.Drawing.Font("微软雅黑 Light", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonFilterPath.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.buttonFilterPath.Location = new System.Drawing.Point(32, 4);
            this.buttonFilterPath.Name = "buttonFilterPath";
            this.buttonFilterPath.Size = new System.Drawing.Size(93, 23);
            this.buttonFilterPath.TabIndex = 0;
            this.buttonFilterPath.Text = "从路径中筛选";
            this.buttonFilterPath.UseVisualStyleBackColor = true;
            this.buttonFilterPath.Click += new System.EventHandler(this.buttonFilterPath_Click);
            // 
            // buttonFilterResult
            // 
            this.buttonFilterResult.Font = new System.Drawing.Font("微软雅黑 Light", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonFilterResult.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.buttonFilterResult.Location = new System.Drawing.Point(131, 4);
            this.buttonFilterResult.Name = "buttonFilterResult";
            this.buttonFilterResult.Size = new System.Drawing.Size(93, 23);
            this.buttonFilterResult.TabIndex = 1;
            this.buttonFilterResult.Text = "从结果中筛选";
            this.buttonFilterResult.UseVisualStyleBackColor = true;
            this.buttonFilterResult.Click += new System.EventHandler(this.buttonFilterResult_Click);
            // 
            // progressStop
            // 
            this.progressStop.Location = new System.Drawing.Point(33, 6);
            this.progressStop.Name = "progressStop";
            this.progressStop.Size = new System.Drawing.Size(447, 23);
            this.progressStop.TabIndex = 2;
            // 
            // ImageFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(815, 681);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ImageFilterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "红外图像过滤";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImageFilterForm_FormClosing);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelMiddle.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelFilterAction.ResumeLayout(false);
            this.panelActionButtons.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Panel panelMiddle;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.ListView listViewResult;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.Panel panelFilterAction;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonAddFilter;
        private System.Windows.Forms.Label label2;
        private RoundButtons buttonFilterPath;
        private FilterCombox filterCombox1;
        private System.Windows.Forms.Panel panel2;
        private RoundButtons buttonFilterResult;
        private ProgressWithStopControl progressStop;
        private System.Windows.Forms.Panel panelActionButtons;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox GeographicQueryType;
        private System.Windows.Forms.TextBox GeographicQueryNum;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonMap;
    }
}
