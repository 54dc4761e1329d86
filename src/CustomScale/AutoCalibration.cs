/*
 * Runs a scale calibration exchange with a device through two subscription groups created on the
 * given channel. The AutoCheck group carries bucket weight writes and weight reads, and the
 * AutoCheckRun group carries a per-scale start signal. BucketWeightWrite, CalibrationWrite and
 * ReadScaleWeight each start a task that issues an asynchronous write or read. The matching
 * completion handler then reopens a busy flag and raises an event to the caller. After a start
 * write completes, a countdown (logged as 1 s) runs, and its expiry raises
 * CalibrationDountdownComplete so the caller can write the signal back to false. The groups are
 * created on a background worker started by the constructor, so a call made before that work
 * finishes meets null group fields, and the task's catch logs the exception and reopens the flag.
 */
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 自動較称クラス
    /// </summary>
    public class AutoCalibration
    {
        /// <summary>
        /// インターフェースDNCSGroup
        /// </summary>
        private ISubServer ISubServer;

        /// <summary>
        /// 同期しているDeviceChannel
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;

        SystemSetting systemSetting;

        /// <summary>
        /// 較秤グループ
        /// </summary>
        ISubGroup CalibrationScaleReceiveGroup;

        /// <summary>
        /// 較秤グループ
        /// </summary>
        ISubGroup ISubGroupCalibrationStart;

        /// <summary>
        /// 称量データ
        /// </summary>
        ISubGroup ISubGroupScaleWeight;

        /// <summary>
        /// 自動較秤信号倒計時
        /// </summary>
        Dountdown DountdownCalibrationScale;

        /// <summary>
        /// Every log write builds a fresh list into this field and hands it to WriteReadmeLog, so
        /// the field only ever holds the latest message list; tasks, completion handlers and the
        /// countdown all replace it.
        /// </summary>
        private ArrayList arrLog = new ArrayList();

        /// <summary>
        /// 自動較称log
        /// </summary>
        private string AutoCalibrateLogName = "AutoCalibrate";

        /// <summary>
        /// 桶重量書込リアルタイム認証フラグ
        /// </summary>
        private bool isBucketWeight = true;

        /// <summary>
        /// 自動較秤信号読込リアルタイム認証フラグ
        /// </summary>
        private bool isCalibration = true;

        /// <summary>
        /// 称量データ認証フラグ
        /// </summary>
        private bool isReadScaleWeight = true;

        /// <summary>
        /// 初始化 自动校秤
        /// </summary>
        /// <param name="ISubServer">DNCS服务</param>
        /// <param name="IDeviceChannel">自动较秤</param>
        public AutoCalibration(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting)
        {
            // The three fields must be set before InitLoadCalibrationScale, because the worker it
            // starts reads ISubServer and IDeviceChannel to create the groups.
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;

            // Returns as soon as the worker is started; group creation and event wiring finish
            // later on a pool thread.
            InitLoadCalibrationScale();
        }

        #region 1.Public Event Define
        /// <summary>
        /// 桶重量書込完了
        /// </summary>
        public event CheckScaleEventArgs BWWriteComplete;

        /// <summary>
        /// 自動較秤信号倒計時完了
        /// </summary>
        public event CheckScaleEventArgs CalibrationDountdownComplete;

        /// <summary>
        /// 自動較秤書込完了
        /// </summary>
        public event CheckWeightEventArg EPCCalibrationWeightComplete;

        /// <summary>
        /// 自動較秤書込完了
        /// </summary>
        public delegate void CheckScaleEventArgs();

        /// <summary>
        /// 自動較秤書込完了
        /// </summary>
        public delegate void CheckWeightEventArg(decimal Weight);
        #endregion

        #region 2.Custom Function
        /// <summary>
        /// グループへ追加
        /// </summary>
        private void InitLoadCalibrationScale()
        {
            try
            {
                // The DoWork delegate runs on a thread-pool thread, so the constructor does not
                // wait for CreateGroup; both groups and the countdown are assigned from that
                // thread.
                using (BackgroundWorker SWBGWorker = new BackgroundWorker())
                {
                    SWBGWorker.DoWork += new DoWorkEventHandler(delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            #region 自動較秤書込group
                            //自動較秤書込group
                            CalibrationScaleReceiveGroup = ISubServer.CreateGroup(IDeviceChannel, "AutoCheck");
                            //AsyncWrite後に発生する、読込書きこみ完了通知のイベントをセットする
                            CalibrationScaleReceiveGroup.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(CalibrationScaleReceiveGroup_AsyncWriteComplete);

                            //自動較秤グループ定義
                            CalibrationScaleReceiveGroup.AsyncReadComplete += new AsyncReadCompleteEventHandler(CalibrationScaleReceiveGroup_AsyncReadComplete);
                            #endregion

                            #region 自動較秤信号groupm
                            //自動較秤信号group
                            ISubGroupCalibrationStart = ISubServer.CreateGroup(IDeviceChannel, "AutoCheckRun");
                            //AsyncWrite後に発生する、読込書きこみ完了通知のイベントをセットする
                            ISubGroupCalibrationStart.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(ISubGroupCalibrationStart_AsyncWriteComplete);

                            //自動較秤信号倒計時インターフェース
                            DountdownCalibrationScale = new Dountdown(1);
                            // When the countdown expires, its handler raises
                            // CalibrationDountdownComplete; nothing else in this class stops or
                            // restarts it.
                            DountdownCalibrationScale.TimeElapsedComplete += new DountdownEventArgs(DountdownCalibrationScale_TimeElapsedComplete);
                            #endregion
                        }
                        catch (Exception e)
                        {
                            // A failure here is only logged, so any field not yet assigned stays
                            // null and later public calls fail inside their own try blocks.
                            global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
                        }

                    });

                    SWBGWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        SWBGWorker.Dispose();
                    });
                    SWBGWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
            }
        }
        #endregion

        #region 3.Public Method
        /// <summary>
        /// 桶重量書込
        /// </summary>
        public void BucketWeightWrite(Dictionary<int, double> dicValue)
        {
            try
            {
                // Only one bucket weight write may be in flight. While the flag is false the call
                // is logged and dropped, not queued. The write-complete handler sets it back to
                // true, or the catch below if the write throws.
                if (!isBucketWeight)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("校称桶重量参数写入过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);
                    return;
                }

                // The task is created and started explicitly, so the method returns before the
                // write is issued and the caller learns of success only through BWWriteComplete.
                Task tst = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("校称桶重量参数写入");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);
                        // The flag is cleared inside the task and reopened by
                        // CalibrationScaleReceiveGroup_AsyncWriteComplete once the device answers.
                        isBucketWeight = false;

                        List<Item> itemlst = new List<Item>();
                        // For each dictionary entry the group's items are scanned for one whose
                        // ClientHandle equals the key; a key with no matching item is skipped, and
                        // if none match, an empty array is still passed to AsyncWrite. The weight
                        // is scaled to an integer register value by the item's DecimalDigit, for
                        // example 12.5 with DecimalDigit 2 is sent as 1250.
                        for (int i = 0; i < dicValue.Count; i++)
                        {
                            foreach (Item itm in CalibrationScaleReceiveGroup.DeviceGroup.ListItems)
                            {
                                if (itm.ClientHandle == dicValue.ElementAt(i).Key)
                                {
                                    // 寄存器地址对应桶号
                                    itemlst.Add(new Item
                                    {
                                        ClientHandle = dicValue.ElementAt(i).Key,
                                        Value = dicValue.ElementAt(i).Value * Math.Pow(10, itm.DecimalDigit)
                                    });
                                    break;
                                }
                            }

                        }
                        //BW書込
                        CalibrationScaleReceiveGroup.AsyncWrite(itemlst.ToArray(), CalibrationScaleReceiveGroup.DeviceGroup.TransactionID);
                    }
                    catch (Exception ex)
                    {
                        // Reopened here so a failed write does not block every later call; no
                        // BWWriteComplete is raised in this case.
                        isBucketWeight = true;
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
                    }
                });
                tst.Start();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        /// 桶重量書込 完了
        /// </summary>
        /// <param name="ItemValues">ItemValues</param>
        /// <param name="requestHandle">リクエストハンドル</param>
        private void CalibrationScaleReceiveGroup_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // 写入完成标记
                isBucketWeight = true;

                // A null result still reopens the flag above, but nothing is logged and
                // BWWriteComplete is not raised.
                if (ItemValues != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("校称桶重量参数写入成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);
                    if (BWWriteComplete != null) BWWriteComplete();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        /// 自動較称書込
        /// </summary>
        public void CalibrationWrite(int ScaleNo, bool Value)
        {
            try
            {
                // Same single-write gate as the bucket weight write: while a signal write is
                // pending, further calls are logged and dropped.
                if (!isCalibration)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获写入自动较秤信号过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);
                    return;
                }

                Task tst = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入自动较秤信号,{0}", Value));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);

                        isCalibration = false;
                        // The write below is tagged with TransactionID when Value is true and with
                        // TransactionID + 1 when false, and the completion handler compares the
                        // returned handle with TransactionID to tell a start from a reset; for
                        // example, with TransactionID 7, true is sent with 7 and false with 8.
                        List<Item> itemlst = new List<Item>();
                        // Only the item whose ClientHandle equals ScaleNo is written, with true
                        // sent as 1 and false as 0; an unknown ScaleNo yields an empty write.
                        foreach (Item itm in ISubGroupCalibrationStart.DeviceGroup.ListItems)
                        {
                            if (itm.ClientHandle == ScaleNo)
                            {
                                itemlst.Add(new Item
                                {
                                    ClientHandle = itm.ClientHandle,
                                    Value = Value ? 1 : 0
                                });
                                break;
                            }
                        }

                        //自動較秤信号同期する
                        ISubGroupCalibrationStart.AsyncWrite(itemlst.ToArray(), Value ? ISubGroupCalibrationStart.DeviceGroup.TransactionID : ISubGroupCalibrationStart.DeviceGroup.TransactionID + 1);

                    }
                    catch (Exception ex)
                    {
                        // Reopens the gate after a failed write so the next CalibrationWrite is
                        // not dropped.
                        isCalibration = true;
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
                    }
                });
                tst.Start();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        /// 自動校秤書込
        /// </summary>
        /// <param name="ItemValues">ItemValues</param>
        /// <param name="requestHandle">リクエストハンドル</param>
        private void ISubGroupCalibrationStart_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // 写入完成标记
                isCalibration = true;
                // The request handle carries the tag given to AsyncWrite. If it does not parse,
                // requestHandleValue stays 0 and the write is handled as a reset unless
                // TransactionID is 0.
                int requestHandleValue = 0;
                int.TryParse(requestHandle.ToString(), out requestHandleValue);
                // A null result reopens the gate but neither logs nor starts the countdown.
                if (ItemValues != null)
                {
                    // 0开始 1复位
                    if (requestHandleValue == ISubGroupCalibrationStart.DeviceGroup.TransactionID)
                    {
                        // 如果是校秤启动
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入自动较秤信号成功"));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);

                        if (DountdownCalibrationScale != null)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("PC 校秤启动信号OFF倒计时 1s"));
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);

                            // Starting the countdown is the only step that leads to
                            // CalibrationDountdownComplete, so a reset write never triggers
                            // another countdown.
                            DountdownCalibrationScale.Start();
                        }
                    }
                    else
                    {
                        // 如果是校秤复位
                        arrLog = new ArrayList();
                        // Any handle other than TransactionID ends up here, including the
                        // TransactionID + 1 tag used for false and an unparsable handle.
                        arrLog.Add("校秤启动信号 OFF成功 ");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);
                    }
                }
            }
            catch (Exception)
            {
                // Unlike the other handlers, an exception here is rethrown to whatever raised
                // AsyncWriteComplete instead of being logged.
                throw;
            }
        }

        /// <summary>
        /// 自動較秤倒計時完了
        /// </summary>
        /// <param name="ActionEventArgs">ActionEventArgs</param>
        private void DountdownCalibrationScale_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 校秤启动信号OFF计时到"));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);

                // 写入自动校秤为false
                if (CalibrationDountdownComplete != null)
                {
                    // This class writes nothing itself when the countdown ends; turning the signal
                    // off is left to the subscriber, typically through CalibrationWrite with
                    // false.
                    CalibrationDountdownComplete();
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        /// 称量データ
        /// </summary>
        public void ReadScaleWeight()
        {
            try
            {
                // Only one read at a time. The flag returns to true in the read-complete handler,
                // or in the catch below if the read throws.
                if (!isReadScaleWeight)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取称量数据中");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);
                    return;
                }

                arrLog = new ArrayList();
                arrLog.Add("开始获取称量数据");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, AutoCalibrateLogName);

                // Here the flag is cleared before the task is created, while the two write methods
                // clear theirs inside the task.
                isReadScaleWeight = false;
                Task tst = new Task(() =>
                {
                    try
                    {
                        //自動較秤グループ同期する
                        CalibrationScaleReceiveGroup.AsyncRead(null, CalibrationScaleReceiveGroup.DeviceGroup.TransactionID);
                    }
                    catch (Exception ex)
                    {
                        isReadScaleWeight = true;
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
                    }
                });
                tst.Start();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        ///  称量データ
        /// </summary>
        /// <param name="ItemValues">ItemValues</param>
        /// <param name="requestHandle">リクエストハンドル</param>
        private void CalibrationScaleReceiveGroup_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Reopens the read gate before parsing, so a parse failure below still allows the
                // next ReadScaleWeight.
                isReadScaleWeight = true;
                // Stays 0 when no item with ClientHandle 2 is in the result, and that 0 is still
                // reported through the event.
                decimal value = 0;

                if (ItemValues != null)
                {
                    foreach (Item ln in ItemValues)
                    {
                        // Only the item with ClientHandle 2 supplies the weight; all other
                        // returned items are ignored.
                        if (ln.ClientHandle == 2)
                        {
                            // The raw register value is divided by 10 to the power DecimalDigit,
                            // for example DecimalValue 12345 with DecimalDigit 2 gives 123.45, and
                            // the double result is turned into a decimal by formatting it and
                            // parsing it back.
                            value = decimal.Parse((ln.DecimalValue / Math.Pow(10, ln.DecimalDigit)).ToString());
                            break;
                        }
                    }
                    // Raised for every non-null result, whether or not a weight item was found.
                    if (EPCCalibrationWeightComplete != null)
                    {
                        EPCCalibrationWeightComplete(value);
                    }
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }
        #endregion
    }
}
