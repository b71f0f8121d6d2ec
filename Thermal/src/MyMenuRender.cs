using System.Drawing;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// Renderer of the title-bar menu: the strip itself stays transparent over the painted
    /// title bar, without a border, and the item under the mouse or open is filled with coloarA.
    /// </summary>
    public class MyMenuRender : ToolStripProfessionalRenderer
    {
        /// <summary>Fill of the selected or open item.</summary>
        public Color coloarA = Color.FromArgb(144, 144, 144);

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (!(e.ToolStrip is MenuStrip))
                base.OnRenderToolStripBackground(e);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (!(e.ToolStrip is MenuStrip))
                base.OnRenderToolStripBorder(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected || e.Item.Pressed)
            {
                using (Brush fill = new SolidBrush(coloarA))
                    e.Graphics.FillRectangle(fill, new Rectangle(Point.Empty, e.Item.Size));
            }
            else
            {
                base.OnRenderMenuItemBackground(e);
            }
        }
    }
}
