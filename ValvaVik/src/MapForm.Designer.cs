namespace ValvaVik
{
	partial class MapForm
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components!= null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panelTop = new System.Windows.Forms.Panel();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonclose = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.mapControl = new System.Windows.Forms.MapControl();
			this.toolStripGIS = new System.Windows.Forms.ToolStrip();
			this.buttonZoomIn = new System.Windows.Forms.ToolStripButton();
			this.buttonZoomOut = new System.Windows.Forms.ToolStripButton();
			this.buttonPen = new System.Windows.Forms.ToolStripButton();
			this.buttonPoint = new System.Windows.Forms.ToolStripButton();
			this.buttonLine = new System.Windows.Forms.ToolStripButton();
			this.buttonCircle = new System.Windows.Forms.ToolStripButton();
			this.buttonArea = new System.Windows.Forms.ToolStripButton();
			this.buttonDelete = new System.Windows.Forms.ToolStripButton();
			this.layerControl = new System.Windows.Forms.ToolStripDropDownButton();
			this.basisLayerControl = new System.Windows.Forms.ToolStripDropDownButton();
			this.menuItemAmap = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemAMapSatelite = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemAMapHybird = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.panelTop.SuspendLayout();
			this.panel2.SuspendLayout();
			this.toolStripGIS.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.Black;
			this.panelTop.Controls.Add(this.buttonSave);
			this.panelTop.Controls.Add(this.buttonclose);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(700, 30);
			this.panelTop.TabIndex = 0;
			// 
			// buttonSave
			// 
			this.buttonSave.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonSave.ForeColor = System.Drawing.Color.White;
			this.buttonSave.Location = new System.Drawing.Point(566, 0);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(68, 30);
			this.buttonSave.TabIndex = 3;
			this.buttonSave.Text = "保存退出";
			this.buttonSave.UseVisualStyleBackColor = false;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonclose
			// 
			this.buttonclose.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.buttonclose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonclose.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonclose.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.buttonclose.Location = new System.Drawing.Point(639, 0);
			this.buttonclose.Name = "buttonclose";
			this.buttonclose.Size = new System.Drawing.Size(61, 30);
			this.buttonclose.TabIndex = 2;
			this.buttonclose.Text = "关闭";
			this.buttonclose.UseVisualStyleBackColor = false;
			this.buttonclose.Click += new System.EventHandler(this.buttonclose_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.mapControl);
			this.panel2.Controls.Add(this.toolStripGIS);
			this.panel2.Controls.Add(this.statusStrip1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 30);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(700, 572);
			this.panel2.TabIndex = 1;
			// 
			// mapControl
			// 
			this.mapControl.Bearing = 0F;
			this.mapControl.CanDragMap = true;
			this.mapControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mapControl.EmptyTileColor = System.Drawing.Color.Navy;
			this.mapControl.GrayScaleMode = false;
			this.mapControl.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
			this.mapControl.LevelsKeepInMemmory = 5;
			this.mapControl.Location = new System.Drawing.Point(0, 25);
			this.mapControl.MarkersEnabled = true;
			this.mapControl.MaxZoom = 2;
			this.mapControl.MinZoom = 2;
			this.mapControl.MouseWheelZoomEnabled = true;
			this.mapControl.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
			this.mapControl.Name = "mapControl";
			this.mapControl.NegativeMode = false;
			this.mapControl.PolygonsEnabled = true;
			this.mapControl.RetryLoadTile = 0;
			this.mapControl.RoutesEnabled = true;
			this.mapControl.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
			this.mapControl.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
			this.mapControl.ShowTileGridLines = false;
			this.mapControl.Size = new System.Drawing.Size(700, 525);
			this.mapControl.TabIndex = 0;
			this.mapControl.Zoom = 0D;
			this.mapControl.OnMarkerClick += new GMap.NET.WindowsForms.MarkerClick(this.mapControl_OnMarkerClick);
			this.mapControl.OnPolygonClick += new GMap.NET.WindowsForms.PolygonClick(this.mapControl_OnPolygonClick);
			this.mapControl.OnRouteClick += new GMap.NET.WindowsForms.RouteClick(this.mapControl_OnRouteClick);
			this.mapControl.OnRouteEnter += new GMap.NET.WindowsForms.RouteEnter(this.mapControl_OnRouteEnter);
			this.mapControl.OnRouteLeave += new GMap.NET.WindowsForms.RouteLeave(this.mapControl_OnRouteLeave);
			this.mapControl.OnMarkerEnter += new GMap.NET.WindowsForms.MarkerEnter(this.mapControl_OnMarkerEnter);
			this.mapControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mapControl_MouseClick);
			this.mapControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mapControl_MouseDown);
			this.mapControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mapControl_MouseMove);
			this.mapControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mapControl_MouseUp);
			// 
			// toolStripGIS
			// 
			this.toolStripGIS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonZoomIn,
            this.buttonZoomOut,
            this.buttonPen,
            this.buttonPoint,
            this.buttonLine,
            this.buttonCircle,
            this.buttonArea,
            this.buttonDelete,
            this.layerControl,
            this.basisLayerControl});
			this.toolStripGIS.Location = new System.Drawing.Point(0, 0);
			this.toolStripGIS.Name = "toolStripGIS";
			this.toolStripGIS.Size = new System.Drawing.Size(700, 25);
			this.toolStripGIS.TabIndex = 1;
			this.toolStripGIS.Text = "toolStrip1";
			// 
			// buttonZoomIn
			// 
			this.buttonZoomIn.CheckOnClick = true;
			this.buttonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonZoomIn.Image = global::ValvaVik.Properties.Resources.zoomin22x22;
			this.buttonZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonZoomIn.Name = "buttonZoomIn";
			this.buttonZoomIn.Size = new System.Drawing.Size(23, 22);
			this.buttonZoomIn.Text = "放大地图";
			this.buttonZoomIn.CheckedChanged += new System.EventHandler(this.buttonZoomIn_CheckedChanged);
			// 
			// buttonZoomOut
			// 
			this.buttonZoomOut.CheckOnClick = true;
			this.buttonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonZoomOut.Image = global::ValvaVik.Properties.Resources.zoomout22x22;
			this.buttonZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonZoomOut.Name = "buttonZoomOut";
			this.buttonZoomOut.Size = new System.Drawing.Size(23, 22);
			this.buttonZoomOut.Text = "缩小地图";
			this.buttonZoomOut.CheckedChanged += new System.EventHandler(this.buttonZoomOut_CheckedChanged);
			// 
			// buttonPen
			// 
			this.buttonPen.CheckOnClick = true;
			this.buttonPen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonPen.Image = global::ValvaVik.Properties.Resources.move22;
			this.buttonPen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonPen.Name = "buttonPen";
			this.buttonPen.Size = new System.Drawing.Size(23, 22);
			this.buttonPen.Text = "移动地图";
			this.buttonPen.CheckedChanged += new System.EventHandler(this.buttonPen_CheckedChanged);
			// 
			// buttonPoint
			// 
			this.buttonPoint.CheckOnClick = true;
			this.buttonPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonPoint.Image = global::ValvaVik.Properties.Resources.pin22x22;
			this.buttonPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonPoint.Name = "buttonPoint";
			this.buttonPoint.Size = new System.Drawing.Size(23, 22);
			this.buttonPoint.Text = "地图标点";
			this.buttonPoint.ToolTipText = "绘制点元素";
			this.buttonPoint.CheckedChanged += new System.EventHandler(this.buttonPoint_CheckedChanged);
			// 
			// buttonLine
			// 
			this.buttonLine.CheckOnClick = true;
			this.buttonLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonLine.Image = global::ValvaVik.Properties.Resources.DistanceMeasure;
			this.buttonLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonLine.Name = "buttonLine";
			this.buttonLine.Size = new System.Drawing.Size(23, 22);
			this.buttonLine.Text = "地图标线";
			this.buttonLine.ToolTipText = "绘制线元素";
			this.buttonLine.CheckedChanged += new System.EventHandler(this.buttonLine_CheckedChanged);
			// 
			// buttonCircle
			// 
			this.buttonCircle.CheckOnClick = true;
			this.buttonCircle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonCircle.Image = global::ValvaVik.Properties.Resources.Tool0315;
			this.buttonCircle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonCircle.Name = "buttonCircle";
			this.buttonCircle.Size = new System.Drawing.Size(23, 22);
			this.buttonCircle.Text = "地图区域";
			this.buttonCircle.ToolTipText = "绘制中心点距离";
			this.buttonCircle.CheckedChanged += new System.EventHandler(this.buttonCircle_CheckedChanged);
			// 
			// buttonArea
			// 
			this.buttonArea.CheckOnClick = true;
			this.buttonArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonArea.Image = global::ValvaVik.Properties.Resources.AreaMeasure;
			this.buttonArea.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonArea.Name = "buttonArea";
			this.buttonArea.Size = new System.Drawing.Size(23, 22);
			this.buttonArea.Text = "地理区域";
			this.buttonArea.ToolTipText = "绘制多边形区域";
			this.buttonArea.CheckedChanged += new System.EventHandler(this.buttonArea_CheckedChanged);
			// 
			// buttonDelete
			// 
			this.buttonDelete.CheckOnClick = true;
			this.buttonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonDelete.Image = global::ValvaVik.Properties.Resources.DeleteElement;
			this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(23, 22);
			this.buttonDelete.Text = "删除标记";
			this.buttonDelete.ToolTipText = "删除元素";
			this.buttonDelete.CheckedChanged += new System.EventHandler(this.buttonDelete_CheckedChanged);
			// 
			// layerControl
			// 
			this.layerControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.layerControl.Image = global::ValvaVik.Properties.Resources.layer;
			this.layerControl.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.layerControl.Name = "layerControl";
			this.layerControl.Size = new System.Drawing.Size(29, 22);
			this.layerControl.Text = "选择图层";
			this.layerControl.ToolTipText = "图层控制";
			// 
			// basisLayerControl
			// 
			this.basisLayerControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.basisLayerControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAmap,
            this.menuItemAMapSatelite,
            this.menuItemAMapHybird});
			this.basisLayerControl.Image = global::ValvaVik.Properties.Resources.atlas;
			this.basisLayerControl.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.basisLayerControl.Name = "basisLayerControl";
			this.basisLayerControl.Size = new System.Drawing.Size(29, 22);
			this.basisLayerControl.Text = "选择地图";
			this.basisLayerControl.ToolTipText = "地图选择";
			// 
			// menuItemAmap
			// 
			this.menuItemAmap.CheckOnClick = true;
			this.menuItemAmap.Name = "menuItemAmap";
			this.menuItemAmap.Size = new System.Drawing.Size(180, 22);
			this.menuItemAmap.Text = "普通地图";
			this.menuItemAmap.CheckedChanged += new System.EventHandler(this.menuItemAMap_CheckedChanged);
			// 
			// menuItemAMapSatelite
			// 
			this.menuItemAMapSatelite.CheckOnClick = true;
			this.menuItemAMapSatelite.Name = "menuItemAMapSatelite";
			this.menuItemAMapSatelite.Size = new System.Drawing.Size(180, 22);
			this.menuItemAMapSatelite.Text = "卫星地图";
			this.menuItemAMapSatelite.CheckedChanged += new System.EventHandler(this.menuItemAMapSatelite_CheckedChanged);
			// 
			// menuItemAMapHybird
			// 
			this.menuItemAMapHybird.CheckOnClick = true;
			this.menuItemAMapHybird.Name = "menuItemAMapHybird";
			this.menuItemAMapHybird.Size = new System.Drawing.Size(180, 22);
			this.menuItemAMapHybird.Text = "混合地图";
			this.menuItemAMapHybird.CheckedChanged += new System.EventHandler(this.menuItemAMapHybird_CheckedChanged);
			// 
			// statusStrip1
			// 
			this.statusStrip1.BackColor = System.Drawing.Color.Black;
			this.statusStrip1.Location = new System.Drawing.Point(0, 550);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(700, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// MapForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 602);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panelTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MapForm";
			this.Text = "MapFrom";
			this.panelTop.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.toolStripGIS.ResumeLayout(false);
			this.toolStripGIS.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.MapControl mapControl;
		private System.Windows.Forms.ToolStrip toolStripGIS;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripButton buttonZoomIn;
		private System.Windows.Forms.ToolStripButton buttonZoomOut;
		private System.Windows.Forms.ToolStripButton buttonPen;
		private System.Windows.Forms.ToolStripButton buttonPoint;
		private System.Windows.Forms.ToolStripButton buttonLine;
		private System.Windows.Forms.ToolStripButton buttonCircle;
		private System.Windows.Forms.ToolStripButton buttonArea;
		private System.Windows.Forms.ToolStripButton buttonDelete;
		private System.Windows.Forms.ToolStripDropDownButton layerControl;
		private System.Windows.Forms.ToolStripDropDownButton basisLayerControl;
		private System.Windows.Forms.ToolStripMenuItem menuItemAmap;
		private System.Windows.Forms.ToolStripMenuItem menuItemAMapSatelite;
		private System.Windows.Forms.ToolStripMenuItem menuItemAMapHybird;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonclose;
	}
}
