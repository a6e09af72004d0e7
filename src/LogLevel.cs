/*
 * Bit flags that gate MLogger output; each Plus value sets its own bit and every higher one, so
 * ErrorPlus is Error | Custom, 8 + 16 = 24.
 */
using System;

namespace Galletor.Framework.Log
{
    [Flags]
    public enum LogLevel
    {
        None = 0,
        Info = (1 << 0), //LOG开启
        Warning = (1 << 1),
        Exception = (1 << 2),
        Error = (1 << 3), //错误日志开启
        Custom = (1 << 4),
        ErrorPlus = Error | Custom, //错误加强日志开启
        ExceptionPlus = Exception | Error | Custom,
        WarningPlus = Warning | Exception | Error | Custom,
        All = Info | Warning | Exception | Error | Custom
    }
}
