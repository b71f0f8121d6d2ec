/*
 * Builds the analysis window for one image file and turns that file into a bitmap sized to fit the
 * picture box. The string-based constructor records the temperature unit, then Init picks string
 * resources by UI language, creates the hint label and data grids, and runs LoadResources to read
 * two settings from the shared configuration file and load embedded cursors, markers and palettes.
 * Init then opens the file by its detected type, and shows or hides the IR-only controls depending
 * on isIRDataLoaded. The four image methods share one pipeline: rotate, flip, then rescale to
 * imgShowWidth by imgShowHeight. A first call with isfirst set must record the source size and run
 * DecideShowSize before any other call.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Configuration;
using AnalysisSDKAdapter;
using System.Resources;
using System.Threading;

namespace IRAnalysis
{
    public partial class IRAnalysisForm : AnalysisForm
    {
        /// <summary>
        /// Filled by LoadResources from ThermalPipeLine.exe.Config in the startup folder, not from
        /// this assembly's own configuration file.
        /// </summary>
        private Configuration m_config;

        #region 报警信息数据

        double alarmEnvironmentTemp;// 报警信息-环境温度
        double alarmLng;// 报警信息-经度
        double alarmLat;// 报警信息-纬度
        double alarmAltitude;// 报警信息-高度
        DateTime alarmShootingTime;// 报警信息-拍摄时间
        string atalsType; //报警设备类型
        string templateWordPath; //报告模板路径
        #endregion

        public ushort imgWidthFromFile; //原始宽
        public ushort imgHeightFromFile; //原始高
        /// <summary>
        /// Set to width times three by whichever image method runs first with isfirst set, and used
        /// by GetIRImage to size the unmanaged buffer it hands to the SDK.
        /// </summary>
        public ushort imgStrideFromFile; //每行的字节数

        public ushort irRawDataWidth;
        public ushort irRawDataHeight;

        /// <summary>
        /// Set by DecideShowSize to the picture box size; every image method scales its result to
        /// exactly this width and height.
        /// </summary>
        public ushort imgShowWidth; //图片显示宽高
        public ushort imgShowHeight;
        /// <summary>
        /// Init reads this after the open step: false hides the delta editor, palette panels, delta
        /// button and slider.
        /// </summary>
        public bool isIRDataLoaded;

        private Bitmap m_bitmap;
        public Bitmap bmpPoint; //绘制点图片
        public Bitmap bmpMaxTemp; //绘制标识最大值图片
        public Bitmap bmpMinTemp; //绘制标识最小值图片
        public Bitmap bmpLogo; //图标
        private Cursor curPoint; //画点光标
        private Cursor curRect; //画矩形光标
        private Cursor curElipse; //画圆形光标
        private Cursor curLine; //画线光标
        private Cursor curLabel; //标签光标
        private SDK_SHAPE_TYPE m_curShapeType;
        private Point m_MouseDownPoint; //鼠标按下
        private Pen m_ShapePen; //绘图笔
        private Pen m_DashPen;
        public Image imgOption;
        public Image imgDelete;

        public LabelControl LabelTempHint;
        public ShapeSets mshapeSets;
        public List<PureLabel> mlabels;
        public DataGridControl dataGridShapes;
        public DataGridControl paramGrid;
        public DataGridControl locationGrid;
        public DataGridControl imageGrid;
        private ImgAttr _mImgAttr;

        public int curDeltaDataNo;
        public Data curDeltaParam1;
        public Data curDeltaParam2;

        private int shape_x;
        private int shape_y;
        public DualSlideControl SliderControl;
        private MouseHook mh = null;

        Image cutImage = null;
        Control[] cs = null;
        private Bitmap pic_biemap;
        int zoomPicW;
        int zoomPicH;
        private float[,] m_dataTempMatrix;
        #region temp span
        public float maxSpanTemp;
        public float minSpanTemp;
        public float spanMaxNow;
        public float spanMinNow;
        public float maxTemp;
        public float minTemp;
        public int[] histogram;
        /// <summary>
        /// Eight palette bitmaps and, below, five more, all loaded from embedded resources by
        /// LoadResources in fixed index order.
        /// </summary>
        public Bitmap[] palleteBitmaps;
        public Bitmap[] DytpalleteBitmaps;
        public int curPalleteIndex;
        #endregion

        /// <summary>
        /// Displayed pixels per source pixel, set by DecideShowSize; for example 0.8 means a
        /// 640-pixel-wide image is shown 512 pixels wide.
        /// </summary>
        public double picRatio;
        bool isMouseDown;
        Point FormLocation;
        Point mouseOffset;
        private ResourceManager resourceManager;        // reference to a ResourceManager for strings
        private string languageCode;

        #region Controls
        private System.Windows.Forms.Timer reportTimer;
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Panel panelTopLeft;
        private Panel panelTopRight_p;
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
        private RoundButton button4;
        private RoundButton button5;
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
        private Panel panelTopRight;
        private Panel panel_right;
        private Panel panel_bottom;
        private Button buttonSelect;
        private Button buttonPoint;
        private Button buttonCircle;
        private Button buttonLine;
        private Button buttonRect;
        private Button buttonDeltaFunc;
        private Button buttonRotate;
        private Button buttonLabel;
        private Button buttonZoom;
        private Button buttonSavePictureAs;
        private Button OutReport;
        private Button button_polygon;
        private Panel panel_msg_panel;
        private Panel panel_measure;
        private Panel panel_basice_msg;
        private Label label_basics_1;
        private Label label_basics_2;
        private Label label_basics_3;
        private Label label_basics_4;
        private Label label_basics_5;
        private Label label_basics_6;
        private Label label_basics_7;
        private Label label_basics_8;
        private Label label_basics_9;
        private Label label_basics_10;
        private Label label_basics_11;
        private Label label_basics_12;
        private Panel panel_basice_title;
        private Label label1;
        private Label label_basics_1_1;
        private Label label_basics_2_1;
        private Label label_basics_3_1;
        private Label label_basics_4_1;
        private Label label_basics_5_1;
        private Label label_basics_6_1;
        private Label label_basics_7_1;
        private Label label_basics_8_1;
        private Label label_basics_9_1;
        private Label label_basics_10_1;
        private Label label_basics_11_1;
        private Label label_basics_12_1;
        private Panel panel_measure_title;
        private Label label_temp_unit;
        private Label label2;
        private Button buttonAutoSpan;
        private ToolTip toolTip_title;
        private Panel panel3;
        private Panel panel4;
        private Label label3;
        private Panel panel5;
        private Panel panel_form_close;
        private Panel panel_form_max;
        private Panel panel_form_min;
        #endregion

        #region Window Style
        /// <summary>
        /// 指定要绘制的区域所围成的椭圆的宽度和高度
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRoundRectRgn
                   (
                   int nLeftRect, // x-coordinate of upper-left corner
                   int nTopRect, // y-coordinate of upper-left corner
                   int nRightRect, // x-coordinate of lower-right corner
                   int nBottomRect, // y-coordinate of lower-right corner
                   int nWidthEllipse, // width of ellipse
                   int nHeightEllipse // height of ellipse
                   );

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateEllipticRgn
            (
            int nLeftRect, // x-coordinate of upper-left corner
            int nTopRect, // y-coordinate of upper-left corner
            int nRightRect, // x-coordinate of lower-right corner
            int nBottomRect // y-coordinate of lower-right corner
            );

        /// <summary>
        /// 指定一坐标是否在在指定区域内
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool PtInRegion
            (
            IntPtr hrgn,  // handle of region
            int X,         // x-coordinate of point
            int Y  // y-coordinate of point
            );

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject
            (IntPtr hObject     // handle to graphic object
            );

        /// <summary>
        /// Under Win32 rules, once SetWindowRgn succeeds the system owns the region handle, so the
        /// caller must not pass it to DeleteObject afterwards.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowRgn(
                IntPtr hWnd,    // 窗体句柄
                IntPtr hRgn,    // region handle
                bool bRedraw    // whether the OS redraws the window after setting the window region
         );

        [DllImport("gdi32.dll")]
        public static extern uint GetBoundsRect(IntPtr hdc, ref DRAWRECT lprcBounds, uint flags);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePolygonRgn(DRAWPOINT[] lppt, int cPoints, int fnPolyFillMode);
        #endregion
        
        #region construct
        /// <summary>
        /// Runs only the designer setup; resources, grids and the file are never loaded on this
        /// path because Init is not called.
        /// </summary>
        public IRAnalysisForm()
        {
            InitializeComponent();
        }
        public IRAnalysisForm(string fn, string tempUnit)
        {
            // Assigned before Init because Init passes it to the measurement grid and the unit
            // label.
            this.tempUnit = tempUnit;
            this.InitializeComponent();
            // The same custom renderer is given to the rotate, zoom and palette menus.
            contextMenuStripRotate.Renderer = new MyRenderer();
            contextMenuStripZoom.Renderer = new MyRenderer();
            contextMenuPallete.Renderer = new MyRenderer();

            Init(fn);
        }

        /// <summary>
        /// Chooses the string resources from the UI culture's language. Any English culture, such
        /// as "en" or "en-US", selects English; any other culture gets Chinese.
        /// </summary>
        public void Init(string fn)
        {
            languageCode = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            if ("en".Equals(languageCode))
            {
                resourceManager = new ResourceManager("IRAnalysis.ResourceEN", typeof(ResourceEN).Assembly);
            }
            else
            {
                resourceManager = new ResourceManager("IRAnalysis.ResourceZH", typeof(ResourceZH).Assembly);
            }

            filename = fn;
            // Text after the last backslash; with no backslash, LastIndexOf returns -1 and the
            // whole string is kept, so "C:\\data\\a.jpg" gives "a.jpg" and "a.jpg" stays "a.jpg".
            string v = filename.Substring(filename.LastIndexOf("\\") + 1);
            this.Text = v;
            labelFileName.Text = v;

            m_ShapePen = new Pen(Color.White);
            // Alpha 127 of 255 gives a roughly half-transparent white for the dashed pen.
            m_DashPen = new Pen(Color.FromArgb(127, Color.White));

            // The hint is added as a child of pictureBox1, so its location is in picture-box
            // coordinates, and it starts hidden.
            LabelTempHint = new LabelControl(new Font("Arial", 9), Color.Black, Color.LightYellow);
            LabelTempHint.Visible = false;
            pictureBox1.Controls.Add(LabelTempHint);

            mshapeSets = new ShapeSets();

            // The measurement grid takes the full client width of panelTopRight and sits one pixel
            // below its top edge.
            int width = this.panelTopRight.ClientSize.Width;

            dataGridShapes = new DataGridControl("测量", tempUnit);
            this.label_temp_unit.Text = tempUnit;
            dataGridShapes.Width = width;
            this.panelTopRight.Controls.Add(dataGridShapes);
            dataGridShapes.Location = new Point(0, 1);

            // These three grids are created here but not added to any panel in this method.
            paramGrid = new DataGridControl("参数", "");
            locationGrid = new DataGridControl("地理位置", "");
            imageGrid = new DataGridControl("图像信息", "");

            // If any embedded resource fails, LoadResources shows a message and returns before
            // cursors and marker bitmaps are assigned; Init still goes on to open the file.
            LoadResources();

            try
            {
                // Yoseen and Wuhan files take the adapter path; Ireye and every other type take
                // OpenFile.
                FileType fileType = FileTypeManager.isFileType(fn);
                _mFileType = fileType;
                // Other files go to OpenFile, which shows them as plain pictures when the IR reader
                // refuses them. isIRDataLoaded then stays false and the IR-only controls are hidden.
                switch (fileType)
                {
                    case FileType.Yoseen:
                        OpenFileAdapter();
                        break;
                    case FileType.Wuhan:
                        OpenFileAdapter();
                        break;
                    case FileType.Ireye:
                        OpenFile();
                        break;
                    default:
                        OpenFile();
                        break;
                }

                // Cleared only when opening does not throw; the empty catch swallows any
                // exception, leaving is_init true and isIRDataLoaded at whatever it held, false by
                // default.
                is_init = false;
            }
            catch
            {
            }
            //-----------隐藏或不启用一些按钮
            if (isIRDataLoaded)
            {
                // Child index 0 is the top of the z-order, so the delta editor is drawn above the
                // measurement grid in the same panel.
                panelTopRight.Controls.SetChildIndex(this.panelDeltaEdit, 0);
                // The reference entry is offered as a choice in both delta operand lists, and its
                // value is shown with two decimals.
                this.comboBoxP1Name.Items.Add(dataGridShapes.referShortName);
                this.comboBoxP2Name.Items.Add(dataGridShapes.referShortName);
                TextBoxReferValue.Text = dataGridShapes.referValue.ToString("0.00");

                SliderControl = new DualSlideControl(0);// 创建滑竿
                // The slider is narrowed by the auto-span button's width so both fit in
                // panelSlider, and is brought to the front.
                SliderControl.Width = this.panelSlider.Width - buttonAutoSpan.Width;
                SliderControl.Height = this.panelSlider.Height;
                SliderControl.Location = new Point(0, 0);
                panelSlider.Controls.Add(SliderControl);
                this.panelSlider.Controls.SetChildIndex(SliderControl, 0);
                // Passes the span limits, current span, histogram and palette index, which the
                // open step is expected to have set.
                SliderControl.SetSlide(maxSpanTemp, minSpanTemp, spanMaxNow, spanMinNow, ref histogram, curPalleteIndex);//设置滑竿               
            }
            else
            {
                // Non-IR pictures have no temperature data, so every temperature-editing control
                // is hidden.
                panelDeltaEdit.Visible = false;
                this.panelPallete.Visible = false;
                this.panelPalleteButton.Visible = false;
                this.buttonDeltaFunc.Visible = false;
                this.panelSlider.Visible = false;
            }
        }
        #region Load Resources
        /// <summary>
        /// Format string for temperature values, giving two decimals such as 23.50.
        /// </summary>
        public string floatFormat = "0.00";
        public void LoadResources()
        {
            // The path is built from Application.StartupPath, so the configuration file must sit
            // beside the running executable.
            string config = string.Format("{0}\\ThermalPipeLine.exe.Config", Application.StartupPath);
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = config;
            m_config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            //获取配置文件
            try
            {
                // A missing key makes the indexer return null, and any exception is caught; both
                // leave the value as an empty string.
                KeyValueConfigurationElement item = m_config.AppSettings.Settings["AtalsType"];
                if (item != null)
                {
                    atalsType = item.Value;
                }
                else
                {
                    atalsType = "";
                }
            }
            catch (Exception)
            {
                atalsType = "";
            }

            try
            {
                // Same fallback as above: a missing or unreadable key yields an empty template
                // path.
                KeyValueConfigurationElement item = m_config.AppSettings.Settings["TemplateWordPath"];
                if (item != null)
                {
                    templateWordPath = item.Value;
                }
                else
                {
                    templateWordPath = "";
                }
            }
            catch (Exception)
            {
                templateWordPath = "";
            }
            // Embedded resource names are prefixed by the assembly name, giving names such as
            // "<assembly>.resources.point.bmp".
            Assembly assembly = Assembly.GetExecutingAssembly();
            String ns = assembly.GetName().Name.ToString();
            Stream stream1, stream2, stream3, streamCursorD, streamCursorE, streamCursorF, streamCursorC, streamCursorL, streamImgOption, streamImgDelete, streamLogo;

            // Sizes match the eight and five bitmaps assigned below; indexes beyond them would
            // throw.
            palleteBitmaps = new Bitmap[8];
            DytpalleteBitmaps = new Bitmap[5];

            // Any exception in this block, such as a palette bitmap that cannot be built, shows
            // one message and returns, so none of the streams below are turned into images.
            try
            {
                streamCursorD = assembly.GetManifestResourceStream(ns + ".resources.CursorPoint.cur");
                streamCursorL = assembly.GetManifestResourceStream(ns + ".resources.CursorLabel.cur");
                streamCursorF = assembly.GetManifestResourceStream(ns + ".resources.CursorRect.cur");
                streamCursorE = assembly.GetManifestResourceStream(ns + ".resources.CursorElipse.cur");
                streamCursorC = assembly.GetManifestResourceStream(ns + ".resources.CursorLine.cur");
                stream1 = assembly.GetManifestResourceStream(ns + ".resources.point.bmp");
                stream2 = assembly.GetManifestResourceStream(ns + ".resources.MaxTemp.bmp");
                stream3 = assembly.GetManifestResourceStream(ns + ".resources.MinTemp.bmp");
                streamImgOption = assembly.GetManifestResourceStream(ns + ".resources.ImgOption.bmp");
                streamImgDelete = assembly.GetManifestResourceStream(ns + ".resources.ImgDelete.bmp");
                streamLogo = assembly.GetManifestResourceStream(ns + ".resources.Logo.ico");
                palleteBitmaps[0] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete0.bmp"));
                palleteBitmaps[1] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete1.bmp"));
                palleteBitmaps[2] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete2.bmp"));
                palleteBitmaps[3] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete3.bmp"));
                palleteBitmaps[4] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete4.bmp"));
                palleteBitmaps[5] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete5.bmp"));
                palleteBitmaps[6] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete6.bmp"));
                palleteBitmaps[7] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.pallete7.bmp"));
                DytpalleteBitmaps[0] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.seek_whiteHot.bmp"));
                DytpalleteBitmaps[1] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.seek_blackHot.bmp"));
                DytpalleteBitmaps[2] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.seek_iron.bmp"));
                DytpalleteBitmaps[3] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.seek_tyrian.bmp"));
                DytpalleteBitmaps[4] = new Bitmap(assembly.GetManifestResourceStream(ns + ".resources.seek_rainbow.bmp"));
            }
            catch
            {
                MessageBox.Show("Error accessing resources!");
                return;
            }
            // Marker images and cursors are built only after every stream and palette loaded
            // without error.
            this.bmpPoint = new Bitmap(stream1);
            this.bmpMaxTemp = new Bitmap(stream2);
            this.bmpMinTemp = new Bitmap(stream3);
            this.bmpLogo = new Bitmap(streamLogo);
            this.imgOption = new Bitmap(streamImgOption);
            this.imgDelete = new Bitmap(streamImgDelete);
            this.curPoint = new Cursor(streamCursorD);
            this.curRect = new Cursor(streamCursorF);
            this.curElipse = new Cursor(streamCursorE);
            this.curLine = new Cursor(streamCursorC);
            this.curLabel = new Cursor(streamCursorL);

        }
        #endregion
        #endregion

        private string filename = "";
        /// <summary>
        /// Zero until the open step sets it; GetIRImage passes it to the SDK for rendering.
        /// </summary>
        private IntPtr m_sdkhandle = IntPtr.Zero;
        /// <summary>
        /// Rotation and flip state applied in the same order by all four image methods.
        /// </summary>
        private SDK_ROTFLIP m_RotFlip = new SDK_ROTFLIP();
        /// <summary>
        /// Holds -1 until Init stores the type detected for the file.
        /// </summary>
        private FileType _mFileType = (FileType)(-1);
        private MouseDirection direction = MouseDirection.None;
        /// <summary>
        /// Stays true until Init opens the file without an exception.
        /// </summary>
        private bool is_init = true;
        public bool is_show = true;
        private string tempUnit = "";
        private List<Point> pointList = new List<Point>();
        private int changeLabelNo = -1;
        public bool isAutoTempSpan = true;
        public float spanTempTolerance = 5f;
        public int m_histogrammaxcuts = 200;
        public string outReportPath = "";

        //判断原始图像在picturebox中所占最大化，保持高宽比
        private void DecideShowSize(ushort width, ushort height)
        {
            Control c = pictureBox1.Parent;
            // Compares image aspect with container aspect to choose which side limits the fit.
            double d1 = (double)width / (double)height;
            double d2 = (double)c.Width / (double)c.Height;

            // Exact floating-point equality; nearly equal ratios fall to one of the branches
            // below, which give almost the same size.
            if (d1 == d2)
            {
                picRatio = (double)c.Width / (double)width;
                pictureBox1.Width = c.ClientSize.Width;
                pictureBox1.Height = c.ClientSize.Height;
                this.imgShowWidth = (ushort)pictureBox1.Width;
                this.imgShowHeight = (ushort)pictureBox1.Height;
            }
            else if (d1 > d2)
            {
                picRatio = (double)c.Width / (double)width; //图像显示比率
                pictureBox1.Width = c.ClientSize.Width;
                pictureBox1.Height = (int)(picRatio * (double)height);
                this.imgShowWidth = (ushort)pictureBox1.Width;
                this.imgShowHeight = (ushort)pictureBox1.Height;
            }
            else
            {
                // Image relatively taller: height fills the container, so 640x480 in 800x400 gives
                // ratio 400/480 = 0.8333, height 400, width (int)(0.8333*640) = 533.
                picRatio = (double)c.Height / (double)height;
                pictureBox1.Height = c.ClientSize.Height;
                pictureBox1.Width = (int)(picRatio * (double)width);
                this.imgShowWidth = (ushort)pictureBox1.Width;
                this.imgShowHeight = (ushort)pictureBox1.Height;
            }
        }
        public Bitmap GetVisualImage(bool isfirst = false)
        {
            // Reloads the file from disk on every call, so rotation and flip always start from the
            // unmodified image.
            Bitmap v = new Bitmap(filename.Replace('\\', Path.DirectorySeparatorChar));

            // Must run once with isfirst set; before that imgShowWidth is 0 and building the
            // scaled bitmap throws.
            if (isfirst)
            {
                imgWidthFromFile = (ushort)v.Width;
                imgHeightFromFile = (ushort)v.Height;
                // This value is the byte length of a single 24-bit row, and it is
                // stored as a ushort.
                imgStrideFromFile = (ushort)(v.Width * 3);
                DecideShowSize(imgWidthFromFile, imgHeightFromFile);
            }
            // Rotation is applied before any flip; only 90, 180 and 270 act, and any other value
            // leaves the image unrotated.
            if (m_RotFlip.Rotate != 0)
            {
                switch (m_RotFlip.Rotate)
                {
                    case 90:
                        v.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        v.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        v.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
            }

            if (m_RotFlip.FlipX) v.RotateFlip(RotateFlipType.RotateNoneFlipX);
            // Rotate180FlipX is the same transform as a plain vertical flip, RotateNoneFlipY.
            if (m_RotFlip.FlipY) v.RotateFlip(RotateFlipType.Rotate180FlipX);

            // Only the width is compared; when it already matches, the bitmap is returned without
            // rescaling.
            if (imgShowWidth != v.Width)
            {
                Bitmap v1 = new Bitmap(imgShowWidth, imgShowHeight);
                Graphics g1 = Graphics.FromImage(v1);
                // InterpolationMode.High governs the resampling done by DrawImage; the last
                // SmoothingMode assignment, AntiAlias, is the one that takes effect.
                g1.InterpolationMode = InterpolationMode.High;
                g1.SmoothingMode = SmoothingMode.HighQuality;
                g1.CompositingQuality = CompositingQuality.HighQuality;
                g1.SmoothingMode = SmoothingMode.AntiAlias;

                g1.DrawImage(v, new Rectangle(0, 0, imgShowWidth, imgShowHeight), new Rectangle(0, 0, v.Width, v.Height), GraphicsUnit.Pixel);
                g1.Dispose();
                // The source is disposed after drawing, and the caller owns the returned bitmap.
                v.Dispose();
                v = v1;
            }
            return v;
        }
        /// <summary>
        /// Same pipeline as GetVisualImage, but works on the supplied bitmap in place; when it is
        /// rescaled the supplied bitmap is disposed, so callers must use only the returned one.
        /// </summary>
        public Bitmap GetVisualImageYoseen(Bitmap bitmap, bool isfirst = false)
        {
            if (isfirst)
            {
                imgWidthFromFile = (ushort)bitmap.Width;
                imgHeightFromFile = (ushort)bitmap.Height;
                imgStrideFromFile = (ushort)(bitmap.Width * 3);
                DecideShowSize(imgWidthFromFile, imgHeightFromFile);
            }
            if (m_RotFlip.Rotate != 0)
            {
                switch (m_RotFlip.Rotate)
                {
                    case 90:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
            }

            if (m_RotFlip.FlipX) bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            if (m_RotFlip.FlipY) bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);

            if (imgShowWidth != bitmap.Width)
            {
                Bitmap v1 = new Bitmap(imgShowWidth, imgShowHeight);
                Graphics g1 = Graphics.FromImage(v1);
                g1.InterpolationMode = InterpolationMode.High;
                g1.SmoothingMode = SmoothingMode.HighQuality;
                g1.CompositingQuality = CompositingQuality.HighQuality;
                g1.SmoothingMode = SmoothingMode.AntiAlias;

                g1.DrawImage(bitmap, new Rectangle(0, 0, imgShowWidth, imgShowHeight), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                g1.Dispose();
                bitmap.Dispose();
                bitmap = v1;
            }
            return bitmap;
        }
        /// <summary>
        /// Same steps and ownership rule as GetVisualImageYoseen, on a bitmap supplied by the
        /// caller.
        /// </summary>
        public Bitmap GetVisualImageAdapter(Bitmap bitmap, bool isfirst = false)
        {
            if (isfirst)
            {
                imgWidthFromFile = (ushort)bitmap.Width;
                imgHeightFromFile = (ushort)bitmap.Height;
                imgStrideFromFile = (ushort)(bitmap.Width * 3);
                DecideShowSize(imgWidthFromFile, imgHeightFromFile);
            }
            if (m_RotFlip.Rotate != 0)
            {
                switch (m_RotFlip.Rotate)
                {
                    case 90:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
            }

            if (m_RotFlip.FlipX) bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            if (m_RotFlip.FlipY) bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);

            if (imgShowWidth != bitmap.Width)
            {
                Bitmap v1 = new Bitmap(imgShowWidth, imgShowHeight);
                Graphics g1 = Graphics.FromImage(v1);
                g1.InterpolationMode = InterpolationMode.High;
                g1.SmoothingMode = SmoothingMode.HighQuality;
                g1.CompositingQuality = CompositingQuality.HighQuality;
                g1.SmoothingMode = SmoothingMode.AntiAlias;

                g1.DrawImage(bitmap, new Rectangle(0, 0, imgShowWidth, imgShowHeight), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                g1.Dispose();
                bitmap.Dispose();
                bitmap = v1;
            }
            return bitmap;
        }

        public Bitmap GetIRImage()
        {
            int iRet;

            SDK_EXT_IMG imgExt = new SDK_EXT_IMG();
            imgExt.usWidth = imgWidthFromFile;
            imgExt.usHeight = imgHeightFromFile;
            imgExt.usStride = imgStrideFromFile;
            // The buffer holds stride times height bytes, so a 384x288 image gets stride 1152 and
            // 331,776 bytes; the sizes come from an earlier isfirst call.
            imgExt.pucData = Marshal.AllocHGlobal((int)imgStrideFromFile * (int)imgHeightFromFile);
            // Any nonzero SDK result frees the buffer and makes the method return null, so callers
            // must handle a null bitmap.
            if ((iRet = IRAInterface.IR_SDK_NewImage(m_sdkhandle, ref imgExt)) != 0)
            {
                Marshal.FreeHGlobal(imgExt.pucData);
                return null;
            }
            Bitmap v = new Bitmap((int)imgWidthFromFile, (int)imgHeightFromFile, PixelFormat.Format24bppRgb);
            // The bitmap is locked write-only in 24-bit format so the SDK's pixel bytes can be
            // copied straight into its memory.
            BitmapData bData = v.LockBits(new Rectangle(0, 0, (int)imgWidthFromFile, (int)imgHeightFromFile), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            GDIInterface.CopyMemory(bData.Scan0, imgExt.pucData, (uint)imgStrideFromFile * (uint)imgHeightFromFile);
            v.UnlockBits(bData);
            // The unmanaged buffer is freed right after the copy, so the bitmap holds its own
            // pixels from here on.
            Marshal.FreeHGlobal(imgExt.pucData);
            // The rendered image then goes through the same rotate, flip and rescale steps as the
            // other image methods.
            if (m_RotFlip.Rotate != 0)
            {
                switch (m_RotFlip.Rotate)
                {
                    case 90:
                        v.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        v.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        v.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
            }

            if (m_RotFlip.FlipX) v.RotateFlip(RotateFlipType.RotateNoneFlipX);
            if (m_RotFlip.FlipY) v.RotateFlip(RotateFlipType.Rotate180FlipX);

            if (imgShowWidth != v.Width)
            {
                Bitmap v1 = new Bitmap(imgShowWidth, imgShowHeight);
                Graphics g1 = Graphics.FromImage(v1);
                g1.InterpolationMode = InterpolationMode.High;
                g1.SmoothingMode = SmoothingMode.HighQuality;
                g1.CompositingQuality = CompositingQuality.HighQuality;
                g1.SmoothingMode = SmoothingMode.AntiAlias;

                g1.DrawImage(v, new Rectangle(0, 0, imgShowWidth, imgShowHeight), new Rectangle(0, 0, v.Width, v.Height), GraphicsUnit.Pixel);
                g1.Dispose();
                v.Dispose();
                v = v1;
            }
            return v;
        }
    }
}
