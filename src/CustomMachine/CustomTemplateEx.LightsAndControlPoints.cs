/*
 * Subscribes this control to three PLC data groups, keeps local state in step with them, and
 * drives the PC side of light signals and discharge-complete handshakes. Each Init method creates
 * its subscription group on a BackgroundWorker and attaches a DataChanged handler, so it returns
 * before the group field is assigned. The DataChanged handlers walk the delivered Item array and
 * route each item by ClientHandle to a notify object, a scale's handshake object or a property of
 * this class, applying a value only when the item's ResultID is true. LightsSignal writes a light
 * through one of sixteen LightsSignalEx objects built by InitLoadLightsSignal, so that method must
 * have finished first. The discharge-complete runs call DeviceAction on a task, and completion
 * arrives through the matching _DeviceActionComplete method, which logs and raises the completion
 * method. Errors in every method are logged to the APP log and not rethrown.
 */
using AutoScale.Common;
using AutoScale.Model;
using Common;
using CustomControl;
using DriverServiceEx;
using DriverServiceEx.Device;
using ICMQTT;
using Melvirix.AutoWeighingSystem.Business.Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.CustomMachine;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using PCManualScale;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.OleDb;
using System.Threading.Tasks;
using System.Windows;
using AutoScale.BLL;
using NetModule.Operation;
using LogType = Common.Log.LogType;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : System.Windows.Controls.Control
    {
        /// <summary>
        ///初始化PLC 灯号信号
        /// </summary>
        private void InitLoadLightsSignal()
        {
            // The outer try covers only creating the worker and starting it; anything that fails
            // inside DoWork is caught by the inner handler on the worker thread.
            try
            {
                //订阅层
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    // Runs on a thread-pool thread after RunWorkerAsync, so the group field and
                    // the sixteen signal fields below are assigned some time after
                    // InitLoadLightsSignal has returned; code that reads them must not assume they
                    // are already set.
                    bgWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            // Creates the "PCLightsSignal" subscription on the shared ISubServer
                            // and IDeviceChannel and keeps it in ISubGroupLightsSignal; if this
                            // throws, none of the lines below run and every LS field stays as it
                            // was before the call.
                            ISubGroupLightsSignal = ISubServer.CreateGroup(IDeviceChannel, "PCLightsSignal");
                            // From here on, changes in this group reach
                            // ISubGroupLightsSignal_DataChanged, which copies handles 1 to 8 into
                            // LightsNotify.
                            ISubGroupLightsSignal.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupLightsSignal_DataChanged);

                            //Write 操作
                            LSACalledMaterialON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.ACalledMaterial, true);
                            LSAMeasurementlON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.AMeasurement, true);
                            LSADischargeReadyON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.ADischargeReady, true);
                            LSADischargeON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.ADischarge, true);
                            // The OFF writers mirror the four ON writers above with false as the
                            // last argument, giving each A-line signal one prepared writer per
                            // state, so LightsSignal only has to choose a writer rather than build
                            // one.
                            LSACalledMaterialOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.ACalledMaterial, false);
                            LSAMeasurementlOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.AMeasurement, false);
                            LSADischargeReadyOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.ADischargeReady, false);
                            LSADischargeOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.ADischarge, false);

                            // The same eight writers for the B line: ON with true and OFF with
                            // false, for CalledMaterial, Measurement, DischargeReady and
                            // Discharge.
                            LSBCalledMaterialON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BCalledMaterial, true);
                            LSBMeasurementlON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BMeasurement, true);
                            LSBDischargeReadyON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BDischargeReady, true);
                            LSBDischargeON = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BDischarge, true);
                            LSBCalledMaterialOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BCalledMaterial, false);
                            LSBMeasurementlOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BMeasurement, false);
                            LSBDischargeReadyOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BDischargeReady, false);
                            LSBDischargeOFF = new LightsSignalEx(ISubServer, IDeviceChannel, SystemEnum.LightsSignalEnum.BDischarge, false);
                        }
                        catch (Exception ex)
                        {
                            // Logs to the APP log and ends DoWork quietly; because the exception
                            // is swallowed here, RunWorkerCompleted sees no error and callers get
                            // no sign that the lights setup failed.
                            Log.GetIns().WriteErrorLog(ex, LogType.APP);
                        }
                    });

                    // RunWorkerCompleted is raised once DoWork has finished, and the worker is
                    // disposed from there.
                    bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bgWorker.Dispose();
                    });

                    // Starts DoWork asynchronously and returns at once, so control leaves the
                    // using block, and this method, while the subscription may still be in
                    // progress.
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                // Catches failures in building or starting the worker; errors from the group
                // creation itself are logged by the inner catch instead.
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        /// Starts the PC side of the A-line discharge-complete handshake without blocking the
        /// caller. The handshake runs on a task, and its end is handled separately by
        /// IPCRequestHandshakeADischargeComplete_DeviceActionComplete.
        /// </summary>
        protected void ADischargeCompleteRun()
        {
            try
            {
                // When the handshake object is null nothing is scheduled, and no Start marker is
                // logged.
                if (IPCRequestHandshakeADischargeComplete != null)
                {
                    // new Task followed by Start schedules the work on the default task scheduler;
                    // the method neither waits for the task nor keeps it, so its progress is
                    // visible only through the log and the completion method.
                    Task task = new Task(() =>
                    {
                        try
                        {
                            // arrLog is a shared field; each log write here and in the other
                            // methods replaces it with a fresh one-line list before passing it to
                            // WriteReadmeLog.
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行A线排料完成交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.CustomMachine);

                            // DeviceAction is called on the task's thread; the end of the
                            // handshake is not awaited here but is handled by the
                            // DeviceActionComplete method below.
                            IPCRequestHandshakeADischargeComplete.DeviceAction();

                        }
                        catch (Exception ex)
                        {
                            // Exceptions from logging or from DeviceAction are caught inside the
                            // task, so they never fault the task and never reach the outer catch.
                            Log.GetIns().WriteErrorLog(ex, LogType.APP);
                        }
                    });

                    task.Start();
                }
            }
            catch (Exception ex)
            {
                // Covers only building and starting the task, not the work inside it.
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        /// Second half of the A-line discharge-complete handshake. It logs the Complete marker that
        /// pairs with the Start marker written by ADischargeCompleteRun, then calls
        /// OnADischargeComplete. The ActionEventArgs parameter is not read.
        /// </summary>
        private void IPCRequestHandshakeADischargeComplete_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行A线排料完成交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.CustomMachine);

                // Runs after the log write, so an exception from the log call would skip the
                // completion notice; anything OnADischargeComplete throws is logged, not rethrown
                // to the caller.
                OnADischargeComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        /// B-line counterpart of ADischargeCompleteRun with the same shape. A null handshake object
        /// means no action; otherwise a task logs the Start marker and calls
        /// IPCRequestHandshakeBDischargeComplete.DeviceAction.
        /// </summary>
        protected void BDischargeCompleteRun()
        {
            try
            {
                if (IPCRequestHandshakeBDischargeComplete != null)
                {
                    Task task = new Task(() =>
                    {
                        try
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("PC 执行B线排料完成交握 Start");
                            Log.GetIns().WriteReadmeLog(arrLog, LogType.CustomMachine);

                            // As on the A line, the end of this action is handled by
                            // IPCRequestHandshakeBDischargeComplete_DeviceActionComplete rather
                            // than waited for here.
                            IPCRequestHandshakeBDischargeComplete.DeviceAction();

                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.APP);
                        }
                    });

                    task.Start();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        /// Logs the B-line Complete marker and calls OnBDischargeComplete; as in the A-line method,
        /// the argument is not read.
        /// </summary>
        private void IPCRequestHandshakeBDischargeComplete_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 执行B线排料完成交握 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, LogType.CustomMachine);

                // Completion is raised after the log line; an exception from OnBDischargeComplete
                // is logged to the APP log and not passed on.
                OnBDischargeComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        /// Sets one PLC light on or off by choosing the matching prepared LightsSignalEx and
        /// calling LightsSignalWrite on it. The request is logged before the switch, so every call
        /// leaves a log line even when nothing is written. InitLoadLightsSignal's worker must have
        /// finished; until then the chosen field may be unassigned, and the call ends in the catch
        /// below.
        /// </summary>
        public void LightsSignal(SystemEnum.LightsSignalEnum lightEnum, bool value)
        {
            try
            {
                arrLog = new ArrayList();
                // The enum name and the bool are formatted into the message; for example,
                // ADischarge with true gives a message ending in "ADischarge,True".
                arrLog.Add(string.Format("PC 写入灯号值{0},{1}", lightEnum, value));
                Log.GetIns().WriteReadmeLog(arrLog, LogType.CustomMachine);

                // Each of the eight cases picks the ON writer when value is true and the OFF
                // writer otherwise; for example, LightsSignal(BDischargeReady, false) calls
                // LSBDischargeReadyOFF.LightsSignalWrite().
                switch (lightEnum)
                {
                    case SystemEnum.LightsSignalEnum.ACalledMaterial:
                        if (value)
                            LSACalledMaterialON.LightsSignalWrite();
                        else LSACalledMaterialOFF.LightsSignalWrite();
                        break;
                    case SystemEnum.LightsSignalEnum.BCalledMaterial:
                        if (value)
                            LSBCalledMaterialON.LightsSignalWrite();
                        else LSBCalledMaterialOFF.LightsSignalWrite();
                        break;
                    case SystemEnum.LightsSignalEnum.AMeasurement:
                        if (value)
                            LSAMeasurementlON.LightsSignalWrite();
                        else LSAMeasurementlOFF.LightsSignalWrite();
                        break;
                    case SystemEnum.LightsSignalEnum.BMeasurement:
                        if (value)
                            LSBMeasurementlON.LightsSignalWrite();
                        else LSBMeasurementlOFF.LightsSignalWrite();
                        break;
                    case SystemEnum.LightsSignalEnum.ADischargeReady:
                        if (value)
                            LSADischargeReadyON.LightsSignalWrite();
                        else LSADischargeReadyOFF.LightsSignalWrite();
                        break;
                    case SystemEnum.LightsSignalEnum.BDischargeReady:
                        if (value)
                            LSBDischargeReadyON.LightsSignalWrite();
                        else LSBDischargeReadyOFF.LightsSignalWrite();
                        break;
                    case SystemEnum.LightsSignalEnum.ADischarge:
                        if (value)
                            LSADischargeON.LightsSignalWrite();
                        else LSADischargeOFF.LightsSignalWrite();
                        break;
                    case SystemEnum.LightsSignalEnum.BDischarge:
                        if (value)
                            LSBDischargeON.LightsSignalWrite();
                        else LSBDischargeOFF.LightsSignalWrite();
                        break;
                    // Any other enum value writes nothing, and only the log line above records the
                    // request.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from the write, including an unassigned writer field, are logged to the
                // APP log and not reported to the caller.
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        /// Copies light states from the "PCLightsSignal" group into LightsNotify by ClientHandle.
        /// Handles 1 and 2 go to ACall and BCall, 3 and 4 to AMetering and BMetering, 5 and 6 to
        /// ADischargeReady and BDischargeReady, and 7 and 8 to ADischarge and BDischarge, so odd
        /// handles are the A line and even handles the B line.
        /// </summary>
        private void ISubGroupLightsSignal_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null array is ignored, and an empty array passes through the loop with no
                // effect.
                if (ItemValues != null)
                {
                    // Items are applied in array order, so if the same handle appears twice in one
                    // batch, the later item's value is the one left in LightsNotify.
                    for (int i = 0; i < ItemValues.Length; i++)
                    {
                        // A handle outside 1 to 8 matches no branch, and its item is skipped.
                        if (ItemValues[i].ClientHandle == 1)
                        {
                            // Items whose ResultID is false are skipped, leaving the previous
                            // LightsNotify value in place instead of writing BooleanValue.
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.ACall = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 2)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.BCall = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 3)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.AMetering = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 4)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.BMetering = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 5)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.ADischargeReady = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 6)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.BDischargeReady = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 7)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.ADischarge = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 8)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                LightsNotify.BDischarge = ItemValues[i].BooleanValue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Because the try wraps the whole loop, an exception on one item, such as a null
                // element, stops the remaining items of that batch from being applied.
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        ///初始化PLC 控制点信号订阅
        /// </summary>
        private void InitLoadPLCControlPoint()
        {
            // Follows the same pattern as InitLoadLightsSignal: the "PLCControlRealTime" group is
            // created and its handler attached on a BackgroundWorker, so the method returns before
            // ISubGroupPLCControlPoint is assigned.
            try
            {
                //订阅层
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            // Handle numbers are read per group, so the same number can mean
                            // different things: handle 1 in this group's handler sets the
                            // HostScale formula Start, while in the light group's handler it sets
                            // ACall.
                            ISubGroupPLCControlPoint = ISubServer.CreateGroup(IDeviceChannel, "PLCControlRealTime");
                            // From here on, changes in this group reach
                            // ISubGroupPLCControlPoint_DataChanged, which spreads them over
                            // handshake objects, notify objects and properties of this class.
                            ISubGroupPLCControlPoint.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupPLCControlPoint_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            // A failure here is only logged; the handler is then never attached,
                            // and none of the control point values below are updated by it.
                            Log.GetIns().WriteErrorLog(ex, LogType.APP);
                        }
                    });

                    bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bgWorker.Dispose();
                    });

                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        /// Routes each changed control point to its target by ClientHandle, applying BooleanValue
        /// only when ResultID is true. Many handles come in pairs of a Start flag and a Request
        /// flag: 1 to 6 feed the formula handshake of HostScale, DeputyScale and LiquidScale, 9 to
        /// 14 feed their data-upload handshake, and 41 to 44, 71 and 72 feed the A call, B call and
        /// auto-check handshakes. The rest set machine-mode, door, hammer, motor, mixer and
        /// discharge flags. Handles with no branch, such as 7, 8 or 17, are ignored.
        /// </summary>
        private void ISubGroupPLCControlPoint_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    // Items are applied in array order. This matters for handles 83 and 84 below,
                    // because both can change MState and their order within one batch decides the
                    // final state.
                    for (int i = 0; i < ItemValues.Length; i++)
                    {
                        // The else-if chain tests handles one by one, so every new handle needs
                        // its own branch here, and a handle repeated in two branches would only
                        // ever reach the first.
                        if (ItemValues[i].ClientHandle == 1)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // The three scale references are checked for null before use, so a
                                // batch that arrives before a scale is assigned simply drops that
                                // scale's handshake bits.
                                if (HostScale != null)
                                {
                                    // In 1 to 6, odd handles set Start and even handles set
                                    // Request on the same IPLCRepuestHandshakeFormula object; for
                                    // example, handle 4 sets
                                    // DeputyScale.IPLCRepuestHandshakeFormula.Request.
                                    HostScale.IPLCRepuestHandshakeFormula.Start = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 2)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (HostScale != null)
                                {
                                    HostScale.IPLCRepuestHandshakeFormula.Request = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 3)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (DeputyScale != null)
                                {
                                    DeputyScale.IPLCRepuestHandshakeFormula.Start = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 4)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (DeputyScale != null)
                                {
                                    DeputyScale.IPLCRepuestHandshakeFormula.Request = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 5)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (LiquidScale != null)
                                {
                                    LiquidScale.IPLCRepuestHandshakeFormula.Start = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 6)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (LiquidScale != null)
                                {
                                    LiquidScale.IPLCRepuestHandshakeFormula.Request = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 9)
                        {
                            // Handles 9 to 14 repeat the 1 to 6 pattern for
                            // IPLCRepuestHandshakeDataUpload: 9 and 10 on HostScale, 11 and 12 on
                            // DeputyScale, and 13 and 14 on LiquidScale.
                            if (ItemValues[i].ResultID)
                            {
                                if (HostScale != null)
                                {
                                    HostScale.IPLCRepuestHandshakeDataUpload.Start = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 10)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (HostScale != null)
                                {
                                    HostScale.IPLCRepuestHandshakeDataUpload.Request = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 11)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (DeputyScale != null)
                                {
                                    DeputyScale.IPLCRepuestHandshakeDataUpload.Start = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 12)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (DeputyScale != null)
                                {
                                    DeputyScale.IPLCRepuestHandshakeDataUpload.Request = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 13)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (LiquidScale != null)
                                {
                                    LiquidScale.IPLCRepuestHandshakeDataUpload.Start = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 14)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                if (LiquidScale != null)
                                {
                                    LiquidScale.IPLCRepuestHandshakeDataUpload.Request = ItemValues[i].BooleanValue;
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 15)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 15 and 16 go straight to this class's RubberUploadStart
                                // and RubberUploadRequest properties, with no handshake object in
                                // between.
                                RubberUploadStart = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 16)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                RubberUploadRequest = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 41)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Unlike the scale handshakes, IPLCRepuestHandshakeACall, BCall
                                // and AutoCheck are used without a null check, so they must exist
                                // before this group delivers data; otherwise the exception ends
                                // processing of the rest of the batch.
                                IPLCRepuestHandshakeACall.Start = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 42)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IPLCRepuestHandshakeACall.Request = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 43)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IPLCRepuestHandshakeBCall.Start = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 44)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IPLCRepuestHandshakeBCall.Request = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 71)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IPLCRepuestHandshakeAutoCheck.Start = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 72)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IPLCRepuestHandshakeAutoCheck.Request = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 55)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 55 and 56 set the rubber call Start and Request pair,
                                // kept as plain properties like 15 and 16.
                                RubberCallStart = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 56)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                RubberCallRequest = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 94)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 94, 95, 97, 98, 91 and 92 each copy one value into a
                                // single property, with no further logic.
                                RubberLaser = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 95)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                RubberDeliverLaser = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 97)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MeasuringConveyor = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 98)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                FeedingConveyor = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 91)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                Rubber_AUTO = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 92)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                Rubber_MANUAL = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 83)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 83 and 84 store the Auto and Manual bits and may also
                                // move MState; false values never change MState.
                                MachineParametersNotify.Auto = ItemValues[i].BooleanValue;
                                if (MachineParametersNotify.Auto)
                                {
                                    // Auto only moves the machine out of MANUAL, to IDLE; an Auto
                                    // bit that arrives while MState is in any other state changes
                                    // nothing.
                                    if (MState == SystemEnum.RunningState.MANUAL)
                                    {
                                        MState = SystemEnum.RunningState.IDLE;
                                    }
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 84)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MachineParametersNotify.Manual = ItemValues[i].BooleanValue;
                                if (MachineParametersNotify.Manual)
                                {
                                    // Manual only moves IDLE to MANUAL. Example: MState is MANUAL
                                    // and one batch carries handle 83 true, then handle 84 true.
                                    // Handle 83 sets IDLE, and 84 then sets MANUAL again. With the
                                    // order reversed, 84 finds MANUAL and does nothing, and 83
                                    // then leaves IDLE.
                                    if (MState == SystemEnum.RunningState.IDLE)
                                    {
                                        MState = SystemEnum.RunningState.MANUAL;
                                    }
                                }
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 85)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 85, 86, 200 and 201 are stored on
                                // MachineParametersNotify without touching MState.
                                MachineParametersNotify.Loacl = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 86)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MachineParametersNotify.Remote = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 200)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MachineParametersNotify.Ready = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 201)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MachineParametersNotify.Pause = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 99)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 99 to 110 and 119 to 126 each feed one property of this
                                // class for the door, hammer, motor and mixer signals; each value
                                // is stored as delivered, independently of its paired bit.
                                IntoTheRubbeDoorOpenInPlace = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 100)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IntoTheRubbeDoorLockedInPlace = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 101)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                HeavyHammerInPlaceOn = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 102)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                HeavyHammerInPlaceOff = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 103)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                PlasticDoorOpenInPlace = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 104)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                PlasticDoorCloseInPlace = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 105)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                PlasticDoorLockedInPlace = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 106)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                PlasticDoorLockInPlace = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 107)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                PlasticDoorUnLockInPlace = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 108)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                TheMotorStop = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 109)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                TheMotorRunning = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 110)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerToSuspend = ItemValues[i].BooleanValue;
                            }
                        }

                        else if (ItemValues[i].ClientHandle == 119)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IntoTheRubberDoorOpen = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 120)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                IntoTheRubberDoorClose = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 121)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                HeavyHammerRise = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 122)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                HeavyHammerDown = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 123)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                ThePlasticDoorOpens = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 124)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                ThePlasticDoorClose = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 125)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                RowOfPlasticDoorLock = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 126)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                RowOfPlasticDoorUnLock = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 137)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 137, 138 and 300 to 315 go to MixerStateNotify; a few of
                                // them also update a property of this class or call
                                // ShowHighMixerSpeed.
                                MixerStateNotify.ReverseOrFallen = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 138)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.ExistLatch = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 300)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HMixerFeedingDoorOpenEnough = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 301)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HMixerFeedingDoorCloseEnough = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 302)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HDischargeDoorOpenEnough = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 303)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HDischargeDoorCloseEnough = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 304)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.LDischargeDoorOpenEnough = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 305)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.LDischargeDoorCloseEnough = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 306)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HighLowMixerDischarge = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 307)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HandFeedingComplete = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 308)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HighMixerControlMode = ItemValues[i].BooleanValue;
                                // ShowHighMixerSpeed is called only after the new value is stored;
                                // handles 313 and 314 follow the same order for HighMixerRunning
                                // and HighMixerHighSpeed, so a change on any of the three triggers
                                // it.
                                ShowHighMixerSpeed();
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 309)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HHostMotorRun = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 310)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.LHostMotorRun = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 311)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HighMixerPause = ItemValues[i].BooleanValue;
                                // The pause bit is kept in two places, MixerStateNotify and this
                                // class's HighMixerPause, both written from the same item; handle
                                // 312 does the same for the low mixer.
                                HighMixerPause = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 312)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.LowMixerPause = ItemValues[i].BooleanValue;
                                LowMixerPause = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 313)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HighMixerRunning = ItemValues[i].BooleanValue;
                                ShowHighMixerSpeed();
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 314)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.HighMixerHighSpeed = ItemValues[i].BooleanValue;
                                ShowHighMixerSpeed();
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 315)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MixerStateNotify.LowMixerRunning = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 73)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                // Handles 73 and 74 are the Start and Request pair stored in
                                // MScaleDischargeEndStart and MScaleDischargeEndRequest.
                                MScaleDischargeEndStart = ItemValues[i].BooleanValue;
                            }
                        }
                        else if (ItemValues[i].ClientHandle == 74)
                        {
                            if (ItemValues[i].ResultID)
                            {
                                MScaleDischargeEndRequest = ItemValues[i].BooleanValue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception on any item ends the whole batch here, so items after it in the
                // array are not applied by this call.
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }

        /// <summary>
        ///初始化PLC 异常
        /// </summary>
        private void InitLoadPLCAlarm()
        {
            // Creates the "Alarm" subscription the same way as the two methods above, on a
            // BackgroundWorker, and returns before ISubGroupAlarm is assigned; its updates go to
            // ISubGroupAlarm_DataChanged.
            try
            {
                //订阅层
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += new DoWorkEventHandler((send, args) =>
                    {
                        try
                        {
                            ISubGroupAlarm = ISubServer.CreateGroup(IDeviceChannel, "Alarm");
                            // The handler is attached only if CreateGroup succeeded; if it failed,
                            // the inner catch logs the error and alarms are not subscribed.
                            ISubGroupAlarm.DataChanged += new DriverServiceEx.ReceiveEvent.DataChangedEventHandler(ISubGroupAlarm_DataChanged);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.APP);
                        }
                    });

                    bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((send, args) =>
                    {
                        bgWorker.Dispose();
                    });

                    // As in the other Init methods, the call returns immediately, and the worker
                    // is disposed in RunWorkerCompleted.
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, LogType.APP);
            }
        }
    }
}
