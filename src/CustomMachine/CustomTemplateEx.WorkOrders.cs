/*
 * Loads work orders and their formula rows from the data layer into the shared listWorkOrders
 * list, and builds a tree for each order: scale formulas by formula type, then sections by section
 * and interval, then copied material detail rows. GetWorkOrderFormula clears and refills that list
 * and then calls GetWorkOrderProcess, which attaches each order's process steps sorted by SN with
 * messages in the current UI language. UpdateFormulaDetail later rebuilds the formula tree of one
 * order that is already in the list. OnSystemLanguageChange relabels the process messages and the
 * run button for a new language. OnUpdateWorkOrderState saves an order state on a background
 * worker and then raises WorkOrderChange, and most methods log exceptions instead of passing them
 * on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using AutoScale.Model;
using AutoScale.BLL.AWS;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Common;
using NetRsDevice;
using AutoScale.Model.XML;
using DriverServiceEx;
using MQTTClass;
using WorkOrderModel = Melvirix.AutoWeighingSystem.Business.CustomModel.WorkOrderModel;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {
        #region ILanguage interface implements.
        /// <summary>
        /// Dynamic language type change notify.
        /// </summary>
        /// <param name="LanguageCode">Language code like "en-US".</param>
        public virtual void OnSystemLanguageChange(string LanguageCode)
        {
            // Any exception here is logged and stops the rest of the method, so a failure partway
            // leaves some messages relabelled while the display and the run button keep the old
            // language.
            try
            {
                // The word-code group is looked up once. If the "ProcessConfigTable" group is
                // missing, no message text changes, but the process display, alarms and button
                // title are still refreshed.
                var wgmProcessConfigTable = Common.SystemManage.SystemClass.LoadDeviceXml.listWordCodeGroupModels
                    .Where(gName => gName.GroupName == "ProcessConfigTable").FirstOrDefault();
                // CurrentProcessWorkOrder and its listProcessConfigModels must be non-null;
                // otherwise the exception goes to the catch and ShowProcess and the button title
                // update are skipped.
                foreach (var processConfigModel in CurrentProcessWorkOrder.listProcessConfigModels)
                {
                    if (wgmProcessConfigTable != null)
                    {
                        // WordCode is a comma-separated list of control names. Each word-code
                        // entry whose ControlName is in that list and whose LanguageCode equals
                        // the new code adds its LanguageText, and the texts are joined with "/".
                        // For example, WordCode "A,B" with both entries in the requested language
                        // gives "textA/textB"; if nothing matches, the message becomes an empty
                        // string.
                        processConfigModel.ProcessMassage = string.Join("/", wgmProcessConfigTable.ListWordCodeModels
                        .Where(code => processConfigModel.WordCode.Split(',').Contains(code.ControlName) && code.LanguageCode == LanguageCode)
                        .Select(code => code.LanguageText));
                    }
                }

                //Change the work order language.
                WorkOrderModel itemWorkOrder = listWorkOrders
                    .Where(ln => ln.LineNo == CurrentProcessWorkOrder.LineNo).FirstOrDefault();
                // The entry in listWorkOrders is relabelled in its own loop so that it carries the
                // new text as well. Only the first order whose LineNo equals the current order's
                // LineNo is updated.
                if (itemWorkOrder != null && wgmProcessConfigTable != null)
                {
                    foreach (var itemProcessConfigModel in itemWorkOrder.listProcessConfigModels)
                    {
                        itemProcessConfigModel.ProcessMassage = string.Join("/", wgmProcessConfigTable.ListWordCodeModels
                        .Where(code => itemProcessConfigModel.WordCode.Split(',').Contains(code.ControlName) && code.LanguageCode == LanguageCode)
                        .Select(code => code.LanguageText));
                    }
                }

                // The redraw comes after both loops so that it shows the new message text.
                ShowProcess();
                AlarmNotify.AlarmChange();

                // The run button title is taken from application resources keyed by running state.
                // A state that is not listed leaves the title unchanged, and a missing resource
                // key makes FindResource throw, which the catch logs.
                switch (runningState)
                {
                    case SystemEnum.RunningState.IDLE:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0510").ToString();
                        break;
                    case SystemEnum.RunningState.Ready:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0511").ToString();
                        break;
                    case SystemEnum.RunningState.RUNNING:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0512").ToString();
                        break;
                    case SystemEnum.RunningState.Pause:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0513").ToString();
                        break;
                    case SystemEnum.RunningState.MANUAL:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0515").ToString();
                        break;
                    case SystemEnum.RunningState.Error:
                        RunButtonAttribute.TitleName = Application.Current.FindResource("W0514").ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
            }
        }
        #endregion

        #region Mixer auto process.
                
        //执行批次更改通知
        protected void OnWorkBatchChange()
        {
            // With no subscribers the notification does nothing.
            if (WorkBatchChange != null)
            {
                WorkBatchChange();
            }
        }

        /// <summary>
        /// 自动 手动 切换
        /// </summary>
        /// <param name="bAM"></param>
        public void AutoManual(bool bAM)
        {
            try
            {
                // The actual switch happens in Auto_Maunal. Its exceptions are logged under the
                // PLC type and are not passed to the caller.
                Auto_Maunal(bAM);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
            }
        }

        /// <summary>
        /// The base implementation ignores the barcode data, so a derived machine must override
        /// this to react to it.
        /// </summary>
        public virtual void ManualBarcode_DataReceived(string data)
        {

        }

        //获取指定的工单
        protected virtual void GetWorkOrderFormula(string[] strLineNo)
        {
            // Every failure in the load goes to the catch below and is logged, so callers get no
            // error signal apart from what ends up in listWorkOrders.
            try
            {
                // The list is cleared before the query runs. If the query returns nothing, or an
                // exception occurs, the earlier orders are gone and the list is empty or only
                // partly filled.
                listWorkOrders.Clear();
                //Get the formula detail for the need produce.
                DataSet dataset = b_WorkOrder.GetWorkOrderDetail(strLineNo);
                // Only the first table of the result is read.
                if (dataset != null && dataset.Tables.Count > 0)
                {
                    List<FormulaDetailModel> listFormuladetailModels = chFormulaDetailModel.ConvertToList(dataset.Tables[0]);
                    //Group by work order no and line no
                    var workOrderGroups = listFormuladetailModels.GroupBy(lw => new { lw.LineNo, lw.BU_Code, lw.WorkOrderNo, lw.Batch, lw.CurrentBatch, lw.StartBatch, lw.FormulaNo,lw.FormulaName });
                    WorkOrderModel itemWorkOrder;
                    ScaleFormulaModel itemScaleFormula;
                    SectionFormulaModel itemSectionFormula;
                    FormulaDetailModel itemFormulaDetail;
                    foreach (var itemFormulaDetails in workOrderGroups)
                    {
                        itemWorkOrder = new WorkOrderModel();
                        itemWorkOrder.listScaleFormulas = new List<ScaleFormulaModel>();
                        itemWorkOrder.BU_Code = itemFormulaDetails.Key.BU_Code;
                        itemWorkOrder.LineNo = itemFormulaDetails.Key.LineNo;
                        itemWorkOrder.WorkOrderNo = itemFormulaDetails.Key.WorkOrderNo;
                        itemWorkOrder.FormulaNo = itemFormulaDetails.Key.FormulaNo;
                        itemWorkOrder.FormulaName = itemFormulaDetails.Key.FormulaName;
                        itemWorkOrder.Batch = itemFormulaDetails.Key.Batch;
                        // At load time FinishBatch starts equal to Batch and isComplete is true.
                        // The three current-batch counters all start at the row's CurrentBatch.
                        itemWorkOrder.FinishBatch = itemFormulaDetails.Key.Batch;
                        itemWorkOrder.isComplete = true;
                        itemWorkOrder.CurrentBatch = itemFormulaDetails.Key.CurrentBatch;
                        itemWorkOrder.CurrentRubberBatch = itemFormulaDetails.Key.CurrentBatch;
                        itemWorkOrder.CurrentProcessBatch = itemFormulaDetails.Key.CurrentBatch;
                        itemWorkOrder.StartBatch = itemFormulaDetails.Key.StartBatch;
                        itemWorkOrder.FormulaNo = itemFormulaDetails.Key.FormulaNo;

                        //Group by formula type.
                        var formulaTypeGroups = itemFormulaDetails.ToList().GroupBy(ft => new { ft.FormulaType });
                        foreach (var itemFormulaTypes in formulaTypeGroups)
                        {
                            itemScaleFormula = new ScaleFormulaModel();
                            itemScaleFormula.FormulaType = itemFormulaTypes.Key.FormulaType;
                            // FormulaType "1" or "2" maps to AutoDischarge, and any other value
                            // maps to ManualDischarge.
                            itemScaleFormula.ScaleFormulaType = itemFormulaTypes.Key.FormulaType == "1" || itemFormulaTypes.Key.FormulaType == "2" ? SystemEnum.FormulaType.AutoDischarge : SystemEnum.FormulaType.ManualDischarge;
                            // The same FormulaType string also becomes the ScaleType number, so
                            // "3" gives ScaleType 3 with ManualDischarge. A non-numeric value
                            // makes int.Parse throw, which ends the load: only the orders already
                            // added stay in the list, and GetWorkOrderProcess is not called.
                            itemScaleFormula.ScaleType = (SystemEnum.ScaleType)int.Parse(itemFormulaTypes.Key.FormulaType);
                            itemScaleFormula.listSectionFormulas = new List<SectionFormulaModel>();
                            // Inside one formula type, each distinct Section and Interval pair
                            // becomes one SectionFormulaModel, and that section holds its detail
                            // rows.
                            var sectionGroups = itemFormulaTypes.ToList().GroupBy(se => new { se.Section, se.Interval });
                            foreach (var itemSections in sectionGroups)
                            {
                                itemSectionFormula = new SectionFormulaModel();
                                itemSectionFormula.Section = itemSections.Key.Section;
                                itemSectionFormula.Interval = itemSections.Key.Interval;
                                itemSectionFormula.listFormulaDetails = new List<FormulaDetailModel>();

                                foreach (var sourceFormulaDetail in itemSections.ToList())
                                {
                                    // Each row is copied into a new object so the tree does not
                                    // share instances with the converted list. Only the properties
                                    // assigned below are carried over, and the rest keep their
                                    // defaults.
                                    itemFormulaDetail = new FormulaDetailModel();
                                    itemFormulaDetail.MaterialNo = sourceFormulaDetail.MaterialNo;
                                    itemFormulaDetail.MaterialType = sourceFormulaDetail.MaterialType;
                                    itemFormulaDetail.SetValue = sourceFormulaDetail.SetValue;
                                    itemFormulaDetail.AreaNo = sourceFormulaDetail.AreaNo;
                                    itemFormulaDetail.BarrelNo = sourceFormulaDetail.BarrelNo;
                                    itemFormulaDetail.Batch = sourceFormulaDetail.Batch;
                                    itemFormulaDetail.ConduitNo = sourceFormulaDetail.ConduitNo;
                                    itemFormulaDetail.ConduitNoSort = sourceFormulaDetail.ConduitNoSort;
                                    itemFormulaDetail.CurrentBatch = sourceFormulaDetail.CurrentBatch;
                                    itemFormulaDetail.Drop = sourceFormulaDetail.Drop;
                                    itemFormulaDetail.FormulaType = sourceFormulaDetail.FormulaType;
                                    itemFormulaDetail.LineNo = sourceFormulaDetail.LineNo;
                                    itemFormulaDetail.OverproofDown = sourceFormulaDetail.OverproofDown;
                                    itemFormulaDetail.OverproofUp = sourceFormulaDetail.OverproofUp;
                                    itemFormulaDetail.Section = sourceFormulaDetail.Section;
                                    itemFormulaDetail.Speed = sourceFormulaDetail.Speed;
                                    itemFormulaDetail.StopValue = sourceFormulaDetail.StopValue;
                                    itemFormulaDetail.Inch = sourceFormulaDetail.Inch;
                                    itemFormulaDetail.WorkOrderNo = sourceFormulaDetail.WorkOrderNo;
                                    itemFormulaDetail.Sequence = sourceFormulaDetail.Sequence;
                                    itemFormulaDetail.BucketNo = sourceFormulaDetail.BucketNo;
                                    itemFormulaDetail.BucketGroupNo = sourceFormulaDetail.BucketGroupNo;

                                    itemSectionFormula.listFormulaDetails.Add(itemFormulaDetail);
                                }
                                itemScaleFormula.listSectionFormulas.Add(itemSectionFormula);
                            }

                            //Add to the work order model.
                            itemWorkOrder.listScaleFormulas.Add(itemScaleFormula);

                        }
                        // An order is added only after its whole formula tree is built. An
                        // exception in a later order therefore never leaves a half-built order in
                        // the list.
                        listWorkOrders.Add(itemWorkOrder);
                    }

                    //Get work order process.
                    GetWorkOrderProcess();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Machine);
            }
        }

        //获取更新车间字典工单配方明细
        private bool UpdateFormulaDetail(string strWorkOrderNO)
        {
            // Returns false when an exception is caught, or when the query returns rows but no
            // order in listWorkOrders has the given number. Otherwise it returns true.
            bool bOK;
            try
            {
                //Get the formula detail for the need produce.
                DataSet dataset = b_WorkOrder.GetUpdateFormulaDetail(strWorkOrderNO);
                if (dataset != null && dataset.Tables.Count > 0)
                {
                    List<FormulaDetailModel> listFormulaDetailModels = chFormulaDetailModel.ConvertToList(dataset.Tables[0]);
                    //Group by work order no and line no
                    var workOrderGroups = listFormulaDetailModels.GroupBy(lw => new { lw.LineNo, lw.WorkOrderNo, lw.Batch, lw.CurrentBatch });
                    WorkOrderModel itemWorkOrder;
                    ScaleFormulaModel itemScaleFormula;
                    SectionFormulaModel itemSectionFormula;
                    FormulaDetailModel itemFormulaDetail;
                    foreach (var itemFormulaDetails in workOrderGroups)
                    {
                        // The order is found by the parameter, not by the group key, so every
                        // group rewrites the same order. With two groups, the second replaces the
                        // tree built by the first.
                        itemWorkOrder = listWorkOrders.Where(wo => wo.WorkOrderNo == strWorkOrderNO).FirstOrDefault();
                        if (itemWorkOrder != null)
                        {
                            // Only the formula tree is replaced. Process steps, FormulaNo, the
                            // current-batch counters and completion flags of the existing order
                            // stay as they were.
                            itemWorkOrder.listScaleFormulas = new List<ScaleFormulaModel>();
                            itemWorkOrder.LineNo = itemFormulaDetails.Key.LineNo;
                            itemWorkOrder.WorkOrderNo = itemFormulaDetails.Key.WorkOrderNo;
                            itemWorkOrder.Batch = itemFormulaDetails.Key.Batch;
                            //Group by formula type.
                            var formulaTypeGroups = itemFormulaDetails.ToList().GroupBy(ft => new { ft.FormulaType });
                            foreach (var itemFormulaTypes in formulaTypeGroups)
                            {
                                itemScaleFormula = new ScaleFormulaModel();
                                itemScaleFormula.FormulaType = itemFormulaTypes.Key.FormulaType;
                                // This mapping differs from the one used when loading: FormulaType
                                // "0" gives ManualDischarge, and any other value gives
                                // AutoDischarge.
                                itemScaleFormula.ScaleFormulaType = itemFormulaTypes.Key.FormulaType == "0" ? SystemEnum.FormulaType.ManualDischarge : SystemEnum.FormulaType.AutoDischarge;
                                // A non-numeric FormulaType throws here. The catch returns false,
                                // and the order keeps whatever part of its new listScaleFormulas
                                // was already built.
                                itemScaleFormula.ScaleType = (SystemEnum.ScaleType)int.Parse(itemFormulaTypes.Key.FormulaType);
                                itemScaleFormula.listSectionFormulas = new List<SectionFormulaModel>();
                                var sectionGroups = itemFormulaTypes.ToList().GroupBy(se => new { se.Section, se.Interval });
                                foreach (var itemSections in sectionGroups)
                                {
                                    itemSectionFormula = new SectionFormulaModel();
                                    itemSectionFormula.Section = itemSections.Key.Section;
                                    itemSectionFormula.Interval = itemSections.Key.Interval;
                                    itemSectionFormula.listFormulaDetails = new List<FormulaDetailModel>();

                                    foreach (var sourceFormulaDetail in itemSections.ToList())
                                    {
                                        itemFormulaDetail = new FormulaDetailModel();
                                        itemFormulaDetail.MaterialNo = sourceFormulaDetail.MaterialNo;

                                        itemFormulaDetail.MaterialType = sourceFormulaDetail.MaterialType;
                                        itemFormulaDetail.SetValue = sourceFormulaDetail.SetValue;
                                        itemFormulaDetail.AreaNo = sourceFormulaDetail.AreaNo;
                                        itemFormulaDetail.BarrelNo = sourceFormulaDetail.BarrelNo;
                                        itemFormulaDetail.Batch = sourceFormulaDetail.Batch;
                                        itemFormulaDetail.ConduitNo = sourceFormulaDetail.ConduitNo;
                                        itemFormulaDetail.ConduitNoSort = sourceFormulaDetail.ConduitNoSort;
                                        itemFormulaDetail.CurrentBatch = sourceFormulaDetail.CurrentBatch;
                                        itemFormulaDetail.Drop = sourceFormulaDetail.Drop;
                                        itemFormulaDetail.FormulaType = sourceFormulaDetail.FormulaType;
                                        itemFormulaDetail.LineNo = sourceFormulaDetail.LineNo;
                                        itemFormulaDetail.OverproofDown = sourceFormulaDetail.OverproofDown;
                                        itemFormulaDetail.OverproofUp = sourceFormulaDetail.OverproofUp;
                                        itemFormulaDetail.Section = sourceFormulaDetail.Section;
                                        itemFormulaDetail.Speed = sourceFormulaDetail.Speed;
                                        itemFormulaDetail.StopValue = sourceFormulaDetail.StopValue;
                                        itemFormulaDetail.Inch = sourceFormulaDetail.Inch;
                                        itemFormulaDetail.WorkOrderNo = sourceFormulaDetail.WorkOrderNo;
                                        itemFormulaDetail.Sequence = sourceFormulaDetail.Sequence;
                                        itemFormulaDetail.BucketNo = sourceFormulaDetail.BucketNo;
                                        itemFormulaDetail.BucketGroupNo = sourceFormulaDetail.BucketGroupNo;
                                        itemSectionFormula.listFormulaDetails.Add(itemFormulaDetail);
                                    }
                                    itemScaleFormula.listSectionFormulas.Add(itemSectionFormula);
                                }
                                itemWorkOrder.listScaleFormulas.Add(itemScaleFormula);
                            }
                        }
                        else
                        {
                            // This returns false at once. Changes made by earlier groups stay in
                            // place, and the first group returns before anything is touched.
                            return false;
                        }       
                    }
                }
                // This is also reached when the query returns nothing, so true does not mean any
                // order was changed.
                bOK = true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
                bOK = false;
            }
            return bOK;
        }

        //获取当前活动的工单
        protected virtual void GetWorkOrderProcess()
        {
            // Errors are logged under the Machine type. Orders already processed keep their new
            // steps, and the rest keep their earlier lists.
            try
            {
                //Get all work orders process. WorkOrderNo index.
                if (listWorkOrders.Count > 0)
                {
                    // All steps for every order in the list come from one query. Nothing is
                    // queried when the list is empty.
                    DataSet dataset = b_Process.GetWorkOrderMixerProcess(listWorkOrders.Select(wop => wop.WorkOrderNo).ToArray());
                    if (dataset != null && dataset.Tables.Count > 0)
                    {
                        List<ProcessConfigModel> listProcessConfigModels = chProcessConfigModel.ConvertToList(dataset.Tables[0]);
                        // Step rows are grouped by WorkOrderNo and matched against every order in
                        // the list. Each matching order, including duplicates with the same
                        // number, gets its own new list of copied steps.
                        var item = listProcessConfigModels.GroupBy(lw => new { lw.WorkOrderNo });
                        ProcessConfigModel processConfig;
                        var wordCode = Common.SystemManage.SystemClass.LoadDeviceXml.listWordCodeGroupModels
                                .Where(gName => gName.GroupName == "ProcessConfigTable").FirstOrDefault();
                        foreach (var itemProcess in item)
                        {
                            foreach (var itemWorkOrder in listWorkOrders)
                            {
                                if (itemProcess.Key.WorkOrderNo == itemWorkOrder.WorkOrderNo)
                                {
                                    // An order's existing steps are replaced only when the query
                                    // returned steps for it. An order without rows keeps its
                                    // earlier list, which is unset for orders just built by
                                    // GetWorkOrderFormula.
                                    itemWorkOrder.listProcessConfigModels = new List<ProcessConfigModel>();
                                    // Steps are ordered by ascending SN, so the step sequence does
                                    // not depend on the row order of the query.
                                    foreach (var sourceProcessConfig in itemProcess.ToList().OrderBy(sn => sn.SN).ToList())
                                    {
                                        processConfig = new ProcessConfigModel();
                                        processConfig.WorkOrderNo = itemWorkOrder.WorkOrderNo;
                                        processConfig.Condition = sourceProcessConfig.Condition;
                                        processConfig.ConfigCode = sourceProcessConfig.ConfigCode;
                                        processConfig.DownTime = sourceProcessConfig.DownTime;
                                        processConfig.MixingTime = sourceProcessConfig.MixingTime;
                                        processConfig.Pressure = sourceProcessConfig.Pressure;
                                        processConfig.ProcessMassage = sourceProcessConfig.ProcessMassage;
                                        processConfig.SN = sourceProcessConfig.SN;
                                        processConfig.Speed = sourceProcessConfig.Speed;
                                        processConfig.StepNo = sourceProcessConfig.StepNo;
                                        processConfig.Temperature = sourceProcessConfig.Temperature;
                                        processConfig.TippingBucketTime = sourceProcessConfig.TippingBucketTime;
                                        processConfig.Type = sourceProcessConfig.Type;
                                        // The numeric Type is cast straight to the enum, so a
                                        // value with no named member is kept as a plain number.
                                        processConfig.ProcessType = (SystemEnum.ProcessTypeEnum)sourceProcessConfig.Type;
                                        processConfig.UpTime = sourceProcessConfig.UpTime;

                                        if (wordCode != null)
                                        {
                                            // Here the language is the current thread's UI culture
                                            // name, for example "en-US", compared with
                                            // LanguageCode; OnSystemLanguageChange uses the code
                                            // it is passed instead. Without the word-code group,
                                            // the message from the database is kept.
                                            processConfig.ProcessMassage = string.Join("/", wordCode.ListWordCodeModels
                                            .Where(code => sourceProcessConfig.WordCode.Split(',').Contains(code.ControlName) && code.LanguageCode == Thread.CurrentThread.CurrentUICulture.Name)
                                            .Select(code => code.LanguageText));
                                        }

                                        // WordCode is stored so that OnSystemLanguageChange can
                                        // rebuild the message in another language later.
                                        processConfig.WordCode = sourceProcessConfig.WordCode;

                                        itemWorkOrder.listProcessConfigModels.Add(processConfig);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Machine);
            }
        }

        //执行工单状态更改通知
        protected void ExcuteWorkOrderChange(string strWorkOrderNo, int OrderState)
        {
            // With no subscribers the notification does nothing.
            if (WorkOrderChange != null)
            {
                WorkOrderChange(strWorkOrderNo, OrderState);
            }
        }

        /// <summary>
        /// 执行时候，更新数据并发通知
        /// </summary>
        /// <param name="workOrderModel"></param>
        protected void OnUpdateWorkOrderState(AutoScale.Model.WorkOrderModel workOrderModel)
        {
            try
            {
                // The database update runs on a worker thread so the caller is not blocked while
                // the state is saved.
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    // Exceptions in the update are logged inside DoWork. The completed handler
                    // therefore still runs, and the change notification is raised even when saving
                    // failed.
                    backgroundWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            //Update work order state.
                            b_WorkOrder.UpdateWorkOrderState(workOrderModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Machine);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += (send, args) =>
                    {
                        // RunWorkerCompleted runs on the synchronization context that was current
                        // when RunWorkerAsync was called, which is the WPF UI thread if this was
                        // called from it. OrderState must have a value, because .Value on null
                        // throws in this handler, outside the method's try block.
                        ExcuteWorkOrderChange(workOrderModel.WorkOrderNo, workOrderModel.OrderState.Value);
                        backgroundWorker.Dispose();
                    };
                    // The call returns at once. The outer catch only covers setting up and
                    // starting the worker, not the update or the notification.
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
            }
        }
        #endregion
    }


}
