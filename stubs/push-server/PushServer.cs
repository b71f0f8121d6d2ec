// Stand-in for the alarm platform's server (the "smart operation" platform that MalfunctionPushDLL's
// RALLEFENPushClient posts to), which can't be had here. It listens on 127.0.0.1 only, takes the
// two calls as the client sends them (a form-urlencoded alarm record, then a multipart image
// upload naming the alert number it was given), keeps what it receives, and answers with the JSON
// fields the client reads. It assigns alert and picture numbers itself.
//   mono PushServer.exe [port] [folder]   (images are also written to folder, if given)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace PushServer
{
    public class Alarm
    {
        public string AlertNo;
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
        public List<Picture> Pictures = new List<Picture>();
    }

    public class Picture
    {
        public string PictureNo, FileName, Format, AddTime;
        public byte[] Bytes;
    }

    public class PushServer : IDisposable
    {
        public const string AlarmPath = "/setPatrolAlarm", ImagePath = "/setPatrolAlarmImg";
        const string Ok = "上传成功", Failed = "上传失败";

        readonly HttpListener listener = new HttpListener();
        readonly string folder;
        int lastAlert, lastPicture;
        public readonly List<Alarm> Alarms = new List<Alarm>();
        public int Port { get; private set; }
        public string AlarmUrl { get { return "http://127.0.0.1:" + Port + AlarmPath; } }
        public string ImageUrl { get { return "http://127.0.0.1:" + Port + ImagePath; } }

        public PushServer(int port, string folder = null)
        {
            this.folder = folder;
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                string reply;
                try
                {
                    byte[] body;
                    using (var ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                    lock (Alarms)
                    {
                        if (ctx.Request.Url.AbsolutePath == AlarmPath) reply = TakeAlarm(Encoding.UTF8.GetString(body));
                        else if (ctx.Request.Url.AbsolutePath == ImagePath) reply = TakeImage(ctx.Request.ContentType, body);
                        else reply = Reply(Failed, null, null);
                    }
                }
                catch (Exception e) { reply = Reply(Failed + ": " + e.Message, null, null); }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        static readonly string[] alarmFields = { "droneno", "alertgrade", "alerttime", "longitude", "latitude", "altitude", "temperature" };

        // The client sends its values as they are, not URL-encoded, so the body is split on & and the first =.
        string TakeAlarm(string body)
        {
            var alarm = new Alarm();
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) alarm.Fields[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            foreach (string f in alarmFields)
                if (!alarm.Fields.ContainsKey(f) || alarm.Fields[f] == "") return Reply(Failed, null, null);
            alarm.AlertNo = "A" + (++lastAlert).ToString("D6");
            Alarms.Add(alarm);
            Console.WriteLine("alarm " + alarm.AlertNo + ": " + body);
            return Reply(Ok, "alertNo", alarm.AlertNo);
        }

        string TakeImage(string contentType, byte[] body)
        {
            int b = contentType == null ? -1 : contentType.IndexOf("boundary=");
            if (b < 0) return Reply(Failed, null, null);
            string filename;
            var parts = Multipart(body, contentType.Substring(b + 9).Trim('"'), out filename);
            Alarm alarm = Alarms.Find(a => a.AlertNo == Text(parts, "alertno"));
            if (alarm == null || !parts.ContainsKey("file")) return Reply(Failed, null, null);
            var pic = new Picture
            {
                PictureNo = (++lastPicture).ToString(),
                Bytes = parts["file"],
                FileName = filename,
                Format = Text(parts, "pictureformat"),
                AddTime = Text(parts, "add_time")
            };
            alarm.Pictures.Add(pic);
            if (folder != null)
                File.WriteAllBytes(Path.Combine(folder, alarm.AlertNo + "_" + pic.PictureNo + "." + pic.Format.TrimStart('.')), pic.Bytes);
            Console.WriteLine("picture " + pic.PictureNo + " of " + alarm.AlertNo + ": " + pic.Bytes.Length + " bytes");
            return Reply(Ok, "pictureNo", pic.PictureNo);
        }

        static string Text(Dictionary<string, byte[]> parts, string name)
        {
            return parts.ContainsKey(name) ? Encoding.UTF8.GetString(parts[name]) : "";
        }

        // The parts' contents by name; the file part's filename comes back through filename.
        static Dictionary<string, byte[]> Multipart(byte[] body, string boundary, out string filename)
        {
            var parts = new Dictionary<string, byte[]>();
            filename = "";
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary), closing = Encoding.ASCII.GetBytes("\r\n--" + boundary), headEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int at = Find(body, delimiter, 0);
            while (at >= 0)
            {
                int start = at + delimiter.Length;
                int next = Find(body, closing, start);
                int contentStart = Find(body, headEnd, start) + 4;
                if (next < 0 || contentStart < 4 || contentStart > next) break;
                string head = Encoding.UTF8.GetString(body, start, contentStart - 4 - start);
                int contentEnd = next;
                string name = Attribute(head, "name");
                if (name != null)
                {
                    parts[name] = new byte[contentEnd - contentStart];
                    Array.Copy(body, contentStart, parts[name], 0, contentEnd - contentStart);
                    filename = Attribute(head, "filename") ?? filename;
                }
                at = next + 2;
            }
            return parts;
        }

        static string Attribute(string head, string key)
        {
            int i = head.IndexOf("; " + key + "=\"");
            if (i < 0) return null;
            i += key.Length + 4;
            return head.Substring(i, head.IndexOf('"', i) - i);
        }

        static int Find(byte[] data, byte[] what, int from)
        {
            for (int i = from; i <= data.Length - what.Length; i++)
            {
                int k = 0;
                while (k < what.Length && data[i + k] == what[k]) k++;
                if (k == what.Length) return i;
            }
            return -1;
        }

        static string Reply(string message, string key, string value)
        {
            string json = "{\"message\":\"" + message.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            if (key != null) json += ",\"" + key + "\":\"" + value + "\"";
            return json + "}";
        }

        public void Dispose()
        {
            listener.Close();
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            string folder = args.Length > 1 ? args[1] : null;
            if (folder != null) Directory.CreateDirectory(folder);
            using (var server = new PushServer(port, folder))
            {
                Console.WriteLine("alarm URL " + server.AlarmUrl);
                Console.WriteLine("image URL " + server.ImageUrl);
                Console.WriteLine("Ctrl+C stops");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
