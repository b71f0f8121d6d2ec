namespace IRAnalysis
{
	public partial class IRAnalysisFormTif : AnalysisForm
	{
		/// <summary>
		/// Builds the window's controls; layout is suspended until all are added.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IRAnalysisFormTif));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panelTopLeft = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonPallete = new System.Windows.Forms.Button();
			this.buttonDeltaFunc = new System.Windows.Forms.Button();
			this.buttonLabel = new System.Windows.Forms.Button();
			this.button_polygon = new System.Windows.Forms.Button();
			this.OutReport = new System.Windows.Forms.Button();
			this.buttonSavePictureAs = new System.Windows.Forms.Button();
			this.buttonZoom = new System.Windows.Forms.Button();
			this.buttonRotate = new System.Windows.Forms.Button();
			this.buttonRect = new System.Windows.Forms.Button();
			this.buttonLine = new System.Windows.Forms.Button();
			this.buttonCircle = new System.Windows.Forms.Button();
			this.buttonPoint = new System.Windows.Forms.Button();
			this.buttonSelect = new System.Windows.Forms.Button();
			this.panelPalleteButton = new System.Windows.Forms.Panel();
			this.panelTopRight_P = new System.Windows.Forms.Panel();
			this.panel_msg = new System.Windows.Forms.Panel();
			this.panel_measure = new System.Windows.Forms.Panel();
			this.panelTopRight = new System.Windows.Forms.Panel();
			this.panelDeltaEdit = new System.Windows.Forms.Panel();
			this.TextBoxReferValue = new System.Windows.Forms.TextBox();
			this.comboBoxP1Value = new System.Windows.Forms.ComboBox();
			this.comboBoxP2Value = new System.Windows.Forms.ComboBox();
			this.comboBoxP2Name = new System.Windows.Forms.ComboBox();
			this.comboBoxP1Name = new System.Windows.Forms.ComboBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.panel_measure_title = new System.Windows.Forms.Panel();
			this.label_temp_unit = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel_basics_msg = new System.Windows.Forms.Panel();
			this.label_basics_12_1 = new System.Windows.Forms.Label();
			this.label_basics_12 = new System.Windows.Forms.Label();
			this.label_basics_10_1 = new System.Windows.Forms.Label();
			this.label_basics_10 = new System.Windows.Forms.Label();
			this.label_basics_11_1 = new System.Windows.Forms.Label();
			this.label_basics_11 = new System.Windows.Forms.Label();
			this.label_basics_9_1 = new System.Windows.Forms.Label();
			this.label_basics_9 = new System.Windows.Forms.Label();
			this.label_basics_8_1 = new System.Windows.Forms.Label();
			this.label_basics_8 = new System.Windows.Forms.Label();
			this.label_basics_7_1 = new System.Windows.Forms.Label();
			this.label_basics_6_1 = new System.Windows.Forms.Label();
			this.label_basics_7 = new System.Windows.Forms.Label();
			this.label_basics_5_1 = new System.Windows.Forms.Label();
			this.label_basics_6 = new System.Windows.Forms.Label();
			this.label_basics_4_1 = new System.Windows.Forms.Label();
			this.label_basics_5 = new System.Windows.Forms.Label();
			this.label_basics_3_1 = new System.Windows.Forms.Label();
			this.label_basics_4 = new System.Windows.Forms.Label();
			this.label_basics_2_1 = new System.Windows.Forms.Label();
			this.label_basics_3 = new System.Windows.Forms.Label();
			this.label_basics_1_1 = new System.Windows.Forms.Label();
			this.label_basics_2 = new System.Windows.Forms.Label();
			this.label_basics_1 = new System.Windows.Forms.Label();
			this.panel_basics_title = new System.Windows.Forms.Panel();
			this.label_basics_title = new System.Windows.Forms.Label();
			this.panel_right_box = new System.Windows.Forms.Panel();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panel_left = new System.Windows.Forms.Panel();
			this.panel_fill = new System.Windows.Forms.Panel();
			this.panelTopMiddle = new System.Windows.Forms.Panel();
			this.panelTopMiddleTop = new System.Windows.Forms.Panel();
			this.panelPicture = new System.Windows.Forms.Panel();
			this.pureLabelEdit = new PureLabelEdit();
			this.panelPallete = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.pictureBoxPaletteStand = new System.Windows.Forms.PictureBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBoxSpanMinNow = new System.Windows.Forms.TextBox();
			this.textBoxSpanMaxNow = new System.Windows.Forms.TextBox();
			this.panelSlider = new System.Windows.Forms.Panel();
			this.buttonAutoSpan = new RoundButton();
			this.panel_top = new System.Windows.Forms.Panel();
			this.panel_tif = new System.Windows.Forms.Panel();
			this.panel_shoot = new System.Windows.Forms.Panel();
			this.label_shoot = new System.Windows.Forms.Label();
			this.pictureBox_shoot = new System.Windows.Forms.PictureBox();
			this.panel_vi = new System.Windows.Forms.Panel();
			this.label_vi = new System.Windows.Forms.Label();
			this.pictureBox_tif_vi = new System.Windows.Forms.PictureBox();
			this.panel_ir = new System.Windows.Forms.Panel();
			this.label_ir = new System.Windows.Forms.Label();
			this.pictureBox_tif_ir = new System.Windows.Forms.PictureBox();
			this.panel_margin = new System.Windows.Forms.Panel();
			this.label_margin = new System.Windows.Forms.Label();
			this.pictureBox_margin = new System.Windows.Forms.PictureBox();
			this.panel_pip = new System.Windows.Forms.Panel();
			this.label_pip = new System.Windows.Forms.Label();
			this.pictureBox_pip = new System.Windows.Forms.PictureBox();
			this.panel_fuse = new System.Windows.Forms.Panel();
			this.label_fuse = new System.Windows.Forms.Label();
			this.pictureBox_fuse = new System.Windows.Forms.PictureBox();
			this.timerDeltaEditClose = new System.Windows.Forms.Timer(this.components);
			this.MenuStripOutPic = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel_form_close = new System.Windows.Forms.Panel();
			this.panel_form_max = new System.Windows.Forms.Panel();
			this.panel_form_min = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.reportMsg = new System.Windows.Forms.Label();
			this.labelFileName = new System.Windows.Forms.Label();
			this.contextMenuStripRotate = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ToolStripMenuItemRotate90 = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemFlipRightLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemFlipUpDown = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripZoom = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.originally_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.adapt_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuPallete = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.panel_bottom = new System.Windows.Forms.Panel();
			this.toolTip_title = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panelTopLeft.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panelTopRight_P.SuspendLayout();
			this.panel_msg.SuspendLayout();
			this.panel_measure.SuspendLayout();
			this.panelTopRight.SuspendLayout();
			this.panelDeltaEdit.SuspendLayout();
			this.panel_measure_title.SuspendLayout();
			this.panel_basics_msg.SuspendLayout();
			this.panel_basics_title.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.panel_left.SuspendLayout();
			this.panel_fill.SuspendLayout();
			this.panelTopMiddle.SuspendLayout();
			this.panelTopMiddleTop.SuspendLayout();
			this.panelPicture.SuspendLayout();
			this.panelPallete.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPaletteStand)).BeginInit();
			this.panelSlider.SuspendLayout();
			this.panel_top.SuspendLayout();
			this.panel_tif.SuspendLayout();
			this.panel_shoot.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_shoot)).BeginInit();
			this.panel_vi.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_tif_vi)).BeginInit();
			this.panel_ir.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_tif_ir)).BeginInit();
			this.panel_margin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_margin)).BeginInit();
			this.panel_pip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_pip)).BeginInit();
			this.panel_fuse.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_fuse)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel6.SuspendLayout();
			this.contextMenuStripRotate.SuspendLayout();
			this.contextMenuStripZoom.SuspendLayout();
			this.contextMenuPallete.SuspendLayout();
			this.SuspendLayout();

			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
			this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);

			// 
			// panelTopLeft
			// 
			this.panelTopLeft.BackColor = System.Drawing.Color.Transparent;
			this.panelTopLeft.Controls.Add(this.panel2);
			resources.ApplyResources(this.panelTopLeft, "panelTopLeft");
			this.panelTopLeft.Name = "panelTopLeft";
			this.panelTopLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTopLeft_Paint);

			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Controls.Add(this.buttonPallete);
			this.panel2.Controls.Add(this.buttonDeltaFunc);
			this.panel2.Controls.Add(this.buttonLabel);
			this.panel2.Controls.Add(this.button_polygon);
			this.panel2.Controls.Add(this.OutReport);
			this.panel2.Controls.Add(this.buttonSavePictureAs);
			this.panel2.Controls.Add(this.buttonZoom);
			this.panel2.Controls.Add(this.buttonRotate);
			this.panel2.Controls.Add(this.buttonRect);
			this.panel2.Controls.Add(this.buttonLine);
			this.panel2.Controls.Add(this.buttonCircle);
			this.panel2.Controls.Add(this.buttonPoint);
			this.panel2.Controls.Add(this.buttonSelect);
			this.panel2.Controls.Add(this.panelPalleteButton);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";

			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.label2);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";

			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label2, "label2");
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Name = "label2";

			// 
			// buttonPallete
			// 
			this.buttonPallete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(169)))), ((int)(((byte)(245)))));
			resources.ApplyResources(this.buttonPallete, "buttonPallete");
			this.buttonPallete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonPallete.FlatAppearance.BorderSize = 0;
			this.buttonPallete.Name = "buttonPallete";
			this.buttonPallete.UseVisualStyleBackColor = false;
			this.buttonPallete.Click += new System.EventHandler(this.buttonPallete_Click);

			// 
			// buttonDeltaFunc
			// 
			this.buttonDeltaFunc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			resources.ApplyResources(this.buttonDeltaFunc, "buttonDeltaFunc");
			this.buttonDeltaFunc.ForeColor = System.Drawing.Color.White;
			this.buttonDeltaFunc.Name = "buttonDeltaFunc";
			this.buttonDeltaFunc.UseVisualStyleBackColor = false;
			this.buttonDeltaFunc.Click += new System.EventHandler(this.buttonDelta_Click);

			// 
			// buttonLabel
			// 
			this.buttonLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonLabel.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonLabel, "buttonLabel");
			this.buttonLabel.ForeColor = System.Drawing.Color.White;
			this.buttonLabel.Name = "buttonLabel";
			this.toolTip_title.SetToolTip(this.buttonLabel, resources.GetString("buttonLabel.ToolTip"));
			this.buttonLabel.UseVisualStyleBackColor = false;
			this.buttonLabel.Click += new System.EventHandler(this.buttonLabel_Click);

			// 
			// button_polygon
			// 
			this.button_polygon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.button_polygon.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.button_polygon, "button_polygon");
			this.button_polygon.ForeColor = System.Drawing.Color.White;
			this.button_polygon.Name = "button_polygon";
			this.button_polygon.UseVisualStyleBackColor = false;
			this.button_polygon.Click += new System.EventHandler(this.button_polygon_Click);

			// 
			// OutReport
			// 
			this.OutReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.OutReport.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.OutReport, "OutReport");
			this.OutReport.ForeColor = System.Drawing.Color.White;
			this.OutReport.Name = "OutReport";
			this.toolTip_title.SetToolTip(this.OutReport, resources.GetString("OutReport.ToolTip"));
			this.OutReport.UseVisualStyleBackColor = false;
			this.OutReport.Click += new System.EventHandler(this.OutReport_Click);

			// 
			// buttonSavePictureAs
			// 
			this.buttonSavePictureAs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonSavePictureAs.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonSavePictureAs, "buttonSavePictureAs");
			this.buttonSavePictureAs.ForeColor = System.Drawing.Color.White;
			this.buttonSavePictureAs.Name = "buttonSavePictureAs";
			this.toolTip_title.SetToolTip(this.buttonSavePictureAs, resources.GetString("buttonSavePictureAs.ToolTip"));
			this.buttonSavePictureAs.UseVisualStyleBackColor = false;
			this.buttonSavePictureAs.Click += new System.EventHandler(this.buttonSavePictureAs_Click);

			// 
			// buttonZoom
			// 
			this.buttonZoom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonZoom.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonZoom, "buttonZoom");
			this.buttonZoom.ForeColor = System.Drawing.Color.White;
			this.buttonZoom.Name = "buttonZoom";
			this.buttonZoom.UseVisualStyleBackColor = false;
			this.buttonZoom.Click += new System.EventHandler(this.buttonZoom_Click);

			// 
			// buttonRotate
			// 
			this.buttonRotate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonRotate.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonRotate, "buttonRotate");
			this.buttonRotate.ForeColor = System.Drawing.Color.White;
			this.buttonRotate.Name = "buttonRotate";
			this.buttonRotate.UseVisualStyleBackColor = false;
			this.buttonRotate.Click += new System.EventHandler(this.buttonRotate_Click);

			// 
			// buttonRect
			// 
			this.buttonRect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonRect.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonRect, "buttonRect");
			this.buttonRect.ForeColor = System.Drawing.Color.White;
			this.buttonRect.Name = "buttonRect";
			this.toolTip_title.SetToolTip(this.buttonRect, resources.GetString("buttonRect.ToolTip"));
			this.buttonRect.UseVisualStyleBackColor = false;
			this.buttonRect.Click += new System.EventHandler(this.buttonRect_Click);

			// 
			// buttonLine
			// 
			this.buttonLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonLine.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonLine, "buttonLine");
			this.buttonLine.ForeColor = System.Drawing.Color.White;
			this.buttonLine.Name = "buttonLine";
			this.buttonLine.UseVisualStyleBackColor = false;
			this.buttonLine.Click += new System.EventHandler(this.buttonLine_Click);

			// 
			// buttonCircle
			// 
			this.buttonCircle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonCircle.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonCircle, "buttonCircle");
			this.buttonCircle.ForeColor = System.Drawing.Color.White;
			this.buttonCircle.Name = "buttonCircle";
			this.buttonCircle.UseVisualStyleBackColor = false;
			this.buttonCircle.Click += new System.EventHandler(this.buttonElipse_Click);

			// 
			// buttonPoint
			// 
			this.buttonPoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.buttonPoint.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonPoint, "buttonPoint");
			this.buttonPoint.ForeColor = System.Drawing.Color.White;
			this.buttonPoint.Name = "buttonPoint";
			this.buttonPoint.UseVisualStyleBackColor = false;
			this.buttonPoint.Click += new System.EventHandler(this.buttonPoint_Click_1);

			// 
			// buttonSelect
			// 
			this.buttonSelect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			resources.ApplyResources(this.buttonSelect, "buttonSelect");
			this.buttonSelect.ForeColor = System.Drawing.Color.White;
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.UseVisualStyleBackColor = false;
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click_1);

			// 
			// panelPalleteButton
			// 
			resources.ApplyResources(this.panelPalleteButton, "panelPalleteButton");
			this.panelPalleteButton.Name = "panelPalleteButton";

			// 
			// panelTopRight_P
			// 
			resources.ApplyResources(this.panelTopRight_P, "panelTopRight_P");
			this.panelTopRight_P.BackColor = System.Drawing.Color.Black;
			this.panelTopRight_P.Controls.Add(this.panel_msg);
			this.panelTopRight_P.Controls.Add(this.panel_right_box);
			this.panelTopRight_P.Name = "panelTopRight_P";

			// 
			// panel_msg
			// 
			this.panel_msg.Controls.Add(this.panel_measure);
			this.panel_msg.Controls.Add(this.panel_basics_msg);
			resources.ApplyResources(this.panel_msg, "panel_msg");
			this.panel_msg.Name = "panel_msg";

			// 
			// panel_measure
			// 
			resources.ApplyResources(this.panel_measure, "panel_measure");
			this.panel_measure.Controls.Add(this.panelTopRight);
			this.panel_measure.Controls.Add(this.panel_measure_title);
			this.panel_measure.Name = "panel_measure";

			// 
			// panelTopRight
			// 
			resources.ApplyResources(this.panelTopRight, "panelTopRight");
			this.panelTopRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.panelTopRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTopRight.Controls.Add(this.panelDeltaEdit);
			this.panelTopRight.Name = "panelTopRight";
			this.panelTopRight.ClientSizeChanged += new System.EventHandler(this.panelRight_ClientSizeChanged);
			this.panelTopRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisFormTif_MouseUp);

			// 
			// panelDeltaEdit
			// 
			this.panelDeltaEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.panelDeltaEdit.Controls.Add(this.TextBoxReferValue);
			this.panelDeltaEdit.Controls.Add(this.comboBoxP1Value);
			this.panelDeltaEdit.Controls.Add(this.comboBoxP2Value);
			this.panelDeltaEdit.Controls.Add(this.comboBoxP2Name);
			this.panelDeltaEdit.Controls.Add(this.comboBoxP1Name);
			this.panelDeltaEdit.Controls.Add(this.buttonClose);
			resources.ApplyResources(this.panelDeltaEdit, "panelDeltaEdit");
			this.panelDeltaEdit.Name = "panelDeltaEdit";
			this.panelDeltaEdit.VisibleChanged += new System.EventHandler(this.panelDeltaEdit_VisibleChanged);

			// 
			// TextBoxReferValue
			// 
			this.TextBoxReferValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.TextBoxReferValue.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.TextBoxReferValue, "TextBoxReferValue");
			this.TextBoxReferValue.Name = "TextBoxReferValue";
			this.TextBoxReferValue.TextChanged += new System.EventHandler(this.TextBoxReferValue_TextChanged);

			// 
			// comboBoxP1Value
			// 
			this.comboBoxP1Value.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.comboBoxP1Value.ForeColor = System.Drawing.Color.White;
			this.comboBoxP1Value.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxP1Value, "comboBoxP1Value");
			this.comboBoxP1Value.Name = "comboBoxP1Value";

			// 
			// comboBoxP2Value
			// 
			this.comboBoxP2Value.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.comboBoxP2Value.ForeColor = System.Drawing.Color.White;
			this.comboBoxP2Value.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxP2Value, "comboBoxP2Value");
			this.comboBoxP2Value.Name = "comboBoxP2Value";

			// 
			// comboBoxP2Name
			// 
			this.comboBoxP2Name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.comboBoxP2Name.ForeColor = System.Drawing.Color.White;
			this.comboBoxP2Name.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxP2Name, "comboBoxP2Name");
			this.comboBoxP2Name.Name = "comboBoxP2Name";
			this.comboBoxP2Name.SelectedValueChanged += new System.EventHandler(this.comboBoxP2Name_SelectedValueChanged);

			// 
			// comboBoxP1Name
			// 
			this.comboBoxP1Name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.comboBoxP1Name.ForeColor = System.Drawing.Color.White;
			this.comboBoxP1Name.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxP1Name, "comboBoxP1Name");
			this.comboBoxP1Name.Name = "comboBoxP1Name";
			this.comboBoxP1Name.SelectedValueChanged += new System.EventHandler(this.comboBoxP1Name_SelectedValueChanged);

			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.FlatAppearance.BorderSize = 0;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

			// 
			// panel_measure_title
			// 
			this.panel_measure_title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			resources.ApplyResources(this.panel_measure_title, "panel_measure_title");
			this.panel_measure_title.Controls.Add(this.label_temp_unit);
			this.panel_measure_title.Controls.Add(this.label1);
			this.panel_measure_title.Name = "panel_measure_title";

			// 
			// label_temp_unit
			// 
			resources.ApplyResources(this.label_temp_unit, "label_temp_unit");
			this.label_temp_unit.BackColor = System.Drawing.Color.Transparent;
			this.label_temp_unit.ForeColor = System.Drawing.Color.White;
			this.label_temp_unit.Name = "label_temp_unit";

			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Name = "label1";

			// 
			// panel_basics_msg
			// 
			this.panel_basics_msg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			resources.ApplyResources(this.panel_basics_msg, "panel_basics_msg");
			this.panel_basics_msg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_basics_msg.Controls.Add(this.label_basics_12_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_12);
			this.panel_basics_msg.Controls.Add(this.label_basics_10_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_10);
			this.panel_basics_msg.Controls.Add(this.label_basics_11_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_11);
			this.panel_basics_msg.Controls.Add(this.label_basics_9_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_9);
			this.panel_basics_msg.Controls.Add(this.label_basics_8_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_8);
			this.panel_basics_msg.Controls.Add(this.label_basics_7_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_6_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_7);
			this.panel_basics_msg.Controls.Add(this.label_basics_5_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_6);
			this.panel_basics_msg.Controls.Add(this.label_basics_4_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_5);
			this.panel_basics_msg.Controls.Add(this.label_basics_3_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_4);
			this.panel_basics_msg.Controls.Add(this.label_basics_2_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_3);
			this.panel_basics_msg.Controls.Add(this.label_basics_1_1);
			this.panel_basics_msg.Controls.Add(this.label_basics_2);
			this.panel_basics_msg.Controls.Add(this.label_basics_1);
			this.panel_basics_msg.Controls.Add(this.panel_basics_title);
			this.panel_basics_msg.Name = "panel_basics_msg";

			// 
			// label_basics_12_1
			// 
			this.label_basics_12_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_12_1, "label_basics_12_1");
			this.label_basics_12_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_12_1.Name = "label_basics_12_1";

			// 
			// label_basics_12
			// 
			this.label_basics_12.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_12, "label_basics_12");
			this.label_basics_12.ForeColor = System.Drawing.Color.White;
			this.label_basics_12.Name = "label_basics_12";

			// 
			// label_basics_10_1
			// 
			this.label_basics_10_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_10_1, "label_basics_10_1");
			this.label_basics_10_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_10_1.Name = "label_basics_10_1";

			// 
			// label_basics_10
			// 
			this.label_basics_10.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_10, "label_basics_10");
			this.label_basics_10.ForeColor = System.Drawing.Color.White;
			this.label_basics_10.Name = "label_basics_10";

			// 
			// label_basics_11_1
			// 
			this.label_basics_11_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_11_1, "label_basics_11_1");
			this.label_basics_11_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_11_1.Name = "label_basics_11_1";

			// 
			// label_basics_11
			// 
			this.label_basics_11.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_11, "label_basics_11");
			this.label_basics_11.ForeColor = System.Drawing.Color.White;
			this.label_basics_11.Name = "label_basics_11";

			// 
			// label_basics_9_1
			// 
			this.label_basics_9_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_9_1, "label_basics_9_1");
			this.label_basics_9_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_9_1.Name = "label_basics_9_1";

			// 
			// label_basics_9
			// 
			this.label_basics_9.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_9, "label_basics_9");
			this.label_basics_9.ForeColor = System.Drawing.Color.White;
			this.label_basics_9.Name = "label_basics_9";

			// 
			// label_basics_8_1
			// 
			this.label_basics_8_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_8_1, "label_basics_8_1");
			this.label_basics_8_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_8_1.Name = "label_basics_8_1";

			// 
			// label_basics_8
			// 
			this.label_basics_8.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_8, "label_basics_8");
			this.label_basics_8.ForeColor = System.Drawing.Color.White;
			this.label_basics_8.Name = "label_basics_8";
			this.label_basics_8.Click += new System.EventHandler(this.label_basics_8_Click);

			// 
			// label_basics_7_1
			// 
			this.label_basics_7_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_7_1, "label_basics_7_1");
			this.label_basics_7_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_7_1.Name = "label_basics_7_1";

			// 
			// label_basics_6_1
			// 
			this.label_basics_6_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_6_1, "label_basics_6_1");
			this.label_basics_6_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_6_1.Name = "label_basics_6_1";

			// 
			// label_basics_7
			// 
			this.label_basics_7.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_7, "label_basics_7");
			this.label_basics_7.ForeColor = System.Drawing.Color.White;
			this.label_basics_7.Name = "label_basics_7";

			// 
			// label_basics_5_1
			// 
			this.label_basics_5_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_5_1, "label_basics_5_1");
			this.label_basics_5_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_5_1.Name = "label_basics_5_1";

			// 
			// label_basics_6
			// 
			this.label_basics_6.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_6, "label_basics_6");
			this.label_basics_6.ForeColor = System.Drawing.Color.White;
			this.label_basics_6.Name = "label_basics_6";

			// 
			// label_basics_4_1
			// 
			this.label_basics_4_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_4_1, "label_basics_4_1");
			this.label_basics_4_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_4_1.Name = "label_basics_4_1";

			// 
			// label_basics_5
			// 
			this.label_basics_5.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_5, "label_basics_5");
			this.label_basics_5.ForeColor = System.Drawing.Color.White;
			this.label_basics_5.Name = "label_basics_5";

			// 
			// label_basics_3_1
			// 
			this.label_basics_3_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_3_1, "label_basics_3_1");
			this.label_basics_3_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_3_1.Name = "label_basics_3_1";

			// 
			// label_basics_4
			// 
			this.label_basics_4.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_4, "label_basics_4");
			this.label_basics_4.ForeColor = System.Drawing.Color.White;
			this.label_basics_4.Name = "label_basics_4";
			this.toolTip_title.SetToolTip(this.label_basics_4, resources.GetString("label_basics_4.ToolTip"));

			// 
			// label_basics_2_1
			// 
			this.label_basics_2_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_2_1, "label_basics_2_1");
			this.label_basics_2_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_2_1.Name = "label_basics_2_1";

			// 
			// label_basics_3
			// 
			this.label_basics_3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_3, "label_basics_3");
			this.label_basics_3.ForeColor = System.Drawing.Color.White;
			this.label_basics_3.Name = "label_basics_3";

			// 
			// label_basics_1_1
			// 
			this.label_basics_1_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_1_1, "label_basics_1_1");
			this.label_basics_1_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_1_1.Name = "label_basics_1_1";

			// 
			// label_basics_2
			// 
			this.label_basics_2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_2, "label_basics_2");
			this.label_basics_2.ForeColor = System.Drawing.Color.White;
			this.label_basics_2.Name = "label_basics_2";

			// 
			// label_basics_1
			// 
			this.label_basics_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_1, "label_basics_1");
			this.label_basics_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_1.Name = "label_basics_1";

			// 
			// panel_basics_title
			// 
			this.panel_basics_title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			resources.ApplyResources(this.panel_basics_title, "panel_basics_title");
			this.panel_basics_title.Controls.Add(this.label_basics_title);
			this.panel_basics_title.Name = "panel_basics_title";

			// 
			// label_basics_title
			// 
			resources.ApplyResources(this.label_basics_title, "label_basics_title");
			this.label_basics_title.BackColor = System.Drawing.Color.Transparent;
			this.label_basics_title.ForeColor = System.Drawing.Color.White;
			this.label_basics_title.Name = "label_basics_title";

			// 
			// panel_right_box
			// 
			this.panel_right_box.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			resources.ApplyResources(this.panel_right_box, "panel_right_box");
			this.panel_right_box.Name = "panel_right_box";
			this.panel_right_box.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisFormTif_MouseDown);
			this.panel_right_box.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisFormTif_MouseMove);

			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.panelTop.Controls.Add(this.panel_left);
			this.panelTop.Controls.Add(this.panelTopRight_P);
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Name = "panelTop";

			// 
			// panel_left
			// 
			this.panel_left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.panel_left.Controls.Add(this.panel_fill);
			this.panel_left.Controls.Add(this.panel_top);
			resources.ApplyResources(this.panel_left, "panel_left");
			this.panel_left.Name = "panel_left";

			// 
			// panel_fill
			// 
			this.panel_fill.Controls.Add(this.panelTopMiddle);
			this.panel_fill.Controls.Add(this.panelTopLeft);
			resources.ApplyResources(this.panel_fill, "panel_fill");
			this.panel_fill.Name = "panel_fill";

			// 
			// panelTopMiddle
			// 
			resources.ApplyResources(this.panelTopMiddle, "panelTopMiddle");
			this.panelTopMiddle.BackColor = System.Drawing.Color.Black;
			this.panelTopMiddle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTopMiddle.Controls.Add(this.panelTopMiddleTop);
			this.panelTopMiddle.Controls.Add(this.panelSlider);
			this.panelTopMiddle.Name = "panelTopMiddle";

			// 
			// panelTopMiddleTop
			// 
			this.panelTopMiddleTop.Controls.Add(this.panelPicture);
			this.panelTopMiddleTop.Controls.Add(this.panelPallete);
			resources.ApplyResources(this.panelTopMiddleTop, "panelTopMiddleTop");
			this.panelTopMiddleTop.Name = "panelTopMiddleTop";

			// 
			// panelPicture
			// 
			this.panelPicture.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.panelPicture.Controls.Add(this.pureLabelEdit);
			this.panelPicture.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.panelPicture, "panelPicture");
			this.panelPicture.Name = "panelPicture";
			this.panelPicture.ClientSizeChanged += new System.EventHandler(this.panelPicture_ClientSizeChanged);
			this.panelPicture.Click += new System.EventHandler(this.buttonRect_Click);

			// 
			// pureLabelEdit
			// 
			resources.ApplyResources(this.pureLabelEdit, "pureLabelEdit");
			this.pureLabelEdit.Name = "pureLabelEdit";
			this.pureLabelEdit.AfterOK += new System.EventHandler(this.pureLabelControl1_AfterOK);
			this.pureLabelEdit.AfterCancel += new System.EventHandler(this.pureLabelControl1_AfterCancel);

			// 
			// panelPallete
			// 
			this.panelPallete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.panelPallete.Controls.Add(this.panel3);
			this.panelPallete.Controls.Add(this.textBoxSpanMinNow);
			this.panelPallete.Controls.Add(this.textBoxSpanMaxNow);
			resources.ApplyResources(this.panelPallete, "panelPallete");
			this.panelPallete.Name = "panelPallete";

			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.pictureBoxPaletteStand);
			this.panel3.Controls.Add(this.textBox2);
			this.panel3.Controls.Add(this.textBox1);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";

			// 
			// pictureBoxPaletteStand
			// 
			this.pictureBoxPaletteStand.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pictureBoxPaletteStand, "pictureBoxPaletteStand");
			this.pictureBoxPaletteStand.Name = "pictureBoxPaletteStand";
			this.pictureBoxPaletteStand.TabStop = false;

			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";

			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";

			// 
			// textBoxSpanMinNow
			// 
			this.textBoxSpanMinNow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.textBoxSpanMinNow.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBoxSpanMinNow, "textBoxSpanMinNow");
			this.textBoxSpanMinNow.ForeColor = System.Drawing.Color.White;
			this.textBoxSpanMinNow.Name = "textBoxSpanMinNow";
			this.textBoxSpanMinNow.ReadOnly = true;

			// 
			// textBoxSpanMaxNow
			// 
			this.textBoxSpanMaxNow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.textBoxSpanMaxNow.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBoxSpanMaxNow, "textBoxSpanMaxNow");
			this.textBoxSpanMaxNow.ForeColor = System.Drawing.Color.White;
			this.textBoxSpanMaxNow.Name = "textBoxSpanMaxNow";
			this.textBoxSpanMaxNow.ReadOnly = true;

			// 
			// panelSlider
			// 
			this.panelSlider.BackColor = System.Drawing.Color.Black;
			this.panelSlider.Controls.Add(this.buttonAutoSpan);
			resources.ApplyResources(this.panelSlider, "panelSlider");
			this.panelSlider.Name = "panelSlider";

			// 
			// buttonAutoSpan
			// 
			this.buttonAutoSpan.BackColor = System.Drawing.Color.DarkTurquoise;
			this.buttonAutoSpan.ButtonImage = null;
			resources.ApplyResources(this.buttonAutoSpan, "buttonAutoSpan");
			this.buttonAutoSpan.ForeColor = System.Drawing.Color.White;
			this.buttonAutoSpan.Name = "buttonAutoSpan";
			this.buttonAutoSpan.UseVisualStyleBackColor = true;
			this.buttonAutoSpan.Click += new System.EventHandler(this.buttonAutoSpan_Click);

			// 
			// panel_top
			// 
			this.panel_top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.panel_top.Controls.Add(this.panel_tif);
			resources.ApplyResources(this.panel_top, "panel_top");
			this.panel_top.Name = "panel_top";

			// 
			// panel_tif
			// 
			this.panel_tif.BackColor = System.Drawing.Color.Transparent;
			this.panel_tif.Controls.Add(this.panel_shoot);
			this.panel_tif.Controls.Add(this.panel_vi);
			this.panel_tif.Controls.Add(this.panel_ir);
			this.panel_tif.Controls.Add(this.panel_margin);
			this.panel_tif.Controls.Add(this.panel_pip);
			this.panel_tif.Controls.Add(this.panel_fuse);
			resources.ApplyResources(this.panel_tif, "panel_tif");
			this.panel_tif.Name = "panel_tif";

			// 
			// panel_shoot
			// 
			this.panel_shoot.Controls.Add(this.label_shoot);
			this.panel_shoot.Controls.Add(this.pictureBox_shoot);
			resources.ApplyResources(this.panel_shoot, "panel_shoot");
			this.panel_shoot.Name = "panel_shoot";

			// 
			// label_shoot
			// 
			resources.ApplyResources(this.label_shoot, "label_shoot");
			this.label_shoot.ForeColor = System.Drawing.Color.White;
			this.label_shoot.Name = "label_shoot";
			this.label_shoot.Click += new System.EventHandler(this.pictureBox_shoot_Click);

			// 
			// pictureBox_shoot
			// 
			resources.ApplyResources(this.pictureBox_shoot, "pictureBox_shoot");
			this.pictureBox_shoot.Name = "pictureBox_shoot";
			this.pictureBox_shoot.TabStop = false;
			this.pictureBox_shoot.Click += new System.EventHandler(this.pictureBox_shoot_Click);

			// 
			// panel_vi
			// 
			this.panel_vi.Controls.Add(this.label_vi);
			this.panel_vi.Controls.Add(this.pictureBox_tif_vi);
			resources.ApplyResources(this.panel_vi, "panel_vi");
			this.panel_vi.Name = "panel_vi";

			// 
			// label_vi
			// 
			resources.ApplyResources(this.label_vi, "label_vi");
			this.label_vi.ForeColor = System.Drawing.Color.White;
			this.label_vi.Name = "label_vi";
			this.label_vi.Click += new System.EventHandler(this.button_vi_Click);

			// 
			// pictureBox_tif_vi
			// 
			resources.ApplyResources(this.pictureBox_tif_vi, "pictureBox_tif_vi");
			this.pictureBox_tif_vi.Name = "pictureBox_tif_vi";
			this.pictureBox_tif_vi.TabStop = false;
			this.pictureBox_tif_vi.Click += new System.EventHandler(this.button_vi_Click);

			// 
			// panel_ir
			// 
			this.panel_ir.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(144)))), ((int)(((byte)(144)))));
			this.panel_ir.Controls.Add(this.label_ir);
			this.panel_ir.Controls.Add(this.pictureBox_tif_ir);
			resources.ApplyResources(this.panel_ir, "panel_ir");
			this.panel_ir.Name = "panel_ir";

			// 
			// label_ir
			// 
			resources.ApplyResources(this.label_ir, "label_ir");
			this.label_ir.ForeColor = System.Drawing.Color.White;
			this.label_ir.Name = "label_ir";
			this.label_ir.Click += new System.EventHandler(this.button_ir_Click);

			// 
			// pictureBox_tif_ir
			// 
			resources.ApplyResources(this.pictureBox_tif_ir, "pictureBox_tif_ir");
			this.pictureBox_tif_ir.Name = "pictureBox_tif_ir";
			this.pictureBox_tif_ir.TabStop = false;
			this.pictureBox_tif_ir.Click += new System.EventHandler(this.button_ir_Click);

			// 
			// panel_margin
			// 
			this.panel_margin.Controls.Add(this.label_margin);
			this.panel_margin.Controls.Add(this.pictureBox_margin);
			resources.ApplyResources(this.panel_margin, "panel_margin");
			this.panel_margin.Name = "panel_margin";

			// 
			// label_margin
			// 
			resources.ApplyResources(this.label_margin, "label_margin");
			this.label_margin.ForeColor = System.Drawing.Color.White;
			this.label_margin.Name = "label_margin";
			this.label_margin.Click += new System.EventHandler(this.label_margin_Click);

			// 
			// pictureBox_margin
			// 
			resources.ApplyResources(this.pictureBox_margin, "pictureBox_margin");
			this.pictureBox_margin.Name = "pictureBox_margin";
			this.pictureBox_margin.TabStop = false;

			// 
			// panel_pip
			// 
			this.panel_pip.Controls.Add(this.label_pip);
			this.panel_pip.Controls.Add(this.pictureBox_pip);
			resources.ApplyResources(this.panel_pip, "panel_pip");
			this.panel_pip.Name = "panel_pip";

			// 
			// label_pip
			// 
			resources.ApplyResources(this.label_pip, "label_pip");
			this.label_pip.ForeColor = System.Drawing.Color.White;
			this.label_pip.Name = "label_pip";
			this.label_pip.Click += new System.EventHandler(this.label_pip_Click);

			// 
			// pictureBox_pip
			// 
			resources.ApplyResources(this.pictureBox_pip, "pictureBox_pip");
			this.pictureBox_pip.Name = "pictureBox_pip";
			this.pictureBox_pip.TabStop = false;

			// 
			// panel_fuse
			// 
			this.panel_fuse.Controls.Add(this.label_fuse);
			this.panel_fuse.Controls.Add(this.pictureBox_fuse);
			resources.ApplyResources(this.panel_fuse, "panel_fuse");
			this.panel_fuse.Name = "panel_fuse";

			// 
			// label_fuse
			// 
			resources.ApplyResources(this.label_fuse, "label_fuse");
			this.label_fuse.ForeColor = System.Drawing.Color.White;
			this.label_fuse.Name = "label_fuse";
			this.label_fuse.Click += new System.EventHandler(this.label_fuse_Click);

			// 
			// pictureBox_fuse
			// 
			resources.ApplyResources(this.pictureBox_fuse, "pictureBox_fuse");
			this.pictureBox_fuse.Name = "pictureBox_fuse";
			this.pictureBox_fuse.TabStop = false;

			// 
			// timerDeltaEditClose
			// 
			this.timerDeltaEditClose.Interval = 5000;
			this.timerDeltaEditClose.Tick += new System.EventHandler(this.timerDeltaEditClose_Tick);

			// 
			// MenuStripOutPic
			// 
			this.MenuStripOutPic.Name = "MenuStripOutPic";
			resources.ApplyResources(this.MenuStripOutPic, "MenuStripOutPic");

			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "pallete0.bmp");
			this.imageList1.Images.SetKeyName(1, "pallete1.bmp");
			this.imageList1.Images.SetKeyName(2, "pallete2.bmp");
			this.imageList1.Images.SetKeyName(3, "pallete3.bmp");
			this.imageList1.Images.SetKeyName(4, "pallete4.bmp");
			this.imageList1.Images.SetKeyName(5, "pallete5.bmp");
			this.imageList1.Images.SetKeyName(6, "pallete6.bmp");
			this.imageList1.Images.SetKeyName(7, "pallete7.bmp");

			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			this.panel1.Controls.Add(this.panel6);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.reportMsg);
			this.panel1.Controls.Add(this.labelFileName);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDoubleClick);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
			this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);

			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.Transparent;
			this.panel6.Controls.Add(this.panel_form_close);
			this.panel6.Controls.Add(this.panel_form_max);
			this.panel6.Controls.Add(this.panel_form_min);
			resources.ApplyResources(this.panel6, "panel6");
			this.panel6.Name = "panel6";

			// 
			// panel_form_close
			// 
			this.panel_form_close.BackgroundImage = global::IRAnalysis.Properties.Resources.from_close_e;
			resources.ApplyResources(this.panel_form_close, "panel_form_close");
			this.panel_form_close.Name = "panel_form_close";
			this.panel_form_close.Click += new System.EventHandler(this.buttonCloseForm_Click);
			this.panel_form_close.MouseEnter += new System.EventHandler(this.panel_form_close_MouseEnter);
			this.panel_form_close.MouseLeave += new System.EventHandler(this.panel_form_close_MouseLeave);

			// 
			// panel_form_max
			// 
			this.panel_form_max.BackgroundImage = global::IRAnalysis.Properties.Resources.form_Max_e;
			resources.ApplyResources(this.panel_form_max, "panel_form_max");
			this.panel_form_max.Name = "panel_form_max";
			this.panel_form_max.Click += new System.EventHandler(this.buttonFormMax_Click);
			this.panel_form_max.MouseEnter += new System.EventHandler(this.panel_form_max_MouseEnter);
			this.panel_form_max.MouseLeave += new System.EventHandler(this.panel_form_max_MouseLeave);

			// 
			// panel_form_min
			// 
			this.panel_form_min.BackgroundImage = global::IRAnalysis.Properties.Resources.from_min_e;
			resources.ApplyResources(this.panel_form_min, "panel_form_min");
			this.panel_form_min.Name = "panel_form_min";
			this.panel_form_min.Click += new System.EventHandler(this.buttonFormMin_Click);
			this.panel_form_min.MouseEnter += new System.EventHandler(this.panel_form_min_MouseEnter);
			this.panel_form_min.MouseLeave += new System.EventHandler(this.panel_form_min_MouseLeave);

			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Transparent;
			this.panel4.BackgroundImage = global::IRAnalysis.Properties.Resources.Logo;
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";

			// 
			// reportMsg
			// 
			resources.ApplyResources(this.reportMsg, "reportMsg");
			this.reportMsg.BackColor = System.Drawing.Color.Transparent;
			this.reportMsg.ForeColor = System.Drawing.Color.Transparent;
			this.reportMsg.Name = "reportMsg";

			// 
			// labelFileName
			// 
			resources.ApplyResources(this.labelFileName, "labelFileName");
			this.labelFileName.BackColor = System.Drawing.Color.Transparent;
			this.labelFileName.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.labelFileName.Name = "labelFileName";

			// 
			// contextMenuStripRotate
			// 
			this.contextMenuStripRotate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.contextMenuStripRotate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripMenuItemRotate90,
			this.ToolStripMenuItemFlipRightLeft,
			this.ToolStripMenuItemFlipUpDown});
			this.contextMenuStripRotate.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStripRotate, "contextMenuStripRotate");

			// 
			// ToolStripMenuItemRotate90
			// 
			this.ToolStripMenuItemRotate90.BackgroundImage = global::IRAnalysis.Properties.Resources.back_color_25;
			resources.ApplyResources(this.ToolStripMenuItemRotate90, "ToolStripMenuItemRotate90");
			this.ToolStripMenuItemRotate90.ForeColor = System.Drawing.Color.White;
			this.ToolStripMenuItemRotate90.Name = "ToolStripMenuItemRotate90";
			this.ToolStripMenuItemRotate90.Click += new System.EventHandler(this.MenuItemRotate90_Click);

			// 
			// ToolStripMenuItemFlipRightLeft
			// 
			this.ToolStripMenuItemFlipRightLeft.BackColor = System.Drawing.Color.Transparent;
			this.ToolStripMenuItemFlipRightLeft.BackgroundImage = global::IRAnalysis.Properties.Resources.back_color_25;
			resources.ApplyResources(this.ToolStripMenuItemFlipRightLeft, "ToolStripMenuItemFlipRightLeft");
			this.ToolStripMenuItemFlipRightLeft.ForeColor = System.Drawing.Color.White;
			this.ToolStripMenuItemFlipRightLeft.Name = "ToolStripMenuItemFlipRightLeft";
			this.ToolStripMenuItemFlipRightLeft.Click += new System.EventHandler(this.MenuItemFlipX_Click);

			// 
			// ToolStripMenuItemFlipUpDown
			// 
			this.ToolStripMenuItemFlipUpDown.BackgroundImage = global::IRAnalysis.Properties.Resources.back_color_25;
			resources.ApplyResources(this.ToolStripMenuItemFlipUpDown, "ToolStripMenuItemFlipUpDown");
			this.ToolStripMenuItemFlipUpDown.ForeColor = System.Drawing.Color.White;
			this.ToolStripMenuItemFlipUpDown.Name = "ToolStripMenuItemFlipUpDown";
			this.ToolStripMenuItemFlipUpDown.Click += new System.EventHandler(this.MenuItemFlipY_Click);

			// 
			// contextMenuStripZoom
			// 
			this.contextMenuStripZoom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
			this.contextMenuStripZoom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.originally_ToolStripMenuItem,
			this.adapt_ToolStripMenuItem});
			this.contextMenuStripZoom.Name = "contextMenuStrip2";
			resources.ApplyResources(this.contextMenuStripZoom, "contextMenuStripZoom");

			// 
			// originally_ToolStripMenuItem
			// 
			this.originally_ToolStripMenuItem.BackgroundImage = global::IRAnalysis.Properties.Resources.back_color_25;
			resources.ApplyResources(this.originally_ToolStripMenuItem, "originally_ToolStripMenuItem");
			this.originally_ToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.originally_ToolStripMenuItem.Name = "originally_ToolStripMenuItem";
			this.originally_ToolStripMenuItem.Click += new System.EventHandler(this.MenuItemZoomSource_Click);

			// 
			// adapt_ToolStripMenuItem
			// 
			this.adapt_ToolStripMenuItem.BackgroundImage = global::IRAnalysis.Properties.Resources.back_color_25;
			resources.ApplyResources(this.adapt_ToolStripMenuItem, "adapt_ToolStripMenuItem");
			this.adapt_ToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.adapt_ToolStripMenuItem.Name = "adapt_ToolStripMenuItem";
			this.adapt_ToolStripMenuItem.Click += new System.EventHandler(this.MenuItemZoomScreen_Click);

			// 
			// contextMenuPallete
			// 
			this.contextMenuPallete.ImageScalingSize = new System.Drawing.Size(25, 25);
			this.contextMenuPallete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem2,
			this.toolStripMenuItem3,
			this.toolStripMenuItem4,
			this.toolStripMenuItem5,
			this.toolStripMenuItem6,
			this.toolStripMenuItem7,
			this.toolStripMenuItem8,
			this.toolStripMenuItem9});
			this.contextMenuPallete.Name = "contextMenuStrip3";
			resources.ApplyResources(this.contextMenuPallete, "contextMenuPallete");

			// 
			// toolStripMenuItem2
			// 
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			this.toolStripMenuItem2.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem2.Image = global::IRAnalysis.Properties.Resources.tif_pallet_tyrian;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Tag = "0";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// toolStripMenuItem3
			// 
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			this.toolStripMenuItem3.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem3.Image = global::IRAnalysis.Properties.Resources.tif_pallet_white;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Tag = "1";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// toolStripMenuItem4
			// 
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			this.toolStripMenuItem4.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem4.Image = global::IRAnalysis.Properties.Resources.tif_pallet_black;
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Tag = "2";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// toolStripMenuItem5
			// 
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			this.toolStripMenuItem5.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem5.Checked = true;
			this.toolStripMenuItem5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem5.Image = global::IRAnalysis.Properties.Resources.tif_pallet_spectra;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Tag = "3";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// toolStripMenuItem6
			// 
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			this.toolStripMenuItem6.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem6.Image = global::IRAnalysis.Properties.Resources.tif_pallet_coolcool;
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Tag = "4";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// toolStripMenuItem7
			// 
			resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
			this.toolStripMenuItem7.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem7.Image = global::IRAnalysis.Properties.Resources.tif_pallet_iron;
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Tag = "5";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// toolStripMenuItem8
			// 
			resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
			this.toolStripMenuItem8.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem8.Image = global::IRAnalysis.Properties.Resources.tif_pallet_hottest;
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Tag = "6";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// toolStripMenuItem9
			// 
			resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
			this.toolStripMenuItem9.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem9.Image = global::IRAnalysis.Properties.Resources.tif_pallet_coldest;
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Tag = "7";
			this.toolStripMenuItem9.Click += new System.EventHandler(this.MenuItemColorPallete_Click);

			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");

			// 
			// panel_bottom
			// 
			this.panel_bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
			resources.ApplyResources(this.panel_bottom, "panel_bottom");
			this.panel_bottom.Name = "panel_bottom";
			this.panel_bottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisFormTif_MouseDown);
			this.panel_bottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisFormTif_MouseMove);

			// 
			// IRAnalysisFormTif
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel_bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IRAnalysisFormTif";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Tag = "9999";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IRAnalysisForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IRAnalysisFormTif_FormClosed);
			this.Load += new System.EventHandler(this.IRAnalysisFormTif_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisFormTif_MouseUp);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panelTopLeft.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panelTopRight_P.ResumeLayout(false);
			this.panel_msg.ResumeLayout(false);
			this.panel_measure.ResumeLayout(false);
			this.panelTopRight.ResumeLayout(false);
			this.panelDeltaEdit.ResumeLayout(false);
			this.panelDeltaEdit.PerformLayout();
			this.panel_measure_title.ResumeLayout(false);
			this.panel_measure_title.PerformLayout();
			this.panel_basics_msg.ResumeLayout(false);
			this.panel_basics_title.ResumeLayout(false);
			this.panel_basics_title.PerformLayout();
			this.panelTop.ResumeLayout(false);
			this.panel_left.ResumeLayout(false);
			this.panel_fill.ResumeLayout(false);
			this.panelTopMiddle.ResumeLayout(false);
			this.panelTopMiddleTop.ResumeLayout(false);
			this.panelPicture.ResumeLayout(false);
			this.panelPallete.ResumeLayout(false);
			this.panelPallete.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPaletteStand)).EndInit();
			this.panelSlider.ResumeLayout(false);
			this.panel_top.ResumeLayout(false);
			this.panel_tif.ResumeLayout(false);
			this.panel_shoot.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_shoot)).EndInit();
			this.panel_vi.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_tif_vi)).EndInit();
			this.panel_ir.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_tif_ir)).EndInit();
			this.panel_margin.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_margin)).EndInit();
			this.panel_pip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_pip)).EndInit();
			this.panel_fuse.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_fuse)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel6.ResumeLayout(false);
			this.contextMenuStripRotate.ResumeLayout(false);
			this.contextMenuStripZoom.ResumeLayout(false);
			this.contextMenuPallete.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
