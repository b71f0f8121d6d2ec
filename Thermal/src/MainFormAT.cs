/*
 * Holds the main window's state for background work, the shared progress dialog and the file list,
 * and sets it all up in the constructor. The constructor builds the controls, binds the step and
 * finish delegates to this form's methods, loads resources and settings, and then checks the
 * stored registration. Progress is reported through progressStep. One of the progressFinished
 * variants then closes the shared progressForm and opens an analysis dialog for the result. The
 * close button instead uses the dialog's progressType to pick which worker thread to abort.
 * addListView adds one row per file and pairs it with the last image in the list view's image
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Threading;

using IRAnalysis;
using ComprehensiveAnalysis;
using FTPClient;
using System.Diagnostics.Eventing.Reader;


namespace Thermal
{
    public partial class MainFormAT : BaseForm// System.Windows.Forms.Form
    {
        #region
        int resultcount = 0;
        Thread m_FilterThread = null;
        DelegateEndFilter myEndFilter;
        /// <summary>
        /// Created unsignaled in the constructor. An AutoResetEvent lets one waiting thread through
        /// per Set and then resets itself.
        /// </summary>
        AutoResetEvent stopEvent;
        private string analysisType = "";
        public string resultsText = "";
        private int filterType = -1;
        private string atalsType = "", deptID = "", taskName = "";
        private string fileViewSource = "";
        /// <summary>
        /// Each entry is a double array, so the element count per point is set by whatever code
        /// fills the list.
        /// </summary>
        List<double[]> gpsList = new List<double[]>();
        private string presentServerPath;
        /// <summary>
        /// Static, so every MainFormAT instance shares one value.
        /// </summary>
        public static string tokenForm;
        #endregion

        private System.Configuration.Configuration m_config;

        /// <summary>
        /// Reads progressForm.progressType before the dialog is closed and the field is nulled,
        /// because the type is lost once progressForm is null. With no open dialog the type stays
        /// None and no thread is stopped.
        /// </summary>
        void progressWithStopControl1_CloseButton_click(object sender, EventArgs e)
        {
            ProgressType type = ProgressType.None;
            if (progressForm != null)
            {
                type = progressForm.progressType;
                progressForm.Close();
            }
            progressForm = null;

            // Only CompAnalysis and UploadFile have a worker thread to stop. Any other type only
            // closes the dialog.
            switch (type)
            {
                case ProgressType.CompAnalysis:
                    if (m_compAnalysisThread != null)
                    {
                        // The thread is aborted only while it still runs, but the field is cleared
                        // in both cases, so a later run always starts from a null field.
                        if (m_compAnalysisThread.IsAlive)
                            m_compAnalysisThread.Abort();
                        m_compAnalysisThread = null;
                    }
                    break;
                case ProgressType.UploadFile:
                    // m_toFileUpload is cleared either here on cancel or in the UploadFile branch
                    // of a finish callback.
                    if (m_toFileUpload != null)
                    {
                        if (m_toFileUpload.IsAlive)
                            m_toFileUpload.Abort();
                        m_toFileUpload = null;
                    }
                    break;
                default:
                    break;
            }

        }

        #region 工作线程相关变量
        Thread m_ListViewThread = null;
        Thread m_toFileUpload = null;
        Thread m_compAnalysisThread = null;

        AddListViewUI myAddListViewUI;
        /// <summary>
        /// Counts the rows added by addListView and is shown in StatusLabel. The constructor resets
        /// it to 0 only when the registration read succeeds.
        /// </summary>
        int listViewCount = 0;

        AddListViewUITwo myAddListViewUITwo;

        HproseDLL.RALLEFENHproseClient mHProseClient = null;
        bool isServerLogin = false;
        ProgressStep myProgressStep;
        /// <summary>
        /// One progress dialog is shared by all callbacks. Each finish method closes it and sets it
        /// to null, so progressStep calls that arrive later do nothing.
        /// </summary>
        ProgressForm progressForm;
        ProcessFinished myProgressFinished;
        ProcessFinishedMap myProgressFinishedMap;
        ProcessFinishedImg myProgressFinishedImg;
        ProcessFinishedDtemp myProgressFinishedDtemp;
        #endregion

        /// <summary>
        /// Forwards the step value to the dialog's progress control, or returns at once when no
        /// dialog is open.
        /// </summary>
        public void progressStep(int setp)
        {
            if (progressForm == null)
                return;
            this.progressForm.progressWithStopControl1.Forward(setp);
        }
        /// <summary>
        /// The progress dialog is hidden, closed and cleared before the result is handled, so no
        /// later step can reach it.
        /// </summary>
        public void progressFinished(ProgressType type, object result)
        {
            if (progressForm != null)
            {
                progressForm.Hide();
                progressForm.Close();
                progressForm = null;
            }

            switch (type)
            {
                case ProgressType.CompAnalysis:
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    CompAnalysisForm compForm = new CompAnalysisForm(COMMON.m_TempUnit);
                    if (compForm.SetFileInfos(fileInfos))
                    {
                        // Only the local reference is dropped. ShowDialog blocks here until the
                        // user closes the analysis window.
                        fileInfos = null;
                        compForm.ShowDialog();
                    }
                    else
                        MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    break;
                // Upload results carry nothing to display, so finishing only clears the thread
                // field.
                case ProgressType.UploadFile:
                    m_toFileUpload = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same flow as progressFinished, but the result is loaded with SetFileInfosMap.
        /// </summary>
        public void progressFinishedMap(ProgressType type, object result)
        {
            if (progressForm != null)
            {
                progressForm.Hide();
                progressForm.Close();
                progressForm = null;
            }

            switch (type)
            {
                case ProgressType.CompAnalysis:
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    CompAnalysisForm compForm = new CompAnalysisForm(COMMON.m_TempUnit);
                    if (compForm.SetFileInfosMap(fileInfos))
                    {
                        fileInfos = null;
                        compForm.ShowDialog();
                    }
                    else
                        MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    break;
                case ProgressType.UploadFile:
                    m_toFileUpload = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same flow, but the result goes to an ImgStandardDevelopForm, which is built without the
        /// temperature unit that CompAnalysisForm receives.
        /// </summary>
        public void progressFinishedImg(ProgressType type, object result)
        {
            if (progressForm != null)
            {
                progressForm.Hide();
                progressForm.Close();
                progressForm = null;
            }

            switch (type)
            {
                case ProgressType.CompAnalysis:
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    ImgStandardDevelopForm compForm = new ImgStandardDevelopForm();
                    if (compForm.SetFileInfos(fileInfos))
                    {
                        fileInfos = null;
                        compForm.ShowDialog();
                    }
                    else
                        MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    break;
                case ProgressType.UploadFile:
                    m_toFileUpload = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 自定义温度检测显示页面
        /// </summary>
        public void progressFinishedDtemp(ProgressType type, object result, String dtempConditions)
        {
            // Unlike the other finish variants, this one also takes the condition text and passes
            // it on to SetFileInfosDtemp.
            if (progressForm != null)
            {
                progressForm.Hide();
                progressForm.Close();
                progressForm = null;
            }
            switch (type)
            {
                case ProgressType.CompAnalysis:
                    
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    CompAnalysisForm compForm = new CompAnalysisForm(COMMON.m_TempUnit);
                    // A false return means no usable data for these conditions, and the message
                    // box is shown instead.
                    if (compForm.SetFileInfosDtemp(fileInfos, dtempConditions))
                    {
                        fileInfos = null;
                        compForm.ShowDialog();
                        // A form shown with ShowDialog is not disposed when it closes, so this
                        // variant disposes it explicitly once the modal loop returns.
                        compForm.Dispose();
                        compForm = null;
                    }
                    else
                        MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    break;
                case ProgressType.UploadFile:
                    m_toFileUpload = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The row's ImageIndex is the last position in LargeImageList. If the icon was added, that
        /// is the new image: with 3 images already present, Count becomes 4 and the index is 3. If
        /// the icon was null or Add threw, the row points at the previous image, or at -1 when the
        /// list is empty.
        /// </summary>
        public void addListView(FileInfoWithIcon ficon)
        {
            if (ficon.largeIcon != null)
            {
                try
                {
                    myListView.LargeImageList.Images.Add(ficon.largeIcon);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    Console.WriteLine("图像：" + ficon.fileInfoShow.filename + "加载失败！");
                }
            }

            ListViewItem item = new ListViewItem();
            // Tag carries the file type, apart from the display text.
            item.Tag = ficon.type;
            item.Text = ficon.fileInfoShow.filename;
            item.ImageIndex = myListView.LargeImageList.Images.Count - 1;
            // Subitems are added in a fixed order: created, modified, size, resolution, longitude,
            // latitude, altitude, max, min, duration, FPS, shoot time. That order decides the
            // column each value lands in, so columns and this list must change together.
            item.SubItems.Add(ficon.fileInfoShow.createtime.ToString("yyyy-MM-dd HH:mm:ss"));
            item.SubItems.Add(ficon.fileInfoShow.modifytime.ToString("yyyy-MM-dd HH:mm:ss"));
            item.SubItems.Add(ToMegs(ficon.fileInfoShow.size));
            item.SubItems.Add(ficon.fileInfoShow.resolutex.ToString() + " x " + ficon.fileInfoShow.resolutey.ToString() + " pixel");
            item.SubItems.Add(new DoubleDMS(ficon.fileInfoShow.longitude).ToString(2));
            item.SubItems.Add(new DoubleDMS(ficon.fileInfoShow.latitude).ToString(1));
            // "#0.0m" keeps one decimal and a literal m, so 12.345 becomes "12.3m".
            item.SubItems.Add(ficon.fileInfoShow.altitude.ToString("#0.0m"));
            // "#.00" drops a zero integer part, so 36.456 gives "36.46" and 0.5 gives ".50",
            // followed by the current unit.
            item.SubItems.Add(ficon.fileInfoShow.maxtemp.ToString("#.00") + COMMON.m_TempUnit);
            item.SubItems.Add(ficon.fileInfoShow.mintemp.ToString("#.00") + COMMON.m_TempUnit);
            item.SubItems.Add(ToDuration(ficon.fileInfoShow.totalSeconds));
            // 25 is formatted as "25.0" followed by the literal frames-per-second suffix.
            item.SubItems.Add(ficon.fileInfoShow.FPS.ToString("#.0帧/s"));
            // Shoot times before 1800-01-01, such as DateTime.MinValue, are treated as absent and
            // leave the cell empty.
            if (ficon.fileInfoShow.picshoottime < DateTime.Parse("1800-01-01"))
                item.SubItems.Add("");
            else
                item.SubItems.Add(ficon.fileInfoShow.picshoottime.ToString("yyyy-MM-dd HH:mm:ss"));

            // The counter is raised only after the row is actually added, so StatusLabel matches
            // the number of rows this method has appended.
            myListView.Items.Add(item);
            listViewCount++;
            StatusLabel.Text = listViewCount.ToString();

            // The icon and the info object are released after use. The caller's FileInfoWithIcon
            // is left with both fields null.
            if (ficon.largeIcon != null)
                ficon.largeIcon.Dispose();
            ficon.largeIcon = null;
            ficon.fileInfoShow = null;
            ficon = null;
        }

        #region Listview提示和其他线程函数

        List<string> ftpList = new List<string>();
        int ftpShowIndex = 0;

        System.Windows.Forms.ListViewItem[] arryViewItem;
        ImageList tftpImages = null;
        Thread tftpThread = null;
        Thread ftpDownloadThread = null;

        RallefenFtpClient rallefenFtpClient = null;
        /// <summary>
        /// All start false. They are plain fields and carry no locking.
        /// </summary>
        bool is_localTiffDir = false, is_ftp_items = false, is_ftp_download = false;
        SynchronizationContext mainThreadSynContext = null;
        private ResourceManager resourceManager;

        /// <summary>
        /// 鼠标点击全局勾子
        /// </summary>
        MouseHook mh = null;
        /// <summary>
        /// 打开文件上传FTP数据
        /// </summary>
        List<string> path_list = null;
        /// <summary>
        /// FTP上传文件的批量数量(根据网速决定)
        /// </summary>
        int ftpBatchCount = 40;
        /// <summary>
        /// 是否由FTP文件双击或拷贝或转移到Picture文件夹中(全路径)
        /// </summary>
        string ftpLocalPath = System.Windows.Forms.Application.StartupPath + @"\Picture";

        /// <summary>
        /// dyttiff 协议版本
        /// </summary>
        String rallefenTifVersion = "12001";

        /// <summary>
        /// Starts empty.
        /// </summary>
        List<string> downLoadfiles = new List<string>();
        #endregion

        #region MOUSEHOOK

        int tab_tool_index = 0;
        List<Button> tool_buttons = null;
        bool is_ListView_Opening = false;
        /// <summary>
        /// Mouse state starts with no direction and the button up.
        /// </summary>
        MouseDirection direction = MouseDirection.None;
        bool isMouseDown = false;
        Point FormLocation;
        Point mouseOffset;
        #endregion

        #region 注册救火

        /// <summary>
        /// Sets the length of p_reginfo and the exclusive upper bound for p_irandom.
        /// </summary>
        const int p_reginfolen = 10;
        bool[] p_reginfo = new bool[p_reginfolen];
        int p_irandom = 0;
        bool p_regok = false;
        bool p_timeok = false;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        int treeView_code = 0;

        /// <summary>
        /// Stays at 1900-01-01 unless both the registration read and the machine-code check
        /// succeed, in which case the extracted time replaces it.
        /// </summary>
        DateTime p_oTime = new DateTime(1900, 1, 1);
        /// <summary>
        /// Starts as "zh".
        /// </summary>
        String languageCode = "zh";
        bool refreshedaftertimerenabled = true;
        #endregion

        #region 控件
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelleft;
        private System.Windows.Forms.Panel panelright;
        private MenustriptColor menuStripMain;
        private System.Windows.Forms.Panel panelWhole;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSys;
        private System.Windows.Forms.ToolStripMenuItem MenuItemServerSetting;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSetDataFolder;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel messageLabel;
        private System.Windows.Forms.Panel panelright_right;
        private System.Windows.Forms.ContextMenuStrip contextMenuTreeView;
        private System.Windows.Forms.ContextMenuStrip contextMenuListView;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVOpen;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVCut;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVCopy;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVPaste;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVDelete;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVRename;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVSelectAll;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.Panel panelSingleFile;
        private System.Windows.Forms.Timer timerGeneral;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeViewCreateFolder;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeViewCut;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeViewCopy;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeViewPaste;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeViewDelete;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeViewRename;
        private System.Windows.Forms.TabControl tabControlFileInfo;
        private System.Windows.Forms.TabPage tabPageImage;
        private System.Windows.Forms.TabPage tabPageVideo;
        private System.Windows.Forms.TabPage tabPageGPS;
        private System.Windows.Forms.Label label_max_temp;
        private System.Windows.Forms.Label label_altitude;
        private System.Windows.Forms.Label label_dimension;
        private System.Windows.Forms.Label label_longitude;
        private System.Windows.Forms.Label label_parsing;
        private System.Windows.Forms.Label label_size;
        private System.Windows.Forms.Label label_create_time;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label labelPMaxTemp;
        private System.Windows.Forms.Label labelPAlt;
        private System.Windows.Forms.Label labelPLat;
        private System.Windows.Forms.Label labelPLong;
        private System.Windows.Forms.Label labelPPixle;
        private System.Windows.Forms.Label labelPSize;
        private System.Windows.Forms.Label labelPCreateTime;
        private System.Windows.Forms.Label labelVDuration;
        private System.Windows.Forms.Label labelVPixle;
        private System.Windows.Forms.Label labelVSize;
        private System.Windows.Forms.Label labelVCreateTime;
        private System.Windows.Forms.Label labelGDuration;
        private System.Windows.Forms.Label labelGSize;
        private System.Windows.Forms.Label labelGCreateTime;
        private System.Windows.Forms.Label labelPMinTemp;
        private System.Windows.Forms.Label label_min_temp;
        private System.Windows.Forms.Label labelPModifyTime;
        private System.Windows.Forms.Label label_update_time;
        private System.Windows.Forms.Label labelVModifyTime;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label labelGModifyTime;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label labelFPS;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Regist;
        private System.Windows.Forms.Label labelRegInfo;
        private System.Windows.Forms.Timer timerReg;
        private System.Windows.Forms.Label labelRegTimeOver;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeViewAddFolder;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeviewCompAnalysis;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMapAnalysis;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDtempContrast;
        private System.Windows.Forms.ToolStripMenuItem MenultemDevelopStandard;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTreeviewFilter;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVCompAnalysis;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVMapAnalysis;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVDtempContrast;
        private System.Windows.Forms.ToolStripMenuItem MenuItemListVDevelopStandard;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAbout;
        private System.Windows.Forms.Label labelPShootTime;
        private System.Windows.Forms.Label label_shoot_time;
        private System.Windows.Forms.ToolStripMenuItem ServiceMenuItemFilter;
        private System.Windows.Forms.ContextMenuStrip contextMenuServe;
        private System.Windows.Forms.ToolStripMenuItem renameTask;
        private System.Windows.Forms.ToolStripMenuItem deleteTask;
        private System.Windows.Forms.ToolStripMenuItem ServerMenuItemTreeviewFilter;
        private System.Windows.Forms.Label LoadPrompt;
        private TreeViewNew treeViewLocal;
        private ProgressWithStopControl progressStop;
        private System.Windows.Forms.Panel progressStopPanel;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button but_add_analyze_directory;
        private System.Windows.Forms.Button wifi_import;
        private System.Windows.Forms.ComboBox comboBox_language;
        private System.Windows.Forms.Button report_model;
        private System.Windows.Forms.ComboBox dTempType;
        private System.Windows.Forms.NumericUpDown dTempNum;
        private System.Windows.Forms.NumericUpDown HighTemperature;
        private System.Windows.Forms.NumericUpDown LowTemperature;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTftpDown;
        private MyListView myListView;
        private System.Windows.Forms.CheckBox temp_differ;
        private System.Windows.Forms.CheckBox temp_section;
        private System.Windows.Forms.Button button_filter;
        private System.Windows.Forms.ComboBox comboBox_unit;
        private System.Windows.Forms.Label label_unit;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TabControl tabControl_tool;
        private System.Windows.Forms.TabPage tabPage_setting;
        private System.Windows.Forms.TabPage tabPage_image_input;
        private System.Windows.Forms.TabPage tabPage_screen;
        private System.Windows.Forms.TabPage tabPage_about;
        private System.Windows.Forms.ToolTip toolTip_title;
        private System.Windows.Forms.Label about_versions;
        private System.Windows.Forms.Label about_company;
        private System.Windows.Forms.Panel panel_tool;
        private System.Windows.Forms.Panel panel_tool_top;
        private System.Windows.Forms.Button but_about;
        private System.Windows.Forms.Button button_screen;
        private System.Windows.Forms.Button button_lead;
        private System.Windows.Forms.Button button_setting;
        private System.Windows.Forms.Panel panel_tab_msg;
        private System.Windows.Forms.Label label_img_model;
        private System.Windows.Forms.Panel panel_tree_title;
        private System.Windows.Forms.Label label_tree;
        private System.Windows.Forms.Panel panel_list_view_title;
        private System.Windows.Forms.Label label_company_name;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUpdate;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button usb_import;
        private System.Windows.Forms.LinkLabel linkLabel_email;
        private System.Windows.Forms.LinkLabel linkLabel_website;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel_FormClose;
        private System.Windows.Forms.Panel panel_FormMax;
        private System.Windows.Forms.Panel panel_FormMin;
        private System.Windows.Forms.Label label4;
        #endregion

        #region FORM处理
        /// <summary>
        /// Order matters: the controls must exist before renderers and handlers are attached, and
        /// resources and settings are loaded before the registration is checked.
        /// </summary>
        public MainFormAT()
        {
            // Alternates values by index parity: indices 0, 2, 4, 6, 8 are true and 1, 3, 5, 7, 9
            // are false.
            for (int i = 0; i < p_reginfolen; i++)
            {
                p_reginfo[i] = ((i % 2 == 0) ? true : false);
            }

            // Creates every designer control. The context menus and progressStop used on the next
            // lines are null until this runs.
            InitializeComponent();
            this.contextMenuListView.Renderer = new MyRenderer();
            this.contextMenuTreeView.Renderer = new MyRenderer();

            stopEvent = new AutoResetEvent(false);
            // The embedded progressStop control gets its own close handler, set here rather than
            // by the designer.
            progressStop.CloseButton_click = new ProgressWithStopControl.CloseButtonClick(ProgressCloseButtonClick);

            // The delegates are built once and kept in fields, so each callback is the same
            // instance every time it is handed out.
            myAddListViewUI = new AddListViewUI(addListView);
            myAddListViewUITwo = new AddListViewUITwo(addListViewTwo);
            myProgressStep = new ProgressStep(progressStep);
            myProgressFinished = new ProcessFinished(progressFinished);
            myProgressFinishedMap = new ProcessFinishedMap(progressFinishedMap);
            myProgressFinishedImg = new ProcessFinishedImg(progressFinishedImg);
            myProgressFinishedDtemp = new ProcessFinishedDtemp(progressFinishedDtemp);

            // Runs before the registration check, so values it loads are in place when
            // ReadRegistInfo runs.
            LoadResources();
            ReadInitFile();

            // p_regok is written twice: first with the read result, then with the machine-code
            // check. p_timeok starts false and is only computed when both pass.
            p_regok = ReadRegistInfo();
            if (p_regok)
            {
                //校验时间
                String timestamp = "";
                DateTime oTime = new DateTime(1900, 1, 1);
                // Returns the timestamp text and fills oTime through the ref argument. oTime keeps
                // 1900-01-01 if it is not assigned.
                timestamp = DeviceHelperClient.ExtractTimeStamp(COMMON.m_Registration, ref oTime);

                listViewCount = 0;
                this.StatusLabel.Text = "0";
                //校验机器码
                String machinecode = DeviceHelperClient.GetMachineCode();
                // Validates the pair of machine code and timestamp against the embedded public
                // key. A false result leaves p_oTime and p_timeok at their defaults.
                p_regok = DeviceHelperClient.CheckCode(machinecode, timestamp, Thermal.resources.Keys.PublicKey);
                if (p_regok)
                {
                    p_oTime = oTime;
                    // True when the stored time is at or after the current clock, including
                    // equality. A time already past gives false.
                    p_timeok = (p_oTime >= System.DateTime.Now);
                }
                // Next(10) returns 0 through 9, a valid index into p_reginfo. It runs whenever the
                // read succeeded, even if the code check failed. Otherwise p_irandom stays 0.
                Random random = new Random();
                p_irandom = random.Next(p_reginfolen);
            }
        }
        #endregion

    }
}
