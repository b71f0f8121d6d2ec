using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using MalfunctionPushDLL;
using Xunit;

namespace Tests
{
    public class PushTests
    {
        internal static int FreePort()
        {
            // Port 0 makes the OS pick a free port. The listener is stopped so the caller can bind
            // that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static PushParameter Alarm(string drone, byte[] bytes)
        {
            // All values are fixed. Temperature 88.5 must reach the server as the text "88.5".
            return new PushParameter(drone, 2, new DateTime(2018, 8, 28, 16, 52, 12), 116.5, 39.9, 50, 88.5, new ImgFile(drone + ".jpg", "jpg", bytes));
        }

        [Fact]
        public void MalfunctionPush_posts_each_alarm_and_uploads_its_image()
        {
            using (var server = new PushServer.PushServer(FreePort()))
            {
                var client = new RALLEFENPushClient(server.AlarmUrl, server.ImageUrl, 2);
                // two holds CRLF "--" and "--ceshi" (the client's boundary) inside its bytes
                byte[] one = { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 }, two = { 0xFF, 0xD8, 13, 10, 45, 45, 0xFF, 45, 45, 99, 101, 115, 104, 105, 0xFF, 0xD9 };
                // Returns one result per alarm, in input order.
                List<PushResult> results = client.MalfunctionPush(new List<PushParameter> { Alarm("D01", one), Alarm("D02", two) });

                Assert.Equal(2, results.Count);
                Assert.Equal(2, server.Alarms.Count);
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(enumStateCode.OK, results[i].StateCode);
                    // The alert and picture numbers come from the server and are carried back in
                    // the result.
                    Assert.Equal(server.Alarms[i].AlertNo, results[i].AlertNo);
                    Assert.Equal(server.Alarms[i].Pictures[0].PictureNo, results[i].ImgResult.PictureNo);
                    Assert.Equal(i == 0 ? "D01.jpg" : "D02.jpg", results[i].FileName);
                }
                Assert.Equal("D02", server.Alarms[1].Fields["droneno"]);
                Assert.Equal("88.5", server.Alarms[0].Fields["temperature"]);
                Assert.Equal(one, server.Alarms[0].Pictures[0].Bytes);
                Assert.Equal(two, server.Alarms[1].Pictures[0].Bytes);
                Assert.Equal("jpg", server.Alarms[1].Pictures[0].Format);
            }
        }

        [Fact]
        public void MalfunctionPush_reports_FunctionErr_when_the_alarm_or_its_image_is_not_taken()
        {
            string down = "http://127.0.0.1:" + FreePort() + "/";
            var noServer = new RALLEFENPushClient(down + "setPatrolAlarm", down + "setPatrolAlarmImg", 2);
            // Nothing is started on this port, so the alarm post fails. AlertNo stays null, yet
            // FileName is still filled in.
            PushResult r = noServer.MalfunctionPush(new List<PushParameter> { Alarm("D01", new byte[] { 1 }) })[0];
            Assert.Equal(enumStateCode.FunctionErr, r.StateCode);
            Assert.Null(r.AlertNo);
            Assert.Equal("D01.jpg", r.FileName);

            using (var server = new PushServer.PushServer(FreePort()))
            {
                var noImageServer = new RALLEFENPushClient(server.AlarmUrl, down + "setPatrolAlarmImg", 2);
                // The alarm is accepted but the image URL has no server. The result is
                // FunctionErr, keeps the AlertNo, and the alarm is posted only once.
                r = noImageServer.MalfunctionPush(new List<PushParameter> { Alarm("D02", new byte[] { 1 }) })[0];
                Assert.Equal(enumStateCode.FunctionErr, r.StateCode);
                Assert.Equal(server.Alarms[0].AlertNo, r.AlertNo);
                Assert.Null(r.ImgResult.PictureNo);
                Assert.Single(server.Alarms);
            }
        }
    }
}
