// Example of MalfunctionPushDLL: pushes two alarms with their images to the alarm platform and prints the results.
//   mono PushExample.exe <alarm URL> <image URL> [image files...]
// Without image files it draws two small JPEG images itself.
//   mono PushExample.exe --form1 [alarm URL] [image URL] [EXIF test JPEG] [EXIF JPEG] [image]
// shows the library's test window Form1 with these settings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using MalfunctionPushDLL;

class Program
{
    static byte[] Picture(string file, int n)
    {
        if (file != null) return File.ReadAllBytes(file);
        using (var bmp = new Bitmap(64, 48))
        using (var g = Graphics.FromImage(bmp))
        using (var ms = new MemoryStream())
        {
            g.Clear(n == 0 ? Color.OrangeRed : Color.Gold);
            g.DrawString("#" + (n + 1), SystemFonts.DefaultFont, Brushes.Black, 4, 4);
            bmp.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }
    }

    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--form1")
        {
            string[] a = new string[6];
            Array.Copy(args, a, Math.Min(args.Length, 6));
            Application.Run(new Form1 { PatrolAlarmURL = a[1], PatrolAlarmImgURL = a[2], ExifTestFile = a[3], ExifFile = a[4], ImageFile = a[5] });
            return 0;
        }
        if (args.Length < 2)
        {
            Console.WriteLine("usage: PushExample <alarm URL> <image URL> [image files...]");
            return 2;
        }
        var alarms = new List<PushParameter>();
        for (int n = 0; n < 2; n++)
        {
            string file = args.Length > 2 + n ? args[2 + n] : null;
            var img = new ImgFile(file != null ? Path.GetFileName(file) : "alarm" + (n + 1) + ".jpg", "jpg", Picture(file, n));
            alarms.Add(new PushParameter("D0" + (n + 1), n + 1, DateTime.Now, 116.39 + n * 0.01, 39.91, 52.5, 78.5 + n * 10, img));
        }
        var client = new RALLEFENPushClient(args[0], args[1], 3);
        foreach (PushResult r in client.MalfunctionPush(alarms))
            Console.WriteLine(r.FileName + ": " + r.StateCode + " " + r.Message + " alert=" + r.AlertNo
                + " picture=" + (r.ImgResult == null ? "" : r.ImgResult.PictureNo));
        return 0;
    }
}
