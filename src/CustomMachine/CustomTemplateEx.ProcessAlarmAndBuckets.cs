/*
 * Drives a work order's process steps to completion and, when fool-proofing is on, sets up the
 * device groups, countdowns and barcode scanner that guard material-bucket loading. Finishing a
 * step marks the Running step Complete, then either advances to the next step or ends the batch
 * once every step is Complete. Bucket setup creates named device groups on background workers and
 * keeps per-tank TankNotify objects, found by reflection under names like TankNotify_N1_05,
 * updated with stock, low-level and lock state. PC alarm writes use isPCAlarm as a busy gate and a
 * countdown as a timeout, retrying after a failed or timed-out write. Each barcode scanner event
 * becomes a list handed to WirteBarcodeCodeScanning.
 */
using AutoScale.Model;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using MQTTnet;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using LogType = Common.Log.LogType;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {
        #region Event


        /// <summary>
        /// 步骤完成
        /// </summary>
        protected void OnUpdateProcessStateAndNextProcess()
        {
            // The order matters: the step is marked Complete before the end check, or the step
            // just finished would still count as unfinished. If steps remain,
            // UpdateCurrentProcessStep runs, and OnMixerProcessRunComplete follows only when it
            // returns true. Because CurrentProcessIsEnd returns false for a null or empty step
            // list, such a work order goes to UpdateCurrentProcessStep rather than
            // OnProcessBatchEnd.
            try
            {
                // 当前步骤完成
                UpdateCurrentProcessComplete();

                // 当前工艺单所有的步骤状态更改为完成，表示工艺单完成
                if (CurrentProcessIsEnd() == false)
                {
                    // 执行下一个步骤
                    if (UpdateCurrentProcessStep() == true)
                    {
                        // 上料完成监听
                        OnMixerProcessRunComplete();
                    }
                }
                else
                {
                    // 工艺单结束
                    OnProcessBatchEnd();
                }
            }
            catch (Exception ex)
            {
                // Any exception in this chain is logged and swallowed, so the batch neither
                // advances nor ends on that call.
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 更新当前步骤完成
        /// </summary>
        protected virtual bool UpdateCurrentProcessComplete()
        {
            bool isOK = false;
            try
            {
                // Only the first step in Running state is closed. If no step is Running, the list
                // is left unchanged but the method still returns true, so true means only that the
                // work order has steps. A null CurrentProcessWorkOrder throws and yields false.
                if (CurrentProcessWorkOrder.listProcessConfigModels != null && CurrentProcessWorkOrder.listProcessConfigModels.Count > 0)
                {
                    // 当前步骤
                    ProcessConfigModel processConfigModel = CurrentProcessWorkOrder.listProcessConfigModels
                            .Where(ps => ps.ProcessStepState == ProcessStepStateEnum.Running).FirstOrDefault();
                    if (processConfigModel != null)
                    {
                        processConfigModel.ProcessStepState = ProcessStepStateEnum.Complete;
                    }
                    isOK = true;
                }
                else
                {
                    isOK = false;
                }

                // ShowProcess runs after both branches, so it is reached even for a null or empty
                // step list; it is skipped only when an exception occurs before it.
                ShowProcess();
            }
            catch (Exception ex)
            {
                isOK = false;
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
            return isOK;
        }

        /// <summary>
        /// 判断当前工艺单是否处理完成
        /// </summary>
        /// <returns></returns>
        protected bool CurrentProcessIsEnd()
        {
            bool isEnd = false;
            try
            {
                // True only when the list has at least one step and no step is in a state other
                // than Complete. Example: states Complete, Complete, Running leave one unfinished
                // step, so the result is false; three Complete steps give a count of 0 and true. A
                // null or empty list, or an exception, gives false.
                if (CurrentProcessWorkOrder.listProcessConfigModels != null && CurrentProcessWorkOrder.listProcessConfigModels.Count > 0)
                {
                    IEnumerable<ProcessConfigModel> unfinishedSteps = CurrentProcessWorkOrder.listProcessConfigModels
                        .Where(ps => ps.ProcessStepState != ProcessStepStateEnum.Complete);
                    if (unfinishedSteps != null)
                    {
                        if (CurrentProcessWorkOrder.listProcessConfigModels
                            .Where(ps => ps.ProcessStepState != ProcessStepStateEnum.Complete).Count() == 0)
                        {
                            isEnd = true;
                        }
                        else
                        {
                            isEnd = false;
                        }
                    }
                    else
                    {
                        isEnd = false;
                    }
                }
                else
                {
                    isEnd = false;
                }
            }
            catch (Exception ex)
            {
                isEnd = false;
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
            return isEnd;
        }

        /// <summary>
        /// 当前出料步骤是否完成
        /// </summary>
        protected bool DischargeProcessComplete()
        {
            try
            {
                // Any step still UnExecuted with Type 22 or 23 means discharge is not done,
                // whatever the other steps hold.
                if (CurrentProcessWorkOrder.listProcessConfigModels.Where(ps => ps.ProcessStepState == ProcessStepStateEnum.UnExecuted && (ps.Type == 22 || ps.Type == 23)).Count() > 0)
                {
                    return false;
                }
                // Otherwise the answer rests on the last Complete step in list order, which must
                // have Type 23 or less. Example: steps Type 10 Complete, Type 22 Complete, Type 30
                // UnExecuted have no pending 22/23 step, and the last Complete step is 22, so the
                // result is true. With no Complete step at all the result is false.
                if (CurrentProcessWorkOrder.listProcessConfigModels.Where(ps => ps.ProcessStepState == ProcessStepStateEnum.Complete).Count() > 0)
                {
                    if (CurrentProcessWorkOrder.listProcessConfigModels.Where(ps => ps.ProcessStepState == ProcessStepStateEnum.Complete).LastOrDefault().Type <= 23)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                // A null list or work order lands here and reads as not complete.
                return false;
            }
        }

        /// <summary>
        /// Empty in this class; a derived class may override it to add behavior.
        /// </summary>
        protected virtual void ShowHighMixerSpeed()
        {
        }


        #endregion







        #region 用料单扫描条码

        /// <summary>
        /// 初始化防呆条码扫描
        /// </summary>
        private void InitLoadBarcodeScan()
        {
            // Does nothing unless SystemSetting.FoolProofing is set. Each Init call below only
            // queues a BackgroundWorker and returns. The PC alarm, bucket and scanner groups may
            // therefore be created in any order and may not exist yet when this method returns.
            // The stock read is queued the same way.
            try
            {
                if (SystemSetting.FoolProofing)
                {
                    // 加载PC报警
                    InitLoadPCAlarm();

                    // 装载料桶
                    InitLoadMaterialBuckets();

                    // 扫描条码
                    InitLoadBarcodeCodeScanning();

                    //条码扫描
                    InitBarcodeScan();

                    // 获取原料桶库存
                    GetMaterialBucketsStock(true);

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 获取原料桶库存
        /// </summary>
        public void GetMaterialBucketsStock(bool isInitLoad = false)
        {
            // Reads every tank row with its quantity on a background worker and copies the values
            // into the matching TankNotify properties of TanksRealTime. The method returns before
            // any value is applied.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            DataTable dt = bTanksConfig.GetTanksAndQty();
                            foreach (DataRow dr in dt.Rows)
                            {
                                // The tank name prefix defaults to N1. A row whose channel maps to
                                // scale type letter "L" (any case) uses N3 instead. ChannelType 1
                                // checks the first ScaleType entry and 2 checks the second; any
                                // other value keeps 1.
                                int index = 1;

                                // 通道状态
                                if (Convert.ToInt32(dr["ChannelType"].ToString()) == 1)
                                {
                                    if (SystemSetting.ScaleType[0].ToString().ToUpper() == "L") index = 3;
                                }
                                else if (Convert.ToInt32(dr["ChannelType"].ToString()) == 2)
                                {
                                    if (SystemSetting.ScaleType[1].ToString().ToUpper() == "L") index = 3;
                                }
                                Type tanksType = TanksRealTime.GetType();
                                // Example: ChannelType 2 with second scale type "l" and
                                // PlcBucketNo 4 gives index 3 and "TankNotify_N3_04". PlcBucketNo
                                // 12 on channel 1 with a non-L type gives "TankNotify_N1_12".
                                string tankName = string.Format("TankNotify_N{0:0}_{1:00}", index, Convert.ToInt32(dr["PlcBucketNo"].ToString()));

                                // A property must match both the exact name and the declared type
                                // name TankNotify; rows with no such property are skipped
                                // silently.
                                var propertyInfo = tanksType.GetProperties().FirstOrDefault(x => x.Name == tankName);
                                if (propertyInfo != null && propertyInfo.PropertyType.Name == "TankNotify")
                                {
                                    TankNotify tankNotify = (TankNotify)propertyInfo.GetValue(TanksRealTime, null);
                                    // Qty is parsed as a double and stored back as text, so
                                    // "12.50" is kept as "12.5".
                                    tankNotify.BucketStock = Double.Parse(dr["Qty"].ToString()).ToString();
                                    // Only a quantity strictly below the gauge counts as low. With
                                    // BucketLowGaugeValue 10, Qty 9.5 sets LowLevel and Qty 10
                                    // clears it.
                                    if (SystemSetting.BucketLowGaugeValue > Double.Parse(dr["Qty"].ToString()))
                                    {
                                        tankNotify.LowLevel = true;
                                    }
                                    else
                                    {
                                        tankNotify.LowLevel = false;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The first failing row ends the loop, so later rows keep their old
                            // values. These errors are logged as DBLog rather than ExecptionLog.
                            Log.GetIns().WriteErrorLog(ex, LogType.DBLog);
                        }
                    };
                    bw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        bw.Dispose();
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 初始化加载PC报警
        /// </summary>
        private void InitLoadPCAlarm()
        {
            // Creates the PCAlarm device group and its timeout countdown on a background worker.
            // OnS_WritePCAlarm uses both without a null check. A write made before this work
            // finishes therefore throws inside its task, where the catch reopens isPCAlarm.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // PC报警
                            ISubGroupPCAlarm = this.ISubServer.CreateGroup(this.IDeviceChannel, "PCAlarm");
                            // A write result arrives through ISubGroupPCAlarm_AsyncWriteComplete,
                            // which stops the countdown; if no result comes first,
                            // DountdownPCAlarm_TimeElapsedComplete fires instead. Both handlers
                            // set isPCAlarm back to true.
                            ISubGroupPCAlarm.AsyncWriteComplete += ISubGroupPCAlarm_AsyncWriteComplete;
                            DountdownPCAlarm = new Dountdown(90);
                            DountdownPCAlarm.TimeElapsedComplete += DountdownPCAlarm_TimeElapsedComplete;
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
                        }
                    };

                    bw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        bw.Dispose();
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 写PC报警点位
        /// </summary>
        /// <param name="value"></param>
        public void OnS_WritePCAlarm(bool value)
        {
            try
            {
                // isPCAlarm acts as a ready gate: it is false while a write is in flight and set
                // true again by the write-complete handler, the timeout handler or an exception. A
                // call made while it is false is only logged and dropped, not queued.
                if (isPCAlarm == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写PC报警过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog);
                    return;
                }

                // The write runs on its own task, so this method returns before the gate is closed
                // or anything is written.
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始写PC报警点位");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog);

                        // 设置为false
                        isPCAlarm = false;
                        // 启动新定时器
                        DountdownPCAlarm.Start(value);

                        // 重置监听组值
                        ISubGroupPCAlarm.ResetDeviceGroupValue();
                        // After the group's values are reset, only items named "1" are set, to 1
                        // for true and 0 for false, and then the whole item array is written. The
                        // request is tagged with TransactionID for true and TransactionID + 1 for
                        // false; the completion handler uses this tag to decide which value to
                        // retry.
                        ISubGroupPCAlarm.DeviceGroup.ListItems.Where(w => w.Name == "1").ToList().ForEach(v => v.Value = value ? 1 : 0);

                        // 异步写入监听组
                        ISubGroupPCAlarm.AsyncWrite(ISubGroupPCAlarm.DeviceGroup.ListItems.ToArray(), value ? ISubGroupPCAlarm.DeviceGroup.TransactionID : (ISubGroupPCAlarm.DeviceGroup.TransactionID + 1));

                        arrLog = new ArrayList();
                        arrLog.Add("开始写PC报警点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog);
                    }
                    catch (Exception ex)
                    {
                        // A failure inside the task reopens the gate so later calls are not
                        // blocked.
                        isPCAlarm = true;
                        Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                isPCAlarm = true;
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        private void ISubGroupPCAlarm_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The countdown is stopped and the gate reopened before the result is checked, so
                // both success and failure allow the next write.
                DountdownPCAlarm.Stop();
                // 启动完成
                isPCAlarm = true;
                int transaction;
                // The request handle carries the tag chosen by OnS_WritePCAlarm; a handle that
                // does not parse leaves transaction at 0.
                int.TryParse(requestHandle.ToString(), out transaction);
                // Success needs a non-null array in which every item's ResultID is true; an empty
                // array also counts as success.
                if (ItemValues != null && ItemValues.Where(v => !(v.ResultID)).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写PC报警点位成功");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写PC报警点位失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog);

                    // A failed write is retried with the value decoded from the tag. Example: with
                    // TransactionID 7, a true write was sent as 7 and a false one as 8, so handle
                    // 7 retries true and handle 8 retries false. An unparsable handle gives 0,
                    // which retries false unless TransactionID is 0.
                    if (transaction == ISubGroupPCAlarm.DeviceGroup.TransactionID)
                    {
                        OnS_WritePCAlarm(true);
                    }
                    else
                    {
                        OnS_WritePCAlarm(false);
                    }
                }

            }
            catch (System.Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        private void DountdownPCAlarm_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // On timeout the gate is reopened first so that the retry below passes the
                // isPCAlarm check.
                isPCAlarm = true;
                arrLog = new ArrayList();
                arrLog.Add("写PC报警点位点位 失败,超时");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog);

                // The retry expects the first argument to be the bool that was passed to
                // DountdownPCAlarm.Start. With no arguments, nothing is retried.
                if (ActionEventArgs != null && ActionEventArgs.Count() > 0)
                {
                    OnS_WritePCAlarm((bool)ActionEventArgs[0]);
                }

            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 初始化加载料桶
        /// </summary>
        private void InitLoadMaterialBuckets()
        {
            // Creates, on a background worker, the BSMaterialBuckets device group, whose changes
            // feed ISubGroupMaterialBuckets_DataChanged, and the bucket-cover countdown. Until
            // this finishes, DountdownBucketCoverClosed is null and
            // TanksRealTime_BucketCoverClosed does nothing.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // 料桶监控组
                            ISubGroupBSMaterialBuckets = this.ISubServer.CreateGroup(this.IDeviceChannel, "BSMaterialBuckets");
                            ISubGroupBSMaterialBuckets.DataChanged += ISubGroupMaterialBuckets_DataChanged;
                            DountdownBucketCoverClosed = new Dountdown(1);
                            DountdownBucketCoverClosed.TimeElapsedComplete += DountdownBucketCoverClosed_TimeElapsedComplete;
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
                        }
                    };

                    bw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        bw.Dispose();
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 料桶发生变化
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupMaterialBuckets_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    foreach (var item in ItemValues)
                    {
                        // Each changed item is routed by its client handle. Handles 101–112 set
                        // BucketLock on channel 1 tanks 1–12, and 301–308 on channel 3 tanks 1–8.
                        // Example: handle 305 maps to "TankNotify_N3_05". Handles outside both
                        // ranges are ignored.
                        switch (item.ClientHandle)
                        {
                            case int n when (n >= 101 && n <= 112):
                                {
                                    // The lookup returns null when TanksRealTime has no such
                                    // property, and the item is then skipped.
                                    TankNotify tankNotify = OnS_GetTankRealTime(1, item.ClientHandle - 100);
                                    if (tankNotify != null)
                                    {
                                        tankNotify.BucketLock = item.BooleanValue;
                                    }
                                }
                                break;
                            case int n when (n >= 301 && n <= 308):
                                {
                                    TankNotify tankNotify = OnS_GetTankRealTime(3, item.ClientHandle - 300);
                                    if (tankNotify != null)
                                    {
                                        tankNotify.BucketLock = item.BooleanValue;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 原料桶桶盖关闭
        /// </summary>
        /// <param name="ChannelType"></param>
        /// <param name="BucketNO"></param>
        /// <param name="obj"></param>
        private void TanksRealTime_BucketCoverClosed(int ChannelType, int BucketNO, object obj)
        {
            try
            {
                // Each cover-closed event restarts the countdown once InitLoadMaterialBuckets has
                // created it; before that, the event is ignored without logging.
                if (DountdownBucketCoverClosed != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("原料桶桶盖关闭 倒计时 2s");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog, bsLogName);

                    DountdownBucketCoverClosed.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 桶盖倒计时完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownBucketCoverClosed_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // When the countdown ends, one entry with ChannelType 0 and BucketNo 0 is written
                // with flag true, the same payload the OK timer sends.
                List<BarcodeScanningModel> list = new List<BarcodeScanningModel>();
                BarcodeScanningModel barcodeScanningModel = new BarcodeScanningModel()
                {
                    ChannelType = 0,
                    BucketNo = 0
                };
                list.Add(barcodeScanningModel);
                WirteBarcodeCodeScanning(list, true);
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        ///  得到管道状态
        /// </summary>
        /// <param name="ChannelType"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        protected TankNotify OnS_GetTankRealTime(int ChannelType, int Index)
        {
            TankNotify tankNotify = null;
            try
            {
                // Uses the same name scheme as GetMaterialBucketsStock, but takes ChannelType
                // directly as the N number: (1, 7) looks up "TankNotify_N1_07". Returns null when
                // no property matches or its type is not named TankNotify, and the callers in this
                // class check for that.
                Type tanksType = TanksRealTime.GetType();
                var propertyInfo = tanksType.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_N{0:0}_{1:00}", ChannelType, Index));
                if (propertyInfo != null && propertyInfo.PropertyType.Name == "TankNotify")
                {
                    tankNotify = (TankNotify)propertyInfo.GetValue(TanksRealTime, null);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
            return tankNotify;
        }

        /// <summary>
        /// 初始化加载条码扫描
        /// </summary>
        private void InitBarcodeScan()
        {
            // Builds the BarcodeScanning object over TanksRealTime and SystemSetting on a
            // background worker and hooks its five events. Each handler below turns its event into
            // a list for WirteBarcodeCodeScanning.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            BarcodeScanning = new Melvirix.AutoWeighingSystem.Business.CustomScale.BarcodeScanning(TanksRealTime, SystemSetting);
                            BarcodeScanning.AddBarcodeComplete += BarcodeScanning_AddBarcodeComplete;
                            BarcodeScanning.ScanBarcodeErrorComplete += BarcodeScanning_ScanBarcodeErrorComplete;
                            BarcodeScanning.ScanBarcodeOKComplete += BarcodeScanning_ScanBarcodeOKComplete;
                            BarcodeScanning.ScanBarcodeErrorTimerEnd += BarcodeScanning_ScanBarcodeErrorTimerEnd;
                            BarcodeScanning.ScanBarcodeOKTimerEnd += BarcodeScanning_ScanBarcodeOKTimerEnd;
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
                        }
                    };

                    bw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        bw.Dispose();
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 写入桶成功
        /// </summary>
        /// <param name="ChannelType"></param>
        /// <param name="BucketNO"></param>
        /// <param name="obj"></param>
        private void BarcodeScanning_AddBarcodeComplete(int ChannelType, int BucketNO, object obj)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("管道{0},料桶{1}入料成功", ChannelType, BucketNO));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog, bsLogName);

                // After the channel and bucket are logged, that pair is written with flag false.
                // The stock read is then queued again so the tank's BucketStock and LowLevel
                // reflect the new quantity.
                List<BarcodeScanningModel> list = new List<BarcodeScanningModel>();
                BarcodeScanningModel barcodeScanningModel = new BarcodeScanningModel()
                {
                    ChannelType = ChannelType,
                    BucketNo = BucketNO
                };
                list.Add(barcodeScanningModel);
                WirteBarcodeCodeScanning(list, false);
                GetMaterialBucketsStock();
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 条码扫描失败
        /// </summary>
        /// <param name="ErrorNo"></param>
        /// <param name="obj"></param>
        private void BarcodeScanning_ScanBarcodeErrorComplete(int ErrorNo, object obj)
        {
            try
            {
                // The error number travels in BucketNo with ChannelType 0 and is written with flag
                // false; the error timer later sends 0/0, also with false.
                List<BarcodeScanningModel> list = new List<BarcodeScanningModel>();
                BarcodeScanningModel barcodeScanningModel = new BarcodeScanningModel()
                {
                    ChannelType = 0,
                    BucketNo = ErrorNo
                };
                list.Add(barcodeScanningModel);


                arrLog = new ArrayList();
                arrLog.Add(string.Format("扫描完成错误编号{0}", ErrorNo));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog, bsLogName);
                WirteBarcodeCodeScanning(list, false);


            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 条码写入成功
        /// </summary>
        /// <param name="BarcodeScanningModelList"></param>
        /// <param name="obj"></param>
        private void BarcodeScanning_ScanBarcodeOKComplete(List<BarcodeScanningModel> BarcodeScanningModelList, object obj)
        {
            try
            {
                arrLog = new ArrayList();
                // Only the first entry's ChannelType is logged, next to every BucketNo joined by
                // commas, for example channel 1 with buckets 3,5. An empty list makes
                // FirstOrDefault return null, so the logging throws and nothing is written.
                arrLog.Add(string.Format("扫描完成写入管道号{0}和桶号{1}", BarcodeScanningModelList.FirstOrDefault().ChannelType,
                    string.Join(",", BarcodeScanningModelList.Select(s => s.BucketNo.ToString()).ToArray())));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.FunLog, bsLogName);
                // The whole list goes out in one call with flag true.
                WirteBarcodeCodeScanning(BarcodeScanningModelList, true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        /// 条码扫描NG定时完成
        /// </summary>
        /// <param name="obj"></param>
        private void BarcodeScanning_ScanBarcodeErrorTimerEnd(object obj)
        {
            try
            {
                // Sends 0/0 with flag false, the same flag the error event uses.
                List<BarcodeScanningModel> list = new List<BarcodeScanningModel>();
                BarcodeScanningModel barcodeScanningModel = new BarcodeScanningModel()
                {
                    ChannelType = 0,
                    BucketNo = 0
                };
                list.Add(barcodeScanningModel);
                WirteBarcodeCodeScanning(list, false);
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }
        /// <summary>
        /// 条码扫描OK完成
        /// </summary>
        /// <param name="obj"></param>
        private void BarcodeScanning_ScanBarcodeOKTimerEnd(object obj)
        {
            try
            {
                // Sends 0/0 with flag true, matching the flag of the OK event.
                List<BarcodeScanningModel> list = new List<BarcodeScanningModel>();
                BarcodeScanningModel barcodeScanningModel = new BarcodeScanningModel()
                {
                    ChannelType = 0,
                    BucketNo = 0
                };
                list.Add(barcodeScanningModel);
                WirteBarcodeCodeScanning(list, true);
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }

        /// <summary>
        ///  初始化加载条码扫描器
        /// </summary>
        private void InitLoadBarcodeCodeScanning()
        {
            // Creates the BSBucketError and BSMaterialBucketsLock device groups on a background
            // worker. Both report write completion to the same
            // ISubGroupBarcodeScanning_AsyncWriteComplete handler, so that handler receives
            // results from either group.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            //  管道和条码写入
                            ISubGroupBSBucketError = this.ISubServer.CreateGroup(this.IDeviceChannel, "BSBucketError");
                            ISubGroupBSBucketError.AsyncWriteComplete += ISubGroupBarcodeScanning_AsyncWriteComplete;

                            // 料桶锁
                            ISubGroupBSMaterialBucketsLock = this.ISubServer.CreateGroup(this.IDeviceChannel, "BSMaterialBucketsLock");
                            ISubGroupBSMaterialBucketsLock.AsyncWriteComplete += ISubGroupBarcodeScanning_AsyncWriteComplete;
                        }
                        catch (System.Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
                        }
                    };

                    bw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        bw.Dispose();
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.ExecptionLog);
            }
        }



        #endregion
    }
}
