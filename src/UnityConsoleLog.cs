/*
 * ILog sink that forwards each call to the matching UnityEngine.Debug method with the same context
 * object; the stackTrace argument is ignored throughout.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Galletor.Framework.Log
{
    public class UnityConsoleLog : ILog
    {
        public void Log(object message, string stackTrace, UnityEngine.Object context = null)
        {
            UnityEngine.Debug.Log(message, context);
        }

        public void LogWarning(object message, string stackTrace, UnityEngine.Object context = null)
        {
            UnityEngine.Debug.LogWarning(message, context);
        }

        /// <summary>
        /// The exception object is passed whole to Debug.LogException.
        /// </summary>
        public void LogException(Exception exception, UnityEngine.Object context = null)
        {
            UnityEngine.Debug.LogException(exception, context);
        }

        public void LogError(object message, string stackTrace, UnityEngine.Object context = null)
        {
            UnityEngine.Debug.LogError(message, context);
        }

        /// <summary>
        /// Custom messages appear in the Unity console as warnings, the same as LogWarning.
        /// </summary>
        public void LogCustom(object message, string stackTrace, UnityEngine.Object context = null)
        {
            UnityEngine.Debug.LogWarning(message, context);
        }
    }
}
