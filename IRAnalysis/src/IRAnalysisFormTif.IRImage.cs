/*
 * Renders the current image from the native SDK into a 24-bit RGB bitmap, then applies the
 * configured rotation and flips and scales it to display size. GetIRImage allocates an unmanaged
 * buffer sized from the file's stride and height and has IR_SDK_NewImage fill it through
 * m_sdkhandle. It then copies the buffer into the bitmap and frees it on both the failure and
 * success paths. Orientation comes from m_RotFlip, and output size from imgShowWidth and
 * imgShowHeight.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Application = System.Windows.Forms.Application;

namespace IRAnalysis
{
    public partial class IRAnalysisFormTif : AnalysisForm
    {
        public Bitmap GetIRImage()
        {

            int iRet = 0;
            SDK_EXT_IMG sdk_img = new SDK_EXT_IMG();
            sdk_img.usWidth = imgWidthFromFile;
            sdk_img.usHeight = imgHeightFromFile;
            sdk_img.usStride = imgStrideFromFile;
            // Buffer holds stride times height bytes, e.g. stride 1920 and height 480 give 921,600
            // bytes.
            sdk_img.pucData = System.Runtime.InteropServices.Marshal.AllocHGlobal(imgStrideFromFile * imgHeightFromFile);
            // 生成图像数据
            iRet = IRAInterface.IR_SDK_NewImage(m_sdkhandle, ref sdk_img);
            // A nonzero SDK result means failure, so callers must handle a null bitmap.
            if (iRet != 0)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(sdk_img.pucData);
                return null;
            }
            Bitmap retVal = new Bitmap(imgWidthFromFile, imgHeightFromFile, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            System.Drawing.Imaging.BitmapData bmData = retVal.LockBits(
                new System.Drawing.Rectangle(0, 0, imgWidthFromFile, imgHeightFromFile),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Copies the whole native buffer into the locked bitmap pixels in one block.
            GDIInterface.CopyMemory(bmData.Scan0, sdk_img.pucData, ((uint)imgStrideFromFile * (uint)imgHeightFromFile));
            retVal.UnlockBits(bmData);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(sdk_img.pucData);
            //图形朝向以及镜相
            if (m_RotFlip.Rotate != 0)
            {
                // Only 90, 180 and 270 rotate; any other nonzero value leaves the image unrotated.
                switch (m_RotFlip.Rotate)
                {
                    case 90:
                        retVal.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        retVal.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        retVal.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;

                }

            }
            if (m_RotFlip.FlipX)
            {
                retVal.RotateFlip(RotateFlipType.RotateNoneFlipX);
            }
            if (m_RotFlip.FlipY)
            {
                // Rotating 180 degrees and then mirroring horizontally gives a vertical flip.
                retVal.RotateFlip(RotateFlipType.Rotate180FlipX);
            }
            // Only the width is compared, so a bitmap whose height alone differs is not rescaled.
            if (imgShowWidth != retVal.Width)
            {
                Bitmap ResizeBitmap = new Bitmap(imgShowWidth, imgShowHeight);
                Graphics g = Graphics.FromImage(ResizeBitmap);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.DrawImage(retVal, new Rectangle(0, 0, imgShowWidth, imgShowHeight), new Rectangle(0, 0, retVal.Width, retVal.Height), GraphicsUnit.Pixel);
                g.Dispose();
                retVal.Dispose();
                retVal = ResizeBitmap;
            }
            return retVal;

        }
    }
}
