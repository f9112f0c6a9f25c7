/*
 * Appends time-stamped lines to a log file beside the program; safe to call from the serial
 * thread and the UI thread.
 */
using System;
using System.IO;

namespace FenmeLia.Common
{
    class Log
    {
        private static readonly object s_Lock = new object();

        public static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenmeLia.log");

        public static void Write(string message)
        {
            try
            {
                lock (s_Lock)
                {
                    File.AppendAllText(FilePath, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
