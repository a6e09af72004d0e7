// Stand-in for the game's log server: prints the msg field of each POST it receives, URL-decoded,
// and answers 200, until it is stopped.
using System;
using System.IO;
using System.Net;

string url = args.Length > 0 ? args[0] : "http://localhost:8080/log/";
HttpListener server = new HttpListener();
server.Prefixes.Add(url);
server.Start();
Console.WriteLine("Log server listening on " + url);
while (true)
{
    HttpListenerContext context = server.GetContext();
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    foreach (string field in body.Split('&'))
    {
        if (field.StartsWith("msg="))
        {
            Console.WriteLine(WebUtility.UrlDecode(field.Substring(4)));
        }
    }
    context.Response.StatusCode = 200;
    context.Response.Close();
}
