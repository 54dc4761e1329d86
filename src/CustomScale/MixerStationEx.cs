/*
 * Drives one mixer station over a device channel: it writes the current process step's parameters,
 * runs PC-to-device request handshakes for start, initialize, reset, continue and cancel, reads
 * the finished step's values back, and tracks live chart values. Each public command hands its
 * device call to a Task and returns at once; results come back through group or handshake
 * callbacks, which raise this class's events. Writes, reset writes and completion reads each have
 * a busy flag that turns away a second request until the first one completes, fails or times out.
 * Failed or timed-out writes and reads are retried by calling the same public method again, so a
 * caller's single request can turn into several device operations. The current step's values come
 * from the shared MixerRealTimeValueNotify object, and live chart values are written back into it.
 */
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomEntity;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// Every device object is created once in the constructor from the same ISubServer and
    /// IDeviceChannel. Each one is then driven only through the paired public method and callback
    /// below.
    /// </summary>
    public class MixerStationEx : IDisposable
    {
        /// <summary>
        /// A log buffer shared by every method and task here. Each step puts a new ArrayList in it
        /// right before adding the single line it passes to WriteReadmeLog.
        /// </summary>
        ArrayList arrLog;

        /// <summary>
        /// The constructor replaces this default with the caller's work order. Its WorkOrderNo and
        /// CurrentBatch are read when a write is logged and when completion values are packed into
        /// a ProcessConfigModel.
        /// </summary>
        WorkOrderModel CurrentWorkOrder = new WorkOrderModel();
        /// <summary>
        /// Shared with the caller. ProcessWrite reads its CurrentProcessConfig at the moment of
        /// each attempt, and ISubGroupChartRealValue_DataChanged writes live values into its
        /// mixerRealTimeParameterNotify.
        /// </summary>
        MixerRealTimeValueNotify MixerRealTimeValueNotify;

        ISubServer ISubServer;
        Channel<Group<Item>> IDeviceChannel;

        /// <summary>
        /// 工艺完工参数
        /// </summary>
        /// <param name="ProcessConfigModel"></param>
        public delegate void ProcessCompleteParameterEventArgs(ProcessConfigModel ProcessConfigModel);
        /// <summary>
        /// Raised from a Task started in UpdateProcessCompleteParameter, not on the thread that
        /// called GetProcessCompleteParameter.
        /// </summary>
        public event ProcessCompleteParameterEventArgs ProcessCompleteParameter;

        /// <summary>
        /// True means no parameter write is in flight. It is set false just before AsyncWrite and
        /// set true again on write completion, on countdown expiry, or when the write task throws.
        /// </summary>
        bool isProcessWrite = true;

        ISubGroup ISubGroupProcessParameter;
        /// <summary>
        /// Started with each parameter write and stopped in the write callback. If the callback
        /// never comes, its elapsed event clears the busy flag and starts the write again.
        /// </summary>
        Dountdown DountdownProcessParameter;
        public delegate void ScaleEventArgs();

        /// <summary>
        /// 工艺写入完成
        /// </summary>
        public event ScaleEventArgs MixerProcessWriteComplete;

        /// <summary>
        /// A request handshake on the channel entry named ProcessStart. DeviceAction begins it, and
        /// DeviceActionComplete reports when it has finished.
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeProcessRun;

        /// <summary>
        /// 工艺启动交握完成
        /// </summary>
        public event ScaleEventArgs MixerProcessStartComplete;

        /// <summary>
        /// Holds the argument of the latest ProcessInitialize call until its handshake completes. A
        /// second call made before then overwrites the value the completion event will report.
        /// </summary>
        bool isExecuteProcessEnd = false;

        /// <summary>
        /// Busy flag for the reset write, with the same meaning as isProcessWrite: true is idle.
        /// The write callback and the countdown expiry both set it back to true.
        /// </summary>
        bool isPCControlReset = true;
        ISubGroup ISubGroupPCControlReset;
        Dountdown DountdownPCControlReset;

        /// <summary>
        /// Remembers which kind of reset MixerReset was asked for, so
        /// IPCRequestHandshakeResetRun_DeviceActionComplete can pass it on in MixerResetComplete.
        /// </summary>
        bool boolMixerReset = false;

        IPCRequestHandshake IPCRequestHandshakeResetRun;
        public delegate void ProcessEventArgs(bool b);

        /// <summary>
        /// 密炼机复归完成
        /// </summary>
        public event ProcessEventArgs MixerResetComplete;

        IPCRequestHandshake IPCRequestHandshakeProcessInitialize;


        /// <summary>
        /// 工艺初始化完成
        /// </summary>
        public event ProcessEventArgs MixerProcessInitializeComplete;

        IPCRequestHandshake IPCRequestHandshakeProcessContinue;
        /// <summary>
        /// 工艺继续完成
        /// </summary>
        public event ScaleEventArgs MixerProcessContinueComplete;

        IPCRequestHandshake IPCRequestHandshakeProcessCancel;
        /// <summary>
        /// 工艺取消完成
        /// </summary>
        public event ScaleEventArgs MixerProcessCancelComplete;

        /// <summary>
        /// Created by ISubServer.CreateMonitor for the Pause entry. Only the handler below turns
        /// its reports into MixerProcessPauseComplete.
        /// </summary>
        public IMonitorDevice IMonitorDevicePause;

        /// <summary>
        /// 工艺暂停完成
        /// </summary>
        public event ScaleEventArgs MixerProcessPauseComplete;

        /// <summary>
        /// Busy flag for the completion-parameter read. There is no countdown for reads, so only
        /// the read callback or an exception while starting the read sets it back to true.
        /// </summary>
        bool isProcessCompleteParameter = true;
        ISubGroup ISubGroupProcessCompleteParameter;
        /// <summary>
        /// This group is never read on demand. It only pushes values through DataChanged, which
        /// feeds the live chart fields.
        /// </summary>
        ISubGroup ISubGroupChartRealValue;

        /// <summary>
        /// The systemSetting argument is not stored. The Pause monitor is created outside any try
        /// block, so a failure there propagates to the caller. Every InitLoad method, by contrast,
        /// catches and logs its own failure and leaves its fields null.
        /// </summary>
        public MixerStationEx(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting, MixerRealTimeValueNotify MixerRealTimeValueNotify, WorkOrderModel CurrentWorkOrder)
        {
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.CurrentWorkOrder = CurrentWorkOrder;
            this.MixerRealTimeValueNotify = MixerRealTimeValueNotify;

            #region 暂停信号
            IMonitorDevicePause = ISubServer.CreateMonitor("Pause");
            IMonitorDevicePause.DeviceActionComplete += new DeviceActionEventArgs(IMonitorDevicePause_DeviceActionComplete);
            #endregion

            // The InitLoad methods do not depend on one another's fields, so their order does not
            // matter. A failed one leaves its group or handshake null. The handshake commands then
            // do nothing, while a write or read fails inside its task and is logged.
            InitLoadProcessParameter();
            InitLoadProcessRun();
            InitLoadInitialize();

            InitLoadResetRun();
            InitLoadContinue();
            InitLoadCancel();
            InitLoadGetProcessParameter();
        }

        #region 工艺

        #region 工艺写入

        /// <summary>
        /// Binds the ProcessFormula group and its write callback, and prepares the countdown that
        /// acts as the write timeout. Both are needed before ProcessWrite can finish a round trip.
        /// </summary>
        void InitLoadProcessParameter()
        {
            try
            {
                ISubGroupProcessParameter = ISubServer.CreateGroup(IDeviceChannel, "ProcessFormula");
                ISubGroupProcessParameter.AsyncWriteComplete += ISubGroupProcessParameter_AsyncWriteComplete;

                // The countdown is built with 90. Start in ProcessWrite and Stop in the write
                // callback bracket each attempt.
                DountdownProcessParameter = new Dountdown(90);
                DountdownProcessParameter.TimeElapsedComplete += DountdownProcessParameter_TimeElapsedComplete;
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Sends the current process step's parameters to the ProcessFormula group. Only one write
        /// is allowed at a time. Success raises MixerProcessWriteComplete, and failure or timeout
        /// calls this method again, so a new attempt always rereads CurrentProcessConfig.
        /// </summary>
        public void ProcessWrite()
        {
            try
            {
                // A call made while a write is in flight is only logged and dropped. It is not
                // queued.
                if (isProcessWrite == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("工艺步完工参数写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();

                        #region 发送当前工序工艺参数
                        // Nine slots at most. Slot b matches the group's list item at position b.
                        // A group with fewer items leaves the rest of the slots null, and items
                        // past the ninth are not sent.
                        Item[] Items = new Item[9];
                        for (int b = 0; b < ISubGroupProcessParameter.DeviceGroup.ListItems.Count; b++)
                        {
                            // This check stops the loop from indexing past the nine slots when the
                            // group defines more items than that.
                            if (Items.Count() > b)
                            {
                                Items[b] = new Item();
                                Items[b].ClientHandle = ISubGroupProcessParameter.DeviceGroup.ListItems[b].ClientHandle;
                                switch (ISubGroupProcessParameter.DeviceGroup.ListItems[b].Name)
                                {
                                    case "Type":
                                        // Type, Condition and TippingBucketTime are sent as
                                        // stored. The decimal values below are shifted to integers
                                        // using the item's DecimalDigit. An item whose name
                                        // matches no case keeps Item's default Value.
                                        Items[b].Value = MixerRealTimeValueNotify.CurrentProcessConfig.Type;
                                        break;
                                    case "MixingTime":
                                        // The value is multiplied by 10 to the power of
                                        // DecimalDigit and rounded down. For example, MixingTime
                                        // 12.37 with DecimalDigit 1 gives 123.7, which floors to
                                        // 123; with DecimalDigit 0 it sends 12. The read side
                                        // divides by the same power.
                                        Items[b].Value = Math.Floor(MixerRealTimeValueNotify.CurrentProcessConfig.MixingTime * (decimal)Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[b].DecimalDigit));
                                        break;
                                    case "Temperature":
                                        Items[b].Value = Math.Floor(MixerRealTimeValueNotify.CurrentProcessConfig.Temperature * (decimal)Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[b].DecimalDigit));
                                        break;
                                    case "Speed":
                                        Items[b].Value = Math.Floor(MixerRealTimeValueNotify.CurrentProcessConfig.Speed * (decimal)Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[b].DecimalDigit));
                                        break;
                                    case "Pressure":
                                        Items[b].Value = Math.Floor(MixerRealTimeValueNotify.CurrentProcessConfig.Pressure * (decimal)Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[b].DecimalDigit));
                                        break;
                                    case "Condition":
                                        Items[b].Value = MixerRealTimeValueNotify.CurrentProcessConfig.Condition;
                                        break;
                                    case "TippingBucketTime":
                                        Items[b].Value = MixerRealTimeValueNotify.CurrentProcessConfig.TippingBucketTime;
                                        break;
                                    case "DownTime":
                                        Items[b].Value = Math.Floor(MixerRealTimeValueNotify.CurrentProcessConfig.DownTime * (decimal)Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[b].DecimalDigit));
                                        break;
                                    case "UpTime":
                                        Items[b].Value = Math.Floor(MixerRealTimeValueNotify.CurrentProcessConfig.UpTime * (decimal)Math.Pow(10, ISubGroupProcessParameter.DeviceGroup.ListItems[b].DecimalDigit));
                                        break;
                                }
                            }
                        }

                        // The full set of values and the work order and batch are logged before
                        // writing, so each attempt, including retries, leaves its own record.
                        arrLog.Add($"工艺步序:{MixerRealTimeValueNotify.CurrentProcessConfig.Type},混炼时间:{MixerRealTimeValueNotify.CurrentProcessConfig.MixingTime},温度:{MixerRealTimeValueNotify.CurrentProcessConfig.Temperature},转速:{MixerRealTimeValueNotify.CurrentProcessConfig.Speed},压力:{MixerRealTimeValueNotify.CurrentProcessConfig.Pressure},完成条件:{MixerRealTimeValueNotify.CurrentProcessConfig.Condition},翻斗次数:{MixerRealTimeValueNotify.CurrentProcessConfig.TippingBucketTime},下降时间:{MixerRealTimeValueNotify.CurrentProcessConfig.DownTime},上升时间:{MixerRealTimeValueNotify.CurrentProcessConfig.UpTime},工单号:{CurrentWorkOrder.WorkOrderNo},批次号:{CurrentWorkOrder.CurrentBatch}");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                        arrLog = new ArrayList();
                        arrLog.Add($"开始写入工艺配方数据");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                        // The busy flag is set, and the countdown started, before AsyncWrite is
                        // issued. A callback that arrives quickly therefore always finds both
                        // ready to be cleared and stopped.
                        isProcessWrite = false;
                        DountdownProcessParameter.Start();
                        // The result comes back later through
                        // ISubGroupProcessParameter_AsyncWriteComplete. The "ended" log line below
                        // only means the request was handed over.
                        ISubGroupProcessParameter.AsyncWrite(Items, ISubGroupProcessParameter.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add($"写入工艺配方数据结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                        #endregion
                    }
                    catch (Exception e)
                    {
                        // Clearing the flag here lets the next ProcessWrite run after a task
                        // failure. If the countdown had already been started, its expiry will also
                        // start a new write.
                        isProcessWrite = true;
                        Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                    }
                });
                task.Start();
            }
            catch (Exception e)
            {
                isProcessWrite = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Handles the device's answer to a parameter write. It decides between reporting success
        /// and starting another write.
        /// </summary>
        private void ISubGroupProcessParameter_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The countdown is stopped first so that a slow callback and a timeout do not both
                // start a retry.
                DountdownProcessParameter.Stop();
                int requestHandleValue = 0;
                int.TryParse(requestHandle.ToString(), out requestHandleValue);
                isProcessWrite = true;

                // Success requires a non-null array in which no item has a false ResultID. An
                // empty array therefore counts as success.
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add($"{MixerRealTimeValueNotify.CurrentProcessConfig.Type},{MixerRealTimeValueNotify.CurrentProcessConfig.ProcessMassage}:工艺写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                    if (MixerProcessWriteComplete != null)
                    {
                        MixerProcessWriteComplete();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add($"{MixerRealTimeValueNotify.CurrentProcessConfig.Type},{MixerRealTimeValueNotify.CurrentProcessConfig.ProcessMassage}:工艺写入失败,重新写入");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                    // A retry goes through the public method, so it rebuilds the items from
                    // whatever CurrentProcessConfig holds now. Each failure leads to another
                    // attempt, with no limit on the count.
                    ProcessWrite();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Runs when no write callback arrived before the countdown ran out. It clears the busy
        /// flag first, because otherwise the ProcessWrite guard would drop the retry.
        /// </summary>
        private void DountdownProcessParameter_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                isProcessWrite = true;
                arrLog = new ArrayList();
                arrLog.Add($"{MixerRealTimeValueNotify.CurrentProcessConfig.Type},{MixerRealTimeValueNotify.CurrentProcessConfig.ProcessMassage}:工艺写入失败,写入超时,重新写入");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                ProcessWrite();
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region 工艺启动交握
        void InitLoadProcessRun()
        {
            try
            {
                IPCRequestHandshakeProcessRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "ProcessStart");
                IPCRequestHandshakeProcessRun.DeviceActionComplete += new DeviceActionEventArgs(IPCRequestHandshakeProcessRun_DeviceActionComplete);
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Starts the ProcessStart handshake on a Task and returns at once. Completion is reported
        /// through MixerProcessStartComplete. If the handshake was never created, the call does
        /// nothing.
        /// </summary>
        public void ProcessStart()
        {
            try
            {
                if (IPCRequestHandshakeProcessRun != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺启动交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                            arrLog = new ArrayList();
                            arrLog.Add($"{MixerRealTimeValueNotify.CurrentProcessConfig.Type},{MixerRealTimeValueNotify.CurrentProcessConfig.ProcessMassage}:工艺启动交握启动");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                            IPCRequestHandshakeProcessRun.DeviceAction();
                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Called when the ProcessStart handshake finishes. It logs the current step and raises
        /// MixerProcessStartComplete with no arguments.
        /// </summary>
        private void IPCRequestHandshakeProcessRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺启动交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                arrLog = new ArrayList();
                arrLog.Add($"{MixerRealTimeValueNotify.CurrentProcessConfig.Type},{MixerRealTimeValueNotify.CurrentProcessConfig.ProcessMassage}:工艺启动交握启动完成");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                if (MixerProcessStartComplete != null)
                {
                    MixerProcessStartComplete();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region 工艺初始化交握
        void InitLoadInitialize()
        {
            try
            {
                IPCRequestHandshakeProcessInitialize = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "MixerProcessEnd");
                IPCRequestHandshakeProcessInitialize.DeviceActionComplete += new DeviceActionEventArgs(IPCRequestHandshakeProcessInitialize_DeviceActionComplete);
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Runs the handshake bound to MixerProcessEnd. The argument is not sent to the device; it
        /// is held and returned in MixerProcessInitializeComplete once the handshake completes.
        /// </summary>
        public void ProcessInitialize(bool isExecuteProcessEnd)
        {
            try
            {
                // Stored before the null check, so the field changes even when no handshake exists
                // and no completion event will follow.
                this.isExecuteProcessEnd = isExecuteProcessEnd;

                if (IPCRequestHandshakeProcessInitialize != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺初始化交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                            IPCRequestHandshakeProcessInitialize.DeviceAction();
                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Reports the value held in isExecuteProcessEnd when the handshake finishes, not the value
        /// of any particular call.
        /// </summary>
        private void IPCRequestHandshakeProcessInitialize_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺初始化交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                if (MixerProcessInitializeComplete != null)
                {
                    MixerProcessInitializeComplete(isExecuteProcessEnd);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #endregion

        #region 复归

        /// <summary>
        /// Sets up the two stages of a reset. First the PCMixerControlReset group write, guarded by
        /// its own countdown. Then the MixerReset handshake, which is started only after that write
        /// succeeds.
        /// </summary>
        void InitLoadResetRun()
        {
            try
            {
                ISubGroupPCControlReset = ISubServer.CreateGroup(IDeviceChannel, "PCMixerControlReset");
                ISubGroupPCControlReset.AsyncWriteComplete += ISubGroupPCControlReset_AsyncWriteComplete;

                DountdownPCControlReset = new Dountdown(90);
                DountdownPCControlReset.TimeElapsedComplete += DountdownPCControlReset_TimeElapsedComplete;

                IPCRequestHandshakeResetRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "MixerReset");
                IPCRequestHandshakeResetRun.DeviceActionComplete += new DeviceActionEventArgs(IPCRequestHandshakeResetRun_DeviceActionComplete);

            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Stage one of a reset: writes every item of the PCMixerControlReset group. The true or
        /// false choice travels with the request as the request handle and decides, on success,
        /// which kind of MixerReset follows.
        /// </summary>
        public void PCControlReset(bool value)
        {
            try
            {
                if (isPCControlReset == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("复归初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        // Runs before the write, so whatever this sets on the group's items is
                        // what ListItems.ToArray() sends below.
                        ISubGroupPCControlReset.ResetDeviceGroupValue();

                        arrLog = new ArrayList();
                        arrLog.Add($"开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                        isPCControlReset = false;
                        // The value is handed to the countdown so that, on timeout,
                        // DountdownPCControlReset_TimeElapsedComplete receives it as its first
                        // argument and can repeat the same kind of reset.
                        DountdownPCControlReset.Start(value);
                        // The request handle encodes the choice. With TransactionID 5, true sends
                        // handle 5 and false sends 6; the callback compares the returned handle
                        // with 5 to recover the choice.
                        ISubGroupPCControlReset.AsyncWrite(ISubGroupPCControlReset.DeviceGroup.ListItems.ToArray(), value ? ISubGroupPCControlReset.DeviceGroup.TransactionID : ISubGroupPCControlReset.DeviceGroup.TransactionID + 1);

                        arrLog = new ArrayList();
                        arrLog.Add($"复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                    }
                    catch (Exception e)
                    {
                        Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                    }
                });
                task.Start();
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Handles the answer to the reset write. It decodes the choice from the request handle,
        /// then either moves on to the MixerReset handshake or repeats the write.
        /// </summary>
        private void ISubGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                DountdownPCControlReset.Stop();

                int requestHandleValue = 0;
                // A handle that is not numeric leaves requestHandleValue at 0.
                int.TryParse(requestHandle.ToString(), out requestHandleValue);

                // Cleared before branching, because both branches may call PCControlReset again
                // and would otherwise be turned away by its guard.
                isPCControlReset = true;

                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC复归初始化所有点位 成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                    // A handle equal to TransactionID means the write was sent with true. Any
                    // other number, including the 0 left by a handle that did not parse, takes the
                    // false branch.
                    if (requestHandleValue == ISubGroupPCControlReset.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"启动系统复归");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                        MixerReset(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"启动工艺复归");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                        MixerReset(false);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add($"PC复归初始化所有点位 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                    // A failed write is sent again with the same choice it carried. Each failure
                    // leads to another write, with no limit on the count.
                    if (requestHandleValue == ISubGroupPCControlReset.DeviceGroup.TransactionID)
                    {
                        PCControlReset(true);
                    }
                    else
                    {
                        PCControlReset(false);
                    }
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Runs when the reset write got no callback in time. It clears the flag and repeats the
        /// write with the choice stored in the countdown.
        /// </summary>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                isPCControlReset = true;
                // With no arguments there is nothing to recover the choice from, so only the flag
                // is cleared and no retry is made.
                if (ActionEventArgs != null && ActionEventArgs.Count() > 0)
                {
                    bool value = (bool)ActionEventArgs[0];

                    arrLog = new ArrayList();
                    arrLog.Add($"PC复归初始化所有点位 失败,写入超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                    PCControlReset(value);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Stage two of a reset. It is reached only from a successful reset write and starts the
        /// MixerReset handshake on a Task.
        /// </summary>
        private void MixerReset(bool boolMixerReset)
        {
            try
            {
                // Saved before the handshake starts, so the completion handler can report it. A
                // newer reset that arrives before completion replaces it.
                this.boolMixerReset = boolMixerReset;
                if (IPCRequestHandshakeResetRun != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行密炼机复归交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                            IPCRequestHandshakeResetRun.DeviceAction();
                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Raises MixerResetComplete with the kind of reset that was requested: true for the path
        /// taken when the write was sent with true.
        /// </summary>
        private void IPCRequestHandshakeResetRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行密炼机复归交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                if (MixerResetComplete != null)
                {
                    MixerResetComplete(boolMixerReset);
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region 工艺继续
        void InitLoadContinue()
        {
            try
            {
                IPCRequestHandshakeProcessContinue = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "MixerProcessContinue");
                IPCRequestHandshakeProcessContinue.DeviceActionComplete += new DeviceActionEventArgs(IPCRequestHandshakeProcessContinue_DeviceActionComplete);
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Starts the MixerProcessContinue handshake on a Task. Completion comes through
        /// MixerProcessContinueComplete. If the handshake was not created, the call does nothing.
        /// </summary>
        public void ProcessContinue()
        {
            try
            {
                if (IPCRequestHandshakeProcessContinue != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺继续交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                            IPCRequestHandshakeProcessContinue.DeviceAction();

                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Logs the completed continue handshake and raises MixerProcessContinueComplete with no
        /// arguments.
        /// </summary>
        private void IPCRequestHandshakeProcessContinue_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺继续交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                if (MixerProcessContinueComplete != null)
                {
                    MixerProcessContinueComplete();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region 工艺取消
        void InitLoadCancel()
        {
            try
            {
                IPCRequestHandshakeProcessCancel = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "MixerProcessCancel");
                IPCRequestHandshakeProcessCancel.DeviceActionComplete += new DeviceActionEventArgs(IPCRequestHandshakeProcessCancel_DeviceActionComplete);
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Starts the MixerProcessCancel handshake on a Task. Completion comes through
        /// MixerProcessCancelComplete. If the handshake was not created, the call does nothing.
        /// </summary>
        public void ProcessCancel()
        {
            try
            {
                if (IPCRequestHandshakeProcessCancel != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行工艺取消交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                            IPCRequestHandshakeProcessCancel.DeviceAction();

                        }
                        catch (Exception e)
                        {
                            Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Logs the completed cancel handshake and raises MixerProcessCancelComplete with no
        /// arguments.
        /// </summary>
        private void IPCRequestHandshakeProcessCancel_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行工艺取消交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                if (MixerProcessCancelComplete != null)
                {
                    MixerProcessCancelComplete();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        #region 工艺暂停
        /// <summary>
        /// Pause reports are filtered by their text form. Only a value that prints as "1" raises
        /// MixerProcessPauseComplete; every other value is ignored. Unlike the other handlers, this
        /// one has no try block.
        /// </summary>
        private void IMonitorDevicePause_DeviceActionComplete(object ActionEventArgs)
        {
            if (ActionEventArgs.ToString() == "1")
            {
                if (MixerProcessPauseComplete != null)
                {
                    MixerProcessPauseComplete();
                }
            }
        }
        #endregion

        #region 获取工艺完工参数
        /// <summary>
        /// Binds two groups: MixerProcessComplete is read on request for the finished step's
        /// values, and MixerChartRealValue pushes live values through DataChanged.
        /// </summary>
        void InitLoadGetProcessParameter()
        {
            try
            {
                ISubGroupProcessCompleteParameter = ISubServer.CreateGroup(IDeviceChannel, "MixerProcessComplete");
                ISubGroupProcessCompleteParameter.AsyncReadComplete += ISubGroupProcessCompleteParameter_AsyncReadComplete;

                ISubGroupChartRealValue = ISubServer.CreateGroup(IDeviceChannel, "MixerChartRealValue");//实时曲线
                ISubGroupChartRealValue.DataChanged += ISubGroupChartRealValue_DataChanged;
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Reads the finished step's values from MixerProcessComplete. The result arrives through
        /// ISubGroupProcessCompleteParameter_AsyncReadComplete and, on success, ends in the
        /// ProcessCompleteParameter event. A call made while a read is in flight is dropped.
        /// </summary>
        public void GetProcessCompleteParameter()
        {
            try
            {
                if (isProcessCompleteParameter == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("工艺步完工参数读取过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"开始读取工艺步完工参数");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");

                        isProcessCompleteParameter = false;
                        // The busy flag is set before the read. No countdown guards this read, so
                        // if the callback never arrives, later calls keep being dropped until
                        // Dispose clears the flag.
                        ISubGroupProcessCompleteParameter.AsyncRead(null, ISubGroupProcessCompleteParameter.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add($"读取工艺步完工参数结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                    }
                    catch (Exception e)
                    {
                        isProcessCompleteParameter = true;
                        Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                    }
                });
                task.Start();
            }
            catch (Exception e)
            {
                isProcessCompleteParameter = true;
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Turns a successful read into a dictionary of scaled values keyed by ClientHandle. A
        /// failed read is requested again through the public method.
        /// </summary>
        private void ISubGroupProcessCompleteParameter_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                isProcessCompleteParameter = true;

                if (ItemValues != null && ItemValues.Where(b => b.ResultID == false).Count() == 0)
                {
                    // Each raw value is divided by 10 to the power of its DecimalDigit. For
                    // example, DecimalValue 853 with DecimalDigit 1 gives 85.3, which reverses the
                    // scaling ProcessWrite applies.
                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    foreach (var item in ItemValues)
                    {
                        // Dictionary.Add throws on a repeated ClientHandle. The catch below only
                        // logs that case, so no event is raised and no retry is made.
                        dItemValues.Add(item.ClientHandle, item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                    }
                    UpdateProcessCompleteParameter(dItemValues);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add($"获取工艺完工参数失败，重新获取");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Mixer, "process");
                    // A read with any false ResultID, or a null array, starts a new read. The busy
                    // flag was already cleared above, so the guard lets it through.
                    GetProcessCompleteParameter();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Builds a ProcessConfigModel from the scaled values on a new Task and raises
        /// ProcessCompleteParameter from that Task. Keys are matched against EunmEmulsificationItem
        /// values, so only items whose ClientHandle equals one of those values are used.
        /// </summary>
        private void UpdateProcessCompleteParameter(Dictionary<int, double> dItemValues)
        {
            try
            {
                Task task = new Task(() =>
                  {
                      try
                      {
                          // The work order number, batch and SN come from the current objects when
                          // this Task runs, not from the time of the read.
                          ProcessConfigModel ProcessConfigModel = new ProcessConfigModel();
                          ProcessConfigModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                          ProcessConfigModel.Batch = CurrentWorkOrder.CurrentBatch;
                          ProcessConfigModel.SN = MixerRealTimeValueNotify.CurrentProcessConfig.SN;
                          foreach (int key in dItemValues.Keys)
                          {
                              switch (key)
                              {
                                  // Type, TippingBucketTime, DownTime and UpTime are read from the
                                  // device but deliberately not copied. Keys that match no case
                                  // are skipped.
                                  case (int)EunmEmulsificationItem.Type:
                                      break;
                                  case (int)EunmEmulsificationItem.MixingTime:
                                      // The double-to-decimal cast throws for NaN, infinity or
                                      // values outside decimal's range. Such an exception ends
                                      // this Task in the catch, and no event is raised.
                                      ProcessConfigModel.MixingTime = (decimal)dItemValues[key];
                                      break;
                                  case (int)EunmEmulsificationItem.Temperature:
                                      ProcessConfigModel.Temperature = (decimal)dItemValues[key];
                                      break;
                                  case (int)EunmEmulsificationItem.Speed:
                                      ProcessConfigModel.Speed = (decimal)dItemValues[key];
                                      break;
                                  case (int)EunmEmulsificationItem.Pressure:
                                      ProcessConfigModel.Pressure = (decimal)dItemValues[key];
                                      break;
                                  case (int)EunmEmulsificationItem.Condition:
                                      // The cast to int truncates toward zero, so a scaled 2.9
                                      // becomes 2.
                                      ProcessConfigModel.Condition = (int)dItemValues[key];
                                      break;
                                  case (int)EunmEmulsificationItem.TippingBucketTime:
                                      break;
                                  case (int)EunmEmulsificationItem.DownTime:
                                      break;
                                  case (int)EunmEmulsificationItem.UpTime:
                                      break;
                                  case (int)EunmEmulsificationItem.Current:
                                      ProcessConfigModel.Current = (decimal)dItemValues[key];
                                      break;
                                  case (int)EunmEmulsificationItem.Power:
                                      ProcessConfigModel.Power = (decimal)dItemValues[key];
                                      break;
                              }
                          }

                          // The event is raised only after every key has been handled, so
                          // subscribers get one complete model for each successful read.
                          if (ProcessCompleteParameter != null)
                          {
                              ProcessCompleteParameter(ProcessConfigModel);
                          }
                      }
                      catch (Exception e)
                      {
                          Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                      }
                  });
                task.Start();
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }


        /// <summary>
        /// Copies live values into mixerRealTimeParameterNotify as the MixerChartRealValue group
        /// reports changes. Only Time, Temperature, Speed, Pressure, Current and Power are updated;
        /// the other known items are ignored.
        /// </summary>
        private void ISubGroupChartRealValue_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    foreach (var item in ItemValues)
                    {
                        switch (item.ClientHandle)
                        {
                            case (int)EunmEmulsificationItem.Type:
                                break;
                            case (int)EunmEmulsificationItem.MixingTime:
                                // Items with a false ResultID are skipped, so the previous live
                                // value stays in place rather than being overwritten with a bad
                                // reading.
                                if (item.ResultID)
                                {
                                    // The scaled double, for example 1234 with DecimalDigit 2
                                    // giving 12.34, goes through its string form and
                                    // decimal.Parse. If that parse throws, the catch logs it and
                                    // the rest of this batch is not applied.
                                    MixerRealTimeValueNotify.mixerRealTimeParameterNotify.Time = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                break;
                            case (int)EunmEmulsificationItem.Temperature:
                                if (item.ResultID)
                                {
                                    MixerRealTimeValueNotify.mixerRealTimeParameterNotify.Temperature = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                break;
                            case (int)EunmEmulsificationItem.Speed:
                                if (item.ResultID)
                                {
                                    MixerRealTimeValueNotify.mixerRealTimeParameterNotify.Speed = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                break;
                            case (int)EunmEmulsificationItem.Pressure:
                                if (item.ResultID)
                                {
                                    MixerRealTimeValueNotify.mixerRealTimeParameterNotify.Pressure = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                break;
                            case (int)EunmEmulsificationItem.Condition:
                                break;
                            case (int)EunmEmulsificationItem.TippingBucketTime:
                                break;
                            case (int)EunmEmulsificationItem.DownTime:
                                break;
                            case (int)EunmEmulsificationItem.UpTime:
                                break;
                            case (int)EunmEmulsificationItem.Current:
                                if (item.ResultID)
                                {
                                    MixerRealTimeValueNotify.mixerRealTimeParameterNotify.Current = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                break;
                            case (int)EunmEmulsificationItem.Power:
                                if (item.ResultID)
                                {
                                    MixerRealTimeValueNotify.mixerRealTimeParameterNotify.Power = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }
        #endregion

        /// <summary>
        /// Only the three busy flags are reset, so later calls to ProcessWrite, PCControlReset and
        /// GetProcessCompleteParameter are not turned away. Groups, handshakes, countdowns and
        /// event subscriptions are left as they are.
        /// </summary>
        public void Dispose()
        {
            isPCControlReset = true;
            isProcessCompleteParameter = true;
            isProcessWrite = true;
        }
    }
}
