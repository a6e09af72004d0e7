/*
 * Output sink that MLogger fans each call out to; stackTrace is null unless
 * MLogger.IsLogStackTrace is set, and exceptions are passed whole with no separate trace.
 */
using System;
using Object = UnityEngine.Object;

namespace Galletor.Framework.Log
{
    public interface ILog
    {
        void Log(object message, string stackTrace, Object context = null);

        void LogWarning(object message, string stackTrace, Object context = null);

        void LogException(Exception exception, Object context = null);

        void LogError(object message, string stackTrace, Object context = null);

        void LogCustom(object message, string stackTrace, Object context = null);
    }
}
