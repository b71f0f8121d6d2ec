/*
 * Main window of the analysis program. The constructor builds the UI and creates delegates over
 * the progress and list-view callbacks. It then loads resources and settings, and checks
 * registration against this machine's code and an expiry time. Work that runs with a progress
 * window reports through progressStep and one of the progressFinished variants. Each variant tears
 * down the shared progressForm and, for a comprehensive-analysis result, opens its own result
 * dialog. The close handler aborts whichever worker thread matches the closing progress window's
 * type. addListView appends one file's row to the list view and updates the row count in the
 * status bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using ComprehensiveAnalysis;
using ReportForm;
using COMMONUIHelper;
using IRAnalysis;
using CompAnalysis;
using System.Configuration;
using CompAnalysis.Interfaces;
using TiffextDll;
using FTPClient;
using HproseDLL;
using TIFFWITHTEMP;

namespace Analysis
{
    public partial class MainFormAT : BaseForm
    {
        #region variable

        private int resultcount;
        private string analysisType = "";
        public string resultsText = "";

        private Thread m_FilterThread;
        private DelegateEndFilter myEndFilter;
        /// <summary>
        /// Created unsignalled in the constructor; as an AutoResetEvent it releases one waiter per
        /// Set and then resets itself.
        /// </summary>
        private AutoResetEvent stopEvent;
        private string atalsType;
        private string deptID;
        private string taskName;
        private string fileViewSource;
        private string presentServerPath;

        /// <summary>
        /// Static, so the value is shared by every instance of this form rather than held per
        /// window.
        /// </summary>
        public static string tokenForm;
        private Configuration m_config;

        /// <summary>
        /// The comprehensive-analysis and upload threads are the ones aborted by the progress close
        /// handler, chosen by the progress window's type.
        /// </summary>
        private Thread m_ListViewThread;
        private Thread m_toFileUpload;
        private Thread m_compAnalysisThread;

        /// <summary>
        /// Delegate wrappers over addListView and addListViewTwo, created once in the constructor.
        /// </summary>
        private AddListViewUI myAddListViewUI;
        /// <summary>
        /// Rows added through addListView; its text is mirrored into StatusLabel after each added
        /// row.
        /// </summary>
        private int listViewCount;

        private AddListViewUITwo myAddListViewUITwo;

        private HproseDLL.RALLEFENHproseClient mHProseClient;
        private bool isServerLogin;

        private ProgressStep myProgressStep;
        /// <summary>
        /// The one progress window in use; null means none is open. Every finished callback closes
        /// it and sets it back to null, and progressStep ignores steps while it is null.
        /// </summary>
        private ProgressForm progressForm = null;
        private ProcessFinished myProgressFinished;
        private ProcessFinishedMap myProgressFinishedMap;
        private ProcessFinishedImg myProgressFinishedImg;
        private ProcessFinishedDtemp myProgressFinishedDtemp;

        private List<double[]> gpsList = new List<double[]>();
        private List<string> ftpList;

        private int ftpShowIndex = 0;
        private int ftpBatchCount = 40;
        private ListViewItem[] arryViewItem = null;
        /// <summary>
        /// Computed once at construction: a Picture folder under the application's startup
        /// directory.
        /// </summary>
        private string ftpLocalPath = Application.StartupPath + "\\Picture";
        private string rallefenTifVersion = "12001";
        private ImageList tftpImages;
        private Thread tftpThread;
        private Thread ftpDownloadThread;
        private RallefenFtpClient rallefenFtpClient = null;
        private List<string> downLoadfiles = new List<string>();
        private bool is_localTiffDir = false;
        private bool is_ftp_items = false;
        private bool is_ftp_download = false;
        private SynchronizationContext mainThreadSynContext;
        private ResourceManager resourceManager;
        private MouseHook mh;

        private MouseDirection direction = MouseDirection.None;
        private List<string> path_list;
        private int tab_tool_index;
        private List<System.Windows.Forms.Button> tool_buttons;
        private string languageCode = "zh";
        private bool is_ListView_Opening = false;
        private int treeView_code;

        private bool isMouseDown;
        private Point FormLocation;
        private Point mouseOffset;
        #endregion

        #region 注册信息
        //注册码
        private bool[] p_reginfo = new bool[p_reginfolen];
        /// <summary>
        /// Set only when the first registration read succeeds; otherwise it keeps the default 0.
        /// </summary>
        private int p_irandom;
        private bool p_regok = false;
        private bool p_timeok = false;
        /// <summary>
        /// Stays at 1900-01-01 unless the registration code check passes and supplies a real expiry
        /// time.
        /// </summary>
        private DateTime p_oTime = new DateTime(1900, 1, 1);
        private bool refreshedaftertimerenabled = true;
        private const int p_reginfolen = 10;
        #endregion

        #region controls
        private IContainer components;
        private Panel panelleft;
        private Panel panelright;
        private MenustriptColor menuStripMain;
        private Panel panelWhole;
        private ToolStripMenuItem MenuItemSys;
        private ToolStripMenuItem MenuItemServerSetting;
        private ToolStripMenuItem MenuItemSetDataFolder;
        private Splitter splitter1;
        private StatusStrip statusStripMain;
        private ToolStripStatusLabel messageLabel;
        private Panel panelright_right;
        private ContextMenuStrip contextMenuTreeView;
        private ContextMenuStrip contextMenuListView;
        private ToolStripMenuItem MenuItemListVOpen;
        private ToolStripMenuItem MenuItemListVCut;
        private ToolStripMenuItem MenuItemListVCopy;
        private ToolStripMenuItem MenuItemListVPaste;
        private ToolStripMenuItem MenuItemListVDelete;
        private ToolStripMenuItem MenuItemListVRename;
        private ToolStripMenuItem MenuItemListVSelectAll;
        private ToolStripStatusLabel StatusLabel;
        private Panel panelSingleFile;
        private System.Windows.Forms.Timer timerGeneral;
        private ToolStripMenuItem MenuItemTreeViewCreateFolder;
        private ToolStripMenuItem MenuItemTreeViewCut;
        private ToolStripMenuItem MenuItemTreeViewCopy;
        private ToolStripMenuItem MenuItemTreeViewPaste;
        private ToolStripMenuItem MenuItemTreeViewDelete;
        private ToolStripMenuItem MenuItemTreeViewRename;
        private TabControl tabControlFileInfo;
        private TabPage tabPageImage;
        private TabPage tabPageVideo;
        private TabPage tabPageGPS;
        private Label label_max_temp;
        private Label label_altitude;
        private Label label_dimension;
        private Label label_longitude;
        private Label label_parsing;
        private Label label_size;
        private Label label_create_time;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label8;
        private Label label10;
        private Label label15;
        private Label labelPMaxTemp;
        private Label labelPAlt;
        private Label labelPLat;
        private Label labelPLong;
        private Label labelPPixle;
        private Label labelPSize;
        private Label labelPCreateTime;
        private Label labelVDuration;
        private Label labelVPixle;
        private Label labelVSize;
        private Label labelVCreateTime;
        private Label labelGDuration;
        private Label labelGSize;
        private Label labelGCreateTime;
        private Label labelPMinTemp;
        private Label label_min_temp;
        private Label labelPModifyTime;
        private Label label_update_time;
        private Label labelVModifyTime;
        private Label label25;
        private Label labelGModifyTime;
        private Label label16;
        private Panel panel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button button2;
        private Label labelFPS;
        private Label label17;
        private ToolStripMenuItem MenuItem_Regist;
        private Label labelRegInfo;
        private System.Windows.Forms.Timer timerReg;
        private Label labelRegTimeOver;
        private ToolStripMenuItem MenuItemTreeViewAddFolder;
        private System.Windows.Forms.Button buttonFormMin;
        private System.Windows.Forms.Button buttonFormMax;
        private Label labelPShootTime;
        private Label label_shoot_time;
        private ToolStripMenuItem ServiceMenuItemFilter;
        private ContextMenuStrip contextMenuServe;
        private ToolStripMenuItem renameTask;
        private ToolStripMenuItem deleteTask;
        private ToolStripMenuItem ServerMenuItemTreeviewFilter;
        private Label LoadPrompt;
        private TreeViewNew treeViewLocal;
        private ProgressWithStopControl progressStop;
        private Panel progressStopPanel;
        private Label label26;
        private System.Windows.Forms.Button but_add_analyze_directory;
        private System.Windows.Forms.Button wifi_import;
        private ComboBox comboBox_language;
        private System.Windows.Forms.Button report_model;
        private ComboBox dTempType;
        private NumericUpDown dTempNum;
        private NumericUpDown HighTemperature;
        private NumericUpDown LowTemperature;
        private ToolStripMenuItem MenuItemTftpDown;
        private MyListView myListView;
        private CheckBox temp_differ;
        private CheckBox temp_section;
        private System.Windows.Forms.Button button_filter;
        private ComboBox comboBox_unit;
        private Label label_unit;
        private Label label19;
        private TabControl tabControl_tool;
        private TabPage tabPage_setting;
        private TabPage tabPage_image_input;
        private TabPage tabPage_screen;
        private TabPage tabPage_about;
        private ToolTip toolTip_title;
        private Label about_versions;
        private Label about_company;
        private Panel panel_tool;
        private Panel panel_tool_top;
        private System.Windows.Forms.Button but_about;
        private System.Windows.Forms.Button button_screen;
        private System.Windows.Forms.Button button_lead;
        private System.Windows.Forms.Button button_setting;
        private Panel panel_tab_msg;
        private Label label_img_model;
        private Panel panel_tree_title;
        private Label label_tree;
        private Panel panel_list_view_title;
        private Label label_company_name;
        private ToolStripMenuItem MenuItemUpdate;
        private Panel panel3;
        private System.Windows.Forms.Button usb_import;
        #endregion

        /// <summary>
        /// Sets up the form in a fixed order: registration array, designer controls, renderers and
        /// callbacks, resources and init file, then the registration check. The check reads the
        /// stored registration, extracts its time stamp, and verifies machine code plus time stamp
        /// against the public key. Expiry is compared only when that verification passes.
        /// </summary>
        public MainFormAT()
        {
            // Alternates values by index parity: indexes 0, 2, 4, 6, 8 become true and 1, 3, 5, 7,
            // 9 become false.
            for (int ir = 0; ir < p_reginfolen; ir++)
            {
                this.p_reginfo[ir] = ir % 2 == 0 ? true : false;
            }

            InitializeComponent();
            // Both context menus share a custom renderer instance type; the tree view menu gets
            // its own instance.
            this.contextMenuListView.Renderer = new MyRenderer();
            this.contextMenuTreeView.Renderer = new MyRenderer();

            this.stopEvent = new AutoResetEvent(false);
            // The progress control's close button is routed to ProgressCloseButtonClick.
            this.progressStop.CloseButton_click = this.ProgressCloseButtonClick;

            // The ProgressFinished* delegates wrap the four finished callbacks below. Each variant
            // differs only in which dialog setup it calls with the result.
            this.myAddListViewUI = new AddListViewUI(this.addListView);
            this.myAddListViewUITwo = new AddListViewUITwo(this.addListViewTwo);
            this.myProgressStep = new ProgressStep(this.progressStep);
            this.myProgressFinished = new ProcessFinished(this.progressFinished);
            this.myProgressFinishedMap = new ProcessFinishedMap(progressFinishedMap);
            this.myProgressFinishedImg = new ProcessFinishedImg(progressFinishedImg);
            this.myProgressFinishedDtemp = new ProcessFinishedDtemp(progressFinishedDtemp);

            LoadResources();
            ReadInitFile();
            // If this first stage fails, the whole block is skipped. p_timeok then stays false,
            // p_oTime stays 1900-01-01 and p_irandom stays 0.
            this.p_regok = ReadRegistInfo();
            if (this.p_regok == true)
            {
                string strRegTime = "";
                DateTime oTime = new DateTime(1900, 1, 1);
                // Fills oTime through the ref argument and returns the time stamp as a string;
                // that string is what the code check below verifies.
                strRegTime = DeviceHelperClient.ExtractTimeStamp(COMMON.m_Registration, ref oTime);
                this.listViewCount = 0;
                this.StatusLabel.Text = "0";
                string strMCode = DeviceHelperClient.GetMachineCode();
                // The machine code and time string are checked against the public key, and the
                // result overwrites p_regok. A registration read that succeeded can therefore
                // still end up false here.
                this.p_regok = DeviceHelperClient.CheckCode(strMCode, strRegTime, Analysis.resources.Keys.PublicKey);
                if (this.p_regok == true)
                {
                    this.p_oTime = oTime;
                    // True when the expiry is now or later. An expiry of yesterday gives false
                    // even though p_regok is true.
                    this.p_timeok = this.p_oTime >= System.DateTime.Now;
                }
                Random m_rd = new Random();
                // Next(10) yields an index from 0 to 9, matching p_reginfo's bounds.
                this.p_irandom = m_rd.Next(p_reginfolen);
            }
        }

        /// <summary>
        /// Forwards a step count to the progress window's control. Steps that arrive before a
        /// window exists or after it was closed are dropped silently.
        /// </summary>
        public void progressStep(int setp)
        {
            if (this.progressForm == null)
            {
                return;
            }
            this.progressForm.progressWithStopControl1.Forward(setp);
        }

        /// <summary>
        /// Closes the progress window and then acts on the finished type. CompAnalysis hands the
        /// result to a CompAnalysisForm via SetFileInfos: a true return shows it modally, a false
        /// return shows a message box instead. UploadFile only clears the upload thread reference.
        /// Any other type does nothing beyond closing the window.
        /// </summary>
        public void progressFinished(ProgressType type, object result)
        {
            if (this.progressForm != null)
            {
                // Hidden, closed and then nulled, so any late progressStep call after this point
                // is ignored.
                this.progressForm.Hide();
                this.progressForm.Close();
                this.progressForm = null;
            }
            switch (type)
            {
                case ProgressType.CompAnalysis:
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                    {
                        // A non-null result must be an array of FileInfoCompAnalysis lists,
                        // otherwise the cast throws InvalidCastException. A null result is passed
                        // on as null and the dialog setup decides what that means.
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    }
                    CompAnalysisForm compForm = new CompAnalysisForm(COMMON.m_TempUnit);
                    if (compForm.SetFileInfos(fileInfos))
                    {
                        compForm.ShowDialog();
                        return;
                    }
                    MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    return;
                case ProgressType.UploadFile:
                    this.m_toFileUpload = null;
                    return;
            }
        }

        /// <summary>
        /// Same flow as progressFinished, but the comprehensive result goes through SetFileInfosMap
        /// before the dialog is shown.
        /// </summary>
        public void progressFinishedMap(ProgressType type, object result)
        {
            if (this.progressForm != null)
            {
                this.progressForm.Hide();
                this.progressForm.Close();
                this.progressForm = null;
            }
            switch (type)
            {
                case ProgressType.CompAnalysis:
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                    {
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    }
                    CompAnalysisForm compForm = new CompAnalysisForm(COMMON.m_TempUnit);
                    if (compForm.SetFileInfosMap(fileInfos))
                    {
                        compForm.ShowDialog();
                        return;
                    }
                    MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    return;
                case ProgressType.UploadFile:
                    this.m_toFileUpload = null;
                    return;
            }
        }

        /// <summary>
        /// Same flow as progressFinished, but the comprehensive result fills an
        /// ImgStandardDevelopForm instead of a CompAnalysisForm.
        /// </summary>
        public void progressFinishedImg(ProgressType type, object result)
        {
            if (this.progressForm != null)
            {
                this.progressForm.Hide();
                this.progressForm.Close();
                this.progressForm = null;
            }
            switch (type)
            {
                case ProgressType.CompAnalysis:
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                    {
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    }
                    ImgStandardDevelopForm imgForm = new ImgStandardDevelopForm();
                    if (imgForm.SetFileInfos(fileInfos))
                    {
                        imgForm.ShowDialog();
                        return;
                    }
                    MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    return;
                case ProgressType.UploadFile:
                    this.m_toFileUpload = null;
                    return;
            }
        }

        /// <summary>
        /// Same flow as progressFinished, with the extra dtempConditions string passed along with
        /// the result to SetFileInfosDtemp.
        /// </summary>
        public void progressFinishedDtemp(ProgressType type, object result, string dtempConditions)
        {
            if (this.progressForm != null)
            {
                this.progressForm.Hide();
                this.progressForm.Close();
                this.progressForm = null;
            }
            switch (type)
            {
                case ProgressType.CompAnalysis:
                    List<FileInfoCompAnalysis>[] fileInfos = null;
                    if (result != null)
                    {
                        fileInfos = (List<FileInfoCompAnalysis>[])result;
                    }
                    CompAnalysisForm compForm = new CompAnalysisForm(COMMON.m_TempUnit);
                    if (compForm.SetFileInfosDtemp(fileInfos, dtempConditions))
                    {
                        compForm.ShowDialog();
                        // A form shown with ShowDialog is not disposed when closed, so it is
                        // disposed here once the modal call returns.
                        compForm.Dispose();
                        return;
                    }
                    MessageBox.Show("所选目录下，无可供分析的有效数据！");
                    return;
                case ProgressType.UploadFile:
                    this.m_toFileUpload = null;
                    return;
            }
        }

        /// <summary>
        /// The type is read from the progress window before it is closed, because the window
        /// reference is cleared right after. With no window open the type stays None and no thread
        /// is touched.
        /// </summary>
        private void progressWithStopControl1_CloseButton_click(object sender, EventArgs e)
        {
            ProgressType type = ProgressType.None;
            if (this.progressForm != null)
            {
                type = this.progressForm.progressType;
                this.progressForm.Close();
            }
            this.progressForm = null;
            switch (type)
            {
                case ProgressType.CompAnalysis:
                    if (this.m_compAnalysisThread != null)
                    {
                        if (this.m_compAnalysisThread.IsAlive)
                        {
                            // Thread.Abort raises a ThreadAbortException inside the worker. The
                            // reference is then cleared so a later run starts from null.
                            this.m_compAnalysisThread.Abort();
                        }
                        this.m_compAnalysisThread = null;
                    }
                    break;
                case ProgressType.UploadFile:
                    if (this.m_toFileUpload != null)
                    {
                        if (this.m_toFileUpload.IsAlive)
                        {
                            this.m_toFileUpload.Abort();
                        }
                        this.m_toFileUpload = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds the row's image first and then points ImageIndex at the last image in the list. The
        /// row's text is the file name, followed by 12 subitems in a fixed order from creation time
        /// to shoot time. Afterwards the icon is disposed and both references on ficon are cleared,
        /// so the same FileInfoWithIcon cannot be used for a second row.
        /// </summary>
        public void addListView(FileInfoWithIcon ficon)
        {
            if (ficon.largeIcon != null)
            {
                // A failed Add is only logged to the console, and the row is still added.
                try
                {
                    this.myListView.LargeImageList.Images.Add(ficon.largeIcon);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    Console.WriteLine("图像：" + ficon.fileInfoShow.filename + "加载失败！");
                }
            }
            ListViewItem item = new ListViewItem();
            item.Tag = ficon.type;
            item.Text = ficon.fileInfoShow.filename;
            // Count-1 is the image just added when Add succeeded. If the icon was null or Add
            // failed, the index points at the previous row's image, or at -1 when the list is
            // empty. For example, with 3 images and a successful add the count becomes 4 and the
            // index is 3.
            item.ImageIndex = this.myListView.LargeImageList.Images.Count - 1;
            item.SubItems.Add(ficon.fileInfoShow.createtime.ToString("yyyy-MM-dd HH:mm:ss"));
            item.SubItems.Add(ficon.fileInfoShow.modifytime.ToString("yyyy-MM-dd HH:mm:ss"));
            item.SubItems.Add(ToMegs(ficon.fileInfoShow.size));
            item.SubItems.Add(ficon.fileInfoShow.resolutex.ToString() + " x " + ficon.fileInfoShow.resolutey.ToString() + " pixel");
            item.SubItems.Add(new DoubleDMS(ficon.fileInfoShow.longitude).ToString(2));
            item.SubItems.Add(new DoubleDMS(ficon.fileInfoShow.latitude).ToString(1));
            // In this custom format the trailing m is a literal, so 12.34 becomes "12.3m" and 0.5
            // becomes "0.5m".
            item.SubItems.Add(ficon.fileInfoShow.altitude.ToString("#0.0m"));
            // With "#.00" there is no forced integer digit: 36.456 becomes "36.46", but 0.5
            // becomes ".50". The unit text from COMMON.m_TempUnit is appended.
            item.SubItems.Add(ficon.fileInfoShow.maxtemp.ToString("#.00") + COMMON.m_TempUnit);
            item.SubItems.Add(ficon.fileInfoShow.mintemp.ToString("#.00") + COMMON.m_TempUnit);
            item.SubItems.Add(ToDuration(ficon.fileInfoShow.totalSeconds));
            // Characters after the "#.0" pattern are copied as literals, so 25 frames per second
            // prints as "25.0帧/s".
            item.SubItems.Add(ficon.fileInfoShow.FPS.ToString("#.0帧/s"));
            // A shoot time earlier than 1800-01-01 is treated as absent and gives an empty cell;
            // for example, DateTime.MinValue ends up blank.
            if (ficon.fileInfoShow.picshoottime < DateTime.Parse("1800-01-01"))
            {
                item.SubItems.Add("");
            }
            else
            {
                item.SubItems.Add(ficon.fileInfoShow.picshoottime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            this.myListView.Items.Add(item);
            // Counts every row added here, including rows whose icon failed to load.
            this.listViewCount++;
            this.StatusLabel.Text = this.listViewCount.ToString();
            if (ficon.largeIcon != null)
            {
                ficon.largeIcon.Dispose();
            }
            ficon.largeIcon = null;
            ficon.fileInfoShow = null;
        }
    }
}
