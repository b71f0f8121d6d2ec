using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Thermal
{
    /// <summary>
    /// Video details and first frame, read with the ffprobe and ffmpeg programs found on the PATH.
    /// </summary>
    public static class FFMpeg
    {
        /// <summary>
        /// Returns "" on success, else the error text. Fills totalSeconds, resolutex, resolutey and
        /// FPS. When wantwidth and wantheight are set, the first frame, scaled down to fit them with
        /// its aspect kept, goes to buf as 24bpp BGR rows, top row first, each padded to a multiple
        /// of 4 bytes (the layout of a locked Format24bppRgb bitmap); buf is allocated with
        /// Marshal.AllocHGlobal and freed by the caller.
        /// </summary>
        public static string GetVideoInfo(string path, ref VedioInfo info)
        {
            // Under Mono the program's backslash paths are mapped for its own file calls only.
            if (Path.DirectorySeparatorChar == '/')
                path = path.Replace('\\', '/');
            string error;
            byte[] probe = Run("ffprobe", "-v error -select_streams v:0 -show_entries stream=width,height,avg_frame_rate:format=duration -of default=noprint_wrappers=1 \"" + path + "\"", out error);
            if (probe == null)
                return error;
            foreach (string line in System.Text.Encoding.ASCII.GetString(probe).Split('\n'))
            {
                string[] kv = line.Trim().Split('=');
                if (kv.Length != 2)
                    continue;
                double value;
                if (kv[0] == "avg_frame_rate")
                {
                    string[] ratio = kv[1].Split('/');
                    double num, den;
                    if (ratio.Length == 2 && double.TryParse(ratio[0], NumberStyles.Float, CultureInfo.InvariantCulture, out num)
                        && double.TryParse(ratio[1], NumberStyles.Float, CultureInfo.InvariantCulture, out den) && den != 0)
                        info.FPS = (float)(num / den);
                }
                else if (double.TryParse(kv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    if (kv[0] == "width") info.resolutex = (int)value;
                    else if (kv[0] == "height") info.resolutey = (int)value;
                    else if (kv[0] == "duration") info.totalSeconds = (float)value;
                }
            }
            if (info.resolutex <= 0 || info.resolutey <= 0)
                return "no video stream";
            if (info.wantwidth <= 0 || info.wantheight <= 0)
                return "";

            double scale = Math.Min(1.0, Math.Min((double)info.wantwidth / info.resolutex, (double)info.wantheight / info.resolutey));
            int width = Math.Max(1, (int)(info.resolutex * scale));
            int height = Math.Max(1, (int)(info.resolutey * scale));
            byte[] frame = Run("ffmpeg", "-v error -i \"" + path + "\" -frames:v 1 -vf scale=" + width + ":" + height + " -f rawvideo -pix_fmt bgr24 -", out error);
            if (frame == null || frame.Length < width * height * 3)
                return frame == null ? error : "no frame";
            int stride = (width * 3 + 3) / 4 * 4;
            info.imgwidth = width;
            info.imgheight = height;
            info.buflen = stride * height;
            info.buf = Marshal.AllocHGlobal(info.buflen);
            for (int y = 0; y < height; y++)
                Marshal.Copy(frame, y * width * 3, info.buf + y * stride, width * 3);
            return "";
        }

        /// <summary>
        /// Runs a program and returns its standard output, or null with its error text when it fails.
        /// </summary>
        private static byte[] Run(string program, string arguments, out string error)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.UseShellExecute = false;
            start.CreateNoWindow = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                Task<string> stderr = process.StandardError.ReadToEndAsync();
                MemoryStream output = new MemoryStream();
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                error = stderr.Result.Trim();
                if (process.ExitCode != 0)
                {
                    if (error == "")
                        error = program + " failed";
                    return null;
                }
                return output.ToArray();
            }
        }
    }
}
