// Stand-in for the Unity engine: only the members that src/ calls, so that the library runs
// outside Unity. The console is standard output; WWW is a blocking HTTP POST.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
    }

    public static class Debug
    {
        public static void Log(object message, Object context)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message, Object context)
        {
            Console.WriteLine("Warning: " + (message ?? "Null"));
        }

        public static void LogError(object message, Object context)
        {
            Console.WriteLine("Error: " + (message ?? "Null"));
        }

        public static void LogException(Exception exception, Object context)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public static class Application
    {
        /// <summary>
        /// A cache folder of the running program's own, like Unity's per-app one.
        /// </summary>
        public static string temporaryCachePath
        {
            get { return Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName); }
        }
    }

    public class WWWForm
    {
        private readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
        }
    }

    public class WWW
    {
        /// <summary>
        /// Posts postData to url before returning; a failure is swallowed, as Unity keeps it on the object.
        /// </summary>
        public WWW(string url, byte[] postData)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    ByteArrayContent content = new ByteArrayContent(postData);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    client.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content }).Dispose();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
