// Stand-in for the video surface of the VLC player engine behind ComprehensiveAnalysis.VLCSingleForm
// (VLC can't be had here). It plays nothing: it shows the video's first frame and its length,
// read through the program's Thermal.FFMpeg (Debian's ffmpeg). Compiled into the program.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Thermal;

namespace Vlc
{
    public class VlcSurface : Control
    {
        /// <summary>first frame, null when it could not be read</summary>
        public Bitmap Frame { get; private set; }
        /// <summary>length in seconds</summary>
        public float Length { get; private set; }
        /// <summary>"" or why the video could not be read</summary>
        public string Error { get; private set; }

        public VlcSurface()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            DoubleBuffered = true;
            Error = "";
        }

        public void Open(string file)
        {
            VedioInfo info = new VedioInfo();
            info.wantwidth = 1280;
            info.wantheight = 1024;
            try
            {
                Error = FFMpeg.GetVideoInfo(file, ref info);
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            Length = info.totalSeconds;
            if (info.buf != IntPtr.Zero)
            {
                Frame = new Bitmap(info.imgwidth, info.imgheight, PixelFormat.Format24bppRgb);
                BitmapData data = Frame.LockBits(new Rectangle(0, 0, info.imgwidth, info.imgheight), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                IRAnalysis.GDIInterface.CopyMemory(data.Scan0, info.buf, (uint)info.buflen);
                Frame.UnlockBits(data);
                Marshal.FreeHGlobal(info.buf);
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int bar = Font.Height + 8;
            if (Frame != null && Width > 0 && Height > bar)
            {
                float scale = Math.Min((float)Width / Frame.Width, (float)(Height - bar) / Frame.Height);
                int w = (int)(Frame.Width * scale), h = (int)(Frame.Height * scale);
                e.Graphics.DrawImage(Frame, (Width - w) / 2, (Height - bar - h) / 2, w, h);
            }
            string text = Error != "" ? Error : "00:00:00 / " + TimeSpan.FromSeconds(Math.Round(Length)).ToString(@"hh\:mm\:ss");
            using (Brush brush = new SolidBrush(ForeColor))
                e.Graphics.DrawString(text, Font, brush, 4, Height - bar + 4);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Frame != null)
            {
                Frame.Dispose();
                Frame = null;
            }
            base.Dispose(disposing);
        }
    }
}
