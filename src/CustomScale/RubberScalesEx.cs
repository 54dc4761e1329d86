using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using NetRsDevice;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 子磅秤
    /// 胶磅、油磅、硫磺磅
    /// </summary>
    public class RubberScalesEx : IDisposable
    {
        /// <summary>
        /// Static, so all RubberScalesEx instances lock this one object. ScanBarcodeCheckRun and
        /// netBarcode_DataReceived hold it while they read the current material's BarcodeState and
        /// act on it. A scan and the PLC's upload request that arrive together are therefore
        /// handled one after the other, and the second sees the state the first left. For example,
        /// WaitScanning set by the upload check makes a later accepted scan turn the upload signal
        /// on itself.
        /// </summary>
        static object scanBarcodeState = new object();

        #region 委托
        /// <summary>
        /// ScaleEventArgs
        /// </summary>
        /// <param name="ScaleType"></param>
        public delegate void ScaleEventArgs(Business.Common.SystemManage.SystemEnum.ScaleType ScaleType);
        /// <summary>
        /// Both record events are raised from UpdateScaleActualValue's task, each with a fresh
        /// one-element list. The two lists hold the same WeighingRecordModel instance, so a change
        /// one handler makes to the record is visible to the other.
        /// </summary>
        public delegate void WeighingRecordEventArgs(Business.Common.SystemManage.SystemEnum.ScaleType ScaleType, List<AutoScale.Model.AWS.WeighingRecordModel> listWeighingRecordModels);
        #endregion

        #region 事件
        // 计量完成
        public event ScaleEventArgs OnMeteringComplete;
        // 排料交握完成
        public event ScaleEventArgs OnDischargeComplete;
        // 排料中间桶交握开始
        public event ScaleEventArgs OnMiddleDischargeStart;
        // 排料中间桶交握完成
        public event ScaleEventArgs OnMiddleDischargeComplete;
        // 叫料交握完成
        public event ScaleEventArgs OnCallComplete;
        // 选择自动
        public event ScaleEventArgs OnAutoComplete;
        // 选择手动
        public event ScaleEventArgs OnManualComplete;
        // 计量记录保存
        public event WeighingRecordEventArgs WeighingRecord;
        // 条码记录保存
        public event WeighingRecordEventArgs ScaleWeighingRecordBarcode;
        #endregion

        #region 全局变量
        /// <summary>
        /// The constructor overwrites this with the caller's work order, so the instance created
        /// here is not kept. Segment and material states, actual values, start times and barcodes
        /// are all written into the object the caller passed in.
        /// </summary>
        private WorkOrderModel CurrentWorkOrder = new WorkOrderModel();
        private ScaleGroupParamModel ScaleGroupParamModel;
        private ISubServer ISubServer;
        /// <summary>
        /// Passed to every CreateGroup and handshake factory call in the Init methods. The group
        /// name taken from ScaleGroupParamModel picks which part of this channel each object reads
        /// or writes.
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;
        Business.Common.SystemManage.SystemClass.SystemSetting SystemSetting;
        /// <summary>
        /// Scratch list for the log helper. Each log site in this class assigns a new ArrayList,
        /// adds one line and passes it to the log writer, so nothing accumulates between calls.
        /// </summary>
        private ArrayList arrLog;
        // 记录列表信息列数据存储
        ObservableCollection<RubberMaterialNotify> ListRubberMaterialNotifys;
        // 设备状态存储
        RubberMachineParameterNotify RubberMachineParameterNotify;
        /// <summary>
        /// Used by netBarcode_DataReceived alone. CheckRubberScaleBarcode decides whether a
        /// non-general barcode is accepted for the current material, and UpdateRubberScaleBarcode
        /// is called once it is; the bool returned by the update is stored but not read.
        /// </summary>
        private AutoScale.BLL.AWS.B_MaterialBarcode bMaterialBarcode = new AutoScale.BLL.AWS.B_MaterialBarcode();
        #endregion

        #region 计量启动交握
        /// <summary>
        /// PC-started handshake that starts metering on the PLC. MeasurementRun fires it after the
        /// first material of a segment has been written successfully; its completion handler only
        /// logs.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeMeasurementRun;
        #endregion

        #region 配方写入、交握
        /// <summary>
        /// Write group for the current material's setpoints. FormulaWrite fills items by their Name
        /// and encodes the step in the request handle (TransactionID, +1 or +2), which
        /// ISubGroupFormula_AsyncWriteComplete uses to decide what follows.
        /// </summary>
        private ISubGroup ISubGroupFormula;
        /// <summary>
        /// True while no formula write is outstanding, and FormulaWrite returns at once when it is
        /// false. The write-complete handler, the DountdownFormula elapsed handler, FormulaWrite's
        /// own failure paths and Dispose set it back to true.
        /// </summary>
        private bool isFormulaWrite = true;
        /// <summary>
        /// Started with the same two arguments as each formula write and stopped by the
        /// write-complete handler. If it elapses first, its handler clears the busy flag and
        /// repeats the write with those arguments.
        /// </summary>
        private Dountdown DountdownFormula;
        /// <summary>
        /// PLC-started handshake for handing over one weighed material. Its DeviceActionComplete
        /// starts the barcode gate and the weighing read. GetRequestOFF is called on it after each
        /// formula write other than a segment's first, and when no waiting material remains; that
        /// winds the handshake down through RequestOFFComplete and ReceiveOFF.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeDataUpload;
        #endregion

        #region 称量数据读取
        /// <summary>
        /// Guards the weighing read. GetWeighing starts it with no arguments just before AsyncRead,
        /// and the read-complete handler stops it; if it elapses first, the read is issued again.
        /// </summary>
        private Dountdown DountdownWeighing;
        private ISubGroup ISubGroupWeighing;
        /// <summary>
        /// True while no weighing read is outstanding, and GetWeighing skips a new read while it is
        /// false. The read-complete handler, the timeout handler, GetWeighing's failure paths and
        /// Dispose reset it.
        /// </summary>
        private bool isWeighingRead = true;
        #endregion

        #region 条码扫描
        // 扫描完成计数器
        private ISubGroup ISubGroupScanFlag;
        // 扫描完成计数器
        private IPCRequestHandshake IPCRequestHandshakeScanBarcode;
        // 数据是否正在写入中
        private bool isScanComplete = true;
        // 扫描完成计数器写入
        private bool isScanFlag = true;
        #endregion

        #region 排料启动交握
        /// <summary>
        /// PC-started handshake for emptying the scale. DischargeRun fires it once the RubberLaser
        /// signal is seen, and its completion clears the UI material list and raises
        /// OnDischargeComplete.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeDischargeRun;
        /// <summary>
        /// DischargeStart sets it false to keep its polling loop running, and the loop quits as
        /// soon as it reads true. Within this class only Dispose sets it back to true, so after a
        /// discharge the flag stays false until the next DischargeStart or Dispose.
        /// </summary>
        private bool isRubberDischarge = true;
        #endregion

        #region 中间桶排料启动交握
        private IPCRequestHandshake IPCRequestHandshakeMiddleDischargeRun;
        /// <summary>
        /// Same role as isRubberDischarge, but for MiddleDischargeStart's loop, which waits for
        /// DeliverRubberLaser instead of RubberLaser.
        /// </summary>
        private bool isRubberMiddleDischarge = true;
        #endregion

        #region 叫料启动交握
        /// <summary>
        /// PLC-started call-material handshake. When the PLC requests, this class answers ON,
        /// raises OnCallComplete, and then drives the OFF half of the exchange without further
        /// input from the owner.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeCall;
        #endregion

        #region 自动、手动切换监听
        /// <summary>
        /// Both monitors are created by name rather than from IDeviceChannel. Their handlers raise
        /// OnAutoComplete or OnManualComplete when the reported value's text is exactly "1".
        /// </summary>
        IMonitorDevice IMonitorDeviceMachineAuto;
        IMonitorDevice IMonitorDeviceMachineManual;
        #endregion

        #region 磅秤复归初始化所有点
        /// <summary>
        /// Handshake fired by SystemReset after the control-reset group has been written
        /// successfully; its completion only logs.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeSystemReset;
        /// <summary>
        /// PCControlReset writes false to every item of this group. A fully successful write leads
        /// on to SystemReset, and a write with any failed item is repeated in full.
        /// </summary>
        private ISubGroup ISubGroupPCControlReset;
        private bool isPCControlReset = true;
        #endregion

        #region 小车条码枪
        /// <summary>
        /// 扫描小车通信
        /// </summary>
        private NetRs232 netBarcode;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ScaleGroupParamModel">磅秤参数模型</param>
        /// <param name="ISubServer">通信读写服务端</param>
        /// <param name="IDeviceChannel">通信设备组</param>
        /// <param name="systemSetting">系统设置参数</param>
        /// <param name="CurrentWorkOrder">工单配方信息</param>
        /// <param name="ListRubberMaterialNotifys"></param>
        /// <param name="RubberMachineParameterNotify"></param>
        public RubberScalesEx(ScaleGroupParamModel ScaleGroupParamModel, ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel,
            Business.Common.SystemManage.SystemClass.SystemSetting systemSetting, Business.CustomModel.WorkOrderModel CurrentWorkOrder,
            ObservableCollection<RubberMaterialNotify> ListRubberMaterialNotifys, RubberMachineParameterNotify RubberMachineParameterNotify)
        {
            this.ScaleGroupParamModel = ScaleGroupParamModel;
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.SystemSetting = systemSetting;
            this.CurrentWorkOrder = CurrentWorkOrder;
            // ListRubberMaterialNotifys is an ObservableCollection held by reference. The
            // collection this class clears and refills is therefore the same one the caller bound
            // to its view.
            this.ListRubberMaterialNotifys = ListRubberMaterialNotifys;
            this.RubberMachineParameterNotify = RubberMachineParameterNotify;
            //扫描小车条码初始化，胶磅使用，其他磅秤不要
            try
            {
                // The barcode serial port is opened only when ScanRubberBarcode is on. When it is
                // off, netBarcode stays null, netBarcode_DataReceived returns early, and
                // ScanBarcodeCheckRun turns the upload signal on without waiting for a scan.
                if (SystemSetting.ScanRubberBarcode)
                {
                    string[] splitBarcode = this.SystemSetting.ScanBarcodeCOM.Split(',');

                    // ScanBarcodeCOM must split on commas into exactly five fields. Any other
                    // count leaves netBarcode null without a log entry.
                    if (splitBarcode.Count() == 5)
                    {
                        // Fields are taken in order: the first as the port name, the second and
                        // fourth as integers, the third cast to System.IO.Ports.Parity and the
                        // fifth to StopBits. For example, "COM3,9600,0,8,1" gives Parity value 0
                        // (None) and StopBits value 1 (One).
                        netBarcode = new NetRs232(splitBarcode[0], int.Parse(splitBarcode[1]), (System.IO.Ports.Parity)int.Parse(splitBarcode[2]), int.Parse(splitBarcode[3]), (System.IO.Ports.StopBits)int.Parse(splitBarcode[4]));
                        netBarcode.DataReceived += new NetRsDevice.NetWork.ReceiveEvent.StringDataReceivedHandler(netBarcode_DataReceived);
                        netBarcode.Open();

                    }
                }
            }
            catch (Exception ex)
            {
                // A parse or open failure is only logged. Construction goes on and the PLC
                // handshakes are still loaded, so the scale runs without the scanner.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);

            }

            // 加载通信service
            InitLoadPLCHandShake();
            // 加载配方写入service
            InitLoadFormula();
            // 加载计量启动交握service
            InitLoadMeasurementStart();
            // 加载数据上传
            InitLoadDataUpload();
            // 加载条码扫描
            InitLoadScanBarcode();
            // 加载排料启动交握
            InitLoadDischargeStart();
            // 加载中间桶排料启动交握
            InitLoadMiddleDischargeStart();
            // 加载系统复归
            InitLoadPCControlReset();
        }

        /// <summary>
        /// 加载PLC交握逻辑
        /// </summary>
        private void InitLoadPLCHandShake()
        {
            // All five handshake and monitor objects are created inside one try. An exception on
            // any Create call leaves the objects after it null; the error is only logged, and the
            // constructor carries on to the other Init methods.
            try
            {
                // 叫料
                IPLCRepuestHandshakeCall = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, ScaleGroupParamModel.CallFlagGroupName);
                // Call-material flow: DeviceActionComplete answers with ReceiveON,
                // ReceiveONComplete raises OnCallComplete and calls GetRequestOFF, and
                // RequestOFFComplete answers with ReceiveOFF. The ReceiveOFF and StartOFF
                // completion handlers are empty.
                IPLCRepuestHandshakeCall.DeviceActionComplete += IPLCRepuestHandshakeCall_DeviceActionComplete;
                IPLCRepuestHandshakeCall.ReceiveOFFComplete += IPLCRepuestHandshakeCall_ReceiveOFFComplete;
                IPLCRepuestHandshakeCall.ReceiveONComplete += IPLCRepuestHandshakeCall_ReceiveONComplete;
                IPLCRepuestHandshakeCall.RequestOFFComplete += IPLCRepuestHandshakeCall_RequestOFFComplete;
                IPLCRepuestHandshakeCall.StartOFFComplete += IPLCRepuestHandshakeCall_StartOFFComplete;
                // 数据上传
                IPLCRepuestHandshakeDataUpload = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, ScaleGroupParamModel.WeighingHandShakeGroupName);
                // Upload flow: DeviceActionComplete runs the barcode gate, ReceiveONComplete
                // starts the weighing read, and RequestOFFComplete answers with ReceiveOFF. The
                // StartOFFComplete handler is empty.
                IPLCRepuestHandshakeDataUpload.DeviceActionComplete += IPLCRepuestHandshakeDataUpload_DeviceActionComplete;
                IPLCRepuestHandshakeDataUpload.ReceiveOFFComplete += IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete;
                IPLCRepuestHandshakeDataUpload.ReceiveONComplete += IPLCRepuestHandshakeDataUpload_ReceiveONComplete;
                IPLCRepuestHandshakeDataUpload.RequestOFFComplete += IPLCRepuestHandshakeDataUpload_RequestOFFComplete;
                IPLCRepuestHandshakeDataUpload.StartOFFComplete += IPLCRepuestHandshakeDataUpload_StartOFFComplete;
                // 监听自动
                IMonitorDeviceMachineAuto = ISubServer.CreateMonitor("Auto");
                IMonitorDeviceMachineAuto.DeviceActionComplete += IMonitorDeviceMachineAuto_DeviceActionComplete;
                // 监听手动
                IMonitorDeviceMachineManual = ISubServer.CreateMonitor("Manual");
                IMonitorDeviceMachineManual.DeviceActionComplete += IMonitorDeviceMachineManual_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 开始计量
        /// </summary>
        public void MeasurementStart()
        {
            // Entry point for a new segment. RubberMaterialMetering picks the segment and material
            // to meter. The formula is written only when it reports a material, and the write's
            // completion then starts the PLC metering handshake.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("段计量开始");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());

                //修改原料状态为：计量中
                bool isMetering = RubberMaterialMetering();

                if (isMetering)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("段计量开始，下载新的配方");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    // isSectionMeteringRun=true makes the write use request handle TransactionID.
                    // The completion handler recognises that handle as a segment's first material
                    // and answers with MeasurementRun rather than with the upload OFF step.
                    FormulaWrite(true, 1);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("段计量开始没有原料需要计量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// Advances the work order's two-level state machine and reports whether a material is now
        /// in Metering. Segments go from DownloadFormula to Metering, and later to Discharge in
        /// UpdateScaleActualValue; materials go from WaitMetering to Metering to MeteringComplete.
        /// Each lookup takes the first match in list order, so at most one segment and one material
        /// are treated as current. Called from MeasurementStart and from JudgeNextMeasuringFlag(1).
        /// </summary>
        private bool RubberMaterialMetering()
        {
            bool result = false;
            //根据配方计算累计值
            try
            {
                // 当没有段在计量中时
                if (CurrentWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).Count() == 0)
                {
                    // 获取第一个等待计量的段
                    SectionFormulaModel FmSectionFormulaModel = CurrentWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.DownloadFormula).FirstOrDefault();

                    //有等段计量的段
                    if (FmSectionFormulaModel != null)
                    {
                        // A new segment is promoted only when none is already Metering, so calling
                        // this again mid-segment resumes that segment instead of starting the next
                        // one. The promoted segment's work order, formula, batch and section are
                        // copied to RubberMachineParameterNotify for display.
                        FmSectionFormulaModel.sectionFormulaState = SectionFormulaEnum.Metering;
                        // 参数列表显示
                        RubberMachineParameterNotify.WorkOrderNo = FmSectionFormulaModel.WorkOrderNo;
                        RubberMachineParameterNotify.FormulaNo = FmSectionFormulaModel.FormulaNo;
                        RubberMachineParameterNotify.CurrentBatch = FmSectionFormulaModel.CurrentBatch;
                        RubberMachineParameterNotify.CurrentSection = FmSectionFormulaModel.Section;
                    }
                }

                // 获取正在计量中段
                SectionFormulaModel sectionFormulaModel = CurrentWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                //有计量中的段
                if (sectionFormulaModel != null)
                {
                    FormulaDetailModel formulaDetailModel;

                    // 计算正在计量中的原料
                    formulaDetailModel = sectionFormulaModel.listFormulaDetails.Where(wm => wm.materialMeteringState == MeteringEnum.Metering).FirstOrDefault();
                    // A material already in Metering is resumed rather than skipped. Its barcode
                    // state is recomputed and StartTime reset, so with checking on, a scan made
                    // earlier must be repeated, and the weighing time is counted from this call.
                    if (formulaDetailModel != null)
                    {
                        // 继续计量当前原料
                        formulaDetailModel.materialMeteringState = MeteringEnum.Metering;
                        // 更新配方条码扫描状态
                        if (SystemSetting.rubberCheckModel.ContainsKey(formulaDetailModel.MaterialType))
                        {
                            // BarcodeState is chosen from SystemSetting.rubberCheckModel by
                            // material type. A configured type with IsCheck true starts as
                            // NotScanning and needs a scan. IsCheck false, or a type with no
                            // entry, starts as ScanComplete, so ScanBarcodeCheckRun lets the
                            // upload through without a scan.
                            Business.Common.SystemManage.SystemClass.SystemSetting.RubberCheckModel rubberCheckModel = SystemSetting.rubberCheckModel[formulaDetailModel.MaterialType];
                            if (rubberCheckModel.IsCheck)
                            {
                                formulaDetailModel.BarcodeState = BarcodeScanEnum.NotScanning;
                            }
                            else
                            {
                                formulaDetailModel.BarcodeState = BarcodeScanEnum.ScanComplete;

                            }
                        }
                        else
                        {
                            formulaDetailModel.BarcodeState = BarcodeScanEnum.ScanComplete;
                        }

                        // 开始计量
                        formulaDetailModel.StartTime = DateTime.Now;
                        result = true;
                    }
                    else
                    {
                        // 获取正在计量中段的所有原料
                        formulaDetailModel = sectionFormulaModel.listFormulaDetails.Where(wm => wm.materialMeteringState == MeteringEnum.WaitMetering).FirstOrDefault();
                        // With no material in Metering, the first WaitMetering material in list
                        // order becomes current and gets the same barcode rule as above.
                        if (formulaDetailModel != null)
                        {
                            // 执行下一个待计量原料
                            formulaDetailModel.materialMeteringState = MeteringEnum.Metering;
                            // 更新配方条码扫描状态
                            if (SystemSetting.rubberCheckModel.ContainsKey(formulaDetailModel.MaterialType))
                            {
                                Business.Common.SystemManage.SystemClass.SystemSetting.RubberCheckModel rubberCheckModel = SystemSetting.rubberCheckModel[formulaDetailModel.MaterialType];
                                if (rubberCheckModel.IsCheck)
                                {
                                    formulaDetailModel.BarcodeState = BarcodeScanEnum.NotScanning;
                                }
                                else
                                {
                                    formulaDetailModel.BarcodeState = BarcodeScanEnum.ScanComplete;
                                }
                            }
                            else
                            {
                                formulaDetailModel.BarcodeState = BarcodeScanEnum.ScanComplete;

                            }
                            // 开始计量
                            formulaDetailModel.StartTime = DateTime.Now;
                            result = true;
                        }
                        else
                        {
                            // No waiting material is left. False makes JudgeNextMeasuringFlag skip
                            // the formula write and go straight to the upload OFF step, and makes
                            // MeasurementStart only log.
                            result = false;
                        }
                    }

                    // The UI list is rebuilt whenever a segment is Metering, even when result is
                    // false. The work is queued to the thread pool and then marshalled onto the
                    // WPF dispatcher, so it runs after this method returns. It reads the material
                    // states as they are at that later moment, not as they were here.
                    try
                    {
                        ThreadPool.QueueUserWorkItem(delegate (object state)
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                // The list is cleared and refilled from scratch rather than
                                // updated in place, so row order follows listFormulaDetails and
                                // row objects held elsewhere are dropped from it.
                                ListRubberMaterialNotifys.Clear();
                                RubberMaterialNotify RubberMaterialNotify;
                                foreach (FormulaDetailModel fdm in sectionFormulaModel.listFormulaDetails)
                                {
                                    RubberMaterialNotify = new RubberMaterialNotify();
                                    RubberMaterialNotify.MaterialNo = fdm.MaterialNo;
                                    // SetValue and ActualValue are converted to double and
                                    // formatted with the default ToString; for example, a decimal
                                    // 12.50 shows as "12.5".
                                    RubberMaterialNotify.PlanValue = Convert.ToDouble(fdm.SetValue).ToString();
                                    RubberMaterialNotify.ActualValue = Convert.ToDouble(fdm.ActualValue).ToString();
                                    // Display codes are 2 for waiting, 1 for metering and 0 for
                                    // complete; any other state also shows 0.
                                    // UpdateScaleActualValue later finds the row to update by
                                    // looking for code 1.
                                    switch (fdm.materialMeteringState)
                                    {
                                        case MeteringEnum.WaitMetering:
                                            RubberMaterialNotify.MeteringState = 2;
                                            break;
                                        case MeteringEnum.Metering:
                                            RubberMaterialNotify.MeteringState = 1;
                                            break;
                                        case MeteringEnum.MeteringComplete:
                                            RubberMaterialNotify.MeteringState = 0;
                                            break;
                                        default:
                                            RubberMaterialNotify.MeteringState = 0;
                                            break;
                                    }
                                    ListRubberMaterialNotifys.Add(RubberMaterialNotify);
                                }
                            }));
                        });
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
            return result;
        }

        /// <summary>
        /// 加载配方写入service
        /// </summary>
        private void InitLoadFormula()
        {
            try
            {
                // One write group serves all formula writes. The completion handler subscribed
                // here receives every one of them and tells them apart only by request handle.
                ISubGroupFormula = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.FormulaGroupName);
                ISubGroupFormula.AsyncWriteComplete += ISubGroupFormula_AsyncWriteComplete;
                //超时倒计时器
                DountdownFormula = new Dountdown(90);
                // The elapsed handler expects the two values FormulaWrite passes to Start, a bool
                // then an int, and does nothing for any other shape.
                DountdownFormula.TimeElapsedComplete += DountdownFormula_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 配方写入
        /// </summary>
        /// <param name="isSectionMeteringRun">是否是段计量启动交握写入磁保持</param>
        /// <param name="MeasurementFlag">计量旗标 1:新料启动或磅秤内切换 2:物料称量完毕,及计量结束</param>
        private void FormulaWrite(bool isSectionMeteringRun, int MeasurementFlag)
        {

            // Writes either the full setpoints of the current material (MeasurementFlag 1) or only
            // the end-of-segment flag (MeasurementFlag 2), on a new task so the caller is not held
            // up. The request handle records the step: TransactionID for a segment's first
            // material, TransactionID+1 for a later material, and TransactionID+2 for the end
            // flag. ISubGroupFormula_AsyncWriteComplete uses the handle to choose the next step or
            // the retry.
            try
            {
                // 如果数据是写入过程中，则退出读取
                if (!isFormulaWrite)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入信号写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                    // A call made while a write is outstanding is dropped, not queued. The pending
                    // write's completion or timeout decides what happens next.
                    return;
                }

                Task task = new Task(() =>
                {
                    try
                    {
                        //修改读写计量旗标值
                        if (MeasurementFlag == 2)
                        {
                            // 读写配方Items
                            Item[] Items = new Item[1];
                            // 筛选对应读写对象赋值
                            foreach (Item item in this.ISubGroupFormula.DeviceGroup.ListItems)
                            {
                                // Only an item named MeasurementFlag is written here. Items[0]
                                // stays null if the group has no such item, and if several items
                                // match, the last one wins.
                                switch (item.Name)
                                {
                                    case "MeasurementFlag":
                                        Items[0] = new Item();
                                        Items[0].ClientHandle = item.ClientHandle;
                                        Items[0].Value = MeasurementFlag;
                                        break;
                                }

                            }
                            arrLog = new ArrayList();
                            arrLog.Add($"开始写入计量旗标{MeasurementFlag}");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                            // 启动配方写入超时计算
                            this.DountdownFormula.Start(isSectionMeteringRun, MeasurementFlag);

                            // The end flag goes out with handle TransactionID+2. The completion
                            // handler treats that handle as segment finished: it turns the upload
                            // request OFF and raises OnMeteringComplete.
                            isFormulaWrite = false;
                            // 写入胶料配方
                            this.ISubGroupFormula.AsyncWrite(Items, this.ISubGroupFormula.DeviceGroup.TransactionID + 2);

                            arrLog = new ArrayList();
                            arrLog.Add($"写入计量旗标结束{MeasurementFlag}");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        }
                        else
                        {
                            //获取正在计量的段
                            SectionFormulaModel sectionFormulaModel = CurrentWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                            if (sectionFormulaModel != null)
                            {
                                //获取正在计量的原料
                                FormulaDetailModel formulaDetailModel = sectionFormulaModel.listFormulaDetails.Where(wm => wm.materialMeteringState == MeteringEnum.Metering).FirstOrDefault();
                                // The write array has five slots, filled from the first five items
                                // of the group in list order. Items beyond the fifth are ignored,
                                // and if the group has fewer than five items, the remaining slots
                                // stay null.
                                if (formulaDetailModel != null)
                                {
                                    // 读写配方Items
                                    Item[] Items = new Item[5];
                                    // 筛选对应读写对象赋值
                                    for (int i = 0; i < this.ISubGroupFormula.DeviceGroup.ListItems.Count; i++)
                                    {
                                        // 只赋值5个读写对象
                                        if (Items.Count() > i)
                                        {
                                            Items[i] = new Item();
                                            Items[i].ClientHandle = this.ISubGroupFormula.DeviceGroup.ListItems[i].ClientHandle;
                                            switch (this.ISubGroupFormula.DeviceGroup.ListItems[i].Name)
                                            {
                                                case "SetValue":
                                                    // Decimal setpoints become integer counts by scaling
                                                    // by 10 to the item's DecimalDigit and then
                                                    // flooring. For example, SetValue 12.345 with
                                                    // DecimalDigit 2 gives 1234.5, which is written as
                                                    // 1234. Flooring drops the fraction rather than
                                                    // rounding it, and a negative value moves away from
                                                    // zero: -1.234 at 2 digits gives -124.
                                                    Items[i].Value = Math.Floor(formulaDetailModel.SetValue * (decimal)Math.Pow(10, this.ISubGroupFormula.DeviceGroup.ListItems[i].DecimalDigit));
                                                    break;
                                                case "Drop":
                                                    Items[i].Value = Math.Floor(formulaDetailModel.Drop * (decimal)Math.Pow(10, this.ISubGroupFormula.DeviceGroup.ListItems[i].DecimalDigit));
                                                    break;
                                                // OverproofUp and OverproofDown are scaled the same
                                                // way. Speed, StopValue, AreaNo and BucketNo appear
                                                // in the log line below but are not written by this
                                                // method.
                                                case "OverproofUp":
                                                    Items[i].Value = Math.Floor(formulaDetailModel.OverproofUp * (decimal)Math.Pow(10, this.ISubGroupFormula.DeviceGroup.ListItems[i].DecimalDigit));
                                                    break;
                                                case "OverproofDown":
                                                    Items[i].Value = Math.Floor(formulaDetailModel.OverproofDown * (decimal)Math.Pow(10, this.ISubGroupFormula.DeviceGroup.ListItems[i].DecimalDigit));
                                                    break;
                                                // Here the flag is 1, which marks a new material
                                                // rather than the end of the segment.
                                                case "MeasurementFlag":
                                                    Items[i].Value = MeasurementFlag;
                                                    break;
                                            }
                                        }
                                    }
                                    arrLog = new ArrayList();
                                    arrLog.Add($"磅秤:{ScaleGroupParamModel.ScaleType.ToString()},管道号:{formulaDetailModel.ConduitNoSort},设置值:{formulaDetailModel.SetValue}，一段变速:{formulaDetailModel.Speed},落差:{formulaDetailModel.Drop}，停止重量:{formulaDetailModel.StopValue},允差下限:{formulaDetailModel.OverproofDown},允差上限:{formulaDetailModel.OverproofUp},原料区号:{formulaDetailModel.AreaNo},桶号:{formulaDetailModel.BucketNo},工单编号:{sectionFormulaModel.WorkOrderNo},批次:{sectionFormulaModel.CurrentBatch},计量旗标{MeasurementFlag}" + " send");
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());

                                    arrLog = new ArrayList();
                                    arrLog.Add("开始写入配方数据");
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                                    // 启动配方写入超时计算
                                    this.DountdownFormula.Start(isSectionMeteringRun, MeasurementFlag);

                                    // The handle is TransactionID when isSectionMeteringRun is
                                    // true, which is answered with MeasurementRun. Otherwise it is
                                    // TransactionID+1, which is answered with the upload OFF step.
                                    isFormulaWrite = false;
                                    // 写入胶料配方
                                    this.ISubGroupFormula.AsyncWrite(Items, isSectionMeteringRun ? this.ISubGroupFormula.DeviceGroup.TransactionID : this.ISubGroupFormula.DeviceGroup.TransactionID + 1);

                                    arrLog = new ArrayList();
                                    arrLog.Add("写入配方数据结束");
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                                }
                                else
                                {
                                    // There is a Metering segment but no Metering material, so
                                    // nothing is written and the busy flag is reset; later calls
                                    // are not blocked.
                                    isFormulaWrite = true;
                                }

                            }
                            else
                            {
                                // There is no Metering segment, so nothing is written and no
                                // completion will arrive for this call; the busy flag is therefore
                                // reset here.
                                isFormulaWrite = true;
                                arrLog = new ArrayList();
                                arrLog.Add("没有段的胶料配方");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception inside the task resets the busy flag. If DountdownFormula
                        // was already started, its elapse repeats the write; if the exception came
                        // before Start, nothing repeats it.
                        isFormulaWrite = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                });

                task.Start();
            }
            catch (Exception ex)
            {
                isFormulaWrite = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 写入胶料配方完成
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupFormula_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            // Completion handler for every formula write. The request handle, compared with
            // TransactionID, tells which of the three steps this was, and the outcome picks either
            // the next step or a retry of the same write. A write counts as successful only if
            // ItemValues is not null and no item has ResultID false.
            try
            {
                // 写入超时倒计时停止
                this.DountdownFormula.Stop();

                // A handle that does not parse becomes 0. Unless TransactionID is 0 or -1, that
                // falls into the last branch and is handled as the end-of-segment step.
                int requestHandleValue;
                int.TryParse(requestHandle.ToString(), out requestHandleValue);

                // The busy flag is reset before any follow-up, so the retries below, which call
                // FormulaWrite, are not rejected by its guard.
                isFormulaWrite = true;
                // 判断写入是否成功
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());

                    // 执行计量启动交握
                    if (requestHandleValue == ISubGroupFormula.DeviceGroup.TransactionID)
                    {
                        // Handle TransactionID: the first material of a segment is now on the PLC,
                        // so the metering handshake is started.
                        arrLog = new ArrayList();
                        arrLog.Add("配方写入成功，一段第一个料,执行计量启动");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        // 写入成功，段内第一个料计量启动
                        MeasurementRun();
                    }
                    // 段内切料
                    else if (requestHandleValue == ISubGroupFormula.DeviceGroup.TransactionID + 1)
                    {
                        // Handle TransactionID+1: the next material's setpoints are in place, so
                        // the upload request that carried the previous material is wound down.
                        arrLog = new ArrayList();
                        arrLog.Add("配方写入成功，一段中料切换");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        // 交握开始写入OFF
                        IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                    }
                    // 段完成计量
                    else
                    {
                        // Any other handle means the end flag was written. The upload handshake is
                        // wound down and the owner is told that metering for this segment is
                        // finished; UpdateScaleActualValue has already set the segment itself to
                        // Discharge.
                        arrLog = new ArrayList();
                        arrLog.Add($"配方的计量旗标写入完成，一段计量结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        // 交握开始写入OFF
                        IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                        if (OnMeteringComplete != null)
                        {
                            OnMeteringComplete(ScaleGroupParamModel.ScaleType);
                        }
                    }
                }
                else
                {
                    // On failure the same step is written again at once, chosen by handle. There
                    // is no retry limit, so a write that keeps failing repeats until one succeeds.
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                    // 重新写入
                    if (requestHandleValue == ISubGroupFormula.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("配方写入失败，一段第一个料,重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        FormulaWrite(true, 1);
                    }
                    else if (requestHandleValue == ISubGroupFormula.DeviceGroup.TransactionID + 1)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("配方写入失败，一段中料切换,重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        FormulaWrite(false, 1);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"配方的计量旗标写入失败，一段计量结束,重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        // A failed end flag is written again with flag 2; isSectionMeteringRun has
                        // no effect in that branch.
                        FormulaWrite(false, 2);
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 写入超时
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownFormula_TimeElapsedComplete(Object[] ActionEventArgs)
        {
            // Reached when no write completion arrived in time. The busy flag is reset first so
            // the repeated FormulaWrite is not blocked by its own guard.
            try
            {
                isFormulaWrite = true;
                // With anything other than two arguments, no retry happens and the busy flag
                // simply stays cleared.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 2)
                {
                    bool isSectionMeteringRun = (bool)ActionEventArgs[0];
                    int WriteFlag = (int)ActionEventArgs[1];

                    FormulaWrite(isSectionMeteringRun, WriteFlag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 获取称量数据对象、启动倒计时器
        /// </summary>
        private void InitLoadDataUpload()
        {
            // Prepares the group read by GetWeighing and its timeout. The values read become the
            // current material's actual weight in UpdateScaleActualValue.
            try
            {
                // 数据上传
                ISubGroupWeighing = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.WeighingGroupName);
                ISubGroupWeighing.AsyncReadComplete += ISubGroupWeighing_AsyncReadComplete;
                //超时倒计时器
                DountdownWeighing = new Dountdown(90);
                DountdownWeighing.TimeElapsedComplete += DountdownWeighing_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 上传交握点位写入True完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_DeviceActionComplete(Object ActionEventArgs)
        {
            // The PLC has raised its upload request for the material it has just weighed. Before
            // the PC answers ON, ScanBarcodeCheckRun checks whether this material still needs a
            // barcode. If it does, the answer waits for an accepted scan in
            // netBarcode_DataReceived.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 数据上传交握点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                arrLog = new ArrayList();
                arrLog.Add("判断是否需要条码扫描确认 ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                ScanBarcodeCheckRun();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 开始写入ON成功 开始执行格料重量读取
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_ReceiveONComplete(Object ActionEventArgs)
        {
            // The PC's ON answer has been written, so the weight is read now; that read is what
            // moves the cycle on to the next material.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                GetWeighing();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 开始写入OFF成功
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete(Object ActionEventArgs)
        {
            // End of one upload exchange, with both signals OFF. The next material's cycle starts
            // when the PLC raises the upload request again.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }

        }

        /// <summary>
        /// 开始写入OFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void IPLCRepuestHandshakeDataUpload_RequestOFFComplete(Object ActionEventArgs)
        {
            // The PLC has dropped its request, so the PC drops its answer, which leaves the
            // handshake ready for the next material.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete,开始写入PC 数据上传OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());

                IPLCRepuestHandshakeDataUpload.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        private void IPLCRepuestHandshakeDataUpload_StartOFFComplete(Object ActionEventArgs)
        {

        }

        /// <summary>
        /// 读取上一段计量重量
        /// </summary>
        private void GetWeighing()
        {

            // Starts the weighing read on a new task. The guard drops a second call while a read
            // is outstanding; the read-complete handler or the DountdownWeighing timeout clears
            // it.
            try
            {
                // 读取过程中,退出执行
                if (!isWeighingRead)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取称量数据过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                    return;
                }
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始读取称量数据");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                        // 启动称量数据读取超时计算
                        this.DountdownWeighing.Start();

                        // AsyncRead is given null items and handle TransactionID; the
                        // read-complete handler does not look at the handle.
                        isWeighingRead = false;
                        // 读取原料重量
                        this.ISubGroupWeighing.AsyncRead(null, this.ISubGroupWeighing.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("读取称量数据结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                    }
                    catch (Exception ex)
                    {
                        isWeighingRead = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                });

                task.Start();


            }
            catch (Exception ex)
            {
                isWeighingRead = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 格料物理槽重量读取成功
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupWeighing_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            // Completion handler for the weighing read. Returned values are matched to the group's
            // items by ClientHandle and scaled back to decimals before UpdateScaleActualValue uses
            // them.
            try
            {
                // 读取超时倒计时停止
                this.DountdownWeighing.Stop();

                isWeighingRead = true;
                // 判断读取是否成功
                if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
                {
                    // One false ResultID, or a null array, sends the whole read again. There is
                    // no retry limit.
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量成功，更新队列中相对应的桶的计量重量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());

                    // 取得格料物理槽重量
                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    // The dictionary is filled in the group's item order, keyed by ClientHandle. A
                    // handle returned twice keeps its first value, and returned values whose
                    // handle is not in the group are dropped.
                    foreach (Item item in ISubGroupWeighing.DeviceGroup.ListItems)
                    {
                        foreach (Item value in ItemValues)
                        {
                            if (item.ClientHandle == value.ClientHandle)
                            {
                                if (!dItemValues.ContainsKey(item.ClientHandle))
                                {
                                    // Raw counts are divided by 10 to the DecimalDigit, the
                                    // inverse of the formula write; for example, DecimalValue 1234
                                    // with DecimalDigit 2 gives 12.34.
                                    dItemValues.Add(item.ClientHandle, value.DecimalValue / Math.Pow(10, value.DecimalDigit));
                                }
                            }
                        }
                    }
                    // 更新磅秤队列中的桶重量并检测判定
                    UpdateScaleActualValue(dItemValues);

                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量失败，重新获取");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                    // A failed read is repeated straight away. The busy flag was already reset
                    // above, so GetWeighing's guard lets the read through.
                    GetWeighing();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 读取称量数据超时
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownWeighing_TimeElapsedComplete(Object[] ActionEventArgs)
        {
            // Timeout for the weighing read: the flag is reset and the read is issued again, with
            // no limit on repeats.
            try
            {
                isWeighingRead = true;
                arrLog = new ArrayList();
                arrLog.Add("获取重量失败,获取超时,重新获取");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                GetWeighing();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 更新队列中待计量原料的计量重量
        /// </summary>
        /// <param name="dItemValues"></param>
        private void UpdateScaleActualValue(Dictionary<int, double> dItemValues)
        {
            // Applies one weighing result on a new task. It marks the current material complete,
            // stores its actual weight and elapsed time, raises the record events and updates its
            // UI row. It then picks the next step through JudgeNextMeasuringFlag.
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        //获取正在计量的段
                        SectionFormulaModel sectionFormulaModel = CurrentWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                        if (sectionFormulaModel != null)
                        {
                            //获取正在计量的原料
                            FormulaDetailModel fdm = sectionFormulaModel.listFormulaDetails.Where(wm => wm.materialMeteringState == MeteringEnum.Metering).FirstOrDefault();
                            // Only the first Metering material takes the weight, which comes from
                            // whichever key the dictionary enumerates first, so the first matching
                            // item of the weighing group supplies it. If no material is Metering,
                            // no weight is stored, but the segment is still checked for completion
                            // below.
                            if (fdm != null)
                            {
                                // 更新原料计量状态：计量完成
                                fdm.materialMeteringState = MeteringEnum.MeteringComplete;
                                // 更新实量
                                fdm.ActualValue = (decimal)dItemValues[dItemValues.Keys.FirstOrDefault()];
                                // Record building and event raising sit in their own try. A
                                // failing handler or record field is logged under the Schedul type
                                // and does not stop the UI update or the next-step decision.
                                try
                                {
                                    arrLog = new ArrayList();
                                    arrLog.Add($"称量，工单号:{sectionFormulaModel.WorkOrderNo},批次号:{sectionFormulaModel.CurrentBatch},段:{sectionFormulaModel.Section},原料编号:{fdm.MaterialNo},设定重量:{fdm.SetValue},计量重量:{fdm.ActualValue}");
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());

                                    // 计算计量时间
                                    TimeSpan timeSpan = DateTime.Now.Subtract(fdm.StartTime).Duration();
                                    // Elapsed whole seconds since StartTime, with the fraction
                                    // dropped: a span of 83.7 seconds gives 83. Duration makes the
                                    // span positive even if the clock was set back. LowSpeedTime
                                    // is not measured here and is stored as 0.
                                    fdm.HighSpeedTime = (int)timeSpan.TotalSeconds;
                                    fdm.LowSpeedTime = 0;

                                    // 数据保存
                                    AutoScale.Model.AWS.WeighingRecordModel weighingRecord = new AutoScale.Model.AWS.WeighingRecordModel();
                                    weighingRecord.WorkOrderNo = sectionFormulaModel.WorkOrderNo;
                                    // ScaleNo is the numeric value of the ScaleType enum as text,
                                    // not its name.
                                    weighingRecord.ScaleNo = ((int)ScaleGroupParamModel.ScaleType).ToString();
                                    weighingRecord.StepNo = sectionFormulaModel.Section;
                                    weighingRecord.Batch = sectionFormulaModel.CurrentBatch;
                                    // ChannelNo is Sequence converted through its text form with
                                    // int.Parse.
                                    weighingRecord.ChannelNo = int.Parse(fdm.Sequence.ToString());
                                    weighingRecord.MaterialNo = fdm.MaterialNo;
                                    weighingRecord.WeighingValue = fdm.ActualValue;
                                    // Bucket and area numbers are stored as 0 in the record,
                                    // although the formula log prints the material's own AreaNo
                                    // and BucketNo.
                                    weighingRecord.BucketNo = 0;
                                    weighingRecord.AreaNo = 0;
                                    weighingRecord.Barcode = fdm.Barcode;
                                    // StartTime is stored as text to the millisecond in the
                                    // yyyy-MM-dd HH:mm:ss.fff pattern.
                                    weighingRecord.StartTime = fdm.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                    weighingRecord.HighSpeedTime = fdm.HighSpeedTime;
                                    weighingRecord.LowSpeedTime = fdm.LowSpeedTime;
                                    weighingRecord.OperatorID = SystemSetting.OperatorID;
                                    // 条码校验信息
                                    weighingRecord.rubberCheckModel = new AutoScale.Model.AWS.RubberCheckModel();
                                    // The record copies the three check options configured for the
                                    // material's type; a type with no entry gets all three set to
                                    // false.
                                    if (SystemSetting.rubberCheckModel.ContainsKey(fdm.MaterialType))
                                    {
                                        Business.Common.SystemManage.SystemClass.SystemSetting.RubberCheckModel rubberCheckModel = SystemSetting.rubberCheckModel[fdm.MaterialType];
                                        weighingRecord.rubberCheckModel.BuckleWeight = rubberCheckModel.BuckleWeight;
                                        weighingRecord.rubberCheckModel.ExpirationDate = rubberCheckModel.ExpirationDate;
                                        weighingRecord.rubberCheckModel.Rescan = rubberCheckModel.Rescan;
                                    }
                                    else
                                    {
                                        weighingRecord.rubberCheckModel.BuckleWeight = false;
                                        weighingRecord.rubberCheckModel.ExpirationDate = false;
                                        weighingRecord.rubberCheckModel.Rescan = false;
                                    }

                                    // 数据存储到数据库
                                    if (WeighingRecord != null)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add("触发数据保存事件，执行DB保存");
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                                        // Raised on the task thread, not the UI thread; the
                                        // handler receives a new list holding only this record.
                                        WeighingRecord(ScaleGroupParamModel.ScaleType, new List<AutoScale.Model.AWS.WeighingRecordModel>() { weighingRecord });
                                    }

                                    // 条码数据存储
                                    if (ScaleWeighingRecordBarcode != null)
                                    {
                                        // rubber scanner
                                        if (SystemSetting.ScanRubberBarcode)
                                        {
                                            // The barcode record event fires only when
                                            // ScanRubberBarcode is on. It uses the same record,
                                            // whose Barcode is the material's Barcode as
                                            // UpdateScanBarcode last set it.
                                            arrLog = new ArrayList();
                                            arrLog.Add("触发条码保存事件，执行DB保存");
                                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                                            ScaleWeighingRecordBarcode(ScaleGroupParamModel.ScaleType, new List<AutoScale.Model.AWS.WeighingRecordModel>() { weighingRecord });
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedul);
                                }

                                // The UI change is queued to the thread pool and then run on the
                                // dispatcher, so this task is not blocked. It sets the text of the
                                // row still marked as metering to the same first value used for
                                // ActualValue.
                                try
                                {
                                    // UI记录列表显示修改
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(delegate (object Param)
                                    {
                                        Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            RubberMaterialNotify RubberMaterialNotify = ListRubberMaterialNotifys.Where(wm => wm.MeteringState == 1).FirstOrDefault();
                                            if (RubberMaterialNotify != null)
                                            {
                                                RubberMaterialNotify.ActualValue = dItemValues[dItemValues.Keys.FirstOrDefault()].ToString();
                                            }
                                        }));
                                    }));
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                                }
                            }

                            // 获取正在计量中段的所有原料
                            if (sectionFormulaModel.listFormulaDetails.Where(wm => wm.materialMeteringState != MeteringEnum.MeteringComplete).Count() == 0)
                            {
                                // 段计量完成
                                sectionFormulaModel.sectionFormulaState = SectionFormulaEnum.Discharge;
                                // 段内原料全部计量完成
                                JudgeNextMeasuringFlag(2);

                            }
                            else
                            {
                                // 计算原料计量
                                JudgeNextMeasuringFlag(1);
                            }
                        }
                        else
                        {
                            // No segment is Metering, so there is nothing to update. The
                            // end-of-segment flag is written anyway, which leads to the upload OFF
                            // step and OnMeteringComplete.
                            arrLog = new ArrayList();
                            arrLog.Add("段配方为空,程序逻辑有问题");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString());
                            // 结束当前段计量
                            JudgeNextMeasuringFlag(2);
                        }


                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }


                });

                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 决定下一次计量的旗标
        /// </summary>
        /// <param name="MeteringFlag">1:新料启动或磅秤内切换,主计量磁保持+1 2:物料称量完毕,及计量结束</param>
        private void JudgeNextMeasuringFlag(int MeteringFlag)
        {
            // Chooses what follows a weighed material, after first clearing the displayed barcode.
            // Flag 1 means more materials may remain: the next one is made current and its
            // setpoints are written with handle TransactionID+1, or, if none is waiting, the
            // upload request is wound down directly. Any other flag writes the end-of-segment flag
            // with handle TransactionID+2.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add($"计量旗标:{MeteringFlag}");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                //清空胶料条码
                RubberMachineParameterNotify.RubberBarcode = "";

                //1：段内切料 其他：本段最后一料
                if (MeteringFlag == 1)
                {
                    arrLog = new ArrayList();
                    arrLog.Add($"修改原料的计量状态，开始执行计量过程");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    //计算原料计量
                    bool isMetering = RubberMaterialMetering();

                    if (isMetering)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"执行配方下载,下一个料的配方");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        FormulaWrite(false, 1);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"当前段没有原料需要计量，开始执行获取上传讯号OFF");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        // With no material to write, no formula completion will call
                        // GetRequestOFF, so it is called here to finish the upload handshake.
                        IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                    }

                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add($"当前段所有原料全部计量完成");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    FormulaWrite(false, 2);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        #region 计量启动交握
        private void InitLoadMeasurementStart()
        {
            try
            {
                IPCRequestHandshakeMeasurementRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.MeasurementStartGroupName);
                IPCRequestHandshakeMeasurementRun.DeviceActionComplete += IPCRequestHandshakeMeasurementRun_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        /// <summary>
        /// 执行计量流程
        /// </summary>
        private void MeasurementRun()
        {
            // Fires the metering handshake on a new task. If InitLoadMeasurementStart left it
            // null, nothing happens.
            try
            {
                if (this.IPCRequestHandshakeMeasurementRun != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行计量启动交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                            this.IPCRequestHandshakeMeasurementRun.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                        }
                    });

                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        private void IPCRequestHandshakeMeasurementRun_DeviceActionComplete(Object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行计量启动交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        #endregion

        #region 扫码交握
        /// <summary>
        /// 启动条码扫描交互
        /// </summary>
        public void ScanBarcodeCheckRun()
        {
            // Gate between the PLC's upload request and the PC's ON answer. Without barcode
            // scanning, the answer is given at once. With scanning, a material whose scan is
            // already complete is answered at once; otherwise it is marked WaitScanning with its
            // barcode cleared, and the answer is left to the next accepted scan in
            // netBarcode_DataReceived.
            try
            {
                // 判断对应的磅秤需不需要扫描条码
                if (SystemSetting.ScanRubberBarcode)
                {
                    lock (scanBarcodeState)
                    {
                        FormulaDetailModel fdm;
                        // 获取正在计量中的原料
                        if (GetMeteringFormulaDetail(out fdm))
                        {

                            // 当计量完成，且条码扫描也完成时
                            if (fdm.BarcodeState == BarcodeScanEnum.ScanComplete)
                            {
                                // The scan is already complete, either from an earlier scan or
                                // because the type needs none, so the PLC is answered now.
                                arrLog = new ArrayList();
                                arrLog.Add("开始写入PC 数据上传 TRUE");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                                // 称量信号ON
                                IPLCRepuestHandshakeDataUpload.ReceiveON();
                            }
                            else
                            {
                                // 等待扫描条码
                                UpdateScanBarcode(BarcodeScanEnum.WaitScanning, "");
                            }
                        }
                        else
                        {
                            // No material is Metering, so the PLC request is left unanswered and a
                            // log line is written.
                            arrLog = new ArrayList();
                            arrLog.Add("判断是否需要扫描条码时，没有正在计量的料 ");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        }
                    }

                }
                else
                {
                    // Scanning is off, so no lock is taken and the answer is given straight away.
                    arrLog = new ArrayList();
                    arrLog.Add("不需要条码验证，PLC 上传讯号开始ON ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    // 计量完成
                    arrLog = new ArrayList();
                    arrLog.Add("开始写入PC 数据上传 TRUE");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    IPLCRepuestHandshakeDataUpload.ReceiveON();
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }

        }

        /// <summary>
        /// 取得当前正在称量中的料
        /// </summary>
        /// <param name="ScanMaterial"></param>
        /// <returns></returns>
        private bool GetMeteringFormulaDetail(out FormulaDetailModel ScanMaterial)
        {
            // Returns a new FormulaDetailModel holding copies of MaterialNo, MaterialType and
            // BarcodeState from the first Metering material of the first Metering segment. Changes
            // to the returned object do not reach the work order; UpdateScanBarcode writes state
            // back. When the method returns false, the out value is an empty model, never null.
            bool result = false;
            ScanMaterial = new FormulaDetailModel();

            try
            {
                // 获取正在计量中段
                SectionFormulaModel sectionFormulaModel = CurrentWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                //有计量中的段
                if (sectionFormulaModel != null)
                {

                    // 计算正在计量中的原料
                    FormulaDetailModel formulaDetailModel = sectionFormulaModel.listFormulaDetails.Where(wm => wm.materialMeteringState == MeteringEnum.Metering).FirstOrDefault();
                    if (formulaDetailModel != null)
                    {
                        ScanMaterial.MaterialNo = formulaDetailModel.MaterialNo;
                        ScanMaterial.MaterialType = formulaDetailModel.MaterialType;
                        ScanMaterial.BarcodeState = formulaDetailModel.BarcodeState;

                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
            return result;

        }

        /// <summary>
        /// 更新扫描条码状态
        /// </summary>
        /// <param name="barcodeState"></param>
        /// <param name="Barcode"></param>
        private void UpdateScanBarcode(BarcodeScanEnum barcodeState, string Barcode)
        {
            // Writes the barcode state and barcode text onto the live Metering material. If no
            // segment or material is Metering, the call changes nothing.
            try
            {
                SectionFormulaModel sectionFormulaModel = CurrentWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                //有计量中的段
                if (sectionFormulaModel != null)
                {
                    // 计算正在计量中的原料
                    FormulaDetailModel formulaDetailModel = sectionFormulaModel.listFormulaDetails.Where(wm => wm.materialMeteringState == MeteringEnum.Metering).FirstOrDefault();
                    if (formulaDetailModel != null)
                    {
                        // 更新条码扫描状态
                        formulaDetailModel.BarcodeState = barcodeState;

                        // 更新原料条码
                        formulaDetailModel.Barcode = Barcode;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }

        }

        /// <summary>
        /// 接收到扫描条码枪数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        public void netBarcode_DataReceived(object sender, String data)
        {
            // Handles one barcode read from the scanner port, based on the current material's
            // BarcodeState. NotScanning means the scan came before weighing finished, so it is
            // only validated and recorded. WaitScanning means the PLC is already waiting, so an
            // accepted scan also turns the upload signal ON. ScanComplete means a barcode was
            // already taken, and the new one is rejected. ScanFlagStart writes 0 for an accepted
            // scan and 1 for a rejected one.
            try
            {

                // 当系统没有开启扫描时，退出处理队列
                if (!SystemSetting.ScanRubberBarcode) return;

                // 当前正在计量添加条码，退出处理队列
                if (!isScanComplete)
                {
                    // A read that arrives while the previous one is still being handled is dropped
                    // and only logged, not queued.
                    arrLog = new ArrayList();
                    arrLog.Add($"正在扫描验证中...{data}");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                    return;
                }

                isScanComplete = false;
                FormulaDetailModel fdm;
                lock (scanBarcodeState)
                {
                    //读取当前正在计量原料
                    if (GetMeteringFormulaDetail(out fdm))
                    {
                        AutoScale.Model.AWS.MaterialBarcodeModel materialBarcode = new AutoScale.Model.AWS.MaterialBarcodeModel();
                        switch (fdm.BarcodeState)
                        {
                            case BarcodeScanEnum.NotScanning:

                                materialBarcode.Barcode = data;
                                materialBarcode.MaterialNo = fdm.MaterialNo;
                                materialBarcode.rubberCheckModel = new AutoScale.Model.AWS.RubberCheckModel();
                                if (SystemSetting.rubberCheckModel.ContainsKey(fdm.MaterialType))
                                {
                                    Business.Common.SystemManage.SystemClass.SystemSetting.RubberCheckModel rubberCheckModel = SystemSetting.rubberCheckModel[fdm.MaterialType];
                                    materialBarcode.rubberCheckModel.BuckleWeight = rubberCheckModel.BuckleWeight;
                                    materialBarcode.rubberCheckModel.ExpirationDate = rubberCheckModel.ExpirationDate;
                                    materialBarcode.rubberCheckModel.Rescan = rubberCheckModel.Rescan;
                                }
                                else
                                {
                                    materialBarcode.rubberCheckModel.BuckleWeight = false;
                                    materialBarcode.rubberCheckModel.ExpirationDate = false;
                                    materialBarcode.rubberCheckModel.Rescan = false;

                                }
                                arrLog = new ArrayList();
                                arrLog.Add($"计量未完成，条码已扫描成功:{data},原料编号：{fdm.MaterialNo}");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                #region 通用条码扫描 20.4.10

                                // In this branch a barcode counts as general only if it is
                                // strictly longer than ScanGeneralBarcode and starts with it,
                                // ignoring case. For example, with prefix "GEN" the scan "gen123"
                                // matches, while "GEN" alone goes to the database check. A general
                                // barcode is accepted without consulting the database.
                                if (materialBarcode.Barcode.Length > SystemSetting.ScanGeneralBarcode.Length)
                                {
                                    if (materialBarcode.Barcode.Substring(0, SystemSetting.ScanGeneralBarcode.Length).ToUpper() == SystemSetting.ScanGeneralBarcode.ToUpper())
                                    {
                                        #region 正常料扫描条码
                                        // 显示扫描的条形码
                                        RubberMachineParameterNotify.RubberBarcode = data;
                                        // 更新称量队列条码信息及计量状态
                                        UpdateScanBarcode(BarcodeScanEnum.ScanComplete, data);
                                        // 写入扫描计时器值
                                        ScanFlagStart(0);
                                        arrLog = new ArrayList();
                                        arrLog.Add($"计量未完成，扫描的条码为通用条码,当前料号扫描状态修改为扫描完成");
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                        #endregion
                                    }
                                    else
                                    {
                                        #region  条码校验
                                        bool isCheckResult = false;
                                        try
                                        {
                                            // CheckRubberScaleBarcode receives the barcode, the
                                            // material number and the type's three check options,
                                            // and its bool decides acceptance.
                                            isCheckResult = this.bMaterialBarcode.CheckRubberScaleBarcode(materialBarcode);

                                        }
                                        catch
                                        {
                                            // If the check throws, the operator is asked whether
                                            // to carry on. On Yes the material is marked
                                            // ScanComplete, the re-read below finds that, and the
                                            // handler returns; the finally block resets
                                            // isScanComplete. On No the state is unchanged,
                                            // isCheckResult stays false, and the code falls
                                            // through to the rejection branch, which writes scan
                                            // flag 1.
                                            RubberBarcodeCheckException(fdm.BarcodeState, data);
                                            FormulaDetailModel promptedFdm;
                                            if (GetMeteringFormulaDetail(out promptedFdm) && promptedFdm.BarcodeState == BarcodeScanEnum.ScanComplete) return;
                                        }

                                        // 正常料，验证条码
                                        if (isCheckResult)
                                        {
                                            //更新条形码已扫描数值
                                            try
                                            {
                                                // After acceptance the barcode is recorded through
                                                // UpdateRubberScaleBarcode. It is then shown, stored
                                                // on the material as ScanComplete, and signalled to
                                                // the PLC with flag 0. If the update call throws,
                                                // none of these steps follow and the material keeps
                                                // its state.
                                                bool isResult = this.bMaterialBarcode.UpdateRubberScaleBarcode(materialBarcode);

                                                #region 正常料扫描条码
                                                // 显示扫描的条形码
                                                RubberMachineParameterNotify.RubberBarcode = data;
                                                // 更新称量队列条码信息及计量状态
                                                UpdateScanBarcode(BarcodeScanEnum.ScanComplete, data);
                                                // 写入扫描计时器值
                                                ScanFlagStart(0);
                                                arrLog = new ArrayList();
                                                arrLog.Add($"计量未完成，扫描的条码为数据库条码,当前料号扫描状态修改为扫描完成");
                                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                                #endregion
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                                            }
                                        }
                                        else
                                        {
                                            #region 异常料扫描条码
                                            // A rejected barcode leaves BarcodeState unchanged, so
                                            // the next scan goes through this same branch again;
                                            // the PLC is told of the rejection by scan flag 1.
                                            arrLog = new ArrayList();
                                            arrLog.Add($"计量未完成，扫描的条码为数据库条码,条码不匹配");
                                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                            // 写入扫描计时器值
                                            ScanFlagStart(1);

                                            #endregion
                                        }
                                        #endregion
                                    }
                                }
                                else
                                {
                                    #region  条码校验
                                    // A barcode no longer than ScanGeneralBarcode skips the prefix
                                    // test and goes straight to the database check, with the same
                                    // outcomes as above.
                                    bool isCheckResult = false;
                                    try
                                    {
                                        isCheckResult = this.bMaterialBarcode.CheckRubberScaleBarcode(materialBarcode);

                                    }
                                    catch
                                    {
                                        RubberBarcodeCheckException(fdm.BarcodeState, data);
                                        FormulaDetailModel promptedFdm;
                                        if (GetMeteringFormulaDetail(out promptedFdm) && promptedFdm.BarcodeState == BarcodeScanEnum.ScanComplete) return;
                                    }

                                    // 正常料，验证条码
                                    if (isCheckResult)
                                    {
                                        //更新条形码已扫描数值
                                        try
                                        {
                                            bool isResult = this.bMaterialBarcode.UpdateRubberScaleBarcode(materialBarcode);

                                            #region 正常料扫描条码
                                            // 显示扫描的条形码
                                            RubberMachineParameterNotify.RubberBarcode = data;
                                            // 更新称量队列条码信息及计量状态
                                            UpdateScanBarcode(BarcodeScanEnum.ScanComplete, data);
                                            // 写入扫描计时器值
                                            ScanFlagStart(0);
                                            arrLog = new ArrayList();
                                            arrLog.Add($"计量未完成，扫描的条码为数据库条码,当前料号扫描状态修改为扫描完成");
                                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                            #endregion
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                                        }
                                    }
                                    else
                                    {
                                        #region 异常料扫描条码
                                        arrLog = new ArrayList();
                                        arrLog.Add($"计量未完成，扫描的条码为数据库条码,条码不匹配");
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                        // 写入扫描计时器值
                                        ScanFlagStart(1);
                                        #endregion
                                    }
                                    #endregion
                                }

                                #endregion

                                break;

                            // WaitScanning means the material is weighed and the PLC's upload
                            // request is waiting on this scan. An accepted barcode here also calls
                            // ReceiveON, which leads on to the weighing read.
                            case BarcodeScanEnum.WaitScanning:
                                materialBarcode.Barcode = data;
                                materialBarcode.MaterialNo = fdm.MaterialNo;
                                materialBarcode.rubberCheckModel = new AutoScale.Model.AWS.RubberCheckModel();
                                if (SystemSetting.rubberCheckModel.ContainsKey(fdm.MaterialType))
                                {
                                    Business.Common.SystemManage.SystemClass.SystemSetting.RubberCheckModel rubberCheckModel = SystemSetting.rubberCheckModel[fdm.MaterialType];
                                    materialBarcode.rubberCheckModel.BuckleWeight = rubberCheckModel.BuckleWeight;
                                    materialBarcode.rubberCheckModel.ExpirationDate = rubberCheckModel.ExpirationDate;
                                    materialBarcode.rubberCheckModel.Rescan = rubberCheckModel.Rescan;
                                }
                                else
                                {
                                    materialBarcode.rubberCheckModel.BuckleWeight = false;
                                    materialBarcode.rubberCheckModel.ExpirationDate = false;
                                    materialBarcode.rubberCheckModel.Rescan = false;
                                }
                                arrLog = new ArrayList();
                                arrLog.Add($"计量完成，条码已扫描成功:{data},原料编号：{fdm.MaterialNo}");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");

                                #region 通用条码扫描 20.4.10
                                // Unlike the NotScanning branch, a barcode exactly as long as
                                // ScanGeneralBarcode can match here, because the test is >= rather
                                // than >.
                                if (materialBarcode.Barcode.Length >= SystemSetting.ScanGeneralBarcode.Length)
                                {
                                    if (materialBarcode.Barcode.Substring(0, SystemSetting.ScanGeneralBarcode.Length).ToUpper() == SystemSetting.ScanGeneralBarcode.ToUpper())
                                    {
                                        #region 正常料扫描条码
                                        // 显示扫描的条形码
                                        RubberMachineParameterNotify.RubberBarcode = data;
                                        // 更新称量队列条码信息及计量状态
                                        UpdateScanBarcode(BarcodeScanEnum.ScanComplete, data);
                                        // 切料上传讯号ON
                                        IPLCRepuestHandshakeDataUpload.ReceiveON();

                                        // 写入扫描计时器值
                                        ScanFlagStart(0);
                                        arrLog = new ArrayList();
                                        arrLog.Add($"计量完成，扫描的条码为通用条码,当前料号扫描状态修改为扫描完成");
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                        arrLog = new ArrayList();
                                        arrLog.Add("开始写入PC 数据上传 TRUE");
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                                        #endregion
                                    }
                                    else
                                    {
                                        #region  条码校验
                                        bool isCheckResult = false;

                                        try
                                        {
                                            isCheckResult = this.bMaterialBarcode.CheckRubberScaleBarcode(materialBarcode);
                                        }
                                        catch
                                        {
                                            // Same prompt as above, but
                                            // RubberBarcodeCheckException is told the state was
                                            // WaitScanning, so on Yes it also calls ReceiveON for
                                            // the waiting upload request.
                                            RubberBarcodeCheckException(fdm.BarcodeState, data);
                                            FormulaDetailModel promptedFdm;
                                            if (GetMeteringFormulaDetail(out promptedFdm) && promptedFdm.BarcodeState == BarcodeScanEnum.ScanComplete) return;
                                        }

                                        // 正常料，验证条码
                                        if (isCheckResult)
                                        {
                                            //更新条形码已扫描数值
                                            try
                                            {
                                                bool isResult = this.bMaterialBarcode.UpdateRubberScaleBarcode(materialBarcode);

                                                #region 正常料扫描条码
                                                // 显示扫描的条形码
                                                RubberMachineParameterNotify.RubberBarcode = data;
                                                // 更新称量队列条码信息及计量状态
                                                UpdateScanBarcode(BarcodeScanEnum.ScanComplete, data);
                                                // 切料上传讯号ON
                                                IPLCRepuestHandshakeDataUpload.ReceiveON();

                                                // 写入扫描计时器值
                                                ScanFlagStart(0);
                                                arrLog = new ArrayList();
                                                arrLog.Add($"计量完成，扫描的条码为数据库条码,当前料号扫描状态修改为扫描完成");
                                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                                arrLog = new ArrayList();
                                                arrLog.Add("开始写入PC 数据上传 TRUE");
                                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                                                #endregion
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                                            }
                                        }
                                        else
                                        {
                                            #region 异常料扫描条码
                                            arrLog = new ArrayList();
                                            arrLog.Add($"计量完成，扫描的条码为数据库条码,条码不匹配");
                                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                            // 写入扫描计时器值
                                            ScanFlagStart(1);
                                            #endregion
                                        }
                                        #endregion
                                    }

                                }
                                else
                                {
                                    #region  条码校验
                                    // A short barcode takes the database check directly, with the
                                    // same accept and reject outcomes as in the WaitScanning
                                    // prefix branch.
                                    bool isCheckResult = false;

                                    try
                                    {
                                        isCheckResult = this.bMaterialBarcode.CheckRubberScaleBarcode(materialBarcode);
                                    }
                                    catch
                                    {
                                        RubberBarcodeCheckException(fdm.BarcodeState, data);
                                        FormulaDetailModel promptedFdm;
                                        if (GetMeteringFormulaDetail(out promptedFdm) && promptedFdm.BarcodeState == BarcodeScanEnum.ScanComplete) return;
                                    }

                                    // 正常料，验证条码
                                    if (isCheckResult)
                                    {
                                        //更新条形码已扫描数值
                                        try
                                        {
                                            bool isResult = this.bMaterialBarcode.UpdateRubberScaleBarcode(materialBarcode);

                                            #region 正常料扫描条码
                                            // 显示扫描的条形码
                                            RubberMachineParameterNotify.RubberBarcode = data;
                                            // 更新称量队列条码信息及计量状态
                                            UpdateScanBarcode(BarcodeScanEnum.ScanComplete, data);
                                            // 切料上传讯号ON
                                            IPLCRepuestHandshakeDataUpload.ReceiveON();

                                            // 写入扫描计时器值
                                            ScanFlagStart(0);
                                            arrLog = new ArrayList();
                                            arrLog.Add($"计量完成，扫描的条码为数据库条码,当前料号扫描状态修改为扫描完成");
                                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                            arrLog = new ArrayList();
                                            arrLog.Add("开始写入PC 数据上传 TRUE");
                                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                                            #endregion
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                                        }
                                    }
                                    else
                                    {
                                        #region 异常料扫描条码
                                        arrLog = new ArrayList();
                                        arrLog.Add($"计量完成，扫描的条码为数据库条码,条码不匹配");
                                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                        // 写入扫描计时器值
                                        ScanFlagStart(1);
                                        #endregion
                                    }

                                    #endregion
                                }
                                #endregion
                                break;

                            // A barcode has already been taken for this material. Any further scan
                            // is rejected with flag 1, and the material's state and stored barcode
                            // stay as they are.
                            case BarcodeScanEnum.ScanComplete:
                                arrLog = new ArrayList();
                                arrLog.Add($"条码已扫描完成，条码已扫描成功:{data},原料编号：{fdm.MaterialNo}");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                #region 异常料扫描条码
                                // 写入扫描计时器值
                                ScanFlagStart(1);


                                #endregion
                                arrLog = new ArrayList();
                                arrLog.Add($"该原料已扫描完成");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                                break;
                            default:
                                break;
                        }

                        // Reset here and again in finally; the finally also covers the early
                        // returns from the catch blocks above.
                        isScanComplete = true;
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"当前没有正在计量的料");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
                        isScanComplete = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                isScanComplete = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
            finally
            {
                isScanComplete = true;
            }
        }

        /// <summary>
        /// 扫描条码卡控异常
        /// </summary>
        /// <param name="BarcodeScanState"></param>
        /// <param name="data"></param>
        private void RubberBarcodeCheckException(BarcodeScanEnum BarcodeScanState, string data)
        {
            // Called when the barcode check throws. It shows a modal Yes/No box on the calling
            // thread, using resources A558 and A601, and waits for the operator. Yes forces the
            // current material to ScanComplete with the scanned barcode and writes scan flag 0.
            // The upload ON answer is given only for WaitScanning; in the NotScanning case
            // ScanBarcodeCheckRun answers later, when the PLC raises its request.
            if (MessageBox.Show(Application.Current.FindResource("A558").ToString() + "?", Application.Current.FindResource("A601").ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                //自动确认
                RubberMachineParameterNotify.RubberBarcode = data;
                UpdateScanBarcode(BarcodeScanEnum.ScanComplete, data);

                // 切料上传讯号ON
                if (BarcodeScanState == BarcodeScanEnum.WaitScanning) IPLCRepuestHandshakeDataUpload.ReceiveON();
                // 写入扫描计时器值
                ScanFlagStart(0);
                arrLog = new ArrayList();
                arrLog.Add($"计量未完成，扫描的条码为数据库条码,数据库连接异常,选择继续生产，当前料号扫描状态修改为扫描完成");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
            }
            else
            {
                // On No only a log line is written, and the caller then treats the scan as
                // rejected.
                arrLog = new ArrayList();
                arrLog.Add($"计量未完成，扫描的条码为数据库条码,数据库连接异常,选择不继续生产");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Info, ScaleGroupParamModel.ScaleType.ToString() + "Barcode");
            }



        }

        #endregion

        #region 扫码交握
        /// <summary>
        /// 扫描条码交握加载
        /// </summary>
        private void InitLoadScanBarcode()
        {
            try
            {
                // 扫描完成计数器-rubber
                ISubGroupScanFlag = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.ScanBarcodeFlagGroupName);
                if (ISubGroupScanFlag != null)
                {
                    ISubGroupScanFlag.AsyncWriteComplete += ISubGroupScanFlag_AsyncWriteComplete;
                }

                IPCRequestHandshakeScanBarcode = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.ScanBarcodeStartGroupName);
                IPCRequestHandshakeScanBarcode.DeviceActionComplete += IPCRequestHandshakeScanBarcode_DeviceActionComplete;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// PLC交握扫描写入
        /// </summary>
        /// <param name="value"></param>
        private void ScanFlagStart(int value)
        {
            // Writes the scan result to the PLC: 0 after an accepted barcode, 1 after a rejected
            // one. The value goes to every item of the scan flag group and is encoded in the
            // request handle as TransactionID+value, so the completion handler can recover it for
            // a retry. A call made while a write is outstanding is dropped.
            try
            {
                // 如果数据是写入过程中，则退出读取
                if (!isScanFlag)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("扫描旗标写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    return;
                }
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"PC 开始写入扫描旗标值{value}");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        isScanFlag = false;
                        // ForEach sets Value on the group's own item objects before sending them,
                        // so those items keep the last value written.
                        this.ISubGroupScanFlag.DeviceGroup.ListItems.ForEach(v => v.Value = value);
                        this.ISubGroupScanFlag.AsyncWrite(this.ISubGroupScanFlag.DeviceGroup.ListItems.ToArray(), this.ISubGroupScanFlag.DeviceGroup.TransactionID + value);

                        arrLog = new ArrayList();
                        arrLog.Add($"PC 写入扫描旗标值{value}结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    }
                    catch (Exception ex)
                    {
                        isScanFlag = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                });

                task.Start();
            }
            catch (Exception ex)
            {
                isScanFlag = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// PLC交握扫描写入 Complete
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupScanFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                isScanFlag = true;
                int requestHandleValue;
                int.TryParse(requestHandle.ToString(), out requestHandleValue);

                // A null ItemValues leads to neither a retry nor the scan handshake; only the busy
                // flag has been reset.
                if (ItemValues != null)
                {
                    if (ItemValues.Where(v => v.ResultID == false).Count() == 0)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 扫描旗标 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());

                        //扫描完成，执行扫描交握
                        ScanBarcodeRun();
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 扫描旗标 失败");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        // The value is recovered from the handle, so handle TransactionID+1 gives
                        // 1 again. A handle that does not parse becomes 0 and gives -TransactionID
                        // instead.
                        ScanFlagStart(requestHandleValue - this.ISubGroupScanFlag.DeviceGroup.TransactionID);
                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 扫描条码启动
        /// </summary>
        private void ScanBarcodeRun()
        {
            // After a scan flag write succeeds, the scan handshake is fired on a new task so the
            // PLC acts on the value; its completion only logs.
            try
            {
                if (this.IPCRequestHandshakeScanBarcode != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 扫描交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                            this.IPCRequestHandshakeScanBarcode.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                        }
                    });

                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        private void IPCRequestHandshakeScanBarcode_DeviceActionComplete(Object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 扫描交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        #endregion

        #region 排料启动交握
        private void InitLoadDischargeStart()
        {
            try
            {
                IPCRequestHandshakeDischargeRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.DischargeStartGroupName);
                IPCRequestHandshakeDischargeRun.DeviceActionComplete += IPCRequestHandshakeDischargeRun_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 排料启动
        /// </summary>
        public void DischargeStart()
        {
            // Starts a background loop that checks RubberLaser every 500 ms and fires the
            // discharge handshake once it is true. The loop ends without discharging if
            // isRubberDischarge becomes true, which within this class only Dispose does.
            try
            {
                isRubberDischarge = false;
                arrLog = new ArrayList();
                arrLog.Add("胶磅排料讯号开始执行");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                using (BackgroundWorker Worker = new BackgroundWorker())
                {
                    // 动作执行
                    Worker.DoWork += (send, args) =>
                    {

                        while (true)
                        {
                            if (isRubberDischarge) return;
                            if (RubberMachineParameterNotify.RubberLaser)
                            {
                                DischargeRun();
                                return;
                            }

                            // The 500 ms pause sets how quickly a change in RubberLaser is
                            // noticed, and keeps the loop from spinning.
                            Thread.Sleep(500);
                        }

                    };
                    // 动作执行完成事件
                    Worker.RunWorkerCompleted += (send, args) =>
                    {
                        Worker.Dispose();
                    };
                    Worker.RunWorkerAsync();

                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 执行排料流程
        /// </summary>

        private void DischargeRun()
        {
            try
            {
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 执行排料启动交握 Start");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        if (this.IPCRequestHandshakeDischargeRun != null)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("触发排料交握开始事件");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                            this.IPCRequestHandshakeDischargeRun.DeviceAction();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                });

                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// Discharge is done. The UI material list is cleared synchronously on the dispatcher
        /// before OnDischargeComplete is raised, so handlers see an empty list.
        /// </summary>
        private void IPCRequestHandshakeDischargeRun_DeviceActionComplete(Object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行排料启动交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());



                // 排料完成，原料列表清空
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    ListRubberMaterialNotifys.Clear();
                }));

                // 触发排料交握完成事件
                if (OnDischargeComplete != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("触发排料交握完成事件");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    OnDischargeComplete(ScaleGroupParamModel.ScaleType);
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        #endregion

        #region 排料中间桶启动交握
        private void InitLoadMiddleDischargeStart()
        {
            try
            {
                IPCRequestHandshakeMiddleDischargeRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.MiddleDischargeStartGroupName);
                IPCRequestHandshakeMiddleDischargeRun.DeviceActionComplete += IPCRequestHandshakeMiddleDischargeRun_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// 中间桶排料启动
        /// </summary>
        public void MiddleDischargeStart()
        {
            // Same polling pattern as DischargeStart: it waits for DeliverRubberLaser and ends
            // early if isRubberMiddleDischarge turns true.
            try
            {
                isRubberMiddleDischarge = false;
                arrLog = new ArrayList();
                arrLog.Add("胶磅中间桶排料讯号开始执行");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                using (BackgroundWorker Worker = new BackgroundWorker())
                {
                    // 动作执行
                    Worker.DoWork += (send, args) =>
                    {

                        while (true)
                        {
                            if (isRubberMiddleDischarge) return;
                            if (RubberMachineParameterNotify.DeliverRubberLaser)
                            {
                                MiddleDischargeRun();
                                return;
                            }

                            Thread.Sleep(500);
                        }

                    };
                    // 动作执行完成事件
                    Worker.RunWorkerCompleted += (send, args) =>
                    {
                        Worker.Dispose();
                    };
                    Worker.RunWorkerAsync();

                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        /// <summary>
        /// 执行中间桶排料流程
        /// </summary>

        private void MiddleDischargeRun()
        {
            try
            {


                if (this.IPCRequestHandshakeMiddleDischargeRun != null)
                {
                    Task task = new Task(() =>
                    {

                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行中间桶排料交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                            // OnMiddleDischargeStart is raised on the task thread after
                            // DeviceAction returns. OnMiddleDischargeComplete follows later from
                            // the handshake's completion handler.
                            this.IPCRequestHandshakeMiddleDischargeRun.DeviceAction();

                            // 触发磅秤类中间桶排料开始事件
                            if (OnMiddleDischargeStart != null)
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("触发中间桶排料开始事件");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                                OnMiddleDischargeStart(ScaleGroupParamModel.ScaleType);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                        }
                    });

                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        private void IPCRequestHandshakeMiddleDischargeRun_DeviceActionComplete(Object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行中间桶排料交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                // 触发排料交握完成事件
                if (OnMiddleDischargeComplete != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("触发中间桶排料完成事件");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    OnMiddleDischargeComplete(ScaleGroupParamModel.ScaleType);
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        #endregion

        #region 叫料启动交握
        /// <summary>
        /// The PLC has raised the call request, and the PC answers ON without any check.
        /// </summary>
        private void IPLCRepuestHandshakeCall_DeviceActionComplete(Object ActionEventArgs)
        {
            IPLCRepuestHandshakeCall.ReceiveON();
        }

        /// <summary>
        /// OnCallComplete is raised before GetRequestOFF starts the OFF half of the exchange.
        /// </summary>
        private void IPLCRepuestHandshakeCall_ReceiveONComplete(Object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC  叫料信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());

                if (OnCallComplete != null)
                {
                    OnCallComplete(ScaleGroupParamModel.ScaleType);
                }

                // 执行叫料复归
                IPLCRepuestHandshakeCall.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// The PLC dropped the call request, so the PC drops its answer, which ends the exchange.
        /// </summary>
        private void IPLCRepuestHandshakeCall_RequestOFFComplete(Object ActionEventArgs)
        {
            IPLCRepuestHandshakeCall.ReceiveOFF();

        }

        private void IPLCRepuestHandshakeCall_ReceiveOFFComplete(Object ActionEventArgs)
        {

        }

        private void IPLCRepuestHandshakeCall_StartOFFComplete(Object ActionEventArgs)
        {

        }

        #endregion

        #region 自动、手动切换监听
        /// <summary>
        /// The reported value is compared as text, so only a value whose ToString is "1" raises the
        /// event; a bool true would give "True" and not match.
        /// </summary>
        private void IMonitorDeviceMachineAuto_DeviceActionComplete(Object ActionEventArgs)
        {
            if (ActionEventArgs.ToString() == "1")
            {
                if (OnAutoComplete != null)
                {
                    OnAutoComplete(ScaleGroupParamModel.ScaleType);
                }
            }
        }

        private void IMonitorDeviceMachineManual_DeviceActionComplete(Object ActionEventArgs)
        {
            if (ActionEventArgs.ToString() == "1")
            {
                if (OnManualComplete != null)
                {
                    OnManualComplete(ScaleGroupParamModel.ScaleType);
                }

            }
        }
        #endregion

        #region 复归初始化所有点
        private void InitLoadPCControlReset()
        {
            try
            {
                ISubGroupPCControlReset = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.ControlResetGroupName);
                ISubGroupPCControlReset.AsyncWriteComplete += ISubGroupPCControlReset_AsyncWriteComplete;

                IPCRequestHandshakeSystemReset = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.RestartGroupName);
                IPCRequestHandshakeSystemReset.DeviceActionComplete += IPCRequestHandshakeSystemReset_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary> 
        /// 复归初始化所有点位
        /// </summary>
        public void PCControlReset()
        {
            // Writes false to every item of the control reset group on a new task, with handle
            // TransactionID. A fully successful write is followed by SystemReset, and a failed one
            // by another PCControlReset, with no limit.
            try
            {
                // 如果数据是写入过程中，则退出读取
                if (!isPCControlReset)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("复归初始化所有点位过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    return;
                }
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add($"开始复归初始化所有点位");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());


                        this.ISubGroupPCControlReset.DeviceGroup.ListItems.ForEach(v => v.Value = false);
                        this.ISubGroupPCControlReset.AsyncWrite(this.ISubGroupPCControlReset.DeviceGroup.ListItems.ToArray(), this.ISubGroupPCControlReset.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add($"复归初始化所有点位结束");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                    }
                    catch (Exception ex)
                    {
                        isPCControlReset = true;
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                    }
                });

                task.Start();

            }
            catch (Exception ex)
            {
                isPCControlReset = true;
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }

        }

        private void ISubGroupPCControlReset_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null ItemValues ends the sequence: neither SystemReset nor a retry follows.
                isPCControlReset = true;
                int requestHandleValue;
                int.TryParse(requestHandle.ToString(), out requestHandleValue);
                if (ItemValues != null)
                {
                    if (ItemValues.Where(v => v.ResultID == false).Count() == 0)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC复归初始化所有点位 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        // 执行系统复归
                        arrLog = new ArrayList();
                        arrLog.Add("启动系统复归");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                        SystemReset();
                    }
                    else
                    {
                        PCControlReset();
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        /// <summary>
        /// Fires the reset handshake on a new task; nothing happens if InitLoadPCControlReset left
        /// it null.
        /// </summary>
        private void SystemReset()
        {
            try
            {
                if (this.IPCRequestHandshakeSystemReset != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 启动复归");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
                            this.IPCRequestHandshakeSystemReset.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
                        }
                    });

                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }

        private void IPCRequestHandshakeSystemReset_DeviceActionComplete(Object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归完成 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Debug, ScaleGroupParamModel.ScaleType.ToString());
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        #endregion

        /// <summary>
        /// 释放启动资源
        /// </summary>
        public void Dispose()
        {
            // Releases the handshakes and monitors. The busy flags are reset first, which also
            // ends any discharge polling loop still waiting for its laser signal. The Dispose
            // calls run in order inside one try, so an exception from one leaves those after it
            // undisposed and is only logged.
            try
            {
                isFormulaWrite = true;
                isScanComplete = true;
                isScanFlag = true;
                isWeighingRead = true;
                isRubberDischarge = true;
                isRubberMiddleDischarge = true;

                this.IPCRequestHandshakeDischargeRun.Dispose();
                this.IPCRequestHandshakeMeasurementRun.Dispose();
                this.IPCRequestHandshakeMiddleDischargeRun.Dispose();
                this.IPCRequestHandshakeScanBarcode.Dispose();
                this.IPLCRepuestHandshakeDataUpload.Dispose();
                this.IMonitorDeviceMachineAuto.Dispose();
                this.IMonitorDeviceMachineManual.Dispose();
                this.IPLCRepuestHandshakeCall.Dispose();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
    }
}
