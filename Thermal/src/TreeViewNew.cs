using System.Drawing;
using System.Windows.Forms;

namespace Thermal
{
    /// <summary>
    /// The folder tree, drawn by itself: a full-row selection, an arrow in front of every
    /// node that has children (arrowImageList[0] collapsed, [1] expanded; a drawn triangle while
    /// no list is set), the node's image and its text. The arrow sits where the tree's own
    /// expand button is, so a click on it opens or closes the node.
    /// </summary>
    public class TreeViewNew : TreeView
    {
        public ImageList arrowImageList { get; set; }

        public TreeViewNew()
        {
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            TreeNode node = e.Node;
            Rectangle label = node.Bounds;
            if (label.IsEmpty)
                return;
            Graphics g = e.Graphics;
            Rectangle row = new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height);
            bool selected = (e.State & TreeNodeStates.Selected) != 0 || node.IsSelected;
            using (Brush back = new SolidBrush(selected ? Color.FromArgb(80, 80, 80) : BackColor))
                g.FillRectangle(back, row);

            int x = label.X;
            if (ImageList != null)
            {
                Size size = ImageList.ImageSize;
                x -= size.Width + 3;
                int index = selected && node.SelectedImageIndex >= 0 ? node.SelectedImageIndex : node.ImageIndex;
                if (index < 0)
                    index = ImageIndex;
                if (index >= 0 && index < ImageList.Images.Count)
                    ImageList.Draw(g, x, label.Y + (label.Height - size.Height) / 2, index);
            }
            if (node.Nodes.Count > 0)
            {
                Rectangle arrow = new Rectangle(x - Indent, label.Y, Indent, label.Height);
                int which = node.IsExpanded ? 1 : 0;
                if (arrowImageList != null && which < arrowImageList.Images.Count)
                {
                    Size size = arrowImageList.ImageSize;
                    arrowImageList.Draw(g, arrow.X + (arrow.Width - size.Width) / 2, arrow.Y + (arrow.Height - size.Height) / 2, which);
                }
                else
                {
                    int cx = arrow.X + arrow.Width / 2, cy = arrow.Y + arrow.Height / 2;
                    Point[] triangle = node.IsExpanded
                        ? new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) }
                        : new[] { new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4), new Point(cx + 3, cy) };
                    using (Brush fore = new SolidBrush(ForeColor))
                        g.FillPolygon(fore, triangle);
                }
            }
            TextRenderer.DrawText(g, node.Text, node.NodeFont ?? Font, new Rectangle(label.X, label.Y, row.Right - label.X, label.Height),
                node.ForeColor.IsEmpty ? ForeColor : node.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
        }
    }
}
