using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data;
using System.Resources;

using AnalysisSDKAdapter;
using TiffextDll;

namespace IRAnalysis
{
	public partial class IRAnalysisForm:AnalysisForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IRAnalysisForm));

			this.pictureBox1 = new System.Windows.Forms.PictureBox();

			this.panelTopLeft = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();

			this.panel4 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			
			this.OutReport = new System.Windows.Forms.Button();
			this.buttonSavePictureAs = new System.Windows.Forms.Button();
			this.button_polygon = new System.Windows.Forms.Button();
			this.buttonZoom = new System.Windows.Forms.Button();
			this.buttonRotate = new System.Windows.Forms.Button();
			this.buttonLabel = new System.Windows.Forms.Button();
			this.buttonDeltaFunc = new System.Windows.Forms.Button();
			this.buttonRect = new System.Windows.Forms.Button();
			this.buttonLine = new System.Windows.Forms.Button();
			this.buttonCircle = new System.Windows.Forms.Button();
			this.buttonPoint = new System.Windows.Forms.Button();
			this.buttonSelect = new System.Windows.Forms.Button();
			this.panelPalleteButton = new System.Windows.Forms.Panel();
			this.buttonPallete = new System.Windows.Forms.Button();
			this.button5 = new RoundButton();
			this.button4 = new RoundButton();
			this.panelTopRight_p = new System.Windows.Forms.Panel();
			this.panel_msg_panel = new System.Windows.Forms.Panel();
			this.panel_measure = new System.Windows.Forms.Panel();
			this.panelTopRight = new System.Windows.Forms.Panel();
			
		
			this.panelDeltaEdit = new System.Windows.Forms.Panel();
			//第一个比较项集
			this.TextBoxReferValue = new System.Windows.Forms.TextBox();
			this.comboBoxP1Value = new System.Windows.Forms.ComboBox();
			this.comboBoxP2Value = new System.Windows.Forms.ComboBox();
			this.comboBoxP2Name = new System.Windows.Forms.ComboBox();
			this.comboBoxP1Name = new System.Windows.Forms.ComboBox();
			this.buttonClose = new System.Windows.Forms.Button();

			this.panel_measure_title = new System.Windows.Forms.Panel();
			this.label_temp_unit = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();

			this.panel_basice_msg = new System.Windows.Forms.Panel();
			this.label_basics_1_1 = new System.Windows.Forms.Label();
			this.label_basics_2_1 = new System.Windows.Forms.Label();
			this.label_basics_1 = new System.Windows.Forms.Label();
			this.label_basics_3_1 = new System.Windows.Forms.Label();
			this.label_basics_2 = new System.Windows.Forms.Label();
			this.label_basics_4_1 = new System.Windows.Forms.Label();
			this.label_basics_3 = new System.Windows.Forms.Label();
			this.label_basics_5_1 = new System.Windows.Forms.Label();
			this.label_basics_4 = new System.Windows.Forms.Label();
			this.label_basics_6_1 = new System.Windows.Forms.Label();
			this.label_basics_5 = new System.Windows.Forms.Label();
			this.label_basics_7_1 = new System.Windows.Forms.Label();
			this.label_basics_6 = new System.Windows.Forms.Label();
			this.label_basics_8_1 = new System.Windows.Forms.Label();
			this.label_basics_7 = new System.Windows.Forms.Label();
			this.label_basics_9_1 = new System.Windows.Forms.Label();
			this.label_basics_8 = new System.Windows.Forms.Label();
			this.label_basics_10_1 = new System.Windows.Forms.Label();
			this.label_basics_9 = new System.Windows.Forms.Label();
			this.label_basics_11_1 = new System.Windows.Forms.Label();
			this.label_basics_10 = new System.Windows.Forms.Label();
			this.label_basics_12_1 = new System.Windows.Forms.Label();
			this.label_basics_11 = new System.Windows.Forms.Label();
			this.label_basics_12 = new System.Windows.Forms.Label();

			this.panel_basice_title = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();

			this.panel_right = new System.Windows.Forms.Panel();
			
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelTopMiddle = new System.Windows.Forms.Panel();

			this.panelTopMiddleTop = new System.Windows.Forms.Panel();
			this.panelPicture = new System.Windows.Forms.Panel();

			this.pureLabelEdit = new PureLabelEdit ();

			this.panelPallete = new System.Windows.Forms.Panel();
			this.pictureBoxPaletteStand = new System.Windows.Forms.PictureBox();
			this.textBoxSpanMinNow = new System.Windows.Forms.TextBox();
			this.textBoxSpanMaxNow = new System.Windows.Forms.TextBox();

			this.panelSlider = new System.Windows.Forms.Panel();
			this.buttonAutoSpan = new System.Windows.Forms.Button();

			this.timerDeltaEditClose = new System.Windows.Forms.Timer(this.components);
	
			this.MenuStripOutPic = new System.Windows.Forms.ContextMenuStrip(this.components);
		
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		
			
			this.panel1 = new System.Windows.Forms.Panel();

			this.panel5 = new System.Windows.Forms.Panel();
			this.panel_form_close = new System.Windows.Forms.Panel();
			this.panel_form_max = new System.Windows.Forms.Panel();
			this.panel_form_min = new System.Windows.Forms.Panel();

			this.panel3 = new System.Windows.Forms.Panel();
			this.reportMsg = new System.Windows.Forms.Label();
			this.labelFileName = new System.Windows.Forms.Label();
			
			
			this.contextMenuStripRotate = new System.Windows.Forms.ContextMenuStrip(this.components);
			
			this.ToolStripMenuItemRotate90 = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemFlipRightLeft=new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemFlipUpDown=new System.Windows.Forms.ToolStripMenuItem();
			
			this.contextMenuStripZoom = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.originally_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.adapt_ToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
			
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
			this.panel4.SuspendLayout();
			this.panelPalleteButton.SuspendLayout();
			this.panelTopRight_p.SuspendLayout();
			this.panel_msg_panel.SuspendLayout();
			this.panel_measure.SuspendLayout();
			this.panelTopRight.SuspendLayout();
			this.panelDeltaEdit.SuspendLayout();
			this.panel_measure_title.SuspendLayout();
			this.panel_basice_msg.SuspendLayout();
			this.panel_basice_title.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.panelTopMiddle.SuspendLayout();
			this.panelTopMiddleTop.SuspendLayout();
			this.panelPicture.SuspendLayout();
			this.panelPallete.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPaletteStand)).BeginInit();
			this.panelSlider.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel5.SuspendLayout();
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
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
			this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);

			// 
			// panelTopLeft
			// 
			this.panelTopLeft.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.panelTopLeft.Controls.Add(this.panel2);
			this.panelTopLeft.Controls.Add(this.button5);
			this.panelTopLeft.Controls.Add(this.button4);
			resources.ApplyResources(this.panelTopLeft, "panelTopLeft");
			this.panelTopLeft.Name = "panelTopLeft";
			this.panelTopLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTopLeft_Paint);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Transparent;
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.OutReport);
			this.panel2.Controls.Add(this.buttonSavePictureAs);
			this.panel2.Controls.Add(this.button_polygon);
			this.panel2.Controls.Add(this.buttonZoom);
			this.panel2.Controls.Add(this.buttonRotate);
			this.panel2.Controls.Add(this.buttonLabel);
			this.panel2.Controls.Add(this.buttonDeltaFunc);
			this.panel2.Controls.Add(this.buttonRect);
			this.panel2.Controls.Add(this.buttonLine);
			this.panel2.Controls.Add(this.buttonCircle);
			this.panel2.Controls.Add(this.buttonPoint);
			this.panel2.Controls.Add(this.buttonSelect);
			this.panel2.Controls.Add(this.panelPalleteButton);

			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Transparent;
			this.panel4.Controls.Add(this.label3);
			resources.ApplyResources(this.panel4, "panel4");

			this.panel4.Name = "panel4";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label3, "label3");

			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Name = "label3";
			// 
			// OutReport
			// 
			this.OutReport.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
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
			this.buttonSavePictureAs.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonSavePictureAs.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonSavePictureAs, "buttonSavePictureAs");
			this.buttonSavePictureAs.ForeColor = System.Drawing.Color.White;
			this.buttonSavePictureAs.Name = "buttonSavePictureAs";
			this.toolTip_title.SetToolTip(this.buttonSavePictureAs, resources.GetString("buttonSavePictureAs.ToolTip"));
			this.buttonSavePictureAs.UseVisualStyleBackColor = false;
			this.buttonSavePictureAs.Click += new System.EventHandler(this.buttonSavePictureAs_Click);
			// 
			// button_polygon
			// 
			this.button_polygon.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.button_polygon.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.button_polygon, "button_polygon");
			this.button_polygon.ForeColor = System.Drawing.Color.White;
			this.button_polygon.Name = "button_polygon";
			this.button_polygon.UseVisualStyleBackColor = false;
			this.button_polygon.Click += new System.EventHandler(this.button_polygon_Click);
			// 
			// buttonZoom
			// 
			this.buttonZoom.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonZoom.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonZoom, "buttonZoom");
			this.buttonZoom.ForeColor = System.Drawing.Color.White;
			this.buttonZoom.Name = "buttonZoom";
			this.buttonZoom.UseVisualStyleBackColor = false;
			this.buttonZoom.Click += new System.EventHandler(this.buttonZoom_Click);
			// 
			// buttonRotate
			// 
			this.buttonRotate.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonRotate.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonRotate, "buttonRotate");

			this.buttonRotate.ForeColor = System.Drawing.Color.White;
			this.buttonRotate.Name = "buttonRotate";
			this.buttonRotate.UseVisualStyleBackColor = false;
			this.buttonRotate.Click += new System.EventHandler(this.buttonRotate_Click);
			// 
			// buttonLabel
			// 
			this.buttonLabel.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonLabel.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonLabel, "buttonLabel");

			this.buttonLabel.ForeColor = System.Drawing.Color.White;
			this.buttonLabel.Name = "buttonLabel";
			this.toolTip_title.SetToolTip(this.buttonLabel, resources.GetString("buttonLabel.ToolTip"));
			this.buttonLabel.UseVisualStyleBackColor = false;
			this.buttonLabel.Click += new System.EventHandler(this.buttonLabel_Click);
			// 
			// buttonDeltaFunc
			// 
			this.buttonDeltaFunc.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonDeltaFunc.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonDeltaFunc, "buttonDeltaFunc");
			this.buttonDeltaFunc.ForeColor = System.Drawing.Color.White;
			this.buttonDeltaFunc.Name = "buttonDeltaFunc";
			this.toolTip_title.SetToolTip(this.buttonDeltaFunc, resources.GetString("buttonDeltaFunc.ToolTip"));
			this.buttonDeltaFunc.UseVisualStyleBackColor = false;
			this.buttonDeltaFunc.Click += new System.EventHandler(this.buttonDelta_Click);
			// 
			// buttonRect
			// 
			this.buttonRect.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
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
			this.buttonLine.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonLine.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonLine, "buttonLine");
			this.buttonLine.ForeColor = System.Drawing.Color.White;
			this.buttonLine.Name = "buttonLine";
			this.buttonLine.UseVisualStyleBackColor = false;
			this.buttonLine.Click += new System.EventHandler(this.buttonLine_Click);
			// 
			// buttonCircle
			// 
			this.buttonCircle.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonCircle.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonCircle, "buttonCircle");
			this.buttonCircle.ForeColor = System.Drawing.Color.White;
			this.buttonCircle.Name = "buttonCircle";
			this.buttonCircle.UseVisualStyleBackColor = false;
			this.buttonCircle.Click += new System.EventHandler(this.buttonElipse_Click);
			// 
			// buttonPoint
			// 
			this.buttonPoint.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.buttonPoint.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(this.buttonPoint, "buttonPoint");
			this.buttonPoint.ForeColor = System.Drawing.Color.White;
			this.buttonPoint.Name = "buttonPoint";
			this.buttonPoint.UseVisualStyleBackColor = false;
			this.buttonPoint.Click += new System.EventHandler(this.buttonPoint_Click);
			// 
			// buttonSelect
			// 
			this.buttonSelect.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			
			resources.ApplyResources(this.buttonSelect, "buttonSelect");
			this.buttonSelect.ForeColor = System.Drawing.Color.White;
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.UseVisualStyleBackColor = false;
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
			// 
			// panelPalleteButton
			// 
			
			this.panelPalleteButton.Controls.Add(this.buttonPallete);
			resources.ApplyResources(this.panelPalleteButton, "panelPalleteButton");
			this.panelPalleteButton.Name = "panelPalleteButton";
			// 
			// buttonPallete
			// 
			this.buttonPallete.BackColor = System.Drawing.Color.FromArgb(63, 169, 245);
			resources.ApplyResources(this.buttonPallete, "buttonPallete");
			this.buttonPallete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonPallete.FlatAppearance.BorderSize = 0;
			this.buttonPallete.Name = "buttonPallete";
			this.buttonPallete.UseVisualStyleBackColor = false;
			this.buttonPallete.Click += new System.EventHandler(this.buttonPallete_Click);
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.SystemColors.Control;
			this.button5.ButtonImage = null;
			resources.ApplyResources(this.button5, "button5");
			this.button5.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.button5.Name = "button5";
			this.button5.UseVisualStyleBackColor = false;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button4
			// 
			this.button4.BackColor = System.Drawing.SystemColors.Control;
			this.button4.ButtonImage = null;
			resources.ApplyResources(this.button4, "button4");
			this.button4.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.button4.Name = "button4";
			this.button4.UseVisualStyleBackColor = false;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// panelTopRight_p
			// 
			resources.ApplyResources(this.panelTopRight_p, "panelTopRight_p");

			this.panelTopRight_p.BackColor = System.Drawing.Color.Black;
			this.panelTopRight_p.Controls.Add(this.panel_msg_panel);
			this.panelTopRight_p.Name = "panelTopRight_p";
			this.panelTopRight_p.ClientSizeChanged += new System.EventHandler(this.panelRight_ClientSizeChanged);
			// 
			// panel_msg_panel
			// 
			this.panel_msg_panel.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.panel_msg_panel.Controls.Add(this.panel_measure);
			this.panel_msg_panel.Controls.Add(this.panel_basice_msg);
			this.panel_msg_panel.Controls.Add(this.panel_right);
			resources.ApplyResources(this.panel_msg_panel, "panel_msg_panel");
			this.panel_msg_panel.Name = "panel_msg_panel";
			// 
			// panel_measure
			// 
			this.panel_measure.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.panel_measure.Controls.Add(this.panelTopRight);
			this.panel_measure.Controls.Add(this.panel_measure_title);
			resources.ApplyResources(this.panel_measure, "panel_measure");
			this.panel_measure.Name = "panel_measure";
			// 
			// panelTopRight
			// 
			this.panelTopRight.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.panelTopRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelTopRight.Controls.Add(this.panelDeltaEdit);
			resources.ApplyResources(this.panelTopRight, "panelTopRight");
			this.panelTopRight.Name = "panelTopRight";
			this.panelTopRight.ClientSizeChanged += new System.EventHandler(this.panelRight_ClientSizeChanged);
			
		
			// 
			// panelDeltaEdit
			// 
			this.panelDeltaEdit.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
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
			this.TextBoxReferValue.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.TextBoxReferValue.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.TextBoxReferValue, "TextBoxReferValue");
			this.TextBoxReferValue.Name = "TextBoxReferValue";
			this.TextBoxReferValue.TextChanged += new System.EventHandler(this.TextBoxReferValue_TextChanged);
			// 
			// comboBoxP1Value
			// 
			this.comboBoxP1Value.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.comboBoxP1Value.ForeColor = System.Drawing.Color.White;
			this.comboBoxP1Value.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxP1Value, "comboBoxP1Value");
			this.comboBoxP1Value.Name = "comboBoxP1Value";
			// 
			// comboBoxP2Value
			// 
			this.comboBoxP2Value.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.comboBoxP2Value.ForeColor = System.Drawing.Color.White;
			this.comboBoxP2Value.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxP2Value, "comboBoxP2Value");
			this.comboBoxP2Value.Name = "comboBoxP2Value";
			// 
			// comboBoxP2Name
			// 
			this.comboBoxP2Name.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.comboBoxP2Name.ForeColor = System.Drawing.Color.White;
			this.comboBoxP2Name.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxP2Name, "comboBoxP2Name");
			this.comboBoxP2Name.Name = "comboBoxP2Name";
			this.comboBoxP2Name.SelectedValueChanged += new System.EventHandler(this.comboBoxP2Name_SelectedValueChanged);
			// 
			// comboBoxP1Name
			// 
			this.comboBoxP1Name.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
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
			this.panel_measure_title.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.panel_measure_title.Controls.Add(this.label_temp_unit);
			this.panel_measure_title.Controls.Add(this.label2);
			resources.ApplyResources(this.panel_measure_title, "panel_measure_title");
			this.panel_measure_title.Name = "panel_measure_title";
			// 
			// label_temp_unit
			// 
			resources.ApplyResources(this.label_temp_unit, "label_temp_unit");
			this.label_temp_unit.BackColor = System.Drawing.Color.Transparent;
			this.label_temp_unit.ForeColor = System.Drawing.Color.White;
			this.label_temp_unit.Name = "label_temp_unit";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Name = "label2";
			// 
			// panel_basice_msg
			// 
			this.panel_basice_msg.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.panel_basice_msg.Controls.Add(this.label_basics_1_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_2_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_3_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_2);
			this.panel_basice_msg.Controls.Add(this.label_basics_4_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_3);
			this.panel_basice_msg.Controls.Add(this.label_basics_5_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_4);
			this.panel_basice_msg.Controls.Add(this.label_basics_6_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_5);
			this.panel_basice_msg.Controls.Add(this.label_basics_7_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_6);
			this.panel_basice_msg.Controls.Add(this.label_basics_8_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_7);
			this.panel_basice_msg.Controls.Add(this.label_basics_9_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_8);
			this.panel_basice_msg.Controls.Add(this.label_basics_10_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_9);
			this.panel_basice_msg.Controls.Add(this.label_basics_11_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_10);
			this.panel_basice_msg.Controls.Add(this.label_basics_12_1);
			this.panel_basice_msg.Controls.Add(this.label_basics_11);
			this.panel_basice_msg.Controls.Add(this.label_basics_12);
			this.panel_basice_msg.Controls.Add(this.panel_basice_title);
			resources.ApplyResources(this.panel_basice_msg, "panel_basice_msg");
			this.panel_basice_msg.Name = "panel_basice_msg";
			// 
			// label_basics_1_1
			// 
			this.label_basics_1_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_1_1, "label_basics_1_1");
			this.label_basics_1_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_1_1.Name = "label_basics_1_1";
			// 
			// label_basics_2_1
			// 
			this.label_basics_2_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_2_1, "label_basics_2_1");
			this.label_basics_2_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_2_1.Name = "label_basics_2_1";
			// 
			// label_basics_1
			// 
			this.label_basics_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_1, "label_basics_1");
			this.label_basics_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_1.Name = "label_basics_1";
			// 
			// label_basics_3_1
			// 
			this.label_basics_3_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_3_1, "label_basics_3_1");
			this.label_basics_3_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_3_1.Name = "label_basics_3_1";
			// 
			// label_basics_2
			// 
			this.label_basics_2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_2, "label_basics_2");
			this.label_basics_2.ForeColor = System.Drawing.Color.White;
			this.label_basics_2.Name = "label_basics_2";
			// 
			// label_basics_4_1
			// 
			this.label_basics_4_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_4_1, "label_basics_4_1");
			this.label_basics_4_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_4_1.Name = "label_basics_4_1";
			// 
			// label_basics_3
			// 
			this.label_basics_3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_3, "label_basics_3");
			this.label_basics_3.ForeColor = System.Drawing.Color.White;
			this.label_basics_3.Name = "label_basics_3";
			// 
			// label_basics_5_1
			// 
			this.label_basics_5_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_5_1, "label_basics_5_1");
			this.label_basics_5_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_5_1.Name = "label_basics_5_1";
			// 
			// label_basics_4
			// 
			this.label_basics_4.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_4, "label_basics_4");
			this.label_basics_4.ForeColor = System.Drawing.Color.White;
			this.label_basics_4.Name = "label_basics_4";
			// 
			// label_basics_6_1
			// 
			this.label_basics_6_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_6_1, "label_basics_6_1");
			this.label_basics_6_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_6_1.Name = "label_basics_6_1";
			// 
			// label_basics_5
			// 
			this.label_basics_5.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_5, "label_basics_5");
			this.label_basics_5.ForeColor = System.Drawing.Color.White;
			this.label_basics_5.Name = "label_basics_5";
			// 
			// label_basics_7_1
			// 
			this.label_basics_7_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_7_1, "label_basics_7_1");
			this.label_basics_7_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_7_1.Name = "label_basics_7_1";
			// 
			// label_basics_6
			// 
			this.label_basics_6.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_6, "label_basics_6");
			this.label_basics_6.ForeColor = System.Drawing.Color.White;
			this.label_basics_6.Name = "label_basics_6";
			// 
			// label_basics_8_1
			// 
			this.label_basics_8_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_8_1, "label_basics_8_1");
			this.label_basics_8_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_8_1.Name = "label_basics_8_1";
			// 
			// label_basics_7
			// 
			this.label_basics_7.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_7, "label_basics_7");
			this.label_basics_7.ForeColor = System.Drawing.Color.White;
			this.label_basics_7.Name = "label_basics_7";
			// 
			// label_basics_9_1
			// 
			this.label_basics_9_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_9_1, "label_basics_9_1");
			this.label_basics_9_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_9_1.Name = "label_basics_9_1";
			// 
			// label_basics_8
			// 
			this.label_basics_8.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_8, "label_basics_8");
			this.label_basics_8.ForeColor = System.Drawing.Color.White;
			this.label_basics_8.Name = "label_basics_8";
			// 
			// label_basics_10_1
			// 
			this.label_basics_10_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_10_1, "label_basics_10_1");
			this.label_basics_10_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_10_1.Name = "label_basics_10_1";
			// 
			// label_basics_9
			// 
			this.label_basics_9.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_9, "label_basics_9");
			this.label_basics_9.ForeColor = System.Drawing.Color.White;
			this.label_basics_9.Name = "label_basics_9";
			// 
			// label_basics_11_1
			// 
			this.label_basics_11_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_11_1, "label_basics_11_1");
			this.label_basics_11_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_11_1.Name = "label_basics_11_1";
			// 
			// label_basics_10
			// 
			this.label_basics_10.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_10, "label_basics_10");
			this.label_basics_10.ForeColor = System.Drawing.Color.White;
			this.label_basics_10.Name = "label_basics_10";
			// 
			// label_basics_12_1
			// 
			this.label_basics_12_1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_12_1, "label_basics_12_1");
			this.label_basics_12_1.ForeColor = System.Drawing.Color.White;
			this.label_basics_12_1.Name = "label_basics_12_1";
			// 
			// label_basics_11
			// 
			this.label_basics_11.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_11, "label_basics_11");
			this.label_basics_11.ForeColor = System.Drawing.Color.White;
			this.label_basics_11.Name = "label_basics_11";
			// 
			// label_basics_12
			// 
			this.label_basics_12.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label_basics_12, "label_basics_12");
			this.label_basics_12.ForeColor = System.Drawing.Color.White;
			this.label_basics_12.Name = "label_basics_12";
			// 
			// panel_basice_title
			// 
			this.panel_basice_title.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.panel_basice_title.Controls.Add(this.label1);
			resources.ApplyResources(this.panel_basice_title, "panel_basice_title");
			this.panel_basice_title.Name = "panel_basice_title";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Name = "label1";
			// 
			// panel_right
			// 
			this.panel_right.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			resources.ApplyResources(this.panel_right, "panel_right");

			this.panel_right.Name = "panel_right";
			this.panel_right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisForm_MouseDown);
			this.panel_right.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisForm_MouseMove);
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.panelTopMiddle);
			this.panelTop.Controls.Add(this.panelTopLeft);
			this.panelTop.Controls.Add(this.panelTopRight_p);
			resources.ApplyResources(this.panelTop, "panelTop");

			this.panelTop.Name = "panelTop";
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
			this.panelPicture.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			this.panelPicture.Controls.Add(this.pureLabelEdit);
			this.panelPicture.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.panelPicture, "panelPicture");
			this.panelPicture.Name = "panelPicture";
			this.panelPicture.ClientSizeChanged += new System.EventHandler(this.panelPicture_ClientSizeChanged);
			// 
			// pureLabelEdit
			// 

			resources.ApplyResources(this.pureLabelEdit, "pureLabelEdit");
			
			this.pureLabelEdit.Name = "pureLabelEdit";
			this.pureLabelEdit.AfterOK += new System.EventHandler(pureLabelControl1_AfterOK);
			this.pureLabelEdit.AfterCancel += new System.EventHandler(pureLabelControl1_AfterCancel);

			// 
			// panelPallete
			// 
			this.panelPallete.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.panelPallete.Controls.Add(this.pictureBoxPaletteStand);
			this.panelPallete.Controls.Add(this.textBoxSpanMinNow);
			this.panelPallete.Controls.Add(this.textBoxSpanMaxNow);
			resources.ApplyResources(this.panelPallete, "panelPallete");
			this.panelPallete.Name = "panelPallete";
			// 
			// pictureBoxPaletteStand
			// 
			this.pictureBoxPaletteStand.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.pictureBoxPaletteStand, "pictureBoxPaletteStand");
			this.pictureBoxPaletteStand.Name = "pictureBoxPaletteStand";
			this.pictureBoxPaletteStand.TabStop = false;
			// 
			// textBoxSpanMinNow
			// 
			this.textBoxSpanMinNow.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.textBoxSpanMinNow.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBoxSpanMinNow, "textBoxSpanMinNow");
			this.textBoxSpanMinNow.ForeColor = System.Drawing.Color.White;
			this.textBoxSpanMinNow.Name = "textBoxSpanMinNow";
			this.textBoxSpanMinNow.ReadOnly = true;
			// 
			// textBoxSpanMaxNow
			// 
			this.textBoxSpanMaxNow.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.textBoxSpanMaxNow.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBoxSpanMaxNow, "textBoxSpanMaxNow");
			this.textBoxSpanMaxNow.ForeColor = System.Drawing.Color.White;
			this.textBoxSpanMaxNow.Name = "textBoxSpanMaxNow";
			this.textBoxSpanMaxNow.ReadOnly = true;
			
			// 
			// panelSlider
			// 
			this.panelSlider.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.panelSlider.Controls.Add(this.buttonAutoSpan);
			resources.ApplyResources(this.panelSlider, "panelSlider");
			this.panelSlider.Name = "panelSlider";
			// 
			// buttonAutoSpan
			// 
			this.buttonAutoSpan.BackColor = System.Drawing.SystemColors.MenuHighlight;
			resources.ApplyResources(this.buttonAutoSpan, "buttonAutoSpan");
			this.buttonAutoSpan.ForeColor = System.Drawing.Color.White;
			this.buttonAutoSpan.Name = "buttonAutoSpan";
			this.buttonAutoSpan.UseVisualStyleBackColor = false;
			this.buttonAutoSpan.Click += new System.EventHandler(this.buttonAutoSpan_Click);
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
			this.panel1.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
			this.panel1.Controls.Add(this.panel5);
			this.panel1.Controls.Add(this.panel3);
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
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.Transparent;
			this.panel5.Controls.Add(this.panel_form_close);
			this.panel5.Controls.Add(this.panel_form_max);
			this.panel5.Controls.Add(this.panel_form_min);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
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
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Transparent;
			this.panel3.BackgroundImage = global::IRAnalysis.Properties.Resources.Logo;
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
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
			this.contextMenuStripRotate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripMenuItemRotate90, this.ToolStripMenuItemFlipRightLeft, this.ToolStripMenuItemFlipUpDown});
			this.contextMenuStripRotate.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStripRotate, "contextMenuStripRotate");
			// 
			// ToolStripMenuItemRotate90
			// 
			this.ToolStripMenuItemRotate90.Name = "ToolStripMenuItemRotate90";
			resources.ApplyResources(this.ToolStripMenuItemRotate90, "ToolStripMenuItemRotate90");
			this.ToolStripMenuItemRotate90.Click += new System.EventHandler(this.MenuItemRotate90_Click);
			// 
			// ToolStripMenuItemFlipRightLeft
			// 
			this.ToolStripMenuItemFlipRightLeft.Name = "ToolStripMenuItemFlipRightLeft";
			resources.ApplyResources(this.ToolStripMenuItemFlipRightLeft, "ToolStripMenuItemFlipRightLeft");
			this.ToolStripMenuItemFlipRightLeft.Click +=new System.EventHandler(this.MenuItemFlipX_Click);
			// 
			// ToolStripMenuItemFlipUpDown
			// 
			this.ToolStripMenuItemFlipUpDown.Name = "ToolStripMenuItemFlipUpDown";
			resources.ApplyResources(this.ToolStripMenuItemFlipUpDown, "ToolStripMenuItemFlipUpDown");
			this.ToolStripMenuItemFlipUpDown.Click +=new System.EventHandler(this.MenuItemFlipY_Click);
			// 
			// contextMenuStripZoom
			// 
			this.contextMenuStripZoom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.originally_ToolStripMenuItem, this.adapt_ToolStripMenuItem});
			this.contextMenuStripZoom.Name = "contextMenuStrip2";
			resources.ApplyResources(this.contextMenuStripZoom, "contextMenuStripZoom");
			// 
			// originally_ToolStripMenuItem
			// 
			this.originally_ToolStripMenuItem.Name = "originally_ToolStripMenuItem";
			resources.ApplyResources(this.originally_ToolStripMenuItem, "originally_ToolStripMenuItem");
			this.originally_ToolStripMenuItem.Click += new System.EventHandler(this.MenuItemZoomSource_Click);
			// 
			// adapt_ToolStripMenuItem
			// 
			this.adapt_ToolStripMenuItem.Name = "adapt_ToolStripMenuItem";
			resources.ApplyResources(this.adapt_ToolStripMenuItem, "adapt_ToolStripMenuItem");
			this.adapt_ToolStripMenuItem.Click +=new System.EventHandler(this.MenuItemZoomScreen_Click);
			// 
			// contextMenuPallete
			// 
			this.contextMenuPallete.ImageScalingSize = new System.Drawing.Size(25, 25);
			this.contextMenuPallete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem2, this.toolStripMenuItem3, this.toolStripMenuItem4, this.toolStripMenuItem5, this.toolStripMenuItem6, this.toolStripMenuItem7, this.toolStripMenuItem8, this.toolStripMenuItem9});
			this.contextMenuPallete.Name = "contextMenuStrip3";
			resources.ApplyResources(this.contextMenuPallete, "contextMenuPallete");
			// 
			// toolStripMenuItem2
			// 
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			this.toolStripMenuItem2.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Tag = "0";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.MenuItemColorPallete_Click);
			// 
			// toolStripMenuItem3
			// 
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			this.toolStripMenuItem3.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Tag = "1";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.MenuItemColorPallete_Click);
			// 
			// toolStripMenuItem4
			// 
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			this.toolStripMenuItem4.BackColor = System.Drawing.SystemColors.Control;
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
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Tag = "3";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.MenuItemColorPallete_Click);
			// 
			// toolStripMenuItem6
			// 
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			this.toolStripMenuItem6.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Tag = "4";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.MenuItemColorPallete_Click);
			// 
			// toolStripMenuItem7
			// 
			resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
			this.toolStripMenuItem7.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Tag = "5";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.MenuItemColorPallete_Click);
			// 
			// toolStripMenuItem8
			// 
			resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
			this.toolStripMenuItem8.BackColor = System.Drawing.SystemColors.Control;
			
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Tag = "6";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.MenuItemColorPallete_Click);
			// 
			// toolStripMenuItem9
			// 
			resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
			this.toolStripMenuItem9.BackColor = System.Drawing.SystemColors.Control;
			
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
			this.panel_bottom.BackColor = System.Drawing.Color.FromArgb(25, 25, 25);
			resources.ApplyResources(this.panel_bottom, "panel_bottom");
			this.panel_bottom.Name = "panel_bottom";
			this.panel_bottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisForm_MouseDown);
			this.panel_bottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisForm_MouseMove);
			// 
			// IRAnalysisForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.panel_bottom);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IRAnalysisForm";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Tag = "9999";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IRAnalysisForm_FormClosing);
			this.Load += new System.EventHandler(this.IRAnalysisForm_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisForm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.IRAnalysisForm_MouseMove);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panelTopLeft.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panelPalleteButton.ResumeLayout(false);
			this.panelTopRight_p.ResumeLayout(false);
			this.panel_msg_panel.ResumeLayout(false);
			this.panel_measure.ResumeLayout(false);
			this.panelTopRight.ResumeLayout(false);
			this.panelDeltaEdit.ResumeLayout(false);
			this.panelDeltaEdit.PerformLayout();
			this.panel_measure_title.ResumeLayout(false);
			this.panel_measure_title.PerformLayout();
			this.panel_basice_msg.ResumeLayout(false);
			this.panel_basice_title.ResumeLayout(false);
			this.panel_basice_title.PerformLayout();
			this.panelTop.ResumeLayout(false);
			this.panelTopMiddle.ResumeLayout(false);
			this.panelTopMiddleTop.ResumeLayout(false);
			this.panelPicture.ResumeLayout(false);
			this.panelPallete.ResumeLayout(false);
			this.panelPallete.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPaletteStand)).EndInit();
			this.panelSlider.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.contextMenuStripRotate.ResumeLayout(false);
			this.contextMenuStripZoom.ResumeLayout(false);
			this.contextMenuPallete.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
