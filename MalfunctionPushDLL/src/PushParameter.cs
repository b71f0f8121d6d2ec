using System;

namespace MalfunctionPushDLL
{
    /// <summary>
    /// 故障推送所需参数集
    /// </summary>
    public class PushParameter
    {
        /// <summary>
        /// 设备编号
        /// </summary>
        string droneno;
        /// <summary>
        /// 故障等级
        /// </summary>
        int alertgrade;
        /// <summary>
        /// 故障时间
        /// </summary>
        DateTime alerttime;
        /// <summary>
        /// 经度
        /// </summary>
        double longitude;
        /// <summary>
        /// 纬度
        /// </summary>
        double latitude;
        /// <summary>
        /// 高度
        /// </summary>
        double altitude;
        /// <summary>
        /// 温度
        /// </summary>
        double temperature;
        /// <summary>
        /// 故障图片文件
        /// </summary>
        ImgFile imgFile;

        /// <summary>
        /// 构造故障推送所需参数
        /// </summary>
        /// <param name="droneno">设备编号</param>
        /// <param name="alertgrade">故障等级</param>
        /// <param name="alerttime">故障时间</param>
        /// <param name="longitude">经度</param>
        /// <param name="latitude">纬度</param>
        /// <param name="altitude">高度</param>
        /// <param name="temperature">温度</param>
        /// <param name="imgFile">故障图片文件</param>
        public PushParameter(string droneno, int alertgrade, DateTime alerttime, double longitude, double latitude, double altitude, double temperature, ImgFile imgFile)
        {
            // Every value goes into the fault post body through its default ToString, so Alerttime
            // and the doubles reach the server in the current culture's format. For example, 116.5
            // prints as 116,5 under a culture with a decimal comma.
            this.Droneno = droneno;
            this.Alertgrade = alertgrade;
            this.Alerttime = alerttime;
            this.Longitude = longitude;
            this.Latitude = latitude;
            this.Altitude = altitude;
            this.Temperature = temperature;
            // ImgFile must be non-null and carry FileBytes and FileType: the push reads FileName,
            // FileType and FileBytes from it, and a null ImgFile stops the whole MalfunctionPush
            // call.
            this.ImgFile = imgFile;
        }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string Droneno
        {
            get { return droneno; }
            set { droneno = value; }
        }

        /// <summary>
        /// 故障等级
        /// </summary>
        public int Alertgrade
        {
            get { return alertgrade; }
            set { alertgrade = value; }
        }

        /// <summary>
        /// 故障时间
        /// </summary>
        public DateTime Alerttime
        {
            get { return alerttime; }
            set { alerttime = value; }
        }

        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude
        {
            // Longitude and Latitude are sent as given, sign included, with no range check.
            get { return longitude; }
            set { longitude = value; }
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        /// <summary>
        /// 高度
        /// </summary>
        public double Altitude
        {
            get { return altitude; }
            set { altitude = value; }
        }

        /// <summary>
        /// 温度
        /// </summary>
        public double Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }

        /// <summary>
        /// 故障图片文件
        /// </summary>
        public ImgFile ImgFile
        {
            get { return imgFile; }
            set { imgFile = value; }
        }
    }
}
