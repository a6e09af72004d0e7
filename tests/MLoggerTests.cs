/*
 * Tests drive the logger only through its static members and check what reaches the console, the
 * dated log file, a local HTTP listener and the folder helpers. Since that state is static and
 * shared, and the tests swap Console.Out and delete the log folder, the assembly attribute makes
 * them run one at a time. xUnit builds a new instance per test, so the constructor resets state
 * before each test and Dispose restores the real console.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Galletor.Framework.Log;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galletor.Framework.Log.Tests
{
    public class MLoggerTests : IDisposable
    {
        private readonly StringWriter console = new StringWriter();
        private readonly TextWriter oldOut = Console.Out;

        public MLoggerTests()
        {
            if (Directory.Exists(FileUtil.GetPath()))
            {
                Directory.Delete(FileUtil.GetPath(), true);
            }
            // Clears any server level a previous test set through InitServerLog, so tests that
            // never call it start from a known level.
            MLogger.ServerLevels = LogLevel.None;
            // UnityConsoleLog reaches the stub Debug class, which writes with Console.WriteLine,
            // so everything it prints lands in this buffer.
            Console.SetOut(console);
        }

        public void Dispose()
        {
            Console.SetOut(oldOut);
        }

        /// <summary>
        /// Regex.Escape makes the dots and colons in part match literally; the result counts
        /// non-overlapping occurrences.
        /// </summary>
        private static int Count(string text, string part)
        {
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        [Fact]
        public void OutputsGetEachAllowedLevelOnce()
        {
            // Two outputs are registered, so each message at or above WarningPlus must appear
            // twice and info-msg not at all; custom messages are expected with the "Warning: "
            // prefix.
            MLogger.Init(LogLevel.WarningPlus, new ILog[] { new UnityConsoleLog(), new UnityConsoleLog() });
            MLogger.Log("info-msg");
            MLogger.LogWarning("warn-msg");
            MLogger.LogError("error-msg");
            MLogger.LogCustom("custom-msg");
            MLogger.LogException(new InvalidOperationException("exc-msg"));
            string text = console.ToString();
            Assert.DoesNotContain("info-msg", text);
            Assert.Equal(2, Count(text, "Warning: warn-msg"));
            Assert.Equal(2, Count(text, "Error: error-msg"));
            Assert.Equal(2, Count(text, "Warning: custom-msg"));
            Assert.Equal(2, Count(text, "Exception: System.InvalidOperationException: exc-msg"));
            // With a null output, logging must print nothing and must not throw.
            MLogger.Init(LogLevel.All, (ILog)null);
            MLogger.LogError("no-output");
            Assert.DoesNotContain("no-output", console.ToString());
        }

        private class TraceLog : ILog
        {
            /// <summary>
            /// Starts non-null so the later Assert.Null can only pass if the logger actually passed
            /// a null trace.
            /// </summary>
            public string Trace = "unset";
            public void Log(object message, string stackTrace, Object context = null) { Trace = stackTrace; }
            public void LogWarning(object message, string stackTrace, Object context = null) { Trace = stackTrace; }
            public void LogException(Exception exception, Object context = null) { }
            public void LogError(object message, string stackTrace, Object context = null) { Trace = stackTrace; }
            public void LogCustom(object message, string stackTrace, Object context = null) { Trace = stackTrace; }
        }

        [Fact]
        public void StackTraceOnlyWhenAsked()
        {
            TraceLog log = new TraceLog();
            MLogger.Init(LogLevel.All, log, true);
            MLogger.LogError("e");
            // With tracing on, the trace handed to the output must name the calling test method.
            Assert.Contains(nameof(StackTraceOnlyWhenAsked), log.Trace);
            MLogger.Init(LogLevel.All, log, false);
            MLogger.LogError("e");
            Assert.Null(log.Trace);
        }

        private static string SaveEntries()
        {
            // The URL is never contacted here; the ExceptionPlus level decides which of the calls
            // below get written to the file.
            MLogger.InitServerLog("http://localhost/unused", LogLevel.ExceptionPlus);
            MLogger.Init(LogLevel.All, new UnityConsoleLog());
            MLogger.SetUid("player-1");
            MLogger.LogError("saved-error");
            MLogger.Log("not-saved");
            MLogger.LogWarning("not-saved");
            MLogger.LogException(new Exception("saved-exception"));
            MLogger.LogCustom("");
            MLogger.LogError(null);
            // Relies on the date not changing between the writes and this line.
            return Path.Combine(FileUtil.GetPath(), DateTime.Now.ToString("yyyy-MM-dd"));
        }

        [Fact]
        public void SavedLevelsAreAppendedToTodaysFile()
        {
            string file = SaveEntries();
            string header = DateTime.Now.ToString("yyyy-MM-dd") + @" \d\d:\d\d:\d\d player-1";
            string nl = Regex.Escape(Environment.NewLine);
            // Each saved entry is a header line (date, HH:mm:ss, uid), the message, then an empty
            // line; the anchored pattern proves only the error and exception were stored, and the
            // empty custom and null error added nothing.
            Assert.Matches("^" + header + nl + "saved-error" + nl + nl + header + nl + "saved-exception" + nl + nl + "$",
                File.ReadAllText(file));
            Assert.Equal(1, FileUtil.GetFileNumInDic());
        }

        [Fact]
        public void InitServerLogUploadsStoredFilesAndDeletesThem()
        {
            string text = File.ReadAllText(SaveEntries());
            // Port 0 lets the system pick a free port; the probe stops at once so HttpListener can
            // bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://localhost:" + port + "/log/";
            using HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // The listener answers on another thread because InitServerLog posts synchronously,
            // and the stub WWW returns only after the response is closed.
            Task<string> received = Task.Run(() =>
            {
                HttpListenerContext context = server.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.Close();
                return body;
            });
            // Stored files are uploaded even with LogLevel.None; the body must be msg= plus the
            // URL-encoded file text, after which the folder is empty.
            MLogger.InitServerLog(url, LogLevel.None);
            Assert.True(received.Wait(10000), "nothing was posted");
            string body = received.Result;
            Assert.StartsWith("msg=", body);
            Assert.Equal(text, WebUtility.UrlDecode(body.Substring(4)));
            Assert.Equal(0, FileUtil.GetFileNumInDic());
        }

        [Fact]
        public void LogFolderReaders()
        {
            // The constructor deleted the folder, so GetFiles gives null and the count is 0.
            Assert.Null(FileUtil.GetFiles());
            Assert.Equal(0, FileUtil.GetFileNumInDic());
            Assert.Equal("default", FileUtil.file_get_contents(Path.Combine(FileUtil.GetPath(), "missing"), "default"));
            FileUtil.file_write_contents("entry");
            string name = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.True(FileUtil.check_file_exsit(name));
            // The only stored file must read back byte for byte under today's name.
            Assert.Equal(File.ReadAllBytes(FileUtil.GetFiles()[0]), FileUtil.file_get_contents_byte(name));
        }
    }
}
