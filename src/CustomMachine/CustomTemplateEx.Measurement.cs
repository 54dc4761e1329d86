/*
 * Handles the start and end signals of each metering step on the host, deputy and liquid scales,
 * and decides which section of the auto-discharge formulas is ready for middle discharge. Each
 * signal handler logs the event and then works on a BackgroundWorker. The worker looks up the
 * current work order's formula for the scale, takes the first section in the Metering state, and
 * picks the formula detail at the 1-based MeasurementIndex after ordering by Sequence. The start
 * handler stamps the start time, reads the bucket's material quantity and loads the target into
 * that scale's real-time value. The end handlers either record the finished bucket and material or
 * build a weighing record that is handed to the scale object. All of them share CurrentWorkOrder,
 * the arrLog field and the per-scale real-time value objects with the rest of the partial class.
 */
using AutoScale.Model.AWS;

using Melvirix.AutoWeighingSystem.Business.Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    /// <summary>
    /// 模拟称重片
    /// </summary>
    public partial class CustomTemplateEx : Control
    {
        #region 公开方法
        /// <summary>
        /// Returns true only when two things hold: the lowest section number still short of
        /// MiddleDischargeComplete, across every AutoDischarge formula, is nonzero, and every
        /// formula that has a section with that number holds it in MiddleDischarge. Step receives
        /// that number, or 0 when nothing is pending. Example: formula A has pending sections 2 and
        /// 3, and formula B has pending section 1 in MiddleDischarge. The minimum is 1; A has no
        /// section 1 and is skipped; B passes; the result is true with Step 1.
        /// </summary>
        protected bool MiddleDischargeJudge(out int Step)
        {
            // Starts true and is only ever cleared, so a single failing formula decides the
            // outcome.
            var StepResult = true;
            var LowestPendingSection = 0;
            try
            {
                // IsFirst stays true until some formula has a pending section, so the first
                // pending minimum seeds LowestPendingSection instead of being compared with the
                // starting 0.
                var IsFirst = true;
                // Formulas with a null section list are ignored in both passes; a null
                // CurrentWorkOrder or listScaleFormulas throws into the catch and returns false.
                foreach (var fos in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == FormulaType.AutoDischarge))
                {
                    if (fos.listSectionFormulas != null)
                    {
                        if (IsFirst)
                        {
                            // The Count check guards Min, which throws on an empty sequence; only
                            // sections not yet MiddleDischargeComplete take part.
                            if (fos.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Count() > 0)
                            {
                                LowestPendingSection = fos.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Min(s => s.Section);
                                IsFirst = false;
                            }
                        }
                        else
                        {
                            if (fos.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Count() > 0)
                            {
                                var minSection = fos.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Min(s => s.Section);
                                if (minSection < LowestPendingSection)
                                {
                                    LowestPendingSection = minSection;
                                }
                            }
                        }
                    }
                }
                // When no formula has a pending section, the state check is skipped and
                // LowestPendingSection stays 0.
                if (IsFirst == false)
                {
                    // Second pass over the same formulas checks the section with the chosen number
                    // in each of them.
                    foreach (var fos in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == FormulaType.AutoDischarge))
                    {
                        if (fos.listSectionFormulas != null)
                        {
                            // The match is by Section number, not by state, so a section with that
                            // number in any state other than MiddleDischarge clears the result,
                            // completed ones included; formulas lacking that section have no say.
                            var sfo = fos.listSectionFormulas.FirstOrDefault(sec => sec.Section == LowestPendingSection);
                            if (sfo != null)
                            {
                                if (sfo.sectionFormulaState != SectionFormulaEnum.MiddleDischarge)
                                {
                                    StepResult = false;
                                }
                            }
                        }
                    }
                }
                Step = LowestPendingSection;
                // A pending section numbered 0 cannot be told apart from no pending section, so it
                // also yields false.
                if (LowestPendingSection == 0)
                {
                    StepResult = false;
                }
                return StepResult;
            }
            catch (Exception MidErr)
            {
                // On any exception Step still gets the minimum found so far, which may come from
                // only part of the formulas, and the result is false.
                global::Common.Log.GetIns().WriteErrorLog(MidErr, global::Common.Log.LogType.SoftRun);
                Step = LowestPendingSection;
                return false;
            }
        }

        /// <summary>
        /// 开始任务监视开始计量信号
        /// </summary>
        private void MeasurementON(ScaleType ScaleType, int MeasurementIndex)
        {
            // Logging happens on the calling thread; the lookup and updates run on a
            // BackgroundWorker, so the caller returns at once, and exceptions in either part are
            // logged and never rethrown.
            try
            {
                // arrLog is a field that the worker below also reassigns, so it holds whichever
                // message was built last.
                arrLog = new ArrayList { "计量开始", "磅秤：" + ScaleType.ToString(), "计量顺序：" + MeasurementIndex };
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Machine, ScaleType.ToString() + "MeasuringSignals");
                // Leaving the using block disposes the worker right after RunWorkerAsync returns;
                // this does not cancel the queued work, and the completed handler disposes it
                // again.
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            FormulaDetailModel modelFormulaDetail = null;
                            // Only the first formula for this scale type is used, and within it
                            // only the first section in Metering; a null section list here throws
                            // and is logged.
                            var ScaleFormula = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType).FirstOrDefault();
                            if (ScaleFormula != null)
                            {
                                var SectionFormula = ScaleFormula.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                                if (SectionFormula != null)
                                {
                                    // MeasurementIndex is 1-based: index 2 with three details
                                    // takes the second one by Sequence. An index of 0 passes this
                                    // check, and the [-1] access throws into the catch.
                                    if (SectionFormula.listFormulaDetails.Count >= MeasurementIndex)
                                    {
                                        modelFormulaDetail = SectionFormula.listFormulaDetails.OrderBy(seq => seq.Sequence).ToList()[MeasurementIndex - 1];
                                        #region//计量数据记录
                                        // AreaNo is shifted up by one, the same shift
                                        // MeasurementOFF applies to its weighing record.
                                        var modelBuckets = new BucketsModel
                                        {
                                            AreaNo = modelFormulaDetail.AreaNo + 1,
                                            MaterialNo = modelFormulaDetail.MaterialNo,
                                            PlcBucketNo = modelFormulaDetail.BarrelNo,
                                            BucketGroup = modelFormulaDetail.BucketGroupNo
                                        };
                                        // StartTime is written onto the detail object held by the
                                        // work order, so later code reading that detail sees it.
                                        modelFormulaDetail.StartTime = DateTime.Now;
                                        arrLog = new ArrayList { string.Format("开始计量,工单编号:{0},批次号:{1},段:{2},原料编号:{3},设定重量:{4}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch, SectionFormula.Section, modelFormulaDetail.MaterialNo, modelFormulaDetail.SetValue) };
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Machine, ScaleType.ToString() + "MeasuringSignals");
                                        GetMaterialQty(ScaleType, modelBuckets);
                                        #endregion
                                    }
                                }
                                else
                                {
                                }
                            }
                            else
                            {
                            }
                            // Runs even when no detail was found; then the scale's real-time
                            // target becomes 0 and its bucket and material become empty strings.
                            switch (ScaleType)
                            {
                                case ScaleType.HostScale:
                                    HostRealTimeValue.SetValue = modelFormulaDetail != null ? modelFormulaDetail.SetValue : 0;
                                    HostRealTimeValue.BucketNo = modelFormulaDetail != null ? modelFormulaDetail.BucketNo : "";
                                    HostRealTimeValue.MaterialNo = modelFormulaDetail != null ? modelFormulaDetail.MaterialNo : "";
                                    break;
                                case ScaleType.DeputyScale:
                                    DeputyRealTimeValue.SetValue = modelFormulaDetail != null ? modelFormulaDetail.SetValue : 0;
                                    DeputyRealTimeValue.BucketNo = modelFormulaDetail != null ? modelFormulaDetail.BucketNo : "";
                                    DeputyRealTimeValue.MaterialNo = modelFormulaDetail != null ? modelFormulaDetail.MaterialNo : "";
                                    break;
                                case ScaleType.LiquidScale:
                                    LiquidRealTimeValue.SetValue = modelFormulaDetail != null ? modelFormulaDetail.SetValue : 0;
                                    LiquidRealTimeValue.BucketNo = modelFormulaDetail != null ? modelFormulaDetail.BucketNo : "";
                                    LiquidRealTimeValue.MaterialNo = modelFormulaDetail != null ? modelFormulaDetail.MaterialNo : "";
                                    break;
                            }
                            // Result is set only on a normal finish and is not read by the
                            // completed handler.
                            args.Result = 0;
                            // Raised whichever scale type sent the signal, carrying the detail's
                            // material, its set value and the work order's current batch.
                            HostMaterialChange?.Invoke(modelFormulaDetail.MaterialNo, modelFormulaDetail.SetValue, CurrentWorkOrder.CurrentBatch);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SoftRun);
                        }
                    };
                    bw.RunWorkerCompleted += (send, args) =>
                    {
                        bw.Dispose();
                    };
                    // All handlers are attached before this call because it queues DoWork
                    // immediately.
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SoftRun);
            }
        }

        private void oldMeasurementOFF(ScaleType ScaleType, int MeasurementIndex)
        {
            // Repeats the start signal's lookup without a log line, reads the old material
            // quantity for the bucket, and stores the finished detail's bucket and material in the
            // scale's old fields.
            try
            {
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {

                        try
                        {
                            FormulaDetailModel FormulaDetail = null;
                            var ScaleFormula = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType).FirstOrDefault();
                            if (ScaleFormula != null)
                            {
                                var SectionFormula = ScaleFormula.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                                if (SectionFormula != null)
                                {
                                    if (SectionFormula.listFormulaDetails.Count >= MeasurementIndex)
                                    {
                                        // Same 1-based pick as MeasurementON, so one index
                                        // resolves to the same detail while that section stays in
                                        // Metering.
                                        FormulaDetail = SectionFormula.listFormulaDetails.OrderBy(seq => seq.Sequence).ToList()[MeasurementIndex - 1];
                                        #region 通知PLC当前完成计量的通道


                                        var modelBuckets = new BucketsModel
                                        {
                                            AreaNo = FormulaDetail.AreaNo + 1,
                                            MaterialNo = FormulaDetail.MaterialNo,
                                            PlcBucketNo = FormulaDetail.BarrelNo,
                                            BucketGroup = FormulaDetail.BucketGroupNo
                                        };
                                        GetOldMaterialQty(ScaleType, modelBuckets);
                                        #endregion
                                    }
                                }
                                else
                                {

                                }
                            }
                            else
                            {

                            }
                            // When no detail matched, the old bucket and material of this scale
                            // are reset to empty strings rather than left unchanged.
                            switch (ScaleType)
                            {
                                case ScaleType.HostScale:
                                    HostRealTimeValue.oldBucketNo = FormulaDetail != null ? FormulaDetail.BucketNo : "";
                                    HostRealTimeValue.oldMaterialNo = FormulaDetail != null ? FormulaDetail.MaterialNo : "";
                                    break;
                                case ScaleType.DeputyScale:
                                    DeputyRealTimeValue.oldBucketNo = FormulaDetail != null ? FormulaDetail.BucketNo : "";
                                    DeputyRealTimeValue.oldMaterialNo = FormulaDetail != null ? FormulaDetail.MaterialNo : "";
                                    break;
                                case ScaleType.LiquidScale:
                                    LiquidRealTimeValue.oldBucketNo = FormulaDetail != null ? FormulaDetail.BucketNo : "";
                                    LiquidRealTimeValue.oldMaterialNo = FormulaDetail != null ? FormulaDetail.MaterialNo : "";
                                    break;
                            }
                            args.Result = 0;
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SoftRun);
                        }
                    };
                    bw.RunWorkerCompleted += (send, args) =>
                    {
                        bw.Dispose();
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SoftRun);
            }
        }

        private void MeasurementOFF(ScaleType ScaleType, int MeasurementIndex)
        {
            // Logs the end signal, then on a BackgroundWorker builds a weighing record for the
            // finished detail and hands it, with the detail's ConduitNoSort, to the matching scale
            // object; nothing is handed over when no detail matches.
            try
            {
                arrLog = new ArrayList { "计量结束", "磅秤：" + ScaleType.ToString(), "计量顺序：" + MeasurementIndex };
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Machine, ScaleType.ToString() + "MeasuringSignals");
                using (BackgroundWorker bw = new BackgroundWorker())
                {
                    bw.DoWork += (send, args) =>
                    {
                        try
                        {
                            FormulaDetailModel FormulaDetail = null;
                            var ScaleFormula = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType).FirstOrDefault();
                            if (ScaleFormula != null)
                            {
                                var SectionFormula = ScaleFormula.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Metering).FirstOrDefault();
                                if (SectionFormula != null)
                                {
                                    if (SectionFormula.listFormulaDetails.Count >= MeasurementIndex)
                                    {
                                        // The list is sorted again for each access; both reads use
                                        // the same Sequence order, so index and next index refer
                                        // to neighbouring steps.
                                        FormulaDetail = SectionFormula.listFormulaDetails.OrderBy(seq => seq.Sequence).ToList()[MeasurementIndex - 1];
                                        #region//通知PLC当前完成计量的通道
                                        WeighingRecordModel modelWeighing = new WeighingRecordModel();
                                        // A step is last when no detail follows it, or when the
                                        // next detail by Sequence has a SetValue of 0. Example:
                                        // with three details, index 3 is last because Count is not
                                        // above 3, and index 2 is last only if the third detail's
                                        // SetValue is 0. Only the immediately following detail is
                                        // checked.
                                        if (SectionFormula.listFormulaDetails.Count > MeasurementIndex)
                                        {
                                            if (SectionFormula.listFormulaDetails.OrderBy(seq => seq.Sequence).ToList()[MeasurementIndex].SetValue == 0)
                                            {
                                                modelWeighing.isLastMeter = true;
                                            }
                                            else
                                            {
                                                modelWeighing.isLastMeter = false;
                                            }
                                        }
                                        else
                                        {
                                            modelWeighing.isLastMeter = true;
                                        }
                                        // ScaleNo holds the enum's integer value as text, not its
                                        // name.
                                        modelWeighing.ScaleNo = ((int)ScaleType).ToString();
                                        modelWeighing.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                                        modelWeighing.AreaNo = FormulaDetail.AreaNo + 1;
                                        modelWeighing.Batch = CurrentWorkOrder.CurrentBatch;
                                        modelWeighing.BucketNo = FormulaDetail.BarrelNo;
                                        modelWeighing.ChannelNo = FormulaDetail.ConduitNoSort;
                                        modelWeighing.MaterialNo = FormulaDetail.MaterialNo;
                                        modelWeighing.StepNo = SectionFormula.Section;
                                        // WeighingValue starts at 0 here; this method sets no
                                        // measured weight.
                                        modelWeighing.WeighingValue = 0;
                                        modelWeighing.MeasurementIndex = MeasurementIndex;
                                        modelWeighing.BucketGroupNo = FormulaDetail.BucketGroupNo;
                                        switch (ScaleType)
                                        {
                                            case ScaleType.HostScale:
                                                // On the last step the scale's real-time target is
                                                // cleared before the record is handed over;
                                                // otherwise it keeps the value set by the start
                                                // signal.
                                                if (modelWeighing.isLastMeter) { HostRealTimeValue.SetValue = 0; };
                                                // A null scale object skips the handover silently,
                                                // with no log entry.
                                                if (HostScale != null) HostScale.GetConduitWeighing(FormulaDetail.ConduitNoSort, modelWeighing);
                                                break;
                                            case ScaleType.DeputyScale:
                                                if (modelWeighing.isLastMeter) { DeputyRealTimeValue.SetValue = 0; };
                                                if (DeputyScale != null) DeputyScale.GetConduitWeighing(FormulaDetail.ConduitNoSort, modelWeighing);
                                                break;
                                            case ScaleType.LiquidScale:
                                                if (modelWeighing.isLastMeter) { LiquidRealTimeValue.SetValue = 0; };
                                                if (LiquidScale != null) LiquidScale.GetConduitWeighing(FormulaDetail.ConduitNoSort, modelWeighing);
                                                break;
                                        }
                                        #endregion
                                    }
                                    else
                                    {

                                    }
                                }
                                else
                                {

                                }
                            }
                            else
                            {

                            }
                            // The inner catch handles every error, so RunWorkerCompleted sees no
                            // error either way; Result marks only a normal finish.
                            args.Result = 0;
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SoftRun);
                        }
                    };
                    bw.RunWorkerCompleted += (send, args) =>
                    {
                        // Runs after DoWork ends, whether the work succeeded or its error was
                        // logged.
                        bw.Dispose();
                    };
                    bw.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.SoftRun);
            }
        }
        #endregion
    }
}
