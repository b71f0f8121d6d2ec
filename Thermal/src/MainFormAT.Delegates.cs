/*
 * Declares enums and callback delegate types nested in the partial MainFormAT form, plus menu
 * styling helpers. MyRenderer hands a MyColors table to the professional renderer, so selected
 * menu items get a flat gray fill and borders are drawn dark. MenustriptColor is a MenuStrip that
 * installs its own MyMenuRender when constructed and lets callers set that renderer's coloarA
 * color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Management;
using System.Timers;




namespace Thermal
{
    public partial class MainFormAT : BaseForm
   
    {
        # region 使用模式
        public enum MouseDirection
        {
            Herizontal,
            Vertical,
            Declining,
            None
        }

        public enum TEMP_UNIT_CONVERSION
        {
            /// <summary>
            /// Values start at 1, so a default TEMP_UNIT_CONVERSION (0) matches no named
            /// conversion.
            /// </summary>
            C_TO_F = 0x1,    // Celsius  to Fahrenheit
            C_TO_K = 0x2,    // Celsius  to Kelvin
            F_TO_C = 0x3,    // Fahrenheit to Celsius
            F_TO_K = 0x4,    // Fahrenheit to Kelvin
            K_TO_C = 0x5,    // Kelvin  to Celsius
            K_TO_F = 0x6     // Kelvin  to Fahrenheit
        };
        # endregion

        # region Delegate

        /// <summary>
        /// Completion callbacks pass the ProgressType and a result typed as Object, so receivers
        /// must cast it back to the concrete type.
        /// </summary>
        public delegate void ProcessFinished(ProgressType type, Object result);
        public delegate void ProcessFinishedDtemp(ProgressType type, Object result, string dtempConditions);
        public delegate void ProcessFinishedImg(ProgressType type, Object result);
        public delegate void ProcessFinishedMap( ProgressType type, Object result);
        public delegate void ProgressStep(Int32 setp);

        public delegate void AddListViewUI(FileInfoWithIcon ficon);
        public delegate void AddListViewUITwo(FilterResult fret);
        public delegate void DelegateEndFilter();

        # endregion
        static MainFormAT()
        {
        }

    } 
    #region 辅助类
        public class MyRenderer : ToolStripProfessionalRenderer
    {
        public MyRenderer()
            : base(new MyColors()) { }
    }

    public class MyColors : ProfessionalColorTable
    {
        /// <summary>
        /// The selected color and both gradient ends are the same gray, so the selection highlight
        /// is drawn as a flat fill with no visible gradient.
        /// </summary>
        public override Color MenuItemSelected { get { return Color.FromArgb(144, 144, 144); } }

        public override Color MenuItemSelectedGradientBegin { get { return Color.FromArgb(144, 144, 144); } }

        public override Color MenuItemSelectedGradientEnd { get { return Color.FromArgb(144, 144, 144); } }

        public override Color MenuItemBorder { get { return Color.FromArgb(25, 25, 25); } }

        public override Color ToolStripBorder { get { return Color.FromArgb(50, 50, 50); } }
    }
    #endregion

  public class MenustriptColor : MenuStrip
    {
        public MenustriptColor()
            : base()
        {
            InitializeComponent();
            // Created in every construction path, so SetColorA always has a renderer to write to.
            this.m_render = new MyMenuRender();
            this.Renderer = m_render;
        }
        public void SetColorA(Color c)
        {
            m_render.coloarA = c;
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so the renderer is in place before the
        /// strip is registered with the container that will dispose it.
        /// </summary>
        public MenustriptColor(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }
        private MyMenuRender m_render;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            // On the finalizer path (disposing false) only the base cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
