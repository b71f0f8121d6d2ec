/*
 * Pushes fault records and their images to a remote platform over HTTP, retrying each request up
 * to repeatNum times. For each PushParameter, MalfunctionPush posts a form-encoded fault record.
 * When the JSON reply's message equals the success text, it stores the returned alertNo in the
 * alertno field and calls MalfunctionPushImg. That method reads the field and posts the image as
 * multipart form data. Since the two methods share this field, MalfunctionPushImg has to run right
 * after alertno is set. The returned list holds one PushResult per input, in input order.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace MalfunctionPushDLL
{
    /// <summary>
    /// 故障推送接口客户端
    /// </summary>
    public class RALLEFENPushClient
    {
        private string setPatrolAlarmURL;//上传故障信息url
        private string[] patrolAlarmMsg;
        private string setPatrolAlarmImgURL;//上传故障图片url
        private string[] patrolAlarmImgMsg;
        /// <summary>
        /// Attempts per request. If it is zero or negative, no request is sent and every result is
        /// a failure.
        /// </summary>
        private int repeatNum;//重复尝试次数
        /// <summary>
        /// Set by MalfunctionPush from each successful reply and read by MalfunctionPushImg. It is
        /// overwritten for every parameter.
        /// </summary>
        private string alertno;//上传图片所需的故障信息编码

        /// <summary>
        /// 初始化故障推送接口客户端
        /// </summary>
        /// <param name="setPatrolAlarmURL">上传故障信息url</param>
        /// <param name="setPatrolAlarmImgURL">上传故障图片url</param>
        /// <param name="repeatNum">重复尝试次数</param>
        public RALLEFENPushClient(string setPatrolAlarmURL, string setPatrolAlarmImgURL, int repeatNum)
        {
            this.setPatrolAlarmURL = setPatrolAlarmURL;
            this.setPatrolAlarmImgURL = setPatrolAlarmImgURL;
            this.repeatNum = repeatNum;
        }

        /// <summary>
        /// 推送故障信息及图片信息到智能运维平台
        /// </summary>
        /// <param name="pushParameters">故障推送所需参数集</param>
        /// <returns>每份上传文件返回的结果集</returns>
        public List<PushResult> MalfunctionPush(List<PushParameter> pushParameters)
        {
            // Each parameter is handled on its own: a failure for one does not stop the ones after
            // it.
            List<PushResult> pushResults = new List<PushResult>();
            foreach (PushParameter pushParameter in pushParameters)
            {
                PushResult pushResult = null;
                // Stops early at the first attempt whose reply carries the success message.
                // Otherwise it keeps trying until repeatNum attempts are used up.
                for (int i = 0; i < this.repeatNum; i++)
                {
                    Stream writer = null;
                    StreamReader reader = null;
                    try
                    {
                        string result = null;
                        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(this.setPatrolAlarmURL);
                        req.Method = "POST";
                        req.ContentType = "application/x-www-form-urlencoded";
                        Encoding encoding = Encoding.GetEncoding("utf-8");
                        //传过去的数据
                        string postData = "droneno=" + pushParameter.Droneno + "&alertgrade=" + pushParameter.Alertgrade + "&alerttime=" + pushParameter.Alerttime + "&longitude=" + pushParameter.Longitude + "&latitude=" + pushParameter.Latitude + "&altitude=" + pushParameter.Altitude + "&temperature=" + pushParameter.Temperature;
                        //将字符串转换成byte数组
                        byte[] b = System.Text.Encoding.Default.GetBytes(postData);
                        //设置长度
                        req.ContentLength = b.Length;
                        //往serverPage写入数据
                        using (Stream stream = req.GetRequestStream())
                        {
                            // ContentLength was set from the encoded byte count, so exactly that
                            // many bytes must be written. Values in the body are joined as they
                            // are, with DateTime and double formatted by the current culture.
                            stream.Write(b, 0, b.Length);
                        }
                        //获得serverpage反馈的信息
                        using (StreamReader myreader = new StreamReader((req.GetResponse()).GetResponseStream(), Encoding.UTF8))
                        {
                            result = myreader.ReadToEnd();
                        }
                        // The reply is parsed as JSON. If it has no "message" key, ToString on the
                        // missing value throws, and the catch moves on to the next attempt.
                        if (result != null)
                        {
                            JObject createRoleResult = (JObject)(JsonConvert.DeserializeObject(result));
                            if (createRoleResult["message"].ToString().Equals("上传成功"))//推送信息成功
                            {
                                alertno = createRoleResult["alertNo"].ToString();//获取上传所需的故障信息编码
                                // The image upload result becomes this parameter's result even
                                // when it reports failure. The loop still breaks, so the fault
                                // record is not posted again.
                                pushResult= this.MalfunctionPushImg(pushParameter);//推送图片信息
                                break;//推送信息成功，则跳出循环
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Network errors, error HTTP status codes and JSON parse errors are only
                        // logged, and the next attempt follows.
                        Console.WriteLine("推送信息异常：" + err);
                    }
                }

                // pushResult is still null only if no attempt got the success message for the
                // fault record.
                if (pushResult == null)//多次尝试上传信息后结果仍然为null，上传失败
                {
                    pushResult=new PushResult(enumStateCode.FunctionErr,"上传失败！");//最终上传失败
                }
                // This runs outside the try, so every PushParameter must carry a non-null ImgFile.
                pushResult.FileName = pushParameter.ImgFile.FileName;//记录本次上传图片文件名
                pushResults.Add(pushResult);
            }
            return pushResults;
        }

        /// <summary>
        /// 推送图片信息到智能运维平台
        /// </summary>
        /// <param name="pushParameter">故障推送所需参数集</param>
        /// <returns>上传文件返回的结果</returns>
        private PushResult MalfunctionPushImg(PushParameter pushParameter)
        {
            PushResult pushResult = null;
            // Gives milliseconds since 1970-01-01. One tick is 100 ns, so dividing the tick
            // difference by 10000 yields ms. It uses local time, not UTC.
            long t = DateTime.Now.Ticks;
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long lTime = (t - dt.Ticks) / 10000;             //精确到毫秒 
           
            //以毫秒时间戳命名图片名，防止重复
            ImgFile imgFile = new ImgFile(lTime+"", pushParameter.ImgFile.FileType, null);//数组写入顺序默认确定，因而可以省略七牛图片对象中的图片字节流
         
            // Each attempt rebuilds and resends the whole multipart body. The loop ends at the
            // first reply with the success message.
            for (int i = 0; i < this.repeatNum; i++)
            {
                Stream stream = null;
                StreamReader sr = null;
                try
                {
                    string result = null;
                    string url = setPatrolAlarmImgURL;//图片上传url
                    string pictureformat = pushParameter.ImgFile.FileType;//图片文件格式
                    DateTime add_time = pushParameter.Alerttime;//图片拍摄时间
                    // FileBytes is written as the raw file part, so it must not be null.
                    byte[] fileBytes = pushParameter.ImgFile.FileBytes;
                    // CRLF, "--" and the boundary must not occur inside the file bytes, or the
                    // file part would end there.
                    string boundary = "ceshi";
                   //封装post上传请求体
                    string parameter1 = "--" + boundary + "\r\n" + "Content-Disposition: form-data; name=\"alertno\"" + "\r\n\r\n" + alertno + "\r\n";//故障编号
                    // The file part is named with the millisecond timestamp rather than the
                    // original file name.
                    string parameter2 = "--" + boundary + "\r\n" + "Content-Type:application/octet-stream" + "\r\n" + "Content-Disposition: form-data; name=\"file\"; filename=\"" + lTime + "\"" + "\r\n\r\n";//文件
                    string parameter3 = "\r\n" + "--" + boundary + "\r\n" + "Content-Disposition: form-data; name=\"pictureformat\"" + "\r\n\r\n" + pictureformat;//图片文件格式
                    // The closing boundary ends with "--", which marks the end of the multipart
                    // body.
                    string parameter4 = "\r\n" + "--" + boundary + "\r\n" + "Content-Disposition: form-data; name=\"add_time\"" + "\r\n\r\n" + add_time + "\r\n" + "--" + boundary + "--";//图片拍摄时间

                    byte[] parameterBytes1 = Encoding.UTF8.GetBytes(parameter1);
                    byte[] parameterBytes2 = Encoding.UTF8.GetBytes(parameter2);
                    byte[] parameterBytes3 = Encoding.UTF8.GetBytes(parameter3);
                    byte[] parameterBytes4 = Encoding.UTF8.GetBytes(parameter4);
                  
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                    req.Method = "POST";
                    req.ContentType = "multipart/form-data;boundary=" + boundary;

                    // Parts go out in a fixed order: fault number, file header, file bytes,
                    // picture format, capture time and the closing boundary. parameter3 and
                    // parameter4 start with CRLF, which ends the part before them.
                    Stream outputStream = req.GetRequestStream();
                    outputStream.Write(parameterBytes1, 0, parameterBytes1.Length);//写入参数1
                    outputStream.Write(parameterBytes2, 0, parameterBytes2.Length);//写入参数2
                    outputStream.Write(fileBytes, 0, fileBytes.Length);//写入文件
                    outputStream.Write(parameterBytes3, 0, parameterBytes3.Length);//写入参数3
                    outputStream.Write(parameterBytes4, 0, parameterBytes4.Length);//写入参数4
                    
                    stream = req.GetResponse().GetResponseStream();
                    sr = new StreamReader(stream, Encoding.GetEncoding("utf-8"));
                    result = sr.ReadToEnd();
                    if (result != null)
                    {
                        JObject createRoleResult = (JObject)(JsonConvert.DeserializeObject(result));
                        // On success, the returned pictureNo is stored on the imgFile that this
                        // method returns.
                        if (createRoleResult["message"].ToString().Equals("上传成功"))//推送文件成功
                        {
                            string pictureNo = createRoleResult["pictureNo"].ToString();//获取图片序号
                            imgFile.PictureNo = pictureNo;
                            if (pushResult == null)
                            {
                                pushResult = new PushResult(enumStateCode.OK, "上传成功");
                            }
                            break;//推送信息成功，则跳出循环
                        }
                    }
                    
                }
                catch (Exception err)
                {
                    // A failed attempt is logged, and the finally block still closes that
                    // attempt's response reader and stream.
                    Console.WriteLine("推送图片异常：" + err);
                }
                finally
                {
                    //释放连接资源
                    if (sr != null) sr.Close();
                    if (stream != null) stream.Close();
                }
            }
            // Null here means no attempt got the success message, so the result is a failure.
            if (pushResult == null)//多次尝试推送文件后结果仍然为null，则推送信息失败
            {
                pushResult = new PushResult(enumStateCode.FunctionErr, "上传失败");//最终上传失败
            }
            // AlertNo and ImgResult are filled in on both success and failure. ImgResult holds the
            // timestamp name and file type with null bytes, and its PictureNo is set only after a
            // successful upload.
            pushResult.AlertNo = alertno;//记录推送到的故障信息编码
            pushResult.ImgResult = imgFile;//记录推送文件的信息
            return pushResult;
        }
    }
}
