/*
 * Declares shared data shapes for thermal video and image work: a video description struct, a
 * Win32-style bitmap header built on IRAnalysis types, and enums for progress kinds, cursor ids,
 * filter rules and file types.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Thermal
{
    public struct VedioInfo
    {
        public int wantwidth; //屏幕需要的宽度
        public int wantheight; //屏幕需要的高度
        public int imgwidth; //视频图像的宽度
        public int imgheight; //视频图像的高度
        public int resolutex; //红外分辨率宽度
        public int resolutey; //红外分辨率高度
        public float totalSeconds; //总共时长,秒
        public float FPS; //每秒帧数
        public int buflen; //缓存大小
        /// <summary>
        /// Copying the struct copies only this pointer, so every copy refers to the same native
        /// buffer of buflen bytes.
        /// </summary>
        public IntPtr buf; //缓存首地址
    }
    internal struct BITMAPINFO
    {
        public IRAnalysis.BITMAPINFOHEADER bmiHeader;
        /// <summary>
        /// ByValArray with SizeConst 1 marshals the palette inline as exactly one RGBQUAD placed
        /// right after the header.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1, ArraySubType = UnmanagedType.Struct)]
        public IRAnalysis.RGBQUAD[] bmiColors;
    }
    public enum ProgressType
    {
        None,
        CompAnalysis,
        UploadFile,
        DownloadFile
    }

    public enum CursorType : uint
    {
        /// <summary>
        /// These values are the Win32 predefined cursor resource ids.
        /// </summary>
        IDC_ARROW = 32512,
        IDC_IBEAM = 32513,
        IDC_WAIT = 32514,
        IDC_CROSS = 32515,
        IDC_UPARROW = 32516,
        IDC_SIZE = 32640,
        IDC_ICON = 32641,
        IDC_SIZENWSE = 32642,
        IDC_SIZENESW = 32643,
        IDC_SIZEWE = 32644,
        IDC_SIZENS = 32645,
        IDC_SIZEALL = 32646,
        IDC_NO = 32648,
        IDC_HAND = 32649,
        IDC_APPSTARTING = 32650,
        IDC_HELP = 32651
    }


    public enum FilterType
    {
        /// <summary>
        /// NONE is -1, so default(FilterType) is Temp, not NONE; likewise FilterComparer defaults
        /// to Eque and FilterJoin to AND.
        /// </summary>
        NONE = -1,
        /// <summary>
        /// 温度
        /// </summary>
        Temp=0,
        /// <summary>
        /// 温差
        /// </summary>
        TempDiff=1,
        /// <summary>
        /// 区域占比
        /// </summary>
        AreaPercent=2,
    }

    public enum FilterComparer
    {
        NONE = -1,
        Eque,
        Lower,
        LowerOrEque,
        Higher,
        HigerOrEque,
        EqueLower,
        EqueHigh
    }

    public enum FilterJoin
    {
        NONE = -1,
        AND,
        OR
    }

    public enum FileTypeAT
    {
        /// <summary>
        /// Description attaches lowercase text readable through reflection; the stored values stay
        /// 0, 1 and 2.
        /// </summary>
        [Description("image")]
        IMG,
        [Description("movie")]
        MOV,
        [Description("gpsinfo")]
        GPS
    }
}
