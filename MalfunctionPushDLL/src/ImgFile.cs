namespace MalfunctionPushDLL
{
    /// <summary>
    /// 故障图片文件类
    /// </summary>
    public class ImgFile
    {
        /// <summary>
        /// 文件名
        /// </summary>
        string fileName;
        /// <summary>
        /// 文件类型
        /// </summary>
        string fileType;
        /// <summary>
        /// 文件字节流
        /// </summary>
        byte[] fileBytes;
        /// <summary>
        /// 七牛上传成功后反馈的图片编号
        /// </summary>
        string pictureNo;

        /// <summary>
        /// 构造故障图片文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileType">文件类型</param>
        /// <param name="fileBytes">文件字节流</param>
        public ImgFile(string fileName, string fileType, byte[] fileBytes)
        {
            // FileBytes may be null: the copy returned in PushResult.ImgResult is built with a
            // null array and named after the upload timestamp.
            this.FileName = fileName;
            this.FileType = fileType;
            this.FileBytes = fileBytes;
        }

        /// <summary>
        ///文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// 文件类型
        /// </summary>
        public string FileType
        {
            // Sent unchanged as the pictureformat field of the image upload.
            get { return fileType; }
            set { fileType = value; }
        }

        /// <summary>
        /// 文件字节流
        /// </summary>
        public byte[] FileBytes
        {
            get { return fileBytes; }
            set { fileBytes = value; }
        }

        /// <summary>
        /// 七牛上传成功后反馈的图片编号
        /// </summary>
        public string PictureNo
        {
            // Stays null until the image upload reply supplies pictureNo.
            get { return pictureNo; }
            set { pictureNo = value; }
        }
    }
}
