namespace Analysis
{
    public partial class MainFormAT : BaseForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFormAT));
            this.panelleft = new System.Windows.Forms.Panel();
            this.treeViewLocal = new Analysis.TreeViewNew();
            this.contextMenuTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemTreeViewCut = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTreeViewCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTreeViewPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTreeViewDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTreeViewRename = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTreeViewCreateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTreeViewAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_tree_title = new System.Windows.Forms.Panel();
            this.label_tree = new System.Windows.Forms.Label();
            this.but_add_analyze_directory = new System.Windows.Forms.Button();
            this.comboBox_unit = new System.Windows.Forms.ComboBox();
            this.comboBox_language = new System.Windows.Forms.ComboBox();
            this.wifi_import = new System.Windows.Forms.Button();
            this.contextMenuServe = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameTask = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteTask = new System.Windows.Forms.ToolStripMenuItem();
            this.ServerMenuItemTreeviewFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.panelright = new System.Windows.Forms.Panel();
            this.progressStopPanel = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.progressStop = new Analysis.ProgressWithStopControl();
            this.myListView = new Analysis.MyListView(this.components);
            this.contextMenuListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemListVOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemListVCut = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemListVCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemListVPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemListVDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemListVRename = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemListVSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTftpDown = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_list_view_title = new System.Windows.Forms.Panel();
            this.LoadPrompt = new System.Windows.Forms.Label();
            this.panelright_right = new System.Windows.Forms.Panel();
            this.panelSingleFile = new System.Windows.Forms.Panel();
            this.tabControlFileInfo = new System.Windows.Forms.TabControl();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.labelPShootTime = new System.Windows.Forms.Label();
            this.label_shoot_time = new System.Windows.Forms.Label();
            this.labelPModifyTime = new System.Windows.Forms.Label();
            this.label_update_time = new System.Windows.Forms.Label();
            this.labelPMinTemp = new System.Windows.Forms.Label();
            this.label_min_temp = new System.Windows.Forms.Label();
            this.labelPMaxTemp = new System.Windows.Forms.Label();
            this.labelPAlt = new System.Windows.Forms.Label();
            this.labelPLat = new System.Windows.Forms.Label();
            this.labelPLong = new System.Windows.Forms.Label();
            this.labelPPixle = new System.Windows.Forms.Label();
            this.labelPSize = new System.Windows.Forms.Label();
            this.labelPCreateTime = new System.Windows.Forms.Label();
            this.label_max_temp = new System.Windows.Forms.Label();
            this.label_altitude = new System.Windows.Forms.Label();
            this.label_dimension = new System.Windows.Forms.Label();
            this.label_longitude = new System.Windows.Forms.Label();
            this.label_parsing = new System.Windows.Forms.Label();
            this.label_size = new System.Windows.Forms.Label();
            this.label_create_time = new System.Windows.Forms.Label();
            this.tabPageVideo = new System.Windows.Forms.TabPage();
            this.labelFPS = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.labelVModifyTime = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.labelVDuration = new System.Windows.Forms.Label();
            this.labelVPixle = new System.Windows.Forms.Label();
            this.labelVSize = new System.Windows.Forms.Label();
            this.labelVCreateTime = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPageGPS = new System.Windows.Forms.TabPage();
            this.labelGModifyTime = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.labelGDuration = new System.Windows.Forms.Label();
            this.labelGSize = new System.Windows.Forms.Label();
            this.labelGCreateTime = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.panel_tab_msg = new System.Windows.Forms.Panel();
            this.label_img_model = new System.Windows.Forms.Label();
            this.panel_tool = new System.Windows.Forms.Panel();
            this.tabControl_tool = new System.Windows.Forms.TabControl();
            this.tabPage_setting = new System.Windows.Forms.TabPage();
            this.report_model = new System.Windows.Forms.Button();
            this.tabPage_image_input = new System.Windows.Forms.TabPage();
            this.usb_import = new System.Windows.Forms.Button();
            this.tabPage_screen = new System.Windows.Forms.TabPage();
            this.label_unit = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.temp_section = new System.Windows.Forms.CheckBox();
            this.button_filter = new System.Windows.Forms.Button();
            this.HighTemperature = new System.Windows.Forms.NumericUpDown();
            this.dTempNum = new System.Windows.Forms.NumericUpDown();
            this.temp_differ = new System.Windows.Forms.CheckBox();
            this.dTempType = new System.Windows.Forms.ComboBox();
            this.LowTemperature = new System.Windows.Forms.NumericUpDown();
            this.tabPage_about = new System.Windows.Forms.TabPage();
            this.about_versions = new System.Windows.Forms.Label();
            this.about_company = new System.Windows.Forms.Label();
            this.panel_tool_top = new System.Windows.Forms.Panel();
            this.but_about = new System.Windows.Forms.Button();
            this.button_screen = new System.Windows.Forms.Button();
            this.button_lead = new System.Windows.Forms.Button();
            this.button_setting = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.menuStripMain = new MenustriptColor(this.components);
            this.MenuItemSys = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemServerSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSetDataFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Regist = new System.Windows.Forms.ToolStripMenuItem();
            this.ServiceMenuItemFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.panelWhole = new System.Windows.Forms.Panel();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.messageLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerGeneral = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label_company_name = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonFormMin = new System.Windows.Forms.Button();
            this.buttonFormMax = new System.Windows.Forms.Button();
            this.labelRegTimeOver = new System.Windows.Forms.Label();
            this.labelRegInfo = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.timerReg = new System.Windows.Forms.Timer(this.components);
            this.toolTip_title = new System.Windows.Forms.ToolTip(this.components);
            this.panelleft.SuspendLayout();
            this.contextMenuTreeView.SuspendLayout();
            this.panel_tree_title.SuspendLayout();
            this.contextMenuServe.SuspendLayout();
            this.panelright.SuspendLayout();
            this.progressStopPanel.SuspendLayout();
            this.contextMenuListView.SuspendLayout();
            this.panelright_right.SuspendLayout();
            this.panelSingleFile.SuspendLayout();
            this.tabControlFileInfo.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.tabPageVideo.SuspendLayout();
            this.tabPageGPS.SuspendLayout();
            this.panel_tab_msg.SuspendLayout();
            this.panel_tool.SuspendLayout();
            this.tabControl_tool.SuspendLayout();
            this.tabPage_setting.SuspendLayout();
            this.tabPage_image_input.SuspendLayout();
            this.tabPage_screen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HighTemperature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dTempNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LowTemperature)).BeginInit();
            this.tabPage_about.SuspendLayout();
            this.panel_tool_top.SuspendLayout();
            this.menuStripMain.SuspendLayout();
            this.panelWhole.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelleft
            // 
            this.panelleft.Controls.Add(this.treeViewLocal);
            this.panelleft.Controls.Add(this.panel_tree_title);
            resources.ApplyResources(this.panelleft, "panelleft");
            this.panelleft.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panelleft.Name = "panelleft";
            // 
            // treeViewLocal
            // 
            this.treeViewLocal.arrowImageList = null;
            this.treeViewLocal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.treeViewLocal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewLocal.ContextMenuStrip = this.contextMenuTreeView;
            resources.ApplyResources(this.treeViewLocal, "treeViewLocal");
            this.treeViewLocal.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeViewLocal.ForeColor = System.Drawing.Color.White;
            this.treeViewLocal.FullRowSelect = true;
            this.treeViewLocal.HideSelection = false;
            this.treeViewLocal.HotTracking = true;
            this.treeViewLocal.LabelEdit = true;
            this.treeViewLocal.Name = "treeViewLocal";
            this.treeViewLocal.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewLocal_AfterLabelEdit);
            this.treeViewLocal.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLocal_AfterSelect);
            this.treeViewLocal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewLocal_MouseDown);
            this.treeViewLocal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewLocal_MouseUp);
            // 
            // contextMenuTreeView
            // 
            this.contextMenuTreeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.contextMenuTreeView.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            resources.ApplyResources(this.contextMenuTreeView, "contextMenuTreeView");
            this.contextMenuTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemTreeViewCut,
            this.MenuItemTreeViewCopy,
            this.MenuItemTreeViewPaste,
            this.MenuItemTreeViewDelete,
            this.MenuItemTreeViewRename,
            this.MenuItemTreeViewCreateFolder,
            this.MenuItemTreeViewAddFolder});
            this.contextMenuTreeView.Name = "contextMenuTreeView";
            this.contextMenuTreeView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuTreeView_Opening);
            // 
            // MenuItemTreeViewCut
            // 
            this.MenuItemTreeViewCut.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTreeViewCut.ForeColor = System.Drawing.Color.White;
            this.MenuItemTreeViewCut.Name = "MenuItemTreeViewCut";
            resources.ApplyResources(this.MenuItemTreeViewCut, "MenuItemTreeViewCut");
            this.MenuItemTreeViewCut.Click += new System.EventHandler(this.MenuItemTreeViewCut_Click);
            // 
            // MenuItemTreeViewCopy
            // 
            this.MenuItemTreeViewCopy.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTreeViewCopy.ForeColor = System.Drawing.Color.White;
            this.MenuItemTreeViewCopy.Name = "MenuItemTreeViewCopy";
            resources.ApplyResources(this.MenuItemTreeViewCopy, "MenuItemTreeViewCopy");
            this.MenuItemTreeViewCopy.Click += new System.EventHandler(this.MenuItemTreeViewCopy_Click);
            // 
            // MenuItemTreeViewPaste
            // 
            this.MenuItemTreeViewPaste.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTreeViewPaste.ForeColor = System.Drawing.Color.White;
            this.MenuItemTreeViewPaste.Name = "MenuItemTreeViewPaste";
            resources.ApplyResources(this.MenuItemTreeViewPaste, "MenuItemTreeViewPaste");
            this.MenuItemTreeViewPaste.Click += new System.EventHandler(this.MenuItemTreeViewPaste_Click);
            // 
            // MenuItemTreeViewDelete
            // 
            this.MenuItemTreeViewDelete.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTreeViewDelete.ForeColor = System.Drawing.Color.White;
            this.MenuItemTreeViewDelete.Name = "MenuItemTreeViewDelete";
            resources.ApplyResources(this.MenuItemTreeViewDelete, "MenuItemTreeViewDelete");
            this.MenuItemTreeViewDelete.Click += new System.EventHandler(this.MenuItemTreeViewDelete_Click);
            // 
            // MenuItemTreeViewRename
            // 
            this.MenuItemTreeViewRename.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTreeViewRename.ForeColor = System.Drawing.Color.White;
            this.MenuItemTreeViewRename.Name = "MenuItemTreeViewRename";
            resources.ApplyResources(this.MenuItemTreeViewRename, "MenuItemTreeViewRename");
            this.MenuItemTreeViewRename.Click += new System.EventHandler(this.MenuItemTreeViewRename_Click);
            // 
            // MenuItemTreeViewCreateFolder
            // 
            this.MenuItemTreeViewCreateFolder.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTreeViewCreateFolder.ForeColor = System.Drawing.Color.White;
            this.MenuItemTreeViewCreateFolder.Name = "MenuItemTreeViewCreateFolder";
            resources.ApplyResources(this.MenuItemTreeViewCreateFolder, "MenuItemTreeViewCreateFolder");
            this.MenuItemTreeViewCreateFolder.Click += new System.EventHandler(this.MenuItemCreateFolder_Click);
            // 
            // MenuItemTreeViewAddFolder
            // 
            this.MenuItemTreeViewAddFolder.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTreeViewAddFolder.ForeColor = System.Drawing.Color.White;
            this.MenuItemTreeViewAddFolder.Name = "MenuItemTreeViewAddFolder";
            resources.ApplyResources(this.MenuItemTreeViewAddFolder, "MenuItemTreeViewAddFolder");
            this.MenuItemTreeViewAddFolder.Click += new System.EventHandler(this.MenuItemAddFolder_Click);
            // 
            // panel_tree_title
            // 
            this.panel_tree_title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panel_tree_title.Controls.Add(this.label_tree);
            resources.ApplyResources(this.panel_tree_title, "panel_tree_title");
            this.panel_tree_title.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel_tree_title.Name = "panel_tree_title";
            // 
            // label_tree
            // 
            resources.ApplyResources(this.label_tree, "label_tree");
            this.label_tree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.label_tree.Name = "label_tree";
            // 
            // but_add_analyze_directory
            // 
            resources.ApplyResources(this.but_add_analyze_directory, "but_add_analyze_directory");
            this.but_add_analyze_directory.ForeColor = System.Drawing.Color.White;
            this.but_add_analyze_directory.Name = "but_add_analyze_directory";
            this.but_add_analyze_directory.TabStop = false;
            this.but_add_analyze_directory.UseVisualStyleBackColor = true;
            this.but_add_analyze_directory.Click += new System.EventHandler(this.button_adddir);
            // 
            // comboBox_unit
            // 
            this.comboBox_unit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.comboBox_unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_unit, "comboBox_unit");
            this.comboBox_unit.ForeColor = System.Drawing.Color.White;
            this.comboBox_unit.FormattingEnabled = true;
            this.comboBox_unit.Items.AddRange(new object[] {
            resources.GetString("comboBox_unit.Items"),
            resources.GetString("comboBox_unit.Items1"),
            resources.GetString("comboBox_unit.Items2")});
            this.comboBox_unit.Name = "comboBox_unit";
            this.comboBox_unit.TabStop = false;
            this.comboBox_unit.TextChanged += new System.EventHandler(this.comboBox_unit_TextChanged);
            // 
            // comboBox_language
            // 
            this.comboBox_language.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.comboBox_language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_language, "comboBox_language");
            this.comboBox_language.ForeColor = System.Drawing.Color.White;
            this.comboBox_language.FormattingEnabled = true;
            this.comboBox_language.Items.AddRange(new object[] {
            resources.GetString("comboBox_language.Items"),
            resources.GetString("comboBox_language.Items1")});
            this.comboBox_language.Name = "comboBox_language";
            this.comboBox_language.TabStop = false;
            this.comboBox_language.TextChanged += new System.EventHandler(this.comboBox_language_TextChanged);
            // 
            // wifi_import
            // 
            resources.ApplyResources(this.wifi_import, "wifi_import");
            this.wifi_import.ForeColor = System.Drawing.Color.White;
            this.wifi_import.Name = "wifi_import";
            this.wifi_import.TabStop = false;
            this.wifi_import.UseVisualStyleBackColor = true;
            this.wifi_import.Click += new System.EventHandler(this.wifi_import_Click);
            // 
            // contextMenuServe
            // 
            this.contextMenuServe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameTask,
            this.deleteTask,
            this.ServerMenuItemTreeviewFilter});
            this.contextMenuServe.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuServe, "contextMenuServe");
            // 
            // renameTask
            // 
            this.renameTask.Name = "renameTask";
            resources.ApplyResources(this.renameTask, "renameTask");
            // 
            // deleteTask
            // 
            this.deleteTask.Name = "deleteTask";
            resources.ApplyResources(this.deleteTask, "deleteTask");
            // 
            // ServerMenuItemTreeviewFilter
            // 
            this.ServerMenuItemTreeviewFilter.Name = "ServerMenuItemTreeviewFilter";
            resources.ApplyResources(this.ServerMenuItemTreeviewFilter, "ServerMenuItemTreeviewFilter");
            // 
            // panelright
            // 
            this.panelright.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.panelright.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelright.Controls.Add(this.progressStopPanel);
            this.panelright.Controls.Add(this.myListView);
            this.panelright.Controls.Add(this.panel_list_view_title);
            this.panelright.Controls.Add(this.LoadPrompt);
            this.panelright.Controls.Add(this.panelright_right);
            this.panelright.Controls.Add(this.splitter1);
            resources.ApplyResources(this.panelright, "panelright");
            this.panelright.Name = "panelright";
            // 
            // progressStopPanel
            // 
            this.progressStopPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.progressStopPanel.Controls.Add(this.label26);
            this.progressStopPanel.Controls.Add(this.progressStop);
            resources.ApplyResources(this.progressStopPanel, "progressStopPanel");
            this.progressStopPanel.Name = "progressStopPanel";
            this.progressStopPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.progressStopPanel_Paint);
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.ForeColor = System.Drawing.Color.White;
            this.label26.Name = "label26";
            // 
            // progressStop
            // 
            this.progressStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.progressStop.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.progressStop, "progressStop");
            this.progressStop.Name = "progressStop";
            // 
            // myListView
            // 
            this.myListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.myListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myListView.ContextMenuStrip = this.contextMenuListView;
            resources.ApplyResources(this.myListView, "myListView");
            this.myListView.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.myListView.LabelEdit = true;
            this.myListView.Name = "myListView";
            this.myListView.OwnerDraw = true;
            this.myListView.UseCompatibleStateImageBehavior = false;
            this.myListView.VScroll += new System.EventHandler(this.myListView_VScroll);
            this.myListView.NcmButtonRolling += new System.EventHandler(this.myListView_NcmButtonRolling);
            this.myListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.myListView_AfterLabelEdit);
            this.myListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.myListView_ItemSelectionChanged);
            this.myListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.myListView_MouseClick);
            this.myListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.myListView_MouseDoubleClick);
            this.myListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.myListView_MouseDown);
            // 
            // contextMenuListView
            // 
            this.contextMenuListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.contextMenuListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemListVOpen,
            this.MenuItemListVCut,
            this.MenuItemListVCopy,
            this.MenuItemListVPaste,
            this.MenuItemListVDelete,
            this.MenuItemListVRename,
            this.MenuItemListVSelectAll,
            this.MenuItemTftpDown,
            this.MenuItemUpdate});
            this.contextMenuListView.Name = "contextMenuListView";
            resources.ApplyResources(this.contextMenuListView, "contextMenuListView");
            this.contextMenuListView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuListView_Opening);
            // 
            // MenuItemListVOpen
            // 
            this.MenuItemListVOpen.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemListVOpen.ForeColor = System.Drawing.Color.White;
            this.MenuItemListVOpen.Name = "MenuItemListVOpen";
            resources.ApplyResources(this.MenuItemListVOpen, "MenuItemListVOpen");
            this.MenuItemListVOpen.Click += new System.EventHandler(this.MenuItemOpen_Click);
            // 
            // MenuItemListVCut
            // 
            this.MenuItemListVCut.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemListVCut.ForeColor = System.Drawing.Color.White;
            this.MenuItemListVCut.Name = "MenuItemListVCut";
            resources.ApplyResources(this.MenuItemListVCut, "MenuItemListVCut");
            this.MenuItemListVCut.Click += new System.EventHandler(this.MenuItemCut_Click);
            // 
            // MenuItemListVCopy
            // 
            this.MenuItemListVCopy.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemListVCopy.ForeColor = System.Drawing.Color.White;
            this.MenuItemListVCopy.Name = "MenuItemListVCopy";
            resources.ApplyResources(this.MenuItemListVCopy, "MenuItemListVCopy");
            this.MenuItemListVCopy.Click += new System.EventHandler(this.MenuItemCopy_Click);
            // 
            // MenuItemListVPaste
            // 
            this.MenuItemListVPaste.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemListVPaste.ForeColor = System.Drawing.Color.White;
            this.MenuItemListVPaste.Name = "MenuItemListVPaste";
            resources.ApplyResources(this.MenuItemListVPaste, "MenuItemListVPaste");
            this.MenuItemListVPaste.Click += new System.EventHandler(this.MenuItemPaste_Click);
            // 
            // MenuItemListVDelete
            // 
            this.MenuItemListVDelete.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemListVDelete.ForeColor = System.Drawing.Color.White;
            this.MenuItemListVDelete.Name = "MenuItemListVDelete";
            resources.ApplyResources(this.MenuItemListVDelete, "MenuItemListVDelete");
            this.MenuItemListVDelete.Click += new System.EventHandler(this.MenuItemListVDelete_Click);
            // 
            // MenuItemListVRename
            // 
            this.MenuItemListVRename.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemListVRename.ForeColor = System.Drawing.Color.White;
            this.MenuItemListVRename.Name = "MenuItemListVRename";
            resources.ApplyResources(this.MenuItemListVRename, "MenuItemListVRename");
            this.MenuItemListVRename.Click += new System.EventHandler(this.MenuItemRename_Click);
            // 
            // MenuItemListVSelectAll
            // 
            this.MenuItemListVSelectAll.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemListVSelectAll.ForeColor = System.Drawing.Color.White;
            this.MenuItemListVSelectAll.Name = "MenuItemListVSelectAll";
            resources.ApplyResources(this.MenuItemListVSelectAll, "MenuItemListVSelectAll");
            this.MenuItemListVSelectAll.Click += new System.EventHandler(this.MenuItemSelectAll_Click);
            // 
            // MenuItemTftpDown
            // 
            this.MenuItemTftpDown.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemTftpDown.ForeColor = System.Drawing.Color.White;
            this.MenuItemTftpDown.Name = "MenuItemTftpDown";
            resources.ApplyResources(this.MenuItemTftpDown, "MenuItemTftpDown");
            this.MenuItemTftpDown.Click += new System.EventHandler(this.MenuItemTftpDown_Click);
            // 
            // MenuItemUpdate
            // 
            this.MenuItemUpdate.BackgroundImage = global::Analysis.Properties.Resources.back_color_50;
            this.MenuItemUpdate.ForeColor = System.Drawing.Color.White;
            this.MenuItemUpdate.Name = "MenuItemUpdate";
            resources.ApplyResources(this.MenuItemUpdate, "MenuItemUpdate");
            this.MenuItemUpdate.Click += new System.EventHandler(this.MenuItemUpdate_Click);
            // 
            // panel_list_view_title
            // 
            resources.ApplyResources(this.panel_list_view_title, "panel_list_view_title");
            this.panel_list_view_title.Name = "panel_list_view_title";
            // 
            // LoadPrompt
            // 
            resources.ApplyResources(this.LoadPrompt, "LoadPrompt");
            this.LoadPrompt.BackColor = System.Drawing.Color.Black;
            this.LoadPrompt.ForeColor = System.Drawing.Color.White;
            this.LoadPrompt.Name = "LoadPrompt";
            // 
            // panelright_right
            // 
            this.panelright_right.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelright_right.Controls.Add(this.panelSingleFile);
            this.panelright_right.Controls.Add(this.panel_tool);
            resources.ApplyResources(this.panelright_right, "panelright_right");
            this.panelright_right.Name = "panelright_right";
            this.panelright_right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            this.panelright_right.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseMove);
            // 
            // panelSingleFile
            // 
            this.panelSingleFile.Controls.Add(this.tabControlFileInfo);
            this.panelSingleFile.Controls.Add(this.panel_tab_msg);
            resources.ApplyResources(this.panelSingleFile, "panelSingleFile");
            this.panelSingleFile.Name = "panelSingleFile";
            this.panelSingleFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            this.panelSingleFile.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseMove);
            // 
            // tabControlFileInfo
            // 
            this.tabControlFileInfo.Controls.Add(this.tabPageImage);
            this.tabControlFileInfo.Controls.Add(this.tabPageVideo);
            this.tabControlFileInfo.Controls.Add(this.tabPageGPS);
            resources.ApplyResources(this.tabControlFileInfo, "tabControlFileInfo");
            this.tabControlFileInfo.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlFileInfo.Name = "tabControlFileInfo";
            this.tabControlFileInfo.SelectedIndex = 0;
            this.tabControlFileInfo.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlFileInfo.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlFileInfo_DrawItem);
            // 
            // tabPageImage
            // 
            this.tabPageImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.tabPageImage.Controls.Add(this.labelPShootTime);
            this.tabPageImage.Controls.Add(this.label_shoot_time);
            this.tabPageImage.Controls.Add(this.labelPModifyTime);
            this.tabPageImage.Controls.Add(this.label_update_time);
            this.tabPageImage.Controls.Add(this.labelPMinTemp);
            this.tabPageImage.Controls.Add(this.label_min_temp);
            this.tabPageImage.Controls.Add(this.labelPMaxTemp);
            this.tabPageImage.Controls.Add(this.labelPAlt);
            this.tabPageImage.Controls.Add(this.labelPLat);
            this.tabPageImage.Controls.Add(this.labelPLong);
            this.tabPageImage.Controls.Add(this.labelPPixle);
            this.tabPageImage.Controls.Add(this.labelPSize);
            this.tabPageImage.Controls.Add(this.labelPCreateTime);
            this.tabPageImage.Controls.Add(this.label_max_temp);
            this.tabPageImage.Controls.Add(this.label_altitude);
            this.tabPageImage.Controls.Add(this.label_dimension);
            this.tabPageImage.Controls.Add(this.label_longitude);
            this.tabPageImage.Controls.Add(this.label_parsing);
            this.tabPageImage.Controls.Add(this.label_size);
            this.tabPageImage.Controls.Add(this.label_create_time);
            this.tabPageImage.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.tabPageImage, "tabPageImage");
            this.tabPageImage.Name = "tabPageImage";
            // 
            // labelPShootTime
            // 
            resources.ApplyResources(this.labelPShootTime, "labelPShootTime");
            this.labelPShootTime.Name = "labelPShootTime";
            // 
            // label_shoot_time
            // 
            resources.ApplyResources(this.label_shoot_time, "label_shoot_time");
            this.label_shoot_time.Name = "label_shoot_time";
            // 
            // labelPModifyTime
            // 
            this.labelPModifyTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelPModifyTime, "labelPModifyTime");
            this.labelPModifyTime.Name = "labelPModifyTime";
            // 
            // label_update_time
            // 
            resources.ApplyResources(this.label_update_time, "label_update_time");
            this.label_update_time.Name = "label_update_time";
            this.label_update_time.Click += new System.EventHandler(this.label22_Click);
            // 
            // labelPMinTemp
            // 
            resources.ApplyResources(this.labelPMinTemp, "labelPMinTemp");
            this.labelPMinTemp.Name = "labelPMinTemp";
            // 
            // label_min_temp
            // 
            resources.ApplyResources(this.label_min_temp, "label_min_temp");
            this.label_min_temp.Name = "label_min_temp";
            // 
            // labelPMaxTemp
            // 
            resources.ApplyResources(this.labelPMaxTemp, "labelPMaxTemp");
            this.labelPMaxTemp.Name = "labelPMaxTemp";
            // 
            // labelPAlt
            // 
            resources.ApplyResources(this.labelPAlt, "labelPAlt");
            this.labelPAlt.Name = "labelPAlt";
            // 
            // labelPLat
            // 
            resources.ApplyResources(this.labelPLat, "labelPLat");
            this.labelPLat.Name = "labelPLat";
            // 
            // labelPLong
            // 
            resources.ApplyResources(this.labelPLong, "labelPLong");
            this.labelPLong.Name = "labelPLong";
            // 
            // labelPPixle
            // 
            resources.ApplyResources(this.labelPPixle, "labelPPixle");
            this.labelPPixle.Name = "labelPPixle";
            // 
            // labelPSize
            // 
            resources.ApplyResources(this.labelPSize, "labelPSize");
            this.labelPSize.Name = "labelPSize";
            // 
            // labelPCreateTime
            // 
            this.labelPCreateTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelPCreateTime, "labelPCreateTime");
            this.labelPCreateTime.Name = "labelPCreateTime";
            // 
            // label_max_temp
            // 
            resources.ApplyResources(this.label_max_temp, "label_max_temp");
            this.label_max_temp.Name = "label_max_temp";
            // 
            // label_altitude
            // 
            resources.ApplyResources(this.label_altitude, "label_altitude");
            this.label_altitude.Name = "label_altitude";
            // 
            // label_dimension
            // 
            resources.ApplyResources(this.label_dimension, "label_dimension");
            this.label_dimension.Name = "label_dimension";
            // 
            // label_longitude
            // 
            resources.ApplyResources(this.label_longitude, "label_longitude");
            this.label_longitude.Name = "label_longitude";
            // 
            // label_parsing
            // 
            resources.ApplyResources(this.label_parsing, "label_parsing");
            this.label_parsing.Name = "label_parsing";
            // 
            // label_size
            // 
            resources.ApplyResources(this.label_size, "label_size");
            this.label_size.Name = "label_size";
            // 
            // label_create_time
            // 
            resources.ApplyResources(this.label_create_time, "label_create_time");
            this.label_create_time.Name = "label_create_time";
            // 
            // tabPageVideo
            // 
            this.tabPageVideo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.tabPageVideo.Controls.Add(this.labelFPS);
            this.tabPageVideo.Controls.Add(this.label17);
            this.tabPageVideo.Controls.Add(this.labelVModifyTime);
            this.tabPageVideo.Controls.Add(this.label25);
            this.tabPageVideo.Controls.Add(this.labelVDuration);
            this.tabPageVideo.Controls.Add(this.labelVPixle);
            this.tabPageVideo.Controls.Add(this.labelVSize);
            this.tabPageVideo.Controls.Add(this.labelVCreateTime);
            this.tabPageVideo.Controls.Add(this.label11);
            this.tabPageVideo.Controls.Add(this.label12);
            this.tabPageVideo.Controls.Add(this.label13);
            this.tabPageVideo.Controls.Add(this.label14);
            this.tabPageVideo.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.tabPageVideo, "tabPageVideo");
            this.tabPageVideo.Name = "tabPageVideo";
            // 
            // labelFPS
            // 
            resources.ApplyResources(this.labelFPS, "labelFPS");
            this.labelFPS.Name = "labelFPS";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // labelVModifyTime
            // 
            resources.ApplyResources(this.labelVModifyTime, "labelVModifyTime");
            this.labelVModifyTime.Name = "labelVModifyTime";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // labelVDuration
            // 
            resources.ApplyResources(this.labelVDuration, "labelVDuration");
            this.labelVDuration.Name = "labelVDuration";
            // 
            // labelVPixle
            // 
            resources.ApplyResources(this.labelVPixle, "labelVPixle");
            this.labelVPixle.Name = "labelVPixle";
            // 
            // labelVSize
            // 
            resources.ApplyResources(this.labelVSize, "labelVSize");
            this.labelVSize.Name = "labelVSize";
            // 
            // labelVCreateTime
            // 
            resources.ApplyResources(this.labelVCreateTime, "labelVCreateTime");
            this.labelVCreateTime.Name = "labelVCreateTime";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // tabPageGPS
            // 
            this.tabPageGPS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.tabPageGPS.Controls.Add(this.labelGModifyTime);
            this.tabPageGPS.Controls.Add(this.label16);
            this.tabPageGPS.Controls.Add(this.labelGDuration);
            this.tabPageGPS.Controls.Add(this.labelGSize);
            this.tabPageGPS.Controls.Add(this.labelGCreateTime);
            this.tabPageGPS.Controls.Add(this.label8);
            this.tabPageGPS.Controls.Add(this.label10);
            this.tabPageGPS.Controls.Add(this.label15);
            this.tabPageGPS.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            resources.ApplyResources(this.tabPageGPS, "tabPageGPS");
            this.tabPageGPS.Name = "tabPageGPS";
            // 
            // labelGModifyTime
            // 
            resources.ApplyResources(this.labelGModifyTime, "labelGModifyTime");
            this.labelGModifyTime.Name = "labelGModifyTime";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // labelGDuration
            // 
            resources.ApplyResources(this.labelGDuration, "labelGDuration");
            this.labelGDuration.Name = "labelGDuration";
            // 
            // labelGSize
            // 
            resources.ApplyResources(this.labelGSize, "labelGSize");
            this.labelGSize.Name = "labelGSize";
            // 
            // labelGCreateTime
            // 
            resources.ApplyResources(this.labelGCreateTime, "labelGCreateTime");
            this.labelGCreateTime.Name = "labelGCreateTime";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // panel_tab_msg
            // 
            this.panel_tab_msg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panel_tab_msg.Controls.Add(this.label_img_model);
            resources.ApplyResources(this.panel_tab_msg, "panel_tab_msg");
            this.panel_tab_msg.Name = "panel_tab_msg";
            this.panel_tab_msg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            this.panel_tab_msg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseMove);
            // 
            // label_img_model
            // 
            resources.ApplyResources(this.label_img_model, "label_img_model");
            this.label_img_model.ForeColor = System.Drawing.Color.White;
            this.label_img_model.Name = "label_img_model";
            // 
            // panel_tool
            // 
            this.panel_tool.Controls.Add(this.tabControl_tool);
            this.panel_tool.Controls.Add(this.panel_tool_top);
            resources.ApplyResources(this.panel_tool, "panel_tool");
            this.panel_tool.Name = "panel_tool";
            this.panel_tool.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            this.panel_tool.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseMove);
            // 
            // tabControl_tool
            // 
            this.tabControl_tool.Controls.Add(this.tabPage_setting);
            this.tabControl_tool.Controls.Add(this.tabPage_image_input);
            this.tabControl_tool.Controls.Add(this.tabPage_screen);
            this.tabControl_tool.Controls.Add(this.tabPage_about);
            resources.ApplyResources(this.tabControl_tool, "tabControl_tool");
            this.tabControl_tool.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl_tool.Name = "tabControl_tool";
            this.tabControl_tool.SelectedIndex = 0;
            this.tabControl_tool.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl_tool.TabStop = false;
            this.tabControl_tool.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl_tool_DrawItem);
            // 
            // tabPage_setting
            // 
            this.tabPage_setting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.tabPage_setting.Controls.Add(this.comboBox_unit);
            this.tabPage_setting.Controls.Add(this.report_model);
            this.tabPage_setting.Controls.Add(this.comboBox_language);
            this.tabPage_setting.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tabPage_setting, "tabPage_setting");
            this.tabPage_setting.Name = "tabPage_setting";
            // 
            // report_model
            // 
            resources.ApplyResources(this.report_model, "report_model");
            this.report_model.ForeColor = System.Drawing.Color.White;
            this.report_model.Name = "report_model";
            this.report_model.TabStop = false;
            this.report_model.UseVisualStyleBackColor = true;
            this.report_model.Click += new System.EventHandler(this.report_model_Click);
            // 
            // tabPage_image_input
            // 
            this.tabPage_image_input.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.tabPage_image_input.Controls.Add(this.usb_import);
            this.tabPage_image_input.Controls.Add(this.but_add_analyze_directory);
            this.tabPage_image_input.Controls.Add(this.wifi_import);
            this.tabPage_image_input.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tabPage_image_input, "tabPage_image_input");
            this.tabPage_image_input.Name = "tabPage_image_input";
            // 
            // usb_import
            // 
            resources.ApplyResources(this.usb_import, "usb_import");
            this.usb_import.ForeColor = System.Drawing.Color.White;
            this.usb_import.Name = "usb_import";
            this.usb_import.TabStop = false;
            this.usb_import.UseVisualStyleBackColor = true;
            this.usb_import.Click += new System.EventHandler(this.usb_import_Click);
            // 
            // tabPage_screen
            // 
            this.tabPage_screen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.tabPage_screen.Controls.Add(this.label_unit);
            this.tabPage_screen.Controls.Add(this.label19);
            this.tabPage_screen.Controls.Add(this.temp_section);
            this.tabPage_screen.Controls.Add(this.button_filter);
            this.tabPage_screen.Controls.Add(this.HighTemperature);
            this.tabPage_screen.Controls.Add(this.dTempNum);
            this.tabPage_screen.Controls.Add(this.temp_differ);
            this.tabPage_screen.Controls.Add(this.dTempType);
            this.tabPage_screen.Controls.Add(this.LowTemperature);
            this.tabPage_screen.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tabPage_screen, "tabPage_screen");
            this.tabPage_screen.Name = "tabPage_screen";
            // 
            // label_unit
            // 
            resources.ApplyResources(this.label_unit, "label_unit");
            this.label_unit.BackColor = System.Drawing.Color.Transparent;
            this.label_unit.ForeColor = System.Drawing.Color.White;
            this.label_unit.Name = "label_unit";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Name = "label19";
            // 
            // temp_section
            // 
            resources.ApplyResources(this.temp_section, "temp_section");
            this.temp_section.ForeColor = System.Drawing.Color.Transparent;
            this.temp_section.Name = "temp_section";
            this.temp_section.UseVisualStyleBackColor = true;
            this.temp_section.CheckedChanged += new System.EventHandler(this.temp_section_CheckedChanged);
            this.temp_section.VisibleChanged += new System.EventHandler(this.temp_section_VisibleChanged);
            // 
            // button_filter
            // 
            resources.ApplyResources(this.button_filter, "button_filter");
            this.button_filter.Name = "button_filter";
            this.button_filter.TabStop = false;
            this.button_filter.UseVisualStyleBackColor = true;
            this.button_filter.Click += new System.EventHandler(this.filterButton_Click);
            // 
            // HighTemperature
            // 
            this.HighTemperature.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            resources.ApplyResources(this.HighTemperature, "HighTemperature");
            this.HighTemperature.ForeColor = System.Drawing.Color.White;
            this.HighTemperature.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.HighTemperature.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.HighTemperature.Name = "HighTemperature";
            this.HighTemperature.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.HighTemperature.ValueChanged += new System.EventHandler(this.HighTemperature_ValueChanged);
            // 
            // dTempNum
            // 
            this.dTempNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            resources.ApplyResources(this.dTempNum, "dTempNum");
            this.dTempNum.ForeColor = System.Drawing.Color.White;
            this.dTempNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.dTempNum.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.dTempNum.Name = "dTempNum";
            // 
            // temp_differ
            // 
            resources.ApplyResources(this.temp_differ, "temp_differ");
            this.temp_differ.ForeColor = System.Drawing.Color.Transparent;
            this.temp_differ.Name = "temp_differ";
            this.temp_differ.UseVisualStyleBackColor = true;
            this.temp_differ.CheckedChanged += new System.EventHandler(this.temp_differ_CheckedChanged);
            this.temp_differ.VisibleChanged += new System.EventHandler(this.temp_differ_VisibleChanged);
            // 
            // dTempType
            // 
            this.dTempType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.dTempType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.dTempType, "dTempType");
            this.dTempType.ForeColor = System.Drawing.Color.White;
            this.dTempType.FormattingEnabled = true;
            this.dTempType.Items.AddRange(new object[] {
            resources.GetString("dTempType.Items"),
            resources.GetString("dTempType.Items1"),
            resources.GetString("dTempType.Items2")});
            this.dTempType.Name = "dTempType";
            // 
            // LowTemperature
            // 
            this.LowTemperature.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            resources.ApplyResources(this.LowTemperature, "LowTemperature");
            this.LowTemperature.ForeColor = System.Drawing.Color.White;
            this.LowTemperature.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.LowTemperature.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.LowTemperature.Name = "LowTemperature";
            this.LowTemperature.ValueChanged += new System.EventHandler(this.LowTemperature_ValueChanged);
            // 
            // tabPage_about
            // 
            this.tabPage_about.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.tabPage_about.Controls.Add(this.about_versions);
            this.tabPage_about.Controls.Add(this.about_company);
            this.tabPage_about.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tabPage_about, "tabPage_about");
            this.tabPage_about.Name = "tabPage_about";
            // 
            // about_versions
            // 
            resources.ApplyResources(this.about_versions, "about_versions");
            this.about_versions.Name = "about_versions";
            // 
            // about_company
            // 
            resources.ApplyResources(this.about_company, "about_company");
            this.about_company.Name = "about_company";
            // 
            // panel_tool_top
            // 
            this.panel_tool_top.Controls.Add(this.but_about);
            this.panel_tool_top.Controls.Add(this.button_screen);
            this.panel_tool_top.Controls.Add(this.button_lead);
            this.panel_tool_top.Controls.Add(this.button_setting);
            resources.ApplyResources(this.panel_tool_top, "panel_tool_top");
            this.panel_tool_top.Name = "panel_tool_top";
            // 
            // but_about
            // 
            this.but_about.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.but_about, "but_about");
            this.but_about.ForeColor = System.Drawing.Color.White;
            this.but_about.Name = "but_about";
            this.but_about.UseVisualStyleBackColor = false;
            this.but_about.Click += new System.EventHandler(this.but_about_Click);
            // 
            // button_screen
            // 
            this.button_screen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.button_screen, "button_screen");
            this.button_screen.ForeColor = System.Drawing.Color.White;
            this.button_screen.Name = "button_screen";
            this.toolTip_title.SetToolTip(this.button_screen, resources.GetString("button_screen.ToolTip"));
            this.button_screen.UseVisualStyleBackColor = false;
            this.button_screen.Click += new System.EventHandler(this.button_screen_Click);
            // 
            // button_lead
            // 
            this.button_lead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.button_lead, "button_lead");
            this.button_lead.ForeColor = System.Drawing.Color.White;
            this.button_lead.Name = "button_lead";
            this.toolTip_title.SetToolTip(this.button_lead, resources.GetString("button_lead.ToolTip"));
            this.button_lead.UseVisualStyleBackColor = false;
            this.button_lead.Click += new System.EventHandler(this.button_lead_Click);
            // 
            // button_setting
            // 
            this.button_setting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            resources.ApplyResources(this.button_setting, "button_setting");
            this.button_setting.ForeColor = System.Drawing.Color.White;
            this.button_setting.Name = "button_setting";
            this.button_setting.UseVisualStyleBackColor = false;
            this.button_setting.Click += new System.EventHandler(this.button_setting_Click);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // menuStripMain
            // 
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.BackColor = System.Drawing.Color.Transparent;
            this.menuStripMain.ForeColor = System.Drawing.Color.White;
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemSys});
            this.menuStripMain.Name = "menuStripMain";
            // 
            // MenuItemSys
            // 
            this.MenuItemSys.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemServerSetting,
            this.MenuItemSetDataFolder,
            this.MenuItem_Regist});
            this.MenuItemSys.Name = "MenuItemSys";
            resources.ApplyResources(this.MenuItemSys, "MenuItemSys");
            // 
            // MenuItemServerSetting
            // 
            this.MenuItemServerSetting.Name = "MenuItemServerSetting";
            resources.ApplyResources(this.MenuItemServerSetting, "MenuItemServerSetting");
            this.MenuItemServerSetting.Click += new System.EventHandler(this.MenuItemServerSetting_Click);
            // 
            // MenuItemSetDataFolder
            // 
            this.MenuItemSetDataFolder.Name = "MenuItemSetDataFolder";
            resources.ApplyResources(this.MenuItemSetDataFolder, "MenuItemSetDataFolder");
            this.MenuItemSetDataFolder.Click += new System.EventHandler(this.MenuItemSetDataFolder_Click);
            // 
            // MenuItem_Regist
            // 
            this.MenuItem_Regist.Name = "MenuItem_Regist";
            resources.ApplyResources(this.MenuItem_Regist, "MenuItem_Regist");
            this.MenuItem_Regist.Click += new System.EventHandler(this.MenuItem_Regist_Click);
            // 
            // ServiceMenuItemFilter
            // 
            this.ServiceMenuItemFilter.Name = "ServiceMenuItemFilter";
            resources.ApplyResources(this.ServiceMenuItemFilter, "ServiceMenuItemFilter");
            this.ServiceMenuItemFilter.Click += new System.EventHandler(this.ServiceMenuItemFilter_Click);
            // 
            // panelWhole
            // 
            this.panelWhole.Controls.Add(this.panelright);
            this.panelWhole.Controls.Add(this.panelleft);
            resources.ApplyResources(this.panelWhole, "panelWhole");
            this.panelWhole.Name = "panelWhole";
            // 
            // statusStripMain
            // 
            this.statusStripMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.messageLabel,
            this.StatusLabel});
            resources.ApplyResources(this.statusStripMain, "statusStripMain");
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.SizingGrip = false;
            this.statusStripMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            this.statusStripMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseMove);
            // 
            // messageLabel
            // 
            this.messageLabel.ForeColor = System.Drawing.Color.White;
            this.messageLabel.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.messageLabel.Name = "messageLabel";
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            // 
            // StatusLabel
            // 
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            this.StatusLabel.ForeColor = System.Drawing.Color.White;
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            // 
            // timerGeneral
            // 
            this.timerGeneral.Interval = 1000;
            this.timerGeneral.Tick += new System.EventHandler(this.timerGeneral_Tick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label_company_name);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.buttonFormMin);
            this.panel1.Controls.Add(this.buttonFormMax);
            this.panel1.Controls.Add(this.labelRegTimeOver);
            this.panel1.Controls.Add(this.labelRegInfo);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.menuStripMain);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDoubleClick);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // label_company_name
            // 
            resources.ApplyResources(this.label_company_name, "label_company_name");
            this.label_company_name.BackColor = System.Drawing.Color.Transparent;
            this.label_company_name.ForeColor = System.Drawing.Color.White;
            this.label_company_name.Name = "label_company_name";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // buttonFormMin
            // 
            resources.ApplyResources(this.buttonFormMin, "buttonFormMin");
            this.buttonFormMin.BackColor = System.Drawing.Color.Transparent;
            this.buttonFormMin.FlatAppearance.BorderSize = 0;
            this.buttonFormMin.ForeColor = System.Drawing.Color.Transparent;
            this.buttonFormMin.Name = "buttonFormMin";
            this.buttonFormMin.UseVisualStyleBackColor = false;
            this.buttonFormMin.Click += new System.EventHandler(this.buttonFormMin_Click);
            // 
            // buttonFormMax
            // 
            resources.ApplyResources(this.buttonFormMax, "buttonFormMax");
            this.buttonFormMax.BackColor = System.Drawing.Color.Transparent;
            this.buttonFormMax.FlatAppearance.BorderSize = 0;
            this.buttonFormMax.ForeColor = System.Drawing.Color.Transparent;
            this.buttonFormMax.Name = "buttonFormMax";
            this.buttonFormMax.UseVisualStyleBackColor = false;
            this.buttonFormMax.Click += new System.EventHandler(this.buttonFormMax_Click);
            // 
            // labelRegTimeOver
            // 
            this.labelRegTimeOver.BackColor = System.Drawing.Color.Transparent;
            this.labelRegTimeOver.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelRegTimeOver, "labelRegTimeOver");
            this.labelRegTimeOver.Name = "labelRegTimeOver";
            this.labelRegTimeOver.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // labelRegInfo
            // 
            this.labelRegInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelRegInfo.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelRegInfo, "labelRegInfo");
            this.labelRegInfo.Name = "labelRegInfo";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.ForeColor = System.Drawing.Color.Transparent;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // timerReg
            // 
            this.timerReg.Tick += new System.EventHandler(this.timerReg_Tick);
            // 
            // toolTip_title
            // 
            this.toolTip_title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.toolTip_title.ForeColor = System.Drawing.Color.White;
            // 
            // MainFormAT
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panelWhole);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStripMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStripMain;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainFormAT";
            this.ShowIcon = false;
            this.TransparencyKey = System.Drawing.Color.Transparent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormAT_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormAT_FormClosed);
            this.Load += new System.EventHandler(this.MainFormAT_Load);
            this.Shown += new System.EventHandler(this.MainFormAT_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFormAT_MouseMove);
            this.panelleft.ResumeLayout(false);
            this.contextMenuTreeView.ResumeLayout(false);
            this.panel_tree_title.ResumeLayout(false);
            this.panel_tree_title.PerformLayout();
            this.contextMenuServe.ResumeLayout(false);
            this.panelright.ResumeLayout(false);
            this.panelright.PerformLayout();
            this.progressStopPanel.ResumeLayout(false);
            this.progressStopPanel.PerformLayout();
            this.contextMenuListView.ResumeLayout(false);
            this.panelright_right.ResumeLayout(false);
            this.panelSingleFile.ResumeLayout(false);
            this.tabControlFileInfo.ResumeLayout(false);
            this.tabPageImage.ResumeLayout(false);
            this.tabPageVideo.ResumeLayout(false);
            this.tabPageVideo.PerformLayout();
            this.tabPageGPS.ResumeLayout(false);
            this.tabPageGPS.PerformLayout();
            this.panel_tab_msg.ResumeLayout(false);
            this.panel_tab_msg.PerformLayout();
            this.panel_tool.ResumeLayout(false);
            this.tabControl_tool.ResumeLayout(false);
            this.tabPage_setting.ResumeLayout(false);
            this.tabPage_image_input.ResumeLayout(false);
            this.tabPage_screen.ResumeLayout(false);
            this.tabPage_screen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HighTemperature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dTempNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LowTemperature)).EndInit();
            this.tabPage_about.ResumeLayout(false);
            this.tabPage_about.PerformLayout();
            this.panel_tool_top.ResumeLayout(false);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.panelWhole.ResumeLayout(false);
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

   
        }
    }
}
