/*
 * Turns barcode-scan results into writes on two device item groups, handles the completions of
 * those writes, and declares the control's order and process delegates and events.
 * WirteBarcodeCodeScanning picks one of five kinds of write from the first model in the list. It
 * fills the group's item values and starts an AsyncWrite on a background task, tagged with the
 * group's TransactionID plus 0, 1 or 2. The isBarcodeScanning flag acts as a gate: it is cleared
 * just before each write and set again when the completion arrives or the task throws. The
 * completion handler decodes the tag, starts the OK or error countdown through ScanWriteComplete
 * on success, and on failure resends from the stored _BarcodeScanningModelList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using AutoScale.Common;
using AutoScale.Model;
using System.Windows.Media.Animation;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {

        /// <summary>
        /// Only the first model chooses the branch; the other models matter only when writing
        /// locks. Tags: the bucket-error group gets TransactionID for an error number, +1 for a
        /// reset and +2 for a channel entry; the lock group gets TransactionID for locking and +1
        /// for releasing.
        /// </summary>
        protected void WirteBarcodeCodeScanning(List<BarcodeScanningModel> BarcodeScanningModelList, bool isError)
        {
            try
            {
                // A false flag means an earlier write has not completed yet, so this call is only
                // logged and dropped.
                if (!isBarcodeScanning)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入扫描指示过程中........"); ;
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                    return;
                }

                // The task is created unstarted and started at the end, so item values are filled
                // and written off the calling thread; exceptions inside it are caught in the task,
                // not by the outer catch.
                Task taskScanBarcode = new Task(() =>
                {
                    try
                    {
                        // Stored so the completion handler can resend the same list when a write
                        // fails.
                        _BarcodeScanningModelList = BarcodeScanningModelList;
                        if (!isError)
                        {
                            #region 写入扫描管道号
                            // A positive ChannelType writes only the bucket number, into the item
                            // whose Type is that channel. For example, ChannelType 2 and BucketNo
                            // 7 set the item of Type "2" to 7. An empty list or a channel with no
                            // item throws here, and the catch below reopens the gate.
                            if (BarcodeScanningModelList.FirstOrDefault().ChannelType > 0)
                            {
                                int channelno = BarcodeScanningModelList.FirstOrDefault().ChannelType;
                                int bucketno = BarcodeScanningModelList.FirstOrDefault().BucketNo;
                                ISubGroupBSBucketError.DeviceGroup.ListItems.Where(w => w.Type == channelno.ToString()).FirstOrDefault().Value = bucketno;
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("开始入料管道号{0}，桶号{1}", channelno, bucketno));
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                // Cleared just before the write so further calls are refused until
                                // the completion handler sets it back.
                                isBarcodeScanning = false;
                                // All items are sent, not only the changed one. Tag TransactionID
                                // + 2 makes the completion start the error countdown, as for an
                                // error number.
                                ISubGroupBSBucketError.AsyncWrite(ISubGroupBSBucketError.DeviceGroup.ListItems.ToArray(), ISubGroupBSBucketError.DeviceGroup.TransactionID + 2);
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("结束入料管道号{0}，桶号{1}", channelno, bucketno));
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                            }
                            #endregion
                            else
                            {
                                #region 写入料桶扫描错误信息
                                // With no channel, a nonzero BucketNo is used as an error number
                                // and copied into every item of the group.
                                if (BarcodeScanningModelList.FirstOrDefault().BucketNo != 0)
                                {
                                    int ErrorNo = BarcodeScanningModelList.FirstOrDefault().BucketNo;
                                    ISubGroupBSBucketError.DeviceGroup.ListItems.ForEach(v => v.Value = ErrorNo);
                                    arrLog = new ArrayList();
                                    arrLog.Add(string.Format("开始写入扫描错误指示{0}", ErrorNo));
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                    isBarcodeScanning = false;
                                    ISubGroupBSBucketError.AsyncWrite(ISubGroupBSBucketError.DeviceGroup.ListItems.ToArray(), ISubGroupBSBucketError.DeviceGroup.TransactionID);
                                    arrLog = new ArrayList();
                                    arrLog.Add(string.Format("写入扫描错误指示{0}结束", ErrorNo));
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                }
                                #endregion
                                else
                                {
                                    #region 复归扫描错误信息
                                    // A zero BucketNo with no channel zeroes every item; tag
                                    // TransactionID + 1 makes a successful completion only log,
                                    // with no countdown.
                                    ISubGroupBSBucketError.DeviceGroup.ListItems.ForEach(v => v.Value = 0);
                                    arrLog = new ArrayList();
                                    arrLog.Add("开始复归扫描错误");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                    isBarcodeScanning = false;
                                    ISubGroupBSBucketError.AsyncWrite(ISubGroupBSBucketError.DeviceGroup.ListItems.ToArray(), ISubGroupBSBucketError.DeviceGroup.TransactionID + 1);
                                    arrLog = new ArrayList();
                                    arrLog.Add("复归扫描错误结束");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                    #endregion
                                }
                            }
                        }
                        else
                        {
                            #region 写入开料桶关锁
                            // With isError true, a nonzero first BucketNo means lock values are
                            // written for the listed buckets.
                            if (BarcodeScanningModelList.FirstOrDefault().BucketNo != 0)
                            {

                                // All lock items are zeroed first, so only the buckets in this
                                // list end at 1.
                                ISubGroupBSMaterialBucketsLock.DeviceGroup.ListItems.ForEach(v => v.Value = 0);
                                foreach (var item in BarcodeScanningModelList)
                                {
                                    // For every model, only items whose Type equals the first
                                    // model's ChannelType are searched. The ClientHandle must read
                                    // as the channel followed by the two-digit bucket: ChannelType
                                    // 1 with BucketNo 5 gives "105", and with BucketNo 12 gives
                                    // "112".
                                    foreach (var items in ISubGroupBSMaterialBucketsLock.DeviceGroup.ListItems.Where(w => w.Type == BarcodeScanningModelList.FirstOrDefault().ChannelType.ToString()))
                                    {
                                        if (items.ClientHandle.ToString() == string.Format("{0}{1}", item.ChannelType, string.Format("{0:00}", item.BucketNo)))
                                        {
                                            items.Value = 1;
                                            break;
                                        }
                                    }
                                }
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("写入扫描管道号{0}和桶号{1}开始", BarcodeScanningModelList.FirstOrDefault().ChannelType, string.Join(",", BarcodeScanningModelList.Select(s => s.BucketNo).ToArray())));
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                isBarcodeScanning = false;
                                // Every lock item is sent, zeros included, with the plain
                                // TransactionID, which on success starts the OK countdown.
                                ISubGroupBSMaterialBucketsLock.AsyncWrite(ISubGroupBSMaterialBucketsLock.DeviceGroup.ListItems.ToArray(), ISubGroupBSMaterialBucketsLock.DeviceGroup.TransactionID);
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("写入扫描管道号{0}和桶号{1}结束", BarcodeScanningModelList.FirstOrDefault().ChannelType, string.Join(",", BarcodeScanningModelList.Select(s => s.BucketNo).ToArray())));
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                            }
                            #endregion
                            else
                            {
                                #region 复归开料桶关锁
                                // A zero first BucketNo releases locks: each lock item is matched
                                // by reflection to a TankNotify property on TanksRealTime and
                                // zeroed only if that tank reports BucketLock false.
                                var oType = TanksRealTime.GetType();
                                PropertyInfo ptype = null;
                                foreach (var item in ISubGroupBSMaterialBucketsLock.DeviceGroup.ListItems)
                                {
                                    // The name is built from Type and ClientHandle, taking 100 off
                                    // for Type 1 and 300 for any other Type. Type "1" with handle
                                    // 105 gives TankNotify_N1_05, and Type "3" with handle 307
                                    // gives TankNotify_N3_07. No match, or a property of another
                                    // type, leaves the item unchanged.
                                    ptype = oType.GetProperties().FirstOrDefault(x => x.Name == string.Format("TankNotify_N{0:0}_{1:00}", Convert.ToInt32(item.Type), Convert.ToInt32(item.Type) == 1 ? item.ClientHandle - 100 : item.ClientHandle - 300));
                                    if (ptype != null && ptype.PropertyType.Name == "TankNotify")
                                    {
                                        TankNotify TankNotify = (TankNotify)ptype.GetValue(TanksRealTime, null);
                                        if (!TankNotify.BucketLock)
                                        {
                                            item.Value = 0;
                                        }
                                    }
                                }
                                arrLog = new ArrayList();
                                arrLog.Add("所有料桶关锁开始"); ;
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                isBarcodeScanning = false;
                                // Only items holding the int 0 are sent, so tanks still locked and
                                // items never given a value are left out; the tag is TransactionID
                                // + 1.
                                ISubGroupBSMaterialBucketsLock.AsyncWrite(ISubGroupBSMaterialBucketsLock.DeviceGroup.ListItems.Where(w => w.Value != null && (int)w.Value == 0).ToArray(), ISubGroupBSMaterialBucketsLock.DeviceGroup.TransactionID + 1);
                                arrLog = new ArrayList();
                                arrLog.Add("所有料桶关锁结束"); ;
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                                #endregion
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        // Reopens the gate when anything in the task throws, so later scans are
                        // not refused.
                        isBarcodeScanning = true;
                        global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Exception);
                    }
                });
                taskScanBarcode.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Exception);
            }
        }

        /// <summary>
        /// Sets the gate back first, whatever the outcome. The request handle is parsed back into
        /// the tag; a handle that does not parse leaves 0. A write counts as successful only when
        /// ItemValues is non-null and every item has ResultID true.
        /// </summary>
        private void ISubGroupBarcodeScanning_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                isBarcodeScanning = true;
                int transaction = 0;
                int.TryParse(requestHandle.ToString(), out transaction);
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    #region 成功

                    // Tags TransactionID through TransactionID + 2 of the bucket-error group are
                    // checked first; any other tag is handled as a lock-group write.
                    if (transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID ||
                      transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID + 1 ||
                      transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID + 2)
                    {
                        #region 入料管道
                        if (transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID ||
                        transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID + 2)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("扫描错误，写入扫描错误指示成功");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                            // Error-number and channel writes start the error countdown; a reset
                            // (TransactionID + 1) only logs.
                            ScanWriteComplete(false);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("扫描错误，复归扫描错误指示成功");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                        }
                        #endregion
                    }
                    else
                    {
                        #region 料桶
                        // Only the lock write starts the OK countdown; any other tag here, such as
                        // the release write, just logs.
                        if (transaction == ISubGroupBSMaterialBucketsLock.DeviceGroup.TransactionID)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("扫描成功，写入扫描管道号和桶号成功");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                            ScanWriteComplete(true);
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("扫描成功，复归扫描管道号和桶号成功");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                        }
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    #region 失败

                    if (transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID ||
                        transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID + 1 ||
                        transaction == ISubGroupBSBucketError.DeviceGroup.TransactionID + 2)
                    {
                        #region 错误
                        arrLog = new ArrayList();
                        arrLog.Add("扫描错误，写入扫描错误指示失败");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                        // A failed bucket-error write is resent with isError false from the stored
                        // list, so the branch is chosen again from its first model. The gate was
                        // set true at the top, which lets the resend pass; nothing here limits how
                        // many times a write is resent.
                        WirteBarcodeCodeScanning(_BarcodeScanningModelList, false);
                        #endregion
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("扫描成功，写入扫描管道号和桶号失败");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Error, bsLogName);
                        // Any other failed tag resends the stored list with isError true, choosing
                        // lock or release again from its first BucketNo.
                        WirteBarcodeCodeScanning(_BarcodeScanningModelList, true);
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                // Reopens the gate if decoding the result or the resend throws.
                isBarcodeScanning = true;
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Exception);
            }
        }

        /// <summary>
        /// 条码扫描定时器
        /// </summary>
        /// <param name="isError"></param>
        protected void ScanWriteComplete(bool isError)
        {
            try
            {
                // Does nothing when no BarcodeScanning object is attached. The completion handler
                // passes false after bucket-error writes, which starts the error countdown, and
                // true after the lock write, which starts the OK countdown.
                if (BarcodeScanning != null)
                {
                    if (!isError)
                        BarcodeScanning.ScanBarcodeErrorTimerCountdown();
                    else
                        BarcodeScanning.ScanBarcodeOKTimerCountdown();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Exception);
            }
        }

        #region 工单选择委托

        public delegate void WorkOrderChangeEventArgs(string strWorkOrderNo, int OrderState);

        #endregion

        #region 执行外部动作委托

        /// <summary>
        /// Unlike the other delegates here, handlers return a bool to the caller.
        /// </summary>
        public delegate bool CustomActionEventArgs(object obj);

        #endregion

        #region 工单完成事件

        public delegate void WorkBatchEventArgs();

        #endregion

        #region 当前物料值变化

        public delegate void MaterialMeterChangeEventArgs(string MaterialNo, decimal MaterialWeight, int Batch);

        #endregion

        #region 一顺下料 开始委托(PLC启动状态)

        /// <summary>
        /// Shared by the three process events below. The argument is an object because start and
        /// batch update pass null while end passes a bool.
        /// </summary>
        public delegate void ProcessControlEventArgs(object obj);

        /// <summary>
        /// 一顺启动事件
        /// OnLed_ProStart
        /// </summary>
        public event ProcessControlEventArgs EProStart;

        /// <summary>
        /// 一顺批次更新事件
        /// </summary>
        public event ProcessControlEventArgs EProBatchUpt;

        /// <summary>
        /// 一顺结束事件
        /// OnLed_ProEnd
        /// </summary>
        public event ProcessControlEventArgs EProEnd;
        #endregion

        protected void OnLed_ProStart()
        {
            // Start and batch-update handlers receive null, so they get no data from the argument.
            if (EProStart != null) EProStart(null);
        }

        protected void OnLed_ProBatchUpt()
        {
            if (EProBatchUpt != null) EProBatchUpt(null);
        }

        protected void OnLed_ProEnd(bool isReset)
        {
            // isReset is boxed into the object argument, so handlers must unbox it as bool.
            if (EProEnd != null) EProEnd(isReset);
        }
    }
}
