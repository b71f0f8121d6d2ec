using System.Drawing;

namespace Thermal.Properties
{
    /// <summary>
    /// 窗体图片: the title-bar, logo and menu background images, embedded as
    /// Thermal.Properties.Resources.NAME.png.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Load: A missing or misnamed resource gives a null stream, which Bitmap rejects with
        /// ArgumentException. Each property call decodes a new Bitmap, which the caller owns and
        /// should dispose.
        /// </summary>
        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Thermal.Properties.Resources." + name + ".png"));
        }

        /// <summary>
        /// Each name must match the embedded file name exactly, including case.
        /// </summary>
        internal static Bitmap Logo { get { return Load("Logo"); } }
        internal static Bitmap back_color_50 { get { return Load("back_color_50"); } }
        internal static Bitmap form_Max { get { return Load("form_Max"); } }
        internal static Bitmap form_Max_e { get { return Load("form_Max_e"); } }
        internal static Bitmap from_close { get { return Load("from_close"); } }
        internal static Bitmap from_close_e { get { return Load("from_close_e"); } }
        internal static Bitmap from_max { get { return Load("from_max"); } }
        internal static Bitmap from_max_e { get { return Load("from_max_e"); } }
        internal static Bitmap from_min { get { return Load("from_min"); } }
        internal static Bitmap from_min_e { get { return Load("from_min_e"); } }
    }
}
