// Stand-in for GMap.NET's map providers, among them the maker's own AMap/BMap providers of a
// modified build that can't be had here. No tile server is ever contacted: every provider
// draws blank tiles in the control's EmptyTileColor, with its name in a corner.
using GMap.NET.Util;

namespace GMap.NET.MapProviders
{
    public class GMapProvider
    {
        internal GMapProvider(string name) { Name = name; }

        public string Name { get; private set; }
        public MercatorProjection Projection { get { return MercatorProjection.Instance; } }
    }

    public static class GMapProviders
    {
        // The default of a new control.
        internal static readonly GMapProvider EmptyProvider = new GMapProvider("Empty");

        public static readonly GMapProvider GoogleChinaMap = new GMapProvider("GoogleChinaMap");
        public static readonly GMapProvider GoogleChinaSatelliteMap = new GMapProvider("GoogleChinaSatelliteMap");
        public static readonly GMapProvider GoogleChinaHybridMap = new GMapProvider("GoogleChinaHybridMap");
        public static readonly GMapProvider AMap = new GMapProvider("AMap");
        public static readonly GMapProvider AMapSatelite = new GMapProvider("AMapSatelite");
        public static readonly GMapProvider AMapHybird = new GMapProvider("AMapHybird");
        public static readonly GMapProvider BMap = new GMapProvider("BMap");
        public static readonly GMapProvider BMapSatelite = new GMapProvider("BMapSatelite");
        public static readonly GMapProvider BMapHybird = new GMapProvider("BMapHybird");
    }
}
