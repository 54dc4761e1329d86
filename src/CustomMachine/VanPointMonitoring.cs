#region << 文 件 说 明 >>
/*----------------------------------------------------------------
// 文件名：VanPointMonitoring.cs
// 文件功能描述：面包车检测点
//
// 版本号：V1.0.0
//----------------------------------------------------------------*/
#endregion
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{

    /// <summary>
    /// VanPointMonitoring
    /// </summary>
    public class VanPointMonitoring : System.Windows.Controls.Control
    {
        #region 构造方法
        /// <summary>
        /// Overriding the default style key makes WPF look up this control's template in a style
        /// keyed by the VanPointMonitoring type instead of the base Control style.
        /// </summary>
        static VanPointMonitoring()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VanPointMonitoring), new FrameworkPropertyMetadata(typeof(VanPointMonitoring)));
        }

        /// <summary>
        /// The subscription server and the first device channel whose LineNo is "1" are taken from
        /// the subsystem settings; FirstOrDefault leaves IDeviceChannel null when no such channel
        /// exists, and that value goes to CreateGroup as is.
        /// </summary>
        public VanPointMonitoring()
        {
            ISubServer = Common.SystemManage.SystemClass.SubsystemSetting.ISubServer;
            IDeviceChannel = Common.SystemManage.SystemClass.SubsystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == "1").FirstOrDefault();
            // Must run after both fields are set, because the background worker reads ISubServer
            // and IDeviceChannel when it creates the group.
            InitLoadVanPointMonitoring();
        }
        #endregion

        #region 属性
        /// <summary>
        /// Replaced with a fresh list before each log entry, so every WriteReadmeLog call gets
        /// exactly one line.
        /// </summary>
        private ArrayList arrLog;
        protected ISubServer ISubServer = null;
        protected Channel<Group<Item>> IDeviceChannel = null;
        /// <summary>
        /// 订阅组
        /// </summary>
        private ISubGroup ISubGroupVanPointMonitoring = null;
        /// <summary>
        /// Public holder for the latest value read for each of the five points; it is overwritten
        /// on every successful read.
        /// </summary>
        public MachineParametersNotify MachineParametersNotify = new MachineParametersNotify();
        /// <summary>
        /// Last value that was logged for each point, used only to log changes; starting at false
        /// means a first read of true is logged and a first read of false is not.
        /// </summary>
        private bool _M1126 = false;
        private bool _M1127 = false;
        private bool _M1226 = false;
        private bool _M1227 = false;
        private bool _M1183 = false;
        #endregion

        #region 方法
        /// <summary>
        /// 初始加载VanPointMonitoring
        /// </summary>
        private void InitLoadVanPointMonitoring()
        {
            try
            {
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    // Group creation runs off the calling thread; the read-complete handler is
                    // attached before polling starts, so no read result arrives without a handler.
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            ISubGroupVanPointMonitoring = ISubServer.CreateGroup(IDeviceChannel, "VanPointMonitoring");
                            ISubGroupVanPointMonitoring.AsyncReadComplete += new AsyncReadCompleteEventHandler(ISubGroupVanPointMonitoring_AsyncReadComplete);
                        }
                        catch (Exception ex)
                        {
                            // A failure here is only logged; RunWorkerCompleted still starts
                            // polling, and each AsyncRead call then throws and is logged every
                            // cycle.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }
                    };
                    bgWorker.RunWorkerCompleted += (send, args) =>
                    {
                        // Runs after DoWork finishes, whether the group was created or not, and
                        // starts the endless polling loop.
                        ReadVanPointMonitoring();
                        bgWorker.Dispose();
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 读取值
        /// </summary>
        /// <param name="ItemValues">OPC值</param>
        /// <param name="requestHandle">事务号</param>
        private void ISubGroupVanPointMonitoring_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A batch is applied only when every item reports ResultID true, so one failed
                // item discards all five values; an empty array passes the check and changes
                // nothing.
                if (ItemValues != null && ItemValues.Where(b => !b.ResultID).Count() == 0)
                {
                    foreach (Item item in ItemValues)
                    {
                        // ClientHandle 1 to 5 map to M1126, M1127, M1226, M1227 and M1183; any
                        // other handle is ignored.
                        switch (item.ClientHandle)
                        {
                            case 1://M.1126
                                // Always true here because the check above already rejected any
                                // batch with a failed item.
                                if (item.ResultID)
                                {
                                    // The notify value is set on every read, but a log line is
                                    // written only when it differs from _M1126; e.g. stored false
                                    // and read true logs "M1126 - True" and stores true, and the
                                    // next true read logs nothing.
                                    MachineParametersNotify.M1126 = item.BooleanValue;
                                    if (MachineParametersNotify.M1126 != _M1126)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add(string.Format("M1126 - {0}", MachineParametersNotify.M1126));
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, "VanPointMonitoring");
                                        _M1126 = MachineParametersNotify.M1126;
                                    }
                                }
                                break;
                            // Same pattern as M1126: store every read, log and remember only on
                            // change.
                            case 2://M.1127
                                if (item.ResultID)
                                {
                                    MachineParametersNotify.M1127 = item.BooleanValue;
                                    if (MachineParametersNotify.M1127 != _M1127)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add(string.Format("M1127 - {0}", MachineParametersNotify.M1127));
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, "VanPointMonitoring");
                                        _M1127 = MachineParametersNotify.M1127;
                                    }
                                }
                                break;
                            // Same pattern for M1226.
                            case 3://M.1226
                                if (item.ResultID)
                                {
                                    MachineParametersNotify.M1226 = item.BooleanValue;
                                    if (MachineParametersNotify.M1226 != _M1226)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add(string.Format("M1226 - {0}", MachineParametersNotify.M1226));
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, "VanPointMonitoring");
                                        _M1226 = MachineParametersNotify.M1226;
                                    }
                                }
                                break;
                            // Same pattern for M1227.
                            case 4://M.1227
                                if (item.ResultID)
                                {
                                    MachineParametersNotify.M1227 = item.BooleanValue;
                                    if (MachineParametersNotify.M1227 != _M1227)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add(string.Format("M1227 - {0}", MachineParametersNotify.M1227));
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, "VanPointMonitoring");
                                        _M1227 = MachineParametersNotify.M1227;
                                    }
                                }
                                break;
                            // Same pattern for M1183.
                            case 5://M.1183
                                if (item.ResultID)
                                {
                                    MachineParametersNotify.M1183 = item.BooleanValue;
                                    if (MachineParametersNotify.M1183 != _M1183)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add(string.Format("M1183 - {0}", MachineParametersNotify.M1183));
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, "VanPointMonitoring");
                                        _M1183 = MachineParametersNotify.M1183;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 循环读取检测点值
        /// </summary>
        public void ReadVanPointMonitoring()
        {
            // Each call starts another endless loop on its own task; the only call shown is from
            // RunWorkerCompleted, so one loop runs per control.
            Task task = new System.Threading.Tasks.Task(() =>
            {
                while (true)
                {
                    try
                    {
                        // Requests an asynchronous read with no item list, tagged with the group's
                        // TransactionID; values come back through
                        // ISubGroupVanPointMonitoring_AsyncReadComplete, not from this call.
                        ISubGroupVanPointMonitoring.AsyncRead(null, ISubGroupVanPointMonitoring.DeviceGroup.TransactionID);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                    }
                    // About ten read requests per second; the loop does not wait for earlier reads
                    // to complete before sending the next.
                    Thread.Sleep(100);
                }
            });
            task.Start();
        }
        #endregion 方法
    }
}
