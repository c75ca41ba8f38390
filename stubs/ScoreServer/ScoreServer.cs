// Plain stand-in of the game's score server: on 127.0.0.1 (port 18080 unless given), it answers
// GET /totalPoint/?totalPoint=N and the form POST /totalPoint with a line naming the values it
// received, and logs each request.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

public static class ScoreServer
{
    public static void Main(string[] args)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "18080") + "/");
        listener.Start();
        Console.WriteLine("score server listening on " + listener.Prefixes.First());
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            HttpListenerRequest request = context.Request;
            string query = request.Url.Query.TrimStart('?');
            if (request.HttpMethod == "POST")
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    query = reader.ReadToEnd();
                }
            }
            var values = HttpUtility.ParseQueryString(query);
            bool known = request.Url.AbsolutePath.TrimEnd('/') == "/totalPoint";
            string reply = known ? "received " + string.Join(", ", values.AllKeys.Select(key => key + "=" + values[key])) : "not found";
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + reply);
            context.Response.StatusCode = known ? 200 : 404;
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
