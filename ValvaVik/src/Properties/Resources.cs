using System.Drawing;

namespace ValvaVik.Properties
{
    /// <summary>
    /// 工具栏图片: the toolbar images, embedded as ValvaVik.Resources.NAME.png.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Load(string name)
        {
            // The prefix is ValvaVik.Resources., not this class's namespace, so the embedded files
            // must carry that manifest name. A wrong name gives a null stream, and Bitmap throws
            // on it. Each call returns a new Bitmap that the caller disposes.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ValvaVik.Resources." + name + ".png"));
        }

        internal static Bitmap zoomin22x22 { get { return Load("zoomin22x22"); } }
        internal static Bitmap zoomout22x22 { get { return Load("zoomout22x22"); } }
        internal static Bitmap move22 { get { return Load("move22"); } }
        internal static Bitmap pin22x22 { get { return Load("pin22x22"); } }
        internal static Bitmap DistanceMeasure { get { return Load("DistanceMeasure"); } }
        internal static Bitmap Tool0315 { get { return Load("Tool0315"); } }
        internal static Bitmap AreaMeasure { get { return Load("AreaMeasure"); } }
        internal static Bitmap DeleteElement { get { return Load("DeleteElement"); } }
        internal static Bitmap layer { get { return Load("layer"); } }
        internal static Bitmap atlas { get { return Load("atlas"); } }
    }
}
