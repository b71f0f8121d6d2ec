/*
 * A test form whose two buttons exercise the fault push client and EXIF reading and writing, plus
 * helpers for decoding EXIF property values, converting images to and from bytes, and writing GPS
 * tags. button1_Click reads an image's EXIF property items and prints each one, picking a decoder
 * by its EXIF type code. PRV_Operate writes GPS data: it builds rational byte arrays, some through
 * PRV_GetLatlngByte, and stores each through PRV_SetProperty before saving to a new path. The
 * helpers keep no state between calls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Img2Exif.Lib;
using System.Drawing.Imaging;
using Exif;

namespace MalfunctionPushDLL
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reverses the decimal digits of x by taking the last digit and appending it to rev each
        /// pass, e.g. 123 gives 3, 32, then 321. It returns 0 when the reversed value no longer
        /// fits in an int.
        /// </summary>
        public int Reverse(int x)
        {
            int rev = 0;
            while (x != 0)
            {
                // C# remainder keeps the dividend's sign, so negative input reverses to a negative
                // result: -120 gives 0, -2, then -21.
                int pop = x % 10;
                int newrev = rev * 10 + pop;
                // If rev * 10 wrapped around, undoing the step no longer gives rev back, so this
                // catches overflow such as reversing 1000000009.
                if (((newrev - pop) / 10) != rev)
                    return 0;
                rev = newrev;
                x /= 10;
            }
            return rev;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // ExifTestFile is used when not null; otherwise a fixed path is used. The numeric and
            // string arguments are fixed.
            ImgEXIFTool.WriteEXIF(ExifTestFile ?? @"D:\test.JPG",10000,"12345678922222");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The client is built with 3 attempts per request, and each URL falls back to a fixed
            // address when its value is null.
            RALLEFENPushClient pushClient = new RALLEFENPushClient(PatrolAlarmURL ?? "http://203.0.113.12:8102/opsplatform/app/setPatrolAlarm.act", PatrolAlarmImgURL ?? "http://203.0.113.12:8102/opsplatform/app/setPatrolAlarmImg.act", 3);
            Exif.Exif exif = new Exif.Exif(ExifFile ?? @"D:\输出图片\2018-08-28-165212.out2.jpg");
            Console.WriteLine("信息：" + exif.ToString());

            // Loads the image and prints every EXIF property item with its id, length, type code
            // and decoded value.
            Image image = Image.FromFile(ImageFile ?? @"C:\输出\红外\DJI_0017_R.JPG");
            byte[] imgBytes = ImageToBytes(image);
            foreach (PropertyItem pi in image.PropertyItems)
            {
                int intPropertyID = pi.Id;
                int intLen = pi.Len;
                string strType = pi.Type.ToString();
                byte[] bytValue = pi.Value;
                string strValue = null;
                // The type codes follow EXIF: 1 is bytes, 2 is ASCII, 3 is a 16-bit unsigned
                // short, 5 is an unsigned rational. Other types leave strValue null, so they print
                // with an empty value.
                switch (strType)
                {
                    case "2":
                        strValue = GetValueOfType2(bytValue);
                        break;
                    case "3":
                        strValue = GetValueOfType3(bytValue); 
                        break;
                    case "5":
                        strValue = GetValueOfType5(bytValue);
                        break;
                    case "1":
                        // Each byte is turned into a character with the system default encoding
                        // and appended; for zero bytes strValue stays null.
                        char[] chars = System.Text.Encoding.Default.GetChars(bytValue);
                        var enc = new System.Text.ASCIIEncoding();
                        var charac = enc.GetChars(bytValue);
                        foreach (var c in chars)
                        {
                            strValue+=c.ToString();
                        }
                        break;
                    default:
                        break;
                }
                Console.WriteLine("imageOld>>>>>id=" + intPropertyID + "&&len=" + intLen + "&&type=" + strType + "&&value=" + strValue);
            }
        }
        public string GetValueOfType2(byte[] b)
        {
            // EXIF ASCII values usually end with a NUL byte, and it stays in the returned string.
            return Encoding.ASCII.GetString(b);
        }
        private static string GetValueOfType3(byte[] b)
        {
            // Reads a little-endian ushort: bytes {0x34, 0x12} give 0x1234, which is 4660. Any
            // length other than 2 returns the "unknow" text.
            if (b.Length != 2)
                return "unknow";
            return Convert.ToUInt16(b[1] << 8 | b[0]).ToString();
        }
        private static string GetValueOfType5(byte[] b)
        {
            // A rational is two little-endian 32-bit values, numerator first, then denominator.
            // Bytes {1,0,0,0,100,0,0,0} give "1/100 sec".
            if (b.Length != 8)
                return "unknow";

            UInt32 value1 = 0;//the numerator   分子 
            UInt32 value2 = 0;//the denominator 分母
            value2 = Convert.ToUInt32(b[7] << 24 | b[6] << 16 | b[5] << 8 | b[4]);
            value1 = Convert.ToUInt32(b[3] << 24 | b[2] << 16 | b[1] << 8 | b[0]);
            return value1.ToString() + '/' + value2.ToString() + " sec";

        }
        /// <summary>
        /// Image转byte[]
        /// </summary>
        public static byte[] ImageToBytes(Image image)
        {
            // Re-encodes the image in its own source format. If RawFormat is none of the five
            // listed formats, nothing is written and an empty array comes back.
            ImageFormat format = image.RawFormat;
            using (MemoryStream ms = new MemoryStream())
            {
                if (format.Equals(ImageFormat.Jpeg))
                {
                    image.Save(ms, ImageFormat.Jpeg);
                }
                else if (format.Equals(ImageFormat.Png))
                {
                    image.Save(ms, ImageFormat.Png);
                }
                else if (format.Equals(ImageFormat.Bmp))
                {
                    image.Save(ms, ImageFormat.Bmp);
                }
                else if (format.Equals(ImageFormat.Gif))
                {
                    image.Save(ms, ImageFormat.Gif);
                }
                else if (format.Equals(ImageFormat.Icon))
                {
                    image.Save(ms, ImageFormat.Icon);
                }
                // The buffer is sized from the stream length, so one Read after the seek copies
                // the whole encoded image.
                byte[] buffer = new byte[ms.Length];
                //Image.Save()会改变MemoryStream的Position，需要重新Seek到Begin
                ms.Seek(0, SeekOrigin.Begin);
                ms.Read(buffer, 0, buffer.Length);
                return buffer;
            }
        }

        /// <summary>
        /// byte[]转Image
        /// </summary>
        public static Image BytesToImage(byte[] buffer)
        {
            // The stream is not disposed here, because an Image created from a stream needs that
            // stream to stay open for as long as the Image is used.
            MemoryStream ms = new MemoryStream(buffer);
            Image image = System.Drawing.Image.FromStream(ms);
            return image;
        }


        public  void byteToWrite(string path, byte[] picByte)
        {
            // FileMode.Create overwrites any existing file at path. The writer is closed before
            // the file stream.
            FileStream fs = new FileStream(path, FileMode.Create);
            BinaryWriter w = new BinaryWriter(fs);
            w.Write(picByte, 0, picByte.Length);
            w.Close();
            fs.Close();
        }

        /// <summary>
        /// 设置Exif属性
        /// </summary>
        /// <param name="IN_Image">Image对象</param>
        /// <param name="IN_Content">属性内容</param>
        /// <param name="IN_Id">属性ID</param>
        /// <param name="IN_Type">属性类型</param>
        private void PRV_SetProperty(Image IN_Image, byte[] IN_Content, int IN_Id, short IN_Type)
        {
            // PropertyItem has no public constructor, so an existing item is reused as a template
            // and its id, type and value are replaced. This requires the image to already have at
            // least one property item. SetPropertyItem then adds or replaces the item with that
            // id.
            PropertyItem PRV_Item = IN_Image.PropertyItems[0];
            PRV_Item.Id = IN_Id;
            PRV_Item.Type = IN_Type;
            PRV_Item.Value = IN_Content;
            PRV_Item.Len = PRV_Item.Value.Length;
            IN_Image.SetPropertyItem(PRV_Item);
        }

        /// <summary>
        /// 将经纬度转换为字节数组
        /// </summary>
        /// <param name="IN_Latlng">经度或纬度</param>
        /// <returns>转换后的字节数组</returns>
        private byte[] PRV_GetLatlngByte(double IN_Latlng)
        {
            // The sign is dropped, so the hemisphere has to be written as a separate tag. The
            // value is split into whole degrees, whole minutes and remaining seconds: 30.5 gives
            // 30 degrees, 30 minutes, 0 seconds.
            double PRV_D = Math.Abs(IN_Latlng);
            int PRV_d = (int)Math.Truncate(PRV_D);
            PRV_D = (PRV_D - PRV_d) * 60;
            int PRV_m = (int)Math.Truncate(PRV_D);
            PRV_D = (PRV_D - PRV_m) * 60;
            // Seconds are scaled by 10,000,000 to keep seven decimal places, and that scale is
            // stored as their denominator. For example, 12.3456789 seconds becomes
            // 123456789/10000000.
            int PRV_s = (int)Math.Truncate(PRV_D * 10000000);
            int PRV_o = 10000000;
            byte[] PRV_B_PRT = new byte[24];
            // The 24 bytes hold three rationals in degrees, minutes, seconds order, each as a
            // numerator and then a denominator of 4 bytes. Degrees and minutes use denominator 1.
            Array.Copy(BitConverter.GetBytes(PRV_d), 0, PRV_B_PRT, 0, 4);
            Array.Copy(BitConverter.GetBytes(1), 0, PRV_B_PRT, 4, 4);
            Array.Copy(BitConverter.GetBytes(PRV_m), 0, PRV_B_PRT, 8, 4);
            Array.Copy(BitConverter.GetBytes(1), 0, PRV_B_PRT, 12, 4);
            Array.Copy(BitConverter.GetBytes(PRV_s), 0, PRV_B_PRT, 16, 4);
            Array.Copy(BitConverter.GetBytes(PRV_o), 0, PRV_B_PRT, 20, 4);
            return PRV_B_PRT;
        }

        /// <summary>
        /// 写入图片EXIF信息
        /// </summary>
        /// <param name="IN_File">图片文件物理路径</param>
        /// <param name="IN_Lat">纬度</param>
        /// <param name="IN_Lng">经度</param>
        /// <param name="IN_Alt">海拔</param>
        /// <param name="IN_Save">保存路径</param>
        private void PRV_Operate(string IN_File, double IN_Lat, double IN_Lng, double IN_Alt, string IN_Save)
        {
            //加载图片对象
            Image PRV_IMG = Image.FromFile(IN_File);
            //遍历图片属性
            var PRV_Properties = PRV_IMG.PropertyItems.Count();
            //写入新属性
            byte[] B_Version = new byte[4] { 2, 2, 0, 0 };
            // Ids 0 to 6 are the EXIF GPS tags: version, latitude ref, latitude, longitude ref,
            // longitude, altitude ref and altitude. The last argument is the EXIF type code.
            PRV_SetProperty(PRV_IMG, B_Version, 0, 1);//版本
            // BitConverter.GetBytes on a char yields two UTF-16 bytes, e.g. 'N' gives {0x4E, 0}.
            // This works as a one-letter ASCII string followed by its NUL.
            PRV_SetProperty(PRV_IMG, BitConverter.GetBytes((IN_Lat < 0 ? 'S' : 'N')), 1, 2);//北纬N
            PRV_SetProperty(PRV_IMG, this.PRV_GetLatlngByte(IN_Lat), 2, 5);//纬度
            PRV_SetProperty(PRV_IMG, BitConverter.GetBytes((IN_Lng < 0 ? 'W' : 'E')), 3, 2);//东经E
            PRV_SetProperty(PRV_IMG, this.PRV_GetLatlngByte(IN_Lng), 4, 5);//经度
            // The altitude reference is 1 for below sea level and 0 otherwise; the magnitude is
            // stored unsigned.
            byte[] B_Ref = new byte[1] { (byte)(IN_Alt < 0 ? 1 : 0) };
            PRV_SetProperty(PRV_IMG, B_Ref, 5, 1);//海拔基于平面
            byte[] B_Alt = new byte[8];
            // Altitude is stored as a rational with denominator 10000: 12.5 m becomes
            // 125000/10000. Digits beyond four decimal places are truncated.
            int PRV_I = (int)(Math.Abs(IN_Alt) * 10000);
            int PRV_II = 10000;
            Array.Copy(BitConverter.GetBytes(PRV_I), 0, B_Alt, 0, 4);
            Array.Copy(BitConverter.GetBytes(PRV_II), 0, B_Alt, 4, 4);
            PRV_SetProperty(PRV_IMG, B_Alt, 6, 5);//海拔

            //保存图片
            PRV_IMG.Save(IN_Save);
            // The image is disposed only after it is saved to IN_Save.
            PRV_IMG.Dispose();
        }
    }
}
