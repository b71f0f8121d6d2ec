namespace System.Windows.Forms.Util
{
    /// <summary>
    /// 平面坐标: a point on the plane, used by the area calculation.
    /// </summary>
    public class Carthesian
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
