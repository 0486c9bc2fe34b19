/*
 * Lazily created singleton that formats a message as type, text and time and appends it to a
 * per-day text file, but only when the DebugModeEnable setting is "True". The output kind is fixed
 * to File in the constructor, so the Debug and DB values are recognised yet produce no output.
 */
using System;
using System.IO;
using System.Windows;
using Evtavo.Platform.Global;
using static Evtavo.Platform.Log.LogTypeEnum;

namespace Evtavo.Platform.Log
{
    enum OutputTypeEnum
    {
        Debug,
        File,
        DB
    }
    class LogGenerator
    {
        private readonly object locker = new object();

        private bool _isDebugModeEnable;
        private static LogGenerator _log;

        private static string _outputType;
        private static string _filePath;
        private static OutputTypeEnum _outType;


        private LogGenerator()
        {
            _outputType = "File";
            _outType = OutputTypeConvertToEnum(_outputType);
            // Built once from the construction day as yyyyMMdd, so a process running past midnight
            // keeps writing to the first day's file.
            _filePath = ConfigFileManager.GetValueByKey("DebugModeFilePath") + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            // Exact, case-sensitive match: "true" or "TRUE" leaves logging off, and the setting is
            // read only once per instance.
            _isDebugModeEnable = ConfigFileManager.GetValueByKey("DebugModeEnable") == "True";
        }

        public static LogGenerator GetInstance()
        {
            // Created on the first call and reused afterwards, so the configuration values above
            // are read only once.
            return _log ?? (_log = new LogGenerator());
        }

        private OutputTypeEnum OutputTypeConvertToEnum(string type)
        {
            switch (type)
            {
                case "Debug":
                    return OutputTypeEnum.Debug;
                case "File":
                    return OutputTypeEnum.File;
                case "DB":
                    return OutputTypeEnum.DB;
                default:
                    // Unrecognised strings fall back to Debug, which WriteLog ignores.
                    return OutputTypeEnum.Debug;
            }
        }
        public void WriteLog(string msg)
        {
            if (!_isDebugModeEnable)
            {
                return;
            }
            WriteLog(Normal, msg);
        }

        public void WriteLog(LogTypeEnum type, string msg)
        {
            if (!_isDebugModeEnable)
            {
                return;
            }

            // For example, Warning with "disk low" gives "Warning:disk low    Time:" followed by
            // the current time in the current culture's format.
            var tipMsg = type + ":" + msg + "    " + "Time:" + DateTime.Now;

            switch (_outType)
            {
                case OutputTypeEnum.File:
                    WriteToFile(tipMsg);
                    break;
            }

        }

        public void WriteLog(Exception ex)
        {
            if (!_isDebugModeEnable)
            {
                return;
            }
            // Only the message is kept; the stack trace and inner exceptions are not written.
            WriteLog(LogTypeEnum.Exception, ex.Message.ToString());
        }

        private void WriteToFile(string log)
        {
            // Serialises appends so that concurrent calls on this instance do not open the file at
            // the same time.
            lock (locker)
            {
                if (!_isDebugModeEnable)
                {
                    return;
                }
                // Any IO error is swallowed, so logging never throws to callers.
                try
                {
                    using (FileStream fs = new FileStream(_filePath, FileMode.OpenOrCreate))
                    {
                        // OpenOrCreate starts at offset zero, so moving to the end makes this an
                        // append instead of overwriting existing lines.
                        fs.Position = fs.Length;
                        var sw = new StreamWriter(fs);

                        sw.WriteLine(log);
                        // Closing the writer flushes its buffer into the stream before the using
                        // block disposes it.
                        sw.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogTypeEnum
    {
        Normal,
        Warning,
        Error,
        Exception
    }
}
