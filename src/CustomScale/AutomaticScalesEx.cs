/*
 * Drives one automatic weighing scale against a PLC through the driver service's subscription
 * groups and handshake objects, and reports each stage to its owner through events. The PLC opens
 * two request handshakes. For formula download the PC writes the section marked DownloadFormula
 * and moves it to Metering. For data upload the PC reads the weighed values, builds weighing
 * records and moves the Metering section to MeteringComplete. The owner calls the public methods
 * to write measurement and discharge flags, run the discharge and middle-bucket handshakes, and
 * read single-conduit weights; most of this work runs on new tasks, guarded by busy flags,
 * countdowns and retries.
 */
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LogType = Common.Log.LogType;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 磅秤订阅事件
    /// </summary>
    public class AutomaticScalesEx : IDisposable
    {
        /// <summary>
        /// 磅秤ScaleActionEventArgs
        /// </summary>
        /// <param name="ScaleType">磅秤类型</param>
        public delegate bool ScaleActionEventArgs(ScaleType ScaleType);

        /// <summary>
        /// 磅秤MeasurementActionEventArgs
        /// </summary>
        public delegate void MeasurementActionEventArgs(ScaleType ScaleType, int MeasurementIndex);

        /// <summary>
        /// 称重数据库记录WeighingRecordEventArgs
        /// </summary>
        public delegate void WeighingRecordEventArgs(ScaleType ScaleType, List<AutoScale.Model.AWS.WeighingRecordModel> listWeighingRecordModels);

        /// <summary>
        /// 中间桶称量记录MiddleCheckWeighingRecordEventArgs
        /// </summary>
        public delegate void MiddleCheckWeighingRecordEventArgs(ScaleType ScaleType, AutoScale.Model.AWS.WeighingRecheckRecordModel weighingRecheckRecordModel);

        #region 参数定义

        /// <summary>
        /// Raised when the measurement-start handshake completes. Handlers run on that handshake's
        /// completion callback, and the bool they return is ignored here; of all the
        /// ScaleActionEventArgs events, only OnDischargeStart has its return value used.
        /// </summary>
        public event ScaleActionEventArgs OnMeteringStart;          //开始计量事件
        /// <summary>
        /// Raised from the upload handshake's ReceiveOFFComplete stage. By then the weighing
        /// records have been built and the PC receive point has been written OFF, but the PLC's
        /// start OFF has not yet been requested.
        /// </summary>
        public event ScaleActionEventArgs OnMeteringComplete;       //结束计量事件

        /// <summary>
        /// Raised only when the discharge flag write completes and no returned item has ResultID
        /// false. A failed write is retried instead, and this event is not raised for it.
        /// </summary>
        public event ScaleActionEventArgs OnDischargeFlagComplete;  //排料旗标作业完成

        /// <summary>
        /// DischargeRun invokes this before starting the discharge handshake and uses the result as
        /// a gate: DeviceAction runs only when the subscriber returns true.
        /// </summary>
        public event ScaleActionEventArgs OnDischargeStart;         //开始排料事件
        /// <summary>
        /// Raised when the discharge-start PC handshake reports DeviceActionComplete.
        /// </summary>
        public event ScaleActionEventArgs OnDischargeComplete;      //排料完成事件

        /// <summary>
        /// Raised at the very start of MiddleCheckStart, before the MiddleChecking section is
        /// looked up, so it fires even when no such section exists.
        /// </summary>
        public event ScaleActionEventArgs OnMiddleCheckStart;       //中间桶开始复称
        /// <summary>
        /// Raised only after a MiddleChecking section has been found, switched to MiddleDischarge
        /// and, if subscribed, reported through MiddleCheckWeighingRecord.
        /// </summary>
        public event ScaleActionEventArgs OnMiddleCheckComplete;    //中间桶结束复称
        /// <summary>
        /// Raised just before the middle-bucket PC handshake's DeviceAction call. Its return value
        /// does not stop the handshake.
        /// </summary>
        public event ScaleActionEventArgs OnMiddleDischargeStart;   //中间桶开始排料事件
        /// <summary>
        /// Raised when the middle-bucket discharge handshake reports DeviceActionComplete.
        /// </summary>
        public event ScaleActionEventArgs OnMiddleDischargeComplete;//中间桶排料完成事件

        public event MeasurementActionEventArgs OnMeasurementONComplete;            //计量旗标ON动作执行完成
        public event MeasurementActionEventArgs OnMeasurementOFFComplete;           //计量旗标OFF动作执行完成

        /// <summary>
        /// Receives every record built for one metering section in a single call. It is raised once
        /// per successful upload, and only when at least one formula detail had a SetValue above
        /// zero.
        /// </summary>
        public event WeighingRecordEventArgs WeighingRecord;
        /// <summary>
        /// Raised once per weighing record, each time from its own task and with a one-element
        /// list, so subscribers may see records in any order and concurrently.
        /// </summary>
        public event WeighingRecordEventArgs BarcodeWeighingRecord;
        /// <summary>
        /// Carries one recheck record per middle check: the set and actual sums of the section,
        /// plus the live middle-scale reading taken at the time of the check.
        /// </summary>
        public event MiddleCheckWeighingRecordEventArgs MiddleCheckWeighingRecord;

        /// <summary>
        /// 换色专用配方空集合
        /// </summary>
        List<FormulaDetailModel> listEmptyFormulaDetails = new List<FormulaDetailModel>();
        /// <summary>
        /// 当前工单
        /// </summary>
        WorkOrderModel CurrentWorkOrder = new WorkOrderModel();
        /// <summary>
        /// 磅秤参数
        /// </summary>
        ScaleGroupParamModel ScaleGroupParamModel = null;
        /// <summary>
        /// PLC 订阅端
        /// </summary>
        ISubServer ISubServer = null;
        /// <summary>
        /// 通讯接口
        /// </summary>
        Channel<Group<Item>> IDeviceChannel = null;

        /// <summary>
        /// Supplies the OperatorID that UpdateScaleActualValue stamps on every weighing record it
        /// builds.
        /// </summary>
        SystemSetting systemSetting = null;

        /// <summary>
        /// Scratch list shared by all methods. Each logging step assigns a fresh ArrayList, adds
        /// one or more lines and passes it to WriteReadmeLog as a batch.
        /// </summary>
        ArrayList arrLog = null;

        /// <summary>
        /// 候秤实时显示值
        /// </summary>
        public ScaleRealTimeNotify RealTimeValue;

        /// <summary>
        /// 计量旗标订阅对象
        /// </summary>
        ISubGroup ISubGroupMeasurementFlag = null;
        /// <summary>
        /// 计量旗标计时器
        /// </summary>
        Dountdown DountdownMeasurementFlag = null;
        /// <summary>
        /// 计量启动交换
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeMeasurementRun = null;
        /// <summary>
        /// 排料旗标订阅对象
        /// </summary>
        ISubGroup ISubGroupDischargeFlag = null;
        /// <summary>
        /// 排料旗标倒数计时器
        /// </summary>
        Dountdown DountdownDischargeFlag = null;
        /// <summary>
        /// 排料启动交换
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeDischargeRun = null;
        /// <summary>
        /// 配方PLC下载请求交换
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeFormula = null;
        /// <summary>
        /// 配方下载历史
        /// </summary>
        ISubGroup ISubGroupFormula = null;
        /// <summary>
        /// 配方下载计时器
        /// </summary>
        Dountdown DountdownFormula = null;


        /// <summary>
        /// 数据上请求交换
        /// </summary>
        public IPLCRepuestHandshake IPLCRepuestHandshakeDataUpload = null;
        /// <summary>
        /// 数据上传计时器
        /// </summary>
        Dountdown DountdownWeighing = null;
        /// <summary>
        /// 数据上传历史
        /// </summary>
        ISubGroup ISubGroupWeighing = null;

        /// <summary>
        /// 单管重量读取
        /// </summary>
        Group<Item>[] SubGroupConduitWeighing = null;
        /// <summary>
        /// 单管历史读取
        /// </summary>
        ISubGroup[] ISubGroupConduitWeighing = null;

        /// <summary>
        /// 中间桶排料操作交换
        /// </summary>
        IPCRequestHandshake IPCRequestHandshakeMiddleDischargeRun = null;

        /// <summary>
        /// 点位数据轮询标记
        /// </summary>
        bool isFormulaWrite = true;
        /// <summary>
        /// True while no weighing read is pending. GetWeighing sets it false before AsyncRead; the
        /// read completion, the read countdown and Dispose set it back to true. While it is false,
        /// GetWeighing only logs and returns.
        /// </summary>
        bool isWeighingRead = true;
        //配方下载、数据上传同时只允许一次处理
        bool isMeasurementFlag = true;
        /// <summary>
        /// True while no discharge flag write is pending. DischargeFlag clears it before writing;
        /// the write completion, the discharge countdown, an exception in the write task and
        /// Dispose restore it.
        /// </summary>
        bool isDischargeFlag = true;
        //计量旗标、排料旗标同时只允许一次处理


        #endregion

        #region 初始化

        /// <summary>
        /// 初始化自动磅秤
        /// </summary>
        /// <param name="ScaleGroupParamModel">磅秤通讯参数</param>
        /// <param name="IDeviceChannel">通道接口</param>
        public AutomaticScalesEx(ScaleGroupParamModel ScaleGroupParamModel, ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel,
            SystemSetting systemSetting, WorkOrderModel CurrentWorkOrder, ScaleRealTimeNotify RealTimeValue)
        {
            // The work order is kept as given: FormulaWrite, UpdateScaleActualValue and
            // MiddleCheckStart read its per-scale formulas and change the section states on it.
            // Each InitLoad method below catches and logs its own exceptions, so a failure in one
            // leaves only that method's fields null while the later ones still run.
            this.ScaleGroupParamModel = ScaleGroupParamModel;
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            this.CurrentWorkOrder = CurrentWorkOrder;
            this.RealTimeValue = RealTimeValue;

            //PLC请求交换器
            InitLoadPLCHandShake();
            //配方下载
            InitLoadFormula();
            //计数上传
            InitLoadDataUpload();
            //磅秤计量启动
            InitLoadMeasurementStart();
            //磅秤排料启动
            InitLoadDischargeStart();
            //中间桶排料
            InitLoadMiddleDischargeStart();
            //单管称重读取初始化
            InitLoadConduitWeighing();
        }

        #region PLC请求交换器设定

        /// <summary>
        /// PLC请求交换器设定
        /// </summary>
        private void InitLoadPLCHandShake()
        {
            // Both PLC request handshakes follow the same chain of stages. DeviceActionComplete
            // leads to ReceiveON, then ReceiveONComplete to the write or read work. That work
            // calls GetRequestOFF, then RequestOFFComplete leads to ReceiveOFF, and
            // ReceiveOFFComplete to GetStartOFF, which ends in StartOFFComplete. Each handler
            // below performs exactly one step of this chain.
            try
            {
                // The upload handshake is bound to the WeighingHandShakeGroupName group, while the
                // handlers' log names use WeighingGroupName.
                IPLCRepuestHandshakeDataUpload = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, ScaleGroupParamModel.WeighingHandShakeGroupName);
                IPLCRepuestHandshakeDataUpload.DeviceActionComplete += IPLCRepuestHandshakeDataUpload_DeviceActionComplete;
                IPLCRepuestHandshakeDataUpload.ReceiveONComplete += IPLCRepuestHandshakeDataUpload_ReceiveONComplete;
                IPLCRepuestHandshakeDataUpload.ReceiveOFFComplete += IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete;
                IPLCRepuestHandshakeDataUpload.StartOFFComplete += IPLCRepuestHandshakeDataUpload_StartOFFComplete;
                IPLCRepuestHandshakeDataUpload.RequestOFFComplete += IPLCRepuestHandshakeDataUpload_RequestOFFComplete;

                //交握器初始化
                IPLCRepuestHandshakeFormula = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, ScaleGroupParamModel.FormulaHandShakeGroupName);
                // Same five-stage subscription as the upload handshake, but for the formula
                // handshake group. The ReceiveONComplete stage here starts FormulaWrite instead of
                // GetWeighing.
                IPLCRepuestHandshakeFormula.DeviceActionComplete += IPLCRepuestHandshakeFormula_DeviceActionComplete;
                IPLCRepuestHandshakeFormula.ReceiveOFFComplete += IPLCRepuestHandshakeFormula_ReceiveOFFComplete;
                IPLCRepuestHandshakeFormula.ReceiveONComplete += IPLCRepuestHandshakeFormula_ReceiveONComplete;
                IPLCRepuestHandshakeFormula.RequestOFFComplete += IPLCRepuestHandshakeFormula_RequestOFFComplete;
                IPLCRepuestHandshakeFormula.StartOFFComplete += IPLCRepuestHandshakeFormula_StartOFFComplete;
            }
            catch (Exception ex)
            {
                // If creation or any subscription throws, the remaining subscriptions in this try
                // block are skipped. The handshake field can then be null or only partly wired.
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// IPLCRepuestHandshake请求交握同时开始ON动作完成
        /// </summary>
        private void IPLCRepuestHandshakeFormula_DeviceActionComplete(object ActionEventArgs)
        {
            // First stage of the formula handshake: the PLC has raised its request points. The PC
            // replies by writing its own receive point ON; the completion of that write arrives in
            // ReceiveONComplete, which starts the formula write.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 配方下载点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);

                //PC REQUEST ON
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 配方交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);

                // Only requests the write; the next stage runs when ReceiveONComplete fires.
                IPLCRepuestHandshakeFormula.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// PC写入Request成功后触发配方写入
        /// </summary>
        private void IPLCRepuestHandshakeFormula_ReceiveONComplete(object ActionEventArgs)
        {
            // Second stage: the PC receive point is ON, so the formula values can now be written.
            // FormulaWrite returns at once and does its work on a task. The chain resumes when
            // GetRequestOFF is called, either by FormulaWrite itself when nothing is to be
            // written, or by the write completion.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                // If a formula write is already pending, this call only logs. The pending write's
                // completion or its countdown then carries the handshake forward.
                FormulaWrite();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 配方写入成功后触发PC写入off
        /// </summary>
        private void IPLCRepuestHandshakeFormula_RequestOFFComplete(object ActionEventArgs)
        {
            // The PLC has dropped its request after the PC asked for request OFF. The PC now
            // writes its own receive point OFF, which completes in ReceiveOFFComplete.
            try
            {
                //开始写入Reqeust OFF
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);

                // Only issues the write; GetStartOFF follows in ReceiveOFFComplete.
                IPLCRepuestHandshakeFormula.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// PC写入Request OFF成功后触发PC获取Start OFF
        /// </summary>
        private void IPLCRepuestHandshakeFormula_ReceiveOFFComplete(object ActionEventArgs)
        {
            // The PC receive point is now OFF; the last step waits for the PLC start point to go
            // OFF.
            try
            {
                //开始获取Start OFF
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);

                // Its completion arrives in StartOFFComplete, which ends the formula handshake.
                IPLCRepuestHandshakeFormula.GetStartOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// PC获取Start OFF成功后交握完成
        /// </summary>
        private void IPLCRepuestHandshakeFormula_StartOFFComplete(object ActionEventArgs)
        {
            // Final stage of the formula handshake. It only logs; no flag or state is reset here.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Start OFF Complete,交握完成");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }



        /// <summary>
        /// IPLCRepuestHandshake请求交握同时开始ON动作完成
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_DeviceActionComplete(object ActionEventArgs)
        {
            // First stage of the upload handshake. It mirrors the formula handshake, but the
            // ReceiveONComplete stage reads weights instead of writing formula values.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 数据上传交握点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.WeighingGroupName);

                //PC REQUEST ON
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 数据上传 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.WeighingGroupName);

                // Its completion leads to ReceiveONComplete and from there to GetWeighing.
                IPLCRepuestHandshakeDataUpload.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// PC写入Request成功后触发称量记录读取
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_ReceiveONComplete(object ActionEventArgs)
        {
            // Second stage of the upload handshake. GetWeighing starts the asynchronous read, and
            // the chain continues only after UpdateScaleActualValue calls GetRequestOFF.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.WeighingGroupName);
                // Returns at once; the read result arrives in ISubGroupWeighing_AsyncReadComplete.
                GetWeighing();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 计量记录读取读取成功后PC写入反馈完成信号
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_RequestOFFComplete(object ActionEventArgs)
        {
            // The PLC has dropped its upload request, so the PC writes its receive point OFF.
            try
            {
                //开始写入Reqeust OFF
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete,开始写入PC 数据上传OFF");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.WeighingGroupName);

                // Completion continues in IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete.
                IPLCRepuestHandshakeDataUpload.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// PC写入Request OFF成功后触发计量完成和PC获取Start OFF
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete(object ActionEventArgs)
        {
            // Raises OnMeteringComplete before asking for start OFF. Subscribers therefore run
            // synchronously on this callback, and GetStartOFF waits until they return.
            try
            {
                //开始获取Start OFF
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.WeighingGroupName);

                // If a subscriber throws, the exception is caught below and GetStartOFF is not
                // called for this cycle.
                if (OnMeteringComplete != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("触发计量完成事件");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                        ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.WeighingGroupName);
                    OnMeteringComplete(ScaleGroupParamModel.ScaleType);
                }

                // Its completion ends the upload handshake in StartOFFComplete.
                IPLCRepuestHandshakeDataUpload.GetStartOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);

            }
        }
        /// <summary>
        /// PC获取Start OFF成功后交握完成
        /// </summary>
        private void IPLCRepuestHandshakeDataUpload_StartOFFComplete(object ActionEventArgs)
        {
            // Final stage of the upload handshake. It only logs; isWeighingRead was already
            // restored when the read completed.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Start OFF Complete,交握完成");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.WeighingGroupName);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        #endregion

        #endregion

        #region 配方下载

        /// <summary>
        /// 配方下载初始化
        /// </summary>
        private void InitLoadFormula()
        {
            // Creates the group that receives formula values and a countdown constructed with 90.
            // When the countdown elapses before the write completes, the busy flag is cleared and
            // the whole formula write is repeated.
            try
            {
                //配方写入历史
                ISubGroupFormula = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.FormulaGroupName);
                // Success and failure of every formula write are handled here: success advances
                // the section state, failure rewrites.
                ISubGroupFormula.AsyncWriteComplete += ISubGroupFormula_AsyncWriteComplete;
                //配方写入倒数计时器
                DountdownFormula = new Dountdown(90);
                // Set up before any write, because FormulaWrite starts this countdown just before
                // each AsyncWrite.
                DountdownFormula.TimeElapsedComplete += DountdownFormula_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 配方写入
        /// </summary>
        private void FormulaWrite()
        {
            try
            {
                // Busy guard. While a previous write has neither completed nor timed out, a new
                // request is turned away and only logged.
                if (isFormulaWrite == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入配方过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                    return;
                }
                // The formula values are built and written on a task, so the handshake callback
                // that called FormulaWrite returns immediately.
                Task task = new Task(delegate ()
                {
                    try
                    {
                        List<FormulaDetailModel> listFormulaDetails = new List<FormulaDetailModel>();
                        //为空执行处理
                        listFormulaDetails = listEmptyFormulaDetails;

                        // Only the first scale formula whose ScaleType matches this scale is used;
                        // if none matches, the else branch below asks for request OFF without
                        // writing.
                        ScaleFormulaModel ScaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleGroupParamModel.ScaleType).FirstOrDefault();

                        // Runs before any item value is assigned below, so what it resets cannot
                        // overwrite the values prepared for this write.
                        ISubGroupFormula.ResetDeviceGroupValue();

                        // Only items matched to a formula detail are collected. The write sends
                        // this list, not the whole device group, so unmatched slots are not part
                        // of the write.
                        List<Item> listFormulaItem = new List<Item>();

                        if (ScaleFormulaModel != null)
                        {
                            // Only the first section still in DownloadFormula state is written.
                            // The completion handler looks up the same state to move that section
                            // on to Metering.
                            SectionFormulaModel SectionFormulaModel = ScaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.DownloadFormula).FirstOrDefault();
                            if (SectionFormulaModel == null)
                            {
                                // With nothing to download, the handshake skips the write and goes
                                // straight to request OFF. In this case the busy flag stays true
                                // and no countdown is started.
                                IPLCRepuestHandshakeFormula.GetRequestOFF();
                                return;
                            }

                            arrLog = new ArrayList();

                            // iNo is the 1-based position of a detail in Sequence order. It
                            // selects the PLC items named NO.01, NO.02 and so on, and
                            // UpdateScaleActualValue reads weights back by the same position (i +
                            // 1).
                            int iNo = 1;
                            // For each detail, every item type is searched separately, and only
                            // the first item whose name matches the current position is used. If a
                            // type has no item with that name, that value is simply not written.
                            foreach (var item in SectionFormulaModel.listFormulaDetails.OrderBy(s => s.Sequence))
                            {
                                //通道号
                                foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "ConduitNo"))
                                {
                                    // The name is built with two-digit padding: iNo 1 gives
                                    // "NO.01" and iNo 12 gives "NO.12". From 100 upward it gives
                                    // "NO.100", without padding.
                                    if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                    {
                                        // The conduit number is written as is, without decimal
                                        // scaling.
                                        wi.Value = item.ConduitNoSort;

                                        // Each written item copies the handle, digits and value of
                                        // the matched group item, with Byte fixed at 1. The group
                                        // item's Value was also updated just above.
                                        listFormulaItem.Add(new Item
                                        {
                                            ClientHandle = wi.ClientHandle,
                                            Byte = 1,
                                            DecimalDigit = wi.DecimalDigit,
                                            Value = wi.Value
                                        });
                                        break;
                                    }
                                }
                                //设定重量
                                foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "SetValue"))
                                {
                                    if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                    {
                                        // Scales to an integer count of the item's decimal places
                                        // and rounds down: SetValue 12.345 with DecimalDigit 2
                                        // gives 1234.5, floored to 1234. Unlike the fields below,
                                        // the result is not cast to int.
                                        wi.Value = Math.Floor(item.SetValue * (decimal)Math.Pow(10, wi.DecimalDigit));
                                        listFormulaItem.Add(new Item
                                        {
                                            ClientHandle = wi.ClientHandle,
                                            Byte = 1,
                                            DecimalDigit = wi.DecimalDigit,
                                            Value = wi.Value
                                        });
                                        break;
                                    }
                                }
                                //一段变速
                                foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Speed1"))
                                {
                                    if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                    {
                                        // Same scaling as the set value, then cast to int: Speed
                                        // 3.78 with DecimalDigit 1 gives 37.8, floored to 37.
                                        wi.Value = (int)Math.Floor(item.Speed * (decimal)Math.Pow(10, wi.DecimalDigit));
                                        listFormulaItem.Add(new Item
                                        {
                                            ClientHandle = wi.ClientHandle,
                                            Byte = 1,
                                            DecimalDigit = wi.DecimalDigit,
                                            Value = wi.Value
                                        });
                                        break;
                                    }
                                }
                                //Drop 落差
                                foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Drop"))
                                {
                                    if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                    {
                                        // Drop scaled the same way: 0.256 with DecimalDigit 2
                                        // gives 25.6, floored to 25.
                                        wi.Value = (int)Math.Floor(item.Drop * (decimal)Math.Pow(10, wi.DecimalDigit));
                                        listFormulaItem.Add(new Item
                                        {
                                            ClientHandle = wi.ClientHandle,
                                            Byte = 1,
                                            DecimalDigit = wi.DecimalDigit,
                                            Value = wi.Value
                                        });
                                        break;
                                    }
                                }
                                //停止重量
                                foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "StopValue"))
                                {
                                    if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                    {
                                        // StopValue scaled and floored like the other weights,
                                        // then cast to int.
                                        wi.Value = (int)Math.Floor(item.StopValue * (decimal)Math.Pow(10, wi.DecimalDigit));
                                        listFormulaItem.Add(new Item
                                        {
                                            ClientHandle = wi.ClientHandle,
                                            Byte = 1,
                                            DecimalDigit = wi.DecimalDigit,
                                            Value = wi.Value
                                        });
                                        break;
                                    }
                                }
                                //允差下限
                                foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "OverproofDown"))
                                {
                                    if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                    {
                                        // Lower tolerance scaled the same way; a negative value is
                                        // floored away from zero, so -0.125 with DecimalDigit 2
                                        // gives -12.5, floored to -13.
                                        wi.Value = (int)Math.Floor(item.OverproofDown * (decimal)Math.Pow(10, wi.DecimalDigit));
                                        listFormulaItem.Add(new Item
                                        {
                                            ClientHandle = wi.ClientHandle,
                                            Byte = 1,
                                            DecimalDigit = wi.DecimalDigit,
                                            Value = wi.Value
                                        });
                                        break;
                                    }
                                }
                                //允差上限
                                foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "OverproofUp"))
                                {
                                    if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                    {
                                        // Upper tolerance uses the same scaling as the lower
                                        // tolerance.
                                        wi.Value = (int)Math.Floor(item.OverproofUp * (decimal)Math.Pow(10, wi.DecimalDigit));
                                        listFormulaItem.Add(new Item
                                        {
                                            ClientHandle = wi.ClientHandle,
                                            Byte = 1,
                                            DecimalDigit = wi.DecimalDigit,
                                            Value = wi.Value
                                        });
                                        break;
                                    }
                                }
                                //非螺旋管道配方
                                if (ScaleGroupParamModel.IsHelix == false)
                                {
                                    //原料区号
                                    foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "AreaNo"))
                                    {
                                        if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                        {
                                            // Area and barrel numbers are written unscaled.
                                            wi.Value = item.AreaNo;
                                            listFormulaItem.Add(new Item
                                            {
                                                ClientHandle = wi.ClientHandle,
                                                Byte = 1,
                                                DecimalDigit = wi.DecimalDigit,
                                                Value = wi.Value
                                            });
                                            break;
                                        }
                                    }
                                    //桶号
                                    foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "BarrelNo"))
                                    {
                                        if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                        {
                                            wi.Value = item.BarrelNo;
                                            listFormulaItem.Add(new Item
                                            {
                                                ClientHandle = wi.ClientHandle,
                                                Byte = 1,
                                                DecimalDigit = wi.DecimalDigit,
                                                Value = wi.Value
                                            });
                                            break;
                                        }
                                    }
                                }
                                //螺旋管道配方
                                if (ScaleGroupParamModel.IsHelix == true)
                                {
                                    //寸动量
                                    foreach (var wi in ISubGroupFormula.DeviceGroup.ListItems.Where(t => t.Type == "Inch"))
                                    {
                                        if (string.Format("NO.{0:00}", iNo) == wi.Name)
                                        {
                                            // The inch value is scaled and floored like the
                                            // weights.
                                            wi.Value = (int)Math.Floor(item.Inch * (decimal)Math.Pow(10, wi.DecimalDigit));
                                            listFormulaItem.Add(new Item
                                            {
                                                ClientHandle = wi.ClientHandle,
                                                Byte = 1,
                                                DecimalDigit = wi.DecimalDigit,
                                                Value = wi.Value
                                            });
                                            break;
                                        }
                                    }
                                }


                                // The placeholders are not in argument order: {12} is the position
                                // iNo and {13} is Inch. Index {9} combines BucketNo with the
                                // BarrelNo sent to the PLC.
                                arrLog.Add(string.Format("磅秤:{0},下料顺序号：{12},管道号:{1},设置值:{2}，一段变速:{3},落差:{4}，停止重量:{5},允差下限:{6},允差上限:{7},寸动:{13},原料区号:{8},桶号:{9},工单编号:{10},批次:{11} send",
                                    ScaleGroupParamModel.ScaleType.ToString(),
                                    item.ConduitNoSort,
                                    item.SetValue,
                                    item.Speed,
                                    item.Drop,
                                    item.StopValue,
                                    item.OverproofDown,
                                    item.OverproofUp,
                                    item.AreaNo,
                                    item.BucketNo + "PLC:" + item.BarrelNo,
                                    CurrentWorkOrder.WorkOrderNo,
                                    CurrentWorkOrder.CurrentBatch,
                                    iNo,
                                    item.Inch
                                    ));

                                // Advances the position only after all fields of this detail are
                                // placed, so the next detail targets the next NO.xx items.
                                iNo++;

                            }
                            // All detail lines gathered above are written in one log call.
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);

                            arrLog = new ArrayList();
                            arrLog.Add("开始写入配方数据");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                            // Marks the write as pending. Any FormulaWrite call made before the
                            // completion or the countdown clears this flag only logs and returns.
                            isFormulaWrite = false;

                            // Started before AsyncWrite, so a write whose completion never arrives
                            // still leads to a retry once the countdown elapses.
                            DountdownFormula.Start();

                            // The group's TransactionID is passed as the request handle; the
                            // formula completion handler does not read it back.
                            ISubGroupFormula.AsyncWrite(listFormulaItem.ToArray(), ISubGroupFormula.DeviceGroup.TransactionID);

                            // This line is logged as soon as AsyncWrite returns; the write result
                            // itself arrives later in ISubGroupFormula_AsyncWriteComplete.
                            arrLog = new ArrayList();
                            arrLog.Add("写入配方数据结束");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                        }
                        else
                        {
                            //写入配方请求OFF
                            IPLCRepuestHandshakeFormula.GetRequestOFF();
                        }

                    }
                    catch (Exception ex)
                    {
                        // An exception here is only logged. If it happens after the busy flag is
                        // cleared and the countdown is started, the countdown's elapse still
                        // triggers a new write.
                        Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                    }
                });

                // The task runs on the thread pool; FormulaWrite returns without waiting for it.
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 配方写入完成事件
        /// </summary>
        private void ISubGroupFormula_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The busy flag and the countdown are reset first, whatever the result, so a retry
                // issued below is not blocked by the guard.
                isFormulaWrite = true;
                DountdownFormula.Stop();
                // With a null result array, nothing further happens: there is no retry and no
                // request OFF.
                if (ItemValues != null)
                {
                    // Success means no returned item has ResultID false, so an empty result array
                    // also counts as success.
                    if (ItemValues.Where(b => b.ResultID == false).ToList().Count() == 0)
                    {
                        ScaleFormulaModel ScaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleGroupParamModel.ScaleType).FirstOrDefault();
                        //修改磅秤配方中的段配方状态
                        if (ScaleFormulaModel != null)
                        {
                            SectionFormulaModel SectionFormulaModel = ScaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.DownloadFormula).FirstOrDefault();
                            if (SectionFormulaModel != null)
                            {
                                // Moving the section from DownloadFormula to Metering is what lets
                                // UpdateScaleActualValue find it after the next upload.
                                SectionFormulaModel.sectionFormulaState = SectionFormulaEnum.Metering;
                                arrLog = new ArrayList();
                                arrLog.Add("PC 写入配方详细资料成功,修改段配方状态");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing, ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                            }
                            else
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("段配方为空，当前逻辑有问题");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                            }
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("磅秤配方为空，当前逻辑有问题");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                        }
                        arrLog = new ArrayList();
                        arrLog.Add("配方写入成功,开始获取配方下载 PLC Request OFF");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                        // Request OFF is asked for after every successful write, even when the
                        // formula or section lookups above found nothing.
                        IPLCRepuestHandshakeFormula.GetRequestOFF();
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入配方详细资料失败,重写写配方");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);
                        // A failed write is rewritten at once. The section is looked up again and
                        // is still in DownloadFormula state, and there is no limit on repeats.
                        FormulaWrite();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// 配方下载
        /// </summary>
        private void DountdownFormula_TimeElapsedComplete(params object[] ActionEventArgs)
        {
            try
            {
                // On timeout the busy flag is cleared so the immediate FormulaWrite call below is
                // not turned away.
                isFormulaWrite = true;

                arrLog = new ArrayList();
                arrLog.Add("PC 写入配方详细资料失败,重写写配方,写入超时");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);

                // Rebuilds the items from the current section state. If no DownloadFormula section
                // remains, this goes straight to request OFF.
                FormulaWrite();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        #endregion

        #region 计量上传
        /// <summary>
        /// 计量上传
        /// </summary>
        private void InitLoadDataUpload()
        {
            // Creates the group holding the weighing values and a countdown constructed with 90.
            // When the countdown elapses before the read completes, the read is issued again.
            try
            {
                //数据上传历史
                ISubGroupWeighing = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.WeighingGroupName);
                // Both the successful and the failed read results are handled in
                // ISubGroupWeighing_AsyncReadComplete.
                ISubGroupWeighing.AsyncReadComplete += ISubGroupWeighing_AsyncReadComplete;

                DountdownWeighing = new Dountdown(90);
                DountdownWeighing.TimeElapsedComplete += DountdownWeighing_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// 称量记录
        /// </summary>
        private void GetWeighing()
        {
            try
            {
                // Busy guard for the weighing read. While a read is pending, a new request is only
                // logged.
                if (isWeighingRead == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("读取称量数据过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                        ScaleGroupParamModel.ScaleType.ToString() +
                        ScaleGroupParamModel.WeighingGroupName);
                    return;
                }
                Task task = new Task(delegate ()
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始读取称量数据");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() +
                            ScaleGroupParamModel.WeighingGroupName);
                        // Marked busy on the task just before the countdown is started and the
                        // read is issued.
                        isWeighingRead = false;

                        // Started before AsyncRead, so a read that never completes is repeated by
                        // DountdownWeighing_TimeElapsedComplete.
                        DountdownWeighing.Start();

                        // Passes null as the item list and the group's TransactionID as the
                        // request handle; the completion handler matches values by ClientHandle
                        // and not by this handle.
                        ISubGroupWeighing.AsyncRead(null, ISubGroupWeighing.DeviceGroup.TransactionID);

                        arrLog = new ArrayList();
                        arrLog.Add("读取称量数据结束");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() +
                            ScaleGroupParamModel.WeighingGroupName);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 称量记录读取
        /// </summary>
        private void ISubGroupWeighing_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Cleared first, so the retry call in the else branch can pass the busy guard.
                isWeighingRead = true;
                DountdownWeighing.Stop();
                // Success needs a non-null array with no item reporting ResultID false. A null
                // array or any failed item leads to an immediate reread in the else branch.
                if (ItemValues != null && ItemValues.Where(b => b.ResultID == false).ToList().Count() == 0)
                {
                    //以ClientHandle为基础进行区分
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量成功，更新队列中相对应的桶的计量重量");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                        ScaleGroupParamModel.ScaleType.ToString() +
                        ScaleGroupParamModel.WeighingGroupName);

                    // All three dictionaries are keyed by formula position, the same 1-based
                    // numbering FormulaWrite used, so UpdateScaleActualValue can match position i
                    // + 1.
                    Dictionary<int, double> dWeighingValues = new Dictionary<int, double>();
                    Dictionary<int, double> dHighSpeedValues = new Dictionary<int, double>();
                    Dictionary<int, double> dLowSpeedValues = new Dictionary<int, double>();

                    // Each group item is paired with the first returned value that has the same
                    // ClientHandle; the inner break stops the search after the first match.
                    foreach (var item in ISubGroupWeighing.DeviceGroup.ListItems)
                    {
                        foreach (var value in ItemValues)
                        {
                            if (item.ClientHandle == value.ClientHandle)
                            {
                                switch (item.Type)
                                {
                                    case "Weighing":
                                        // If a key is already present, the later value is ignored,
                                        // so the first value for each position is kept.
                                        if (dWeighingValues.ContainsKey(item.ClientHandle) == false)
                                        {
                                            // Converts the raw integer back to a weight:
                                            // DecimalValue 1234 with DecimalDigit 2 gives 1234 /
                                            // 100 = 12.34.
                                            dWeighingValues.Add(item.ClientHandle, value.DecimalValue / Math.Pow(10, value.DecimalDigit));
                                        }
                                        break;
                                    case "HighSpeed":
                                        // HighSpeed handles are shifted down by 12 to reach the
                                        // same position keys as the weights: handle 13 becomes key
                                        // 1 and matches formula position 1 (index 0).
                                        if (dHighSpeedValues.ContainsKey(item.ClientHandle - 12) == false)
                                        {
                                            dHighSpeedValues.Add(item.ClientHandle - 12, value.DecimalValue / Math.Pow(10, value.DecimalDigit));
                                        }
                                        break;
                                    case "LowSpeed":
                                        // LowSpeed handles are shifted down by 24 in the same way:
                                        // handle 25 becomes key 1.
                                        if (dLowSpeedValues.ContainsKey(item.ClientHandle - 24) == false)
                                        {
                                            dLowSpeedValues.Add(item.ClientHandle - 24, value.DecimalValue / Math.Pow(10, value.DecimalDigit));
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            }
                        }
                    }
                    // Hands the values on; UpdateScaleActualValue later calls GetRequestOFF, which
                    // continues the upload handshake.
                    UpdateScaleActualValue(dWeighingValues, dHighSpeedValues, dLowSpeedValues);
                }
                else
                {
                    //如果读取失败，则重新读取
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量失败，重新获取");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                        ScaleGroupParamModel.ScaleType.ToString() +
                        ScaleGroupParamModel.WeighingGroupName);
                    // Rereads at once with no limit on retries; the busy flag was already cleared
                    // above.
                    GetWeighing();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 称量记录
        /// </summary>
        private void DountdownWeighing_TimeElapsedComplete(params object[] ActionEventArgs)
        {
            try
            {
                // Clears the busy flag so the reread below is not turned away by the guard in
                // GetWeighing.
                isWeighingRead = true;

                arrLog = new ArrayList();
                arrLog.Add("PC 读取称量纪录失败,重写读取称量纪录,读取超时");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                    ScaleGroupParamModel.ScaleType.ToString() + ScaleGroupParamModel.FormulaGroupName);

                // Issues a complete new read; the countdown is started again inside GetWeighing.
                GetWeighing();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 更新工单实体中磅秤的实际质量
        /// </summary>
        /// <param name="dWeighingValues">称重值</param>
        /// <param name="dHighSpeedValues">高速加料时间值</param>
        /// <param name="dLowSpeedValues">低速加料时间值</param>
        private void UpdateScaleActualValue(Dictionary<int, double> dWeighingValues,
            Dictionary<int, double> dHighSpeedValues, Dictionary<int, double> dLowSpeedValues)
        {
            // Runs on its own task. The read completion returns at once, and the handshake
            // continues when this task calls GetRequestOFF.
            try
            {
                Task task = new Task(delegate ()
                {
                    try
                    {
                        // Uses the same lookup as FormulaWrite, the first scale formula of this
                        // scale type, so the section written then is the one updated now.
                        ScaleFormulaModel ScaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft =>
                        ft.ScaleType == ScaleGroupParamModel.ScaleType).FirstOrDefault();

                        if (ScaleFormulaModel != null)
                        {
                            // Picks the first section in Metering state, the state the formula
                            // write completion assigned after a successful download.
                            SectionFormulaModel SectionFormulaModel = ScaleFormulaModel.listSectionFormulas
                                .Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                            if (SectionFormulaModel != null)
                            {
                                List<AutoScale.Model.AWS.WeighingRecordModel> wghRecordListList = new List<AutoScale.Model.AWS.WeighingRecordModel>();
                                AutoScale.Model.AWS.WeighingRecordModel wghRecordModel;


                                // Index i walks the details in Sequence order, so i + 1 is the
                                // same position number that FormulaWrite used for the NO.xx items
                                // and that the read completion used as a dictionary key.
                                for (int i = 0; i < SectionFormulaModel.listFormulaDetails.Count; i++)
                                {
                                    // The details are sorted again on every pass, so index i
                                    // always refers to the same Sequence order.
                                    FormulaDetailModel fdItem = SectionFormulaModel.listFormulaDetails.OrderBy(seq => seq.Sequence).ToList()[i];

                                    // Details with a SetValue of zero or less produce no record,
                                    // and their ActualValue is left unchanged. The index still
                                    // advances, so later positions stay aligned.
                                    if (fdItem != null && fdItem.SetValue > 0)
                                    {
                                        wghRecordModel = new AutoScale.Model.AWS.WeighingRecordModel();

                                        //获取PLC质量值
                                        wghRecordModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                                        // Starts from the detail's stored ActualValue; the value
                                        // is replaced below only if the read returned a weight for
                                        // position i + 1.
                                        wghRecordModel.WeighingValue = fdItem.ActualValue;
                                        // Recorded one higher than the detail's AreaNo, so an
                                        // AreaNo of 0 is stored as 1.
                                        wghRecordModel.AreaNo = fdItem.AreaNo + 1;
                                        wghRecordModel.Batch = ScaleFormulaModel.CurrentBatch;
                                        wghRecordModel.BucketNo = fdItem.BarrelNo;
                                        wghRecordModel.ChannelNo = fdItem.ConduitNoSort;
                                        wghRecordModel.MaterialNo = fdItem.MaterialNo;
                                        // The scale number is the numeric value of the ScaleType
                                        // enum, written as text.
                                        wghRecordModel.ScaleNo = ((int)ScaleGroupParamModel.ScaleType).ToString();
                                        wghRecordModel.StepNo = SectionFormulaModel.Section;
                                        // Millisecond timestamp text, for example 2 hours 5
                                        // minutes 9.123 seconds after midnight gives
                                        // "02:05:09.123" in the time part.
                                        wghRecordModel.StartTime = fdItem.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                        wghRecordModel.OperatorID = systemSetting.OperatorID;

                                        //重新计算计量完成的重量
                                        foreach (var item in dWeighingValues.Keys)
                                        {
                                            // Key i + 1 belongs to this detail. The weight is
                                            // written both back into the work order's detail and
                                            // into the new record.
                                            if (item == i + 1)
                                            {
                                                fdItem.ActualValue = (decimal)dWeighingValues[item];
                                                wghRecordModel.WeighingValue = (decimal)dWeighingValues[item];
                                                break;
                                            }
                                        }
                                        //获取高速加料时间
                                        foreach (var item in dHighSpeedValues.Keys)
                                        {
                                            if (item == i + 1)
                                            {
                                                // The feed times are truncated to int: a read value
                                                // of 3.7 becomes 3.
                                                fdItem.HighSpeedTime = (int)dHighSpeedValues[item];
                                                wghRecordModel.HighSpeedTime = (int)dHighSpeedValues[item];
                                                break;
                                            }
                                        }

                                        //获取低速加料时间
                                        foreach (var item in dLowSpeedValues.Keys)
                                        {
                                            if (item == i + 1)
                                            {
                                                // Same truncation for the low-speed time.
                                                fdItem.LowSpeedTime = (int)dLowSpeedValues[item];
                                                wghRecordModel.LowSpeedTime = (int)dLowSpeedValues[item];
                                                break;
                                            }

                                        }
                                        // Only details that passed the SetValue check reach the
                                        // list.
                                        wghRecordListList.Add(wghRecordModel);

                                        arrLog = new ArrayList();
                                        arrLog.Add(string.Format("称重,工单编号:{0},批次号:{1},段:{2},原料编号:{3},设定重量:{4},计量重量:{5}",
                                            CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch, SectionFormulaModel.Section, fdItem.MaterialNo, fdItem.SetValue, fdItem.ActualValue));
                                        arrLog.Add(ScaleGroupParamModel.ScaleType.ToString() + "称量记录  " + fdItem.ConduitNo + " " + fdItem.ActualValue);
                                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                            ScaleGroupParamModel.ScaleType.ToString() +
                                            ScaleGroupParamModel.WeighingGroupName);
                                    }


                                }
                                // With an empty list, neither the save event nor the barcode
                                // updates run, but the section still moves on below.
                                if (wghRecordListList.Count > 0)
                                {
                                    if (WeighingRecord != null)
                                    {
                                        arrLog = new ArrayList();
                                        arrLog.Add("计量完成，触发保存数据事件");
                                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                            ScaleGroupParamModel.ScaleType.ToString() +
                                            ScaleGroupParamModel.WeighingGroupName);
                                        // Raised synchronously on this task, so the per-record
                                        // barcode updates below start only after the subscribers
                                        // return.
                                        WeighingRecord(ScaleGroupParamModel.ScaleType, wghRecordListList);
                                    }

                                    // Each record is handed to UpdateBarcodeWeighing, which starts
                                    // its own task, so barcode events can arrive in any order.
                                    foreach (var item in wghRecordListList)
                                    {
                                        //根据最新的重量更新计算条码
                                        UpdateBarcodeWeighing(item);
                                    }
                                }
                                else
                                {
                                    arrLog = new ArrayList();
                                    arrLog.Add("计量完成，没有需要保存的原料重量");
                                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                        ScaleGroupParamModel.ScaleType.ToString() +
                                        ScaleGroupParamModel.WeighingGroupName);
                                }

                                // The section moves to MeteringComplete whether or not records
                                // were saved, so a later upload will not find it in Metering state
                                // again.
                                SectionFormulaModel.sectionFormulaState = SectionFormulaEnum.MeteringComplete;
                                arrLog.Add("PC 修改段计量状态为排料状态");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                    ScaleGroupParamModel.ScaleType.ToString() +
                                    ScaleGroupParamModel.WeighingGroupName);
                            }
                            else
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("段配方为空,程序逻辑有问题");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                    ScaleGroupParamModel.ScaleType.ToString() +
                                    ScaleGroupParamModel.WeighingGroupName);
                            }
                        }
                        else
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("磅秤配方为空,程序逻辑有问题");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                ScaleGroupParamModel.ScaleType.ToString() +
                                ScaleGroupParamModel.WeighingGroupName);
                        }

                        // Reached after every path above, including a missing formula or section,
                        // so the upload handshake always continues to request OFF unless an
                        // exception occurs first.
                        IPLCRepuestHandshakeDataUpload.GetRequestOFF();
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        #endregion

        #region 计量旗标

        /// <summary>
        /// Sets up the measurement-start PC handshake, the flag group and a countdown constructed
        /// with 90. A successful flag write starts the handshake, and the countdown's elapse
        /// rewrites the flag with value 1.
        /// </summary>
        private void InitLoadMeasurementStart()
        {
            try
            {
                //==========================磅秤计量启动
                IPCRequestHandshakeMeasurementRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.MeasurementStartGroupName);
                IPCRequestHandshakeMeasurementRun.DeviceActionComplete += IPCRequestHandshakeMeasurementRun_DeviceActionComplete;

                //==========================写入计量旗标  
                ISubGroupMeasurementFlag = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.MeasurementFlagGroupName);
                ISubGroupMeasurementFlag.AsyncWriteComplete += ISubGroupMeasurementFlag_AsyncWriteComplete;
                DountdownMeasurementFlag = new Dountdown(90);
                DountdownMeasurementFlag.TimeElapsedComplete += DountdownMeasurementFlag_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }

        }

        /// <summary>
        /// 计量启动旗标
        /// </summary>
        public void MeasurementStart(int value)
        {
            try
            {
                // Busy guard. While a flag write is pending, further calls only log and return,
                // including calls with a different value.
                if (isMeasurementFlag == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入计量旗标过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString());
                    return;
                }
                Task task = new Task(delegate ()
            {
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 开始写入计量旗标值{0}", value));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString());
                    //UlongValue传输计量旗标
                    ISubGroupMeasurementFlag.DeviceGroup.ListItems.ForEach(v => v.Value = value);
                    isMeasurementFlag = false;

                    // Started without an argument. On timeout the handler writes the flag again
                    // with value 1, whatever value was being written.
                    DountdownMeasurementFlag.Start();

                    // The value is encoded in the request handle as TransactionID + value, so the
                    // completion handler can recover it for a retry. For example, TransactionID
                    // 500 and value 3 give the handle 503.
                    ISubGroupMeasurementFlag.AsyncWrite(ISubGroupMeasurementFlag.DeviceGroup.ListItems.ToArray(), ISubGroupMeasurementFlag.DeviceGroup.TransactionID + value);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 写入计量旗标值{0}结束", value));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString());
                }
                catch (Exception ex)
                {
                    // Clears the busy flag so a failed attempt does not block later calls. If the
                    // countdown was already started, it still elapses and rewrites the flag with
                    // 1.
                    isMeasurementFlag = true;
                    Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                }
            });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// 计量启动旗标处理完成
        /// </summary>
        private void ISubGroupMeasurementFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Reset before the result is checked, so the retry below can pass the busy guard.
                isMeasurementFlag = true;
                DountdownMeasurementFlag.Stop();
                if (ItemValues != null)
                {
                    if (ItemValues.Where(b => b.ResultID == false).ToList().Count() == 0)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入计量旗标 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString());
                        // Only a fully successful flag write starts the measurement handshake;
                        // OnMeteringStart follows when that handshake completes.
                        MeasurementRun();
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入计量旗标 失败,重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString());
                        // Recovers the value from the request handle. With the handle 503 and
                        // TransactionID 500, the flag is rewritten with 3.
                        int iParam = 0;
                        int.TryParse(requestHandle.ToString(), out iParam);
                        MeasurementStart(iParam - ISubGroupMeasurementFlag.DeviceGroup.TransactionID);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 旗标写入倒数计时到达后恢复默认
        /// </summary>
        private void DountdownMeasurementFlag_TimeElapsedComplete(params object[] ActionEventArgs)
        {
            try
            {
                // Clears the busy flag and stops the countdown so the rewrite below starts
                // cleanly.
                isMeasurementFlag = true;
                DountdownMeasurementFlag.Stop();

                // The timeout always rewrites with value 1, unlike the discharge timeout, which
                // reuses the pending value.
                MeasurementStart(1);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// NotifyToPLCFlag写入完成标志后执行
        /// 执行PLC和PC的Request和Response交握动作。
        /// </summary>
        private void MeasurementRun()
        {
            try
            {
                // If the handshake could not be created during initialization, the flag write
                // succeeds but no handshake is started.
                if (IPCRequestHandshakeMeasurementRun != null)
                {
                    Task task = new Task(delegate ()
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行计量启动交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.MeasurementStartGroupName);
                            // Returns without waiting; completion arrives in
                            // IPCRequestHandshakeMeasurementRun_DeviceActionComplete.
                            IPCRequestHandshakeMeasurementRun.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                        }
                    });
                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 计量启动交握点位脉冲复位后执行
        /// 触发磅秤计量开始事件。
        /// </summary>
        private void IPCRequestHandshakeMeasurementRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行计量启动交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.MeasurementStartGroupName);
                // OnMeteringStart runs on the handshake's completion callback, and its return
                // value is ignored.
                if (OnMeteringStart != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("触发计量开始事件");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.MeasurementStartGroupName);
                    OnMeteringStart(ScaleGroupParamModel.ScaleType);
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        #endregion

        #region 排料旗标

        /// <summary>
        /// 排料启动旗标
        /// </summary>
        public void DischargeFlag(int value)
        {
            try
            {
                // Busy guard for the discharge flag. While a write is pending, new values are only
                // logged.
                if (isDischargeFlag == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入排料旗标过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                    return;
                }

                Task task = new Task(delegate ()
            {
                try
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 开始写入排料旗标值{0}", value));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                    //UlongValue传输排料旗标
                    ISubGroupDischargeFlag.DeviceGroup.ListItems.ForEach(v => v.Value = value);
                    isDischargeFlag = false;

                    // The value is passed to the countdown; on timeout the handler reads it back
                    // from its first argument and writes the same value again.
                    DountdownDischargeFlag.Start(value);

                    // Encodes the value as TransactionID + value, so a failed write can be
                    // repeated with the same value.
                    ISubGroupDischargeFlag.AsyncWrite(ISubGroupDischargeFlag.DeviceGroup.ListItems.ToArray(), ISubGroupDischargeFlag.DeviceGroup.TransactionID + value);

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 写入排料旗标值{0}结束", value));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                }
                catch (Exception ex)
                {
                    // Clears the busy flag after an exception so later calls are not blocked.
                    isDischargeFlag = true;
                    Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                }
            });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// 排料启动旗标处理完成
        /// </summary>
        private void ISubGroupDischargeFlag_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Reset first so the retry below is not turned away by the busy guard.
                isDischargeFlag = true;
                DountdownDischargeFlag.Stop();
                if (ItemValues != null)
                {
                    if (ItemValues.Where(b => b.ResultID == false).ToList().Count() == 0)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入排料旗标 成功");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                        // The success notification depends on a subscriber being attached; without
                        // one, a successful write only logs.
                        if (OnDischargeFlagComplete != null)
                        {
                            OnDischargeFlagComplete(ScaleGroupParamModel.ScaleType);
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入排料旗标 失败,重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                        // Decodes the value as the handle minus TransactionID and rewrites it. For
                        // example, handle 504 with TransactionID 500 rewrites value 4.
                        int iParam = 0;
                        int.TryParse(requestHandle.ToString(), out iParam);
                        DischargeFlag(iParam - ISubGroupDischargeFlag.DeviceGroup.TransactionID);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 旗标写入倒数计时到达后恢复默认
        /// </summary>
        private void DountdownDischargeFlag_TimeElapsedComplete(params object[] ActionEventArgs)
        {
            try
            {
                // Cleared so the rewrite can pass the guard. Unlike the measurement timeout, the
                // countdown is not stopped here.
                isDischargeFlag = true;
                // A rewrite happens only when the countdown hands back an argument; the value is
                // parsed from its text, for example "2" gives 2.
                if (ActionEventArgs != null && ActionEventArgs.Count() > 0)
                {
                    int iParam = 0;
                    int.TryParse(ActionEventArgs[0].ToString(), out iParam);
                    DischargeFlag(iParam);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        #endregion

        #region 磅秤排料

        /// <summary>
        /// Sets up the discharge-start PC handshake together with the discharge flag group and a
        /// countdown constructed with 90.
        /// </summary>
        private void InitLoadDischargeStart()
        {
            try
            {
                //==========================磅秤排料启动
                //初始化磅秤启动交换器   
                IPCRequestHandshakeDischargeRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.DischargeStartGroupName);
                // Its completion raises OnDischargeComplete.
                IPCRequestHandshakeDischargeRun.DeviceActionComplete += IPCRequestHandshakeDischargeRun_DeviceActionComplete;

                //==========================写入排料旗标
                ISubGroupDischargeFlag = ISubServer.CreateGroup(IDeviceChannel, ScaleGroupParamModel.DischargeFlagGroupName);
                // The result of each discharge flag write is handled in
                // ISubGroupDischargeFlag_AsyncWriteComplete.
                ISubGroupDischargeFlag.AsyncWriteComplete += ISubGroupDischargeFlag_AsyncWriteComplete;
                DountdownDischargeFlag = new Dountdown(90);
                // The countdown's elapse handler repeats the pending flag value.
                DountdownDischargeFlag.TimeElapsedComplete += DountdownDischargeFlag_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// 磅秤排料
        /// </summary>
        public void DischargeRun()
        {
            try
            {
                // If the handshake was not created, the call does nothing.
                if (IPCRequestHandshakeDischargeRun != null)
                {
                    Task task = new Task(delegate ()
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行排料启动交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                            bool bResult = true;
                            arrLog = new ArrayList();
                            arrLog.Add("触发排料交握开始事件");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                            // This is the only event whose return value is used: false leaves the
                            // discharge handshake unstarted, and nothing is retried.
                            bResult = OnDischargeStart(ScaleGroupParamModel.ScaleType);
                            if (bResult)
                            {
                                // Completion arrives in
                                // IPCRequestHandshakeDischargeRun_DeviceActionComplete.
                                IPCRequestHandshakeDischargeRun.DeviceAction();
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                        }
                    });
                    task.Start();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 排料启动交握完成后触发排料完成事件
        /// </summary>
        private void IPCRequestHandshakeDischargeRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行排料启动交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                // Handlers run on the handshake completion callback; their return value is
                // ignored.
                if (OnDischargeComplete != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("触发排料交握完成事件");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                    OnDischargeComplete(ScaleGroupParamModel.ScaleType);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        #endregion

        #region 中间桶排料

        /// <summary>
        /// 中间桶比秤
        /// </summary>
        public void MiddleCheckStart()
        {
            try
            {
                Task task = new Task(delegate ()
                {
                    try
                    {
                        if (OnMiddleCheckStart != null)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("触发中间桶较秤开始事件");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                            OnMiddleCheckStart(ScaleGroupParamModel.ScaleType);
                        }

                        // Same scale formula lookup as in the formula and upload paths.
                        ScaleFormulaModel ScaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft =>
                                ft.ScaleType == ScaleGroupParamModel.ScaleType).FirstOrDefault();

                        if (ScaleFormulaModel != null)
                        {
                            // Only the first section in MiddleChecking state is handled.
                            SectionFormulaModel SectionFormulaModel = ScaleFormulaModel.listSectionFormulas
                                .Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleChecking).FirstOrDefault();
                            if (SectionFormulaModel != null)
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("修改计量状态为中间桶排料状态");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                                //修改计量状态为中间桶排料状态
                                SectionFormulaModel.sectionFormulaState = SectionFormulaEnum.MiddleDischarge;

                                //计算中间桶称量记录并记录
                                if (MiddleCheckWeighingRecord != null)
                                {
                                    arrLog = new ArrayList();
                                    arrLog.Add("触发复秤记录事件");
                                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                                    // SettingValue and WeighingValue sum all details, including
                                    // those with SetValue zero. For example, set values 10 and 5
                                    // with actual values 9.8 and 5.1 give 15 and 14.9.
                                    // RecheckingValue is the live middle-scale reading at this
                                    // moment.
                                    MiddleCheckWeighingRecord(ScaleGroupParamModel.ScaleType,
                                        new AutoScale.Model.AWS.WeighingRecheckRecordModel
                                        {
                                            WorkOrderNo = CurrentWorkOrder.WorkOrderNo,
                                            Batch = CurrentWorkOrder.CurrentBatch,
                                            ScaleNo = (int)ScaleGroupParamModel.ScaleType,
                                            StepNo = SectionFormulaModel.Section,
                                            SettingValue = SectionFormulaModel.listFormulaDetails.Sum(w => w.SetValue),
                                            WeighingValue = SectionFormulaModel.listFormulaDetails.Sum(w => w.ActualValue),
                                            RecheckingValue = RealTimeValue.MiddleScaleValue
                                        });
                                }

                                //完成中间桶较秤
                                if (OnMiddleCheckComplete != null)
                                {
                                    arrLog = new ArrayList();
                                    arrLog.Add("触发中间桶较秤完成事件");
                                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                                    // Raised only on the path where the section was found and
                                    // switched.
                                    OnMiddleCheckComplete(ScaleGroupParamModel.ScaleType);
                                }
                            }
                            else
                            {
                                //段配方为空,程序逻辑有问题
                            }
                        }
                        else
                        {
                            //磅秤配方为空,程序逻辑有问题
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                    }
                });

                task.Start();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 中间桶排料
        /// </summary>
        private void InitLoadMiddleDischargeStart()
        {
            try
            {
                // Creates the middle-bucket discharge PC handshake; its completion raises
                // OnMiddleDischargeComplete.
                IPCRequestHandshakeMiddleDischargeRun = ISubServer.CreatePCRequestHandshake(IDeviceChannel, ScaleGroupParamModel.MiddleDischargeStartGroupName);
                IPCRequestHandshakeMiddleDischargeRun.DeviceActionComplete += IPCRequestHandshakeMiddleDischargeRun_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// On a task, raises OnMiddleDischargeStart and then always starts the middle-bucket
        /// handshake, whatever the handler returns. If the handshake was not created, nothing
        /// happens.
        /// </summary>
        public void MiddleDischargeStart()
        {
            try
            {
                if (IPCRequestHandshakeMiddleDischargeRun != null)
                {
                    Task task = new Task(delegate ()
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行中间桶排料交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                            if (OnMiddleDischargeStart != null)
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("触发中间桶排料开始事件");
                                Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                                OnMiddleDischargeStart(ScaleGroupParamModel.ScaleType);
                            }
                            // Runs even without subscribers; completion arrives in
                            // IPCRequestHandshakeMiddleDischargeRun_DeviceActionComplete.
                            IPCRequestHandshakeMiddleDischargeRun.DeviceAction();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                        }
                    });
                    task.Start();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// Final step of the middle-bucket discharge: logs the completion and raises
        /// OnMiddleDischargeComplete.
        /// </summary>
        private void IPCRequestHandshakeMiddleDischargeRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行中间桶排料交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                // The handlers' return value is ignored.
                if (OnMiddleDischargeComplete != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("触发中间桶排料完成事件");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Measurement, ScaleGroupParamModel.ScaleType.ToString() + "Discharge");
                    OnMiddleDischargeComplete(ScaleGroupParamModel.ScaleType);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        #endregion

        #region 管道称量重量（计算条码计量重量）

        /// <summary>
        /// 管道重量读取初始化
        /// </summary>
        private void InitLoadConduitWeighing()
        {
            // Splits the configured conduit weighing group into single-item groups, one per
            // conduit, so each conduit weight can be read alone.
            try
            {
                // The group is found by name among the channel's groups. If none matches, the next
                // line throws, the exception is logged, and both conduit arrays stay null.
                var fSubGroup = IDeviceChannel.ListItems.Where(n => n.Name == ScaleGroupParamModel.ConduitWeighingGroupName).FirstOrDefault();

                // One group per item of the source group, in the source group's item order.
                SubGroupConduitWeighing = new Group<Item>[fSubGroup.ListItems.Count];

                for (int i = 0; i < fSubGroup.ListItems.Count; i++)
                {
                    if (SubGroupConduitWeighing.Count() > i)
                    {
                        SubGroupConduitWeighing[i] = new Group<Item>();
                        SubGroupConduitWeighing[i].ListItems = new List<Item>();
                        // Each group's name is the source name followed by the item's
                        // ClientHandle; for example, a group named W with handle 7 gives W7.
                        SubGroupConduitWeighing[i].Name = fSubGroup.Name + fSubGroup.ListItems[i].ClientHandle;
                        // The group-level settings are copied from the source group, so every
                        // single-item group keeps the source's update rate and read/write
                        // settings.
                        SubGroupConduitWeighing[i].DataChange = fSubGroup.DataChange;
                        SubGroupConduitWeighing[i].Read = fSubGroup.Read;
                        SubGroupConduitWeighing[i].TransactionID = fSubGroup.TransactionID;
                        SubGroupConduitWeighing[i].UpdateRate = fSubGroup.UpdateRate;
                        SubGroupConduitWeighing[i].Write = fSubGroup.Write;

                        // Only the item's path, handle, name, byte and decimal settings are copied
                        // into the new item.
                        Item listItem = new Item();
                        listItem.Path = fSubGroup.ListItems[i].Path;
                        listItem.ClientHandle = fSubGroup.ListItems[i].ClientHandle;
                        listItem.Name = fSubGroup.ListItems[i].Name;
                        listItem.Byte = fSubGroup.ListItems[i].Byte;
                        listItem.DecimalDigit = fSubGroup.ListItems[i].DecimalDigit;
                        SubGroupConduitWeighing[i].ListItems.Add(listItem);
                    }
                }

                // Built in the same order as the single-item groups above, so index i here belongs
                // to the source item at index i.
                ISubGroupConduitWeighing = new ISubGroup[fSubGroup.ListItems.Count];

                for (int i = 0; i < ISubGroupConduitWeighing.Count(); i++)
                {
                    if (SubGroupConduitWeighing.Count() > i)
                    {
                        // All groups share one completion handler; the request handle given to
                        // AsyncRead tells the handler which weighing record to fill.
                        ISubGroupConduitWeighing[i] = ISubServer.CreateGroup(SubGroupConduitWeighing[i]);
                        ISubGroupConduitWeighing[i].AsyncReadComplete += ConduitWeighing_AsyncReadComplete;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 获取管道重量数据
        /// </summary>
        /// <param name="ConduitNo">管道号</param>
        /// <param name="weighingRecordModel">条码参数</param>
        public void GetConduitWeighing(int ConduitNo, AutoScale.Model.AWS.WeighingRecordModel weighingRecordModel)
        {
            try
            {
                Task task = new Task(delegate ()
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("开始读取管道称量数据");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() + "MeasuringSignals");
                        // Reads only when there are at least ConduitNo groups; for example, with
                        // 12 groups, ConduitNo 12 is read and 13 only logs the start and end
                        // lines.
                        if (ISubGroupConduitWeighing.Count() >= ConduitNo)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("读取点位:{0},ConduitNo:{1},顺序:{2}",
                                ISubGroupConduitWeighing[ConduitNo - 1].DeviceGroup.ListItems.FirstOrDefault().Path,
                                ConduitNo, weighingRecordModel.MeasurementIndex));
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                ScaleGroupParamModel.ScaleType.ToString() + "MeasuringSignals");

                            // The group is chosen by the record's MeasurementIndex, 1-based, and
                            // the record is passed as the request handle.
                            ISubGroupConduitWeighing[weighingRecordModel.MeasurementIndex - 1].AsyncRead(null, weighingRecordModel);
                        }
                        arrLog = new ArrayList();
                        arrLog.Add("读取管道称量数据结束");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                            ScaleGroupParamModel.ScaleType.ToString() + "MeasuringSignals");
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                    }
                });
                task.Start();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        /// <summary>
        /// 获取工单重量实体中管道计量重量值
        /// </summary>
        private void ConduitWeighing_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Success needs a non-null array with no failed item. A failed read is only logged
                // and is not retried.
                if (ItemValues != null && ItemValues.Where(b => b.ResultID == false).ToList().Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取管道重量成功，计算条码重量");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                        ScaleGroupParamModel.ScaleType.ToString() + "MeasuringSignals");

                    // Casts the request handle back to the record passed into GetConduitWeighing,
                    // so the weight is written into the caller's own object; no event is raised
                    // here.
                    AutoScale.Model.AWS.WeighingRecordModel weighingRecordModel = (AutoScale.Model.AWS.WeighingRecordModel)requestHandle;

                    // Only the first returned value is used. The raw value 1234 with DecimalDigit
                    // 2 gives 12.34 as a double, which is formatted as text and parsed into the
                    // decimal 12.34.
                    weighingRecordModel.WeighingValue =
                        decimal.Parse((ItemValues.FirstOrDefault().DecimalValue / Math.Pow(10, ItemValues.FirstOrDefault().DecimalDigit)).ToString());

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("开始获取称重,工单编号:{0},批次号:{1},段:{2},原料编号:{3},称量重量:{4}",
                            weighingRecordModel.WorkOrderNo, weighingRecordModel.Batch, weighingRecordModel.StepNo, weighingRecordModel.MaterialNo, weighingRecordModel.WeighingValue));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                        ScaleGroupParamModel.ScaleType.ToString() + "MeasuringSignals");
                }
                else
                {
                    // On failure, the record keeps its previous WeighingValue.
                    arrLog = new ArrayList();
                    arrLog.Add("获取管道重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                        ScaleGroupParamModel.ScaleType.ToString() + "MeasuringSignals");
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }

        /// <summary>
        /// 更新单条计算条码
        /// </summary>
        private void UpdateBarcodeWeighing(AutoScale.Model.AWS.WeighingRecordModel weighingRecordModel)
        {
            // Runs on its own task, so UpdateScaleActualValue does not wait for barcode
            // subscribers.
            try
            {
                Task task = new Task(delegate ()
                {
                    try
                    {
                        if (BarcodeWeighingRecord != null)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("触发计算条码事件");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.Weighing,
                                ScaleGroupParamModel.ScaleType.ToString() + "MeasuringSignals");

                            // Wraps the single record in a new one-element list.
                            BarcodeWeighingRecord(ScaleGroupParamModel.ScaleType,
                                new List<AutoScale.Model.AWS.WeighingRecordModel> { weighingRecordModel });
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, LogType.Custom);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.Custom);
            }
        }
        #endregion

        /// <summary>
        /// Disposes the five handshake objects created during initialization and resets every busy
        /// flag to true.
        /// </summary>
        public void Dispose()
        {
            IPLCRepuestHandshakeDataUpload.Dispose();
            IPLCRepuestHandshakeFormula.Dispose();

            IPCRequestHandshakeDischargeRun.Dispose();
            IPCRequestHandshakeMeasurementRun.Dispose();
            IPCRequestHandshakeMiddleDischargeRun.Dispose();

            // Resetting the flags means that later FormulaWrite, GetWeighing, MeasurementStart or
            // DischargeFlag calls are not turned away by the busy guards.
            isDischargeFlag = true;
            isFormulaWrite = true;
            isMeasurementFlag = true;
            isWeighingRead = true;
        }
    }
}
