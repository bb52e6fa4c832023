/*
 * Appends timestamped lines to a daily log file in the application's Log folder, creating the
 * folder and file when missing. A shared lock keeps concurrent callers in the process from
 * interleaving.
 */
using System;
using System.IO;

namespace LanviVo
{
    public class Log
    {
        static Object Liblocker = new Object();
        /// <summary>
        /// The date is read once, so a process running past midnight keeps writing to its first
        /// day's file.
        /// </summary>
        static string sLibLogPath = string.Format("{0}\\Log\\Application_{1}.log", AppDomain.CurrentDomain.BaseDirectory, DateTime.Now.ToString("MM_dd_yyyy"));

        public static void LibLogWriter(string sMessage, bool bFailed = false)
        {
            lock (Liblocker)
            {
                if (!File.Exists(sLibLogPath))
                {
                    Directory.CreateDirectory(String.Format(@"{0}\Log\", AppDomain.CurrentDomain.BaseDirectory));
                    using (File.Create(sLibLogPath)) { }
                }
                TextWriter tw = TextWriter.Synchronized(File.AppendText(sLibLogPath));
                if (bFailed == true)
                {
                    tw.WriteLine(string.Format("{0} | [ERROR] {1}", DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss.fff"), sMessage));
                }
                else
                {
                    tw.WriteLine(string.Format("{0} | {1}", DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss.fff"), sMessage));
                }
                tw.Flush();
                tw.Dispose();
            }
        }

    }
}
