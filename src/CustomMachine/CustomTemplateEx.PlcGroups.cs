/*
 * Connects a WPF control to PLC data groups and request handshakes, and handles their callbacks.
 * Each InitLoad method builds one group or handshake on a BackgroundWorker thread and attaches a
 * handler. Two read handlers copy scaled weights and boolean measuring flags into notify objects,
 * chosen by client handle. The reset and pause paths write a whole group asynchronously and encode
 * the requested bool in the request handle: TransactionID for true, TransactionID + 1 for false.
 * The write-complete handler compares the returned handle with TransactionID to decide what
 * happens next. The isPCControlReset and isPause flags let only one write of each kind be
 * outstanding at a time.
 */
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {
        #region OPC 创建/初始化

        #region 创建/初始化 称值每秒刷新
        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoadScaleValue()
        {
            // Creates the "ScaleRealValue" group on a BackgroundWorker so the caller does not wait
            // for the server to build it. This outer catch only covers setting up and starting the
            // worker, because failures inside DoWork are caught and logged there.
            try
            {
                using (BackgroundWorker bWorker = new BackgroundWorker())
                {
                    bWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            // The group is stored before DataChanged is attached. If CreateGroup
                            // throws, the handler is never attached and ISubGroupScaleValue keeps
                            // whatever it held before, so no scale values arrive through this
                            // path.
                            ISubGroupScaleValue = ISubServer.CreateGroup(IDeviceChannel, "ScaleRealValue");
                            ISubGroupScaleValue.DataChanged += ISubGroupScaleValue_DataChanged;
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    // RunWorkerCompleted runs after DoWork returns, including when DoWork's own
                    // catch has swallowed an exception.
                    bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bWorker.Dispose();
                    });
                    // RunWorkerAsync returns at once, so the group may not exist yet when this
                    // method returns. Code that reads ISubGroupScaleValue straight after calling
                    // this cannot count on it being set.
                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Copies each item's scaled value into a property chosen by its ClientHandle; handles 1 to
        /// 14 are mapped and every other handle is ignored. Unlike the measuring-flag handler, this
        /// one does not check ResultID, so every mapped item is written whatever its read result.
        /// </summary>
        private void ISubGroupScaleValue_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null batch is skipped as a whole; an empty array simply runs the loop zero
                // times.
                if (ItemValues != null)
                {
                    foreach (Item item in ItemValues)
                    {
                        // Handles 1 and 2 feed the Host scale and middle scale, 3 and 4 the Deputy
                        // pair, and 5 and 6 the Liquid pair. Handle 7 feeds the rubber machine's
                        // scale value, 8 to 10 the Host, Deputy and Liquid reweighing values, and
                        // 11 to 14 Host's four HRealTimeValue slots.
                        switch (item.ClientHandle)
                        {
                            case 1:
                                // The raw value is shifted by DecimalDigit places. For example,
                                // DecimalValue 12345 with DecimalDigit 2 gives 12345 / 100 =
                                // 123.45, which is turned into text and parsed back to decimal.
                                // Math.Pow returns a double, so the division is done in double.
                                // DecimalDigit 0 leaves the value unchanged.
                                HostRealTimeValue.ScaleValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 2:
                                HostRealTimeValue.MiddleScaleValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 3:
                                DeputyRealTimeValue.ScaleValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 4:
                                DeputyRealTimeValue.MiddleScaleValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 5:
                                LiquidRealTimeValue.ScaleValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 6:
                                LiquidRealTimeValue.MiddleScaleValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 7:
                                // Handle 7 is the only one that writes to
                                // RubberMachineParameterNotify instead of one of the three
                                // real-time value objects.
                                RubberMachineParameterNotify.ScaleValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 8:
                                // Handles 8, 9 and 10 set ReweighingValue on Host, Deputy and
                                // Liquid in that order, with the same scaling as above.
                                HostRealTimeValue.ReweighingValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 9:
                                DeputyRealTimeValue.ReweighingValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            case 10:
                                LiquidRealTimeValue.ReweighingValue = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            //主料实时值HRealTimeValue_1
                            case 11:
                                // Handles 11 to 14 map in order to HRealTimeValue_1 to
                                // HRealTimeValue_4, all on the Host object only.
                                HostRealTimeValue.HRealTimeValue_1 = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            //主料实时值HRealTimeValue_2
                            case 12:
                                HostRealTimeValue.HRealTimeValue_2 = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            //主料实时值HRealTimeValue_3
                            case 13:
                                HostRealTimeValue.HRealTimeValue_3 = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;
                            //主料实时值HRealTimeValue_4
                            case 14:
                                HostRealTimeValue.HRealTimeValue_4 = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                                break;

                            // Any handle outside 1 to 14 lands here and changes nothing.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                // Any exception, such as a failed parse, ends the whole batch. Items after the
                // failing one are not applied until their next change arrives.
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        #endregion

        #region 创建/初始化 配方计量信号
        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoadOPCMeasuringFlag()
        {
            // Follows the same worker-thread pattern as the scale group, for the
            // "MeasuringSignals" group. If CreateGroup throws, the handler is never attached and
            // no measuring flags arrive.
            try
            {
                using (BackgroundWorker bWorker = new BackgroundWorker())
                {
                    bWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            ISubGroupMeasuringFlag = ISubServer.CreateGroup(IDeviceChannel, "MeasuringSignals");
                            ISubGroupMeasuringFlag.DataChanged += ISubGroupMeasuringFlag_DataChanged;
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bWorker.Dispose();
                    });
                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }
        /// <summary>
        /// Copies boolean signals into the notify objects, but only for items whose ResultID is
        /// true; a false ResultID leaves the previous value in place. Handle 1 is the running
        /// signal, 2 to 13 are the twelve Host flags, 22 to 33 the twelve Deputy flags and 42 to 53
        /// the twelve Liquid flags. Handles 14 to 21, 34 to 41 and any others fall to the default
        /// and are dropped.
        /// </summary>
        private void ISubGroupMeasuringFlag_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    foreach (Item item in ItemValues)
                    {
                        switch (item.ClientHandle)
                        {
                            //写信号
                            case 1:
                                // Handle 1 sets two targets from one value, the device monitor's
                                // DeviceValue and the Measurement property, so after a good read
                                // both hold the same state.
                                if (item.ResultID)
                                {
                                    IMonitorDeviceRunning.DeviceValue = item.BooleanValue;
                                    MachineParametersNotify.Measurement = item.BooleanValue;
                                }
                                break;

                            /*主料内部机 12个秤量信号*/
                            case 2:
                                if (item.ResultID)
                                {
                                    // For Host the flag number is the handle minus 1: handle 2
                                    // sets NO_01 and handle 13 sets NO_12.
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_01 = item.BooleanValue;

                                }
                                break;
                            case 3:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_02 = item.BooleanValue;
                                }
                                break;
                            case 4:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_03 = item.BooleanValue;

                                }
                                break;
                            case 5:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_04 = item.BooleanValue;
                                }
                                break;
                            case 6:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_05 = item.BooleanValue;

                                }
                                break;
                            case 7:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_06 = item.BooleanValue;
                                }
                                break;
                            case 8:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_07 = item.BooleanValue;

                                }
                                break;
                            case 9:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_08 = item.BooleanValue;

                                }
                                break;
                            case 10:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_09 = item.BooleanValue;

                                }
                                break;
                            case 11:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_10 = item.BooleanValue;

                                }
                                break;
                            case 12:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_11 = item.BooleanValue;
                                }
                                break;
                            case 13:
                                if (item.ResultID)
                                {
                                    HostMeasuringFlagStateNotify.MeasuringFlag_NO_12 = item.BooleanValue;

                                }
                                break;

                            case 22:
                                if (item.ResultID)
                                {
                                    // For Deputy the offset is 21: handle 22 sets NO_01 and handle
                                    // 33 sets NO_12.
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_01 = item.BooleanValue;
                                }
                                break;
                            case 23:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_02 = item.BooleanValue;

                                }
                                break;
                            case 24:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_03 = item.BooleanValue;
                                }
                                break;
                            case 25:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_04 = item.BooleanValue;
                                }
                                break;
                            case 26:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_05 = item.BooleanValue;
                                }
                                break;
                            case 27:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_06 = item.BooleanValue;

                                }
                                break;
                            case 28:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_07 = item.BooleanValue;

                                }
                                break;
                            case 29:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_08 = item.BooleanValue;
                                }
                                break;
                            case 30:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_09 = item.BooleanValue;
                                }
                                break;
                            case 31:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_10 = item.BooleanValue;
                                }
                                break;
                            case 32:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_11 = item.BooleanValue;
                                }
                                break;
                            case 33:
                                if (item.ResultID)
                                {
                                    DeputyMeasuringFlagStateNotify.MeasuringFlag_NO_12 = item.BooleanValue;
                                }
                                break;

                            case 42:
                                if (item.ResultID)
                                {
                                    // For Liquid the offset is 41: handle 42 sets NO_01 and handle
                                    // 53 sets NO_12.
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_01 = item.BooleanValue;
                                }
                                break;
                            case 43:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_02 = item.BooleanValue;

                                }
                                break;
                            case 44:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_03 = item.BooleanValue;
                                }
                                break;
                            case 45:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_04 = item.BooleanValue;
                                }
                                break;
                            case 46:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_05 = item.BooleanValue;
                                }
                                break;
                            case 47:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_06 = item.BooleanValue;

                                }
                                break;
                            case 48:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_07 = item.BooleanValue;
                                }
                                break;
                            case 49:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_08 = item.BooleanValue;
                                }
                                break;
                            case 50:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_09 = item.BooleanValue;

                                }
                                break;
                            case 51:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_10 = item.BooleanValue;

                                }
                                break;
                            case 52:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_11 = item.BooleanValue;

                                }
                                break;
                            case 53:
                                if (item.ResultID)
                                {
                                    LiquidMeasuringFlagStateNotify.MeasuringFlag_NO_12 = item.BooleanValue;
                                }
                                break;

                            // Handles in the gaps between the three blocks reach this branch and
                            // are ignored.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                // An exception ends the batch, so flags later in the array keep their earlier
                // values until they change again.
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }
        #endregion

        #region 创建/初始化 PC复归
        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoadPCControlReset()
        {
            // Builds everything the reset path needs, then issues the startup reset from the
            // worker thread. The write-complete handler is attached before any write is made. The
            // countdown exists before PCControlReset calls its Start. Both handshakes are created
            // before a completion can call SystemReset or MeteringStop, whose null checks would
            // otherwise skip the handshake.
            try
            {
                using (BackgroundWorker bWorker = new BackgroundWorker())
                {
                    bWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            ISubGroupPCControlReset = ISubServer.CreateGroup(IDeviceChannel, "PCControlReset");
                            ISubGroupPCControlReset.AsyncWriteComplete += ISubGroupPCControlReset_AsyncWriteComplete;

                            // The countdown is constructed with 90. Its TimeElapsedComplete
                            // handler retries the reset and reads element 0 of its arguments as
                            // the bool to retry with.
                            DountdownPCControlReset = new Dountdown(90);
                            DountdownPCControlReset.TimeElapsedComplete += DountdownPCControlReset_TimeElapsedComplete;

                            // Each handshake's DeviceActionComplete is wired here, so the matching
                            // completion handler runs when SystemReset or MeteringStop later calls
                            // DeviceAction.
                            IPCRequestHandshakeSystemReset = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "SystemReset");
                            IPCRequestHandshakeSystemReset.DeviceActionComplete += IPCRequestHandshakeSystemReset_DeviceActionComplete;

                            IPCRequestHandshakeMeteringStop = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "MeteringStop");
                            IPCRequestHandshakeMeteringStop.DeviceActionComplete += IPCRequestHandshakeMeteringStop_DeviceActionComplete;

                            //开机复归
                            PCControlReset(true);
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bWorker.Dispose();
                    });
                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Zeroes the PCControlReset group on the PLC and, once the write completes, moves on to a
        /// handshake: true leads to SystemReset and false to MeteringStop. The bool is not written
        /// to the PLC; it only selects the request handle, TransactionID or TransactionID + 1,
        /// which the completion handler reads back. It is public, and the completion and timeout
        /// handlers also call it again to retry with the same value.
        /// </summary>
        public void PCControlReset(bool value)
        {
            try
            {
                // The queues, the work-order list and the current process config are cleared
                // before the busy check. A call made while a reset write is still outstanding
                // therefore still empties them, even though it issues no second write.
                CallSelectQueue.Clear();
                FeedingSelectQueue.Clear();
                RubberFeedingQueue.Clear();
                listWorkOrders.Clear();
                // Every retry from the completion or timeout handler runs this clearing again, so
                // items queued between retries are also dropped.
                MixerRealTimeValueNotify.CurrentProcessConfig.Dispose();

                // isPCControlReset true means no reset write is outstanding. When it is false, a
                // write is outstanding and this call only logs and returns.
                if (!isPCControlReset)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(@"复归过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);
                    return;
                }

                // The write runs on its own task, so the caller returns at once, whether it is the
                // startup worker or a PLC callback retrying.
                System.Threading.Tasks.Task taskResetPC = new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        // Each log entry builds a new ArrayList in the shared arrLog field and
                        // passes it to WriteReadmeLog. Every method in this file reassigns that
                        // field, including code running on task threads.
                        arrLog = new ArrayList();
                        arrLog.Add(@"开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        // The flag is cleared before the write is issued, so a completion that
                        // arrives early raises it again. If anything below throws, the catch
                        // raises it again so later resets are not locked out.
                        isPCControlReset = false;
                        //启动复归超时时间
                        DountdownPCControlReset.Start(value);


                        // The countdown started just above is armed before the write. A write that
                        // never completes still ends in the timeout handler, which retries with
                        // the same value.
                        ISubGroupPCControlReset.ResetDeviceGroupValue();                                    //重置点位集合的状态
                        // Every item in the group is set to the string "0" whatever value was
                        // passed, so the same payload is written for a system reset and for a
                        // metering stop.
                        ISubGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = "0");       //写操作清零

                        //异步写入PLC
                        ISubGroupPCControlReset.AsyncWrite(ISubGroupPCControlReset.DeviceGroup.ListItems.ToArray(),
                            value ? ISubGroupPCControlReset.DeviceGroup.TransactionID : ISubGroupPCControlReset.DeviceGroup.TransactionID + 1);

                        // This only means the write was passed to AsyncWrite; the outcome arrives
                        // later through AsyncWriteComplete or the countdown. For example, with
                        // TransactionID 100, PCControlReset(true) sends handle 100 and
                        // PCControlReset(false) sends 101.
                        arrLog = new ArrayList();
                        arrLog.Add(@"复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);
                    }
                    catch (Exception er)
                    {
                        // Setting the flag back to true lets a later call start a new reset when
                        // this write could not be issued. If the failure happened after the
                        // countdown was started, its timeout still fires and retries.
                        isPCControlReset = true;
                        Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                    }
                });
                taskResetPC.Start();
            }
            catch (Exception er)
            {
                // This catch covers the clearing steps and creating and starting the task; it
                // reopens the flag in case it was false.
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Stops the countdown first so the timeout does not retry a write that has already
        /// answered. It then reopens the busy flag before any retry below, which PCControlReset's
        /// check would otherwise refuse.
        /// </summary>
        private void ISubGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                DountdownPCControlReset.Stop();
                isPCControlReset = true;
                int requestHandleIntParse;
                // If the handle text is not an integer, TryParse leaves 0. A null requestHandle
                // throws here after the countdown has been stopped and the flag reopened, and the
                // catch only logs it.
                int.TryParse(requestHandle.ToString(), out requestHandleIntParse);
                // Success means a non-null array in which no item has a false ResultID; an empty
                // array counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    // A handle equal to TransactionID means the reset was called with true. For
                    // example, with TransactionID 100, handle 100 goes to SystemReset and handle
                    // 101 goes to MeteringStop. Any other handle, including 0 from a failed parse,
                    // takes the MeteringStop branch.
                    if (requestHandleIntParse == ISubGroupPCControlReset.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(@"启动系统复归");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        SystemReset();
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(@"启动计量停止");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        MeteringStop();
                    }

                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(@"PC复归初始化所有点位 失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);
                    // On failure the same mapping picks the retry: a handle equal to TransactionID
                    // retries with true and any other handle with false. Retries repeat for as
                    // long as completions keep reporting failure.
                    if (requestHandleIntParse == ISubGroupPCControlReset.DeviceGroup.TransactionID)
                    {
                        PCControlReset(true);
                    }
                    else
                    {
                        PCControlReset(false);
                    }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }
        /// <summary>
        /// 复归超时
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownPCControlReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            // Runs when the countdown finishes before a write completion has stopped it. The flag
            // is reopened first so the retry below passes PCControlReset's busy check.
            try
            {
                isPCControlReset = true;
                arrLog = new ArrayList();
                arrLog.Add(@"PC复归初始化所有点位 失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                // The retry needs the bool that was passed to Start. With null or empty arguments
                // only the timeout is logged and nothing is written again. If element 0 is not a
                // bool, the cast throws into the catch.
                if (ActionEventArgs != null && ActionEventArgs.Count() > 0)
                {
                    //重新发起复归请求
                    PCControlReset((bool)ActionEventArgs[0]);
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// 启动复归
        /// </summary>
        private void SystemReset()
        {
            // Runs the system-reset handshake on its own task, so the write-complete callback that
            // calls this returns without waiting for the PLC. A null handshake means creation
            // failed at startup, and the step is skipped without a log entry.
            try
            {
                if (IPCRequestHandshakeSystemReset != null)
                {
                    // The task's own catch logs a failing DeviceAction. In that case no completion
                    // arrives, and OnSystemReset(true) is not raised for this attempt.
                    System.Threading.Tasks.Task taskReset = new System.Threading.Tasks.Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(@"PC 启动复归");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                            /*发起系统复归交握*/
                            IPCRequestHandshakeSystemReset.DeviceAction();
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    taskReset.Start();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Completion of the system-reset handshake. UpdateWorkOrderResetState runs before
        /// OnSystemReset(true), so anything OnSystemReset starts comes after that update. If the
        /// update throws, OnSystemReset is not called.
        /// </summary>
        protected void IPCRequestHandshakeSystemReset_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(@"PC 复归完成 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                UpdateWorkOrderResetState();
                OnSystemReset(true);
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// 启动计量停止
        /// </summary>
        private void MeteringStop()
        {
            // Same task pattern as SystemReset, for the metering-stop handshake. A null handshake
            // skips the step without a log entry.
            try
            {
                if (IPCRequestHandshakeMeteringStop != null)
                {
                    System.Threading.Tasks.Task taskMeteringStop = new System.Threading.Tasks.Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(@"PC 交握停止交握开始");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                            IPCRequestHandshakeMeteringStop.DeviceAction();
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    taskMeteringStop.Start();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Unlike the system-reset completion, this one does not call UpdateWorkOrderResetState. It
        /// passes false, so OnSystemReset can tell the two completions apart.
        /// </summary>
        private void IPCRequestHandshakeMeteringStop_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(@"PC 交握停止交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                OnSystemReset(false);
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }
        #endregion

        #region 小料放料启动交握 PC请求
        /// <summary>
        /// Creates the "SmallDischarge" PC-request handshake in the background and attaches the
        /// virtual completion handler below. If creation throws, the field keeps its earlier value
        /// and nothing is attached.
        /// </summary>
        private void InitLoadPCSmallDisChangeStart()
        {
            try
            {
                using (BackgroundWorker bWorker = new BackgroundWorker())
                {
                    bWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            IPCRequestHandshakeSmallDischangeStart = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "SmallDischarge");
                            IPCRequestHandshakeSmallDischangeStart.DeviceActionComplete += IPCRequestHandshakeSmallDischangeStart_DeviceActionComplete;
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bWorker.Dispose();
                    });
                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Empty here. Because it is protected virtual, a derived control can override it, and the
        /// subscription made at startup then calls the override.
        /// </summary>
        protected virtual void IPCRequestHandshakeSmallDischangeStart_DeviceActionComplete(object ActionEventArgs)
        {

        }

        #endregion

        #region 暂停信号写入
        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoadPause()
        {
            // Creates the "PCControlPause" group and attaches its write-complete handler, which
            // reopens isPause and sets MState. If Pause runs before the group exists, its task
            // throws, and the catch logs the exception and reopens isPause.
            try
            {
                using (BackgroundWorker bWorker = new BackgroundWorker())
                {
                    bWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            ISubGroupPause = ISubServer.CreateGroup(IDeviceChannel, "PCControlPause");
                            ISubGroupPause.AsyncWriteComplete += ISubGroupPause_AsyncWriteComplete;
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bWorker.Dispose();
                    });
                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Writes "1" to every item of the pause group for true and "0" for false. The request
        /// handle is TransactionID or TransactionID + 1, so the completion knows which value was
        /// sent. While a pause write is outstanding, further calls only log and return, so a second
        /// request made in the meantime is dropped, not queued.
        /// </summary>
        public void Pause(bool value)
        {
            try
            {
                if (!isPause)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(@"暂停值写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);
                    return;
                }
                System.Threading.Tasks.Task taskPause = new System.Threading.Tasks.Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($@"PC 开始写入暂停值{value}");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        // The flag is cleared before the write. No countdown is armed for this
                        // write, so the write-complete handler, or the catch below on an
                        // exception, is what sets isPause back to true.
                        isPause = false;
                        // For example, Pause(true) with TransactionID 7 writes "1" to each item
                        // under handle 7, and Pause(false) writes "0" under handle 8.
                        ISubGroupPause.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                        //发送OPC 指令
                        ISubGroupPause.AsyncWrite(ISubGroupPause.DeviceGroup.ListItems.ToArray(),
                            value ? ISubGroupPause.DeviceGroup.TransactionID : ISubGroupPause.DeviceGroup.TransactionID + 1);

                        // This is logged as soon as AsyncWrite returns; MState changes only when
                        // the completion arrives.
                        arrLog = new ArrayList();
                        arrLog.Add($@"PC 写入暂停值{value}结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                    }
                    catch (Exception er)
                    {
                        isPause = true;
                        Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                    }
                });
                taskPause.Start();
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }

        /// <summary>
        /// Reopens isPause before branching, so the retry calls below pass Pause's busy check.
        /// </summary>
        private void ISubGroupPause_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                //允许再次写入
                isPause = true;
                int requestHandleIntParse;
                // If the handle text does not parse, TryParse leaves 0, which then matches only
                // when TransactionID is 0. A null requestHandle throws here, and the catch only
                // logs it.
                int.TryParse(requestHandle.ToString(), out requestHandleIntParse);
                // Success uses the same test as the reset group: a non-null array with no false
                // ResultID. MState changes only on success; on failure it keeps its previous value
                // while the write is retried.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {

                    // A handle equal to TransactionID means "1" was written, so the state becomes
                    // Pause. Any other handle, including 0 from a failed parse, sets RUNNING.
                    if (requestHandleIntParse == ISubGroupPause.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(@"PC 暂停 True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        MState = Common.SystemManage.SystemEnum.RunningState.Pause;
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(@"PC 暂停 False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        MState = Common.SystemManage.SystemEnum.RunningState.RUNNING;
                    }

                }
                else
                {
                    // On failure, the write is retried with the value recovered from the handle.
                    // Retries continue while completions report failure, because this path has no
                    // countdown and no retry count.
                    if (requestHandleIntParse == ISubGroupPause.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(@"PC 暂停 True 失败,重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        Pause(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(@"PC 暂停 False 失败,重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PCControlReset);

                        Pause(false);
                    }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }
        #endregion

        #region 自动手动信号写入
        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoadAuto_Maual()
        {
            // Creates the "PCControlAuto_Manual" group in the background and attaches
            // ISubGroupAuto_Manual_AsyncWriteComplete. As with the other init methods, a failure
            // is only logged and the group field keeps its earlier value.
            try
            {
                using (BackgroundWorker bWorker = new BackgroundWorker())
                {
                    bWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            ISubGroupAuto_Manual = ISubServer.CreateGroup(IDeviceChannel, "PCControlAuto_Manual");
                            ISubGroupAuto_Manual.AsyncWriteComplete += ISubGroupAuto_Manual_AsyncWriteComplete;
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
                        }
                    });
                    bWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bWorker.Dispose();
                    });
                    bWorker.RunWorkerAsync();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.WriteScreenLog);
            }
        }
        
        #endregion


        #endregion
    }
}
