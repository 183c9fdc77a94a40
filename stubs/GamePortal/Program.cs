// Stand-in for the game portal server: listens on 127.0.0.1 at the port given on the command line,
// answers GET /fyapi.ashx?f=AddAction&a=... with 200 and prints each action with the app's headers.
using System;
using System.Net;
using System.Text;

namespace GamePortal
{
    static class Program
    {
        static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("game portal on http://127.0.0.1:{0}", args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                bool addAction = request.Url.AbsolutePath == "/fyapi.ashx" && request.QueryString["f"] == "AddAction" && request.QueryString["a"] != null;
                if (addAction)
                {
                    Console.WriteLine("AddAction {0} appid={1} appname={2} appver={3}", request.QueryString["a"],
                        request.Headers["appid"], request.Headers["appname"], request.Headers["appver"]);
                }
                context.Response.StatusCode = addAction ? 200 : 404;
                byte[] body = Encoding.UTF8.GetBytes(addAction ? "ok" : "not found");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
