/*
 * Wraps a native thermal-imaging library and turns one image file into a per-pixel temperature
 * array, a 24-bit Bitmap and a FileInfoToShow summary. Each ReadFile overload first opens the file
 * with IR_SDK_Read to get a native handle. It then asks IR_SDK_DataOption for the IR image
 * description to learn the width and height, and reads width*height temperatures to find the
 * minimum and maximum. Next it has IR_SDK_NewImage render a colour image into an unmanaged buffer
 * and copies that buffer into a Bitmap through RtlMoveMemory. The handle must end in
 * IR_SDK_Detory, which runs on a failed read or in a finally block once the read succeeds.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace IRAnalysis
{
    public class SDK_ROTFLIP
    {
        public int  Rotate;//0;90;180;270
        public bool FlipX;
        public bool FlipY;

        /// <summary>
        /// The defaults describe an image with no rotation and no flip on either axis.
        /// </summary>
        public SDK_ROTFLIP()
        {
            Rotate = 0;
            FlipX  = false;
            FlipY  = false;
        }
    }

    /// <summary>
    /// Display summary of a thermal file. ReadFile here sets only resolutex, resolutey, maxtemp and
    /// mintemp; every other field keeps its default value.
    /// </summary>
    public class FileInfoToShow
    {
        public string   filename;
        public DateTime createtime;
        public DateTime modifytime;
        public DateTime picshoottime;
        public long size;
        public int resolutex;
        public int resolutey;
        public double longitude;
        public double latitude;
        public double altitude;
        public float maxtemp, mintemp;
        public float totalSeconds;
        public float FPS;
        public int tempUnit;  //温度单位，0-摄氏度，1-华氏度，2-开尔文，3-兰金度
    }

    public class IRAInterface
    {
        #region 导入dll接口
        /// <summary>
        /// The handle written by IR_SDK_Read is passed to the other imports and stays valid until
        /// it is given to IR_SDK_Detory.
        /// </summary>
        [DllImport("IrAnalysisSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SDK_Read(string acFile, ref IntPtr phLFF);

        [DllImport("IrAnalysisSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SDK_Write(IntPtr phLFF, string acFile);

        /// <summary>
        /// ReadFile passes 0 for isGetOrSet and then reads the result through pstData.pvData.
        /// </summary>
        [DllImport("IrAnalysisSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SDK_DataOption(IntPtr phLFF, ref SDK_DATA pstData, int isGetOrSet);

        [DllImport("IrAnalysisSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SDK_Detory(ref IntPtr phLFF);

        /// <summary>
        /// The caller allocates afTemp with at least uiNum elements, and the library writes the
        /// temperatures into it.
        /// </summary>
        [DllImport("IrAnalysisSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SDK_GetTemp(IntPtr phLFF, uint uiNum, float[] afTemp);

        /// <summary>
        /// The library draws into the buffer that pstFusion describes, which the caller allocates
        /// and frees.
        /// </summary>
        [DllImport("IrAnalysisSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int IR_SDK_NewImage(IntPtr phLFF, ref SDK_EXT_IMG pstFusion);
        #endregion

        #region 读文件【获取温度数据、获取显示Bitmap、获取文件信息】
        /// <summary>
        /// Returns SDK_ERROR.NONE on success, the library's own code when a call fails, 10 if the
        /// read call throws and 100 if a later step throws. Outputs not yet reached stay null, and
        /// bitmap can be null even on success.
        /// </summary>
        public static int ReadFile(string fn, out float[] dataTemp, out Bitmap bitmap, out FileInfoToShow fileInfoToShow)
        {
            int ret;
            IntPtr hLff = IntPtr.Zero;
            dataTemp = null;
            bitmap = null;
            fileInfoToShow = null;

            #region 读熱成像文件
            // P/Invoke throws rather than returning a code in cases such as the native library not
            // loading, so these are mapped to 10.
            try
            {
                ret = IR_SDK_Read(fn, ref hLff);
            }
            catch
            {
                return 10;
            }
            #endregion

            if (ret != (int)SDK_ERROR.NONE)
            {
                // A failed read may still have produced a handle, so it is released before the
                // error code is returned.
                if (hLff != IntPtr.Zero)
                {
                    IR_SDK_Detory(ref hLff);
                    hLff = IntPtr.Zero;
                }
                return ret;
            }
           
            try
            {
                #region 0. 读取红外图的数据
                SDK_DATA sdkData = new SDK_DATA();
                sdkData.enType = SDK_DATA_TYPE.SDK_DATAID_IR_IMG;
                ret = IR_SDK_DataOption(hLff, ref sdkData, 0);
                if (ret != (int)SDK_ERROR.NONE)
                {
                    // This early return and those below still pass through the finally block,
                    // which releases the handle.
                    return ret;
                }
                #endregion

                #region 获取文件基本信息
                fileInfoToShow = new FileInfoToShow();
                #endregion
             
                // Only the width and height of the marshaled header are used.
                SDK_IR_IMG dataIR = (SDK_IR_IMG)Marshal.PtrToStructure(sdkData.pvData, typeof(SDK_IR_IMG));
                ushort width  = dataIR.usWidth;
                ushort height = dataIR.usHeight;
                // Three bytes per pixel with no row padding; for example, a width of 640 gives a
                // stride of 1920.
                ushort stride = (ushort)(dataIR.usWidth * 3);
                fileInfoToShow.resolutex = width;
                fileInfoToShow.resolutey = height;
               
                #region 获取红外图的温度矩阵 
                // 获取红外图的温度矩阵
                dataTemp = new float[width * height];
                // The count equals the array length, so the library fills exactly one value per
                // pixel in the same buffer.
                ret = IR_SDK_GetTemp(hLff, (uint)width * (uint)height, dataTemp);
                if (ret != (int)SDK_ERROR.NONE)
                {
                    dataTemp = null;
                    return ret;
                }
                // Min and max are seeded with the first pixel, which is why a single else-if is
                // enough. A 0-pixel image makes this index throw, and the outer catch then returns
                // 100.
                fileInfoToShow.maxtemp = fileInfoToShow.mintemp = dataTemp[0];
                foreach (float f in dataTemp)
                {
                   if(f < fileInfoToShow.mintemp)
                       fileInfoToShow.mintemp = f;
                   else if (f > fileInfoToShow.maxtemp)
                       fileInfoToShow.maxtemp = f;
                }
                #endregion

                #region 将伪彩融合图画到Bitmap上
                SDK_EXT_IMG newimg = new SDK_EXT_IMG();
                newimg.usWidth = width;
                newimg.usHeight = height;
                newimg.usStride = stride;
                // The buffer holds the whole rendered image; at 640x480 that is 1920*480 = 921600
                // bytes.
                newimg.pucData = Marshal.AllocHGlobal(stride * height);
                ret = IR_SDK_NewImage(hLff, ref newimg);
                if (ret != (int)SDK_ERROR.NONE)
                {
                    // The buffer must be freed here because this return skips the shared free
                    // further down.
                    Marshal.FreeHGlobal(newimg.pucData);
                    newimg.pucData = IntPtr.Zero;
                    return ret;
                }
                // A failure while building the Bitmap only clears bitmap; the method still reports
                // success with the temperature data filled in.
                try
                {
                    bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    // Copies stride*height bytes straight from the rendered buffer into the locked
                    // bitmap memory.
                    GDIInterface.CopyMemory(bitmapData.Scan0, newimg.pucData, (uint)stride * (uint)height);
                    bitmap.UnlockBits(bitmapData);
                }
                catch
                {
                    bitmap = null;
                }
                // The Bitmap now holds its own copy of the pixels, so the unmanaged buffer can be
                // released.
                Marshal.FreeHGlobal(newimg.pucData);
                newimg.pucData = IntPtr.Zero;
                #endregion

                return (int)SDK_ERROR.NONE;
            }
            catch (Exception)
            {
                return 100;
            }
            finally
            {
                // Runs on every exit after a successful read, including the early error returns
                // and the catch.
                if (hLff != IntPtr.Zero)
                {
                    IR_SDK_Detory(ref hLff);
                    hLff = IntPtr.Zero;
                }
            }
        }
        /// <summary>
        /// Same flow as the overload above but without returning temperatures. The array is used
        /// only for min and max, and an exception from IR_SDK_NewImage returns 50 after freeing the
        /// image buffer.
        /// </summary>
        public static int ReadFile(string fn, out Bitmap bitmap, out FileInfoToShow fileInfoToShow)
        {
            int ret;
            IntPtr hLff = IntPtr.Zero;
            SDK_DATA sdkData = new SDK_DATA();
            float[] dataTemp = null;
            bitmap = null;
            fileInfoToShow = null;

            #region 读热成像文件
            try
            {
                ret = IR_SDK_Read(fn, ref hLff);
            }
            catch
            {
                return 10;
            }
            #endregion

            if (ret != (int)SDK_ERROR.NONE)
            {
                if (hLff != IntPtr.Zero)
                {
                    IR_SDK_Detory(ref hLff);
                    hLff = IntPtr.Zero;
                }
                return ret;
            }

            try
            {
                #region 0. 读取红外图的数据
                sdkData.enType = SDK_DATA_TYPE.SDK_DATAID_IR_IMG;
                ret = IR_SDK_DataOption(hLff, ref sdkData, 0);
                if (ret != (int)SDK_ERROR.NONE)
                {
                    return ret;
                }
                #endregion

                SDK_IR_IMG dataIR = (SDK_IR_IMG)Marshal.PtrToStructure(sdkData.pvData, typeof(SDK_IR_IMG));
                ushort width = dataIR.usWidth;
                ushort height = dataIR.usHeight;
                ushort stride = (ushort)(dataIR.usWidth * 3);
              
                #region 获取文件基本信息
                fileInfoToShow = new FileInfoToShow();
                fileInfoToShow.resolutex = width;
                fileInfoToShow.resolutey = height;
                #endregion
             
                #region 获取红外图的温度矩阵 求出最大、最小温度值
                // 获取红外图的温度矩阵
                dataTemp = new float[width * height];
                ret = IR_SDK_GetTemp(hLff, (uint)width * (uint)height, dataTemp);
                if (ret != (int)SDK_ERROR.NONE)
                {
                    dataTemp = null;
                    return ret;
                }
                fileInfoToShow.maxtemp = fileInfoToShow.mintemp = dataTemp[0];
                foreach (float f in dataTemp)
                {
                    if (f < fileInfoToShow.mintemp)
                        fileInfoToShow.mintemp = f;
                    else if (f > fileInfoToShow.maxtemp)
                        fileInfoToShow.maxtemp = f;
                }
                // Only min and max are kept, so the array reference is dropped before the image
                // buffer is allocated.
                dataTemp = null;
                #endregion

                #region 将伪彩融合图画到Bitmap上
                SDK_EXT_IMG newimg = new SDK_EXT_IMG();
                newimg.usWidth = width;
                newimg.usHeight = height;
                newimg.usStride = stride;
                newimg.pucData = Marshal.AllocHGlobal(stride * height);
                // Unlike the first overload, a throw here is caught locally so the unmanaged
                // buffer is freed and 50 is returned.
                try
                {
                    ret = IR_SDK_NewImage(hLff, ref newimg);
                }
                catch
                {
                    Marshal.FreeHGlobal(newimg.pucData);
                    newimg.pucData = IntPtr.Zero;
                    return 50;
                }
                if (ret != (int)SDK_ERROR.NONE)
                {
                    Marshal.FreeHGlobal(newimg.pucData);
                    newimg.pucData = IntPtr.Zero;
                    return ret;
                }
                try
                {
                    bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    GDIInterface.CopyMemory(bitmapData.Scan0, newimg.pucData, (uint)stride * (uint)height);
                    bitmap.UnlockBits(bitmapData);
                }
                catch
                {
                    bitmap = null;
                }
                Marshal.FreeHGlobal(newimg.pucData);
                newimg.pucData = IntPtr.Zero;
                #endregion

                return (int)SDK_ERROR.NONE;
            }
            catch (Exception)
            {
                return 100;
            }
            finally
            {
                if (hLff != IntPtr.Zero)
                {
                    IR_SDK_Detory(ref hLff);
                    hLff = IntPtr.Zero;
                }
            }
        }
        #endregion
    }

    #region 结构
    /*结构*/
    /// <summary>
    /// 位图信息头
    /// </summary>
    public struct BITMAPINFOHEADER
    {
        /// <summary>
        /// The fields follow the Win32 BITMAPINFOHEADER order so the struct can be marshaled to GDI
        /// as it stands.
        /// </summary>
        public uint biSize;
        public int biWidth;
        public int biHeight;
        public ushort biPlanes;
        public ushort biBitCount;
        public BitmapCompressionMode biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;

        /// <summary>
        /// GDI expects biSize to hold the header's size in bytes, so call this before passing the
        /// struct on.
        /// </summary>
        public void Init()
        {
            biSize = (uint)Marshal.SizeOf(this);
        }
    }
    #endregion

    #region GDI导入的接口
    /// <summary>
    /// Win32 imports; ReadFile uses CopyMemory to move the rendered pixels into a locked Bitmap.
    /// </summary>
    public class GDIInterface
    {
        /// <summary>
        /// Declared private, so only code inside GDIInterface can call it.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int StretchDIBits(
            IntPtr hdc,
            int XDest,
            int YDest,
            int nDestWidth,
            int nDestHeight,
            int XSrc,
            int YSrc,
            int nSrcWidth,
            int nSrcHeight,
            byte[] lpBits,
            [In] ref BITMAPINFO lpBitsInfo,
            uint iUsage,
            uint dwRop);

        /// <summary>
        /// Bound to RtlMoveMemory; count is in bytes.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CallingConvention = CallingConvention.StdCall)]
        public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);
    }
    #endregion
}
