/*
 * Reports actions to a web API. The constructor stores itself as the static Instance and gathers
 * device and app details into request headers. AddAction wraps the IMEI, args and action in
 * braces, escapes that text into the query string of an AddAction request, sends the stored
 * headers, and starts the download without waiting for it. Each new construction replaces
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Android.Content;
using System.Net;

namespace TowerFightGame.GameCenter
{
    public static class GameConst
    {
        /// <summary>
        /// Sent as the appid header.
        /// </summary>
        public static int FAppId = 4;
    }

    /// <summary>
    /// 游戏中心
    /// </summary>
    public class FyGameCenter
    {
        private Context FContext;
        /// <summary>
        /// Null until the first construction.
        /// </summary>
        private static FyGameCenter FInstance;

        public static FyGameCenter Instance
        {
            get { return FInstance; }
        }
        private string FImei = "";
        private string FApiUrl = "http://www.gameportal.example";
        private Dictionary<string, string> FHeaders = new Dictionary<string, string>();
        private string FCurrVersion = "";

        public FyGameCenter(Context context, string imei, string apiurl, string version)
        {
            FInstance = this;
            FContext = context;
            FImei = imei;
            FApiUrl = apiurl;
            FCurrVersion = version;
            FHeaders.Clear();
            FHeaders.Add("User-Agent", Java.Lang.JavaSystem.GetProperty("http.agent"));
            FHeaders.Add("Accept-Language", Java.Util.Locale.Default.ToString());
            FHeaders.Add("appid", String.Format("{0}", GameConst.FAppId));
            FHeaders.Add("appname", context.GetString(Resource.String.GameName));
            FHeaders.Add("appver", FCurrVersion);
            FHeaders.Add("appfrom", "google");
            FHeaders.Add("appimei", FImei);
        }

        public void AddAction(string action, string args)
        {
            WebClient client = new WebClient();

            // Doubled braces give literal braces, and the values are inserted between quotes as
            // they are.
            string str_post = String.Format("{{imei:\"{0}\", args:\"{1}\", action:\"{2}\"}}",
                FImei, args, action);

            // The whole post text travels in the query string, escaped with EscapeDataString.
            string url = String.Format("{0}/fyapi.ashx?f=AddAction&a={1}", FApiUrl, Uri.EscapeDataString(str_post));
            foreach (string k in FHeaders.Keys)
            {
                client.Headers.Add(k, FHeaders[k]);
            }
            // The returned task is dropped, so the method returns before the request completes and
            // the response is not read.
            client.DownloadStringTaskAsync(url);
        }
    }
}
