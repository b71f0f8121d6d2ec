// Stand-in for GMap.NET's marker tooltips (a map library that can't be had here): the text in
// a box beside the marker.
using System.Drawing;

namespace GMap.NET.WindowsForms.ToolTips
{
    internal static class GMapToolTip
    {
        internal static void Draw(Graphics g, GMapMarker marker, Font font)
        {
            SizeF size = g.MeasureString(marker.ToolTipText, font);
            RectangleF box = new RectangleF(marker.LocalPosition.X + 10, marker.LocalPosition.Y - size.Height - 10, size.Width + 6, size.Height + 4);
            using (SolidBrush back = new SolidBrush(Color.FromArgb(225, Color.White))) g.FillRectangle(back, box);
            g.DrawRectangle(Pens.DimGray, box.X, box.Y, box.Width, box.Height);
            g.DrawString(marker.ToolTipText, font, Brushes.Black, box.X + 3, box.Y + 2);
        }
    }
}
