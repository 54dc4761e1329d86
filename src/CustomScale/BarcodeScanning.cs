/*
 * Receives barcode text from a serial-to-network module over TCP, checks it against the bucket
 * whose discharge lock is open, and reports the outcome through events. Once the connection
 * reports success, a task starts TcpRead, and each received byte block is turned into text and
 * passed to netBarcode_DataReceived. That method finds the open lock by reflecting over the
 * TankNotify properties of TanksRealTime, asks B_MainForm to validate the barcode, and derives an
 * error number. It then optionally shows an alarm, stores a matched barcode against its bucket,
 * and raises the OK or error event. Two timers count down the reset of the error signal (3 s) and
 * of the lock-open signal (BucketLockCloseTime seconds). The OK timer's end event is held back
 * while a locked tank still matches the last scan's results.
 */
using AutoScale.BLL;
using AutoScale.Model;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using NetModule.Operation;
using NetModule.Operation.Common;
using NetRsDevice;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    public class BarcodeScanning
    {
        /// <summary>
        /// Read only through reflection: every public property whose type is TankNotify is treated
        /// as one tank with a lock state, channel type and bucket number.
        /// </summary>
        TanksNotify TanksRealTime;
        SystemSetting systemSetting;
        private string LogName = "BarcodeScanning";
        NetRs232 netBarcode;
        private ArrayList arrLog;
        /// <summary>
        /// Does three jobs here: barcode validation, storing a barcode against a bucket, and
        /// writing alarm log entries.
        /// </summary>
        B_MainForm bm = new B_MainForm();
        /// <summary>
        /// Gate that rejects a scan arriving while another scan is still being processed.
        /// </summary>
        private bool isScanComplete = true;

        NetServer netServer;
        NetCallback netCallback;
        NetTCPClient netTCPClient;

        /// <summary>
        /// Lock-open countdown; its interval is BucketLockCloseTime seconds and is re-read each
        /// time the countdown is started.
        /// </summary>
        System.Timers.Timer ScanBarcodeOKTimer;
        System.Timers.Timer ScanBarcodeErrorTimer;
        System.Timers.Timer ClosedLockTime;

        /// <summary>
        /// Holds the models from the most recent scan; ScanBarcodeOKTimer_Elapsed reads it later to
        /// decide whether the lock is still open for a scanned bucket.
        /// </summary>
        List<BarcodeScanningModel> BarcodeScanningModelList;

        public BarcodeScanning(TanksNotify TanksRealTime, SystemSetting systemSetting)
        {
            this.TanksRealTime = TanksRealTime;
            this.systemSetting = systemSetting;

            arrLog = new ArrayList();
            try
            {
                netServer = new NetServer();
                // RS232ToNetIP is split on ':' into host and port; a value without ':' throws at
                // the index below, which the catch logs, leaving the TCP client unset.
                netServer.RemoteIP = systemSetting.RS232ToNetIP.Split(':')[0];
                netServer.RemotePort = Convert.ToInt32(systemSetting.RS232ToNetIP.Split(':')[1]);

                netCallback = new NetCallback();
                netTCPClient = new NetTCPClient(netServer);
                netTCPClient.NetConnect += new NetTCPClient.NetConnectHandler(netTCPClient_NetConnect);
                netTCPClient.NetComplete += new NetTCPClient.NetRespondHandler(netTCPClient_NetComplete);
                netTCPClient.GetRealTimeSignal();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }

            // Both timers are created outside the try, so they exist even when network setup
            // fails.
            ScanBarcodeErrorTimer = new System.Timers.Timer();
            ScanBarcodeErrorTimer.Enabled = false;
            // The error reset countdown has a fixed 3000 ms, unlike the lock-open countdown, which
            // comes from settings.
            ScanBarcodeErrorTimer.Interval = 3000;
            ScanBarcodeErrorTimer.Elapsed += new ElapsedEventHandler(ScanBarcodeErrorTimer_Elapsed);

            ScanBarcodeOKTimer = new System.Timers.Timer();
            ScanBarcodeOKTimer.Enabled = false;
            // Setting is in seconds, for example 5 gives 5000 ms.
            ScanBarcodeOKTimer.Interval = this.systemSetting.BucketLockCloseTime * 1000;
            ScanBarcodeOKTimer.Elapsed += new ElapsedEventHandler(ScanBarcodeOKTimer_Elapsed);
        }
        /// <summary>
        /// 連接成功
        /// </summary>
        /// <param name="obj"></param>
        private void netTCPClient_NetConnect(object obj)
        {
            arrLog = new ArrayList();
            // The callback argument is the connection state as a bool; only a true state starts
            // reading.
            arrLog.Add(string.Format("RS232toNet模块连接状态：{0}", (bool)obj));

            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);
            if ((bool)obj)
            {
                // TcpRead runs on its own task so the connect callback returns without waiting for
                // data.
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("TcpRead Start");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);
                        netTCPClient.TcpRead(netCallback);
                    }
                    catch (Exception e)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
                    }
                });
                task.Start();
            }
        }

        private void netTCPClient_NetComplete(object sender, NetCallback netCallback, byte[] data)
        {
            try
            {
                // The bytes are rendered as a hex string and then decoded as ASCII text.
                string resMessage = NetModule.Operation.Common.FunctionHelper.GetIns().byteToHexString(data, data.Length);
                resMessage = NetModule.Operation.Common.FunctionHelper.GetIns().ConvertASCIIToString(resMessage);
                // Carriage returns are removed before validation, so a code sent with a trailing
                // CR is compared as the bare code.
                resMessage = resMessage.Replace("\r", "");
                netBarcode_DataReceived(null, resMessage);
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        #region 1.Public Event Define
        /// <summary>
        /// Raised only when the scanned barcode matches the single bucket whose lock is open, with
        /// that model's channel type and bucket number.
        /// </summary>
        public event ScanBarcodeCompleteOKEventArgs AddBarcodeComplete;
        public event ScanBarcodeErrorCompleteEventArgs ScanBarcodeErrorComplete;
        public event ScanBarcodeCompleteEventArgs ScanBarcodeOKComplete;
        public event ScanBarcodeTimerCompleteEventArgs ScanBarcodeErrorTimerEnd;
        public event ScanBarcodeTimerCompleteEventArgs ScanBarcodeOKTimerEnd;
        /// <summary>
        /// 扫描条码完成
        /// </summary>
        /// <param name="BarcodeScanningModelList">条码列表</param>
        /// <param name="obj">错误码</param>
        public delegate void ScanBarcodeCompleteEventArgs(List<BarcodeScanningModel> BarcodeScanningModelList, object obj);
        /// <summary>
        /// 添加条码完成
        /// </summary>
        /// <param name="ChannelType">工厂Id</param>
        /// <param name="BucketNO">桶号</param>
        public delegate void ScanBarcodeCompleteOKEventArgs(int ChannelType, int BucketNO, object obj);
        /// <summary>
        /// 扫描条码错误完成
        /// </summary>
        /// <param name="BucketNO">桶号</param>
        /// <param name="obj">错误码</param>
        public delegate void ScanBarcodeErrorCompleteEventArgs(int BucketNO, object obj);
        /// <summary>
        /// 扫描条码倒计时完成
        /// </summary>
        /// <param name="obj">超时返回</param>
        public delegate void ScanBarcodeTimerCompleteEventArgs(object obj);

        #endregion

        #region 2.Custom Function
        /// <summary>
        /// 操作店面读入栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        public void netBarcode_DataReceived(object sender, string data)
        {
            try
            {
                // Reset on every call, including calls rejected below as busy.
                BarcodeScanningModelList = new List<BarcodeScanningModel>();
                arrLog = new ArrayList();
                arrLog.Add(string.Format("扫描条码：{0}", data));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);

                if (!isScanComplete)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("正在扫描验证中...{0}", data));
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);
                    return;
                }
                isScanComplete = false;


                int ChannelType = 0;
                int BucketNo = 0;
                // Returns 0/0 when no lock is open, 100/100 when more than one is open, otherwise
                // the locked tank's channel type and bucket number.
                OpenBucketJudge(ref ChannelType, ref BucketNo);
                int ErrorNo = 0;

                // The validation fills ErrorNo and returns the channel type and bucket pairs the
                // barcode is valid for; an exception there yields an empty list.
                BarcodeScanningModelList = IsValidBarcode(data, ref ErrorNo);

                // With no lock open, ErrorNo stays as validation set it; with several locks open
                // it becomes 96; with one lock open the result is either a match or a mismatch
                // error.
                if (BucketNo == 0)
                {
                    //未打开任何下料锁
                }
                else if (BucketNo == 100)
                {
                    //打开两个以上桶
                    ErrorNo = 96;
                }
                else
                {
                    // A match needs both the channel type and the bucket number of the open lock
                    // to appear in the validated list.
                    var matchedModel = BarcodeScanningModelList.Where(w => w.ChannelType == ChannelType && w.BucketNo == BucketNo).FirstOrDefault();
                    if (matchedModel != null)
                    {
                        // A match is coded as 100 plus the bucket number, for example bucket 3
                        // gives 103, which is above both ranges tested below, so neither the OK
                        // nor the error event is raised for it.
                        ErrorNo = 100 + BucketNo;
                        AddBarcodeToBucket(data, BucketNo);
                        if (AddBarcodeComplete != null)
                        {
                            AddBarcodeComplete(matchedModel.ChannelType, matchedModel.BucketNo, null);
                        }
                    }
                    else
                    {
                        // A validation error from 91 to 94 is kept as the more specific reason;
                        // any other mismatch is reported as 95.
                        if (ErrorNo > 90 && ErrorNo < 95) { }
                        else
                            ErrorNo = 95;
                    }
                }

                // Alarms are shown only when fool-proofing is on; every match code above 100
                // collapses to 100, which shows the barcode in a message box, and ShowALARM
                // ignores codes below 90.
                if (TanksRealTime.FoolProofingOpen)
                    ShowALARM(ErrorNo > 100 ? 100 : ErrorNo, data);

                //失败
                if (ErrorNo > 90 && ErrorNo < 100)
                {
                    // Covers codes 91 to 99, so the several-locks case, 96, is also reported as an
                    // error.
                    if (ScanBarcodeErrorComplete != null)
                        ScanBarcodeErrorComplete(ErrorNo, false);
                }
                //成功 跳转投料界面
                else if (ErrorNo < 90)
                {
                    // Reached for codes below 90, for example 0 when no lock is open and
                    // validation raised no error; a code of exactly 90 or a match code raises
                    // neither event.
                    if (ScanBarcodeOKComplete != null)
                        ScanBarcodeOKComplete(this.BarcodeScanningModelList, true); //发锁打开信号
                }
                isScanComplete = true;
            }
            catch (Exception ex)
            {
                isScanComplete = true;
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
            }
            finally
            {
                isScanComplete = true;
            }
        }

        /// <summary>
        /// A reflection failure is only logged and leaves the ref arguments as the caller passed
        /// them, 0/0 from netBarcode_DataReceived.
        /// </summary>
        private void OpenBucketJudge(ref int ChannelType, ref int BucketNo)
        {
            try
            {
                int BucketLockCount = 0;
                int ChannelTypeCurrent = 0;
                int BucketNoCurrent = 0;
                #region UI数据拷贝
                Type myType = TanksRealTime.GetType();
                PropertyInfo[] properties = myType.GetProperties();
                if (properties != null && properties.Count() > 0)
                {
                    foreach (PropertyInfo property in properties)
                    {
                        // Tanks are recognised by the type name string, so a property of any other
                        // type is skipped.
                        if (property.PropertyType.Name == "TankNotify")
                        {
                            TankNotify Tank = (TankNotify)property.GetValue(TanksRealTime, null);
                            if (Tank.BucketLock)
                            {
                                // Each locked tank overwrites the current values, but they are
                                // only used when exactly one tank is locked.
                                BucketLockCount++;
                                ChannelTypeCurrent = Tank.ChannelType;
                                BucketNoCurrent = Tank.BucketNo;
                            }
                        }
                    }
                }
                #endregion

                if (BucketLockCount == 1)
                {
                    ChannelType = ChannelTypeCurrent;
                    BucketNo = BucketNoCurrent;
                }
                else if (BucketLockCount == 0)
                {
                    ChannelType = 0;
                    BucketNo = 0;
                }
                else
                {
                    // 100 marks two or more open locks; the caller turns it into error 96.
                    ChannelType = 100;
                    BucketNo = 100;
                }
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        /// 開かれた桶番號チェック
        /// </summary>
        /// <param name="BarcodeScanningModelList">条码类表</param>
        /// <returns></returns>
        public bool OpenBucketNOJudge(List<BarcodeScanningModel> BarcodeScanningModelList)
        {
            // Returns true when any locked tank's channel type and bucket number appear in the
            // given list; it is false when no tank is locked or the list is empty.
            bool IsEqual = false;
            try
            {
                #region 复制UI界面数据
                Type myType = TanksRealTime.GetType();
                PropertyInfo[] properties = myType.GetProperties();
                if (properties != null && properties.Count() > 0)
                {
                    foreach (PropertyInfo property in properties)
                    {
                        if (property.PropertyType.Name == "TankNotify")
                        {
                            TankNotify Tank = (TankNotify)property.GetValue(TanksRealTime, null);
                            if (Tank.BucketLock)
                            {
                                var data = BarcodeScanningModelList.Where(w => w.ChannelType == Tank.ChannelType && w.BucketNo == Tank.BucketNo).FirstOrDefault();
                                if (data != null)
                                {
                                    IsEqual = true;
                                }
                            }
                        }
                    }
                }
                #endregion
                return IsEqual;
            }
            catch (Exception)
            {

                // Exceptions go to the caller; in ScanBarcodeOKTimer_Elapsed that catch logs them
                // and the end event is not raised.
                throw;
            }
        }

        /// <summary>
        /// ALARM表示
        /// </summary>
        private void ShowALARM(int AlarmCode, string data)
        {
            try
            {
                // Codes below 90 show and record nothing.
                if (AlarmCode < 90) return;
                // The work runs on a background worker because Dispatcher.Invoke waits on the UI
                // thread until the modal dialog is closed; the alarm log entry is written only
                // after that.
                using (BackgroundWorker SWBGWorker = new BackgroundWorker())
                {
                    SWBGWorker.DoWork += new DoWorkEventHandler(delegate (object send, DoWorkEventArgs args)
                    {
                        AlarmModel model = new AlarmModel();
                        model.AlarmNote = data;
                        model.AlarmGroup = "40";
                        model.AlarmCode = AlarmCode.ToString();
                        // Codes 91 to 96 show an ALARM dialog prefixed with the code and store the
                        // resource key in AlarmMsg; 100 shows the barcode under the A599 title
                        // without a key; other codes show nothing.
                        switch (AlarmCode)
                        {
                            case 91:
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", ("91: " + Application.Current.FindResource("A080")), true).ShowDialog();
                                }));
                                model.AlarmMsg = "A080";
                                break;
                            case 92:
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", ("92: " + Application.Current.FindResource("A081")), true).ShowDialog();
                                }));
                                model.AlarmMsg = "A081";
                                break;
                            case 93:
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", ("93: " + Application.Current.FindResource("A082")), true).ShowDialog();
                                }));
                                model.AlarmMsg = "A082";
                                break;
                            case 94:
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", ("94: " + Application.Current.FindResource("A083")), true).ShowDialog();
                                }));
                                model.AlarmMsg = "A083";
                                break;
                            case 95:
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", ("95: " + Application.Current.FindResource("A084")), true).ShowDialog();
                                }));
                                model.AlarmMsg = "A084";
                                break;
                            case 96:
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox("ALARM", ("96: " + Application.Current.FindResource("A605")), true).ShowDialog();
                                }));
                                model.AlarmMsg = "A605";
                                break;
                            case 100:
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    new WMsgBox((Application.Current.FindResource("A599")).ToString(), data).ShowDialog();
                                }));

                                break;
                            default:
                                break;
                        }
                        // Code 100 is only displayed, not logged; codes 97 to 99 are logged
                        // without an AlarmMsg.
                        if (AlarmCode < 100) bm.AddAlarmLog(model);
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
        /// 開錠警報倒計時
        /// </summary>
        public void ScanBarcodeErrorTimerCountdown()
        {
            try
            {
                // Called by a subscriber to begin the error reset countdown; when it expires,
                // ScanBarcodeErrorTimerEnd is raised with false.
                arrLog = new ArrayList();
                arrLog.Add("复归错误信号倒计时");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);
                ScanBarcodeErrorTimer.Close();
                ScanBarcodeErrorTimer.Stop();
                ScanBarcodeErrorTimer.Start();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        /// 関閉警報倒計時完了
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Action Args</param>
        private void ScanBarcodeErrorTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The timer is stopped first so the countdown fires once per start instead of
                // repeating.
                ScanBarcodeErrorTimer.Close();
                ScanBarcodeErrorTimer.Stop();
                arrLog = new ArrayList();
                arrLog.Add("复归错误信号倒计时结束");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);

                if (ScanBarcodeErrorTimerEnd != null)
                    ScanBarcodeErrorTimerEnd(false);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
            }
        }


        /// <summary>
        /// 開錠警報倒計時
        /// </summary>
        public void ScanBarcodeOKTimerCountdown()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("复归开锁信号倒计时");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);
                // The interval is re-read from settings so a changed BucketLockCloseTime takes
                // effect on the next countdown.
                ScanBarcodeOKTimer.Interval = systemSetting.BucketLockCloseTime * 1000;
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();
                ScanBarcodeOKTimer.Start();
            }
            catch (Exception e)
            {
                global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.PLCLOG);
            }
        }

        /// <summary>
        /// 開錠倒計時完了
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Action Args</param>
        private void ScanBarcodeOKTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stopped at once so the lock-open countdown fires only once per start.
                ScanBarcodeOKTimer.Close();
                ScanBarcodeOKTimer.Stop();

                arrLog = new ArrayList();
                arrLog.Add("复归开锁信号倒计时结束");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, LogName);
                //先检查锁开未开，外层依据结果
                if (OpenBucketNOJudge(this.BarcodeScanningModelList)) return;

                // Reached only when no locked tank matches the models of the last accepted scan;
                // the event then carries true.
                if (ScanBarcodeOKTimerEnd != null)
                    ScanBarcodeOKTimerEnd(true);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
            }

        }
        #endregion



        #region
        /// <summary>
        /// 条码枪读入串口验证
        /// </summary>
        /// <param name="data">条码串</param>
        /// <param name="ErrorNo">返回值</param>
        private List<BarcodeScanningModel> IsValidBarcode(string data, ref int ErrorNo)
        {
            // On any validation exception the result is an empty list, so a single open lock then
            // counts as a mismatch and ends as 95 unless ErrorNo was already 91 to 94.
            List<BarcodeScanningModel> BarcodeScanningModelList = new List<BarcodeScanningModel>();
            try
            {
                BarcodeScanningModelList = bm.IsValidBarcode(data, ref ErrorNo);
            }
            catch (Exception ex)
            {
                BarcodeScanningModelList = new List<BarcodeScanningModel>();
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.PLCLOG);
            }
            return BarcodeScanningModelList;

        }
        /// <summary>
        /// 条码追加桶
        /// </summary>
        private void AddBarcodeToBucket(string data, int BucketNo)
        {
            try
            {
                // The stored record pairs the raw barcode with the current operator and the
                // matched bucket number.
                MaterialBarcodeModel model = new MaterialBarcodeModel();
                model.Barcode = data;
                model.op1 = systemSetting.OperatorID;
                model.BucketNo = BucketNo;
                bm.AddBarcodeToBucket(model);
            }
            catch (Exception ex1)
            {
                // A storage failure is logged under the database log type; the caller has already
                // set the match code and still raises AddBarcodeComplete.
                global::Common.Log.GetIns().WriteErrorLog(ex1, global::Common.Log.LogType.DATABASE);
            }
        }
        #endregion

    }

}
