/*
 * Static logger front end: each Log method checks Levels to forward the message to every ILog in
 * Logs, then separately checks ServerLevels to append its text to the local file through FileUtil.
 * Both paths need Logs to be non-null, so an Init overload has to run with a sink array, even an
 * empty one, before anything is written. InitServerLog uploads and clears the files saved earlier,
 * and SetUid sets the UID stamped on later file entries.
 */
using System;
using System.Diagnostics;
using UnityEngine;

namespace Galletor.Framework.Log
{
    public static class MLogger
    {
        public static LogLevel Levels { get; set; }

        /// <summary>
        /// Mask for what is saved to the local file for later upload; it is independent of Levels,
        /// so a level can be saved without being shown, or the reverse.
        /// </summary>
        public static LogLevel ServerLevels { get; set; }
        /// <summary>
        /// Set by InitServerLog; the upload there uses its parameter directly rather than this
        /// property.
        /// </summary>
        public static string ServerPath { get; set; }
        public static string UID { get; set; }
        public static ILog[] Logs { get; set; }
        /// <summary>
        /// When true, each call captures a System.Diagnostics.StackTrace inside MLogger, so the
        /// first frame is the MLogger method itself; the trace goes only to sinks, never to the
        /// file.
        /// </summary>
        public static bool IsLogStackTrace;
        /// <summary>
        /// A null logs array leaves Logs null, which turns off both sink output and file saving.
        /// </summary>
        public static void Init(LogLevel levels = LogLevel.None, ILog[] logs = null, bool isLogStackTrace=false)
        {
            IsLogStackTrace = isLogStackTrace;
            Levels = levels;
            Logs = logs;
        }

        /// <summary>
        /// Resets UID to empty, then posts each stored file's full text to serverPath as the form
        /// field msg, and deletes every file in the log folder. The WWW requests are not kept or
        /// awaited, and deletion runs right after the loop. A file that fails to read gives null
        /// and is skipped, but it is still deleted.
        /// </summary>
        public static void InitServerLog(string serverPath, LogLevel levels = LogLevel.None)
        {
            ServerPath = serverPath;
            ServerLevels = levels;
            //发送服务端 已存储的log文件
            UID = "";
            string[] list = Galletor.Framework.Log.FileUtil.GetFiles();
            if (list != null)
            {
                foreach (var file in list)
                {
                    string str = Galletor.Framework.Log.FileUtil.file_get_contents(file);
                    if (str != null)
                    {
                        //发送到服务端
                        WWWForm f =new WWWForm();
                        f.AddField("msg",str);
                        new WWW(serverPath, f.data);
                    }
                }
                Galletor.Framework.Log.FileUtil.DeleteAllFiles();
            }
        }

        /// <summary>
        /// Only file entries written afterwards get the new UID, and InitServerLog clears it, so
        /// call this after InitServerLog.
        /// </summary>
        public static void SetUid(string uid)
        {
            UID = uid;
        }

        /// <summary>
        /// Logs holds this one log; the default null log leaves it empty, so there are no outputs,
        /// but file saving still runs.
        /// </summary>
        public static void Init(LogLevel level = LogLevel.None, ILog log = null, bool isLogStackTrace = false)
        {
            IsLogStackTrace = isLogStackTrace;
            Levels = level;
            Logs = log == null ? new ILog[0] : new ILog[] {log};
        }

        public static void Log(object message, UnityEngine.Object context = null)
        {
            if ((Levels & LogLevel.Info) != 0)
            {
                if (Logs != null)
                {
                    foreach (var item in Logs)
                    {
                        if (IsLogStackTrace)
                        {
                            item.Log(message, new StackTrace().ToString(), context);
                        }
                        else
                        {
                            item.Log(message, null, context);
                        }
                    }

                }
            }
            // The file entry gets only message.ToString(), with no level tag and no stack trace.
            if ((ServerLevels & LogLevel.Info) != 0)
            {
                if (Logs != null)
                {
                    // A null message saves nothing.
                    Galletor.Framework.Log.FileUtil.file_write_contents(message?.ToString());
                }
            }
        }
        public static void LogWarning(object message, UnityEngine.Object context = null)
        {
            if ((Levels & LogLevel.Warning) != 0)
            {
                if (Logs != null)
                {
                    foreach (var item in Logs)
                    {
                        if (IsLogStackTrace)
                        {
                            item.LogWarning(message, new StackTrace().ToString(), context);
                        }
                        else
                        {
                            item.LogWarning(message, null, context);
                        }
                    }

                }
            }

            if ((ServerLevels & LogLevel.Warning) != 0)
            {
                if (Logs != null)
                {
                    Galletor.Framework.Log.FileUtil.file_write_contents(message?.ToString());
                }
            }
        }
        /// <summary>
        /// Sinks never get a stack trace string here, and the file receives only exception.Message.
        /// </summary>
        public static void LogException(Exception exception, UnityEngine.Object context = null)
        {
            if ((Levels & LogLevel.Exception) != 0)
            {
                if (Logs != null)
                {
                    foreach (var item in Logs)
                    {
                        item.LogException(exception, context);
                    }

                }
            }
            if ((ServerLevels & LogLevel.Exception) != 0)
            {
                if (Logs != null)
                {
                    Galletor.Framework.Log.FileUtil.file_write_contents(exception.Message);
                }
            }
        }

        public static void LogError(object message, UnityEngine.Object context = null)
        {
            if ((Levels & LogLevel.Error) != 0)
            {
                if (Logs != null)
                {
                    foreach (var item in Logs)
                    {
                        if (IsLogStackTrace)
                        {
                            item.LogError(message, new StackTrace().ToString(), context);
                        }
                        else
                        {
                            item.LogError(message, null, context);
                        }
                    }

                }
            }
            if ((ServerLevels & LogLevel.Error) != 0)
            {
                if (Logs != null)
                {
                    Galletor.Framework.Log.FileUtil.file_write_contents(message?.ToString());
                }
            }
        }

        public static void LogCustom(object message, UnityEngine.Object context = null)
        {
            if ((Levels & LogLevel.Custom) != 0)
            {
                if (Logs != null)
                {
                    foreach (var item in Logs)
                    {
                        if (IsLogStackTrace)
                        {
                            item.LogCustom(message, new StackTrace().ToString(), context);
                        }
                        else
                        {
                            item.LogCustom(message, null, context);
                        }
                    }

                }
            }
            if ((ServerLevels & LogLevel.Custom) != 0)
            {
                if (Logs != null)
                {
                    Galletor.Framework.Log.FileUtil.file_write_contents(message?.ToString());
                }
            }
        }
    }
}
