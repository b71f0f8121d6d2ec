/*
 * Holds two enums nested in the form, for mouse drag direction and temperature unit conversion,
 * plus a ToolStrip renderer whose color table swaps the menu highlight and border colors for fixed
 * grays.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        public enum MouseDirection
        {
            Herizontal, Vertical, Declining, None
        }
        public enum TEMP_UNIT_CONVERSION
        {
            /// <summary>
            /// Starting at 1 numbers the rest 2 to 6, so no member is 0.
            /// </summary>
            C_TO_F = 1, C_TO_K, F_TO_C, F_TO_K, K_TO_C, K_TO_F
        }
    }

    /// <summary>
    /// Passing MyColors to the base makes a ToolStrip using this renderer draw with those colors.
    /// </summary>
    public class MyRenderer : ToolStripProfessionalRenderer
    {
        public MyRenderer()
            : base(new MyColors())
        {

        }
    }

    public class MyColors : ProfessionalColorTable
    {
        /// <summary>
        /// The three selection colors are equal, so the highlight is a flat gray, not a gradient.
        /// </summary>
        public override Color MenuItemSelected { get { return Color.FromArgb(144, 144, 144); } }
        public override Color MenuItemSelectedGradientBegin { get { return Color.FromArgb(144, 144, 144); } }
        public override Color MenuItemSelectedGradientEnd { get { return Color.FromArgb(144, 144, 144); } }
        public override Color MenuItemBorder { get { return Color.FromArgb(25, 25, 25); } }
        public override Color ToolStripBorder { get { return Color.FromArgb(50, 50, 50); } }
    }
}
