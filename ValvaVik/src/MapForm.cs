/*
 * Shows a tile map where the user pans, zooms, places markers, measures lines and polygons and
 * draws a circle. On save it returns either a snapshot image or a query string. The constructor
 * stores the tile source, GPS points and function code, then LoadResources fills the shared COMMON
 * bitmaps and cursors that LoadMap and the tool handlers read. Toolbar buttons act as mutually
 * exclusive modes; the mouse handlers check which button is active, and unchecking the line or
 * area button finishes the shape. Shapes stay in shifted map coordinates until buttonSave_Click
 * converts the query back to GPS.
 */
using GMap.NET;
using GMap.NET.Entity;
using GMap.NET.MapProviders;
using GMap.NET.ObjectModel;
using GMap.NET.Util;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Windows.Forms.Util;

namespace ValvaVik
{
    public partial class MapForm : Form
    {
        #region 变量声明
        /*坐标集合*/
        private List<double[]> gpsList;

        /*地理查询类型*/
        public string geographicQueryType = "";

        /*地理查询提交值*/
        public string geographicQueryNum = "";

        /*截取地图图片*/
        public Image MapImg;

        /*图层类别*/
        private string atalsType;

        /*最大纬度*/
        private double maxLat = 90;

        /*最小纬度*/
        private double minLat = -90;

        /*最大经度*/
        private double maxLng = 180;

        /*最小经度*/
        private double minLng = -180;

        /*地球半径*/
        private const double EARTH_RADIUS = 6378137.0;   //单位M          

        /*一个画布*/
        private GMapOverlay markersOverlay;

        /*线路点集合*/
        private List<PointLatLng> routePointLatLngs = new List<PointLatLng>();

        /*鼠标按下true*/
        private bool isLeftButtonDown = false;

        /*线路绘制画布*/
        private GMapOverlay routesOverlay;

        /*线路*/
        private GMapRoute drawingRoute;

        /*多边形绘制点*/
        private List<PointLatLng> drawingPoints = new List<PointLatLng>();

        /*多边形画布*/
        private GMapOverlay polygonsOverlay;

        /*多边形*/
        private GMapPolygon drawingPolygon;

        /*当前多边形*/
        private GMapPolygon currentPolygon;

        /*绘制颜色*/
        private Color m_Color = Color.Red;

        /*图片绘制画布*/
        private GMapOverlay ImgOverlay;

        /*圆形绘制*/
        private GMapOverlay circles = new GMapOverlay("circle");

        /*正在绘制标志*/
        private bool IsDrawingCircle = false;

        /*圆形*/
        private GMapMarkerCircle drawingCircle;

        /*半径*/
        private double circleRadius = 0;

        /*圆形圆心*/
        private PointLatLng circleCenter = new PointLatLng(0, 0);

        /*功能代码枚举*/
        private FunctionCode functionCode;
        #endregion

        /** **** **** 
         *Date:2017-12-07
         *地图页面
         */ 
        public MapForm()
        {
            // Builds only the designer controls; LoadResources and LoadMap are not called, so the
            // atlas type, GPS list and overlays stay unset.
            InitializeComponent();
        }

        /// <summary>
        /// atalsType picks both the tile provider and the coordinate shift ("AMap", "GMap",
        /// anything else takes the BMap branch); gpsList holds [longitude, latitude] pairs;
        /// functionCode decides what the save button produces.
        /// </summary>
        public MapForm(string atalsType, List<double[]> gpsList , FunctionCode functionCode)
        {
            // atalsType and gpsList must be set before LoadMap, which reads both, with atalsType
            // also read through ShiftGPS.
            this.gpsList = gpsList;
            this.atalsType = atalsType;
            this.functionCode = functionCode;
            InitializeComponent();
            // LoadResources must run before LoadMap, which takes its marker bitmap for the
            // incoming points from COMMON.m_bitmap_point0888.
            LoadResources();
            LoadMap();
            
        }


        #region 地图加载工具
        /** **** **** 
         *Date:2017-12-07
         *加载资源与初始化设置
         */  
        private void LoadResources()
        {
            // Bitmaps and cursors come from embedded manifest resources and are stored in static
            // COMMON fields that the tool handlers and colorLayer share.
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            String myName = myAssembly.GetName().Name.ToString();
            myName = "ValvaVik";
            // Resource names are the ValvaVik prefix, the Resources folder and the file name, e.g.
            // ValvaVik.Resources.point0188.png.
            COMMON.m_bitmap_point0188 = new Bitmap(myAssembly.GetManifestResourceStream(myName + ".Resources.point0188.png"));
            COMMON.m_bitmap_point0888 = new Bitmap(myAssembly.GetManifestResourceStream(myName + ".Resources.point0888.png"));
            COMMON.m_bitmap_point0411 = new Bitmap(myAssembly.GetManifestResourceStream(myName + ".Resources.point0411.png"));
            COMMON.m_bitmap_point0155 = new Bitmap(myAssembly.GetManifestResourceStream(myName + ".Resources.point0155.png"));
            // The MyCross cursor serves the point, line and area tools; the delete and two zoom
            // cursors each serve one tool.
            COMMON.m_cursor_DeleteCur = new Cursor(myAssembly.GetManifestResourceStream(myName + ".Resources.Delete.cur"));
            COMMON.m_cursor_MyCrossCur = new Cursor(myAssembly.GetManifestResourceStream(myName + ".Resources.MyCross.cur"));
            COMMON.m_cursor_ZoomInCur = new Cursor(myAssembly.GetManifestResourceStream(myName + ".Resources.ZoomIn.cur"));
            COMMON.m_cursor_ZoomOutCur = new Cursor(myAssembly.GetManifestResourceStream(myName + ".Resources.ZoomOut.cur"));
        }

        /** **** **** 
         *Date:2017-12-07
         *加载地图及图层控制器
         */   
        private void LoadMap()
        {
            // The DNS lookup only probes whether the network is reachable. Any exception switches
            // the map manager to CacheOnly, so tiles then come only from the on-disk cache under
            // CacheLocation.
            try
            {
                IPHostEntry e = Dns.GetHostEntry("ditu.google.cn");
            }
            catch
            {
                this.mapControl.Manager.Mode = AccessMode.CacheOnly;
            }

            // The default center is given in WGS-84 and shifted into the provider's datum so it
            // lands in the right place on the chosen tiles.
            PointLatLng beijing = ShiftGPS(new PointLatLng(39.912279, 116.414617));

            // Each provider gets its own cache folder under the working directory, e.g. <current
            // dir>/ValvaVik/AMap, which keeps tiles from different sources apart.
            if ("AMap".Equals(this.atalsType))
            {
                this.mapControl.CacheLocation = System.IO.Path.Combine(Environment.CurrentDirectory, "ValvaVik", "AMap");
                this.mapControl.MapProvider = GMapProviders.AMap;
                this.mapControl.Position = beijing;

            }
            else if ("GMap".Equals(this.atalsType))
            {
                this.mapControl.CacheLocation = System.IO.Path.Combine(Environment.CurrentDirectory, "ValvaVik", "GMap");
                this.mapControl.MapProvider = GMapProviders.GoogleChinaMap;
                this.mapControl.Position = beijing;
            }
            else
            {
                // Any value other than AMap or GMap, null included, lands here and selects BMap;
                // ShiftGPS and ReverseShiftGPS use the same split.
                this.mapControl.CacheLocation = System.IO.Path.Combine(Environment.CurrentDirectory, "ValvaVik", "BMap");
                this.mapControl.MapProvider = GMapProviders.BMap;
                this.mapControl.Position = beijing;
            }
            //插件属性配置
            this.mapControl.MinZoom = 2;
            // The designer sets both MinZoom and MaxZoom to 2, so the range is widened to 2–24
            // before Zoom is set to 12.
            this.mapControl.MaxZoom = 24;
            this.mapControl.Zoom = 12;
            this.mapControl.ShowCenter = false;
            // Dragging starts off. buttonPen_CheckedChanged switches it to the left button while
            // the pan tool is checked.
            this.mapControl.DragButton = MouseButtons.None;

            //图层
            markersOverlay = CreateGMapOverLayer(true, "点图层");
            // Each of these overlays also gets a layer-menu entry. If no overlays exist yet, their
            // ids are "0" to "3", and each menu item's Tag holds the same id for
            // MapLayer_CheckedChanged and colorLayer.
            routesOverlay = CreateGMapOverLayer(true, "线图层");
            polygonsOverlay = CreateGMapOverLayer(true, "面图层");
            ImgOverlay = CreateGMapOverLayer(true, "热图图层");

            // The circle overlay is added directly under the fixed id "circle", so it gets no
            // layer-menu entry; mapControl_OnMarkerClick recognizes circle markers by that id.
            this.mapControl.Overlays.Add(circles);

            // The incoming points use the point0888 bitmap, separate from point0188, which
            // colorLayer recolors in place.
            Bitmap pointImg = COMMON.m_bitmap_point0888;


            //图像跳点添加
            if (this.gpsList != null)
            {
                // Each entry is read as [longitude, latitude]; an entry with fewer than two
                // elements throws IndexOutOfRangeException.
                foreach (double[] gpsItem in this.gpsList)
                {
                    // PointLatLng takes latitude first, hence index 1 before index 0.
                    PointLatLng pointLatLng = new PointLatLng(gpsItem[1], gpsItem[0]);
                    PointLatLng convertPoint = ShiftGPS(pointLatLng);
                    GMapMarker gMapMarker = new GMapMarkerImage(convertPoint, pointImg);
                    gMapMarker.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                    // The tooltip shows the shifted coordinates, not the original GPS values.
                    gMapMarker.ToolTipText = String.Format("{0},{1}", convertPoint.Lat, convertPoint.Lng);
                    ImgOverlay.Markers.Add(gMapMarker);
                    // The starting bounds 90, -90, 180 and -180 double as "not yet set" markers:
                    // the first point overwrites each of them, and later points only widen the
                    // box. Example: shifted points (39.9,116.3) and (40.1,116.5) give maxLat 40.1,
                    // minLat 39.9, maxLng 116.5, minLng 116.3.
                    if(this.maxLat == 90)
                    {
                        this.maxLat = convertPoint.Lat;
                    }
                    else
                    {
                        if(this.maxLat < convertPoint.Lat)
                        {
                            this.maxLat = convertPoint.Lat;
                        }
                    }
                    if(this.minLat == -90)
                    {
                        this.minLat = convertPoint.Lat;
                    }
                    else
                    {
                        if(this.minLat > convertPoint.Lat)
                        {
                            this.minLat = convertPoint.Lat;
                        }
                    }
                    if(this.maxLng == 180)
                    {
                        this.maxLng = convertPoint.Lng;
                    }
                    else
                    {
                        if(this.maxLng < convertPoint.Lng)
                        {
                            this.maxLng = convertPoint.Lng;
                        }
                    }
                    if(this.minLng == -180)
                    {
                        this.minLng = convertPoint.Lng;
                    }
                    else
                    {
                        if(this.minLng > convertPoint.Lng)
                        {
                            this.minLng = convertPoint.Lng;
                        }
                    }
                   
                }
            }
            // Equal latitudes, such as a single point, leave no box to fit, so the map just
            // centers on (maxLat, maxLng). With a null or empty list the bounds stay at ±90, and
            // neither branch moves the map off the default center.
            if(this.maxLat == this.minLat)
            {
                this.mapControl.Position = new PointLatLng(this.maxLat,this.maxLng);
            }
            else
            {
                if(this.maxLat != 90 && this.minLat != -90)
                {
                    // RectLatLng takes the top latitude, the left longitude, the width in
                    // longitude and the height in latitude; the example above gives (40.1, 116.3,
                    // 0.2, 0.2).
                    this.mapControl.SetZoomToFitRect(new RectLatLng(this.maxLat, this.minLng, this.maxLng - this.minLng, this.maxLat - this.minLat));
                }

            }
        }

        /** **** **** 
         *Date:2017-07-05
         *坐标转换,将输入的坐标 转换成 内部使用的坐标系
         *输入参数：oldPoint => 源坐标
         *返回值：转换坐标结果
         */   
        public PointLatLng ShiftGPS(PointLatLng oldPoint)
        {
            PointLatLng conversionPoint = new PointLatLng();
            // AMap and GMap tiles use GCJ-02, so WGS-84 input goes through gps84_To_Gcj02; every
            // other atlas type uses the BD-09 conversion.
            if ("AMap".Equals(this.atalsType) || "GMap".Equals(this.atalsType))
            {
                conversionPoint = ConvertGPS.gps84_To_Gcj02(oldPoint);
            }
            else
            {
                conversionPoint = ConvertGPS.Gps84_To_bd09(oldPoint);
            }
            return conversionPoint;

        }

        /** **** **** 
         *Date:2017-07-05
         *坐标反转换,将内部使用的坐标系坐标 转换成 输入坐标系的坐标 
         *输入参数：oldPoint => 源坐标
         *返回值：转换坐标结果
         */   
        public PointLatLng ReverseShiftGPS(PointLatLng oldPoint)
        {
            PointLatLng conversionPoint = new PointLatLng();
            // Picks the inverse conversion with the same atlas-type test as ShiftGPS, so the two
            // stay paired for any provider.
            if ("AMap".Equals(this.atalsType) || "GMap".Equals(this.atalsType))
            {
                conversionPoint = ConvertGPS.gcj02_To_Gps84(oldPoint);
            }
            else
            {
                conversionPoint = ConvertGPS.bd09_To_Gps84(oldPoint);
            }
            return conversionPoint;
        }

        /** **** **** 
         *Date:2017-07-05
         *创建图层
         *输入参数：ifcreatemenuitem => 是否在图层控制器中创建控制菜单
         *          menutext => 菜单标题
         *返回值：GMapOverlay 图层画布
         */  
        private GMapOverlay CreateGMapOverLayer(bool ifcreatemenuitem = true, string menutext = "")
        {

            // The new overlay's id is the overlay count before adding, so successive calls get
            // successive ids: the first call on an empty control yields "0", the next "1".
            int count = this.mapControl.Overlays.Count;

            GMapOverlay gMapOverlay = new GMapOverlay(count.ToString());
            this.mapControl.Overlays.Add(gMapOverlay);

            if (ifcreatemenuitem)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                // The Tag repeats the overlay id; MapLayer_CheckedChanged and colorLayer match it
                // against GMapOverlay.Id.
                item.Tag = count.ToString();
                item.Text = menutext;
                // The entry starts checked, so the layer menu shows the new overlay as shown.
                item.Checked = true;
                item.CheckState = CheckState.Checked;
                // The entry has a submenu, and Mono's CheckOnClick skips such items: toggle on Click.
                item.Click += (s, e) => item.Checked = !item.Checked;
                // Any change of Checked, from the click lambda or from code, raises
                // MapLayer_CheckedChanged, which shows or hides the overlay.
                item.CheckedChanged += new System.EventHandler(this.MapLayer_CheckedChanged);
                //添加子类
                ToolStripButton separateNew = new ToolStripButton();
                // The color sub-button carries the same id, so colorLayer knows which overlay to
                // recolor.
                separateNew.Tag = count.ToString();
                separateNew.Text = "图层颜色控制";
                separateNew.Width = 80;
                separateNew.Click += new System.EventHandler(colorLayer);
                item.DropDownItems.Add(separateNew);


                this.layerControl.DropDownItems.Add(item);
            }
            return gMapOverlay;
        }

        /** **** **** 
         *Date:2017-07-05
         *复选框选中状态改变事件
         *Note: 图层显示/隐藏 [仅通过控制菜单改变状态发生变化时触发]
         */   
        private void MapLayer_CheckedChanged(object sender, EventArgs e)
        {
            // The cast needs the sender to be a ToolStripMenuItem with a Tag, as
            // CreateGMapOverLayer sets up.
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            string id = toolStripMenuItem.Tag.ToString();
            GMapOverlay gMapOverlay = null;
            // Every overlay is scanned and the last one with a matching id wins; if none matches,
            // the method returns without changing anything.
            foreach (GMapOverlay item in this.mapControl.Overlays)
            {
                if (id.Equals(item.Id))
                {
                    gMapOverlay = item;
                }
            }
            if (gMapOverlay == null)
            {
                return;
            }
            if (toolStripMenuItem.Checked)
            {
                gMapOverlay.IsVisibile = true;
            }
            else
            {
                gMapOverlay.IsVisibile = false;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *颜色触发事件
         */   
        private void colorLayer(object sender, EventArgs e)
        {
            this.CreateGraphics();
            // The color dialog is modal; cancelling leaves every overlay and m_Color unchanged.
            ColorDialog colorStyle = new ColorDialog();
            ToolStripButton clickButton = (ToolStripButton)sender;

            if (colorStyle.ShowDialog() == DialogResult.OK)
            {
                foreach (GMapOverlay overLayItem in this.mapControl.Overlays)
                {
                    string type = "";
                    // Only the overlay whose id equals the clicked button's Tag is recolored.
                    if (clickButton.Tag.ToString().Equals(overLayItem.Id))
                    {
                        // The overlay's kind is guessed from its largest collection. Markers win
                        // only if they outnumber routes and are at least as many as polygons;
                        // routes win ties with polygons; otherwise polygons win. Example: 5
                        // markers, 2 routes and 1 polygon give marker, while 0, 0 and 0 give
                        // route.
                        if (overLayItem.Markers.Count > overLayItem.Routes.Count)
                        {
                            if (overLayItem.Markers.Count >= overLayItem.Polygons.Count)
                            {
                                type = "marker";
                            }
                            else
                            {
                                type = "polygon";
                            }

                        }
                        else if (overLayItem.Routes.Count >= overLayItem.Polygons.Count)
                        {
                            type = "route";
                        }
                        else
                        {
                            type = "polygon";
                        }

                        //设置图层类型
                        if (routesOverlay.Equals(overLayItem))
                        {
                            type = "route";
                        }

                        if ("marker".Equals(type))
                        {

                            // changeColor recolors the shared COMMON.m_bitmap_point0188 in place
                            // and returns that same object, so a later recolor starts from the
                            // already recolored bitmap.
                            Bitmap drawMap = COMMON.m_bitmap_point0188;
                            Bitmap newMap = changeColor(drawMap, colorStyle.Color);
                            // Markers are rebuilt rather than restyled because the image is fixed
                            // when a marker is built. Visibility, hit testing and tooltip are
                            // copied over, but every rebuilt marker becomes a GMapMarkerImage,
                            // including GMarkerGoogle markers from the point tool.
                            List<GMapMarker> markerTempList = new List<GMapMarker>();
                            foreach (GMapMarker gMapMarker in overLayItem.Markers)
                            {
                                GMapMarker newMarker = new GMapMarkerImage(gMapMarker.Position, newMap);
                                newMarker.IsHitTestVisible = gMapMarker.IsHitTestVisible;
                                newMarker.IsVisible = gMapMarker.IsVisible;
                                newMarker.ToolTipMode = gMapMarker.ToolTipMode;
                                newMarker.ToolTipText = gMapMarker.ToolTipText;
                                markerTempList.Add(newMarker);
                            }
                            // The replacements are collected first and the overlay cleared
                            // afterwards, so the Markers collection is not changed while it is
                            // being enumerated.
                            overLayItem.Markers.Clear();
                            foreach (GMapMarker gMapMarker in markerTempList)
                            {
                                overLayItem.Markers.Add(gMapMarker);
                            }
                            // break ends the overlay scan after the single matching overlay has
                            // been handled.
                            break;
                        }
                        else if ("route".Equals(type))
                        {
                            foreach (GMapRoute gMapRoute in overLayItem.Routes)
                            {
                                // Width 2 matches the pen that mapControl_MouseClick gives new
                                // routes.
                                gMapRoute.Stroke = new Pen(colorStyle.Color, 2);

                            }
                            break;
                        }
                        else if ("polygon".Equals(type))
                        {
                            // For polygon layers the chosen color also becomes m_Color, which
                            // later polygons, circles and the unselected styles in the click
                            // handlers use; the fill keeps alpha 50.
                            this.m_Color = colorStyle.Color;
                            foreach (GMapPolygon gMapPolygon in overLayItem.Polygons)
                            {
                                gMapPolygon.Stroke = new Pen(colorStyle.Color, 1);
                                gMapPolygon.Fill = new SolidBrush(Color.FromArgb(50, colorStyle.Color));
                            }
                            break;
                        }
                    }
                }
                // Refresh repaints the map so the new colors show at once.
                this.mapControl.Refresh();
            }
        }

        /** **** **** 
         *Date:2018-06-29
         *图片转色函数
         *输入参数：bitmap => 待处理图片
         *          newColor => 替换颜色
         *return Bitmap 换色后的图片
         */   
        private Bitmap changeColor(Bitmap bitmap, Color newColor)
        {

            // The pixel at (0,0) is taken as the background color; every pixel that differs from
            // it, i.e. the visible icon, is painted newColor.
            Color firstColor = bitmap.GetPixel(0, 0);
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    if (bitmap.GetPixel(x, y) != firstColor)
                    {
                        bitmap.SetPixel(x, y, newColor);
                    }
                }
            }

            // The input bitmap itself was modified and is returned; no copy is made.
            return bitmap;
        }

        /** **** **** 
         *Date:2017-07-05
         *菜单状态处理函数
         *输入参数：menu => 待处理菜单
         *          menuitem => 菜单项菜
         */ 
        public void SetToolStripMenuItemCheckStatus(ToolStrip menu, ToolStripButton menuitem)
        {
            // Works like a radio group. When menuitem becomes checked, every other toolbar button
            // is unchecked, which fires their CheckedChanged handlers and so finishes an
            // unfinished line or polygon. An unchecked menuitem does nothing here.
            if (menuitem.Checked)
            {
                foreach (ToolStripItem item in menu.Items)
                {
                    // The two drop-downs are skipped by Name; every other toolbar item in the
                    // designer is a ToolStripButton, so the as-cast yields a button.
                    if ((!"layerControl".Equals(item.Name)) && (!"basisLayerControl".Equals(item.Name)))
                    {
                        ToolStripButton menuItem = item as ToolStripButton;
                        if (menuItem != menuitem)
                        {
                            menuItem.Checked = false;
                        }
                    }
                }
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *地图绘制区域,面积计算
         *输入参数：poly小区域
         *返回值：本区域与大区域实际面积
         */  
        private double calculateArea(GMapPolygon poly)
        {
            // A two-point polygon on the first two vertices gives that edge's ground length
            // through GMapPolygon.Distance, and localDis is the same edge in screen pixels. Their
            // ratio converts pixels to ground units at the current zoom. The polygon needs at
            // least two vertices and computed LocalPoints.
            GMapPolygon maxPoly = new GMapPolygon(new List<PointLatLng>() { poly.Points[0], poly.Points[1] },"testesddfsdsd");
            // Pythagoras on pixel coordinates: local points (100,100) and (130,140) are 50 pixels
            // apart. Two vertices on the same pixel make localDis zero.
            double localDis = Math.Sqrt((poly.LocalPoints[1].X - poly.LocalPoints[0].X) * (poly.LocalPoints[1].X - poly.LocalPoints[0].X) + (poly.LocalPoints[1].Y - poly.LocalPoints[0].Y) * (poly.LocalPoints[1].Y - poly.LocalPoints[0].Y));
            double tureScale = maxPoly.Distance / localDis;
            //计算本区域面积
            List<Carthesian> carthesianList = new List<Carthesian>();
            foreach (GPoint oldPoint in poly.LocalPoints)
            {
                Carthesian tempCartesian = new Carthesian();
                // Every vertex is scaled by the same factor, so the shape is kept and its shoelace
                // area grows by the square of that factor.
                tempCartesian.X = oldPoint.X * tureScale;
                tempCartesian.Y = oldPoint.Y * tureScale;
                carthesianList.Add(tempCartesian);
            }
            
            // The result is multiplied by 1,000,000, and buttonArea_CheckedChanged treats it as
            // square meters.
            return GetArea(carthesianList) * 1000000;
        }

        /** **** **** 
         *Date:2017-07-05
         *地图绘制区域,面积计算-引用函数
         *输入参数：points => 多边形顶点
         *返回值：面积
         */
        private double GetArea(IList<Carthesian> points)
        {
            // Shoelace formula: sum the cross products of consecutive vertices, closing edge
            // first, then halve and take the absolute value, so vertex order and direction don't
            // matter. Example: (0,0),(2,0),(2,2),(0,2) gives 0+0+4+4 = 8, so the area is 4. Fewer
            // than three points return 0.
            if (points.Count < 3) return 0;
            double s = GetDeterminant(points[points.Count - 1].X, points[points.Count - 1].Y, points[0].X, points[0].Y);
            for (int i = 1; i < points.Count; i++)
            {
                s += GetDeterminant(points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y);
            }
            return Math.Abs(s / 2.0);
        }

        /** **** **** 
         *Date:2017-07-05
         *地图绘制区域,面积计算-引用函数
         *输入参数：两点的x，y坐标
         *返回值：面积
         */
        private double GetDeterminant(double x1, double y1, double x2, double y2)
        {
            // The cross product of the two position vectors, which is twice the signed area of the
            // triangle they form with the origin.
            return x1 * y2 - x2 * y1;
        }

        /** **** **** 
         *Date:2017-07-05
         *地图绘制线路,线路计算-引用函数
         *输入参数：两点的经纬度
         *返回值：线路长度
         */
        public static double GetDistance(PointLatLng pointOne, PointLatLng pointTow)
        {
            // Haversine distance on a sphere of radius EARTH_RADIUS, in meters. Example: two
            // points 0.01° of latitude apart on one meridian give 0.01 × π/180 × 6378137 ≈ 1113.19
            // m.
            double radLat1 = Rad(pointOne.Lat);
            double radLng1 = Rad(pointOne.Lng);
            double radLat2 = Rad(pointTow.Lat);
            double radLng2 = Rad(pointTow.Lng);
            double a = radLat1 - radLat2;
            double b = radLng1 - radLng2;

            // 2·asin(sqrt(sin²(Δlat/2) + cos lat1·cos lat2·sin²(Δlng/2))) is the central angle in
            // radians; multiplying by the radius turns it into meters.
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2))) * EARTH_RADIUS;
            return result;
        }

        /** **** **** 
         *Date:2017-07-05
         *角度转换成弧度
         */   
        private static double Rad(double d)
        {
            // Example: 180 becomes π and 90 becomes π/2.
            return (double)d * Math.PI / 180.0;
        }

        #endregion

        #region 菜单操作工具

        /** **** **** 
         *Date:2017-07-05
         *地图放大
         */   
        private void buttonZoomIn_CheckedChanged(object sender, EventArgs e)
        {
            // Called first so the other tools are unchecked before the zoom-in cursor is set; the
            // actual zoom happens on click in mapControl_MouseClick.
            SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonZoomIn);
            if (this.buttonZoomIn.Checked)
            {
                Cursor ZoomCursor = COMMON.m_cursor_ZoomInCur;
                this.mapControl.Cursor = ZoomCursor;
            }
            else
            {
                this.mapControl.Cursor = Cursors.Arrow;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *地图缩小
         */  
        private void buttonZoomOut_CheckedChanged(object sender, EventArgs e)
        {
            SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonZoomOut);
            if (this.buttonZoomOut.Checked)
            {
                Cursor ZoomCursor = COMMON.m_cursor_ZoomOutCur;
                this.mapControl.Cursor = ZoomCursor;
            }
            else
            {
                this.mapControl.Cursor = Cursors.Arrow;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *移动地图
         */  
        private void buttonPen_CheckedChanged(object sender, EventArgs e)
        {
            // Only a checked pan tool clears the other tools and lets the left mouse button drag
            // the map; unchecking turns dragging off again.
            if (((ToolStripButton)sender).Checked)
            {
                SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonPen);
                this.mapControl.DragButton = MouseButtons.Left;
            }
            else
            {
                this.mapControl.DragButton = MouseButtons.None;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *绘制点图
         */   
        private void buttonPoint_CheckedChanged(object sender, EventArgs e)
        {
            // The point tool only changes the cursor here; mapControl_MouseClick places the
            // markers.
            SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonPoint);
            if (this.buttonPoint.Checked)
            {
                Cursor ZoomCursor = COMMON.m_cursor_MyCrossCur;
                this.mapControl.Cursor = ZoomCursor;
            }
            else
            {
                this.mapControl.Cursor = Cursors.Arrow;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *绘制线条
         */  
        private void buttonLine_CheckedChanged(object sender, EventArgs e)
        {
            // When the button is unchecked, whether by the user, another tool or a right click,
            // the route in progress is finished. It stays in routesOverlay, and drawingRoute and
            // the point list are reset so the next click starts a new route.
            SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonLine);
            if (((ToolStripButton)sender).Checked == false)
            {
                if (drawingRoute != null && this.routePointLatLngs.Count != 0)
                {
                    // A single point never formed a line, so its start marker is found by position
                    // and removed; break stops the loop right after the Remove.
                    if (this.routePointLatLngs.Count == 1)
                    {
                        foreach (GMapMarker item in this.routesOverlay.Markers)
                        {
                            if (item.Position == this.routePointLatLngs[0])
                            {
                                this.routesOverlay.Markers.Remove(item);
                                break;
                            }
                        }
                    }
                    drawingRoute = null;
                    this.routePointLatLngs.Clear();
                }
                this.mapControl.Cursor = Cursors.Arrow;
            }
            else
            {
                Cursor ZoomCursor = COMMON.m_cursor_MyCrossCur;
                this.mapControl.Cursor = ZoomCursor;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *绘制区域
         */   
        private void buttonArea_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking finishes the polygon in progress, labels its area and makes it the
            // current polygon query; checking only sets the drawing cursor.
            SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonArea);
            if (((ToolStripButton)sender).Checked == false)
            {
                if (this.drawingPolygon != null && this.drawingPoints.Count != 0)
                {
                    // With three or more vertices the polygon gets an area label on a marker at
                    // its last vertex.
                    if (this.drawingPolygon.Points.Count > 2)
                    {
                        this.polygonsOverlay.Polygons.Add(this.drawingPolygon);
                        double totalArea = calculateArea(this.drawingPolygon);
                        string areaShow = "";
                        // Example: 2,345,678 shows as 2.35 with the square-kilometre unit; 850.126
                        // shows as 850.13 with the square-metre unit.
                        if (totalArea > 1000000)
                        {
                            areaShow = Math.Round(totalArea / 1000000, 2) + "平方公里";
                        }
                        else
                        {
                            areaShow = Math.Round(totalArea, 2) + "平方米";
                        }

                        List<PointLatLng> tempPointsBox = this.drawingPolygon.Points;
                        Bitmap newmap = COMMON.m_bitmap_point0155;
                        GMapMarker gMapMarker = new GMapMarkerImage(tempPointsBox[tempPointsBox.Count - 1], newmap);
                        gMapMarker.ToolTipText = areaShow;
                        gMapMarker.ToolTipMode = MarkerTooltipMode.Always;
                        this.polygonsOverlay.Markers.Add(gMapMarker);

                    }
                    // The newest polygon decides the outcome: with fewer than three points it is
                    // removed, otherwise it becomes the only polygon left with points.
                    GMapPolygon lastPolyGon = this.polygonsOverlay.Polygons.Last();
                    if (lastPolyGon.Points.Count < 3)
                    {
                        this.polygonsOverlay.Polygons.Remove(lastPolyGon);
                    }
                    else
                    {
                        // Older polygons are emptied with Clear rather than removed, so only one
                        // filled area stays visible.
                        foreach (GMapPolygon gMapPolygon in this.polygonsOverlay.Polygons)
                        {
                            if (!gMapPolygon.Equals(lastPolyGon))
                            {
                                gMapPolygon.Clear();
                            }
                        }
                        // Markers whose position differs from the newest polygon's last vertex are
                        // removed, so that polygon's area label is kept.
                        for (int i = 0; i < this.polygonsOverlay.Markers.Count; i++)
                        {
                            if (!this.polygonsOverlay.Markers[i].Position.Equals(this.drawingPolygon.Points[this.drawingPolygon.Points.Count - 1]))
                            {
                                this.polygonsOverlay.Markers.Remove(this.polygonsOverlay.Markers[i]);
                            }
                        }

                        // Clearing the circle leaves the new polygon as the only query shape on
                        // the map.
                        this.circles.Markers.Clear();

                        // The query lists the shifted vertices as "lng,lat" pairs joined by ";",
                        // e.g. "116.3,39.9;116.4,39.9;116.4,40.0"; buttonSave_Click converts them
                        // back to GPS.
                        this.geographicQueryType = "多边形区域";
                        this.geographicQueryNum = "";
                        for (int i = 0; i < this.drawingPoints.Count; i++)
                        {
                            if (i == 0)
                            {
                                this.geographicQueryNum += this.drawingPoints[i].Lng + "," + this.drawingPoints[i].Lat;
                            }
                            else
                            {
                                this.geographicQueryNum += ";" + this.drawingPoints[i].Lng + "," + this.drawingPoints[i].Lat;
                            }
                        }
                        // Zooming in and back out makes the control recompute and repaint the
                        // shapes at the same zoom level.
                        this.mapControl.Zoom+=1;
                        this.mapControl.Zoom-=1;
                    }
                    // Resetting the shape and its points lets the next area click start a new
                    // polygon.
                    drawingPolygon = null;
                    this.drawingPoints.Clear();
                }
                this.mapControl.Cursor = Cursors.Arrow;
            }
            else
            {
                Cursor ZoomCursor = COMMON.m_cursor_MyCrossCur;
                this.mapControl.Cursor = ZoomCursor;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *地图标记删除
         */  
        private void buttonDelete_CheckedChanged(object sender, EventArgs e)
        {
            SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonDelete);
            // The delete cursor marks the mode in which clicking a point marker, a drawn route or
            // a drawn polygon removes it.
            if (this.buttonDelete.Checked)
            {
                Cursor ZoomCursor = COMMON.m_cursor_DeleteCur;
                this.mapControl.Cursor = ZoomCursor;
            }
            else
            {
                this.mapControl.Cursor = Cursors.Arrow;
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *基础图层-普通地图触发事件
         */  
        private void menuItemAMap_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, picks the road-map variant for the current atlas type and unchecks the
            // sibling items. Unchecking is ignored, so the provider changes only when another item
            // is selected.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            if (menuItem.Checked)
            {
                if ("AMap".Equals(this.atalsType))
                {
                    this.mapControl.MapProvider = GMapProviders.AMap;
                }
                else if ("GMap".Equals(this.atalsType))
                {
                    this.mapControl.MapProvider = GMapProviders.GoogleChinaMap;
                }
                else
                {
                    this.mapControl.MapProvider = GMapProviders.BMap;
                }
                onlyToolStripMenuItem(this.basisLayerControl, menuItem);
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *基础图层-卫星地图触发事件
         */   
        private void menuItemAMapSatelite_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the road-map item, but with the satellite variant of each provider.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            if (menuItem.Checked)
            {
                if ("AMap".Equals(this.atalsType))
                {
                    this.mapControl.MapProvider = GMapProviders.AMapSatelite;
                }
                else if ("GMap".Equals(this.atalsType))
                {
                    this.mapControl.MapProvider = GMapProviders.GoogleChinaSatelliteMap;
                }
                else
                {
                    this.mapControl.MapProvider = GMapProviders.BMapSatelite;
                }

                onlyToolStripMenuItem(this.basisLayerControl, menuItem);
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *基础图层-混和地图触发事件
         */   
        private void menuItemAMapHybird_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the road-map item, but with the hybrid variant of each provider.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            if (menuItem.Checked)
            {
                if ("AMap".Equals(this.atalsType))
                {
                    this.mapControl.MapProvider = GMapProviders.AMapHybird;
                }
                else if ("GMap".Equals(this.atalsType))
                {
                    this.mapControl.MapProvider = GMapProviders.GoogleChinaHybridMap;
                }
                else
                {
                    this.mapControl.MapProvider = GMapProviders.BMapHybird;
                }
                onlyToolStripMenuItem(this.basisLayerControl, menuItem);
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *菜单重置工具
         */   
        private void onlyToolStripMenuItem(ToolStripDropDownButton menu, ToolStripMenuItem item)
        {
            // Unchecking the siblings raises their CheckedChanged, which does nothing for
            // unchecked items, so exactly one base-map item stays checked. Every drop-down item
            // here is a ToolStripMenuItem, as the loop's cast needs.
            foreach (ToolStripMenuItem menuItem in menu.DropDownItems)
            {
                if (item != menuItem)
                {
                    menuItem.Checked = false;
                }
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *保存-截取地图图片
         */    
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // What the form returns depends on functionCode: GETIMG captures the visible map into
            // MapImg, SCREENING converts the query coordinates back to GPS, and any other code
            // just closes with OK.
            switch(functionCode){
                case FunctionCode.GETIMG:
                    this.MapImg = this.mapControl.ToImage();
                    break;
                case FunctionCode.SCREENING:
                    //反转偏移
                    PointLatLng t = new PointLatLng();
                    Console.WriteLine("前：" + this.geographicQueryNum);
                    // A circle query has the form "lng,lat;radius". Example: "116.41,39.91;250.5"
                    // is parsed as latitude 39.91 and longitude 116.41, reverse-shifted, and
                    // written back with the radius text unchanged.
                    if ("中心点距离".Equals(this.geographicQueryType))
                    {
                        string[] coor_rad_str = this.geographicQueryNum.Split(';');
                        t = ReverseShiftGPS(new PointLatLng(Convert.ToDouble(coor_rad_str[0].Split(',')[1]), Convert.ToDouble(coor_rad_str[0].Split(',')[0])));
                        this.geographicQueryNum = t.Lng + "," + t.Lat + ";" + coor_rad_str[1];

                    }
                    else if("多边形区域".Equals(this.geographicQueryType))
                    {
                        // Each "lng,lat" pair is reversed in turn and the string is rebuilt in the
                        // same order: the first pair replaces the old string, and later pairs are
                        // appended.
                        string[] coor_str = this.geographicQueryNum.Split(';');
                        for (int i = 0; i < coor_str.Length; i++)
                        {
                            t = ReverseShiftGPS(new PointLatLng(Convert.ToDouble(coor_str[i].Split(',')[1]), Convert.ToDouble(coor_str[i].Split(',')[0])));
                            if(i == 0)
                            {
                                this.geographicQueryNum = t.Lng + "," + t.Lat;
                            }
                            else
                            {
                                this.geographicQueryNum += ";" + t.Lng + "," + t.Lat;
                            }
                        }
                    }
                    break;
            }
            Console.WriteLine("后：" + this.geographicQueryNum);
            // DialogResult OK tells the caller the form was saved rather than just closed; the
            // public fields MapImg, geographicQueryType and geographicQueryNum then hold the
            // results.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region 事件函数
        private void buttonclose_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult to OK and without the coordinate conversion that
            // buttonSave_Click performs.
            this.Close();
        }

        /** **** **** 
         *Date:2017-07-05
         *MapControl鼠标触发事件
         *说明：目前实现定位，放大，在此事件函数下操作
         */
        private void mapControl_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click acts according to the checked tool, tested in the order area, line,
            // point, zoom in, zoom out. With none of these checked, the click does nothing.
            if (e.Button == MouseButtons.Left)
            {
                if (this.buttonArea.Checked)
                {
                    // The screen position is converted to a latitude/longitude in the provider's
                    // coordinate system, which every drawn shape uses.
                    this.drawingPoints.Add(this.mapControl.FromLocalToLatLng(e.X, e.Y));

                    // The first click creates the polygon and adds it to polygonsOverlay. Later
                    // clicks rebuild its point list from drawingPoints and recompute its screen
                    // position, so the outline grows with each vertex.
                    if (drawingPolygon == null)
                    {
                        drawingPolygon = new GMapPolygon(this.drawingPoints, "shortPolygon");
                        drawingPolygon.Fill = new SolidBrush(Color.FromArgb(30, this.m_Color));
                        drawingPolygon.Stroke = new Pen(Color.FromArgb(255, this.m_Color), 2);
                        drawingPolygon.IsHitTestVisible = true;
                        this.polygonsOverlay.Polygons.Add(drawingPolygon);
                    }
                    else
                    {
                        drawingPolygon.Points.Clear();
                        drawingPolygon.Points.AddRange(drawingPoints);
                        // If the overlay was emptied meanwhile, the polygon is added back instead
                        // of just updated.
                        if (this.polygonsOverlay.Polygons.Count == 0)
                            this.polygonsOverlay.Polygons.Add(drawingPolygon);
                        else
                            this.mapControl.UpdatePolygonLocalPosition(drawingPolygon);
                    }
                }
                else if (this.buttonLine.Checked)
                {
                    // Each click appends one vertex to the route; the label and route updates
                    // below read this list.
                    this.routePointLatLngs.Add(this.mapControl.FromLocalToLatLng(e.X, e.Y));
                    Console.WriteLine(this.routePointLatLngs.Count);
                    
                    double distance = 0;

                    Bitmap newmap = COMMON.m_bitmap_point0155;
                    // The first point gets a start label. Each later point is labeled with the
                    // length of the newest segment only, not the running total.
                    if (this.routePointLatLngs.Count == 1)
                    {
                        GMapMarker gMapMarker = new GMapMarkerImage(this.routePointLatLngs[0], newmap);
                        gMapMarker.ToolTipText = "起点";
                        gMapMarker.ToolTipMode = MarkerTooltipMode.Always;
                        this.routesOverlay.Markers.Add(gMapMarker);
                    }
                    else
                    {
                        GMapMarker gMapMarker = new GMapMarkerImage(this.routePointLatLngs[this.routePointLatLngs.Count - 1], newmap);

                        distance = GetDistance(this.routePointLatLngs[this.routePointLatLngs.Count - 2], this.routePointLatLngs[this.routePointLatLngs.Count - 1]);
                        string showDistance = "";
                        // Example: 1113.19 m shows as 1.11 with the kilometre unit; 850.126 m
                        // shows as 850.13 with the metre unit.
                        if (distance > 1000)
                        {
                            showDistance = Math.Round(distance / 1000, 2) + "公里";
                        }
                        else
                        {
                            showDistance = Math.Round(distance, 2) + "米";
                        }

                        gMapMarker.ToolTipText = showDistance;
                        gMapMarker.ToolTipMode = MarkerTooltipMode.Always;
                        this.routesOverlay.Markers.Add(gMapMarker);
                        

                    }

                    // The first click creates the route; later clicks rebuild its points and
                    // recompute its screen position, adding it back if the overlay was emptied.
                    if (drawingRoute == null)
                    {
                        drawingRoute = new GMapRoute(this.routePointLatLngs, "shortRoute");
                        drawingRoute.Stroke = new Pen(Color.Red, 2);
                        drawingRoute.IsHitTestVisible = true;
                        this.routesOverlay.Routes.Add(drawingRoute);
                    }
                    else
                    {
                        drawingRoute.Points.Clear();
                        drawingRoute.Points.AddRange(this.routePointLatLngs);
                        if (this.routesOverlay.Routes.Count == 0)
                        {
                            this.routesOverlay.Routes.Add(drawingRoute);
                        }
                        else if (this.routesOverlay.Routes.Count > 0)
                        {
                            this.mapControl.UpdateRouteLocalPosition(drawingRoute);
                        }
                    }
                }
                else if (this.buttonPoint.Checked)
                {
                    // Point-tool markers use the green GMarkerGoogle icon and show their shifted
                    // coordinates on hover; they are the only markers mapControl_OnMarkerClick
                    // deletes.
                    PointLatLng point = this.mapControl.FromLocalToLatLng(e.X, e.Y);
                    GMapMarker marker1 = new GMarkerGoogle(point, GMarkerGoogleType.green);
                    marker1.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                    marker1.ToolTipText = String.Format("{0},{1}", point.Lat, point.Lng);
                    this.markersOverlay.Markers.Add(marker1);
                }
                else if (this.buttonZoomIn.Checked)
                {
                    // The clicked point becomes the new center before zooming in one level, so the
                    // view closes in on the click.
                    PointLatLng point = this.mapControl.FromLocalToLatLng(e.X, e.Y);
                    this.mapControl.Position = new PointLatLng(point.Lat, point.Lng);
                    this.mapControl.Zoom += 1;
                }
                else if (this.buttonZoomOut.Checked)
                {
                    // The clicked point becomes the new center before zooming out one level.
                    PointLatLng point = this.mapControl.FromLocalToLatLng(e.X, e.Y);
                    this.mapControl.Position = new PointLatLng(point.Lat, point.Lng);
                    this.mapControl.Zoom -= 1;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click ends drawing by unchecking the tool, which runs the finishing
                // logic in that tool's CheckedChanged handler. It does nothing before the first
                // point exists.
                if (buttonArea.Checked && this.drawingPolygon != null)
                {
                    this.buttonArea.Checked = false;
                }
                else if (this.buttonLine.Checked && this.drawingRoute != null)
                {
                    this.buttonLine.Checked = false;
                }
            }
        }

        /** **** **** 
         *Date:2017-07-05
         *地图标记删除
         */   
        private void mapControl_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {
            // In delete mode only markers of markersOverlay are removed. A click on the circle
            // instead makes it the selected query shape, highlighted in green, and resets every
            // polygon to m_Color.
            string overlayId = item.Overlay.Id;
            if (item.IsMouseOver && this.markersOverlay.Equals(item.Overlay) && this.buttonDelete.Checked)
            {
                this.markersOverlay.Markers.Remove(item);
            }
            else if ("circle".Equals(overlayId))
            {
                this.geographicQueryType = "中心点距离";
                // The circle's tooltip already holds the query text "lng,lat;radius" set in
                // mapControl_MouseUp.
                this.geographicQueryNum = item.ToolTipText;
                foreach (GMapMarkerCircle overlay in this.circles.Markers)
                {
                    GMapMarker marker = item;
                    if (marker.Equals(overlay))
                    {
                        overlay.Stroke = new Pen(Color.FromArgb(255, 0, 255, 0), 3);
                        overlay.Fill = new SolidBrush(Color.FromArgb(30, 0, 255, 0));

                    }
                    else
                    {
                        overlay.Stroke = new Pen(this.m_Color, 1);
                        overlay.Fill = new SolidBrush(Color.FromArgb(30, this.m_Color));
                    };

                }
                foreach (GMapPolygon overlay in this.polygonsOverlay.Polygons)
                {
                    overlay.Stroke = new Pen(this.m_Color, 1);
                    overlay.Fill = new SolidBrush(Color.FromArgb(30, this.m_Color));
                }
            }

        }

        /** **** **** 
         *Date:2017-07-05
         *鼠标进入地图标记触发事件
         */  
        private void mapControl_OnMarkerEnter(GMapMarker item)
        {
        }

        /** **** **** 
         *Date:2017-07-05
         *鼠标点击多边形事件
         *说明：当点击的多边形相关删除时，删除关联的标记
         *      地理查询赋值
         */  
        private void mapControl_OnPolygonClick(GMapPolygon item, MouseEventArgs e)
        {
            // Only polygons named shortPolygon, as the area tool creates, respond. In delete mode
            // the polygon's area label, the marker at its last vertex, is removed, and the polygon
            // is emptied with Clear rather than taken out of the overlay.
            if (this.buttonDelete.Checked && item.Name == "shortPolygon")
            {
                //删除坐标
                List<PointLatLng> localPoints = item.Points;

                //删除目标
                PointLatLng identPoint = localPoints[localPoints.Count - 1];

                //获取图层
                ObservableCollectionThreadSafe<GMapMarker> markers = item.Overlay.Markers;
                // A marker is matched only if both its latitude and longitude exactly equal the
                // last vertex.
                for (int i = 0; i < markers.Count; i++)
                {
                    if (markers[i].Position.Lat == identPoint.Lat)
                    {
                        if (markers[i].Position.Lng == identPoint.Lng)
                        {
                            this.polygonsOverlay.Markers.Remove(markers[i]);
                        }
                    }
                }

                item.Clear();
                // Zooming in and back out forces a repaint so the emptied polygon disappears.
                this.mapControl.Zoom += 1;
                this.mapControl.Zoom -= 1;

            }
            else if (item.Name == "shortPolygon")
            {
                //地理查询坐标
                List<PointLatLng> localPoints = item.Points;
                // Selecting a polygon rebuilds the query from its vertices in the same
                // "lng,lat;lng,lat" form used by buttonArea_CheckedChanged.
                this.geographicQueryType = "多边形区域";
                this.geographicQueryNum = "";
                for (int i = 0; i < localPoints.Count; i++)
                {
                    if (i == 0)
                    {
                        this.geographicQueryNum += localPoints[i].Lng + "," + localPoints[i].Lat;
                    }
                    else
                    {
                        this.geographicQueryNum += ";" + localPoints[i].Lng + "," + localPoints[i].Lat;
                    }
                }

                // The clicked polygon gets a thick green outline and the others go back to
                // m_Color, so only one shape looks selected; circles are reset below.
                foreach (GMapPolygon overlay in this.polygonsOverlay.Polygons)
                {
                    if (overlay.Equals(item))
                    {
                        overlay.Stroke = new Pen(Color.FromArgb(255, 0, 255, 0), 3);
                        overlay.Fill = new SolidBrush(Color.FromArgb(30, 0, 255, 0));

                    }
                    else
                    {
                        overlay.Stroke = new Pen(this.m_Color, 1);
                        overlay.Fill = new SolidBrush(Color.FromArgb(30, this.m_Color));
                    };

                }
                foreach (GMapMarkerCircle overlay in this.circles.Markers)
                {
                    overlay.Stroke = new Pen(this.m_Color, 1);
                    overlay.Fill = new SolidBrush(Color.FromArgb(30, this.m_Color));

                }
            }

        }

        /** **** **** 
         *Date:2017-07-05
         *鼠标点击线条进入事件
         *说明：当点击的线条相关删除时，删除关联的标记
         */
        private void mapControl_OnRouteClick(GMapRoute item, MouseEventArgs e)
        {
            // Every marker lying exactly on any route vertex is removed, so the start and segment
            // labels go with the route, which is then emptied and repainted.
            if (this.buttonDelete.Checked && item.Name == "shortRoute")
            {
                List<PointLatLng> localPoints = item.Points;
                ObservableCollectionThreadSafe<GMapMarker> markers = item.Overlay.Markers;
                for (int i = 0; i < markers.Count; i++)
                {
                    for (int j = 0; j < localPoints.Count; j++)
                    {
                        if (markers[i].Position.Lat == localPoints[j].Lat)
                        {
                            if (markers[i].Position.Lng == localPoints[j].Lng)
                            {
                                this.routesOverlay.Markers.Remove(markers[i]);
                                
                            }
                        }
                    }
                }
                
                item.Clear();
                this.mapControl.Zoom += 1;
                this.mapControl.Zoom -= 1;
            }
        }


        /** **** **** 
         *Date:2017-07-05
         *鼠标进入线条事件
         */
        private void mapControl_OnRouteEnter(GMapRoute item)
        {

        }
        
        /** **** **** 
         *Date:2017-07-05
         *鼠标离开线条事件
         */
        private void mapControl_OnRouteLeave(GMapRoute item)
        {

        }

        /** **** **** 
         *Date:2018-06-29
         *绘制圆形-鼠标移动事件
         */
        private void mapControl_MouseMove(object sender, MouseEventArgs e)
        {
            // While the circle tool is held down, the circle's second point follows the cursor,
            // and the control recomputes and repaints it on every move.
            if (this.buttonCircle.Checked && IsDrawingCircle == true)
            {
                drawingCircle.P2 = this.mapControl.FromLocalToLatLng(e.X, e.Y);

                this.mapControl.UpdateMarkerLocalPosition(drawingCircle);
                this.mapControl.Refresh();
            }
        }

        /** **** **** 
         *Date:2018-06-29
         *绘制圆形-鼠标抬起事件
         */
        private void mapControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse fixes the radius as the center-to-release distance in meters,
            // rounded to two decimals, and makes the circle the current query. Example: center
            // (39.9,116.4) released 0.01° north gives the tooltip "116.4,39.9;1113.19". Unchecking
            // the tool then ends circle mode after one circle.
            if (this.buttonCircle.Checked)
            {
                IsDrawingCircle = false;
                this.circleRadius = Math.Round(GetDistance(this.circleCenter, this.mapControl.FromLocalToLatLng(e.X, e.Y)), 2);
                this.drawingCircle.ToolTipText = this.circleCenter.Lng + "," + this.circleCenter.Lat + ";" + this.circleRadius;
                this.drawingCircle.ToolTipMode = MarkerTooltipMode.Always;
                this.geographicQueryType = "中心点距离";
                this.geographicQueryNum = this.drawingCircle.ToolTipText;
                this.buttonCircle.Checked = false;

            }
        }

        /** **** **** 
         *Date:2018-06-29
         *绘制圆形
         */
        private void mapControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only one circle exists at a time: the previous one is cleared, the press point
            // becomes the center, and a new circle marker is added with an m_Color outline and a
            // light fill.
            if (this.buttonCircle.Checked)
            {
                this.circles.Markers.Clear();
                // This flag makes mapControl_MouseMove resize the new circle until
                // mapControl_MouseUp clears it.
                IsDrawingCircle = true;
                this.circleCenter = this.mapControl.FromLocalToLatLng(e.X, e.Y);
                drawingCircle = new GMapMarkerCircle(this.mapControl.FromLocalToLatLng(e.X, e.Y));
                drawingCircle.Stroke = new Pen(this.m_Color, 2);
                drawingCircle.Fill = new SolidBrush(Color.FromArgb(30, this.m_Color));
                drawingCircle.IsMeter = false;

                this.circles.Markers.Add(drawingCircle);

            }

        }
        /// <summary>
        /// Only keeps the tools exclusive; drawing starts on the next mouse press in
        /// mapControl_MouseDown.
        /// </summary>
        private void buttonCircle_CheckedChanged(object sender, EventArgs e)
        {
            SetToolStripMenuItemCheckStatus(this.toolStripGIS, this.buttonCircle);
        }

        #endregion
    }
}
