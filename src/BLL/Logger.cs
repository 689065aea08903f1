/*
 * Appends timestamped lines to trace.log, resolved against the process's current working
 * directory.
 */
using System;
using System.IO;

namespace BLL.Core
{
    public static class Logger
    {
        public static void TraceLogST(string message)
        {
            File.AppendAllText("trace.log", DateTime.Now + " " + message + "\r\n");
        }
    }
}
