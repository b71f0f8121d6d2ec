// Generator of stand-in radiometric files, for the tests and for trying the program: the
// stand-ins of IrAnalysisSDK.dll and AnalysisSDKAdapter (camera vendors' SDKs, which can't be had
// here) read this made-up layout, described at the top of stubs/IrAnalysisSDK/IrAnalysisSDK.c.
// No vendor's real format is reproduced.
//
//   IrSample <out.jpg> <vendor> <WxH | temperatures.csv> [--jpeg visible.jpg] [--palette 0..7]
//            [--ambient degC] [--gps lon,lat,alt] [--time "yyyy-MM-dd HH:mm:ss"]
//
// vendor: Ireye (read by IrAnalysisSDK), Yoseen or Wuhan (read by AnalysisSDKAdapter).
// WxH makes a field of W x H temperatures: 20 degC with a gentle slope and a hot spot at
// (2W/3, H/3); a .csv gives one row of temperatures per line. Without --jpeg the picture is a
// grey rendering of the temperatures.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace IrSample
{
    public static class SampleFile
    {
        /// <summary>
        /// Writes jpeg (null: GreyJpeg of the temperatures) followed by the temperature block. temps
        /// holds width * height values in degrees C, row-major (x + y * width). gps is
        /// { longitude, latitude, altitude }.
        /// </summary>
        public static void Write(string path, byte[] jpeg, string vendor, int width, int height, float[] temps,
            int palette = 0, float ambient = 20f, double[] gps = null, DateTime? shootingTime = null)
        {
            if (width <= 0 || height <= 0 || temps.Length != width * height)
                throw new ArgumentException("temps must hold width * height values", "temps");
            jpeg = jpeg ?? GreyJpeg(width, height, temps);
            if (jpeg.Length < 4 || jpeg[0] != 0xFF || jpeg[1] != 0xD8)
                throw new ArgumentException("not a JPEG", "jpeg");
            if (Encoding.ASCII.GetByteCount(vendor) > 15)
                throw new ArgumentException("vendor tag too long", "vendor");

            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(jpeg);
                w.Write(Encoding.ASCII.GetBytes("IRTEMPB1"));
                byte[] tag = new byte[16];
                Encoding.ASCII.GetBytes(vendor, 0, vendor.Length, tag, 0);
                w.Write(tag);
                w.Write(width);
                w.Write(height);
                w.Write(palette);
                w.Write(ambient);
                w.Write((gps != null ? 1 : 0) | (shootingTime.HasValue ? 2 : 0));
                w.Write(0);
                w.Write(gps != null ? gps[0] : 0.0);
                w.Write(gps != null ? gps[1] : 0.0);
                w.Write(gps != null ? gps[2] : 0.0);
                byte[] time = new byte[20];
                if (shootingTime.HasValue)
                    Encoding.ASCII.GetBytes(shootingTime.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), 0, 19, time, 0);
                w.Write(time);
                foreach (float t in temps)
                    w.Write(t);
                w.Write((uint)(92 + 4 * temps.Length + 4));
            }
        }

        /// <summary>
        /// A grey JPEG of the temperatures (cold dark, hot light), for files made without a
        /// picture of their own.
        /// </summary>
        public static byte[] GreyJpeg(int width, int height, float[] temps)
        {
            float min = temps.Min(), max = temps.Max();
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (MemoryStream ms = new MemoryStream())
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int v = max > min ? (int)((temps[x + y * width] - min) / (max - min) * 255) : 0;
                        bmp.SetPixel(x, y, Color.FromArgb(v, v, v));
                    }
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: IrSample <out.jpg> <Ireye|Yoseen|Wuhan> <WxH | temperatures.csv> [--jpeg visible.jpg]");
                Console.Error.WriteLine("       [--palette 0..7] [--ambient degC] [--gps lon,lat,alt] [--time \"yyyy-MM-dd HH:mm:ss\"]");
                return 2;
            }
            try
            {
                int width, height;
                float[] temps;
                string[] size = args[2].Split('x');
                if (size.Length == 2 && int.TryParse(size[0], out width) && int.TryParse(size[1], out height))
                {
                    temps = new float[width * height];
                    double cx = width * 2 / 3.0, cy = height / 3.0, s = Math.Max(1, Math.Min(width, height) / 8.0);
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                            temps[x + y * width] = (float)(20 + 10.0 * x / width
                                + 60 * Math.Exp(-((x - cx) * (x - cx) + (y - cy) * (y - cy)) / (2 * s * s)));
                }
                else
                {
                    float[][] rows = File.ReadAllLines(args[2]).Where(l => l.Trim() != "")
                        .Select(l => l.Split(new[] { ',', ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
                    height = rows.Length;
                    width = height > 0 ? rows[0].Length : 0;
                    if (rows.Any(r => r.Length != width))
                        throw new FormatException("all rows of " + args[2] + " must have the same length");
                    temps = rows.SelectMany(r => r).ToArray();
                }

                byte[] jpeg = null;
                int palette = 0;
                float ambient = 20f;
                double[] gps = null;
                DateTime? time = null;
                for (int i = 3; i + 1 < args.Length; i += 2)
                {
                    string v = args[i + 1];
                    switch (args[i])
                    {
                        case "--jpeg": jpeg = File.ReadAllBytes(v); break;
                        case "--palette": palette = int.Parse(v); break;
                        case "--ambient": ambient = float.Parse(v, CultureInfo.InvariantCulture); break;
                        case "--gps": gps = v.Split(',').Select(g => double.Parse(g, CultureInfo.InvariantCulture)).ToArray(); break;
                        case "--time": time = DateTime.ParseExact(v, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); break;
                        default: throw new ArgumentException("unknown option " + args[i]);
                    }
                }
                Write(args[0], jpeg, args[1], width, height, temps, palette, ambient, gps, time);
                Console.WriteLine("{0}: {1} {2}x{3}, {4:0.0} .. {5:0.0} degC", args[0], args[1], width, height, temps.Min(), temps.Max());
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
