using System;
using UnityEngine;

namespace Galletor.Framework.Log
{
    /// <summary>
    /// Bits combine; each Plus value holds its own level and every more severe one.
    /// </summary>
    [Flags]
    public enum LogLevel
    {
        None = 0,
        Info = (1 << 0), //LOG开启
        Warning = (1 << 1),
        Exception = (1 << 2),
        Error = (1 << 3), //错误日志开启
        Custom = (1 << 4),
        ErrorPlus = ((1 << 3) | (1 << 4)), //错误加强日志开启
        ExceptionPlus = ((1 << 2) | (1 << 3) | (1 << 4)),
        WarningPlus = ((1 << 1) | (1 << 2) | (1 << 3) | (1 << 4)),
        /// <summary>
        /// All equals 31, every single bit set.
        /// </summary>
        All = ((((1 << 0) | (1 << 1)) | (1 << 2)) | (1 << 3) | (1 << 4))
    }
}
