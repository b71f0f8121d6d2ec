// Stand-in for the Managed Wifi API (namespace NativeWifi, a wrapper over the Windows WLAN API),
// which no registry serves. Only what the program names: the SSID structure that
// MainFormAT.GetStringForSSID reads. Compiled into Thermal.
namespace NativeWifi
{
    public static class Wlan
    {
        /// <summary>An SSID: SSIDLength bytes of SSID are the network's name.</summary>
        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }
    }
}
