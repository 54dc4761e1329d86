/*
 * Moves the current work order's auto-discharge scale formulas through their sections: the
 * discharge judge picks a step, records it in AutoScaleStep and flags the scales that have that
 * section. The completion check then waits until every such section of that step is
 * DischargeComplete before running the discharge-complete handshake. After the batch's discharge,
 * the next process step and possibly the next batch are started, and the discharge judge runs
 * again. A scale that still has sections in DownloadFormula can be told to start metering again.
 * Each method catches and logs its own exceptions, so a failure ends only that call.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using System;
using System.Collections;
using System.Linq;
using LogType = global::Common.Log.LogType;
using SystemEnum = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    /// <summary>
    /// 称量工位：按段排料、排料完成判断与下一段计量
    /// </summary>
    public class SP_ML_Machine : CustomTemplateEx
    {
        /// <summary>
        /// Nothing is added to the base construction; the settings go straight to CustomTemplateEx.
        /// </summary>
        public SP_ML_Machine(SystemSetting systemSetting)
            : base(systemSetting)
        {
        }

        /// <summary>
        /// 判断配方磅秤所有配方是否已完成，完成则执行下料
        /// </summary>
        protected void MeteringCompleteDischargeJudge()
        {
            try
            {
                int Step;
                // Discharge starts only when SingleDischargeJudge returns true; Step is the
                // section number it supplies.
                if (SingleDischargeJudge(out Step))
                {
                    // ScaleDischargeCompleteJudge checks the sections of this step.
                    AutoScaleStep = Step;
                    // A new list is made for each log entry rather than reusing the previous one.
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("配方计量完成，第{0}段开始排料", Step));
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    // AutoScaleStep is set before the flags are written, so a completion check
                    // made after this sees the new step.
                    MainSacleDischarge(Step);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 段排料：每个自动排料磅秤写入该段的排料旗标
        /// </summary>
        protected virtual void MainSacleDischarge(int Step)
        {
            try
            {
                // Manual-discharge formulas are skipped, so their scales never get a discharge
                // flag here.
                foreach (ScaleFormulaModel itemsft in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                {
                    // Only scales whose formula has a section numbered Step are flagged: if the
                    // host has sections 1 and 2 and the liquid scale only section 1, step 2 flags
                    // the host alone.
                    if (itemsft.listSectionFormulas != null && itemsft.listSectionFormulas.Any(sec => sec.Section == Step))
                    {
                        // A RubberScale formula matches no case and is passed over.
                        switch (itemsft.ScaleType)
                        {
                            case SystemEnum.ScaleType.HostScale:
                                HostScale.DischargeFlag(0);
                                break;
                            case SystemEnum.ScaleType.DeputyScale:
                                DeputyScale.DischargeFlag(0);
                                break;
                            case SystemEnum.ScaleType.LiquidScale:
                                LiquidScale.DischargeFlag(0);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 排料完成判断：当前段所有磅秤排料完成则执行排料完成交握
        /// </summary>
        protected virtual void ScaleDischargeCompleteJudge(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                // The handshake runs once no auto-discharge section of AutoScaleStep is left short
                // of DischargeComplete. With step 1, host done and deputy still Discharging it
                // waits; when the deputy finishes it runs. If no section has that number, it runs
                // at once.
                if (!CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge)
                    .Any(ft => ft.listSectionFormulas != null && ft.listSectionFormulas.Any(sms => sms.Section == AutoScaleStep && sms.sectionFormulaState != SystemEnum.SectionFormulaEnum.DischargeComplete)))
                {
                    arrLog = new ArrayList();
                    arrLog.Add("一段排料完成");
                    arrLog.Add("执行排料完成交握讯号");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    ADischargeCompleteRun();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 所有磅秤排料完成：下一工艺、下一批次，再做排料判断
        /// </summary>
        protected virtual void OnALLScaleDischargeComplete()
        {
            try
            {
                // True only when every section of every auto-discharge formula, whatever its step,
                // is DischargeComplete; with no such formulas it is true.
                bool BatchDischarge = !CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge)
                    .Any(ft => ft.listSectionFormulas != null && ft.listSectionFormulas.Any(sms => sms.sectionFormulaState != SystemEnum.SectionFormulaEnum.DischargeComplete));
                // The next mixer process step starts whether or not the whole batch has
                // discharged.
                OnMainDischargingCompleteNextProcess();
                // A next batch needs the whole batch discharged, FinishBatch above CurrentBatch (5
                // and 3 go on, 5 and 5 stop) and a queued order. The count is checked before
                // listWorkOrders[0] is read.
                if (BatchDischarge && CurrentWorkOrder.FinishBatch > CurrentWorkOrder.CurrentBatch && listWorkOrders.Count > 0)
                {
                    // The LED update and the new metering happen only when the batch formula
                    // update for the first queued line returns true.
                    if (OnUpdateCurrentBatchFormula(listWorkOrders[0].LineNo))
                    {
                        OnLed_ProBatchUpt();
                        BatchStartMetering();
                    }
                }
                // The discharge judge runs on every call, even with no new batch, so a step whose
                // metering is already complete can start discharging.
                MeteringCompleteDischargeJudge();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 磅秤排料完成后，该磅秤开始下一段计量
        /// </summary>
        protected void ScaleDischargeCompleteNextMetering(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                // Only the first auto-discharge formula of this scale type is used.
                ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType && ft.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge).FirstOrDefault();
                // Metering restarts only if at least one section of that formula is still in
                // DownloadFormula.
                if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null
                    && scaleFormulaModel.listSectionFormulas.Any(sms => sms.sectionFormulaState == SystemEnum.SectionFormulaEnum.DownloadFormula))
                {
                    arrLog = new ArrayList();
                    arrLog.Add("有待计量的段，执行写入计量旗标");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                    switch (ScaleType)
                    {
                        case SystemEnum.ScaleType.HostScale:
                            // Only the host branch sets Metering.
                            Metering = true;
                            // The host and deputy branches copy the formula's batch to their
                            // display values; the liquid branch does not.
                            HostRealTimeValue.CurrentBatch = scaleFormulaModel.CurrentBatch;
                            HostScale.MeasurementStart(1);
                            break;
                        case SystemEnum.ScaleType.DeputyScale:
                            DeputyRealTimeValue.CurrentBatch = scaleFormulaModel.CurrentBatch;
                            DeputyScale.MeasurementStart(1);
                            break;
                        case SystemEnum.ScaleType.LiquidScale:
                            LiquidScale.MeasurementStart(1);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }
    }
}
