/*
 * Drives one mixer station, high or low according to the group model's HighProcessTypeEnum,
 * through device groups, PC-request handshakes and monitors created on ISubServer over one shared
 * channel. Each public command queues its device operation on a new Task and returns at once, and
 * the matching completion handler later logs the outcome and raises an event that carries the
 * station's type. The formula write, the reset write, the completion-parameter read and the
 * discharge-flag write each use a bool busy flag. The flag is cleared when the operation is issued
 * and set back by the completion handler and, depending on the path, by an exception handler or a
 * countdown expiry. Failed operations reissue themselves, and the reset and discharge paths
 * recover the requested mode from the request handle. Reset runs in two steps: a group write whose
 * handle encodes the mode, then a handshake whose completion reports that mode.
 */
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    public class HighMixerStationEx : IDisposable
    {
        /// <summary>
        /// Scratch list that is replaced by a fresh ArrayList before each log write; every log call
        /// in the class passes it holding one message.
        /// </summary>
        private ArrayList arrLog;
        //工艺配置类
        private ProcessConfigNotify CurrentProcessConfig;
        //工艺完成过程中的参数
        private MixerRealTimeValueNotify CurrentMixerRealTimeValueNotify;
        //当前密炼机 项目名，IP等信息
        private HighLowMixerGroupParamModel MixerGroupParamModel;

        /// <summary>
        /// Factory for every group, handshake and monitor. It is used only while the constructor's
        /// InitLoad methods run.
        /// </summary>
        private ISubServer ISubServer;
        /// <summary>
        /// Channel handed to every group and handshake this class creates.
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;
        /// <summary>
        /// Write group for the formula parameters, found by MixerProcessFormulaGroupName and filled
        /// by ProcessWrite.
        /// </summary>
        private ISubGroup ISubGroupProcessParameter { get; set; }
        /// <summary>
        /// Started just before each formula write and stopped by the write completion. If it
        /// elapses first, the write is reissued.
        /// </summary>
        private Dountdown DountdownProcessParameter { get; set; }

        /// <summary>
        /// Handshake bound to MixerProcessStartGroupName. Its completion raises
        /// MixerProcessStartComplete.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeProcessRun { get; set; }

        /// <summary>
        /// First step of a reset: a group whose item values are reset and then written back to the
        /// device.
        /// </summary>
        private ISubGroup ISubGroupPCControlReset;
        /// <summary>
        /// Timeout for the reset write. It carries the requested mode so that the timeout handler
        /// can retry with it.
        /// </summary>
        private Dountdown DountdownPCControlReset;
        /// <summary>
        /// Second step of a reset, run only after the reset write succeeds.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeResetRun;
        /// <summary>
        /// Bound to MixerProcessEndGroupName; driven by ProcessInitialize.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeProcessInitialize;
        /// <summary>
        /// Bound to MixerProcessContinueGroupName; driven by ProcessContinue.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeProcessContinue;
        /// <summary>
        /// Bound to MixerProcessCancelGroupName; driven by ProcessCancel.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeProcessCancel;

        /// <summary>
        /// Public so that callers can reach the monitor directly. Its handler raises the pause
        /// event only on a HighProcess station.
        /// </summary>
        public IMonitorDevice IMonitorDevicePause;
        public IMonitorDevice IMonitorDeviceLowPause;
        /// <summary>
        /// Read group for the values the device reports when a process step completes.
        /// </summary>
        private ISubGroup ISubGroupProcessCompleteParameter;

        /// <summary>
        /// Live-value group. It is created only on HighProcess stations and stays null on
        /// LowProcess ones.
        /// </summary>
        private ISubGroup ISubGroupChartRealValue;

        /// <summary>
        /// Created only on HighProcess stations. On a LowProcess station it stays null, so
        /// HighDischargeReadyFlagWrite throws inside its task; the exception is logged and the flag
        /// is set back to idle.
        /// </summary>
        private ISubGroup ISubGroupDischargeReadyFlag;

        /// <summary>
        /// Log name used by almost every log write in the class, and also the name passed to both
        /// CreateMonitor calls.
        /// </summary>
        private string ProcessLogName = "";
        /// <summary>
        /// The arguments are stored before any InitLoad call, because each InitLoad reads
        /// MixerGroupParamModel group names and the shared server and channel.
        /// </summary>
        public HighMixerStationEx(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel,
          SystemSetting systemSetting, MixerRealTimeValueNotify MixerRealTimeValueNotify, ProcessConfigNotify ProcessConfigNotify, WorkOrderModel ProcessWorkOrder, HighLowMixerGroupParamModel MixerGroupParamModel)

        {
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            CurrentProcessWorkOrder = ProcessWorkOrder;
            CurrentProcessConfig = ProcessConfigNotify;
            CurrentMixerRealTimeValueNotify = MixerRealTimeValueNotify;
            this.MixerGroupParamModel = MixerGroupParamModel;
            // The station type chooses the log name, whether ProcessWrite sends five items or
            // four, and whether the live-value and discharge groups exist.
            if (this.MixerGroupParamModel.HighProcessTypeEnum == SystemEnum.HighProcessTypeEnum.HighProcess)
                ProcessLogName = "HighMixerProcess_Station";
            else
                ProcessLogName = "LowMixerProcess_Station";
            // ProcessLogName is set first because both monitors are created with it. The first
            // monitor reports HighProcess only on a HighProcess station and the second reports
            // LowProcess only on a LowProcess station.
            IMonitorDevicePause = ISubServer.CreateMonitor(ProcessLogName);
            IMonitorDevicePause.DeviceActionComplete += IMonitorDevicePause_DeviceActionComplete;

            IMonitorDeviceLowPause = ISubServer.CreateMonitor(ProcessLogName);
            IMonitorDeviceLowPause.DeviceActionComplete += IMonitorDeviceLowPause_DeviceActionComplete;

            // Each InitLoad catches and logs its own exception, so one failed creation leaves only
            // its own field null and the rest still initialise. Handshake-based commands then do
            // nothing, while group-based ones throw inside their task.
            InitLoadProcessParameter();
            InitLoadProcessRun();
            InitLoadGetProcessParameter();
            InitLoadResetRun();
            InitLoadInitialize();
            InitLoadContinue();
            InitLoadCancel();
            // Live values and the discharge-ready flag belong only to the high station.
            if (this.MixerGroupParamModel.HighProcessTypeEnum == SystemEnum.HighProcessTypeEnum.HighProcess)
            {
                InitLoadGetRealProcessParameter();
                InitLoadDischargeReadyFlag();
            }

        }

        #region 密炼机控制方法

        /// <summary>
        /// 初始化 配方组
        /// </summary>
        private void InitLoadProcessParameter()
        {
            try
            {
                // Resolves the group by name and hooks its write completion before anything can
                // write to it.
                ISubGroupProcessParameter = ISubServer.CreateGroup(IDeviceChannel, MixerGroupParamModel.MixerProcessFormulaGroupName);
                ISubGroupProcessParameter.AsyncWriteComplete += ISubGroupProcessParameter_AsyncWriteComplete;
                // The countdown is built with 90. When it elapses before a write completion, the
                // timeout handler clears the busy flag and calls ProcessWrite again.
                DountdownProcessParameter = new Dountdown(90);
                DountdownProcessParameter.TimeElapsedComplete += DountdownProcessParameter_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                // On failure the group or countdown field may stay null, and later ProcessWrite
                // calls then throw inside their task.
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 生产工艺
        /// </summary>
        private WorkOrderModel CurrentProcessWorkOrder = new WorkOrderModel();

        /// <summary>
        /// Busy flag for the formula write: true means idle. Guarding here keeps a second write
        /// from starting while one is pending.
        /// </summary>
        private bool isProcessWrite = true;
        /// <summary>
        /// 向密炼机写入工艺配置参数
        /// </summary>
        public void ProcessWrite()
        {
            try
            {
                // A call made while a write is pending only logs and returns. It is not queued, so
                // its values are not sent later unless a retry picks them up.
                if (!isProcessWrite)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("工艺步参数写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    return;
                }
                // The values are built and sent on a new Task, so the caller returns before
                // anything reaches the device.
                Task tWrite = new Task(() =>
                {
                    try
                    {
                        Item[] writeValues = new Item[] { };
                        if (MixerGroupParamModel.HighProcessTypeEnum == SystemEnum.HighProcessTypeEnum.HighProcess)
                        {
                            // The high station sends five items (Type, MixingTime, Temperature,
                            // Speed, Condition). The low branch sends four, without Speed.
                            writeValues = new Item[5];
                            for (int i = 0; i < ISubGroupProcessParameter.DeviceGroup.ListItems.Count; i++)
                            {
                                // Only group items whose index fits the array are written, so
                                // items past the fifth are left out. If the group has fewer items,
                                // the trailing slots stay null.
                                if (writeValues.Count() > i)
                                {
                                    writeValues[i] = new Item();
                                    writeValues[i].ClientHandle = ISubGroupProcessParameter.DeviceGroup.ListItems[i].ClientHandle;
                                    // The value is chosen by the item's Name, not by its position.
                                    // A slot whose name matches no case still gets a new Item with
                                    // its handle, but no Value is assigned.
                                    switch (ISubGroupProcessParameter.DeviceGroup.ListItems[i].Name)
                                    {
                                        case "Type":
                                            writeValues[i].Value = CurrentProcessConfig.Type;
                                            break;
                                        case "MixingTime":
                                            // Scales the value to the device's fixed-point
                                            // integer. For example, MixingTime 12.37 with
                                            // DecimalDigit 1 gives 123.7, floored to 123. Digits
                                            // beyond DecimalDigit are dropped, not rounded.
                                            writeValues[i].Value = Math.Floor(CurrentProcessConfig.MixingTime * (decimal)(Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[i].DecimalDigit)));
                                            break;
                                        case "Temperature":
                                            writeValues[i].Value = Math.Floor(CurrentProcessConfig.Temperature * (decimal)(Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[i].DecimalDigit)));
                                            break;

                                        case "Speed":
                                            // The speed is sent as stored, with no decimal
                                            // scaling.
                                            writeValues[i].Value = CurrentProcessConfig.HighLowSpeed;
                                            break;
                                        case "Condition":
                                            writeValues[i].Value = CurrentProcessConfig.Condition;
                                            break;
                                    }
                                }
                            }
                            // The log records the unscaled configuration values together with the
                            // work order and batch, not the scaled values sent to the device.
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("工艺步序:{0},混炼时间:{1},温度:{2},转速:{3},完成条件:{4},工单号:{5},批次号:{6}", CurrentProcessConfig.Type, CurrentProcessConfig.MixingTime, CurrentProcessConfig.Temperature, CurrentProcessConfig.HighLowSpeed, CurrentProcessConfig.Condition, CurrentProcessWorkOrder.WorkOrderNo, CurrentProcessWorkOrder.CurrentBatch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        }
                        else
                        {
                            // Same filling rule as the high branch, but with four slots and no
                            // Speed case.
                            writeValues = new Item[4];
                            for (int i = 0; i < ISubGroupProcessParameter.DeviceGroup.ListItems.Count; i++)
                            {
                                if (writeValues.Count() > i)
                                {
                                    writeValues[i] = new Item();
                                    writeValues[i].ClientHandle = ISubGroupProcessParameter.DeviceGroup.ListItems[i].ClientHandle;
                                    switch (ISubGroupProcessParameter.DeviceGroup.ListItems[i].Name)
                                    {
                                        case "Type":
                                            writeValues[i].Value = CurrentProcessConfig.Type;
                                            break;
                                        case "MixingTime":
                                            // Same floor scaling as the high branch: Temperature
                                            // 85.56 with DecimalDigit 1 becomes 855.
                                            writeValues[i].Value = Math.Floor(CurrentProcessConfig.MixingTime * (decimal)(Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[i].DecimalDigit)));
                                            break;
                                        case "Temperature":
                                            writeValues[i].Value = Math.Floor(CurrentProcessConfig.Temperature * (decimal)(Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[i].DecimalDigit)));
                                            break;
                                        case "Condition":
                                            writeValues[i].Value = CurrentProcessConfig.Condition;
                                            break;
                                    }
                                }
                            }
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("工艺步序:{0},混炼时间:{1},温度:{2},完成条件:{3},工单号:{4},批次号:{5}", CurrentProcessConfig.Type, CurrentProcessConfig.MixingTime, CurrentProcessConfig.Temperature, CurrentProcessConfig.Condition, CurrentProcessWorkOrder.WorkOrderNo, CurrentProcessWorkOrder.CurrentBatch));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("开始写入工艺配方数据");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        // The flag is cleared only here, after the values are built. From this
                        // point, ProcessWrite calls return early until the completion, the timeout
                        // or the catch below sets the flag back.
                        isProcessWrite = false;
                        // The countdown starts before the write is issued, so even a very fast
                        // completion finds it running and stops it.
                        DountdownProcessParameter.Start();
                        // The group's TransactionID is passed as the request handle. The
                        // completion handler for this group does not branch on it.
                        ISubGroupProcessParameter.AsyncWrite(writeValues, ISubGroupProcessParameter.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        // This message marks the point where the write was issued, not where it
                        // finished; the outcome arrives in
                        // ISubGroupProcessParameter_AsyncWriteComplete.
                        arrLog.Add("写入工艺配方数据结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);

                    }
                    catch (Exception ex)
                    {
                        // If building or issuing the write throws, the station becomes writable
                        // again right away. No retry is made from here.
                        isProcessWrite = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                // The outer catch sees only failures to create or start the task, not errors
                // raised inside it.
                tWrite.Start();
            }
            catch (Exception ex)
            {
                isProcessWrite = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupProcessParameter_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopping first keeps the timeout from firing and starting a second write after
                // this completion has been handled.
                DountdownProcessParameter.Stop();
                int.TryParse(requestHandle.ToString(), out int reqhandle);
                // The flag is set back before the outcome is checked, because the failure branch
                // calls ProcessWrite, which would otherwise return at its guard.
                isProcessWrite = true;
                // Success requires a non-null array in which every item has ResultID true. An
                // empty array also counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("{0},{1}:工艺写入成功", CurrentProcessConfig.Type, CurrentProcessConfig.ProcessMassage));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    if (MixerProcessWriteComplete != null)
                    {
                        // The event is raised on the thread that delivered the completion, with
                        // this station's type.
                        MixerProcessWriteComplete(MixerGroupParamModel.HighProcessTypeEnum);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("{0},{1}:工艺写入失败,重新写入", CurrentProcessConfig.Type, CurrentProcessConfig.ProcessMassage));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    // The retry reads CurrentProcessConfig again, so it sends the current values,
                    // not a copy of the failed ones. There is no retry limit.
                    ProcessWrite();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void DountdownProcessParameter_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // On timeout the flag is set back so that the rewrite below passes the guard.
                isProcessWrite = true;
                arrLog = new ArrayList();
                arrLog.Add(string.Format("{0},{1}:工艺写入失败,写入超时,重新写入", CurrentProcessConfig.Type, CurrentProcessConfig.ProcessMassage));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                // Same retry path as a failed completion, again with no limit.
                ProcessWrite();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 工艺启动

        private void InitLoadProcessRun()
        {
            try
            {
                // Creates the start handshake and hooks its completion, which raises
                // MixerProcessStartComplete.
                IPCRequestHandshakeProcessRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, MixerGroupParamModel.MixerProcessStartGroupName);
                IPCRequestHandshakeProcessRun.DeviceActionComplete += IPCRequestHandshakeProcessRun_DeviceActionComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        public void ProcessStart()
        {
            try
            {
                // If creating the handshake failed, the call does nothing and logs nothing. There
                // is also no busy guard, so repeated calls each run the handshake.
                if (IPCRequestHandshakeProcessRun != null)
                {
                    Task tStart = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺启动交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("{0},{1}:工艺启动交握启动", CurrentProcessConfig.Type, CurrentProcessConfig.ProcessMassage));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                            // DeviceAction runs on the new Task. Its result comes only through
                            // IPCRequestHandshakeProcessRun_DeviceActionComplete.
                            IPCRequestHandshakeProcessRun.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    });
                    tStart.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void IPCRequestHandshakeProcessRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺启动交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                arrLog = new ArrayList();
                arrLog.Add(string.Format("{0},{1}:工艺启动交握启动完成", CurrentProcessConfig.Type, CurrentProcessConfig.ProcessMassage));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                // Subscribers are told only that the handshake completed; no payload is examined.
                if (MixerProcessStartComplete != null)
                {
                    MixerProcessStartComplete(MixerGroupParamModel.HighProcessTypeEnum);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #endregion

        #region 密炼机复归

        private void InitLoadResetRun()
        {
            try
            {
                // Reset uses a group write followed by a handshake. The write's completion decides
                // whether and how the handshake runs.
                ISubGroupPCControlReset = ISubServer.CreateGroup(IDeviceChannel, MixerGroupParamModel.MixerResetSignalGroupName);
                ISubGroupPCControlReset.AsyncWriteComplete += ISubGroupPCControlReset_AsyncWriteComplete;
                DountdownPCControlReset = new Dountdown(90);
                DountdownPCControlReset.TimeElapsedComplete += DountdownPCControlReset_TimeElapsedComplete;

                // The handshake is bound to MixerProcessResetGroupName, which is separate from the
                // signal group above.
                IPCRequestHandshakeResetRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, MixerGroupParamModel.MixerProcessResetGroupName);
                IPCRequestHandshakeResetRun.DeviceActionComplete += IPCRequestHandshakeResetRun_DeviceActionComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Busy flag for the reset write: true means idle.
        /// </summary>
        private bool isPCControlReset = true;
        /// <summary>
        /// The value chooses the reset mode. The completion logs true as a system reset and false
        /// as a process reset, and the mode is passed on to MixerReset.
        /// </summary>
        public void PCControlReset(bool value)
        {
            try
            {
                // A second reset request while one is pending is dropped after a log line, even if
                // it asks for the other mode.
                if (!isPCControlReset)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("复归初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    return;
                }
                Task tWrite = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        // The group's item values are reset, and then the group's own item list is
                        // written, so the device receives those reset values.
                        ISubGroupPCControlReset.ResetDeviceGroupValue();
                        // This inner catch does not set the flag back. If AsyncWrite throws after
                        // this line, the countdown started next is what frees the flag and
                        // retries.
                        isPCControlReset = false;
                        // The mode is handed to the countdown so that the timeout handler gets it
                        // back as its first argument.
                        DountdownPCControlReset.Start(value);
                        // The mode travels in the request handle: true sends TransactionID and
                        // false sends TransactionID + 1. With TransactionID 7,
                        // PCControlReset(false) sends 8.
                        ISubGroupPCControlReset.AsyncWrite(ISubGroupPCControlReset.DeviceGroup.ListItems.ToArray(), value ? ISubGroupPCControlReset.DeviceGroup.TransactionID : ISubGroupPCControlReset.DeviceGroup.TransactionID + 1);
                        arrLog = new ArrayList();
                        arrLog.Add("复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);

                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                tWrite.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopping the countdown first keeps a late timeout from starting a second reset
                // write.
                DountdownPCControlReset.Stop();
                // If the handle text does not parse, reqhandle is 0. The comparisons below then
                // take the false mode unless TransactionID is itself 0.
                int.TryParse(requestHandle.ToString(), out int reqhandle);
                // The flag is set back before branching, because both branches may call
                // PCControlReset again.
                isPCControlReset = true;
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    // The mode is decoded from the handle. Continuing the example, handle 7 gives
                    // MixerReset(true) and handle 8 gives MixerReset(false).
                    if (reqhandle == ISubGroupPCControlReset.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("启动系统复归");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        MixerReset(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("启动工艺复归");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        MixerReset(false);
                    }

                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    // A failed write is retried in the same mode recovered from the handle, with
                    // no retry limit.
                    if (reqhandle == ISubGroupPCControlReset.DeviceGroup.TransactionID)
                        PCControlReset(true);
                    else
                        PCControlReset(false);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // Every timeout frees the flag, whether or not a retry follows.
                isPCControlReset = true;
                // A timeout with no arguments only frees the flag. The reset is not retried.
                if (ActionEventArgs != null && ActionEventArgs.Count() > 0)
                {
                    // The mode here is the value that PCControlReset passed to
                    // DountdownPCControlReset.Start.
                    var value = (bool)ActionEventArgs[0];
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 失败,写入超时");
                    // This message goes to the log named "process", not to the station's
                    // ProcessLogName.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, "process");
                    PCControlReset(value);

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Holds the mode of the most recent MixerReset call, which the reset-handshake completion
        /// reports.
        /// </summary>
        private bool boolMixerReset = false;
        private void MixerReset(bool boolMixerReset)
        {
            try
            {
                // The parameter shadows the field, so this is what stores the mode for the
                // completion to read. A later call before the handshake completes replaces it.
                this.boolMixerReset = boolMixerReset;
                // If the handshake could not be created, the mode is still stored but nothing runs
                // and no completion event follows.
                if (IPCRequestHandshakeResetRun != null)
                {
                    Task tReset = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行密炼机复归交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                            // DeviceAction runs on its own Task. The completion arrives in
                            // IPCRequestHandshakeResetRun_DeviceActionComplete.
                            IPCRequestHandshakeResetRun.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    });
                    tReset.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void IPCRequestHandshakeResetRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行密炼机复归交握 Complete");
                // Like the reset timeout, this message is written to the "process" log, not to
                // ProcessLogName.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, "process");
                if (MixerResetComplete != null)
                {
                    // Reports the station type together with the stored mode, so subscribers can
                    // tell a system reset from a process reset.
                    MixerResetComplete(this.MixerGroupParamModel.HighProcessTypeEnum, boolMixerReset);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 工艺初始化

        private void InitLoadInitialize()
        {
            try
            {
                // The initialize handshake is bound to MixerProcessEndGroupName.
                IPCRequestHandshakeProcessInitialize = ISubServer.CreatePCRequestHandshake(IDeviceChannel, MixerGroupParamModel.MixerProcessEndGroupName);
                IPCRequestHandshakeProcessInitialize.DeviceActionComplete += IPCRequestHandshakeProcessInitialize_DeviceActionComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Passed through unchanged from ProcessInitialize to MixerProcessInitializeComplete.
        /// </summary>
        private bool isExecuteProcessEnd = false;
        public void ProcessInitialize(bool isExecuteProcessEnd)
        {
            try
            {
                // The value is stored even when the handshake is null. The completion reports
                // whatever value was stored last.
                this.isExecuteProcessEnd = isExecuteProcessEnd;
                // There is no busy guard, so each call starts another handshake action.
                if (IPCRequestHandshakeProcessInitialize != null)
                {
                    Task tInitialize = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺初始化交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                            IPCRequestHandshakeProcessInitialize.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    });
                    tInitialize.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void IPCRequestHandshakeProcessInitialize_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺初始化交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                if (MixerProcessInitializeComplete != null)
                {
                    // Echoes the stored flag so that subscribers know which kind of initialize was
                    // requested.
                    MixerProcessInitializeComplete(MixerGroupParamModel.HighProcessTypeEnum, isExecuteProcessEnd);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #endregion

        #region 工艺继续

        private void InitLoadContinue()
        {
            try
            {
                // Creates the continue handshake; same pattern as start, with no busy guard.
                IPCRequestHandshakeProcessContinue = ISubServer.CreatePCRequestHandshake(IDeviceChannel, MixerGroupParamModel.MixerProcessContinueGroupName);
                IPCRequestHandshakeProcessContinue.DeviceActionComplete += IPCRequestHandshakeProcessContinue_DeviceActionComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        public void ProcessContinue()
        {
            try
            {
                // A null handshake makes the call a silent no-op.
                if (IPCRequestHandshakeProcessContinue != null)
                {
                    Task tContinue = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺继续交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                            IPCRequestHandshakeProcessContinue.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    });
                    tContinue.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void IPCRequestHandshakeProcessContinue_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺继续交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                if (MixerProcessContinueComplete != null)
                {
                    // Raised with this station's type once the continue handshake completes.
                    MixerProcessContinueComplete(MixerGroupParamModel.HighProcessTypeEnum);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #endregion

        #region 工艺取消

        private void InitLoadCancel()
        {
            try
            {
                // Creates the cancel handshake; same pattern as start and continue.
                IPCRequestHandshakeProcessCancel = ISubServer.CreatePCRequestHandshake(IDeviceChannel, MixerGroupParamModel.MixerProcessCancelGroupName);
                IPCRequestHandshakeProcessCancel.DeviceActionComplete += IPCRequestHandshakeProcessCancel_DeviceActionComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        public void ProcessCancel()
        {
            try
            {
                // A null handshake makes the call a silent no-op.
                if (IPCRequestHandshakeProcessCancel != null)
                {
                    Task tCancel = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺取消交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                            IPCRequestHandshakeProcessCancel.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    });
                    tCancel.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void IPCRequestHandshakeProcessCancel_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺取消交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                if (MixerProcessCancelComplete != null)
                {
                    // Raised with this station's type once the cancel handshake completes.
                    MixerProcessCancelComplete(MixerGroupParamModel.HighProcessTypeEnum);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #endregion

        #region 工艺暂停

        private void IMonitorDevicePause_DeviceActionComplete(object ActionEventArgs)
        {
            // Only the payload text "1" counts as a pause. Any other payload, or a LowProcess
            // station, is ignored.
            if (ActionEventArgs.ToString() == "1" && MixerGroupParamModel.HighProcessTypeEnum == SystemEnum.HighProcessTypeEnum.HighProcess)
            {
                if (MixerProcessPauseComplete != null)
                {
                    MixerProcessPauseComplete(SystemEnum.HighProcessTypeEnum.HighProcess);
                }
            }
            else
            {

            }

        }

        private void IMonitorDeviceLowPause_DeviceActionComplete(object ActionEventArgs)
        {
            // The mirror of the high handler: it fires only for payload "1" on a LowProcess
            // station.
            if (ActionEventArgs.ToString() == "1" && MixerGroupParamModel.HighProcessTypeEnum == SystemEnum.HighProcessTypeEnum.LowProcess)
            {
                if (MixerProcessPauseComplete != null)
                {
                    MixerProcessPauseComplete(SystemEnum.HighProcessTypeEnum.LowProcess);
                }
            }
            else
            {

            }

        }


        #endregion


        #region 获取工艺完工参数

        private void InitLoadGetProcessParameter()
        {
            try
            {
                // Creates the read group for completion values and hooks its read completion.
                ISubGroupProcessCompleteParameter = ISubServer.CreateGroup(IDeviceChannel, MixerGroupParamModel.ProcessCompleteGroupName);
                ISubGroupProcessCompleteParameter.AsyncReadComplete += ISubGroupProcessCompleteParameter_AsyncReadComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Busy flag for the completion-parameter read: true means idle. No countdown backs this
        /// path, so the flag returns to idle only through the read completion, an exception while
        /// issuing, or Dispose.
        /// </summary>
        private bool isProcessCompleteParameter = true;
        /// <summary>
        /// 获取完工参数值
        /// </summary>
        public void GetProcessCompleteParameter()
        {
            try
            {
                // Overlapping requests are dropped after a log line rather than queued.
                if (!isProcessCompleteParameter)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("工艺步完工参数读取过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    return;
                }
                Task tRead = new Task(() =>
                {
                    try
                    {

                        arrLog = new ArrayList();
                        arrLog.Add("开始读取工艺步完工参数");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        // The flag is cleared only once the task runs. It is cleared just before
                        // the read is issued.
                        isProcessCompleteParameter = false;
                        // Null is passed as the item list, and the group's TransactionID is passed
                        // as the handle. The read completion ignores the handle.
                        ISubGroupProcessCompleteParameter.AsyncRead(null, ISubGroupProcessCompleteParameter.DeviceGroup.TransactionID);
                        arrLog = new ArrayList();
                        arrLog.Add("读取工艺步完工参数结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);

                    }
                    catch (Exception ex)
                    {
                        // A failure while issuing frees the flag so that a later call can try
                        // again.
                        isProcessCompleteParameter = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                tRead.Start();
            }
            catch (Exception ex)
            {
                isProcessCompleteParameter = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 读取完成
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupProcessCompleteParameter_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The flag is set back before any check, so the failure branch's
                // GetProcessCompleteParameter call can pass its guard.
                isProcessCompleteParameter = true;
                // Values are used only if every item's ResultID is true. An empty array yields an
                // empty dictionary and still raises the event.
                if (ItemValues != null && ItemValues.Where(b => !b.ResultID).Count() == 0)
                {
                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        // Each item is stored as ClientHandle → DecimalValue / 10^DecimalDigit, so
                        // raw 1234 with DecimalDigit 1 becomes 123.4. A repeated ClientHandle
                        // makes Add throw; the catch below logs it and neither the event nor a
                        // retry follows.
                        dItemValues.Add(item.ClientHandle, item.DecimalValue / (Math.Pow(10, item.DecimalDigit)));
                    }
                    UpdateProcessCompleteParameter(dItemValues);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取工艺完工参数失败，重新获取");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    // A failed read is reissued with no retry limit.
                    GetProcessCompleteParameter();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void UpdateProcessCompleteParameter(Dictionary<int, double> dItemValues)
        {
            try
            {
                // The model is built and the event raised on a new Task, so
                // ProcessCompleteParameter subscribers do not run on the read-completion thread.
                Task tAdd = new Task(() =>
                {
                    try
                    {
                        ProcessConfigModel pModel = new ProcessConfigModel();

                        pModel = new ProcessConfigModel();
                        pModel.WorkOrderNo = CurrentProcessWorkOrder.WorkOrderNo;
                        pModel.Batch = CurrentProcessWorkOrder.CurrentBatch;
                        // The work order, batch and SN are taken from the current objects when the
                        // task runs, not from the device.
                        pModel.SN = CurrentProcessConfig.SN;
                        // The item's ClientHandle picks the model field: 1 Type, 2 MixingTime, 3
                        // Temperature, 4 Current, 5 HighLowSpeed, 6 Condition. Other handles are
                        // ignored, and fields without a handle keep the model's defaults.
                        foreach (int key in dItemValues.Keys)
                        {
                            switch (key)
                            {
                                case 1:
                                    // The (int) cast truncates toward zero, so 2.9 becomes 2.
                                    pModel.Type = (int)(dItemValues[key]);
                                    break;
                                case 2:
                                    // Casting double to decimal throws OverflowException for NaN,
                                    // infinity or out-of-range values. The catch logs it and the
                                    // event is not raised.
                                    pModel.MixingTime = (decimal)(dItemValues[key]);
                                    break;
                                case 3:
                                    pModel.Temperature = (decimal)(dItemValues[key]);
                                    break;
                                case 4:
                                    pModel.Current = (decimal)(dItemValues[key]);
                                    break;
                                case 5:
                                    pModel.HighLowSpeed = (int)(dItemValues[key]);
                                    break;
                                case 6:
                                    pModel.Condition = (int)(dItemValues[key]);
                                    break;
                            }
                        }
                        // The event carries the station type and the model built above.
                        if (ProcessCompleteParameter != null)
                        {
                            ProcessCompleteParameter(MixerGroupParamModel.HighProcessTypeEnum, pModel);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                tAdd.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 工艺完工参数委托
        /// </summary>
        /// <param name="HighProcessTypeEnum">密炼类型</param>
        /// <param name="ProcessConfigModel">完工参数</param>
        public delegate void ProcessCompleteParameterEventArgs(Common.SystemManage.SystemEnum.HighProcessTypeEnum HighProcessTypeEnum, ProcessConfigModel ProcessConfigModel);
        /// <summary>
        /// Raised from the Task in UpdateProcessCompleteParameter, never on the thread that called
        /// GetProcessCompleteParameter.
        /// </summary>
        public event ProcessCompleteParameterEventArgs ProcessCompleteParameter;
        #endregion



        #region 高混控制 实时参数


        /// <summary>
        /// 初始化 实时参数组
        /// </summary>
        private void InitLoadGetRealProcessParameter()
        {
            try
            {
                // This group is subscribed to DataChanged, not to async read or write completions,
                // so values arrive as the device pushes them.
                ISubGroupChartRealValue = ISubServer.CreateGroup(IDeviceChannel, MixerGroupParamModel.ProcessRealValueGroupName);
                ISubGroupChartRealValue.DataChanged += ISubGroupChartRealValue_DataChanged;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void ISubGroupChartRealValue_DataChanged(Item[] ItemValues, object requestHandle)
        {
            // The try wraps the whole loop, so an exception on one item abandons the rest of that
            // batch. Items already handled keep their new values.
            try
            {
                // A null batch is ignored.
                if (ItemValues != null)
                {
                    foreach (Item item in ItemValues)
                    {
                        // Odd handles feed mixerRealTimeParameterNotify and even handles feed
                        // mixerLowRealTimeParameterNotify: 1/2 temperature, 3/4 current, 5/6 time.
                        // Other handles are ignored.
                        switch (item.ClientHandle)
                        {
                            case 1:
                                // Each item is checked separately, so an item with ResultID false
                                // leaves its field at its last value while the others still
                                // update.
                                if (item.ResultID)
                                {
                                    // The raw value is scaled by 10^DecimalDigit, formatted as
                                    // text and parsed to decimal, so raw 256 with DecimalDigit 1
                                    // becomes 25.6.
                                    CurrentMixerRealTimeValueNotify.mixerRealTimeParameterNotify.Temperature = Decimal.Parse((item.DecimalValue / (Math.Pow(10, item.DecimalDigit))).ToString());
                                }
                                break;
                            case 2:
                                if (item.ResultID)
                                {
                                    CurrentMixerRealTimeValueNotify.mixerLowRealTimeParameterNotify.Temperature = Decimal.Parse((item.DecimalValue / (Math.Pow(10, item.DecimalDigit))).ToString());
                                }
                                break;
                            case 3:
                                if (item.ResultID)
                                {
                                    CurrentMixerRealTimeValueNotify.mixerRealTimeParameterNotify.Current = Decimal.Parse((item.DecimalValue / (Math.Pow(10, item.DecimalDigit))).ToString());
                                }
                                break;
                            case 4:
                                if (item.ResultID)
                                {
                                    CurrentMixerRealTimeValueNotify.mixerLowRealTimeParameterNotify.Current = Decimal.Parse((item.DecimalValue / (Math.Pow(10, item.DecimalDigit))).ToString());
                                }
                                break;
                            case 5:
                                if (item.ResultID)
                                {
                                    CurrentMixerRealTimeValueNotify.mixerRealTimeParameterNotify.Time = Decimal.Parse((item.DecimalValue / (Math.Pow(10, item.DecimalDigit))).ToString());
                                }
                                break;
                            case 6:
                                if (item.ResultID)
                                {
                                    CurrentMixerRealTimeValueNotify.mixerLowRealTimeParameterNotify.Time = Decimal.Parse((item.DecimalValue / (Math.Pow(10, item.DecimalDigit))).ToString());
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #endregion

        #region 高混排料备妥旗标写入
        /// <summary>
        /// 初始化 排料备妥旗标组
        /// </summary>
        private void InitLoadDischargeReadyFlag()
        {
            try
            {
                // Found by HighMixerWaitDischargeGroupName; only its write completion is hooked.
                ISubGroupDischargeReadyFlag = ISubServer.CreateGroup(IDeviceChannel, MixerGroupParamModel.HighMixerWaitDischargeGroupName);
                ISubGroupDischargeReadyFlag.AsyncWriteComplete += ISubGroupDischargeReadyFlag_AsyncWriteComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Busy flag for the discharge-ready write: true means idle. No countdown backs it, so only
        /// the completion or an exception frees it.
        /// </summary>
        private bool isDischargeReadyFlagWrite = true;
        /// <summary>
        /// 高混排料备妥旗标写入
        /// </summary>
        public void HighDischargeReadyFlagWrite(bool value)
        {
            try
            {
                // Requests made while a write is pending are dropped after a log line, whatever
                // value they ask for.
                if (!isDischargeReadyFlagWrite)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("高混排料备妥旗标写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    return;
                }
                Task tWrite = new Task(() =>
                {
                    try
                    {
                        // Every item is first set to "0", so HWaitDischarge is the only item that
                        // can carry "1". The group's own item objects are changed and then
                        // written.
                        ISubGroupDischargeReadyFlag.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                        foreach (var item in ISubGroupDischargeReadyFlag.DeviceGroup.ListItems)
                        {
                            switch (item.Name)
                            {
                                case "HWaitDischarge":
                                    // The flag item is written as the text "1" or "0", not as a
                                    // number.
                                    item.Value = value ? "1" : "0";
                                    break;

                            }
                        }

                        arrLog = new ArrayList();
                        arrLog.Add("开始写入高混排料备妥旗标");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                        // The flag is cleared only after the values are prepared, just before the
                        // write is issued.
                        isDischargeReadyFlagWrite = false;
                        // The same handle encoding as the reset: true sends TransactionID and
                        // false sends TransactionID + 1, so the completion can recover the
                        // requested value.
                        ISubGroupDischargeReadyFlag.AsyncWrite(ISubGroupDischargeReadyFlag.DeviceGroup.ListItems.ToArray(), value ? ISubGroupDischargeReadyFlag.DeviceGroup.TransactionID : ISubGroupDischargeReadyFlag.DeviceGroup.TransactionID + 1);
                        arrLog = new ArrayList();
                        arrLog.Add("写入高混排料备妥旗标结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);

                    }
                    catch (Exception ex)
                    {
                        // A failure while preparing or issuing frees the flag. No retry is made
                        // from here.
                        isDischargeReadyFlagWrite = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                tWrite.Start();
            }
            catch (Exception ex)
            {
                isDischargeReadyFlagWrite = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 异步写入完成
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupDischargeReadyFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The flag is set back first, so the retry calls below pass the guard.
                isDischargeReadyFlagWrite = true;
                // An unparsable handle gives 0, which the retry below treats as false unless
                // TransactionID is 0.
                int.TryParse(requestHandle.ToString(), out int reqhandle);

                // Success requires every item's ResultID to be true. An empty array counts as
                // success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入高混排料备妥旗标 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    if (reqhandle == ISubGroupDischargeReadyFlag.DeviceGroup.TransactionID)
                    {

                    }
                    else
                    {

                    }

                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入高混排料备妥旗标 失败,重写写入");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Warn, ProcessLogName);
                    // A failed write is retried with the value recovered from the handle, with no
                    // retry limit.
                    if (reqhandle == ISubGroupDischargeReadyFlag.DeviceGroup.TransactionID)
                    {
                        HighDischargeReadyFlagWrite(true);
                    }
                    else
                    {
                        HighDischargeReadyFlagWrite(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// 配方写入完成
        /// </summary>
        /// <param name="HighProcessTypeEnum"></param>
        public delegate void ScaleEventArgs(SystemEnum.HighProcessTypeEnum HighProcessTypeEnum);
        /// <summary>
        /// Raised only after a formula write whose items all report ResultID true. Failed or
        /// timed-out writes retry instead of raising it.
        /// </summary>
        public event ScaleEventArgs MixerProcessWriteComplete;
        /// <summary>
        /// 工艺启动完成
        /// </summary>
        /// <param name="HighProcessTypeEnum"></param>
        public delegate void ProcessEventArgs(SystemEnum.HighProcessTypeEnum HighProcessTypeEnum, bool b);
        /// <summary>
        /// Raised by the start handshake's completion. It uses the one-argument ScaleEventArgs, not
        /// ProcessEventArgs.
        /// </summary>
        public event ScaleEventArgs MixerProcessStartComplete;
        /// <summary>
        /// 工艺复归完成
        /// </summary>
        /// <param name="HighProcessTypeEnum"></param>
        public event ProcessEventArgs MixerResetComplete;
        /// <summary>
        /// 工艺初始化完成
        /// </summary>
        /// <param name="HighProcessTypeEnum"></param>
        public event ProcessEventArgs MixerProcessInitializeComplete;
        /// <summary>
        /// 工艺取消完成
        /// </summary>
        /// <param name="HighProcessTypeEnum"></param>
        public event ScaleEventArgs MixerProcessCancelComplete;
        /// <summary>
        /// 工艺继续完成
        /// </summary>
        /// <param name="HighProcessTypeEnum"></param>
        public event ScaleEventArgs MixerProcessContinueComplete;
        /// <summary>
        /// 工艺暂停完成
        /// </summary>
        /// <param name="HighProcessTypeEnum"></param>
        public event ScaleEventArgs MixerProcessPauseComplete;



        /// <summary>
        /// Sets three busy flags (formula write, reset write, completion read) back to idle. The
        /// discharge flag keeps its value, and no handlers are detached and no groups, handshakes
        /// or countdowns are released here.
        /// </summary>
        public void Dispose()
        {
            isPCControlReset = true;
            isProcessCompleteParameter = true;
            isProcessWrite = true;
        }
    }
}
