using System.Collections.Generic;
using System.Drawing;

namespace Thermal
{
    /// <summary>
    /// 全局设置: the settings read from ThermalPipeLine.exe.Config and license.txt, the folder being
    /// shown, the shared icons loaded by MainFormAT.LoadResources and the file kinds the lists know.
    /// </summary>
    public static class COMMON
    {
        public static string m_DataDir = "";
        public static string m_MapDir = "";
        public static string m_DefaultMap = "";
        public static string m_TempUnit = "℃";
        public static string m_Language = "zh";
        public static string m_DataServer = "";
        public static string m_serverPath = "";
        public static string m_MachineCode;
        public static string m_Registration;
        /// <summary>The folder whose files the list shows.</summary>
        public static string m_curPath;
        /// <summary>Temperatures are compared with the filter values at this precision.</summary>
        public static string floatFormat = "0.00";

        public static Icon m_icon_unknownfile_big;
        public static Icon m_icon_srtfile;
        public static Bitmap m_bitmap_playvidoe;
        public static Bitmap m_bitmap_mergeFile;
        public static Bitmap m_bitmap_openFile;
        public static Bitmap m_bitmap_TabControlBack;
        public static Bitmap m_bitmap_TreeStyle;
        public static Bitmap m_bitmap_taskImg;
        public static Bitmap m_bitmap_fileImg;

        /// <summary>Lower-case extensions, with the dot.</summary>
        public static List<string> m_imgExtentions = new List<string> { ".jpg", ".jpeg", ".bmp", ".png", ".tif", ".tiff" };
        public static List<string> m_movExtentions = new List<string> { ".mp4", ".mov", ".mpg", ".avi" };
        public static List<string> m_srtExtentions = new List<string> { ".srt" };

        /// <summary>Thumbnail size in the file list.</summary>
        public static int iconMaxWidth = 160;
        public static int iconMaxHeight = 120;
        public static double wdivh = 160.0 / 120.0;
    }
}
