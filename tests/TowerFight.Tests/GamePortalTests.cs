/*
 * Checks that starting a training round sends exactly one AddAction request to the portal address
 * named by TOWERFIGHT_PORTAL. The action must be in the query, and the app's id and name in the
 * headers.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace TowerFight.Tests
{
    public class GamePortalTests
    {
        [Fact]
        public void StartingATrainingRoundReportsItToThePortal()
        {
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // that HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener portal = new HttpListener();
            portal.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            portal.Start();
            Environment.SetEnvironmentVariable("TOWERFIGHT_PORTAL", string.Format("http://127.0.0.1:{0}", port));
            try
            {
                using (TPhone phone = new TPhone().AtMenu())
                {
                    // The wait starts before the tap, and Wait(5000) limits it to five seconds.
                    Task<HttpListenerContext> request = portal.GetContextAsync();
                    phone.Tap(512, 217);
                    Assert.True(request.Wait(5000));
                    HttpListenerRequest action = request.Result.Request;
                    // Closing the response lets the game's request complete.
                    request.Result.Response.Close();
                    Assert.Equal("/fyapi.ashx", action.Url.AbsolutePath);
                    Assert.Equal("AddAction", action.QueryString["f"]);
                    // The doubled braces in the format stand for literal braces, so for an IMEI of
                    // 123 the expected text is {imei:"123", args:"0", action:"PlayerVsComputer"}.
                    Assert.Equal(string.Format("{{imei:\"{0}\", args:\"0\", action:\"PlayerVsComputer\"}}", TowerFightLibrary.GameScreen.TUserPhoneState.Imei), action.QueryString["a"]);
                    Assert.Equal("4", action.Headers["appid"]);
                    Assert.Equal("Tower Fight", action.Headers["appname"]);
                    // No second request arrives within a second, so one tap reports once.
                    Assert.False(portal.GetContextAsync().Wait(1000));
                }
            }
            finally
            {
                // The variable is cleared so that later tests, which share the process, do not
                // send to this portal.
                Environment.SetEnvironmentVariable("TOWERFIGHT_PORTAL", null);
                portal.Close();
            }
        }
    }
}
