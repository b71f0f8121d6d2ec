using GMap.NET.WindowsForms;

namespace System.Windows.Forms
{
    /// <summary>
    /// 地图控件: the map of MapForm.
    /// </summary>
    public class MapControl : GMapControl
    {
    }
}
