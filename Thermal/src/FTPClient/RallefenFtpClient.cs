using System;
using System.Collections.Generic;
using System.IO;
using FluentFTP;

namespace FTPClient
{
    /// <summary>
    /// 相机FTP客户端：lists, reads and downloads the files of the camera's FTP server, over FluentFTP.
    /// Each call opens its own connection, so the thumbnail and download threads can call at once.
    /// </summary>
    public class RallefenFtpClient
    {
        public delegate void DownLoadFinishedHandler(string filePath);
        public delegate void TransferFinishedGetStreamHandler(string fileName, Stream stream, long fileSize);

        /// <summary>下载完成：raised after Download has written a file, with its local path.</summary>
        public event DownLoadFinishedHandler DownLoadFinished;
        /// <summary>读取完成：raised by GetFtpFileStream with the file's name, its contents and size. The handler closes the stream.</summary>
        public event TransferFinishedGetStreamHandler TransferFinishedGetStream;

        private string host;
        private int port;
        private string user;
        private string password;

        /// <param name="host">the server, "host" or "host:port" (port 21 when none is given)</param>
        /// <param name="user">the user name; empty logs in as anonymous</param>
        public RallefenFtpClient(string host, string user, string password)
        {
            int colon = host.LastIndexOf(':');
            this.host = colon == -1 ? host : host.Substring(0, colon);
            this.port = colon == -1 ? 21 : int.Parse(host.Substring(colon + 1));
            this.user = user == "" ? "anonymous" : user;
            this.password = password;
        }

        private FtpClient Connect()
        {
            FtpClient client = new FtpClient(host, user, password, port);
            client.Connect();
            return client;
        }

        /// <summary>
        /// 获取文件列表：the names of the files in the server's folder (folders left out).
        /// Throws when the server cannot be reached.
        /// </summary>
        public List<string> GetFileList()
        {
            List<string> names = new List<string>();
            using (FtpClient client = Connect())
            {
                foreach (FtpListItem item in client.GetListing())
                {
                    if (item.Type == FtpObjectType.File)
                        names.Add(item.Name);
                }
            }
            return names;
        }

        /// <summary>
        /// 获取文件流：reads the file into memory and hands it to TransferFinishedGetStream
        /// before returning. Throws when it cannot be read.
        /// </summary>
        public void GetFtpFileStream(string fileName)
        {
            MemoryStream stream = new MemoryStream();
            using (FtpClient client = Connect())
            {
                if (!client.DownloadStream(stream, fileName))
                    throw new IOException("FTP: " + fileName + " could not be read");
            }
            stream.Position = 0;
            if (TransferFinishedGetStream != null)
                TransferFinishedGetStream(fileName, stream, stream.Length);
        }

        /// <summary>
        /// 下载文件：writes the server's file to localPath, replacing a file there, then raises
        /// DownLoadFinished. Throws when it cannot be downloaded.
        /// </summary>
        public void Download(string remoteName, string localPath)
        {
            using (FtpClient client = Connect())
            {
                if (client.DownloadFile(localPath, remoteName, FtpLocalExists.Overwrite) != FtpStatus.Success)
                    throw new IOException("FTP: " + remoteName + " could not be downloaded");
            }
            if (DownLoadFinished != null)
                DownLoadFinished(localPath);
        }
    }
}
