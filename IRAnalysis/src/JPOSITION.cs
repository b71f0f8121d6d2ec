namespace JPG
{
    /// <summary>
    /// GPS position of a picture: x = longitude, y = latitude (decimal degrees, west and south
    /// negative), z = altitude in metres.
    /// </summary>
    public class JPOSITION
    {
        public double x;
        public double y;
        public double z;
    }
}
