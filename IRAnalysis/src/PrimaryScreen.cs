using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace IRAnalysis
{
    /// <summary>
    /// How many physical pixels of the primary screen one logical pixel covers (display scaling),
    /// so that screen grabs come out at full size on a scaled desktop.
    /// </summary>
    public static class PrimaryScreen
    {
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        const int HORZRES = 8, VERTRES = 10, DESKTOPVERTRES = 117, DESKTOPHORZRES = 118;

        public static float ScaleX { get { return Scale(DESKTOPHORZRES, HORZRES, true); } }

        public static float ScaleY { get { return Scale(DESKTOPVERTRES, VERTRES, false); } }

        static float Scale(int physical, int logical, bool x)
        {
            if (!AnalysisForm.IsMono)
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                try
                {
                    int l = GetDeviceCaps(hdc, logical);
                    if (l > 0)
                        return (float)GetDeviceCaps(hdc, physical) / l;
                }
                finally { ReleaseDC(IntPtr.Zero, hdc); }
            }
            // No device caps under Mono: the screen's resolution against the standard 96 dpi.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                return (x ? g.DpiX : g.DpiY) / 96f;
        }
    }
}
