/*
 * Coordinates a rubber scale, and optionally a manual scale, with the main mixer workflow of a
 * weighing machine. The constructor builds both scale objects, and the class reacts to their
 * completion events by moving entries of CurrentRubberWorkOrder.listRubberSectionFormulas from
 * Discharge to MiddleDischarge and then removing them once delivered. A "Rubber" entry in
 * RubberFeedingQueue records that a feed call is pending, and
 * RubberMachineParameterNotify.isMiddleDischarge marks the conveyor as busy; several handlers
 * share both. Control runs in this order: OnPLCRunning starts metering, metering completion starts
 * discharge, and discharge completion tries a conveyor feed. A call completion queues the marker
 * and triggers the feed, and middle-discharge completion removes the delivered section and may
 * advance the mixer process. The property overrides forward PLC handshake bits into the scale
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using AutoScale.Model;
using AutoScale.Model.AWS;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Common;
using System.Collections;
using WorkOrderModel = Melvirix.AutoWeighingSystem.Business.CustomModel.WorkOrderModel;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    /// <summary>
    /// Machine variant that adds rubber-scale and manual-scale handling on top of SP_MSL_Machine.
    /// The base drives the mixer process, and the members here decide when each scale meters,
    /// discharges and feeds, and when the mixer process may move on.
    /// </summary>
    public class SP_ML_RMachine : SP_MSL_Machine
    {
        /// <summary>
        /// Group names handed to RubberScalesEx. An empty string marks a signal group this scale
        /// does not use.
        /// </summary>
        protected ScaleGroupParamModel RubberScaleParam;
        /// <summary>
        /// Created on every construction, so rubber handlers call it without a null check.
        /// </summary>
        protected RubberScalesEx RubberScale;

        /// <summary>
        /// Both manual-scale fields stay null unless SystemSetting.ManualScaleUse is true. Property
        /// setters and OnSystemReset check for null; paths reached only when ManualScaleUse is set
        /// call ManualScale directly.
        /// </summary>
        protected ScaleGroupParamModel ManualScaleParam;
        protected ManualScalesEx ManualScale;

        static SP_ML_RMachine()
        {
            // Points the default style key at CustomTemplateEx, so WPF applies the default style
            // keyed by that type to this control instead of a style keyed by SP_ML_RMachine.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SP_ML_RMachine), new FrameworkPropertyMetadata(typeof(CustomTemplateEx)));
        }

        /// <summary>
        /// Builds the scale objects after the base constructor has set up the shared notify objects
        /// and work order that are passed into them.
        /// </summary>
        public SP_ML_RMachine(SystemSetting systemSetting)
            : base(systemSetting)
        {
            RubberScaleParam = new ScaleGroupParamModel
            {
                ConduitWeighingGroupName = "",
                DischargeFlagGroupName = "",
                DischargeStartGroupName = "RubberDischargeStart",
                FormulaGroupName = "RubberFormula",
                FormulaHandShakeGroupName = "",
                MeasurementFlagGroupName = "",
                MeasurementStartGroupName = "RubberMeteringStart",
                MiddleDischargeStartGroupName = "RubberMiddleDischargeStart",
                ScaleType = ScaleType.RubberScale,
                WeighingGroupName = "RubberWeighing",
                WeighingHandShakeGroupName = "RubberDataUpload",
                ScanBarcodeFlagGroupName = "ScanBarcodeFlag",
                ScanBarcodeStartGroupName = "RubberScanBarcodeStart",
                CallFlagGroupName = "RubberCallRecive",
                ControlResetGroupName = "PCRubberControlReset",
                RestartGroupName = "RubberRestart"
            };
            // The scale receives the same rubber work order, material list and parameter notify
            // references that this class later reads, disposes and clears.
            RubberScale = new RubberScalesEx(RubberScaleParam, ISubServer, IDeviceChannel, systemSetting, CurrentRubberWorkOrder, ListRubberMaterialNotifys, RubberMachineParameterNotify);
            // Each subscription routes one scale stage to a handler below. Call, auto and manual
            // completion change the flow mode, metering and discharge completion drive the section
            // states, and the two record events feed weighing data.
            RubberScale.OnCallComplete += new RubberScalesEx.ScaleEventArgs(RubberScale_OnCallComplete);
            RubberScale.OnAutoComplete += new RubberScalesEx.ScaleEventArgs(RubberScale_OnAutoComplete);
            RubberScale.OnManualComplete += new RubberScalesEx.ScaleEventArgs(RubberScale_OnManualComplete);
            RubberScale.OnMeteringComplete += new RubberScalesEx.ScaleEventArgs(RubberScale_OnMeteringComplete);
            RubberScale.OnDischargeComplete += new RubberScalesEx.ScaleEventArgs(RubberScale_OnDischargeComplete);
            RubberScale.OnMiddleDischargeComplete += new RubberScalesEx.ScaleEventArgs(RubberScale_OnMiddleDischargeComplete);
            RubberScale.WeighingRecord += new RubberScalesEx.WeighingRecordEventArgs(RubberScale_WeighingRecord);
            RubberScale.ScaleWeighingRecordBarcode += new RubberScalesEx.WeighingRecordEventArgs(RubberScale_ScaleWeighingRecordBarcode);


            // The manual scale sets only its metering-end and discharge-end flag groups. Its
            // ScaleType stays RubberScale, so its records travel the same rubber record path.
            if (systemSetting.ManualScaleUse)
            {
                ManualScaleParam = new ScaleGroupParamModel
                {
                    ScaleType = ScaleType.RubberScale,
                    MeasurementFlagGroupName = "MScaleMeteringEnd",
                    DischargeFlagGroupName = "MScaleDischargeEnd"
                };
                ManualScale = new ManualScalesEx(ManualScaleParam, ISubServer, IDeviceChannel, systemSetting, CurrentRubberWorkOrder, ListRubberMaterialNotifys, RubberMachineParameterNotify);
                ManualScale.OnMeteringComplete += new ManualScalesEx.ScaleEventArgs(ManualScale_OnMeteringComplete);
                ManualScale.OnMiddleDischargeComplete += new ManualScalesEx.ScaleEventArgs(ManualScale_OnMiddleDischargeComplete);
                // Weighing records from the manual scale go to the rubber handlers, so both
                // scales' records reach AddWeighingRecord and AddRubberValue through one path.
                ManualScale.WeighingRecord += new ManualScalesEx.WeighingRecordEventArgs(RubberScale_WeighingRecord);
                ManualScale.ScaleWeighingRecordBarcode += new ManualScalesEx.WeighingRecordEventArgs(RubberScale_ScaleWeighingRecordBarcode);
                // Only the manual scale raises the flag event. Its handler sets or clears the
                // conveyor busy flag.
                ManualScale.OnMeteringFlagComplete += new ManualScalesEx.ScaleFlagEventArgs(ManualScale_OnMeteringFlagComplete);
            }
        }

        /// <summary>
        /// Runs when the PLC reports running. Using only the first queued work order, it starts the
        /// mixer metering and/or rubber metering. If either one starts, it switches the machine and
        /// work order to running; if neither starts, it drops the PC ready control.
        /// </summary>
        protected override void OnPLCRunning()
        {
            try
            {
                if (listWorkOrders.Count > 0)
                {
                    bool isRun = false;

                    #region 主磅/混炼工艺
                    // Returns true when the mixer side has a formula for this batch to meter,
                    // which is the only case that starts BatchStartMetering.
                    bool isMixerMetering = OnUpdateCurrentBatchFormula(listWorkOrders[0].LineNo);
                    if (isMixerMetering)
                    {
                        isRun = true;
                        BatchStartMetering();
                    }
                    #endregion

                    if (SystemSetting.RubberScaleExist)
                    {
                        #region 胶料工艺
                        if (listWorkOrders.Count > 0)
                        {
                            // The rubber work order is disposed and then refilled for the first
                            // work order's line. Batch 0 and step 0 are passed here, while the
                            // auto-complete path passes a real batch and step.
                            CurrentRubberWorkOrder.Dispose();
                            OnUpdateRubberFormula(listWorkOrders[0].LineNo, 0, 0);
                        }
                        // Metering starts only when at least one section waits in DownloadFormula
                        // and none sits in Discharge, meaning the scale holds no weighed material.
                        // For example, states [DownloadFormula, DownloadFormula] start metering,
                        // while [Discharge, DownloadFormula] do not.
                        if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.DownloadFormula).Count() > 0)
                        {
                            if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() == 0)
                            {
                                //工艺开启配方执行完成
                                isRun = true;
                                // When the manual scale is in use it meters in place of the rubber
                                // scale. The two are never both started here.
                                if (SystemSetting.ManualScaleUse)
                                {
                                    ManualScale.MeasurementStart();
                                }
                                else
                                {
                                    RubberScale.MeasurementStart();//胶料秤需要执行计量
                                }
                            }
                        }
                        #endregion
                    }

                    // isRun is true if the mixer path or the rubber path started anything.
                    if (isRun)
                    {
                        try
                        {
                            // These steps run in order: process detail, machine state, work order
                            // state, process start, then the start LED. An exception in any step
                            // skips the remaining ones and is written to the AllLog.
                            OnUpdateCurrentProcessDetail(listWorkOrders[0].LineNo);//修改当前工艺状态详细
                            MState = RunningState.RUNNING;//切换工艺为运行中
                            OnUpdateWorkOrderState(new WorkOrderModel { OrderState = (int)OrderState.Running, WorkOrderNo = listWorkOrders[0].WorkOrderNo });//更新工单状态为运行中
                            OnMixerProcessRun();//是否开启工艺
                            OnLed_ProStart();
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.AllLog);
                        }
                    }
                    else
                    {
                        // Work orders exist but nothing was ready to meter, so the PC control is
                        // reset instead of entering RUNNING.
                        PCControlReset(false);
                    }
                }
                else
                {
                    // With an empty work order list nothing can run.
                    PCControlReset(false);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }

        /// <summary>
        /// After the base reset, the rubber-side state is discarded as well: the work order, the
        /// parameter notify object and the material list.
        /// </summary>
        protected override void OnSystemReset(bool isReset)
        {
            try
            {
                base.OnSystemReset(isReset);
                CurrentRubberWorkOrder.Dispose();
                RubberMachineParameterNotify.Dispose();
                // Dispatcher.Invoke runs the clear synchronously on the thread that owns this
                // control, whichever thread called the reset.
                this.Dispatcher.Invoke(new Action(() => { ListRubberMaterialNotifys.Clear(); }));
                // ManualScale is null when manual scales are not in use, hence the check.
                if (ManualScale != null)
                    ManualScale.ScaleRestart();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }

        #region 排料
        /// <summary>
        /// 排料完成重写--添加对手工料使用
        /// </summary>
        protected override void OnDischargingRubberProcessRunComplete()
        {
            // With a manual scale, finishing the rubber discharge process step acts as a feed
            // call. The Contains check keeps one "Rubber" marker at most, so a repeated completion
            // does not start a second manual feed while one is pending.
            base.OnDischargingRubberProcessRunComplete();
            if (SystemSetting.ManualScaleUse)
            {
                if (!RubberFeedingQueue.Select(ln => ln.LineNo).Contains("Rubber"))
                {
                    RubberFeedingQueue.Add(new CallSelectModel { LineNo = "Rubber" });
                    OnMScaleDischargeRun();
                }
            }
        }
        protected override void OnDischargingMainProcessRunComplete()
        {
            try
            {
                // The discharge judge runs only when the active process step is a main or float
                // discharge. In any other step this completion is logged and ignored.
                base.OnDischargingMainProcessRunComplete();
                //工艺排料完成，判断是否继续投料
                if (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.Discharging_Main
                    || MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.Discharging_Float)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("排料完成执行排料判断,在主磅投料工艺中");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog);
                    MeteringCompleteDischargeJudge();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("不在主磅工艺下料中，不执行下料判断");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        #endregion

        protected override void OnProcessBatchEnd()
        {
            try
            {
                //首先更新当前工单的完成批次
                bool isMixerFinish = false;
                bool isRubberFinish = false;
                // Rubber is finished only when its batch counter has reached FinishBatch and no
                // section is left in the list. For example, FinishBatch 3 with CurrentBatch 3 and
                // an empty list is finished, but one leftover section keeps it unfinished.
                if (CurrentRubberWorkOrder.FinishBatch <= CurrentRubberWorkOrder.CurrentBatch)
                {
                    if (CurrentRubberWorkOrder.listRubberSectionFormulas.Count == 0)
                    {
                        isRubberFinish = true;
                    }
                }
                // The mixer is finished when the current work order's batch counter has reached
                // FinishBatch.
                if (CurrentWorkOrder.FinishBatch <= CurrentWorkOrder.CurrentBatch)
                {
                    isMixerFinish = true;
                }
                #region S8小机拦截
                // The completion record and the finish-batch update for CurrentProcessWorkOrder's
                // current batch are written before the finish decision. A failure here is logged
                // and does not stop the batch-end handling.
                try
                {
                    //更新工序完成信息
                    WorkOrderCompletionModel workOrderCompletionModel = new WorkOrderCompletionModel();
                    workOrderCompletionModel.WorkOrderNo = CurrentProcessWorkOrder.WorkOrderNo;
                    workOrderCompletionModel.Batch = CurrentProcessWorkOrder.CurrentBatch;
                    AddWorkOrderCompletion(workOrderCompletionModel);
                    bool isUpdated = b_WorkOrder.UpdateWorkOrderFinishBatch(new WorkOrderModel { FinishBatchNum = CurrentProcessWorkOrder.CurrentBatch, WorkOrderNo = CurrentProcessWorkOrder.WorkOrderNo });
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.AllLog);
                }
                #endregion
                // Both flags must be true to end the work order. If either side still has batches,
                // the next batch is started.
                if (isMixerFinish & isRubberFinish)
                {
                    #region 工单完成
                    try
                    {
                        // The final state is Completion when FinishBatch has reached Batch, or
                        // when isComplete is set; otherwise it is Stop. For example, FinishBatch 5
                        // with Batch 5 gives Completion, and FinishBatch 3 with Batch 5 and
                        // isComplete false gives Stop.
                        OnUpdateWorkOrderState(new WorkOrderModel { OrderState = (int)(CurrentProcessWorkOrder.FinishBatch >= CurrentProcessWorkOrder.Batch ? OrderState.Completion : CurrentProcessWorkOrder.isComplete ? OrderState.Completion : OrderState.Stop), WorkOrderNo = CurrentProcessWorkOrder.WorkOrderNo });//修改工单状态为已经不在进行
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.AllLog);
                    }
                    arrLog = new ArrayList();
                    arrLog.Add("PC Ready 讯号 OFF 启动");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog);
                    // Dropping the PC ready signal after the state update ends the run for this
                    // work order.
                    PCControlReset(false);
                    #endregion
                }
                else
                {
                    #region 工单未完成表更批次，开启下一批次的流程
                    // The process work order's batch counter is advanced before the state refresh
                    // and process restart, so both see the new batch number.
                    CurrentProcessWorkOrder.CurrentBatch++;
                    OnUpdateCurrentProcessState();
                    OnMixerProcessRun();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }

        #region 通讯
        /// <summary>
        /// The mode properties pass straight through to the base. Unlike the handshake properties
        /// below, they mirror nothing into the scale objects.
        /// </summary>
        protected override bool Rubber_AUTO
        {
            get
            {
                return base.Rubber_AUTO;
            }
            set
            {
                base.Rubber_AUTO = value;
            }
        }

        protected override bool Rubber_MANUAL
        {
            get
            {
                return base.Rubber_MANUAL;
            }
            set
            {
                base.Rubber_MANUAL = value;
            }
        }

        /// <summary>
        /// Each write also reaches the rubber scale's call handshake, so the scale sees the PLC
        /// start bit. The null check covers writes made while RubberScale is still unassigned.
        /// </summary>
        protected override bool RubberCallStart
        {
            get
            {
                return base.RubberCallStart;
            }
            set
            {
                base.RubberCallStart = value;
                if (RubberScale != null)
                {
                    RubberScale.IPLCRepuestHandshakeCall.Start = value;
                }
            }
        }

        /// <summary>
        /// Mirrors the PLC call-request bit into the rubber scale's call handshake, alongside the
        /// start bit above.
        /// </summary>
        protected override bool RubberCallRequest
        {
            get
            {
                return base.RubberCallRequest;
            }
            set
            {
                base.RubberCallRequest = value;
                if (RubberScale != null)
                {
                    RubberScale.IPLCRepuestHandshakeCall.Request = value;
                }
            }
        }

        /// <summary>
        /// The data-upload handshake gets the same mirroring as the call handshake, using its own
        /// start and request bits.
        /// </summary>
        protected override bool RubberUploadStart
        {
            get
            {
                return base.RubberUploadStart;
            }
            set
            {
                base.RubberUploadStart = value;
                if (RubberScale != null)
                {
                    RubberScale.IPLCRepuestHandshakeDataUpload.Start = value;
                }
            }
        }

        protected override bool RubberUploadRequest
        {
            get
            {
                return base.RubberUploadRequest;
            }
            set
            {
                base.RubberUploadRequest = value;
                if (RubberScale != null)
                {
                    RubberScale.IPLCRepuestHandshakeDataUpload.Request = value;
                }
            }
        }

        /// <summary>
        /// The laser states are copied into RubberMachineParameterNotify as well as the base, so
        /// holders of that shared object see them.
        /// </summary>
        protected override bool RubberLaser
        {
            get
            {
                return base.RubberLaser;
            }
            set
            {
                base.RubberLaser = value;
                RubberMachineParameterNotify.RubberLaser = value;
            }
        }

        protected override bool RubberDeliverLaser
        {
            get
            {
                return base.RubberDeliverLaser;
            }
            set
            {
                base.RubberDeliverLaser = value;
                RubberMachineParameterNotify.DeliverRubberLaser = value;
            }
        }

        /// <summary>
        /// The conveyor properties are plain pass-throughs to the base.
        /// </summary>
        protected override bool MeasuringConveyor
        {
            get
            {
                return base.MeasuringConveyor;
            }
            set
            {
                base.MeasuringConveyor = value;
            }
        }

        protected override bool FeedingConveyor
        {
            get
            {
                return base.FeedingConveyor;
            }
            set
            {
                base.FeedingConveyor = value;
            }
        }
        #endregion

        #region 胶料秤有关事件
        /// <summary>
        /// 胶料秤称量记录上传(蓝牙)
        /// </summary>
        /// <param name="listWeighingRecordModels"></param>
        private void RubberScale_ScaleWeighingRecordBarcode(ScaleType ScaleType, List<WeighingRecordModel> listWeighingRecordModels)
        {
            // Only the first record of the list is used. An empty list passes null to both calls.
            AddRubberWeighingRealTimeValue(listWeighingRecordModels.FirstOrDefault());
            AddRubberValue(listWeighingRecordModels.FirstOrDefault());
        }
        /// <summary>
        /// 胶料秤称量记录上传（数据读取）
        /// </summary>
        /// <param name="ScaleType"></param>
        /// <param name="listWeighingRecordModels"></param>
        private void RubberScale_WeighingRecord(ScaleType ScaleType, List<WeighingRecordModel> listWeighingRecordModels)
        {
            // The whole list is forwarded, unlike the barcode handler, which takes only the first
            // record.
            AddWeighingRecord(listWeighingRecordModels);
        }
        /// <summary>
        /// 呼应完成
        /// </summary>
        /// <param name="ScaleType"></param>
        private void RubberScale_OnCallComplete(ScaleType ScaleType)
        {
            // The Loacl flag picks the local handler; every other case takes the remote one.
            if (MachineParametersNotify.Loacl)
            {
                OnRubberLocalCallComplete();
            }
            else
            {
                OnRubberRemoteCallComplete();
            }
        }
        /// <summary>
        /// 胶料秤进行排料--用中间桶
        /// </summary>
        protected void OnRubberDischargeRun()
        {
            try
            {
                // A feed happens only while a call marker is queued and some section is in
                // MiddleDischarge. The first such section is fed with MiddleDischargeStart, the
                // conveyor is marked busy, and the OnRubberMiddleDischargeStart hook runs.
                if (RubberFeedingQueue.Count > 0)
                {
                    //查询传送带上中间桶可投料的队列,如果还有则不执行排料动作
                    if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).Count() > 0)
                    {
                        SectionFormulaModel sectionFormulaModel = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(meterState => meterState.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                        if (sectionFormulaModel != null)
                        {
                            //传送带上的中间桶等待投料
                            arrLog = new ArrayList();
                            arrLog.Add("胶料运输机投料开始");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                            RubberScale.MiddleDischargeStart();
                            // The busy flag stays set until the middle-discharge completion
                            // handler clears it.
                            RubberMachineParameterNotify.isMiddleDischarge = true;//如果在执行 将传送带变为忙碌状态
                            OnRubberMiddleDischargeStart();
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("胶料运输机上没有可投的料");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                    }



                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// 胶料秤计量完成
        /// </summary>
        /// <param name="ScaleType"></param>
        private void RubberScale_OnMeteringComplete(ScaleType ScaleType)
        {
            // Limits how many sections can wait at the middle stage. Discharge starts only while
            // the MiddleDischarge count is below RubberSNum and a section is in Discharge. For
            // example, with RubberSNum 2, one MiddleDischarge and one Discharge section start
            // discharge, while two MiddleDischarge sections make it wait for the middle-discharge
            // completion handler to restart it.
            try
            {
                //如果中间桶里面小于设定值则进行排料
                if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).Count() < SystemSetting.RubberSNum)
                {
                    //中断桶里面的料小于可投的数就进行排料动作
                    if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() > 0)
                    {
                        RubberScale.DischargeStart();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }

        }
        /// <summary>
        /// 胶料秤排料完成
        /// </summary>
        /// <param name="ScaleType"></param>
        private void RubberScale_OnDischargeComplete(ScaleType ScaleType)
        {
            try
            {
                // The last section in Discharge is the one that moves on to MiddleDischarge. When
                // none exists, only a log entry is written.
                SectionFormulaModel dischargeRubber = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).LastOrDefault();
                if (dischargeRubber != null)
                {
                    //胶料秤排料完成修改批次状态
                    dischargeRubber.sectionFormulaState = SectionFormulaEnum.MiddleDischarge;
                    arrLog = new ArrayList();
                    arrLog.Add("胶料秤排料完成");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("无胶料可排");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                }

                // A feed is attempted after every discharge. OnRubberDischargeRun does nothing
                // unless a call marker is queued.
                OnRubberDischargeRun();//执行传送带投料

                //当没有进行完规定批次时候执行排料动作
                if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(wm => wm.sectionFormulaState == SectionFormulaEnum.DownloadFormula).Count() > 0)
                {
                    // While sections are still waiting for their formula, the next metering starts
                    // only if the scale holds nothing in Discharge.
                    if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() == 0)
                    {
                        RubberScale.MeasurementStart();//胶料秤需要执行计量
                    }
                }
                else
                {
                    //更新胶料配方信息
                    if (CurrentRubberWorkOrder.CurrentBatch < CurrentRubberWorkOrder.FinishBatch)
                    {
                        // When no section waits but the rubber batch count is below FinishBatch,
                        // the formula is reloaded for the first work order and metering resumes.
                        // For example, CurrentBatch 2 with FinishBatch 4 reloads; CurrentBatch 4
                        // with FinishBatch 4 stops here.
                        if (listWorkOrders.Count > 0)
                        {
                            OnUpdateRubberFormula(listWorkOrders[0].LineNo, 0, 0);
                        }
                        #region 胶料工艺
                        if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(wm => wm.sectionFormulaState == SectionFormulaEnum.DownloadFormula).Count() > 0)
                        {
                            if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() == 0)
                            {
                                //工艺开启配方执行完成
                                RubberScale.MeasurementStart();//胶料秤需要执行计量
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //胶料秤自动计算确定完成全部批次
                    }
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// 胶料秤中间桶排料完成
        /// </summary>
        /// <param name="ScaleType"></param>
        private void RubberScale_OnMiddleDischargeComplete(ScaleType ScaleType)
        {
            try
            {
                // Clearing the queue means the next feed needs a fresh call, and clearing the busy
                // flag frees the conveyor.
                RubberFeedingQueue.Clear();
                RubberMachineParameterNotify.isMiddleDischarge = false;
                //修改中间桶状态为（配方批次下发状态）
                SectionFormulaModel dischargeRubber = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(meterState => meterState.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                if (dischargeRubber != null)
                {
                    // When any section is in MiddleDischarge, the entry at index 0 is removed, so
                    // the front of the list is treated as the batch just delivered. The local or
                    // remote hook then decides whether the mixer process advances.
                    CurrentRubberWorkOrder.listRubberSectionFormulas.RemoveAt(0);//删除已经排料完成的批次

                    if (MachineParametersNotify.Loacl)
                    {
                        OnRubberLocalMiddleDischargeComplete();
                    }
                    else
                    {
                        OnRubberRemoteMiddleDischargeComplete();
                    }
                }
                //如果是需要继续执行排料动作
                if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() > 0)
                {
                    // A section held back in Discharge by the RubberSNum limit in the metering
                    // handler is discharged now that one middle slot has been freed.
                    arrLog = new ArrayList();
                    arrLog.Add("中间桶排料完成，计量磅需要排料，执行排料动作");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                    RubberScale.DischargeStart();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }

        private void RubberScale_OnManualComplete(ScaleType ScaleType)
        {
            try
            {
                // Only an explicit Loacl or Remote flag runs a hook. If neither is set, the hooks
                // are skipped, but the reset and clears below still run.
                if (MachineParametersNotify.Loacl)
                {
                    OnRubberLocalManualComplete();                 
                }
                else if (MachineParametersNotify.Remote)
                {
                    OnRubberRemoteManualComplete();   
                }
                // After switching to manual, the scale control, pending call marker and material
                // list are all cleared. As in OnSystemReset, the list is cleared on the dispatcher
                // thread.
                RubberScale.PCControlReset();
                RubberFeedingQueue.Clear();
                this.Dispatcher.Invoke(new Action(() => { ListRubberMaterialNotifys.Clear(); }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }

        private void RubberScale_OnAutoComplete(ScaleType ScaleType)
        {
            try
            {
                //我需要执行胶料配方下发，胶料信息下发
                //前提是工艺设置胶料排料工艺
                if (CurrentProcessWorkOrder.listProcessConfigModels.Count > 0)
                {
                    // Takes the first DischargingRubber step still in the Default state. Its
                    // StepNo is passed as the section, or 0 when no such step exists.
                    ProcessConfigModel processConfigModel = CurrentProcessWorkOrder.listProcessConfigModels.Where(pcm => pcm.ProcessType == ProcessTypeEnum.DischargingRubber && pcm.ProcessStepState == ProcessStepStateEnum.Default).FirstOrDefault();
                    CurrentRubberWorkOrder.listRubberSectionFormulas.Clear();

                    if (CurrentProcessWorkOrder.CurrentBatch < CurrentProcessWorkOrder.FinishBatch)
                    {
                        if (listWorkOrders.Count > 0)
                        {
                            // Loads the next batch rather than the current one. For example,
                            // CurrentBatch 1, FinishBatch 3 and a matching step numbered 4 give
                            // OnUpdateRubberFormula(line, 2, 4).
                            OnUpdateRubberFormula(listWorkOrders[0].LineNo, CurrentProcessWorkOrder.CurrentBatch + 1, processConfigModel == null ? 0 : processConfigModel.StepNo);
                        }
                        #region 胶料工艺
                        // The same start rule as in OnPLCRunning: meter only if a section waits
                        // and none is in Discharge.
                        if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(wm => wm.sectionFormulaState == SectionFormulaEnum.DownloadFormula).Count() > 0)
                        {
                            if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() == 0)
                            {
                                //工艺开启配方执行完成
                                RubberScale.MeasurementStart();//胶料秤需要执行计量
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// Virtual hook after a local middle discharge. The mixer process advances only while its
        /// current step is the rubber discharge step.
        /// </summary>
        protected virtual void OnRubberLocalMiddleDischargeComplete()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("中间桶排料完成，主磅当前为本地端叫料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                if (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.DischargingRubber)
                {
                    OnUpdateProcessStateAndNextProcess();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// Remote counterpart of the hook above, with the same rule that the process advances only
        /// in the DischargingRubber step.
        /// </summary>
        protected virtual void OnRubberRemoteMiddleDischargeComplete()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("中间桶排料完成，主磅当前为远端叫料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                if (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.DischargingRubber)
                {
                    OnUpdateProcessStateAndNextProcess();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        protected virtual void OnRubberLocalCallComplete()
        {
            try
            {
                // A local call acts only during the rubber discharge step with a section on the
                // middle stage. The marker check keeps a repeated call from starting a second feed
                // before the middle-discharge completion clears the queue.
                if (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.DischargingRubber)
                {
                    if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).Count() > 0)
                    {
                        SectionFormulaModel sectionFormulaModel = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(meterState => meterState.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                        if (sectionFormulaModel != null)
                        {
                            //工艺情况下 叫料时候执行所有
                            if (!RubberFeedingQueue.Select(ln => ln.LineNo).Contains("Rubber"))
                            {
                                RubberFeedingQueue.Add(new CallSelectModel { LineNo = "Rubber" });
                                OnRubberDischargeRun();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        protected virtual void OnRubberRemoteCallComplete()
        {
            try
            {
                // The remote path queues the marker whatever step is active, so a call made early
                // stays pending for a later feed attempt until a completion clears the queue.
                if (!RubberFeedingQueue.Select(ln => ln.LineNo).Contains("Rubber"))
                {
                    RubberFeedingQueue.Add(new CallSelectModel { LineNo = "Rubber" });
                }
                if (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.DischargingRubber)
                {
                    if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).Count() > 0)
                    {
                        SectionFormulaModel sectionFormula = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(meterState => meterState.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                        if (sectionFormula != null)
                        {
                            //对照批次与段号是否一致
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("胶料当前批次:{0},工艺当前批次：{1}", sectionFormula.CurrentBatch, CurrentProcessWorkOrder.CurrentBatch));
                            arrLog.Add(string.Format("胶料当前段:{0},工艺当前段：{1}", sectionFormula.Section, MixerRealTimeValueNotify.CurrentProcessConfig.StepNo));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, "process");

                            arrLog = new ArrayList();
                            arrLog.Add("主磅当前为远端叫料");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());

                            // The feed runs only when the process batch and step match the
                            // section's batch and section number. For example, process batch 3
                            // step 2 against section batch 3 section 2 feeds; against section 1 it
                            // only logs.
                            if (CurrentProcessWorkOrder.CurrentBatch == sectionFormula.CurrentBatch && MixerRealTimeValueNotify.CurrentProcessConfig.StepNo == sectionFormula.Section)
                            {
                                // The manual feed path is used when manual scales are in use;
                                // otherwise the rubber conveyor feed runs.
                                if (SystemSetting.ManualScaleUse)
                                {
                                    OnMScaleDischargeRun();
                                }
                                else
                                {
                                    OnRubberDischargeRun();//执行排料
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// Empty virtual hook called right after a rubber conveyor feed starts, for subclasses to
        /// extend.
        /// </summary>
        protected virtual void OnRubberMiddleDischargeStart()
        {

        }
        /// <summary>
        /// When the rubber scale is switched to manual with local discharge, the mixer process
        /// advances if it is waiting in the rubber discharge step.
        /// </summary>
        protected virtual void OnRubberLocalManualComplete()
        {
            try
            {
                //进行中胶料秤状态切换手动（本地下料）
                arrLog = new ArrayList();
                arrLog.Add("胶料秤切手动，胶料秤为本地下料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                if (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.DischargingRubber)
                {
                    OnUpdateProcessStateAndNextProcess();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// Remote-discharge counterpart of the manual-switch hook, with the same DischargingRubber
        /// step check.
        /// </summary>
        protected virtual void OnRubberRemoteManualComplete()
        {
            try
            {
                //进行中胶料秤状态切换手动（远端下料）
                arrLog = new ArrayList();
                arrLog.Add("胶料秤切手动，胶料秤为远端下料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                if (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType == ProcessTypeEnum.DischargingRubber)
                {
                    OnUpdateProcessStateAndNextProcess();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        #endregion

        #region 手工料控制

        /// <summary>
        /// Mirrors the discharge-end start bit into the manual scale's handshake. The null check
        /// covers setups without a manual scale.
        /// </summary>
        protected override bool MScaleDischargeEndStart
        {
            get { return base.MScaleDischargeEndStart; }
            set
            {
                base.MScaleDischargeEndStart = value;
                if (ManualScale != null)
                {
                    ManualScale.IPLCRepuestHandshakeDischargeEnd.Start = value;
                }
            }
        }

        /// <summary>
        /// Mirrors the discharge-end request bit, the companion of the start bit above.
        /// </summary>
        protected override bool MScaleDischargeEndRequest
        {
            get { return base.MScaleDischargeEndRequest; }
            set
            {
                base.MScaleDischargeEndRequest = value;
                if (ManualScale != null)
                {
                    ManualScale.IPLCRepuestHandshakeDischargeEnd.Request = value;
                }
            }
        }




        private void ManualScale_OnMeteringComplete(ScaleType ScaleType)
        {
            try
            {
                // Like rubber discharge completion, the last Discharge section moves to
                // MiddleDischarge, but here it happens when manual metering ends.
                SectionFormulaModel dischargeManual = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).LastOrDefault();
                if (dischargeManual != null)
                {
                    dischargeManual.sectionFormulaState = SectionFormulaEnum.MiddleDischarge;
                }
                else
                {
                    //无手工料完成
                    arrLog = new ArrayList();
                    arrLog.Add("无计量完成的手工料");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                }
                // Runs even when no section was moved. The feed inside acts only if a call is
                // queued and a MiddleDischarge section exists.
                OnMScaleDischargeRun();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }

        private void ManualScale_OnMiddleDischargeComplete(ScaleType ScaleType)
        {
            try
            {
                RubberFeedingQueue.Clear();
                // Besides the rubber-scale steps, the manual path also zeroes ScaleTValue on the
                // shared notify object.
                RubberMachineParameterNotify.ScaleTValue = 0;
                RubberMachineParameterNotify.isMiddleDischarge = false;
                //修改中间桶状态为（配方批次下发状态）
                SectionFormulaModel dischargeRubber = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(meterState => meterState.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                if (dischargeRubber != null)
                {
                    // The same index-0 removal and local/remote hook as the rubber
                    // middle-discharge handler.
                    CurrentRubberWorkOrder.listRubberSectionFormulas.RemoveAt(0);//删除已经排料完成的批次

                    if (MachineParametersNotify.Loacl)
                    {
                        OnRubberLocalMiddleDischargeComplete();
                    }
                    else
                    {
                        OnRubberRemoteMiddleDischargeComplete();
                    }
                }
                ////当没有进行完规定批次时候执行排料动作
                if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(wm => wm.sectionFormulaState == SectionFormulaEnum.DownloadFormula).Count() > 0)
                {
                    if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() == 0)
                    {
                        ManualScale.MeasurementStart();//胶料秤需要执行计量
                    }
                }
                else
                {
                    //更新胶料配方信息
                    if (CurrentRubberWorkOrder.CurrentBatch < CurrentRubberWorkOrder.FinishBatch)
                    {
                        if (listWorkOrders.Count > 0)
                        {
                            OnUpdateRubberFormula(listWorkOrders[0].LineNo, 0, 0);
                        }
                        #region 胶料工艺
                        if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(wm => wm.sectionFormulaState == SectionFormulaEnum.DownloadFormula).Count() > 0)
                        {
                            if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).Count() == 0)
                            {
                                //工艺开启配方执行完成
                                ManualScale.MeasurementStart();//胶料秤需要执行计量
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //胶料秤自动计算确定完成全部批次
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }

        }
        /// <summary>
        /// 第二排料开始：胶料秤执行完料后执行，半成品生产执行envent事件
        /// </summary>
        protected void OnMScaleDischargeRun()
        {
            try
            {
                // Acts only while a call marker is queued. Unlike OnRubberDischargeRun, it sets no
                // busy flag here; the flag arrives later through
                // ManualScale_OnMeteringFlagComplete.
                if (RubberFeedingQueue.Count > 0)
                {
                    //设置开启传送带，添加一个传送带记录条为了下面修改时候有数值
                    OnMeteringFlagStart();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// 设置传送带开始
        /// </summary>
        public void OnMeteringFlagStart()
        {
            try
            {
                // When any section is in MiddleDischarge, the manual scale's metering flag is
                // started with the value 1. Otherwise only a log entry is written.
                if (CurrentRubberWorkOrder.listRubberSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).Count() > 0)
                {
                    SectionFormulaModel sectionFormulaModel = CurrentRubberWorkOrder.listRubberSectionFormulas.Where(meterState => meterState.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                    if (sectionFormulaModel != null)
                    {
                        //传送带上的中间桶等待投料
                        arrLog = new ArrayList();
                        arrLog.Add("手工投料开始");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                        ManualScale.MeteringFlagStart(1);
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("没有可投的料");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeLog, RubberScaleParam.ScaleType.ToString());
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        /// <summary>
        /// 标志位完成
        /// </summary>
        /// <param name="obj"></param>
        private void ManualScale_OnMeteringFlagComplete(object obj)
        {
            try
            {
                // The event argument must be a boxed int. Any other value throws on the cast, and
                // the exception is logged.
                int flagtype = (int)obj;
                //传送带投料中或者传送带完成
                if (flagtype == 1)
                {
                    RubberMachineParameterNotify.isMiddleDischarge = true;//如果在执行 将传送带变为忙碌状态
                }
                //分配完成
                else
                {
                    RubberMachineParameterNotify.isMiddleDischarge = false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.BusLog);
            }
        }
        #endregion
    }
}
