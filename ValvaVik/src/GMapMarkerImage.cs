using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace System.Windows.Forms.Util
{
    /// <summary>
    /// 图片标记: a marker drawn as a bitmap centred on its position.
    /// </summary>
    public class GMapMarkerImage : GMapMarker
    {
        private Bitmap image;

        public GMapMarkerImage(PointLatLng p, Bitmap image) : base(p)
        {
            this.image = image;
            this.Size = new Size(image.Width, image.Height);
            this.Offset = new Point(-image.Width / 2, -image.Height / 2);
        }

        public override void OnRender(Graphics g)
        {
            g.DrawImage(image, LocalArea);
        }
    }
}
