using System;
using System.Runtime.InteropServices;

namespace Thermal
{
    class Win32
    {       
       
        /// <summary>
        /// The caller owns the returned icon handles and releases them with DestroyIcon.
        /// </summary>
        [DllImport("shell32.dll")]
        public  static extern UInt32 ExtractIconEx(string lpszFile, int nIconIndex, [Out] IntPtr[] phiconLarge, [Out] IntPtr[] phiconSmall, UInt32 nIcons);
    }
}
