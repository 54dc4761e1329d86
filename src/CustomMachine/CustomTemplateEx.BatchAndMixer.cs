/*
 * Builds the per-batch formula download data for a mixer line and starts scale metering from it.
 * OnUpdateCurrentBatchFormula looks up the line's work order and advances its batch counter. It
 * then refills two shared objects: CurrentWorkOrder gets the AutoDischarge scale formulas, with
 * one detail per configured conduit, and SmallWorkOrder gets one MQTT scale message for each other
 * scale formula. BatchStartMetering reads CurrentWorkOrder as that method left it and starts each
 * host, deputy or liquid scale that still has sections waiting to download. OnUpdateRubberFormula
 * fills CurrentRubberWorkOrder separately for the rubber scale, and the rest are reset routines,
 * thin wrappers, virtual hooks and the manual-mode window whose read and write requests are
 * relayed to ManualValveOP.
 */
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using Melvirix.AutoWeighingSystem.Business.SystemConfig;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Common;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {
        #region 密炼机函数
        /// <summary>
        /// 获取当前密炼机配方
        /// </summary>
        protected virtual bool OnUpdateCurrentBatchFormula(string LineNo)
        {
            // Any exception, such as a FormatException from parsing a non-numeric FormulaType
            // further down, is logged and turns into a false result.
            try
            {
                // bResult only becomes true when at least one AutoDischarge scale formula ends up
                // in CurrentWorkOrder, so a work order with only other scale types returns false
                // even though SmallWorkOrder may have been filled.
                bool bResult = false;
                // Only the first work order whose LineNo matches is used; if none matches, no
                // formulas are built below.
                WorkOrderModel CurrentWorkOrderModel = listWorkOrders.Where(ln => ln.LineNo == LineNo).FirstOrDefault();
                
                // Both shared objects are disposed here and then refilled in place below rather
                // than replaced with new instances.
                CurrentWorkOrder.Dispose();
                SmallWorkOrder.Dispose();

                if (CurrentWorkOrderModel != null)
                {
                    // The cached work order's batch counter is advanced before anything is copied,
                    // so every section, detail and message built below carries the new number;
                    // e.g. CurrentBatch 4 becomes 5 and all copies say 5. Calling again for the
                    // same line advances it again.
                    CurrentWorkOrderModel.CurrentBatch ++;
                    foreach (ScaleFormulaModel ScaleFormula in CurrentWorkOrderModel.listScaleFormulas)
                    {
                        // A fresh copy is built instead of editing the cached formula, so the
                        // threshold conversions below apply to the copy each batch and never
                        // compound on the stored values.
                        ScaleFormulaModel scaleFormulaModel = new ScaleFormulaModel();
                        scaleFormulaModel.listSectionFormulas = new List<SectionFormulaModel>();
                        scaleFormulaModel.FormulaType = ScaleFormula.FormulaType;
                        scaleFormulaModel.ScaleType = ScaleFormula.ScaleType;
                        scaleFormulaModel.ScaleFormulaType = ScaleFormula.ScaleFormulaType;
                        scaleFormulaModel.CurrentBatch = CurrentWorkOrderModel.CurrentBatch;
                        scaleFormulaModel.Batch = CurrentWorkOrderModel.Batch;
                        scaleFormulaModel.FinishBatch = CurrentWorkOrderModel.FinishBatch;

                        foreach (SectionFormulaModel SectionFormula in ScaleFormula.listSectionFormulas)
                        {
                            SectionFormulaModel sectionFormulaModel = new SectionFormulaModel();
                            sectionFormulaModel.WorkOrderNo = CurrentWorkOrderModel.WorkOrderNo;
                            sectionFormulaModel.CurrentBatch = CurrentWorkOrderModel.CurrentBatch;
                            sectionFormulaModel.Section = SectionFormula.Section;
                            sectionFormulaModel.Interval = SectionFormula.Interval;
                            sectionFormulaModel.sectionFormulaState = SectionFormulaEnum.DownloadFormula;
                            sectionFormulaModel.listFormulaDetails = new List<FormulaDetailModel>();

                            #region 卸料

                            // AutoDischarge formulas are expanded to a fixed grid: one detail per
                            // entry of strConduitNo, in that array's order, with ConduitNoSort
                            // counting from 1.
                            if (scaleFormulaModel.ScaleFormulaType == FormulaType.AutoDischarge)
                            {
                                for (int i = 0; i < strConduitNo.Length; i++)
                                {

                                    FormulaDetailModel FormulaDetailModel = new FormulaDetailModel();
                                    FormulaDetailModel.ConduitNoSort = i + 1;
                                    FormulaDetailModel.ConduitNo = strConduitNo[i];
                                    // 13 is the Sequence left on a conduit that has no matching
                                    // detail in the section; a match overwrites it with the source
                                    // Sequence. Unmatched conduits keep only ConduitNo,
                                    // ConduitNoSort and this Sequence, with every other field at
                                    // its default.
                                    FormulaDetailModel.Sequence = 13;
                                    foreach (FormulaDetailModel FormulaDetail in SectionFormula.listFormulaDetails)
                                    {

                                        // If several source details name the same conduit, each
                                        // match overwrites the previous one, so the last one in
                                        // the list wins.
                                        if (FormulaDetail.ConduitNo == strConduitNo[i])
                                        {
                                            FormulaDetailModel.AreaNo = FormulaDetail.AreaNo;
                                            FormulaDetailModel.BarrelNo = FormulaDetail.BarrelNo;
                                            FormulaDetailModel.Batch = FormulaDetail.Batch;
                                            FormulaDetailModel.CurrentBatch = CurrentWorkOrderModel.CurrentBatch;
                                            FormulaDetailModel.FormulaType = FormulaDetail.FormulaType;
                                            FormulaDetailModel.LineNo = FormulaDetail.LineNo;
                                            FormulaDetailModel.MaterialNo = FormulaDetail.MaterialNo;
                                            FormulaDetailModel.SetValue = FormulaDetail.SetValue;
                                            // Speed, Drop, StopValue, OverproofDown and Inch are
                                            // stored as offsets below the set value and are turned
                                            // into absolute values by subtracting them from
                                            // SetValue, clamped at 0. Example: SetValue 50 with
                                            // Speed 5 gives 45; Drop 60 would give -10 and is
                                            // stored as 0.
                                            FormulaDetailModel.Speed = (FormulaDetail.SetValue - FormulaDetail.Speed) > 0 ? FormulaDetail.SetValue - FormulaDetail.Speed : 0;
                                            FormulaDetailModel.Drop = FormulaDetail.SetValue - FormulaDetail.Drop > 0 ? FormulaDetail.SetValue - FormulaDetail.Drop : 0;
                                            FormulaDetailModel.StopValue = FormulaDetail.SetValue - FormulaDetail.StopValue > 0 ? FormulaDetail.SetValue - FormulaDetail.StopValue : 0;
                                            // The upper tolerance is added instead and has no
                                            // clamp, so SetValue 50 with OverproofUp 2 gives 52.
                                            FormulaDetailModel.OverproofUp = FormulaDetail.SetValue + FormulaDetail.OverproofUp;
                                            FormulaDetailModel.OverproofDown = FormulaDetail.SetValue - FormulaDetail.OverproofDown > 0 ? FormulaDetail.SetValue - FormulaDetail.OverproofDown : 0;

                                            FormulaDetailModel.Inch = FormulaDetail.SetValue - FormulaDetail.Inch > 0 ? FormulaDetail.SetValue - FormulaDetail.Inch : 0;
                                            FormulaDetailModel.Section = FormulaDetail.Section;
                                            FormulaDetailModel.Sequence = FormulaDetail.Sequence;
                                            FormulaDetailModel.WorkOrderNo = FormulaDetail.WorkOrderNo;
                                            FormulaDetailModel.BucketNo = FormulaDetail.BucketNo;
                                            FormulaDetailModel.BucketGroupNo = FormulaDetail.BucketGroupNo;
                                        }
                                    }
                                    sectionFormulaModel.listFormulaDetails.Add(FormulaDetailModel);
                                }
                            }
                            
                            #endregion
                            #region 其他秤
                            else
                            {
                                // Scales that are not AutoDischarge are packed into an MQTT scale
                                // message; ScaleNo comes from parsing FormulaType, so a
                                // non-numeric FormulaType throws and the whole method returns
                                // false.
                                MQTTClass.MScale MScale = new MQTTClass.MScale();
                                MScale.ListFormulaDetails = new List<MQTTClass.MFormulaDetail>();
                                MScale.ScaleNo = int.Parse(ScaleFormula.FormulaType);
                                MScale.ScaleState = MQTTClass.ScaleStateEnum.DownloadFormul;

                                // The details always come from the first section, whichever
                                // section the loop is on, so a multi-section scale contributes
                                // only its first section's details.
                                SectionFormulaModel FirstSectionFormula = ScaleFormula.listSectionFormulas.FirstOrDefault();
                                foreach (FormulaDetailModel FormulaDetail in FirstSectionFormula.listFormulaDetails)
                                {
                                    MQTTClass.MFormulaDetail MFormulaDetail = new MQTTClass.MFormulaDetail();
                                    MFormulaDetail.AreaNo = FormulaDetail.AreaNo;
                                    MFormulaDetail.BarrelNo = FormulaDetail.BarrelNo;
                                    MFormulaDetail.Batch = FormulaDetail.Batch;
                                    MFormulaDetail.CurrentBatch = CurrentWorkOrderModel.CurrentBatch;
                                    MFormulaDetail.FormulaType = FormulaDetail.FormulaType;
                                    MFormulaDetail.LineNo = FormulaDetail.LineNo;
                                    MFormulaDetail.MaterialNo = FormulaDetail.MaterialNo;
                                    MFormulaDetail.ConduitNo = FormulaDetail.ConduitNo;
                                    MFormulaDetail.ConduitNoSort = FormulaDetail.ConduitNoSort;
                                    MFormulaDetail.SetValue = FormulaDetail.SetValue;
                                    // Same offset-to-absolute conversion, clamped at 0, as in the
                                    // discharge branch.
                                    MFormulaDetail.Speed = FormulaDetail.SetValue - FormulaDetail.Speed > 0 ? FormulaDetail.SetValue - FormulaDetail.Speed : 0;
                                    MFormulaDetail.Drop = FormulaDetail.SetValue - FormulaDetail.Drop > 0 ? FormulaDetail.SetValue - FormulaDetail.Drop : 0;
                                    MFormulaDetail.StopValue = FormulaDetail.SetValue - FormulaDetail.StopValue > 0 ? FormulaDetail.SetValue - FormulaDetail.StopValue : 0;
                                    MFormulaDetail.OverproofUp = FormulaDetail.SetValue + FormulaDetail.OverproofUp;
                                    MFormulaDetail.OverproofDown = FormulaDetail.SetValue - FormulaDetail.OverproofDown > 0 ? FormulaDetail.SetValue - FormulaDetail.OverproofDown : 0;

                                    MFormulaDetail.Inch = FormulaDetail.SetValue - FormulaDetail.Inch > 0 ? FormulaDetail.SetValue - FormulaDetail.Inch : 0;
                                    MFormulaDetail.Section = FormulaDetail.Section;
                                    MFormulaDetail.Sequence = FormulaDetail.Sequence;
                                    MFormulaDetail.WorkOrderNo = FormulaDetail.WorkOrderNo;
                                    MFormulaDetail.BucketNo = FormulaDetail.BucketNo;
                                    MFormulaDetail.BucketGroupNo = FormulaDetail.BucketGroupNo;
                                    // Timing fields start empty or zero for a new download.
                                    MFormulaDetail.StartTime = "";
                                    MFormulaDetail.HighSpeedTime = 0;
                                    MFormulaDetail.LowSpeedTime = 0;
                                    MScale.ListFormulaDetails.Add(MFormulaDetail);
                                }
                                // The message is built on every section pass but kept only on the
                                // first, so each scale formula appears once in
                                // SmallWorkOrder.ListScales.
                                if (SectionFormula == FirstSectionFormula)
                                    SmallWorkOrder.ListScales.Add(MScale);
                            }
                            #endregion
                            // Sections are collected for every scale type, but only AutoDischarge
                            // scale formulas are attached to CurrentWorkOrder below; the others
                            // are represented only in SmallWorkOrder.
                            scaleFormulaModel.listSectionFormulas.Add(sectionFormulaModel);
                        }

                        if (scaleFormulaModel.ScaleFormulaType == FormulaType.AutoDischarge)
                        {
                            CurrentWorkOrder.listScaleFormulas.Add(scaleFormulaModel);
                        }

                    }
                }

                if (SmallWorkOrder.ListScales.Count > 0)
                {
                    // Batch receives the advanced CurrentBatch, not the planned batch count, and
                    // LineNo is the machine ID from system settings rather than the line passed
                    // in.
                    SmallWorkOrder.WorkOrderNo = CurrentWorkOrderModel.WorkOrderNo;
                    SmallWorkOrder.Batch = CurrentWorkOrderModel.CurrentBatch;
                    SmallWorkOrder.LineNo = SystemSetting.MachineID;
                    SmallWorkOrder.FormulaCode = CurrentWorkOrderModel.FormulaNo;
                    SmallWorkOrder.WoState = MQTTClass.WorkOrderStateEnum.Start;
                    // All scales are flattened into one string: each detail becomes
                    // MaterialNo-SetValue, details are joined by "|" and scales by "_". Example:
                    // scale 1 with A at 1.5 and B at 2, scale 2 with C at 3 gives "A-1.5|B-2_C-3".
                    // SetValue is cast to double before it is formatted.
                    SmallWorkOrder.FormualDetails = string.Join("_", SmallWorkOrder.ListScales.Select(s => string.Join("|", s.ListFormulaDetails.Select(fd => fd.MaterialNo + "-" + (double)fd.SetValue).ToArray())).ToArray());
                }

                // Header fields are copied only when at least one discharge scale formula was
                // added; otherwise CurrentWorkOrder stays as it was after Dispose and the method
                // reports false.
                if (CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleFormulaType == FormulaType.AutoDischarge).Count() > 0)
                {
                    CurrentWorkOrder.WorkOrderNo = CurrentWorkOrderModel.WorkOrderNo;
                    CurrentWorkOrder.FinishBatch = CurrentWorkOrderModel.FinishBatch;
                    CurrentWorkOrder.Batch = CurrentWorkOrderModel.Batch;
                    CurrentWorkOrder.BU_Code = CurrentWorkOrderModel.BU_Code;
                    CurrentWorkOrder.FormulaNo = CurrentWorkOrderModel.FormulaNo;
                    CurrentWorkOrder.FormulaName = CurrentWorkOrderModel.FormulaName;
                    CurrentWorkOrder.LineNo = CurrentWorkOrderModel.LineNo;
                    CurrentWorkOrder.StartBatch = CurrentWorkOrderModel.StartBatch;
                    CurrentWorkOrder.CurrentBatch = CurrentWorkOrderModel.CurrentBatch;
                    CurrentWorkOrder.isComplete = CurrentWorkOrderModel.isComplete;
                    bResult = true;
                }

                return bResult;
            }
            catch (Exception ex)
            {
                // Errors go to the PostgreSql log type and are reported as false instead of being
                // rethrown.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PostgreSql);
                return false;
            }
        }

        /// <summary>
        /// 获取当前配方信息
        /// </summary>
        protected virtual bool OnUpdateRubberFormula(string LineNo, int CurrentBatch = 0, int CurrentSection = 0)
        {
            // Unlike the batch method, this returns true even when no work order or rubber scale
            // formula is found; false means only that an exception was caught.
            try
            {
                WorkOrderModel CurrentWorkOrderModel = listWorkOrders.Where(ln => ln.LineNo == LineNo).FirstOrDefault();

                if (CurrentWorkOrderModel != null)
                {
                    // Only the first RubberScale formula of the work order is used; without one,
                    // nothing is changed.
                    ScaleFormulaModel ScaleFormula = CurrentWorkOrderModel.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType.RubberScale).FirstOrDefault();
                    if (ScaleFormula != null)
                    {
                        // CurrentBatch 0 (the default) advances the rubber batch counter by one;
                        // any other value sets it directly, e.g. 7 makes the rubber batch 7
                        // whatever it was. This counter is separate from the CurrentBatch used by
                        // OnUpdateCurrentBatchFormula.
                        if (CurrentBatch == 0)
                        {
                            CurrentWorkOrderModel.CurrentRubberBatch++;
                        }
                        else
                        {
                            CurrentWorkOrderModel.CurrentRubberBatch = CurrentBatch;
                        }

                        // Header fields are overwritten on the shared CurrentRubberWorkOrder;
                        // FormulaName and isComplete are not copied here.
                        CurrentRubberWorkOrder.WorkOrderNo = CurrentWorkOrderModel.WorkOrderNo;
                        CurrentRubberWorkOrder.FinishBatch = CurrentWorkOrderModel.FinishBatch;
                        CurrentRubberWorkOrder.Batch = CurrentWorkOrderModel.Batch;
                        CurrentRubberWorkOrder.BU_Code = CurrentWorkOrderModel.BU_Code;
                        CurrentRubberWorkOrder.FormulaNo = CurrentWorkOrderModel.FormulaNo;
                        CurrentRubberWorkOrder.LineNo = CurrentWorkOrderModel.LineNo;
                        CurrentRubberWorkOrder.StartBatch = CurrentWorkOrderModel.StartBatch;
                        CurrentRubberWorkOrder.CurrentBatch = CurrentWorkOrderModel.CurrentRubberBatch;

                        // Sections are visited in ascending Section order and only those at or
                        // after CurrentSection are copied, so a batch can resume partway: with
                        // sections 1, 2, 3 and CurrentSection 2, sections 2 and 3 are appended.
                        // The default 0 copies every section numbered 0 or higher.
                        foreach (SectionFormulaModel SectionFormula in ScaleFormula.listSectionFormulas.OrderBy(s => s.Section))
                        {
                            if (SectionFormula.Section >= CurrentSection)
                            {
                                SectionFormulaModel sectionFormulaModel = new SectionFormulaModel();
                                sectionFormulaModel.WorkOrderNo = CurrentWorkOrderModel.WorkOrderNo;
                                sectionFormulaModel.CurrentBatch = CurrentWorkOrderModel.CurrentRubberBatch;
                                sectionFormulaModel.Section = SectionFormula.Section;
                                sectionFormulaModel.Interval = SectionFormula.Interval;
                                sectionFormulaModel.sectionFormulaState = SectionFormulaEnum.DownloadFormula;
                                sectionFormulaModel.listFormulaDetails = new List<FormulaDetailModel>();

                                foreach (FormulaDetailModel FormulaDetail in SectionFormula.listFormulaDetails)
                                {
                                    FormulaDetailModel FormulaDetailModel = new FormulaDetailModel();
                                    FormulaDetailModel.ConduitNo = FormulaDetail.ConduitNo;
                                    FormulaDetailModel.ConduitNoSort = FormulaDetail.ConduitNoSort;
                                    FormulaDetailModel.AreaNo = FormulaDetail.AreaNo;
                                    FormulaDetailModel.BarrelNo = FormulaDetail.BarrelNo;
                                    FormulaDetailModel.Batch = FormulaDetail.Batch;
                                    FormulaDetailModel.CurrentBatch = sectionFormulaModel.CurrentBatch;
                                    FormulaDetailModel.FormulaType = FormulaDetail.FormulaType;
                                    FormulaDetailModel.LineNo = FormulaDetail.LineNo;
                                    FormulaDetailModel.MaterialNo = FormulaDetail.MaterialNo;
                                    FormulaDetailModel.MaterialType = FormulaDetail.MaterialType;
                                    FormulaDetailModel.Section = FormulaDetail.Section;
                                    FormulaDetailModel.Sequence = FormulaDetail.Sequence;
                                    FormulaDetailModel.SetValue = FormulaDetail.SetValue;
                                    // Same offset-to-absolute conversion, clamped at 0, as in the
                                    // batch formula method.
                                    FormulaDetailModel.Speed = FormulaDetail.SetValue - FormulaDetail.Speed > 0 ? FormulaDetail.SetValue - FormulaDetail.Speed : 0;
                                    FormulaDetailModel.Drop = FormulaDetail.SetValue - FormulaDetail.Drop > 0 ? FormulaDetail.SetValue - FormulaDetail.Drop : 0;
                                    FormulaDetailModel.StopValue = FormulaDetail.SetValue - FormulaDetail.StopValue > 0 ? FormulaDetail.SetValue - FormulaDetail.StopValue : 0;
                                    FormulaDetailModel.OverproofUp = FormulaDetail.SetValue + FormulaDetail.OverproofUp;
                                    FormulaDetailModel.OverproofDown = FormulaDetail.SetValue - FormulaDetail.OverproofDown > 0 ? FormulaDetail.SetValue - FormulaDetail.OverproofDown : 0;

                                    FormulaDetailModel.Inch = FormulaDetail.SetValue - FormulaDetail.Inch > 0 ? FormulaDetail.SetValue - FormulaDetail.Inch : 0;
                                    FormulaDetailModel.WorkOrderNo = FormulaDetail.WorkOrderNo;
                                    // Each copied detail starts out waiting to be metered.
                                    FormulaDetailModel.materialMeteringState = MeteringEnum.WaitMetering;
                                    sectionFormulaModel.listFormulaDetails.Add(FormulaDetailModel);
                                }
                                // Sections are appended to listRubberSectionFormulas without the
                                // list being cleared here, so anything already in it stays in
                                // front of them.
                                CurrentRubberWorkOrder.listRubberSectionFormulas.Add(sectionFormulaModel);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PostgreSql);
                return false;
            }
        }

        /// <summary>
        /// Starts metering for each AutoDischarge scale formula in CurrentWorkOrder that still has
        /// a section in the DownloadFormula state, so it works on whatever
        /// OnUpdateCurrentBatchFormula last built there.
        /// </summary>
        protected virtual void BatchStartMetering()
        {
            bool bResult = false;

            foreach (ScaleFormulaModel scaleFormulaModel in CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleFormulaType == FormulaType.AutoDischarge))
            {
                // A scale formula with a null section list, or whose sections have all left
                // DownloadFormula, is skipped.
                if (scaleFormulaModel.listSectionFormulas != null &&
                    scaleFormulaModel.listSectionFormulas.Where(ms => ms.sectionFormulaState == SectionFormulaEnum.DownloadFormula).Count() > 0)
                {
                    // Host, deputy and liquid scales are handled and any other scale type is
                    // ignored; each case writes a signal log entry and then calls
                    // MeasurementStart(1) on the matching scale.
                    switch (scaleFormulaModel.ScaleType)
                    {
                        case ScaleType.HostScale:
                            bResult = true;
                            // Only the host scale case sets Metering.
                            Metering = true;
                            // arrLog is a shared field and gets a new list for each log entry.
                            arrLog = new ArrayList();
                            arrLog.Add("主磅计量旗标 1(通知PLC下载新的配方)");
                            arrLog.Add("开始写入计量旗标");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SignalLog, scaleFormulaModel.ScaleType.ToString());

                            // The batch number is copied into the real-time value before the flag
                            // is written; the liquid scale case updates no CurrentBatch.
                            HostRealTimeValue.CurrentBatch = scaleFormulaModel.CurrentBatch;
                            HostScale.MeasurementStart(1);
                            break;
                        case ScaleType.DeputyScale:
                            bResult = true;
                            arrLog = new ArrayList();
                            arrLog.Add("副磅计量旗标 1(通知PLC下载新的配方)");
                            arrLog.Add("开始写入计量旗标");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SignalLog, scaleFormulaModel.ScaleType.ToString());
                            DeputyRealTimeValue.CurrentBatch = scaleFormulaModel.CurrentBatch;
                            DeputyScale.MeasurementStart(1);
                            break;
                        case ScaleType.LiquidScale:
                            bResult = true;
                            arrLog = new ArrayList();
                            arrLog.Add("液磅计量旗标 1(通知PLC下载新的配方)");
                            arrLog.Add("开始写入计量旗标");
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SignalLog, scaleFormulaModel.ScaleType.ToString());
                            LiquidScale.MeasurementStart(1);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 当前批次所有工艺完成
        /// </summary>
        protected virtual void OnProcessBatchEnd()
        {
            try
            {
                // The base version only writes a process log entry saying all processes for the
                // batch are finished.
                arrLog = new ArrayList();
                arrLog.Add("密炼机当前批次所有工艺完成");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ProcessLog, "process");
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PostgreSql);
            }
        }

        /// <summary>
        /// 卸胶工艺完成
        /// </summary>
        protected virtual void OnDischargingRubberProcessRunComplete()
        { }

        /// <summary>
        /// 卸料工艺完成
        /// </summary>
        protected virtual void OnDischargingMainProcessRunComplete()
        { }

        /// <summary>
        /// 初始化顶栓冲
        /// </summary>
        public virtual void OnMixerReset()
        {
            // Clears the mixer alarm flags and the Ready and Measurement parameters, so a reset
            // starts without stale alarms.
            AlarmNotify.MixerHostMotorStop = false;
            AlarmNotify.MixerTopRamUpNoEnough = false;
            AlarmNotify.MixerFeedingDoorNoOpenEnough = false;
            AlarmNotify.MixerDischargeDoorNoOPenEnough = false;
            AlarmNotify.MixerControlMode = false;
            AlarmNotify.HostCallLocal = false;
            AlarmNotify.MixerAdvanceNotPlace = false;

            MixerParametersNotify.Ready = false;
            MixerParametersNotify.Measurement = false;

            // The three process configs are disposed and both feeding queues emptied, which drops
            // any pending feeding requests, and then the mixer real-time values are disposed.
            TopProcessConfig.Dispose();
            CenterProcessConfig.Dispose();
            BottomProcessConfig.Dispose();
            FeedingSelectQueue.Clear();
            RubberFeedingQueue.Clear();
            MixerRealTimeValueNotify.Dispose();
        }

        /// <summary>
        /// 下辅密炼机复位
        /// </summary>
        public virtual void OnLowMixerReset()
        {
        }

        /// <summary>
        /// 密炼机卸料开始
        /// </summary>
        protected virtual void OnMainDischargeStart()
        { }

        /// <summary>
        /// 密炼机卸料结束、下一工艺
        /// </summary>
        protected virtual void OnMainDischargingCompleteNextProcess()
        {
            try
            {
                // Exceptions from the state update are logged and swallowed, so callers never see
                // a failure here.
                OnUpdateProcessStateAndNextProcess();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PostgreSql);
            }
        }

        /// <summary>
        /// 更新工单批次
        /// </summary>
        public virtual bool UpdateWorkOrderBatch(string strWorkOrderNO, int Batch, out int CurrentBatch, bool isComplete)
        {
            // The base version reports success and a current batch of 0 without touching any data.
            CurrentBatch = 0;
            return true;
        }

        /// <summary>
        /// 更新工单配方明细
        /// </summary>
        public virtual bool OnUpdateFormulaDetail(string strWorkOrderNO)
        {
            try
            {
                // Wraps UpdateFormulaDetail so that an exception becomes a logged false.
                return UpdateFormulaDetail(strWorkOrderNO);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PostgreSql);
                return false;
            }
        }

        /// <summary>
        /// 读取当前工单信息
        /// </summary>
        public virtual void GetWorkOrder(string[] strLineNo)
        {
            // Delegates directly to GetWorkOrderFormula with the same line numbers.
            GetWorkOrderFormula(strLineNo);
        }
        #endregion

        /// <summary>
        /// Opens only in the MANUAL running state and otherwise returns at once. A new winManual is
        /// created on each call with the host and deputy real-time values, its read and write
        /// requests are wired to the relay handlers below, and ShowDialog blocks until the window
        /// closes.
        /// </summary>
        public virtual void ShowDialogManualWin(ScaleType ScaleType)
        {
            try {
                if (MState != RunningState.MANUAL)
                    return;
                BaseM = new winManual(SystemSetting,new ScaleRealTimeNotify[]{HostRealTimeValue,DeputyRealTimeValue});
                BaseM.ReadParam += BaseMT_ReadParam;
                BaseM.WriteParam += BaseMT_WriteParam;
                BaseM.ShowDialog();
                
                
                
            } catch (Exception ex) { Log.GetIns().WriteErrorLog(ex, Log.LogType.PostgreSql); }
        }

        /// <summary>
        /// Forwards a write request from the manual window to ManualValveOP; with no ManualValveOP
        /// the request is dropped.
        /// </summary>
        void BaseMT_WriteParam(Dictionary<int, object> dicValue,ManualValve ManualValve,ManualModeType ScaleType)
        {
            if (ManualValveOP != null)
            {
                ManualValveOP.WriteParam(dicValue, ManualValve,ScaleType);
            }
        }

        /// <summary>
        /// Forwards a read request the same way and is likewise dropped when ManualValveOP is null.
        /// </summary>
        void BaseMT_ReadParam(ManualModeType ScaleType)
        {
            if (ManualValveOP != null)
            {
                ManualValveOP.ReadParam(ScaleType);
            }
        }

        /// <summary>
        /// After a write completes, the parameters for the same mode are read again, so every
        /// completed write is followed by a read.
        /// </summary>
        void ManualValve_WriteParamComplete(ManualValve ManualValve,ManualModeType ScaleType)
        {
            if (ManualValveOP != null)
            {
                ManualValveOP.ReadParam(ScaleType);
            }
        }

        /// <summary>
        /// Pushes the read values to whichever of BaseMT and BaseM exist; either one may be null.
        /// </summary>
        void ManualValve_ReadParamComplete(Dictionary<int, object> dicValue,ManualModeType ScaleType)
        {
            if (BaseMT != null)
            {
                BaseMT.RefreshValue(dicValue,ScaleType);
            }
            if (BaseM != null)
            {
                BaseM.RefreshValue(dicValue, ScaleType);
            }
        }
    }
}
