// Stand-in for GMap.NET's tiles (a map library that can't be had here, nor can any tile server
// be reached): every tile is drawn blank in the control's EmptyTileColor.
// GMap.NET.Entity is a namespace the map dialog imports; it holds this painter.
using System;
using System.Drawing;
using GMap.NET.Util;

namespace GMap.NET.Entity
{
    internal static class BlankTiles
    {
        /// <summary>Fills the part of the world in view; ox, oy is the global pixel of the view's corner.</summary>
        internal static void Draw(Graphics g, double ox, double oy, double zoom, int width, int height, Color color, bool gridLines)
        {
            double size = MercatorProjection.MapSize(zoom);
            RectangleF world = new RectangleF((float)-ox, (float)-oy, (float)size, (float)size);
            using (SolidBrush tile = new SolidBrush(color))
                g.FillRectangle(tile, RectangleF.Intersect(world, new RectangleF(0, 0, width, height)));
            if (!gridLines) return;
            double step = MercatorProjection.TileSize * Math.Pow(2, zoom - Math.Floor(zoom));
            for (double x = Math.Ceiling(ox / step) * step - ox; x < width; x += step) g.DrawLine(Pens.Gray, (float)x, 0, (float)x, height);
            for (double y = Math.Ceiling(oy / step) * step - oy; y < height; y += step) g.DrawLine(Pens.Gray, 0, (float)y, width, (float)y);
        }
    }
}
