/*
 * Runs one manual platform scale through the section formulas of a work order and reports each
 * weighed material. The constructor builds a PCManualScaleTemplate from the serial-port settings,
 * subscribes to its events, sets fixed weighing parameters, restarts it, and creates a PLC request
 * handshake and a metering-flag device group. MeasurementStart picks the next material to weigh,
 * refreshes the UI list and loads that single material into the template. When the template
 * reports a finished batch, UpdateScaleActualValue records the weight on a background task, raises
 * the record events, then either tares and starts the next material or raises OnMeteringComplete.
 * Separately, the PLC handshake triggers a flag write of 0 whose completion raises
 * OnMiddleDischargeComplete and drives the handshake back to OFF.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using AutoScale.Common;
using AutoScale.Model.AWS;
using Common;
using PCManualScale.Common.DeviceService;
using PCManualScale.CustomScaleTemplate;
using LogType = Common.Log.LogType;
namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 电子秤实行类接口
    /// </summary>
    public class ManualScalesEx : IDisposable
    {
        private string IOLog = "_IOLog";
        /// <summary>
        /// Shared log buffer: every logging step assigns a new ArrayList before adding text, and it
        /// is touched from the caller's thread, background tasks and device callbacks alike.
        /// </summary>
        private ArrayList arrLog;
        /// <summary>
        /// Supplies ScaleType, which is the log category and the argument of every raised event,
        /// plus the device group names for the metering flag and the discharge handshake.
        /// </summary>
        private ScaleGroupParamModel ScaleGroupParamModel;
        //批次配方
        private WorkOrderModel CurrentWorkOrder = new WorkOrderModel();

        /// <summary>
        /// Factory for the flag group and the handshake; it is used only by the two init methods
        /// the constructor calls.
        /// </summary>
        private ISubServer ISubServer;
        //设备连接通道
        private Channel<Group<Item>> IDeviceChannel;

        /// <summary>
        /// Source of the ScaleCOM port string, OperatorID, the per-material-type check flags and
        /// the ScanRubberBarcode switch read when a weight is recorded.
        /// </summary>
        private SystemSetting SystemSetting;
        /// <summary>
        /// UI-bound list of materials for the current section; it is cleared, rebuilt and edited
        /// only inside Application.Current.Dispatcher.Invoke calls.
        /// </summary>
        private ObservableCollection<RubberMaterialNotify> ListRubberMaterialNotifys;
        /// <summary>
        /// Display object that receives live values: scale and PLC online states, current weight,
        /// light signal, work order, formula, batch, section, the running total and the barcode.
        /// </summary>
        private RubberMachineParameterNotify RubberMachineParameterNotify;

        /// <summary>
        /// Created by InitLoadPatformScale; ScaleRestart, MaterialWeighingStart and several
        /// handlers read it without a null check, so if creation failed their exceptions are caught
        /// and logged.
        /// </summary>
        public PCManualScaleTemplate pcManualScale;
        /// <summary>
        /// Settings handed to the template: scale comm type 1, IO comm type 0, the parsed serial
        /// port and all scan checks switched off.
        /// </summary>
        public PCManualScale.Model.SystemSetting msSystemSetting;
        public delegate void ScaleEventArgs(ScaleType ScaleType);

        public delegate void ScaleFlagEventArgs(object obj);

        /// <summary>
        /// Raised from the background recording task with a one-element list for each material
        /// whose weight is recorded.
        /// </summary>
        public event WeighingRecordEventArgs WeighingRecord;

        /// <summary>
        /// Raised after WeighingRecord with the same list, but only while
        /// SystemSetting.ScanRubberBarcode is true.
        /// </summary>
        public event WeighingRecordEventArgs ScaleWeighingRecordBarcode;

        /// <summary>
        /// Raised by JudgeNextMeasuringFlag once the current section has no more material to weigh,
        /// on the thread that finished the weighing.
        /// </summary>
        public event ScaleEventArgs OnMeteringComplete;

        //触发排料完成事件
        public event ScaleEventArgs OnMiddleDischargeComplete;

        //触发DB和校验任务执行成功
        public event ScaleFlagEventArgs OnMeteringFlagComplete;

        public delegate void WeighingRecordEventArgs(ScaleType ScaleType, List<WeighingRecordModel> listWeighingRecordModels);



        /// <summary>
        /// Keeps references to the shared objects rather than copies, then runs the setup steps in
        /// order. Each step catches and logs its own exceptions, so a failing step does not stop
        /// the later ones and the caller always gets an instance, even when setup partly failed.
        /// </summary>
        public ManualScalesEx(ScaleGroupParamModel ScaleGroupParamModel,
            ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting,
            WorkOrderModel CurrentWorkOrder,
            ObservableCollection<RubberMaterialNotify> ListRubberMaterialNotifys,
            RubberMachineParameterNotify RubberMachineParameterNotify
            )
        {
            try
            {
                //参数提供运行时修改，所以直接获取引用
                this.ScaleGroupParamModel = ScaleGroupParamModel;
                this.ISubServer = ISubServer;
                this.IDeviceChannel = IDeviceChannel;
                this.SystemSetting = systemSetting;
                this.ListRubberMaterialNotifys = ListRubberMaterialNotifys;
                this.RubberMachineParameterNotify = RubberMachineParameterNotify;
                this.CurrentWorkOrder = CurrentWorkOrder;
                // Must run first: GetManualScaleParams and ScaleRestart both act on the template
                // this creates.
                InitLoadPatformScale();
                GetManualScaleParams();
                ScaleRestart();
                InitLoadPLCHandShake();
                InitLoadMeteringComplete();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// Builds the template's settings and attaches every handler. ScaleCOM must hold five
        /// comma-separated fields in the order port, baud rate, parity, data bits, stop bits; for
        /// example "COM3,9600,0,8,1" gives port COM3 at 9600 baud. Any other field count leaves
        /// ScaleSerialPort unset. A non-numeric field makes int.Parse throw, which skips the rest
        /// of this method, so no template is created and no handlers are attached.
        /// </summary>
        public void InitLoadPatformScale()
        {
            try
            {
                msSystemSetting = new PCManualScale.Model.SystemSetting();
                msSystemSetting.ScaleCommType = 1;
                msSystemSetting.IOCommType = 0;
                PCManualScale.Model.SerialPortModel serialPortModel = new PCManualScale.Model.SerialPortModel();
                string[] comarrary = SystemSetting.ScaleCOM.Split(',');
                if (comarrary.Count() == 5)
                {
                    serialPortModel = new PCManualScale.Model.SerialPortModel();
                    serialPortModel.PortName = comarrary[0];
                    serialPortModel.BaudRate = int.Parse(comarrary[1]);
                    serialPortModel.Parity = int.Parse(comarrary[2]);
                    serialPortModel.DataBits = int.Parse(comarrary[3]);
                    serialPortModel.StopBits = int.Parse(comarrary[4]);
                    msSystemSetting.ScaleSerialPort = serialPortModel;
                }
                // All four scan-related checks are switched off for this scale.
                msSystemSetting.ScanBarcodeCheck = new PCManualScale.Model.ScanBarcodeCheckModel()
                {
                    BarcodeCheck = false,
                    ExpirationDate = false,
                    Rescan = false,
                    BuckleWeight = false
                };
                // Takes the IO device entry named "OfflineScale_USRIO" from the loaded device
                // list; if none matches, null is passed to the template.
                DeviceService deviceService_IO = (from N in LoadDeviceXml.listDeviceServices_IO where N.Name == "OfflineScale_USRIO" select N).FirstOrDefault();
                pcManualScale = new PCManualScaleTemplate(msSystemSetting, deviceService_IO);

                // Subscribes the thirteen template events; several handlers below are empty or
                // only copy a value into RubberMachineParameterNotify.
                pcManualScale.EScaleRealState += pcManualScale_EScaleRealState;
                pcManualScale.EPLCRealState += pcManualScale_EPLCRealState;
                pcManualScale.ERealWeight += pcManualScale_ERealWeight;
                pcManualScale.EWeighingStart += pcManualScale_EWeighingStart;
                pcManualScale.EWeightInRange += pcManualScale_EWeightInRange;
                pcManualScale.EWeightOverRange += pcManualScale_EWeightOverRange;
                pcManualScale.EWeightUnderRange += pcManualScale_EWeightUnderRange;
                pcManualScale.EWeighingLight += pcManualScale_EWeighingLight;
                pcManualScale.EBatchMeasuringComplete += pcManualScale_EBatchMeasuringComplete;
                pcManualScale.EWOBatch += pcManualScale_EWOBatch;
                pcManualScale.EWorkOrderEnd += pcManualScale_EWorkOrderEnd;
                pcManualScale.ECheckScaleBarcode += pcManualScale_ECheckScaleBarcode;
                pcManualScale.EUpdateScaleBarcode += pcManualScale_EUpdateScaleBarcode;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// This handler and the two below only mirror the template's online states and live weight
        /// into the display object.
        /// </summary>
        private void pcManualScale_EScaleRealState(bool realstate)
        {
            try
            {
                RubberMachineParameterNotify.isScaleOnlineState = realstate;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void pcManualScale_EPLCRealState(bool realstate)
        {
            try
            {
                RubberMachineParameterNotify.isPLCOnlineState = realstate;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void pcManualScale_ERealWeight(decimal realweight)
        {
            try
            {
                RubberMachineParameterNotify.ScaleValue = realweight;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// The payload is cast to bool, so a non-bool payload throws and is logged; neither value
        /// triggers any action.
        /// </summary>
        private void pcManualScale_EWeighingStart(object obj)
        {
            try
            {
                if ((bool)obj)
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }
        /// <summary>
        /// 物料机秤称量在设定的公差上下限区域内
        /// </summary>
        private void pcManualScale_EWeightInRange(bool weightstate)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void pcManualScale_EWeightOverRange(bool weightstate)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void pcManualScale_EWeightUnderRange(bool weightstate)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void pcManualScale_EWeighingLight(PCManualScale.Common.WeighingLightSignalEnum weighingLightSignal)
        {
            try
            {
                // The light signal is stored as its enum's integer value.
                RubberMachineParameterNotify.WeighingLightSignal = (int)weighingLightSignal;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// The weighing result path. A null payload becomes an empty model. Only the first formula
        /// detail with ActualValue above 0 is used; if the reading is 0 or less, nothing is
        /// recorded and the next material is not started from here.
        /// </summary>
        private void pcManualScale_EBatchMeasuringComplete(object obj)
        {
            try
            {
                PCManualScale.Model.WorkOrderModel wom = new PCManualScale.Model.WorkOrderModel();
                if (obj != null)
                    wom = (PCManualScale.Model.WorkOrderModel)obj;

                PCManualScale.Model.FormulaDetailModel fd = wom.listFormulaDetails.FirstOrDefault(w => w.ActualValue > 0);

                if (fd != null)
                {
                    // The weight is packed under key 1; UpdateScaleActualValue reads whichever key
                    // comes first, so the number itself is never looked at. For example a reading
                    // of 12.35 becomes {1: 12.35}.
                    Dictionary<int, double> dItemValues = new Dictionary<int, double>();
                    dItemValues.Add(1, fd.ActualValue);
                    UpdateScaleActualValue(dItemValues);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void pcManualScale_EWOBatch(string WorkOrderNo, int Batch)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void pcManualScale_EWorkOrderEnd(object obj)
        {
            try
            {
                // Empties the template's single-material list, the same list MaterialWeighingStart
                // refills for each material.
                pcManualScale.CurrentWorkOrder.listFormulaDetails.Clear();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private bool pcManualScale_ECheckScaleBarcode(string MaterialNo, string Barcode)
        {
            // Returns false for every material and barcode.
            return false;
        }

        private void pcManualScale_EUpdateScaleBarcode(string MaterialNo, string Barcode)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// Empties the template's material list and then calls its restart; the constructor calls
        /// this once after setting the weighing parameters.
        /// </summary>
        public void ScaleRestart()
        {
            try
            {
                pcManualScale.CurrentWorkOrder.listFormulaDetails.Clear();
                pcManualScale.OnS_SystemRestart();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// Sends fixed weighing parameters to the template; the values are hard-coded here and not
        /// read from SystemSetting or ScaleGroupParamModel. Does nothing if the template was not
        /// created.
        /// </summary>
        public void GetManualScaleParams()
        {
            try
            {
                if (pcManualScale != null)
                {
                    pcManualScale.OnScale_SetWeighingParam(0.005m, -0.005m, 1, -1, false);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }


        /// <summary>
        /// Public entry point for weighing a section. When nothing is left to weigh it only logs;
        /// unlike JudgeNextMeasuringFlag it does not raise OnMeteringComplete.
        /// </summary>
        public void MeasurementStart()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("计量开始");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());

                // Besides answering, this call marks the chosen material Metering, which is how
                // MaterialWeighingStart finds it next.
                bool isMetering = RubberMaterialMetering();
                if (isMetering)
                {
                    MaterialWeighingStart();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("计量开始,没有原料需要计量");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }


        /// <summary>
        ///  寻找机秤需要计量的原料
        /// </summary>
        /// <returns></returns>
        private bool RubberMaterialMetering()
        {
            bool result = false;
            try
            {

                // Only when no section is already Metering is the first DownloadFormula section
                // promoted, so at most one section is promoted per call and a section in progress
                // keeps priority. The promoted section's work order, formula, batch and section
                // are copied to the display object.
                if ((from sms in CurrentWorkOrder.listRubberSectionFormulas where sms.sectionFormulaState == SectionFormulaEnum.Metering select sms).Count() == 0)
                {
                    SectionFormulaModel sfDownload = (from sms in CurrentWorkOrder.listRubberSectionFormulas where sms.sectionFormulaState == SectionFormulaEnum.DownloadFormula select sms).FirstOrDefault();
                    if (sfDownload != null)
                    {
                        sfDownload.sectionFormulaState = SectionFormulaEnum.Metering;

                        RubberMachineParameterNotify.WorkOrderNo = sfDownload.WorkOrderNo;
                        RubberMachineParameterNotify.FormulaNo = sfDownload.FormulaNo;
                        RubberMachineParameterNotify.CurrentBatch = sfDownload.CurrentBatch;
                        RubberMachineParameterNotify.CurrentSection = sfDownload.Section;
                    }
                }

                SectionFormulaModel sf = (from sms in CurrentWorkOrder.listRubberSectionFormulas where sms.sectionFormulaState == SectionFormulaEnum.Metering select sms).FirstOrDefault();
                if (sf != null)
                {
                    // A material already in Metering is taken before any WaitMetering one, so
                    // calling this again before a result arrives picks the same material and
                    // restarts its StartTime. Either way the material is set to Metering, its
                    // barcode is marked scanned and StartTime is set to now, which later becomes
                    // HighSpeedTime.
                    FormulaDetailModel fd = (from wm in sf.listFormulaDetails where wm.materialMeteringState == MeteringEnum.Metering select wm).FirstOrDefault();
                    if (fd != null)
                    {
                        fd.materialMeteringState = MeteringEnum.Metering;
                        fd.BarcodeState = BarcodeScanEnum.ScanComplete;
                        fd.StartTime = DateTime.Now;
                        result = true;
                    }
                    else
                    {
                        fd = (from wm in sf.listFormulaDetails where wm.materialMeteringState == MeteringEnum.WaitMetering select wm).FirstOrDefault();
                        if (fd != null)
                        {
                            fd.materialMeteringState = MeteringEnum.Metering;
                            fd.BarcodeState = BarcodeScanEnum.ScanComplete;
                            fd.StartTime = DateTime.Now;
                            result = true;
                        }
                        else
                        {
                            // False when the section has no Metering or WaitMetering material
                            // left; the UI list below is still rebuilt. When no section is
                            // Metering at all it returns false without touching the list.
                            result = false;
                        }
                    }

                    try
                    {
                        // The rebuild is queued to the thread pool and then marshalled to the UI
                        // dispatcher, so this method returns before the list changes. The
                        // surrounding try only covers queueing; anything thrown inside the work
                        // item is outside it. The lambda reads sf.listFormulaDetails when it runs,
                        // so it shows the states at that moment, not at queueing time.
                        ThreadPool.QueueUserWorkItem((object state) =>
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                ListRubberMaterialNotifys.Clear();
                                foreach (var item in sf.listFormulaDetails)
                                {
                                    RubberMaterialNotify rubberMaterialNotify = new RubberMaterialNotify();
                                    rubberMaterialNotify.MaterialNo = item.MaterialNo;
                                    rubberMaterialNotify.PlanValue = Convert.ToDouble(item.SetValue).ToString();
                                    rubberMaterialNotify.ActualValue = Convert.ToDouble(item.ActualValue).ToString();
                                    // Display codes: WaitMetering is 2, Metering is 1,
                                    // MeteringComplete and any other state are 0.
                                    // UpdateScaleActualValue later looks for the row with code 1.
                                    switch (item.materialMeteringState)
                                    {
                                        case MeteringEnum.WaitMetering:
                                            rubberMaterialNotify.MeteringState = 2;
                                            break;
                                        case MeteringEnum.Metering:
                                            rubberMaterialNotify.MeteringState = 1;
                                            break;
                                        case MeteringEnum.MeteringComplete:
                                            rubberMaterialNotify.MeteringState = 0;
                                            break;
                                        default:
                                            rubberMaterialNotify.MeteringState = 0;
                                            break;
                                    }
                                    ListRubberMaterialNotifys.Add(rubberMaterialNotify);
                                }
                            });
                        });
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
            return result;
        }


        /// <summary>
        ///  启动计量
        /// </summary>
        /// <returns></returns>
        public void MaterialWeighingStart()
        {
            try
            {
                // Works only on the first Metering section and its first Metering material; if
                // RubberMaterialMetering has not marked one, nothing is sent to the template.
                SectionFormulaModel sf = (from sms in CurrentWorkOrder.listRubberSectionFormulas where sms.sectionFormulaState == SectionFormulaEnum.Metering select sms).FirstOrDefault();
                if (sf != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("工单编号：{0}，批次：{1}，段：{2}，计量开始", sf.WorkOrderNo, sf.CurrentBatch, sf.Section));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());

                    FormulaDetailModel fd = (from wm in sf.listFormulaDetails where wm.materialMeteringState == MeteringEnum.Metering select wm).FirstOrDefault();
                    if (fd != null)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("原料:{0},计量开始", fd.MaterialNo));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());

                        // Copies the section's identifiers onto the template's work order;
                        // FormulaNo also fills ProductNo, and CurrentBatch fills Batch,
                        // FinishBatch and CurrentBatch.
                        pcManualScale.CurrentWorkOrder.WorkOrderNo = sf.WorkOrderNo;
                        pcManualScale.CurrentWorkOrder.FormulaNo = sf.FormulaNo;
                        pcManualScale.CurrentWorkOrder.ProductNo = sf.FormulaNo;
                        pcManualScale.CurrentWorkOrder.Batch = sf.CurrentBatch;
                        pcManualScale.CurrentWorkOrder.FinishBatch = sf.CurrentBatch;

                        pcManualScale.CurrentWorkOrder.CurrentBatch = sf.CurrentBatch;
                        // Clearing first means the template holds exactly one material per call.
                        pcManualScale.CurrentWorkOrder.listFormulaDetails.Clear();

                        PCManualScale.Model.FormulaDetailModel fdm1 = new PCManualScale.Model.FormulaDetailModel();
                        fdm1.MaterialNo = fd.MaterialNo;
                        // The material number doubles as the name, conduit and bucket are blank,
                        // tolerance is 0 and the overproof limits are converted from decimal to
                        // double.
                        fdm1.MaterialName = fd.MaterialNo;
                        fdm1.ConduitNo = "";
                        fdm1.BucketNo = "";
                        fdm1.SetValue = (double)fd.SetValue;
                        fdm1.Tolerance = 0;
                        fdm1.OverproofUp = (double)fd.OverproofUp;
                        fdm1.OverproofDown = (double)fd.OverproofDown;
                        // The entry starts as WaitMeasuring and WaitScan in the template's own
                        // enums, even though the local detail was already marked ScanComplete.
                        fdm1.MaterialMeteringState = PCManualScale.Common.MaterialMeasuringEnum.WaitMeasuring;
                        fdm1.BarcodeState = PCManualScale.Common.BarcodeScanEnum.WaitScan;
                        pcManualScale.CurrentWorkOrder.listFormulaDetails.Add(fdm1);
                        // Starts weighing on the template; the result returns through
                        // pcManualScale_EBatchMeasuringComplete.
                        pcManualScale.OnS_WorkOrderStart();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }


        /// <summary>
        ///  保存附加信息
        /// </summary>
        private void UpdateScaleActualValue(Dictionary<int, double> dItemValues)
        {
            try
            {
                {
                    // All recording and follow-up runs on a separate Task, so the template's event
                    // handler returns at once. That includes raising the record events, tare and
                    // starting the next material. Every path inside is caught, so the task itself
                    // does not fault.
                    Task taskRecord = new Task(() =>
                    {
                        try
                        {
                            // Finds the section and material again by state rather than being told
                            // which one, so the weight goes to whichever material is in Metering
                            // when the task runs.
                            SectionFormulaModel sf = (from sms in CurrentWorkOrder.listRubberSectionFormulas where sms.sectionFormulaState == SectionFormulaEnum.Metering select sms).FirstOrDefault();
                            if (sf != null)
                            {
                                FormulaDetailModel fd = (from wm in sf.listFormulaDetails where wm.materialMeteringState == MeteringEnum.Metering select wm).FirstOrDefault();
                                if (fd != null)
                                {
                                    fd.materialMeteringState = MeteringEnum.MeteringComplete;
                                    // Takes the value under the first key, so {1: 12.35} stores
                                    // 12.35m. An empty dictionary makes the key lookup throw,
                                    // which is caught by the task's outer catch after the state
                                    // change on the previous line has already been made.
                                    fd.ActualValue = (decimal)dItemValues[dItemValues.Keys.FirstOrDefault()];
                                    #region DB
                                    try
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add(string.Format("称量，工单号:{0},批次号:{1},段:{2},原料编号:{3},设定重量:{4},计量重量:{5}",
                                            sf.WorkOrderNo, sf.CurrentBatch, sf.Section, fd.MaterialNo, fd.SetValue, fd.ActualValue
                                             ));
                                        Log.GetIns().WriteReadmeLog(arrLog, LogType.DBLog, ScaleGroupParamModel.ScaleType.ToString());

                                        // Duration() keeps it non-negative, and the cast truncates
                                        // to whole seconds. For example a start at 10:00:00.0 and
                                        // a finish at 10:01:05.8 give 65. The whole time counts as
                                        // high speed, with low speed 0.
                                        TimeSpan duration = DateTime.Now.Subtract(fd.StartTime).Duration();
                                        fd.HighSpeedTime = (int)duration.TotalSeconds;
                                        fd.LowSpeedTime = 0;


                                        WeighingRecordModel weighingRecord = new WeighingRecordModel();
                                        weighingRecord.WorkOrderNo = sf.WorkOrderNo;
                                        // ScaleNo is the ScaleType enum's numeric value as text;
                                        // for example a value of 3 gives "3". ChannelNo parses
                                        // Sequence's text, so a non-integer Sequence throws into
                                        // the DB catch below: no events are raised, but the UI
                                        // update and next-step logic still run.
                                        weighingRecord.ScaleNo = System.Convert.ToInt32(ScaleGroupParamModel.ScaleType).ToString();
                                        weighingRecord.StepNo = sf.Section;
                                        weighingRecord.Batch = sf.CurrentBatch;
                                        weighingRecord.ChannelNo = int.Parse(fd.Sequence.ToString());
                                        weighingRecord.MaterialNo = fd.MaterialNo;
                                        weighingRecord.WeighingValue = fd.ActualValue;
                                        weighingRecord.BucketNo = 0;
                                        weighingRecord.AreaNo = 0;
                                        weighingRecord.Barcode = fd.Barcode;
                                        // The start time is stored as text with milliseconds.
                                        weighingRecord.StartTime = fd.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                        weighingRecord.HighSpeedTime = fd.HighSpeedTime;
                                        weighingRecord.LowSpeedTime = fd.LowSpeedTime;
                                        weighingRecord.OperatorID = SystemSetting.OperatorID;
                                        weighingRecord.rubberCheckModel = new RubberCheckModel();
                                        // Check flags are copied from the setting for this
                                        // material type; an unknown type gets all three false.
                                        if (SystemSetting.rubberCheckModel.ContainsKey(fd.MaterialType))
                                        {
                                            AutoWeighingSystem.Business.Common.SystemManage.SystemClass.SystemSetting.RubberCheckModel wm = SystemSetting.rubberCheckModel[fd.MaterialType];
                                            weighingRecord.rubberCheckModel.BuckleWeight = wm.BuckleWeight;
                                            weighingRecord.rubberCheckModel.ExpirationDate = wm.ExpirationDate;
                                            weighingRecord.rubberCheckModel.Rescan = wm.Rescan;
                                        }
                                        else
                                        {
                                            weighingRecord.rubberCheckModel.BuckleWeight = false;
                                            weighingRecord.rubberCheckModel.ExpirationDate = false;
                                            weighingRecord.rubberCheckModel.Rescan = false;
                                        }

                                        // Raised synchronously on this task's thread. A handler's
                                        // exception lands in the DB catch and skips the barcode
                                        // event.
                                        if (WeighingRecord != null)
                                        {
                                            arrLog = new ArrayList();
                                            arrLog.Add(string.Format("触发数据保存事件，执行DB保存"));
                                            Log.GetIns().WriteReadmeLog(arrLog, LogType.DBLog, ScaleGroupParamModel.ScaleType.ToString());
                                            WeighingRecord(ScaleGroupParamModel.ScaleType, new List<WeighingRecordModel>() { weighingRecord });
                                        }
                                        if (ScaleWeighingRecordBarcode != null)
                                        {
                                            // The barcode record goes out only when a subscriber
                                            // exists and ScanRubberBarcode is on.
                                            if (SystemSetting.ScanRubberBarcode)
                                            {
                                                arrLog = new ArrayList();
                                                arrLog.Add(string.Format("触发条码保存事件，执行DB保存"));
                                                Log.GetIns().WriteReadmeLog(arrLog, LogType.DBLog, ScaleGroupParamModel.ScaleType.ToString());
                                                ScaleWeighingRecordBarcode(ScaleGroupParamModel.ScaleType, new List<WeighingRecordModel>() { weighingRecord });
                                            }
                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        Log.GetIns().WriteErrorLog(ex, LogType.DBErrLog);
                                    }
                                    #endregion


                                    #region 界面
                                    try
                                    {
                                        // Same queue-then-dispatch pattern. It updates the
                                        // displayed row whose code is 1, the Metering row at the
                                        // last rebuild, with the raw double's default text, for
                                        // example "12.35".
                                        ThreadPool.QueueUserWorkItem((object state) =>
                                        {
                                            Application.Current.Dispatcher.Invoke(() =>
                                            {
                                                RubberMaterialNotify wms = (from wm in ListRubberMaterialNotifys where wm.MeteringState == 1 select wm).FirstOrDefault();
                                                if (wms != null)
                                                {
                                                    wms.ActualValue = dItemValues[dItemValues.Keys.FirstOrDefault()].ToString();
                                                }
                                            });
                                        });
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
                                    }
                                    #endregion


                                }
                                // Running total of completed weights in this section; for example
                                // 12.35 and 8.2 give 20.55. It is computed even when no Metering
                                // material was found above.
                                RubberMachineParameterNotify.ScaleTValue = (from w in sf.listFormulaDetails
                                                                            where w.materialMeteringState == MeteringEnum.MeteringComplete
                                                                            select w).Sum(s => s.ActualValue);

                                // When no material remains incomplete, which also holds for an
                                // empty list, the section moves to Discharge and flag 2 reports
                                // completion; otherwise flag 1 starts the next material.
                                if ((from wm in sf.listFormulaDetails where wm.materialMeteringState != MeteringEnum.MeteringComplete select wm).Count() == 0)
                                {
                                    sf.sectionFormulaState = SectionFormulaEnum.Discharge;
                                    JudgeNextMeasuringFlag(2);
                                }
                                else
                                {
                                    JudgeNextMeasuringFlag(1);
                                }
                            }
                            else
                            {
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("段配方为空,程序逻辑有问题"));
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                                // Even with no Metering section, flag 2 is sent so
                                // OnMeteringComplete is still raised.
                                JudgeNextMeasuringFlag(2);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
                        }
                    });
                    taskRecord.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// 判断计量旗标值
        /// </summary>
        /// <param name="MeteringFlag"></param>
        private void JudgeNextMeasuringFlag(int MeteringFlag)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("计量旗标:{0}", MeteringFlag));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                // The displayed barcode is cleared on every flag, whichever branch follows.
                RubberMachineParameterNotify.RubberBarcode = "";
                // Flag 1 tares the scale, then selects and starts the next material; if selection
                // finds none, it ends the same way as any other flag value, by raising
                // OnMeteringComplete.
                if (MeteringFlag == 1)
                {
                    //置皮重
                    pcManualScale.platformScale.WeighingT();
                    arrLog = new ArrayList();
                    arrLog.Add("修改原料的计量状态，开始执行计量过程");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                    bool isMetering = RubberMaterialMetering();
                    if (isMetering)
                    {
                        MaterialWeighingStart();
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("当前段所有原料全部计量完成");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());


                        arrLog = new ArrayList();
                        arrLog.Add("写计量完成信号ON");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                        if (OnMeteringComplete != null)
                        {
                            OnMeteringComplete(ScaleGroupParamModel.ScaleType);
                        }
                    }
                }
                else
                {
                    #region 写PLC--计量完成位
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("当前段所有原料全部计量完成");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());


                        arrLog = new ArrayList();
                        arrLog.Add("写计量完成信号ON");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                        if (OnMeteringComplete != null)
                        {
                            OnMeteringComplete(ScaleGroupParamModel.ScaleType);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }


        #region 计量完成 Flag
        /// <summary>
        /// Device group named by MeasurementFlagGroupName; each write sets all of its items to the
        /// same value.
        /// </summary>
        private ISubGroup ISubGroupMeteringFlag;

        /// <summary>
        /// True means no flag write is pending. It is cleared inside the write task and set back by
        /// the completion handler or on an exception; requests arriving while it is false are
        /// dropped with a log line.
        /// </summary>
        private bool isMeteringFlag = true;

        /// <summary>
        /// Created in InitLoadPLCHandShake; the flag completion handler calls GetRequestOFF on it,
        /// and Dispose disposes it.
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeDischargeEnd;

        /// <summary>
        /// 监测计量完成旗标
        /// </summary>
        private void InitLoadMeteringComplete()
        {
            try
            {
                // If CreateGroup returns null, no completion handler is attached, and a later
                // MeteringFlagStart throws inside its task, which is logged and resets the flag.
                ISubGroupMeteringFlag = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.MeasurementFlagGroupName);
                if (ISubGroupMeteringFlag != null)
                    ISubGroupMeteringFlag.AsyncWriteComplete += ISubGroupMeteringFlag_AsyncWriteComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// The value is written to every item and also carried in the request handle as
        /// TransactionID + value; the completion handler subtracts TransactionID to recover it. For
        /// example TransactionID 100 and value 0 give handle 100, which is recovered as 0 and takes
        /// the discharge path.
        /// </summary>
        public void MeteringFlagStart(int value)
        {
            try
            {
                if (!isMeteringFlag)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("计量完成旗标写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                    return;
                }
                Task taskWriteEnd = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入计量完成旗标值{0}", value));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                        isMeteringFlag = false;
                        ISubGroupMeteringFlag.DeviceGroup.ListItems.ForEach(v => v.Value = value);
                        // The write completes later through
                        // ISubGroupMeteringFlag_AsyncWriteComplete; the log after it only means
                        // the call returned.
                        ISubGroupMeteringFlag.AsyncWrite(ISubGroupMeteringFlag.DeviceGroup.ListItems.ToArray(), ISubGroupMeteringFlag.DeviceGroup.TransactionID + value);

                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入计量完成旗标值{0}结束", value));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                    }
                    catch (Exception ex)
                    {
                        // Resetting on failure keeps later requests from being dropped.
                        isMeteringFlag = true;
                        Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
                    }
                });
                taskWriteEnd.Start();

            }
            catch (Exception ex)
            {
                isMeteringFlag = true;
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void ISubGroupMeteringFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The pending flag is released first, whatever the outcome, so the retry below is
                // not blocked.
                isMeteringFlag = true;
                int requestHandleValue = 0;
                // The handle is parsed from its text; if that fails it stays 0, and the recovered
                // value becomes minus TransactionID. With null ItemValues nothing further happens.
                int.TryParse(requestHandle.ToString(), out requestHandleValue);
                if (ItemValues != null)
                {
                    // The write counts as successful only if no item reports ResultID false.
                    if (ItemValues.Where(b => b.ResultID == false).Count() == 0)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入计量完成旗标值-{0} 成功", requestHandleValue - ISubGroupMeteringFlag.DeviceGroup.TransactionID));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());

                        #region                                         2.手工排料
                        // Only a recovered value of 0, the one ReceiveONComplete writes, is the
                        // discharge case: it raises OnMiddleDischargeComplete and then asks the
                        // handshake for Request OFF.
                        if (requestHandleValue - ISubGroupMeteringFlag.DeviceGroup.TransactionID == 0)
                        {
                            if (OnMiddleDischargeComplete != null)
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("触发排料完成事件");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                                OnMiddleDischargeComplete(ScaleGroupParamModel.ScaleType);
                            }
                            //手工排料信号结束
                            //PC 写入完毕，写Request OFF
                            arrLog = new ArrayList();
                            arrLog.Add("获取PLC 手工排料交握 Requst OFF");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                            IPLCRepuestHandshakeDischargeEnd.GetRequestOFF();
                        }

                        #endregion

                        // Subscribers receive the recovered value boxed as object, for every
                        // successful write including 0.
                        if (OnMeteringFlagComplete != null)
                            OnMeteringFlagComplete((requestHandleValue - ISubGroupMeteringFlag.DeviceGroup.TransactionID));
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入计量完成旗标值 失败"));
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                        // Each failed write requests another write of the same recovered value.
                        MeteringFlagStart(requestHandleValue - ISubGroupMeteringFlag.DeviceGroup.TransactionID);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }
        #endregion


        #region  PLC 握手多个 OR or
        /// <summary>
        ///  初始化PLC握手对象
        /// </summary>
        private void InitLoadPLCHandShake()
        {
            try
            {
                // Sequence driven by these handlers: DeviceActionComplete answers with ReceiveON;
                // ReceiveONComplete writes flag 0; that write's completion calls GetRequestOFF;
                // RequestOFFComplete calls ReceiveOFF; ReceiveOFFComplete only logs, and
                // StartOFFComplete does nothing. If creation returns null, the first subscription
                // throws and is logged.
                IPLCRepuestHandshakeDischargeEnd = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, ScaleGroupParamModel.DischargeFlagGroupName);
                IPLCRepuestHandshakeDischargeEnd.DeviceActionComplete += IPLCRepuestHandshakeDischargeEnd_DeviceActionComplete;
                IPLCRepuestHandshakeDischargeEnd.ReceiveONComplete += IPLCRepuestHandshakeDischargeEnd_ReceiveONComplete;
                IPLCRepuestHandshakeDischargeEnd.RequestOFFComplete += IPLCRepuestHandshakeDischargeEnd_RequestOFFComplete;
                IPLCRepuestHandshakeDischargeEnd.ReceiveOFFComplete += IPLCRepuestHandshakeDischargeEnd_ReceiveOFFComplete;
                IPLCRepuestHandshakeDischargeEnd.StartOFFComplete += IPLCRepuestHandshakeDischargeEnd_StartOFFComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }
        private void IPLCRepuestHandshakeDischargeEnd_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                //触发PLC同时场次手工排料交握点位ON
                arrLog = new ArrayList();
                arrLog.Add("PLC 手工排料交握点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                // Answers the PLC's request by turning the PC receive point ON, which continues in
                // ReceiveONComplete.
                IPLCRepuestHandshakeDischargeEnd.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void IPLCRepuestHandshakeDischargeEnd_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                //Receive ON PC，写计量完成旗标
                arrLog = new ArrayList();
                arrLog.Add("PC 手工排料信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, ScaleGroupParamModel.ScaleType.ToString());
                // Writes 0, the value the flag completion handler treats as the discharge case.
                MeteringFlagStart(0);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        private void IPLCRepuestHandshakeDischargeEnd_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                //请求PLC信号
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 手工排料交握 Requst OFF Complete,开始写入PC 数据上传OFF");
                // Logged under the category "Call" rather than the scale type, as is the OFF
                // completion below.
                Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, "Call");
                IPLCRepuestHandshakeDischargeEnd.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }

        /// <summary>
        /// Only logs the end of the handshake; unlike the other handlers it has no try block.
        /// </summary>
        private void IPLCRepuestHandshakeDischargeEnd_ReceiveOFFComplete(object ActionEventArgs)
        {
            arrLog = new ArrayList();
            arrLog.Add("PC 手工排料交握开始写入 False 成功");
            Log.GetIns().WriteReadmeLog(arrLog, LogType.ConsoleAppLog, "Call");
        }

        private void IPLCRepuestHandshakeDischargeEnd_StartOFFComplete(object ActionEventArgs)
        {
        }
        #endregion


        /// <summary>
        /// Releases the pending-write flag and disposes only the handshake; the flag group and the
        /// scale template are left as they are. A null handshake throws here and is logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.isMeteringFlag = true;
                IPLCRepuestHandshakeDischargeEnd.Dispose();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.WinformAppLog);
            }
        }
    }
}
