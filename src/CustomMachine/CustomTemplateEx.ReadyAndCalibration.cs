/*
 * Drives three PLC exchanges for a weighing machine control and holds a few batch helpers. The
 * Auto/Manual and PCReady signals are written asynchronously on a background task. Each is gated
 * by a flag, isAuto_Manual or isPCReady, which is cleared before the write and set again by the
 * matching AsyncWriteComplete handler, so a call made while a write is pending is logged and
 * dropped. A true or false write is marked by the transaction number sent with it. Automatic scale
 * calibration runs as a chain of handshake callbacks: a PLC request is acknowledged ON, the scale
 * weight is read, and a later OFF exchange hands control back to systemConfig2. The remaining
 * methods build empty conduit slots, copy a line's work order into CurrentProcessWorkOrder, and
 * judge whether the current discharge section has been reached on every automatic scale.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.SystemConfig;
using MQTTClass;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {
        #region "加载分秤交握  智能手自动开始  "
        /// <summary>
        /// Writes the PLC Auto/Manual pair so that only one of them is "1". True gives Auto "1" and
        /// Manual "0", and false gives the reverse. The method returns at once, and the outcome
        /// arrives in ISubGroupAuto_Manual_AsyncWriteComplete.
        /// </summary>
        private void Auto_Maunal(bool value)
        {
            try
            {
                // isAuto_Manual is false while a write is pending, so a call made then is only
                // logged. The flag is set true again by the completion handler or by either catch
                // below.
                if (!isAuto_Manual)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("自动信号写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog);
                    return;
                }
                Task AutoTask = new Task(() =>
                {
                    try
                    {
                        // Zeroing every item first means that items not named Auto or Manual go
                        // out as "0" rather than keeping an earlier value.
                        ISubGroupAuto_Manual.DeviceGroup.ListItems.ForEach(v => v.Value = "0");
                        foreach (var item in ISubGroupAuto_Manual.DeviceGroup.ListItems)
                        {
                            switch (item.Name)
                            {
                                case "Auto":
                                    item.Value = value ? "1" : "0";
                                    break;
                                case "Manual":
                                    item.Value = value ? "0" : "1";
                                    break;
                                default:
                                    break;
                            }
                        }
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始自动信号{0}", value));
                        Log.GetIns().WriteReadmeLog(arrLog);
                        // The gate is closed just before the write so that a second call made
                        // meanwhile is refused.
                        isAuto_Manual = false;
                        // The transaction number marks the requested state. With
                        // DeviceGroup.TransactionID at 5, true is sent with 5 and false with 6.
                        ISubGroupAuto_Manual.AsyncWrite(ISubGroupAuto_Manual.DeviceGroup.ListItems.ToArray(), value ? ISubGroupAuto_Manual.DeviceGroup.TransactionID : ISubGroupAuto_Manual.DeviceGroup.TransactionID + 1);
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 自动信号{0}结束", value));
                        Log.GetIns().WriteReadmeLog(arrLog);
                    }
                    catch (Exception ex)
                    {
                        // Reopens the gate so that a failed attempt does not block later calls.
                        isAuto_Manual = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                AutoTask.Start();
            }
            catch (Exception ex)
            {
                isAuto_Manual = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Runs when the Auto/Manual write finishes. It reopens the gate first, whatever the
        /// outcome, and then logs success only when every returned item has ResultID true.
        /// </summary>
        private void ISubGroupAuto_Manual_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                isAuto_Manual = true;
                int TransactionID = 0;
                int.TryParse(requestHandle.ToString(), out TransactionID);
                // A null result counts as failure, while an empty array has no failing item and
                // counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC手自动切换 成功");
                    Log.GetIns().WriteReadmeLog(arrLog);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC手自动切换 失败,重写写入");
                    Log.GetIns().WriteReadmeLog(arrLog);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        #endregion
        #region "加载PCReady"
        /// <summary>
        /// Creates the PCReady device group on a BackgroundWorker and hooks its completion handler.
        /// PCReady writes through ISubGroupPCReady, so it depends on this work having run.
        /// </summary>
        private void InitLoadPCReady()
        {
            try
            {
                using (BackgroundWorker backgroundWorker = new BackgroundWorker())
                {
                    backgroundWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            // If CreateGroup throws, ISubGroupPCReady is not set, the completion
                            // handler is not attached, and the error is only logged.
                            ISubGroupPCReady = ISubServer.CreateGroup(IDeviceChannel, "PCReady");

                            ISubGroupPCReady.AsyncWriteComplete += ISubGroupPCReady_AsyncWriteComplete;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    backgroundWorker.RunWorkerCompleted += (send, args) =>
                    {
                        backgroundWorker.Dispose();
                    };
                    backgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Sets every item in the PCReady group to "1" for true or "0" for false and writes them
        /// asynchronously. The outcome is handled in ISubGroupPCReady_AsyncWriteComplete, which may
        /// call this method again.
        /// </summary>
        public void PCReady(bool value)
        {
            try
            {
                // While an earlier PCReady write is pending, the call is logged and returns, so
                // the requested value is not queued.
                if (!isPCReady)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(" PCReady写入过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog);
                    return;
                }
                Task PCReadyTask = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入PCReady值{0}", value));
                        Log.GetIns().WriteReadmeLog(arrLog);
                        // isPCReady is set back to true by ISubGroupPCReady_AsyncWriteComplete,
                        // or in the catch below if the write throws.
                        isPCReady = false;
                        ISubGroupPCReady.DeviceGroup.ListItems.ForEach(v => v.Value = value ? "1" : "0");
                        // The same transaction scheme as the Auto/Manual write applies: true uses
                        // DeviceGroup.TransactionID and false uses that number plus one. The
                        // completion handler compares the returned handle with TransactionID to
                        // tell which state was written.
                        ISubGroupPCReady.AsyncWrite(ISubGroupPCReady.DeviceGroup.ListItems.ToArray(), value ? ISubGroupPCReady.DeviceGroup.TransactionID : ISubGroupPCReady.DeviceGroup.TransactionID + 1);
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入PCReady值{0}结束", value));
                        Log.GetIns().WriteReadmeLog(arrLog);
                    }
                    catch (Exception ex)
                    {
                        isPCReady = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                PCReadyTask.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// Handles the end of a PCReady write. The handle is parsed back to a number, and if it
        /// equals DeviceGroup.TransactionID the write was true; otherwise it was false. A
        /// successful true write sets MState to Ready, and a failed write is repeated with the same
        /// value.
        /// </summary>
        private void ISubGroupPCReady_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The gate has to be opened before the repeat calls below; otherwise PCReady would
                // see a pending write and drop the repeat.
                isPCReady = true;
                int TransactionID = 0;
                // If the handle does not parse, TransactionID stays 0. Unless
                // DeviceGroup.TransactionID is itself 0, the result is then treated as a false
                // write.
                int.TryParse(requestHandle.ToString(), out TransactionID);
                // Success needs a non-null result with no item whose ResultID is false.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    if (TransactionID == ISubGroupPCReady.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC PCReady True 成功");
                        Log.GetIns().WriteReadmeLog(arrLog);
                        MState = SystemEnum.RunningState.Ready;
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC PCReady False 成功");
                        Log.GetIns().WriteReadmeLog(arrLog);
                    }
                }
                else
                {
                    if (TransactionID == ISubGroupPCReady.DeviceGroup.TransactionID)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC PCReady True 失败，重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog);
                        // Each failed true write starts another write of true through the same
                        // gate.
                        PCReady(true);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC PCReady False 失败，重新写入");
                        Log.GetIns().WriteReadmeLog(arrLog);
                        PCReady(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        private void GetOPCServerState()
        {
            try
            {
                Task serverStateTask = new Task(() =>
                {
                    try
                    {
                        while (true)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                serverStateTask.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion
        #region "系统配置"
        /// <summary>
        /// 自动校秤
        /// </summary>
        private void InitLoadCalibrationScale()
        {
            try
            {
                // Creates the AutoCalibration handshake and wires its callbacks into one chain. A
                // PLC request leads to ReceiveON, and its completion reads the scale weight.
                // Later, systemConfig2_CalibrationScaleRequestOFF waits for the PLC request to go
                // OFF, then the PC signal is turned OFF, and the final completion returns to
                // systemConfig2.
                IPLCRepuestHandshakeAutoCheck = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "AutoCalibration");
                IPLCRepuestHandshakeAutoCheck.DeviceActionComplete += IPLCRepuestHandshakeAutoCheck_DeviceActionComplete;
                IPLCRepuestHandshakeAutoCheck.ReceiveONComplete += IPLCRepuestHandshakeAutoCheck_ReceiveONComplete;
                IPLCRepuestHandshakeAutoCheck.RequestOFFComplete += IPLCRepuestHandshakeAutoCheck_RequestOFFComplete;
                IPLCRepuestHandshakeAutoCheck.ReceiveOFFComplete += IPLCRepuestHandshakeAutoCheck_ReceiveOFFComplete;
                IPLCRepuestHandshakeAutoCheck.StartOFFComplete += IPLCRepuestHandshakeAutoCheck_StartOFFComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// The PLC has raised its calibration request, and the PC answers by turning its own
        /// handshake signal ON. The weight is read only after that write completes.
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheck_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC接收到 PLC 校秤重量上传请求");
                Log.GetIns().WriteReadmeLog(arrLog, "AutoCalibrate");
                IPLCRepuestHandshakeAutoCheck.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Reading the weight through AutoCalibration waits until the ON acknowledgement has been
        /// written.
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheck_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PC 写入交握信号 ON 成功");
                Log.GetIns().WriteReadmeLog(arrLog, "AutoCalibrate");
                AutoCalibration.ReadScaleWeight();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Starts the closing half of the handshake by waiting for the PLC request signal to turn
        /// OFF before the PC drops its own.
        /// </summary>
        private void systemConfig2_CalibrationScaleRequestOFF()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, "AutoCalibrate");
                IPLCRepuestHandshakeAutoCheck.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// The PC signal is turned OFF only once the PLC request is seen OFF, which keeps the
        /// request/acknowledge order.
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheck_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC交握OFF成功,开始写入PC 交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, "AutoCalibrate");
                IPLCRepuestHandshakeAutoCheck.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// With both signals OFF the exchange is complete, and systemConfig2 is asked to judge the
        /// next calibration step.
        /// </summary>
        private void IPLCRepuestHandshakeAutoCheck_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC交握 OFF成功");
                Log.GetIns().WriteReadmeLog(arrLog, "AutoCalibrate");
                systemConfig2.NextAutoCalibrateJudge();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void IPLCRepuestHandshakeAutoCheck_StartOFFComplete(object ActionEventArgs)
        {
        }
        #endregion
        #region "基础函数"

        /// <summary>
        /// Fills strConduitNo with labels and builds one empty FormulaDetailModel per slot, and the
        /// existing length of strConduitNo sets the slot count. For example, i = 0 gives "NO.01",
        /// ConduitNoSort 1 and Sequence 0, and i = 9 gives "NO.10". The list is cleared first so
        /// that repeated calls do not add duplicates. The method returns false only when an
        /// exception was logged.
        /// </summary>
        private bool InitFunction()
        {
            try
            {
                listEmptyFormulaDetails.Clear();
                for (int i = 0; i < strConduitNo.Length; i++)
                {
                    strConduitNo[i] = "NO." + (i + 1).ToString("00");
                    FormulaDetailModel formulaDetailModel = new FormulaDetailModel();
                    formulaDetailModel.ConduitNo = "NO." + (i + 1).ToString("00");
                    formulaDetailModel.ConduitNoSort = i + 1;
                    formulaDetailModel.Sequence = i;
                    listEmptyFormulaDetails.Add(formulaDetailModel);
                }
                // The machine is set up for two lines, A and B.
                strLineNo = new string[] { "A", "B" };
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 更新当前正在运行工单详细
        /// </summary>
        protected virtual void OnUpdateCurrentProcessDetail(string LineNo)
        {
            try
            {
                // Only the first work order with this line number is used. If none matches,
                // nothing changes, including the batch counter.
                WorkOrderModel orderModel = listWorkOrders.Where(ln => ln.LineNo == LineNo).FirstOrDefault();
                if (orderModel != null)
                {
                    // The batch counter is advanced on the stored order before it is copied, so
                    // CurrentBatch shows the batch now starting; for example, a
                    // CurrentProcessBatch of 2 becomes 3.
                    orderModel.CurrentProcessBatch++;
                    // CurrentProcessWorkOrder is reused rather than replaced: Dispose is called on
                    // it before its fields and steps are filled again.
                    CurrentProcessWorkOrder.Dispose();
                    CurrentProcessWorkOrder.WorkOrderNo = orderModel.WorkOrderNo;
                    CurrentProcessWorkOrder.FormulaNo = orderModel.FormulaNo;
                    CurrentProcessWorkOrder.FormulaName = orderModel.FormulaName;
                    CurrentProcessWorkOrder.CurrentBatch = orderModel.CurrentProcessBatch;
                    CurrentProcessWorkOrder.Batch = orderModel.FinishBatch;
                    CurrentProcessWorkOrder.FinishBatch = orderModel.FinishBatch;
                    CurrentProcessWorkOrder.LineNo = orderModel.LineNo;
                    foreach (ProcessConfigModel process in orderModel.listProcessConfigModels)
                    {
                        // Each step is copied into a new ProcessConfigModel, so resetting
                        // ProcessExecute and ProcessStepState here leaves the steps stored on the
                        // work order untouched.
                        ProcessConfigModel model = new ProcessConfigModel();
                        model.ProcessType = process.ProcessType;
                        model.Condition = process.Condition;
                        model.ConfigCode = process.ConfigCode;
                        model.DownTime = process.DownTime;
                        model.MixingTime = process.MixingTime;
                        model.Pressure = process.Pressure;
                        model.ProcessExecute = SystemEnum.ProcessExecute.ProcessContinue;
                        model.ProcessMassage = process.ProcessMassage;
                        model.ProcessStepState = SystemEnum.ProcessStepStateEnum.Default;
                        model.SN = process.SN;
                        model.Speed = process.Speed;
                        model.StepNo = process.StepNo;
                        model.Temperature = process.Temperature;
                        model.TippingBucketTime = process.TippingBucketTime;
                        model.Type = process.Type;
                        model.UpTime = process.UpTime;
                        model.WordCode = process.WordCode;
                        model.WorkOrderNo = process.WorkOrderNo;
                        CurrentProcessWorkOrder.listProcessConfigModels.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the current batch number back to the line's work order and returns every current
        /// step to ProcessContinue and Default, ready to run again.
        /// </summary>
        protected virtual void OnUpdateCurrentProcessState()
        {
            try
            {

                // The order is matched by the line stored on CurrentProcessWorkOrder. If none
                // matches, only the step states are reset.
                WorkOrderModel orderModel = listWorkOrders.Where(ln => ln.LineNo == CurrentProcessWorkOrder.LineNo).FirstOrDefault();
                if (orderModel != null)
                {
                    orderModel.CurrentProcessBatch = CurrentProcessWorkOrder.CurrentBatch;
                }
                foreach (ProcessConfigModel process in CurrentProcessWorkOrder.listProcessConfigModels)
                {
                    process.ProcessExecute = SystemEnum.ProcessExecute.ProcessContinue;
                    process.ProcessStepState = SystemEnum.ProcessStepStateEnum.Default;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 单步放料完成 判断
        /// </summary>
        protected virtual bool SingleDischargeJudge(out int Step)
        {
            // The result starts true, and only the checks below turn it false.
            bool IsValue = true;
            int mSection = 0;
            try
            {
                // In the first pass, Step becomes the lowest Section number whose state is not
                // DischargeComplete, taken over every AutoDischarge scale formula. isFirst stays
                // true while no formula has such a section.
                bool isFirst = true;
                foreach (ScaleFormulaModel scaleFormulaModel in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                {
                    if (scaleFormulaModel.listSectionFormulas != null)
                    {
                        if (isFirst)
                        {
                            if (scaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState != SystemEnum.SectionFormulaEnum.DischargeComplete).Count() > 0)
                            {
                                mSection = scaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState != SystemEnum.SectionFormulaEnum.DischargeComplete).Min(s => s.Section);
                                isFirst = false;
                            }
                        }
                        else
                        {
                            if (scaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState != SystemEnum.SectionFormulaEnum.DischargeComplete).Count() > 0)
                            {
                                int minSection = scaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState != SystemEnum.SectionFormulaEnum.DischargeComplete).Min(s => s.Section);
                                if (minSection < mSection)
                                {
                                    mSection = minSection;
                                }
                            }
                        }
                    }
                }
                // The second pass runs only when a pending section was found. The result stays
                // true only if each AutoDischarge formula that has that section holds it in
                // Discharge state; formulas without that section are skipped. For example, if
                // scale A has section 1 DischargeComplete and section 2 Discharge, and scale B has
                // section 2 Discharge and section 3 not complete, Step is 2 and the result is
                // true. If B's section 2 were in any other state, the result would be false.
                if (!isFirst)
                {
                    foreach (ScaleFormulaModel scaleFormulaModel in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                    {
                        if (scaleFormulaModel.listSectionFormulas != null)
                        {
                            SectionFormulaModel sectionFormula = scaleFormulaModel.listSectionFormulas.Where(sec => sec.Section == mSection).FirstOrDefault();
                            if (sectionFormula != null)
                            {
                                if (sectionFormula.sectionFormulaState != SystemEnum.SectionFormulaEnum.Discharge)
                                {
                                    IsValue = false;
                                }
                            }
                        }
                    }
                    // When the order also has a ManualDischarge formula, the small work order must
                    // be Dispensed as well.
                    if (CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.ManualDischarge).Count() > 0)
                    {
                        if (SmallWorkOrder.WoState != WorkOrderStateEnum.Dispensed)
                        {
                            IsValue = false;
                        }
                    }
                }
                // When no pending section is found, mSection stays at 0, so the result is false
                // with Step 0.
                if (mSection == 0)
                {
                    IsValue = false;
                }
                Step = mSection;
                return IsValue;
            }
            catch (Exception ex)
            {
                // On an exception the result is false, and Step is whatever lowest section had
                // been found so far.
                Log.GetIns().WriteErrorLog(ex);
                Step = mSection;
                return false;
            }
        }
        #endregion
    }
}
