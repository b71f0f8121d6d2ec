namespace MalfunctionPushDLL
{
   /// <summary>
   /// 图片上传接收到的结果（图片类）
   /// </summary>
    public class PushResult
    {
        /// <summary>
        /// 状态码
        /// </summary>
        enumStateCode stateCode;
        /// <summary>
        /// 结果信息
        /// </summary>
        string message;
        /// <summary>
        /// 推送到的故障信息编号（图片推送到故障后才存在）
        /// </summary>
        string alertNo;
        /// <summary>
        /// 推送到的故障图片信息（图片推送到故障后才存在）
        /// </summary>
        ImgFile imgResult;
        /// <summary>
        /// 推送的文件名
        /// </summary>
        string fileName;


        /// <summary>
        /// 构造图片上传接收到的结果
        /// </summary>
        /// <param name="s">状态码</param>
        /// <param name="msg">结果信息</param>
        public PushResult(enumStateCode s, string msg)
        {
            // StateCode is OK only after the image upload succeeded. FunctionErr covers both a
            // failed fault post and a failed image upload; the two are told apart by AlertNo being
            // null or set.
            this.stateCode=s;
            this.message=msg;
        }

        /// <summary>
        /// 状态码
        /// </summary>
        public enumStateCode StateCode
        {
            get { return stateCode; }
            set { stateCode = value; }
        }

        /// <summary>
        /// 结果信息
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// 推送到的故障信息编号（图片推送到故障后才存在）
        /// </summary>
        public string AlertNo
        {
            get { return alertNo; }
            set { alertNo = value; }
        }

        /// <summary>
        /// 推送到的故障图片信息（图片推送到故障后才存在）
        /// </summary>
        public ImgFile ImgResult
        {
            get { return imgResult; }
            set { imgResult = value; }
        }

        /// <summary>
        /// 推送的文件名
        /// </summary>
      public string FileName
        {
            // The caller's image name, set on every result. It is distinct from
            // ImgResult.FileName, which is the timestamp name sent to the server.
            get { return fileName; }
            set { fileName = value; }
        }

    }
}
