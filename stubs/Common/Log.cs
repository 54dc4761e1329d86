// Stand-in for the outside log library `Common.Log` (not in this repository): a small working
// replacement that appends dated lines to log files in a Log folder beside the exe.
using System;
using System.Collections;
using System.IO;

namespace Common
{
    public class Log
    {
        public enum LogType
        {
            APP, AllLog, Automatica, BusLog, Business, Computer, ConsoleAppLog, Custom, CustomMachine, DATABASE, DBErrLog, DBLog,
            Debug, Driver, ERR, Error, Exception, ExceptionMsg, ExecptionLog, FILE, FunLog, Hard, INFO, Info, LightsSignal, Machine,
            MachineInfo, Manual, ManualErr, Measurement, Mixer, OPCOperate, PCControlReset, PLC, PLCLOG, PostgreSql, ProcessLog,
            ReadmeLog, Record, Running, SampleLog, Scale, Schedul, SignalLog, SoftRun, Station, System, SystemConfig, UI, Warn,
            Weighing, WinformAppLog, WriteScreenLog, error, event_, interfaceLog, 企业管理器日志, 加料机, 手动操作日志, 数据库日志,
            系统Error, 系统应用, 错误日志
        }

        private static readonly Log instance = new Log();
        private readonly object locker = new object();

        public static Log GetIns()
        {
            return instance;
        }

        // the folder the log files go to: Log beside the exe
        private string LogFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public void WriteErrorLog(Exception ex)
        {
            WriteErrorLog(ex, LogType.Error);
        }

        public void WriteErrorLog(Exception ex, LogType type)
        {
            Write(type.ToString(), null, new[] { ex == null ? "(null)" : ex.ToString() });
        }

        public void WriteReadmeLog(ArrayList lines)
        {
            WriteReadmeLog(lines, LogType.ReadmeLog);
        }

        public void WriteReadmeLog(ArrayList lines, string name)
        {
            Write(LogType.ReadmeLog.ToString(), name, lines);
        }

        public void WriteReadmeLog(ArrayList lines, LogType type)
        {
            Write(type.ToString(), null, lines);
        }

        public void WriteReadmeLog(ArrayList lines, LogType type, string name)
        {
            Write(type.ToString(), name, lines);
        }

        private void Write(string type, string name, IEnumerable lines)
        {
            try
            {
                DateTime now = DateTime.Now;
                string file = Path.Combine(LogFolder, now.ToString("yyyyMMdd"),
                    type + (string.IsNullOrEmpty(name) ? "" : "_" + name) + ".log");
                lock (locker)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    using (StreamWriter writer = File.AppendText(file))
                    {
                        if (lines == null)
                            return;
                        foreach (object line in lines)
                            writer.WriteLine(now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + line);
                    }
                }
            }
            catch
            {
                // a log write never throws into the caller
            }
        }
    }
}
