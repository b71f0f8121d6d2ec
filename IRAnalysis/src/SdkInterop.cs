using System;
using System.Runtime.InteropServices;

namespace IRAnalysis
{
    /// <summary>
    /// IrAnalysisSDK 接口的结构和枚举。
    /// The layouts follow the native SDK (sequential, natural alignment); pvData and pucData are
    /// pointers, so SDK_DATA and SDK_EXT_IMG are 16 bytes in a 64-bit process.
    /// </summary>
    public enum SDK_ERROR
    {
        NONE = 0
    }

    public enum SDK_DATA_TYPE
    {
        SDK_DATAID_IR_IMG = 1,
        SDK_DATAID_PALETTE = 2,
        SDK_DATAID_AGC = 3,
        SDK_DATAID_ENV_INFO = 4
    }

    /// <summary>
    /// On a get the SDK points pvData at its own copy of the struct for enType; on a set the
    /// caller points it at the struct to apply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_DATA
    {
        public SDK_DATA_TYPE enType;
        public IntPtr pvData;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_IR_IMG
    {
        public ushort usWidth;
        public ushort usHeight;
    }

    /// <summary>
    /// 伪彩类型, 0..7
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_PALETTE
    {
        public byte bMode;
    }

    /// <summary>
    /// 自动校温: isAuto 1 = automatic span; maxtemp/mintemp in degrees C.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_AGC
    {
        public int isAuto;
        public float maxtemp;
        public float mintemp;
    }

    /// <summary>
    /// 环境参数, in Kelvin.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_ENV_INFO
    {
        public float fBkgTemp;
        public float fAtmTemp;
        public float fReflTemp;
    }

    /// <summary>
    /// Image the SDK renders into: pucData is the caller's buffer of usStride * usHeight bytes,
    /// filled with 24-bit BGR rows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SDK_EXT_IMG
    {
        public ushort usWidth;
        public ushort usHeight;
        public ushort usStride;
        public IntPtr pucData;
    }

    public enum BitmapCompressionMode : uint
    {
        BI_RGB = 0
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFO
    {
        public BITMAPINFOHEADER bmiHeader;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public RGBQUAD[] bmiColors;
    }
}
