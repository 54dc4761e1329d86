/*
 * Handles the database calls, start control and mixer process steps of the CustomTemplateEx
 * control. The writes (weighing, recheck, real-time and rubber records, alarms, rubber barcodes,
 * work-order completion, work-order reset) and the reads (bin quantities, material stock) each
 * start a BackgroundWorker. Its DoWork calls one business object and logs its own exceptions, so
 * callers return at once and no failure reaches them. Read results land in the shared objects
 * HostRealTimeValue, DeputyRealTimeValue, LiquidRealTimeValue and MaterialStockNotify. Starting
 * reloads listWorkOrders before PCReady(true) is called. A process step runs in a fixed order:
 * UpdateCurrentProcessStep marks the next step Running, OnMixerProcessRun logs it, and
 * OnMixerProcessRunComplete dispatches on its ProcessType.
 */
using AutoScale.Model;
using AutoScale.Model.AWS;
using Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using LogType = Common.Log.LogType;
using WorkOrderModel = Melvirix.AutoWeighingSystem.Business.CustomModel.WorkOrderModel;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {
        /// <summary>
        /// Asks b_WorkOrder to reset work-order state, passing a freshly built WorkOrderModel with
        /// no values set, then switches the work order display by calling ExcuteWorkOrderChange
        /// with an empty number and zero.
        /// </summary>
        protected void UpdateWorkOrderResetState()
        {
            try
            {
                // The DoWork delegate runs on a thread-pool thread. Because the worker is started
                // from the control, RunWorkerCompleted is raised back on the UI dispatcher, so
                // code placed there may touch UI-bound objects. The outer try only covers building
                // and starting the worker, not the work itself.
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            b_WorkOrder.UpdateWorkOrderResetState(new WorkOrderModel());
                        }
                        catch (Exception ex)
                        {
                            // Catching here means the worker never ends with an error, so the
                            // completed handler below always runs as if the reset succeeded.
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        // Runs whether or not the database reset threw, because DoWork swallows
                        // its exception; the reset is therefore not a precondition that this code
                        // checks.
                        ExcuteWorkOrderChange("", 0);
                        backgroundWorker.Dispose();
                    };
                    // Returns at once; the reset and the order change happen later, so code after
                    // a call to this method cannot assume either has finished.
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Saves a batch of weighing records through b_WeighingRecord on a background thread. An
        /// empty list starts no worker at all. A null list throws at the Count check, and the outer
        /// catch logs that as an error log rather than a database log.
        /// </summary>
        protected void AddWeighingRecord(List<WeighingRecordModel> listWeighingRecordModels)
        {
            try
            {
                // The same list object is read later by the worker thread, so a caller that
                // changes the list after this returns changes what gets saved.
                if (listWeighingRecordModels.Count > 0)
                {
                    using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                    {
                        backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                        {
                            try
                            {
                                b_WeighingRecord.AddWeighingRecord(listWeighingRecordModels);
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                            }
                        };
                        backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                        {
                            backgroundWorker.Dispose();
                        };
                        backgroundWorker.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Same pattern as AddWeighingRecord, but for recheck records: nothing runs for an empty
        /// list, and a database failure is only written to the database log.
        /// </summary>
        private void AddWeighingRecheckRecord(List<WeighingRecheckRecordModel> listWeighingRecheckRecordModels)
        {
            try
            {
                if (listWeighingRecheckRecordModels.Count > 0)
                {
                    using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                    {
                        backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                        {
                            try
                            {
                                b_WeighingRecord.AddWeighingRecheckRecord(listWeighingRecheckRecordModels);
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                            }
                        };
                        backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                        {
                            backgroundWorker.Dispose();
                        };
                        backgroundWorker.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Saves one real-time weighing value, then on the UI thread switches off the previous
        /// measurement when this one is not the last meter, and finally refreshes the stock slots
        /// through GetMaterialStock.
        /// </summary>
        protected void AddWeighingRealTimeValue(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            b_WeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        // For the last meter no measurement is switched off; only the stock
                        // refresh below runs.
                        if (!weighingRecordModel.isLastMeter)
                        {
                            try
                            {
                                // ScaleNo is stored as text and converted by number, so "1"
                                // becomes (ScaleType)1. A non-numeric ScaleNo throws here, and
                                // this inner catch keeps that failure from skipping the stock
                                // refresh that follows.
                                oldMeasurementOFF((ScaleType)int.Parse(weighingRecordModel.ScaleNo), weighingRecordModel.MeasurementIndex);
                            }
                            catch (Exception ex)
                            {
                                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
                            }
                        }
                        // Placed in the completed handler so the stock query starts only after the
                        // insert call has returned on the worker thread. GetMaterialStock starts a
                        // second worker of its own.
                        GetMaterialStock();
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Saves a rubber real-time weighing record, but only when four checks pass in turn: the
        /// model is not null, its rubberCheckModel is not null, BuckleWeight is set, and Barcode is
        /// not the empty string. If any check fails, the method returns without starting a worker
        /// and without logging.
        /// </summary>
        protected void AddRubberWeighingRealTimeValue(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                if (weighingRecordModel != null)
                {
                    if (weighingRecordModel.rubberCheckModel != null)
                    {
                        if (weighingRecordModel.rubberCheckModel.BuckleWeight)//扣重
                        {
                            // The comparison is only against "", so any other value, including one
                            // made of spaces, goes on to be saved.
                            if (weighingRecordModel.Barcode != "")
                            {
                                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                                {
                                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                                    {
                                        try
                                        {
                                            b_WeighingRecord.AddRubberRealTimeWeighingRecord(weighingRecordModel);
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                                        }
                                    };
                                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                                    {
                                        backgroundWorker.Dispose();
                                    };
                                    backgroundWorker.RunWorkerAsync();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Stores an alarm through b_MainForm in the background. Unlike the other writers in this
        /// file, a failure to build or start the worker is also written to the database log, not to
        /// the error log.
        /// </summary>
        private void AddMachineAlarm(AlarmModel AlarmModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            b_MainForm.AddAlarmMsg(AlarmModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
            }
        }

        /// <summary>
        /// Stores the rubber barcode carried by the model through b_WeighingRecord. No field of the
        /// model is checked first; whatever AddRubberBarcode does with empty values decides the
        /// outcome.
        /// </summary>
        protected void AddRubberValue(WeighingRecordModel weighingRecordModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            b_WeighingRecord.AddRubberBarcode(weighingRecordModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Saves a work-order completion model in the background. Nothing here waits for it, and a
        /// failure shows up only in the database log.
        /// </summary>
        protected void AddWorkOrderCompletion(WorkOrderCompletionModel workOrderCompletionModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            b_WeighingRecord.AddWorkOrderCompletion(workOrderCompletionModel);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Loads the bin quantity and the bin barcode for one bucket and writes them to the
        /// real-time value object of the given scale. Only HostScale, DeputyScale and LiquidScale
        /// are handled; any other scale type reads the data but changes nothing.
        /// </summary>
        private void GetMaterialQty(ScaleType ScaleType, BucketsModel bucketsModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // The result must hold two tables: table 0 with a MaterialQty column
                            // and table 1 with a Barcode column. Only the first row of each is
                            // used.
                            DataSet ds = b_MaterialAndTanks.GetMaterialQty(bucketsModel);
                            // A null result, or one with fewer than two tables, skips to the else
                            // branch and blanks both fields of the chosen scale.
                            if (ds != null && ds.Tables.Count > 1)
                            {
                                //实时料仓余量
                                switch (ScaleType)
                                {
                                    case ScaleType.HostScale:
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            HostRealTimeValue.MaterialWeight = Math.Floor(Convert.ToDouble(ds.Tables[0].Rows[0]["MaterialQty"].ToString())).ToString();
                                        }
                                        else
                                        {
                                            // An empty quantity table blanks the weight but still
                                            // lets the barcode below be read from table 1.
                                            HostRealTimeValue.MaterialWeight = "";
                                        }
                                        // The barcode is taken independently of the weight, so one
                                        // of the two may be blank while the other is filled.
                                        if (ds.Tables[1].Rows.Count > 0)
                                        {
                                            //实时物料料仓条码
                                            HostRealTimeValue.MaterialBarcode = ds.Tables[1].Rows[0]["Barcode"].ToString();
                                        }
                                        else
                                        {
                                            HostRealTimeValue.MaterialBarcode = "";
                                        }
                                        break;
                                    case ScaleType.DeputyScale:
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            DeputyRealTimeValue.MaterialWeight = Math.Floor(Convert.ToDouble(ds.Tables[0].Rows[0]["MaterialQty"].ToString())).ToString();
                                        }
                                        else
                                        {
                                            DeputyRealTimeValue.MaterialWeight = "";
                                        }
                                        if (ds.Tables[1].Rows.Count > 0)
                                        {
                                            //实时物料料仓条码
                                            DeputyRealTimeValue.MaterialBarcode = ds.Tables[1].Rows[0]["Barcode"].ToString();
                                        }
                                        else
                                        {
                                            DeputyRealTimeValue.MaterialBarcode = "";
                                        }
                                        break;
                                    case ScaleType.LiquidScale:
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            LiquidRealTimeValue.MaterialWeight = Math.Floor(Convert.ToDouble(ds.Tables[0].Rows[0]["MaterialQty"].ToString())).ToString();
                                        }
                                        else
                                        {
                                            LiquidRealTimeValue.MaterialWeight = "";
                                        }
                                        if (ds.Tables[1].Rows.Count > 0)
                                        {
                                            //实时物料料仓条码
                                            LiquidRealTimeValue.MaterialBarcode = ds.Tables[1].Rows[0]["Barcode"].ToString();
                                        }
                                        else
                                        {
                                            LiquidRealTimeValue.MaterialBarcode = "";
                                        }
                                        break;
                                }

                            }
                            else
                            {
                                //实时料仓余量
                                switch (ScaleType)
                                {
                                    // Reached when the query gave no usable tables; the selected
                                    // scale shows neither a weight nor a barcode.
                                    case ScaleType.HostScale:
                                        HostRealTimeValue.MaterialWeight = "";
                                        //实时物料料仓条码
                                        HostRealTimeValue.MaterialBarcode = "";
                                        break;
                                    case ScaleType.DeputyScale:

                                        DeputyRealTimeValue.MaterialWeight = "";
                                        //实时物料料仓条码
                                        DeputyRealTimeValue.MaterialBarcode = "";
                                        break;
                                    case ScaleType.LiquidScale:
                                        LiquidRealTimeValue.MaterialWeight = "";
                                        //实时物料料仓条码
                                        LiquidRealTimeValue.MaterialBarcode = "";
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Runs the same GetMaterialQty query as GetMaterialQty but fills only oldMaterialWeight on
        /// the chosen scale's real-time value, with the same rounding down. The barcode table is
        /// never read.
        /// </summary>
        private void GetOldMaterialQty(ScaleType ScaleType, BucketsModel bucketsModel)
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            DataSet ds = b_MaterialAndTanks.GetMaterialQty(bucketsModel);
                            // Needs just one table, unlike GetMaterialQty, which needs two; a
                            // result holding only the quantity table is enough here.
                            if (ds != null && ds.Tables.Count > 0)
                            {
                                //实时料仓余量
                                switch (ScaleType)
                                {
                                    case ScaleType.HostScale:
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            // Floor of the first MaterialQty, e.g. "50.9" becomes
                                            // "50"; a value that will not parse is logged and the
                                            // previous oldMaterialWeight stays in place.
                                            HostRealTimeValue.oldMaterialWeight = Math.Floor(Convert.ToDouble(ds.Tables[0].Rows[0]["MaterialQty"].ToString())).ToString();
                                        }
                                        else
                                        {
                                            HostRealTimeValue.oldMaterialWeight = "";
                                        }
                                        break;
                                    case ScaleType.DeputyScale:
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            DeputyRealTimeValue.oldMaterialWeight = Math.Floor(Convert.ToDouble(ds.Tables[0].Rows[0]["MaterialQty"].ToString())).ToString();
                                        }
                                        else
                                        {
                                            DeputyRealTimeValue.oldMaterialWeight = "";
                                        }
                                        break;
                                    case ScaleType.LiquidScale:
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            LiquidRealTimeValue.oldMaterialWeight = Math.Floor(Convert.ToDouble(ds.Tables[0].Rows[0]["MaterialQty"].ToString())).ToString();
                                        }
                                        else
                                        {
                                            LiquidRealTimeValue.oldMaterialWeight = "";
                                        }
                                        break;
                                }

                            }
                            else
                            {
                                //实时料仓余量
                                switch (ScaleType)
                                {
                                    case ScaleType.HostScale:
                                        // With no tables in the result, the old weight of this
                                        // scale is blanked.
                                        HostRealTimeValue.oldMaterialWeight = "";

                                        break;
                                    case ScaleType.DeputyScale:
                                        DeputyRealTimeValue.oldMaterialWeight = "";
                                        break;
                                    case ScaleType.LiquidScale:
                                        LiquidRealTimeValue.oldMaterialWeight = "";
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// 获取物料库存余量
        /// </summary>
        public void GetMaterialStock()
        {
            // Reloads the stock for up to three buckets into MaterialStockNotify on a worker
            // thread; GetMaterialStock is also called from AddWeighingRealTimeValue after each
            // real-time save.
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            // Dispose is called on the shared MaterialStockNotify object before
                            // any row is read, and before the query has returned.
                            MaterialStockNotify.Dispose();
                            // A null result, or one with no tables, throws on the next line and is
                            // logged as a database error.
                            DataSet ds = b_MaterialAndTanks.GetMaterialStock();
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                // The row index picks the slot: rows 0, 1 and 2 fill slots 1, 2
                                // and 3. Rows after the third are read by the loop but match no
                                // case. With fewer than three rows, the remaining slots are not
                                // written.
                                switch (i)
                                {
                                    case 0:
                                        MaterialStockNotify.BucketNo1 = ds.Tables[0].Rows[i]["BucketNo"].ToString();
                                        // Parsing and printing again brings stock text into one
                                        // number format, e.g. "12.50" becomes "12.5". Parsing uses
                                        // the current culture, and a value that does not parse
                                        // stops the loop, so the later slots are not filled.
                                        MaterialStockNotify.MaterialStock1 = double.Parse(ds.Tables[0].Rows[i]["MaterialStock"].ToString()).ToString();
                                        break;
                                    case 1:
                                        MaterialStockNotify.BucketNo2 = ds.Tables[0].Rows[i]["BucketNo"].ToString();
                                        MaterialStockNotify.MaterialStock2 = double.Parse(ds.Tables[0].Rows[i]["MaterialStock"].ToString()).ToString();
                                        break;
                                    case 2:
                                        MaterialStockNotify.BucketNo3 = ds.Tables[0].Rows[i]["BucketNo"].ToString();
                                        MaterialStockNotify.MaterialStock3 = double.Parse(ds.Tables[0].Rows[i]["MaterialStock"].ToString()).ToString();
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.数据库日志);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        #region 胶料控制

        /// <summary>
        /// Start request that can be called from code, returning whether a run was prepared. It
        /// writes a start entry to the readme log and refuses to start while the stress-shortage
        /// alarm is raised. It then reloads the work orders for strLineNo and calls PCReady(true)
        /// only if at least one order is present.
        /// </summary>
        public bool PCReadRun()
        {
            try
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("点击启动按钮");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.系统应用);
                //自动换料机报警
                if (AlarmNotify.StressShortage)
                {
                    return false;
                }
                // Clearing first means the count below reflects only what GetWorkOrder has just
                // added, not orders left from an earlier run.
                listWorkOrders.Clear();
                GetWorkOrder(strLineNo);
                // With no work orders the method returns false without calling PCReady; any
                // exception also yields false.
                if (listWorkOrders.Count > 0)
                {
                    PCReady(true);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
                return false;
            }
        }

        /// <summary>
        /// Empty hook for the idle state; the base class does nothing here, and a derived machine
        /// overrides it to add its own idle handling.
        /// </summary>
        public virtual void PCMixerIDEL()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Empty hook for the ready state; any behaviour must come from an override.
        /// </summary>
        public virtual void PCMixerReady()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// Empty hook for the running state; any behaviour must come from an override.
        /// </summary>
        public virtual void PCMixerRuning()
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// The start button acts as a toggle driven by runningState. From IDLE it tries to prepare
        /// a run, from Ready it resets PC control, from RUNNING it pauses, and from Pause it
        /// resumes. MANUAL and Error ignore the click.
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                switch (runningState)
                {
                    case SystemEnum.RunningState.IDLE:
                        //自动换料机报警
                        if (AlarmNotify.StressShortage)
                        {
                            return;
                        }
                        // Unlike PCReadRun, the button also needs a subscribed LicenseEvent that
                        // returns true. With no subscriber or a false answer, nothing is loaded,
                        // and no readme log entry is written on this path.
                        if (LicenseEvent != null)
                        {
                            if (LicenseEvent(null))
                            {
                                listWorkOrders.Clear();
                                GetWorkOrder(strLineNo);
                                if (listWorkOrders.Count > 0)
                                {
                                    PCReady(true);
                                }
                            }
                        }
                        break;
                    case SystemEnum.RunningState.Ready:
                        // Pressing start again while ready calls PCControlReset(true), so the same
                        // button also undoes a prepared run.
                        PCControlReset(true);
                        break;
                    case SystemEnum.RunningState.RUNNING:
                        // Pause(true) pauses the running state and Pause(false) below resumes it,
                        // so one button both pauses and resumes.
                        Pause(true);
                        break;
                    case SystemEnum.RunningState.Pause:
                        Pause(false);
                        break;
                    case SystemEnum.RunningState.MANUAL:
                        break;

                    case SystemEnum.RunningState.Error:

                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        #endregion 胶料控制

        #region 工艺排料

        /// <summary>
        /// 当前工艺开始
        /// </summary>
        protected void OnMixerProcessRun()
        {
            try
            {
                // Nothing more happens unless a step in Default state was found and marked
                // Running; when all steps are used up, the method returns quietly.
                if (UpdateCurrentProcessStep())
                {
                    arrLog = new System.Collections.ArrayList();
                    // The log entry uses the batch number of CurrentProcessWorkOrder at the moment
                    // the step starts, written to the "process" readme log.
                    arrLog.Add(string.Format("当前工艺开始，工艺批次{0}", CurrentProcessWorkOrder.CurrentBatch));
                    Log.GetIns().WriteReadmeLog(arrLog, LogType.系统应用, "process");

                    // By now CurrentProcessConfig holds the step just chosen, and the dispatch
                    // that follows depends on its ProcessType.
                    OnMixerProcessRunComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// 当前工艺执行完成
        /// </summary>
        private void OnMixerProcessRunComplete()
        {
            try
            {
                // Dispatches on the type of the step that UpdateCurrentProcessStep has just
                // copied, so the two methods must be called in that order.
                switch (MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType)
                {
                    // A Default step is marked Running but does nothing further here, so nothing
                    // in this method moves on to the next step.
                    case ProcessTypeEnum.Default:
                        break;

                    // Rubber discharge steps log their start and then hand over to
                    // OnDischargingRubberProcessRunComplete.
                    case ProcessTypeEnum.DischargingRubber:
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("胶料工艺执行中，开始执行胶料排料动作");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.系统应用, "process");
                        OnDischargingRubberProcessRunComplete();

                        break;

                    // The main and float discharge types share one handler,
                    // OnDischargingMainProcessRunComplete, after the same kind of log entry.
                    case ProcessTypeEnum.Discharging_Main:
                    case ProcessTypeEnum.Discharging_Float:
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add("主磅工艺执行中，开始执行主磅排料动作");
                        Log.GetIns().WriteReadmeLog(arrLog, LogType.系统应用, "process");
                        OnDischargingMainProcessRunComplete();

                        break;
                    // These mixing and ram steps get no special action here and go straight to
                    // OnUpdateProcessStateAndNextProcess. A ProcessType not listed in this switch
                    // falls through and does nothing.
                    case ProcessTypeEnum.Plastication:
                    case ProcessTypeEnum.Mixing:
                    case ProcessTypeEnum.TurningOverAndMixing:
                    case ProcessTypeEnum.CleanUp:
                    case ProcessTypeEnum.TopRamUp:
                    case ProcessTypeEnum.TopRamFloat:
                    case ProcessTypeEnum.Discharge:
                        OnUpdateProcessStateAndNextProcess();
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        /// <summary>
        /// 更新当前流程进行状态
        /// </summary>

        protected virtual bool UpdateCurrentProcessStep()
        {
            // Holds the result: true only when a waiting step has been found and copied; every
            // other path, including an exception, leaves it false.
            bool stepFound = false;
            try
            {
                ProcessConfigModel processConfigModel;
                // A null or empty step list counts as having no step to run, but ShowProcess below
                // still refreshes the display.
                if (CurrentProcessWorkOrder.listProcessConfigModels != null && CurrentProcessWorkOrder.listProcessConfigModels.Count > 0)
                {
                    //从工艺当前批次状态中取得一个未执行的工序
                    processConfigModel = CurrentProcessWorkOrder.listProcessConfigModels.OrderBy(sn => sn.SN).Where(ps => ps.ProcessStepState == SystemEnum.ProcessStepStateEnum.Default).FirstOrDefault();
                    // Picks the waiting step with the lowest SN. OrderBy keeps list order among
                    // equal SNs, so duplicates are taken first to last. Example: SN 1 Done, SN 2
                    // and SN 3 Default gives step 2.
                    if (processConfigModel != null)
                    {
                        //设置工序状态=执行中
                        processConfigModel.ProcessStepState = SystemEnum.ProcessStepStateEnum.Running;

                        //当前流程配置
                        MixerRealTimeValueNotify.CurrentProcessConfig.ProcessType = processConfigModel.ProcessType;
                        MixerRealTimeValueNotify.CurrentProcessConfig.Condition = processConfigModel.Condition;
                        MixerRealTimeValueNotify.CurrentProcessConfig.ConfigCode = processConfigModel.ConfigCode;
                        MixerRealTimeValueNotify.CurrentProcessConfig.DownTime = processConfigModel.DownTime;
                        MixerRealTimeValueNotify.CurrentProcessConfig.MixingTime = processConfigModel.MixingTime;
                        MixerRealTimeValueNotify.CurrentProcessConfig.Pressure = processConfigModel.Pressure;
                        // ProcessExecute is not copied from the step; it is always set to
                        // ProcessContinue for a newly started step.
                        MixerRealTimeValueNotify.CurrentProcessConfig.ProcessExecute = Common.SystemManage.SystemEnum.ProcessExecute.ProcessContinue;
                        MixerRealTimeValueNotify.CurrentProcessConfig.ProcessMassage = processConfigModel.ProcessMassage;
                        // Copied after the state change above, so the current config shows Running
                        // rather than Default.
                        MixerRealTimeValueNotify.CurrentProcessConfig.ProcessStepState = processConfigModel.ProcessStepState;
                        MixerRealTimeValueNotify.CurrentProcessConfig.SN = processConfigModel.SN;
                        MixerRealTimeValueNotify.CurrentProcessConfig.Speed = processConfigModel.Speed;
                        MixerRealTimeValueNotify.CurrentProcessConfig.StepNo = processConfigModel.StepNo;
                        MixerRealTimeValueNotify.CurrentProcessConfig.Temperature = processConfigModel.Temperature;
                        MixerRealTimeValueNotify.CurrentProcessConfig.TippingBucketTime = processConfigModel.TippingBucketTime;
                        MixerRealTimeValueNotify.CurrentProcessConfig.Type = processConfigModel.Type;
                        MixerRealTimeValueNotify.CurrentProcessConfig.UpTime = processConfigModel.UpTime;
                        MixerRealTimeValueNotify.CurrentProcessConfig.WorkOrderNo = processConfigModel.WorkOrderNo;
                        // The copied step keeps its Running state in the list, so the next call
                        // skips it and moves on to the next waiting SN.
                        stepFound = true;
                    }
                    else
                    {
                        stepFound = false;
                    }
                }
                else
                {
                    stepFound = false;
                }
                // Always runs when no exception was thrown, so the three display slots follow the
                // new Running step or are emptied when none is left.
                ShowProcess();//刷新工艺排料UI
            }
            catch (Exception ex)
            {
                // An exception can leave a step already marked Running while the caller is told
                // that no step was found.
                stepFound = false;
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
            return stepFound;
        }

        /// <summary>
        /// 全局工艺刷新显示UI
        /// </summary>
        protected void ShowProcess()
        {
            try
            {
                // The local slots and the copies on MixerRealTimeValueNotify are disposed together
                // and then written with the same values, so the control and the notify object show
                // the same three steps.
                TopProcessConfig.Dispose();
                CenterProcessConfig.Dispose();
                BottomProcessConfig.Dispose();
                MixerRealTimeValueNotify.TopProcessConfig.Dispose();
                MixerRealTimeValueNotify.CenterProcessConfig.Dispose();
                MixerRealTimeValueNotify.BottomProcessConfig.Dispose();
                // With no step list, the disposed slots are left as they are, with no values
                // written into them.
                if (CurrentProcessWorkOrder.listProcessConfigModels != null && CurrentProcessWorkOrder.listProcessConfigModels.Count > 0)
                {
                    // The counter chooses the slot: 1 for Top, 2 for Center, 3 for Bottom.
                    int i = 1;
                    // Steps in Default or in Running are shown in list order, not
                    // sorted by SN. Example: with SN 1 to 5, where step 1 has left both states and
                    // step 2 is running, the slots show 2, 3 and 4, and step 5 is not shown. With
                    // fewer than three such steps, the later slots stay cleared.
                    foreach (var model in CurrentProcessWorkOrder.listProcessConfigModels.Where(ps => ps.ProcessStepState == SystemEnum.ProcessStepStateEnum.Default || ps.ProcessStepState == SystemEnum.ProcessStepStateEnum.Running))
                    {
                        // Any step matching the filter after the third reaches no case and is
                        // skipped, while the counter keeps going.
                        switch (i)
                        {
                            case 1:
                                TopProcessConfig.SN = model.SN;
                                TopProcessConfig.ProcessMassage = model.ProcessMassage;

                                MixerRealTimeValueNotify.TopProcessConfig.SN = model.SN;
                                MixerRealTimeValueNotify.TopProcessConfig.ProcessMassage = model.ProcessMassage;
                                break;

                            case 2:
                                CenterProcessConfig.SN = model.SN;
                                CenterProcessConfig.ProcessMassage = model.ProcessMassage;

                                MixerRealTimeValueNotify.CenterProcessConfig.SN = model.SN;
                                MixerRealTimeValueNotify.CenterProcessConfig.ProcessMassage = model.ProcessMassage;
                                break;

                            case 3:
                                BottomProcessConfig.SN = model.SN;
                                BottomProcessConfig.ProcessMassage = model.ProcessMassage;

                                MixerRealTimeValueNotify.BottomProcessConfig.SN = model.SN;
                                MixerRealTimeValueNotify.BottomProcessConfig.ProcessMassage = model.ProcessMassage;
                                break;
                        }
                        // The counter moves on only for steps that passed the state filter, so
                        // finished steps never use up a slot.
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.错误日志);
            }
        }

        #endregion 工艺排料
    }
}
