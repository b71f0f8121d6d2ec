using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using IRAnalysis;
namespace Thermal
{
    /// <summary>
    /// One file browser entry: metadata in fileInfoShow and a thumbnail in largeIcon, built from a
    /// path, a caller's bitmap or a stream.
    /// </summary>
    public class FileInfoWithIcon
    {
        /// <summary>
        /// Null until a constructor assigns it; stays null for empty input, an unknown extension or
        /// a failed video read.
        /// </summary>
        public Icon largeIcon;
        public int iconIndex;
        public FileTypeAT type;
        public IRAnalysis.FileInfoToShow fileInfoShow;       
          private string additionalMsg;
       
        public string AdditionalMsg//附加的文件说明
        {
            set
            {
                additionalMsg = value;
            }
            get
            {
                return additionalMsg;
            }
        }
        //缩略图保持原来的宽高比例
        public void DecideIconSize(int Width, int Height, out int width, out int height)
        {
            // Sources at least as wide relative to their height as COMMON.wdivh are fitted to
            // iconMaxWidth, others to iconMaxHeight, and the other side keeps the ratio. With
            // iconMaxWidth 160, a 640x480 source on the width branch gets height 160/640*480 =
            // 120; the int cast truncates.
            if ((double)Width / (double)Height >= COMMON.wdivh)
            {
                width = COMMON.iconMaxWidth;
                height = (int)(((double)COMMON.iconMaxWidth) / ((double)Width) * Height);
            }
            else
            {
                height = COMMON.iconMaxHeight;
                width = (int)(((double)COMMON.iconMaxHeight) / ((double)Height) * Width);
            }
        }
        public FileInfoWithIcon(string path,Bitmap bitmap, FileInfoToShow fileInfoToShow)
        {
           
            FileInfo fInfo = new FileInfo(path);
            fileInfoShow = fileInfoToShow;
           
            fileInfoShow.filename = fInfo.Name;
            fileInfoShow.createtime = fInfo.CreationTime;
            fileInfoShow.modifytime = fInfo.LastWriteTime;
            fileInfoShow.size = fInfo.Length;
            // Image.FromFile keeps the file locked until disposed, so the image is released as
            // soon as metadata is read. An unreadable image or unparsable capture time throws out
            // of this constructor.
            Image fullImg = Image.FromFile(path.Replace('\\', Path.DirectorySeparatorChar));
            AnalysisSDKAdapter.FileType imgType = AnalysisSDKAdapter.FileTypeManager.isFileType(path);
            // A file the SDK recognises takes its GPS and capture time from the SDK; any other
            // falls back to EXIF.
            if (imgType != AnalysisSDKAdapter.FileType.DEF && imgType != AnalysisSDKAdapter.FileType.ERR)
            {
                AnalysisSDKAdapter.ImgAttr imgAttr = new AnalysisSDKAdapter.ImgAttr();
                AnalysisSDKAdapter.SDKAdapter.GetImgAttr(path, imgType, ref imgAttr);
                fileInfoShow.longitude = imgAttr.Longitude;
                fileInfoShow.latitude = imgAttr.Latitude;
                fileInfoShow.altitude = imgAttr.Altitude;
                fileInfoShow.picshoottime = imgAttr.ShootingTime;
            }
            else
            {
                //获取GPS
                fnGPS(fullImg, out fileInfoShow.latitude, out fileInfoShow.longitude, out fileInfoShow.altitude);
                //获取拍摄时间
                string shoottime = fnPicShootTime(fullImg);
                if (shoottime != "")
                {
                    fileInfoShow.picshoottime = DateTime.Parse(shoottime);
                }
            }
            fullImg.Dispose();         

            // The passed bitmap belongs to the caller and is not disposed here; null gives the
            // generic icon.
            if (bitmap == null)
            {
                largeIcon = COMMON.m_icon_unknownfile_big;
            }
            else
            {
                Bitmap bitmap4tmp = null;
                Graphics g = null;
                try
                {
                    // A new Bitmap is 32bpp ARGB and starts transparent, so the margins left by
                    // centering stay see-through.
                    bitmap4tmp = new Bitmap(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
                    int width, height;
                    DecideIconSize(bitmap.Width, bitmap.Height, out width, out height);
                    g = Graphics.FromImage(bitmap4tmp);
                    // The offsets center the scaled image: a 100x50 thumbnail on a 100x80 canvas
                    // starts at (0, 15).
                    g.DrawImage(bitmap, (COMMON.iconMaxWidth - width) / 2, (COMMON.iconMaxHeight - height) / 2, width, height);
                    // GetHicon creates a separate icon handle, so the canvas can be disposed right
                    // after.
                    IntPtr hIcon = bitmap4tmp.GetHicon();
                    try
                    {
                        using (Icon tmpIcon = Icon.FromHandle(hIcon))
                        {
                            largeIcon = (Icon)tmpIcon.Clone();
                        }
                    }
                    finally
                    {
                        DestroyIcon(hIcon);
                    }
                    g.Dispose();
                    bitmap4tmp.Dispose();
                    g = null;
                    bitmap4tmp = null;
                }
                catch
                {
                    if (g != null)
                    {
                        g.Dispose();
                        g = null;
                    }

                    if (bitmap4tmp != null)
                    {
                        bitmap4tmp.Dispose();
                        bitmap4tmp = null;
                    }
                    largeIcon = COMMON.m_icon_unknownfile_big;
                }
            }            
        }

        public FileInfoWithIcon()
        {
        }

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// 初始化图片名称 缩略图
        /// </summary>
        public FileInfoWithIcon(string fileName, Stream stream, long fileSize)
        {
            if (stream == null)
            {
                fileInfoShow = new FileInfoToShow();
                fileInfoShow.filename = "";
            }
            else
            {
                fileInfoShow = new FileInfoToShow();
                fileInfoShow.filename = fileName;
                // A stream carries no file-system dates, so both times are the moment the entry is
                // built.
                fileInfoShow.createtime = DateTime.Now;
                fileInfoShow.modifytime = DateTime.Now;
                fileInfoShow.size = fileSize;
                type = FileTypeAT.IMG;
                Bitmap bitmap = null;
                Bitmap bitmap4tmp = null;
                Graphics g = null;
                Image m_img = null;
                try
                {
                    bitmap4tmp = new Bitmap(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
                    // The stream stays open and belongs to the caller; GDI+ reads from it while
                    // m_img lives, until the finally block.
                    m_img = Image.FromStream(stream);
                   
                    bitmap = new Bitmap(m_img);
                    fileInfoShow.resolutex = bitmap.Width;
                    fileInfoShow.resolutey = bitmap.Height;
                    
                    //获取GPS
                    fnGPS(m_img, out fileInfoShow.latitude, out fileInfoShow.longitude, out fileInfoShow.altitude);
                    //获取拍摄时间
                    string shoottime = fnPicShootTime(m_img);
                    if (shoottime != "")
                    {
                        // A capture time that fails to parse lands in the outer catch, so the
                        // entry gets the generic icon although the image decoded.
                        fileInfoShow.picshoottime = DateTime.Parse(shoottime);
                    }
                    int width, height;
                    DecideIconSize(bitmap.Width, bitmap.Height, out width, out height);
                    g = Graphics.FromImage(bitmap4tmp);
                    g.DrawImage(bitmap, (COMMON.iconMaxWidth - width) / 2, (COMMON.iconMaxHeight - height) / 2, width, height);
                    largeIcon = Icon.FromHandle(bitmap4tmp.GetHicon());                   
                }
                catch (System.Exception e)
                {
                    //jpg文件损坏或上面的fnPicShootTime fnGPS方法抛异常 均会进入到这里
                    largeIcon = COMMON.m_icon_unknownfile_big;
                }
                finally
                {
                    if (g != null)
                    {
                        g.Dispose();
                        g = null;
                    }
                    if (bitmap4tmp != null)
                    {
                        bitmap4tmp.Dispose();
                        bitmap4tmp = null;
                    }                    
                    
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    if (m_img != null)
                    {
                        m_img.Dispose();
                        m_img = null;
                    }
                }
            }
        }
        public FileInfoWithIcon(string path,IntPtr tif, FileInfoToShow fileInfoToShow)
        {
            // Name, dates and size are kept as passed; only the thumbnail is built here.
            fileInfoShow = fileInfoToShow;
            Bitmap bitmap = null;
            Bitmap bitmap4tmp = null;
            Graphics g = null;
            Image m_img = null;
            try
            {
                bitmap4tmp = new Bitmap(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
                m_img = Image.FromFile(path.Replace('\\', Path.DirectorySeparatorChar));
             
                bitmap = new Bitmap(m_img);
                

                //获取拍摄时间
                string shoottime = fnPicShootTime(m_img);
               
                int width, height;
                DecideIconSize(bitmap.Width, bitmap.Height, out width, out height);
                g = Graphics.FromImage(bitmap4tmp);
                g.DrawImage(bitmap, (COMMON.iconMaxWidth - width) / 2, (COMMON.iconMaxHeight - height) / 2, width, height);
                largeIcon = Icon.FromHandle(bitmap4tmp.GetHicon());
            }
            catch (System.Exception e)
            {
                //jpg文件损坏或上面的fnPicShootTime方法抛异常 均会进入到这里
                largeIcon = COMMON.m_icon_unknownfile_big;
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                    g = null;
                }
                if (bitmap4tmp != null)
                {
                    bitmap4tmp.Dispose();
                    bitmap4tmp = null;
                }

                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
                if (m_img != null)
                {
                    m_img.Dispose();
                    m_img = null;
                }

            }
        }
        public FileInfoWithIcon(string path)
        {
            // A null or empty path gives an entry with an empty name, default type and no icon.
            if (path == null || path == "")
            {
                fileInfoShow = new FileInfoToShow();
                fileInfoShow.filename = "";
                return;
            }
            FileInfo fInfo = new FileInfo(path);
            long len = fInfo.Length;

            fileInfoShow = new FileInfoToShow();
            fileInfoShow.filename = fInfo.Name;
            fileInfoShow.createtime = fInfo.CreationTime;
            fileInfoShow.modifytime = fInfo.LastWriteTime;
            fileInfoShow.size = fInfo.Length;
            // Lower-cased before lookup, so the lists are compared against lower-case extensions.
            string extension = fInfo.Extension.ToLower();

            // An extension in none of the three lists leaves type at its default and largeIcon
            // null.
            if (COMMON.m_imgExtentions.Contains(extension))
            {
                type = FileTypeAT.IMG;
                Bitmap bitmap = null;
                Bitmap bitmap4tmp = null;
                Graphics g = null;
                Image m_img = null;
                try
                {
                    bitmap4tmp = new Bitmap(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
                    m_img = Image.FromFile(path.Replace('\\', Path.DirectorySeparatorChar));
                  
                    bitmap = new Bitmap(m_img);


                    fileInfoShow.resolutex = bitmap.Width;
                    fileInfoShow.resolutey = bitmap.Height;
                    //获取GPS
                    fnGPS(m_img, out fileInfoShow.latitude, out fileInfoShow.longitude, out fileInfoShow.altitude);
                    //获取拍摄时间
                    string shoottime = fnPicShootTime(m_img);
                    // A capture time that fails to parse is ignored so the thumbnail is still
                    // produced.
                    try
                    {
                        if (shoottime != "")
                        {
                            fileInfoShow.picshoottime = DateTime.Parse(shoottime);
                        }
                    }
                    catch (System.Exception e)
                    {

                    }
               
                    int width, height;
                    DecideIconSize(bitmap.Width, bitmap.Height, out width, out height);
                    g = Graphics.FromImage(bitmap4tmp);
                    g.DrawImage(bitmap, (COMMON.iconMaxWidth - width) / 2, (COMMON.iconMaxHeight - height) / 2, width, height);
                    largeIcon = Icon.FromHandle(bitmap4tmp.GetHicon());
                 
                }
                catch (System.Exception e)
                {
                    //jpg文件损坏或上面的fnPicShootTime方法抛异常 均会进入到这里
                    largeIcon = COMMON.m_icon_unknownfile_big;
                  
                }
                finally
                {
                    if (g != null)
                    {
                        g.Dispose();
                        g = null;
                    }
                    if (bitmap4tmp != null)
                    {
                        bitmap4tmp.Dispose();
                        bitmap4tmp = null;
                    }

                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    if (m_img != null)
                    {
                        m_img.Dispose();
                        m_img = null;
                    }

                }
            }
            else if (COMMON.m_movExtentions.Contains(extension))
            {
                type = FileTypeAT.MOV;
                VedioInfo vedioInfo = new VedioInfo();
                // Starting with no buffer lets GetVideoInfo supply the frame; wantwidth and
                // wantheight pass the icon size as the requested frame size.
                vedioInfo.buf = IntPtr.Zero;
                vedioInfo.buflen = 0;
                vedioInfo.wantwidth = COMMON.iconMaxWidth;
                vedioInfo.wantheight = COMMON.iconMaxHeight;
                string ffmpegErr;
                try
                {
                    ffmpegErr = FFMpeg.GetVideoInfo(path, ref vedioInfo);
                }
                catch (Exception e)
                {
                    // On an exception the entry keeps only name, dates and size, and largeIcon
                    // stays null.
                    MessageBox.Show(e.Message);
                    return;
                }
                fileInfoShow.totalSeconds = vedioInfo.totalSeconds;
                fileInfoShow.resolutex = vedioInfo.resolutex;
                fileInfoShow.resolutey = vedioInfo.resolutey;
                fileInfoShow.FPS = vedioInfo.FPS;
                // Any non-empty error text means no frame, so the generic icon is used while
                // duration, resolution and frame rate are still recorded.
                if (ffmpegErr != "")
                {
                    largeIcon = COMMON.m_icon_unknownfile_big;
                }
                else
                {
                    Bitmap btmp = null;
                    Bitmap bitmap4tmp = new Bitmap(COMMON.iconMaxWidth, COMMON.iconMaxHeight);
                    Graphics g = null;
                    if (vedioInfo.buflen > 0 && vedioInfo.buf != IntPtr.Zero)
                    {

                        try
                        {
                            btmp = new Bitmap(vedioInfo.imgwidth, vedioInfo.imgheight);
                            BitmapData bitmapData = btmp.LockBits(new Rectangle(0, 0, btmp.Width, btmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                            // Copies buflen raw bytes into the locked 24bpp pixels. The buffer
                            // must already hold rows in the bitmap's layout, each padded to
                            // Stride, and buflen must not exceed Stride * imgheight.
                            GDIInterface.CopyMemory(bitmapData.Scan0, vedioInfo.buf, (uint)vedioInfo.buflen);
                            btmp.UnlockBits(bitmapData);
                         
                            g = Graphics.FromImage(bitmap4tmp);
                            // The frame is drawn at its own size, centered and unscaled; the play
                            // overlay is then centered on top.
                            g.DrawImage(btmp, (COMMON.iconMaxWidth - btmp.Width) / 2, (COMMON.iconMaxHeight - btmp.Height) / 2);
                            g.DrawImage(COMMON.m_bitmap_playvidoe, (COMMON.iconMaxWidth - COMMON.m_bitmap_playvidoe.Width) / 2, (COMMON.iconMaxHeight - COMMON.m_bitmap_playvidoe.Height) / 2);

                        }
                        finally
                        {
                            if (btmp != null)
                            {
                                btmp.Dispose();
                                btmp = null;
                            }
                            if (g != null)
                            {
                                g.Dispose();
                                g = null;
                            }
                            if (vedioInfo.buf != IntPtr.Zero)
                            {
                                // The frame buffer is freed whether or not drawing succeeded, and
                                // cleared so it cannot be freed twice.
                                Marshal.FreeHGlobal(vedioInfo.buf);
                                vedioInfo.buf = IntPtr.Zero;
                            }
                        }

                    }
                    // With no frame the icon comes from the empty transparent canvas.
                    largeIcon = Icon.FromHandle(bitmap4tmp.GetHicon());
                    bitmap4tmp.Dispose();
                    bitmap4tmp = null;
                }

            }
            else if (COMMON.m_srtExtentions.Contains(extension))
            {
                type = FileTypeAT.GPS;
                largeIcon = COMMON.m_icon_srtfile;

                StreamReader sr = new StreamReader(path, Encoding.Default);
                String line;
                int i = 0;
                // Each number needs 1 to 3 integer digits and 1 to 4 decimals with no sign, so
                // GPS(30.1234,120.5678,50.0M) matches while a negative value leaves the fields at
                // 0.
                Regex r = new Regex(@"^GPS\(([0-9]{1,3}\.[0-9]{1,4})\,([0-9]{1,3}\.[0-9]{1,4})\,([0-9]{1,3}\.[0-9]{1,4})M\)", RegexOptions.Compiled);
                Regex r2 = new Regex(@" --> ([0-9]{2}:[0-9]{2}:[0-9]{2})", RegexOptions.Compiled);
                string lastTime = "";
                try
                {
                while ((line = sr.ReadLine()) != null)
                {
                    i++;
                    if (i == 2)
                    {
                        try
                        {
                            Match m = r2.Match(line);
                            if (m.Success)
                            {
                                lastTime = m.Groups[1].Value;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (i == 4)
                    {
                        try
                        {
                            Match m = r.Match(line);
                            if (m.Success)
                            {

                                fileInfoShow.latitude = double.Parse(m.Groups[1].Value);
                                fileInfoShow.longitude = double.Parse(m.Groups[2].Value);
                                fileInfoShow.altitude = double.Parse(m.Groups[3].Value);
                            }
                        }
                        catch
                        {

                        }
                    }
                    else if (i % 5 == 2)
                    {
                        try
                        {
                            Match m = r2.Match(line);
                            if (m.Success)
                            {
                                lastTime = m.Groups[1].Value;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                }
                finally
                {
                    sr.Dispose();
                }
                if (lastTime != "")
                {
                    string[] timeArr = lastTime.Split(':');
                    // The regex allows only two digits per part, so these parses cannot fail.
                    // "00:01:05" gives 0*3600 + 1*60 + 5 = 65 seconds.
                    int h = int.Parse(timeArr[0]);
                    int m = int.Parse(timeArr[1]);
                    int s = int.Parse(timeArr[2]);
                    fileInfoShow.totalSeconds = h * 60 * 60 + m * 60 + s;
                }
            }
        }
        public bool fnGPS(Image objImage, out double lat, out double longi, out double alt)
        {
            // A missing or wrongly sized tag leaves its output at 0 and the method still returns
            // true. It returns false only when reading throws, possibly after some outputs were
            // already set.
            lat = longi = alt = 0;
            try
            {
                // Sorting by tag id puts the reference tags 1, 3 and 5 ahead of the values 2, 4
                // and 6, so the hemisphere letter is known before latitude and longitude are
                // computed. Without the sort, a value read before its reference would use the
                // default 'N' or 'E'.
                var r = objImage.PropertyItems.OrderBy(x => x.Id);
                char latType = 'N';
                char lonType = 'E';
                foreach (System.Drawing.Imaging.PropertyItem item in r)
                {
                    if (item.Id >= 0 && item.Id <= 30)
                    {
                        switch (item.Id)//gps信息
                        {
                            case 0://"GPS tag version",
                                var t = item.Value.Select(tmpb => tmpb.ToString());
                                string.Join(".", t.ToArray());
                                break;
                            case 1://"North or South Latitude",
                                // The reference is ASCII text such as "N" plus a zero byte, so
                                // reading two bytes as a little-endian UTF-16 char yields the
                                // letter. A value shorter than two bytes throws, and fnGPS returns
                                // false.
                                latType = BitConverter.ToChar(item.Value, 0);
                                break;
                            case 2:
                                if (item.Value.Length != 24)
                                {//lat
                                    continue;
                                }
                                // A GPS position is three unsigned rationals of 8 bytes each,
                                // numerator then denominator, hence the 24-byte check. For 30/1,
                                // 15/1, 36/1 the result is 30 + 15/60 + 36/3600 = 30.26 degrees. A
                                // zero denominator gives infinity or NaN, not an exception,
                                // because the division is done in double.
                                var latValue1 = (double)BitConverter.ToUInt32(item.Value, 0) / BitConverter.ToUInt32(item.Value, 4);//度
                                var latValue2 = (double)BitConverter.ToUInt32(item.Value, 8) / BitConverter.ToUInt32(item.Value, 12);//分
                                var latValue3 = (double)BitConverter.ToUInt32(item.Value, 16) / BitConverter.ToUInt32(item.Value, 20);//秒
                                lat = ((latValue3 / 60 + latValue2) / 60 + latValue1) * (latType.Equals('N') ? (1) : (-1));
                                break;
                            case 3://GPSLongitude Ref
                                lonType = BitConverter.ToChar(item.Value, 0);
                                break;
                            case 4:
                                if (item.Value.Length != 24)
                                {//lon
                                    continue;
                                }
                                var lonValue1 = (double)BitConverter.ToUInt32(item.Value, 0) / BitConverter.ToUInt32(item.Value, 4);//度
                                var lonValue2 = (double)BitConverter.ToUInt32(item.Value, 8) / BitConverter.ToUInt32(item.Value, 12);//分
                                var lonValue3 = (double)BitConverter.ToUInt32(item.Value, 16) / BitConverter.ToUInt32(item.Value, 20);//秒
                                longi = ((lonValue3 / 60 + lonValue2) / 60 + lonValue1) * (lonType.Equals('E') ? (1) : (-1));
                                break;
                            case 5:
                                if (!BitConverter.ToBoolean(item.Value, 0))
                                {//GPSAltitudeRef 海拔参考 0-正数；1-负数
                                    continue;
                                }
                                break;
                            case 6:
                                if (item.Value.Length != 8)
                                {
                                    continue;
                                }
                                // The altitude is a single rational; tag 5 never changes its sign
                                // here.
                                alt = (double)BitConverter.ToUInt32(item.Value, 0) / BitConverter.ToUInt32(item.Value, 4);
                                break;
                        }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public string fnPicShootTime(Image objImage)
        {
            Encoding encoding = Encoding.ASCII;
            foreach (System.Drawing.Imaging.PropertyItem item in objImage.PropertyItems)
            {
                if (item.Id == 0x9003)//拍摄时间PropertyTagExifDTOrig
                {
                    string propValue = encoding.GetString(item.Value);
                    if (!("".Equals(propValue)) && propValue.Length > 10)
                    {
                        // The EXIF value is "YYYY:MM:DD HH:MM:SS" plus a trailing zero byte. The
                        // date part gets dashes and the last character is dropped, giving
                        // "YYYY-MM-DD HH:MM:SS", which DateTime.Parse reads. A value of 10
                        // characters or fewer is skipped.
                        return propValue.Substring(0, 10).Replace(":", "-") + propValue.Substring(10, propValue.Length - 10 - 1);
                    }
                }
            }
            // An empty string means no usable capture time; callers test for it before parsing.
            return "";
        }
        /// <summary>
        /// Expects at most two values, longitude first: index 0 gets E or W, later ones N or S. The
        /// fraction becomes minutes and its remainder seconds rounded to 2 places, so 120.5 gives
        /// "E 120°30′0″".
        /// </summary>
        private string[] conversionCoordinates(double[] coordinates)
        {
            string[] str = new string[2];
            int intg = 0;
            int doubles2 = 0;
            double doubles = 0;
            for (int i = 0; i < coordinates.Length; i++)
            {
                string neswvalue = "";
                string[] coords = System.Convert.ToString(coordinates[i]).Split('.');
                if (i == 0)
                {
                    if (System.Convert.ToDouble(coords[0]) < 0)
                    {
                        neswvalue = "W";
                    }
                    else
                    {
                        neswvalue = "E";
                    }
                }
                else
                {
                    if (System.Convert.ToDouble(coords[0]) < 0)
                    {
                        neswvalue = "S";
                    }
                    else
                    {
                        neswvalue = "N";
                    }
                }
                if (coords.Length == 1)
                {
                    intg = System.Convert.ToInt32(coords[0]);
                    doubles2 = 0;
                    doubles = 0;
                }
                else
                {
                    intg = System.Convert.ToInt32(coords[0]);
                    string[] coords2 = System.Convert.ToString(
                        System.Convert.ToDouble(("0." + coords[1])) * 60).Split('.');
                    if (coords2.Length == 1)
                    {
                        doubles2 = System.Convert.ToInt32(coords2[0]);
                        doubles = 0;
                    }
                    else
                    {
                        doubles2 = System.Convert.ToInt32(coords2[0]);
                        doubles = System.Math.Round(System.Convert.ToDouble("0." + coords2[1]) * 60, 2);
                    }
                }
                string value = neswvalue + " " + intg + "°" + doubles2 + "′" + doubles + "″";
                str[i] = value;
            }
            return str;
        }

    }
}
