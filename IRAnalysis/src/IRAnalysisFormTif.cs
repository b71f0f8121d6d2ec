/*
 * Shows a thermal image file in a borderless Windows Forms window, with measuring tools, palettes,
 * a temperature slider and data grids. The parameterised constructor runs Init, which picks
 * English or Chinese resources, builds the measurement grid and label controls, and calls
 * LoadResources for config values, cursors and palette bitmaps. It then opens the file and,
 * depending on isIRDataLoaded, shows or hides the analysis controls. DecideShowSize fits the raw
 * image size into the picture box's parent and stores the display size and scale in shared fields.
 * The three GetVisualImage methods rotate and flip a bitmap by m_RotFlip and scale it to that
 * stored size, so a call with isfirst true must come before any scaling.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using AnalysisSDKAdapter;
using System.Configuration;
using System.Resources;
using System.Reflection;
using Word = Microsoft.Office.Interop.Word;
using System.IO;
namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        /// <summary>
        /// Full path of the opened file; Init keeps it and takes the text after the last backslash
        /// as the window title.
        /// </summary>
        private string filename = "";
        /// <summary>
        /// Configuration opened by LoadResources from the ThermalPipeLine.exe.Config file in the
        /// startup folder.
        /// </summary>
        private System.Configuration.Configuration m_config;
        private double alarmEnvironmentTemp;
        private double alarmLng;
        private double alarmLat;
        private double alarmAltitude;
        private DateTime alarmShootingTime;
        /// <summary>
        /// Set by LoadResources from the AtalsType setting; it is the empty string when the key is
        /// absent or reading it throws.
        /// </summary>
        private string atalsType;
        /// <summary>
        /// Set by LoadResources from the TemplateWordPath setting, with the same empty-string
        /// fallback as atalsType.
        /// </summary>
        private string templateWordPath;
        /// <summary>
        /// IntPtr.Zero means no SDK handle is held yet.
        /// </summary>
        IntPtr m_sdkhandle = IntPtr.Zero;
        /// <summary>
        /// Raw image size from the file, written only when a GetVisualImage method runs with
        /// isfirst true.
        /// </summary>
        public ushort imgWidthFromFile = 0;
        public ushort imgHeightFromFile = 0;
        public ushort imgStrideFromFile = 0;
        public ushort irRawDataWidth = 0;
        public ushort irRawDataHeight = 0;
        /// <summary>
        /// Display size written by DecideShowSize; the GetVisualImage methods scale every frame to
        /// exactly this size.
        /// </summary>
        public ushort imgShowWidth = 0;
        public ushort imgShowHeight = 0;
        /// <summary>
        /// Init reads this after the file load to decide whether the slider, palette and delta
        /// controls are built or hidden.
        /// </summary>
        public bool isIRDataLoaded = false;
        Bitmap m_bitmap = null;
        /// <summary>
        /// Rotation and flip state; each GetVisualImage method applies Rotate first, then FlipX,
        /// then FlipY.
        /// </summary>
        SDK_ROTFLIP m_RotFlip = new SDK_ROTFLIP();
        
        Cursor curPoint = null;
        Cursor curRect = null;
        Cursor curElipse = null;
        Cursor curLine = null;
        Cursor curLabel = null;
        /// <summary>
        /// SHAPE_TYPE_NONE means no drawing tool is active.
        /// </summary>
        SDK_SHAPE_TYPE m_curShapeType = SDK_SHAPE_TYPE.SHAPE_TYPE_NONE;
        Point m_MouseDownPoint;
        Pen m_ShapePen;
        private float[,] m_dataTempMatrix;
        public Bitmap bmpPoint;
        public Bitmap bmpMaxTemp ;
        public Bitmap bmpMinTemp ;
        public Bitmap bmpLogo;
        public Image imgOption;
        public Image imgDelete;
        public LabelControl LabelTempHint;
        public ShapeSets mshapeSets;
        public List<PureLabel> mlabels;
        public DataGridControl dataGridShapes;
        public DataGridControl paramGrid;
        public DataGridControl locationGrid;
        public DataGridControl imageGrid;
        //自动判断图片类型
        AnalysisSDKAdapter.FileType _mFileType = FileType.FILE_TYPE_NONE;
        private ImgAttr _mImgAttr;
        public string floatFormat = "0.00";
        public int curDeltaDataNo;
        public Data curDeltaParam1;
        public Data curDeltaParam2;
        MouseDirection direction = MouseDirection.None;

        public DualSlideControl SliderControl;
        private MouseHook mh;
        public bool is_init = true;

        private List<Point> pointList = new List<Point>();
        //选中的测温框编号
        private int changeLabelNo=-1;

        private Image cutImage;
        Pen m_DashPen;
        private Control[] cs;
        private int zoomPicW;
        private int zoomPicH;
        private bool is_objs;
        private List<Panel> img_model_panels;
        /// <summary>
        /// Win32 call that makes a rounded-rectangle region; the returned handle has to be released
        /// with DeleteObject unless a window takes it over through SetWindowRgn.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        public static extern IntPtr CreateRoundRectRgn
        (
        int nLeftRect,
        int nTopRect,
        int nRightRect,
        int nBottomRect,
        int nWidthEllipse,
        int nHeightEllipse
        );
        /// <summary>
        /// Win32 call that makes an elliptic region bounded by the given rectangle; the returned
        /// handle follows the same release rule.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateEllipticRgn")]
        public static extern IntPtr CreateEllipticRgn
            (
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect
            );


        /// <summary>
        /// Win32 hit test that tells whether a point lies inside a region handle.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "PtInRegion")]
        public static extern bool PtInRegion
            (
            IntPtr hrgn,
            int X,
            int Y
            );

        /// <summary>
        /// Win32 call that frees a GDI object such as a region handle made by the calls above.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Win32 call that sets a window's visible and clickable area to a region; after a
        /// successful call the system owns that region.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowRgn")]
        public static extern int SetWindowRgn
            (
            IntPtr hWnd,
            IntPtr hRgn,
            bool bRedraw
            );
        //SetWindowRgn函数

        //其window为您的窗口句柄，rgn是在上面我们取得的区域句柄（不明白的朋友请看 API编程之:CombineRgn函数 教程）， bRedraw指明更新窗口时是否要同时重画窗口（为真的时候或风格发生变化的时候，窗口立刻同时被重画，一般为后者）。如果成功，设置窗口区域函数 SetWindowRgn将返回非零值；反之则返回零。MSDN这样解释：”window目前必须为非 子 窗口。 我们将忽略这样的一个由事实被分配给一个孩子窗口区域:区域坐标必须相对于它的窗口的绘图区域的原点”。当函数被创建后，系统拥有这个 区域，结果我们不可以总是改变区域的数据（例如SetRectRgn setpolygonRgn）。
        //SetWindowRgn是为窗口画上自定义的区域形状（窗口绘制程序应该被限制在那个指定区域的边界以绘制窗体以及鼠标的点击事件）
        //GetBoundsRect函数能够检索某个特定选定的最小限定矩形，这个函数把这个矩形放在由适当的指向矩形结构的指针参数指向的一个缓冲区中。
        [DllImport("gdi32.dll", EntryPoint = "GetBoundsRect")]
        public static extern uint GetBoundsRect(IntPtr hdc, ref DRAWRECT lprcBounds, uint flags);


        /// <summary>
        /// Win32 call that makes a region from a point array; fnPolyFillMode is the Win32 fill
        /// rule, 1 for alternate and 2 for winding.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "CreatePolygonRgn")]
        public static extern IntPtr CreatePolygonRgn(DRAWPOINT[] lppt, int cPoints, int fnPolyFillMode);

        //区间温度设置
        public bool isAutoTempSpan = true;
        /// <summary>
        /// Tolerance used with the span temperatures when the span is set automatically.
        /// </summary>
        public float spanTempTolerance = 5;
        public float maxSpanTemp;
        public float minSpanTemp;
        public int m_histogrammaxcuts = 200;//统计值区间最大值
        public float spanMaxNow;
        public float spanMinNow;


        public float maxTemp;
        public float minTemp;
        public int[] histogram;//温度直方图
        public Bitmap[] palleteBitmaps;
        public Bitmap[] DytpalleteBitmaps;
        public int curPalleteIndex = 0;
        public double picRatio;//显示尺寸与真实尺寸的比率。统一取 height_show/height_raw

        private Bitmap shoot_bitmap;
        private Bitmap ir_bitmap;
        private Bitmap vi_bitmap;
        private Bitmap ir_bitmap_min;
        private Bitmap vi_bitmap_min;
        private Bitmap ir_bitmap_max;
        private Bitmap vi_bitmap_max;

        /// <summary>
        /// Compared against VISUAL_IMAGE_MODE values in GetVisualImage to pick which stored bitmap
        /// is copied.
        /// </summary>
        private int image_model;
        private int img_model_index = 2;//默认合成图
        private int tempUnit = 0; //0:摄氏度；1：华氏度；2：开尔文温度
        private string tempUnitStr = "";//摄氏度；华氏度；开尔文温度
        private Bitmap move_bitmap ;
        private string languageCode;
        private ResourceManager resourceManager;

        //初始化报告生成表
        private System.Windows.Forms.Timer reportTimer;//报告生成计时器
        public string outReportPath = "";//报告的存储路径

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Panel panelTopLeft;
        private Panel panelTopRight_P;
        private Panel panelTop;
        private Panel panelTopMiddle;
        private Panel panelPallete;
        private PictureBox pictureBoxPaletteStand;
        private TextBox textBoxSpanMinNow;
        private TextBox textBoxSpanMaxNow;
        private Panel panelDeltaEdit;
        private ComboBox comboBoxP1Value;
        private ComboBox comboBoxP2Value;
        private ComboBox comboBoxP2Name;
        private ComboBox comboBoxP1Name;
        private Button buttonClose;
        private System.Windows.Forms.Timer timerDeltaEditClose;
        private TextBox TextBoxReferValue;
        private Panel panelTopMiddleTop;
        private Panel panelPicture;
        private Panel panelSlider;
        private RoundButton buttonAutoSpan;
        private ContextMenuStrip MenuStripOutPic;
        private ImageList imageList1;
        private Panel panel1;
        private Panel panel2;
        private ContextMenuStrip contextMenuStripRotate;
        private ToolStripMenuItem ToolStripMenuItemRotate90;
        private ToolStripMenuItem ToolStripMenuItemFlipRightLeft;
        private ToolStripMenuItem ToolStripMenuItemFlipUpDown;
        private ContextMenuStrip contextMenuStripZoom;
        private ToolStripMenuItem originally_ToolStripMenuItem;
        private ToolStripMenuItem adapt_ToolStripMenuItem;
        private ContextMenuStrip contextMenuPallete;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private Label labelFileName;
        private Button buttonPallete;
        private Panel panelPalleteButton;
        private PureLabelEdit pureLabelEdit;
        private ContextMenuStrip contextMenuStrip1;
        private Label reportMsg;
        private Panel panel_left;
        private Panel panel_fill;
        private Panel panel_top;
        private Panel panel_tif;
        private PictureBox pictureBox_tif_vi;
        private PictureBox pictureBox_tif_ir;
        private PictureBox pictureBox_shoot;
        private Button buttonPoint;
        private Button buttonCircle;
        private Button buttonLine;
        private Button buttonRect;
        private Button buttonDeltaFunc;
        private Button buttonLabel;
        private Button buttonRotate;
        private Button buttonZoom;
        private Button buttonSavePictureAs;
        private Button OutReport;
        private Panel panel_right_box;
        private Panel panelTopRight;
        private Panel panel_bottom;
        private Panel panel_msg;
        private Panel panel_basics_msg;
        private Button button_polygon;
        private Panel panel_measure;
        private Panel panel_basics_title;
        private Panel panel_measure_title;
        private Label label1;
        private Label label_basics_12_1;
        private Label label_basics_12;
        private Label label_basics_10_1;
        private Label label_basics_10;
        private Label label_basics_11_1;
        private Label label_basics_11;
        private Label label_basics_9_1;
        private Label label_basics_9;
        private Label label_basics_8_1;
        private Label label_basics_8;
        private Label label_basics_7_1;
        private Label label_basics_6_1;
        private Label label_basics_7;
        private Label label_basics_5_1;
        private Label label_basics_6;
        private Label label_basics_4_1;
        private Label label_basics_5;
        private Label label_basics_3_1;
        private Label label_basics_4;
        private Label label_basics_2_1;
        private Label label_basics_3;
        private Label label_basics_1_1;
        private Label label_basics_2;
        private Label label_basics_1;
        private Label label_basics_title;
        private Label label_temp_unit;
        private Panel panel_shoot;
        private Panel panel_vi;
        private Panel panel_ir;
        private Panel panel_margin;
        private PictureBox pictureBox_margin;
        private Panel panel_pip;
        private PictureBox pictureBox_pip;
        private Panel panel_fuse;
        private PictureBox pictureBox_fuse;
        private Label label_shoot;
        private Label label_vi;
        private Label label_ir;
        private Label label_margin;
        private Label label_pip;
        private Label label_fuse;
        private Panel panel3;
        private TextBox textBox2;
        private TextBox textBox1;
        private ToolTip toolTip_title;
        private Panel panel4;
        private Button buttonSelect;
        private Panel panel5;
        private Label label2;
        private Panel panel6;
        private Panel panel_form_close;
        private Panel panel_form_max;
        private Panel panel_form_min;

        /// <summary>
        /// 构造函数
        /// </summary>
        public IRAnalysisFormTif()
        {
            // Only builds the designer controls; Init is not run, so grids, pens, resources and
            // the file stay unset.
            InitializeComponent();
        }
        public IRAnalysisFormTif(string fn,string unit)
        {
            // Stored before Init runs because Init writes it into label_temp_unit.
            tempUnitStr = unit;
            InitializeComponent();
            // Both rotate and zoom menus use the custom MyRenderer for drawing.
            contextMenuStripRotate.Renderer = new MyRenderer();
            contextMenuStripZoom.Renderer = new MyRenderer();
            // Init does all the file-dependent setup and can be called again with another path.
            Init(fn);
        }
        public void Init(string fn)
        {
            // Only the two-letter code "en" selects English resources; every other UI language
            // falls through to the Chinese set.
            languageCode = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            if ("en".Equals(languageCode))
            {
                //加载英文资源
                resourceManager = new ResourceManager("IRAnalysis.ResourceEN", typeof(ResourceEN).Assembly);
            }
            else
            {
                //加载中文资源
                resourceManager = new ResourceManager("IRAnalysis.ResourceZH", typeof(ResourceZH).Assembly);
            }
            filename = fn;
            // LastIndexOf returns -1 when there is no backslash, so +1 gives 0 and the whole
            // string is kept; for "C:\\a\\b.tif" the result is "b.tif".
            string labelname = filename.Substring(filename.LastIndexOf("\\") + 1);//文件名
            this.Text = labelname;
            labelFileName.Text = labelname;
            m_ShapePen = new Pen(Color.White);
            // Alpha 127 gives a half-transparent white, used for dashed outlines drawn next to the
            // solid m_ShapePen.
            m_DashPen = new Pen(Color.FromArgb(127, Color.White));

            //温度提示.
            LabelTempHint = new LabelControl(new Font("Arial", 9), Color.Black, Color.LightYellow);
            // The temperature hint starts hidden and sits inside pictureBox1, so its position uses
            // picture-box coordinates.
            LabelTempHint.Visible = false;             
            pictureBox1.Controls.Add(LabelTempHint);

            mshapeSets = new ShapeSets();//定义shape集合
            // The panel width is read first so the grid can be sized to span the whole panel.
            int pw = panelTopRight.ClientSize.Width;
            dataGridShapes = new DataGridControl("测量", "");//初始化dataGridShapes
            label_temp_unit.Text = tempUnitStr;
            dataGridShapes.Width = pw;
            panelTopRight.Controls.Add(dataGridShapes);//加载进面板到panel上
            // The grid is placed one pixel down from the panel's top edge.
            Point pt = new Point(0, 1);
            dataGridShapes.Location = pt;

            // These three grids are only created here; none of them is added to a panel in Init.
            paramGrid = new DataGridControl("参数", "");
            imageGrid = new DataGridControl("图像信息", "");
            locationGrid = new DataGridControl("地理位置", "");


            // The slider panel starts hidden; even on a successful load Init adds the slider
            // without making the panel visible.
            panelSlider.Visible = false;

            // Resources are loaded before the file is opened, so the palette bitmaps and cursors
            // exist when the load runs.
            LoadResources();//加载静态资源

            // Any exception from the file load is written to the console and swallowed, and Init
            // continues with isIRDataLoaded as it stands.
            try
            {
                OpenFileTif();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);  
            }
    
            if (isIRDataLoaded)
            {
                // Child index 0 is the top of the z-order, so panelDeltaEdit is drawn above
                // dataGridShapes, which shares panelTopRight.
                panelTopRight.Controls.SetChildIndex(panelDeltaEdit, 0);
                // The reference entry of the measurement grid is offered as an operand in both
                // delta combo boxes.
                comboBoxP1Name.Items.Add(dataGridShapes.referShortName);
                comboBoxP2Name.Items.Add(dataGridShapes.referShortName);
                // The reference value is shown with two decimals, e.g. 25 becomes "25.00".
                TextBoxReferValue.Text = dataGridShapes.referValue.ToString("0.00");
                SliderControl = new DualSlideControl(1); //为其赋值参数

                // The slider fills the panel width minus the auto-span button, leaving room for
                // the button at the side.
                SliderControl.Width = panelSlider.Width - buttonAutoSpan.Width;
                SliderControl.Height = panelSlider.Height;
                SliderControl.Location = new Point(0, 0);
                panelSlider.Controls.Add(SliderControl);
                // Index 0 puts the slider at the front of panelSlider's z-order.
                panelSlider.Controls.SetChildIndex(SliderControl, 0);

            }
            else
            {
                // Without IR data every temperature tool is hidden: the delta panel, the palette,
                // its button and the delta function button.
                panelDeltaEdit.Visible = false;
                panelPallete.Visible = false;
                panelPalleteButton.Visible = false;
                buttonDeltaFunc.Visible = false;
            }
        }
        #region 窗口最大最小化
        private Point FormLocation;     //form的location
        private Point mouseOffset;      //鼠标的按下位置
        private bool isMouseDown = false;//鼠标是否按下
        #region 加载资源
        public void LoadResources()
        {
            #region 配置文件
            // The config file is always looked for next to the running executable under a fixed
            // name, not under this assembly's own config name.
            string strExeFile = string.Format("{0}\\ThermalPipeLine.exe.Config", System.Windows.Forms.Application.StartupPath);
            ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();
            configFile.ExeConfigFilename = strExeFile;
            // ConfigurationUserLevel.None opens the file as machine-level config, with no
            // user-level overrides merged in.
            this.m_config = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
            KeyValueConfigurationElement targetShow;
            try
            {
                // Indexing Settings with a missing key gives null, which the next line maps to the
                // empty string.
                targetShow = this.m_config.AppSettings.Settings["AtalsType"];
                if (targetShow != null)
                {
                    this.atalsType = targetShow.Value;
                }
                else
                {
                    this.atalsType = "";
                }
            }
            catch (System.Exception ex)
            {
                this.atalsType = "";
            }
            try
            {
                targetShow = this.m_config.AppSettings.Settings["TemplateWordPath"];
                if (targetShow != null)
                {
                    this.templateWordPath = targetShow.Value;
                }
                else
                {
                    this.templateWordPath = "";
                }
            }
            catch (System.Exception ex)
            {
                this.templateWordPath = "";
            }
            #endregion
            // Embedded resource names are the assembly name, then ".resources.", then the file
            // name, so rn forms the prefix of every lookup below.
            Assembly asm = Assembly.GetExecutingAssembly();
            string rn = asm.GetName().Name.ToString();

            Stream StreamPoint;
            Stream StreamMaxTemp;
            Stream StreamMinTemp;
            Stream StreamImgOption;
            Stream StreamImgDelete;
            Stream StreamCurPoint;
            Stream StreamCurLabel;
            Stream StreamCurRect;
            Stream StreamCurElipse;
            Stream StreamCurLine;
            Stream StreamLogoico;

            //色差条加载
            palleteBitmaps = new Bitmap[8];
            DytpalleteBitmaps = new Bitmap[5];
            try
            {
                // Streams are only fetched here; the bitmaps and cursors are built from them after
                // the try block.
                StreamCurPoint = asm.GetManifestResourceStream(rn + ".resources.CursorPoint.cur");
                StreamCurLabel = asm.GetManifestResourceStream(rn + ".resources.CursorLabel.cur");
                StreamCurRect = asm.GetManifestResourceStream(rn + ".resources.CursorRect.cur");
                StreamCurElipse = asm.GetManifestResourceStream(rn + ".resources.CursorElipse.cur");
                StreamCurLine = asm.GetManifestResourceStream(rn + ".resources.CursorLine.cur");
                StreamPoint = asm.GetManifestResourceStream(rn + ".resources.point.bmp");
                StreamMaxTemp = asm.GetManifestResourceStream(rn + ".resources.MaxTemp.bmp");
                StreamMinTemp = asm.GetManifestResourceStream(rn + ".resources.MinTemp.bmp");
                StreamImgOption = asm.GetManifestResourceStream(rn + ".resources.ImgOption.bmp");
                StreamImgDelete = asm.GetManifestResourceStream(rn + ".resources.ImgDelete.bmp");
                StreamLogoico = asm.GetManifestResourceStream(rn + ".resources.Logo.ico");

                //珊瑚 0
                palleteBitmaps[0] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_tyrian.png"));
                //白热 1
                palleteBitmaps[1] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_white.png"));
                //黑热 2
                palleteBitmaps[2] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_black.png"));
                //光谱 3
                palleteBitmaps[3] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_spectra.png"));
                //冰川 4
                palleteBitmaps[4] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_coolcool.png"));
                //铁红 5
                palleteBitmaps[5] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_iron.png"));
                //极热 6
                palleteBitmaps[6] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_hottest.png"));
                //极冷 7
                palleteBitmaps[7] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.tif_pallet_coldest.png"));

                //加载DYT色差条
                DytpalleteBitmaps[0] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.seek_whiteHot.bmp"));
                DytpalleteBitmaps[1] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.seek_blackHot.bmp"));
                DytpalleteBitmaps[2] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.seek_iron.bmp"));
                DytpalleteBitmaps[3] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.seek_tyrian.bmp"));
                DytpalleteBitmaps[4] = new Bitmap(asm.GetManifestResourceStream(rn + ".resources.seek_rainbow.bmp"));
            }
            catch
            {
                // On any failure a message is shown and the method returns, leaving the cursors
                // and marker bitmaps unset; palette slots filled before the failing load keep
                // their bitmaps.
                MessageBox.Show("Error accessing resources!");
                return;
            }

            // Built from the streams fetched above; these are the marker images for points and for
            // maximum and minimum temperature.
            bmpPoint = new Bitmap(StreamPoint);
            bmpMaxTemp = new Bitmap(StreamMaxTemp);
            bmpMinTemp = new Bitmap(StreamMinTemp);
            bmpLogo = new Bitmap(StreamLogoico);
            imgOption = new Bitmap(StreamImgOption);
            imgDelete = new Bitmap(StreamImgDelete);

            // Cursors for the point, rectangle, ellipse, line and label tools, built from the
            // embedded .cur streams.
            curPoint = new Cursor(StreamCurPoint);
            curRect = new Cursor(StreamCurRect);
            curElipse = new Cursor(StreamCurElipse);
            curLine = new Cursor(StreamCurLine);
            curLabel = new Cursor(StreamCurLabel);
        }
        #endregion
        /// <summary>
        /// 随着上下面板的拉动，动态调整show的大小
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void DecideShowSize(ushort width, ushort height)
        {
            // Fits a width-by-height image into pictureBox1's parent while keeping its aspect
            // ratio, and stores the scale in picRatio. For 640x512 in an 800x600 parent, 1.25 is
            // less than 1.333, so height fits: picRatio = 600/512 = 1.171875, height 600, width
            // (int)(1.171875*640) = 750. For 1280x512 the image is wider, so picRatio = 800/1280 =
            // 0.625, width 800, height 320.
            Control parent = pictureBox1.Parent;
            double ratiofrom = (double)width / (double)height;
            double ratioto = (double)parent.Width / (double)parent.Height;

            // Equal ratios fill the parent's client area in both directions, with no letterboxing.
            if (ratiofrom == ratioto)
            {
                picRatio = (double)parent.Width / (double)width;
                pictureBox1.Width = parent.ClientSize.Width;
                pictureBox1.Height = parent.ClientSize.Height;
                imgShowWidth = (ushort)pictureBox1.Width;
                imgShowHeight = (ushort)pictureBox1.Height;
            }
            else
            {
                // Wider than the parent: width fills it and picRatio is a width ratio, so the
                // height comes out smaller than the parent's.
                if (ratiofrom > ratioto)
                {
                    picRatio = (double)parent.Width / (double)width;
                    pictureBox1.Width = parent.ClientSize.Width;
                    pictureBox1.Height = (int)(picRatio * (double)height);
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }
                else
                {
                    // Taller or narrower than the parent: height fills it and picRatio is a height
                    // ratio.
                    picRatio = (double)parent.Height / (double)height;
                    pictureBox1.Height = parent.ClientSize.Height;
                    pictureBox1.Width = (int)(picRatio * (double)width);
                    imgShowWidth = (ushort)pictureBox1.Width;
                    imgShowHeight = (ushort)pictureBox1.Height;
                }
            }
        }
        /// <summary>
        /// Returns a new bitmap of the view chosen by image_model, turned by m_RotFlip and scaled
        /// to imgShowWidth x imgShowHeight; the caller owns it. With isfirst true it first records
        /// the raw size and runs DecideShowSize, which sets the target size for this call and later
        /// ones.
        /// </summary>
        public Bitmap GetVisualImage(bool isfirst = false)
        {
            Bitmap bitmap = null;
            // Each case casts a VISUAL_IMAGE_MODE value to int because image_model is stored as an
            // int.
            switch (image_model)
            {
                case (int)VISUAL_IMAGE_MODE.VIEW_MODE_IR:
                    bitmap = CopyBitmep(ir_bitmap);
                    break;
                case (int)VISUAL_IMAGE_MODE.VIEW_MODE_VI:
                    bitmap = CopyBitmep(vi_bitmap);
                    break;
                case (int)VISUAL_IMAGE_MODE.VIEW_MODE_SHOOT:
                    bitmap = CopyBitmep(shoot_bitmap);
                    break;
                case (int)VISUAL_IMAGE_MODE.VIEW_MODE_VI_MIN:
                    break;
                case (int)VISUAL_IMAGE_MODE.VIEW_MODE_VI_MAX:
                    break;
                case (int)VISUAL_IMAGE_MODE.VIEW_MODE_SYNTHETISM:
                    break;
                default:
                    break;
            }
            // Only the IR, VI and SHOOT modes assign a bitmap, a copy of the stored view, so the
            // turns and the scaling below leave the stored view as it is. Every other mode leaves
            // it null, and the Width read below, or the RotateFlip call, then throws
            // NullReferenceException.
            if (isfirst)
            {
                //这里是文件长宽与摄像机重添加后图像长宽不一致导致的问题
                imgWidthFromFile = (ushort)bitmap.Width;
                // The raw size is read from the bitmap before any rotation, so a 90 or 270 degree
                // turn does not change the recorded size.
                imgHeightFromFile = (ushort)bitmap.Height;
                // This is width*3, the byte length of one 24-bit RGB row, cast to ushort.
                imgStrideFromFile = (ushort)(bitmap.Width * 3);
                // DecideShowSize must run before the first scaling, or imgShowWidth and
                // imgShowHeight are still 0.
                DecideShowSize(imgWidthFromFile, imgHeightFromFile);
            }
            //然后右键旋转功能已经实现。
            if (this.m_RotFlip.Rotate != 0)
            {
                // Only 90, 180 and 270 are handled; any other non-zero Rotate value leaves the
                // image unturned.
                switch (m_RotFlip.Rotate)
                {
                    //只是用于画布旋转，数据并没有改变。
                    case 90:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                }
            }
            // The flips come after the rotation, so FlipX mirrors the already-turned image.
            if (m_RotFlip.FlipX)
            {
                //左右翻转
                bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            }
            // Turning by 180 degrees and then mirroring left to right is the same as mirroring top
            // to bottom.
            if (m_RotFlip.FlipY)
            {
                //上下翻转
                bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            //尺寸没有变化就直接返回不需要缩放了。
            if (imgShowWidth == bitmap.Width)
            {
                // Only the width is compared; when it already matches the display width the turned
                // copy is returned unscaled, whatever its height.
                return bitmap;
            }
            // The target is the stored display size, so the image is stretched to imgShowWidth x
            // imgShowHeight even if a quarter turn has swapped its sides.
            Bitmap smallbitmap = new Bitmap((int)(imgShowWidth), (int)(imgShowHeight));
            Graphics gs = Graphics.FromImage(smallbitmap);
            gs.InterpolationMode= System.Drawing.Drawing2D.InterpolationMode.High; //设置高质量插值法
            gs.SmoothingMode= System.Drawing.Drawing2D.SmoothingMode.HighQuality;//设置高质量、低速度呈现
            gs.CompositingQuality= System.Drawing.Drawing2D.CompositingQuality.HighQuality;//设置高质量，低速度合成图像
            gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//消除锯齿
             /* 第二个rectangle是在原image对象中截取的区域，截取图其实就是缩小图片的过程，方便清晰图片的显示
                截取和放大或缩小应该是在原始图像按照坐标系进行截取，而放大或缩小应该是截取才截取的图像进行缩放。
                总的来说就是——先截取，后放大或缩小                                                                     */
            gs.DrawImage(bitmap, new Rectangle(0, 0, (int)imgShowWidth, (int)imgShowHeight), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
            // The Graphics is disposed once drawing ends, before the result is returned.
            gs.Dispose();
            // The disposed bitmap is the private copy, so the stored view bitmap stays usable for
            // later calls.
            bitmap.Dispose();
            return smallbitmap;
        }
        //将Yoseen红外设备返回的图像按显示尺寸调整后返回进行显示
        public Bitmap GetVisualImageQuareren(Bitmap bitmap, bool isfirst = false)
        {
            // Unlike GetVisualImage, this works on the caller's bitmap in place: the rotations
            // change it, and after scaling it is disposed, so the caller must use only the
            // returned bitmap.
            if (isfirst)
            {
                //这里是文件长宽与摄像机重添加后图像长宽不一致导致的问题
                imgWidthFromFile = (ushort)bitmap.Width;
                imgHeightFromFile = (ushort)bitmap.Height;
                // For a 640 pixel wide image this stores 1920; widths above 21845 wrap when the
                // product is cast to ushort.
                imgStrideFromFile = (ushort)(bitmap.Width * 3);
                DecideShowSize(imgWidthFromFile, imgHeightFromFile);
            }
            //右键旋转功能已经实现。
            if (this.m_RotFlip.Rotate != 0)
            {
                // Same rotation rule as GetVisualImage: only 90, 180 and 270 have an effect.
                switch (m_RotFlip.Rotate)
                {
                    //只是用于画布旋转，数据并没有改变。
                    case 90:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                }
            }
            if (m_RotFlip.FlipX)
            {
                //左右翻转
                bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            }
            if (m_RotFlip.FlipY)
            {
                //上下翻转
                bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            //尺寸没有变化就直接返回不需要缩放了。
            if (imgShowWidth == bitmap.Width)
            {
                // Here the returned object is the caller's own bitmap, turned in place, not a
                // copy.
                return bitmap;
            }
            Bitmap smallbitmap = new Bitmap((int)(imgShowWidth), (int)(imgShowHeight));
            Graphics gs = Graphics.FromImage(smallbitmap);
            gs.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High; //设置高质量插值法
            gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//设置高质量、低速度呈现
            gs.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;//设置高质量，低速度合成图像
            gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//消除锯齿
                                                                                /* 第二个rectangle是在原image对象中截取的区域，截取图其实就是缩小图片的过程，方便清晰图片的显示
                                                                                   截取和放大或缩小应该是在原始图像按照坐标系进行截取，而放大或缩小应该是截取才截取的图像进行缩放。
                                                                                   总的来说就是——先截取，后放大或缩小                                                                     */
            gs.DrawImage(bitmap, new Rectangle(0, 0, (int)imgShowWidth, (int)imgShowHeight), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
            gs.Dispose();
            // The caller's bitmap is disposed here, so any later use of the argument will fail.
            bitmap.Dispose();
            return smallbitmap;
        }

        //将Yoseen红外高级设备返回的图像按显示尺寸调整后返回进行显示
        public Bitmap GetVisualImageAdapter(Bitmap bitmap, bool isfirst = false)
        {
            // Same steps as GetVisualImageQuareren, with one extra guard before the scaling.
            if (isfirst)
            {
                //这里是文件长宽与摄像机重添加后图像长宽不一致导致的问题
                imgWidthFromFile = (ushort)bitmap.Width;
                imgHeightFromFile = (ushort)bitmap.Height;
                imgStrideFromFile = (ushort)(bitmap.Width * 3);
                DecideShowSize(imgWidthFromFile, imgHeightFromFile);
            }
            //右键旋转功能已经实现。
            if (this.m_RotFlip.Rotate != 0)
            {
                switch (m_RotFlip.Rotate)
                {
                    //只是用于画布旋转，数据并没有改变。
                    case 90:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                }
            }
            if (m_RotFlip.FlipX)
            {
                //左右翻转
                bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            }
            if (m_RotFlip.FlipY)
            {
                //上下翻转
                bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            //尺寸没有变化就直接返回不需要缩放了。
            if (imgShowWidth == bitmap.Width)
            {
                return bitmap;
            }
            // With a zero display size, for example before any isfirst call has run
            // DecideShowSize, creating a 0x0 bitmap would throw, so the scaling is skipped.
            if(imgShowHeight != 0 && imgShowWidth !=0)
            {
                Bitmap smallbitmap = new Bitmap((int)(imgShowWidth), (int)(imgShowHeight));
                Graphics gs = Graphics.FromImage(smallbitmap);
                gs.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High; //设置高质量插值法
                gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//设置高质量、低速度呈现
                gs.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;//设置高质量，低速度合成图像
                gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//消除锯齿
                gs.DrawImage(bitmap, new Rectangle(0, 0, (int)imgShowWidth, (int)imgShowHeight), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                gs.Dispose();
                bitmap.Dispose();
                return smallbitmap;
            }
            else
            {
                // Falls back to the turned but unscaled input bitmap, which the caller still owns.
                return bitmap;
            }
            /* 第二个rectangle是在原image对象中截取的区域，截取图其实就是缩小图片的过程，方便清晰图片的显示
            截取和放大或缩小应该是在原始图像按照坐标系进行截取，而放大或缩小应该是截取才截取的图像进行缩放。
            总的来说就是——先截取，后放大或缩小                                                                     */

        }
        #endregion

    }
}
