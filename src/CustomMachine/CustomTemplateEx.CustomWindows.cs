/*
 * Connects the machine's configuration dialogs to the backend setting objects, and sets up the
 * PLC-side signals that the machine reacts to. ShowDialogForm opens one dialog, stores it in a
 * field and subscribes its read and write events to handlers that pass the request on to
 * SystemFactorySetting, factoryFormSetting, Calibration or AutoCalibration. Completion callbacks
 * from those objects send values back through RefreshValue on whichever dialog field is not null.
 * The rest of the file holds virtual flag properties, A-line light helpers that act only when the
 * light state changes, and start-up routines that subscribe to PLC connection state, the A and B
 * call handshakes, a PLC running monitor and the discharge-complete handshakes. Almost every
 * handler catches its own exceptions and writes them to the error log instead of passing them on.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.SystemConfig;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    /// <summary>
    /// 派生窗口方法
    /// </summary>
    public partial class CustomTemplateEx : System.Windows.Controls.Control
    {
        #region 配置界面
        /// <summary>
        /// Each case builds a new dialog and stores it in a field, so the completion handlers below
        /// can reach it, and subscribes its events before calling ShowDialog. ShowDialog blocks
        /// until the window closes, and the dialog raises its read and write events while it is
        /// open. The field is not cleared here after the dialog closes. An enum value with no
        /// matching case does nothing.
        /// </summary>
        public virtual void ShowDialogForm(Common.SystemManage.SystemEnum.ShowDialogEnum showDE)
        {
            try
            {
                switch (showDE)
                {
                    case Common.SystemManage.SystemEnum.ShowDialogEnum.SystemConfig:
                        // The read and write requests from this dialog go to SystemFactorySetting.
                        // The values come back through SystemFactorySetting_ReadParamComplete for
                        // the HostScale, DeputyScale, LiquidScale, RubberScale and Mixer sections.
                        systemConfig = new frm_SystemConfig(SystemSetting);
                        systemConfig.listAuthModel = listAuthModel;
                        systemConfig.WriteParam += new frm_SystemConfig.WriteParamHandler(systemConfig_WriteParam);
                        systemConfig.ReadParam += new frm_SystemConfig.ReadParamHandler(systemConfig_ReadParam);
                        systemConfig.ShowDialog();
                        break;
                    case Common.SystemManage.SystemEnum.ShowDialogEnum.FactoryConfig:
                        factoryConfig = new frm_FactoryConfig(SystemSetting);
                        factoryConfig.WriteParam += new frm_FactoryConfig.WriteParamHandler(factoryConfig_WriteParam);
                        factoryConfig.ReadParam += new frm_FactoryConfig.ReadParamHandler(factoryConfig_ReadParam);
                        factoryConfig.ShowDialog();
                        break;
                    case Common.SystemManage.SystemEnum.ShowDialogEnum.SystemConfig2:
                        // This dialog gets the three live scale value sources as well as the
                        // settings. Besides the parameter events, it exposes bucket-weight and
                        // calibration events that are routed to AutoCalibration.
                        systemConfig2 = new frm_SystemConfig2(SystemSetting, HostRealTimeValue, DeputyRealTimeValue, LiquidRealTimeValue);
                        systemConfig2.WriteParam += new frm_SystemConfig2.WriteParamHandler(systemConfig2_WriteParam);
                        systemConfig2.ReadParam += new frm_SystemConfig2.ReadParamHandler(systemConfig2_ReadParam);
                        systemConfig2.BucketWeightWrite += new frm_SystemConfig2.CalibrateParamWrite(systemConfig2_BucketWeightWrite);
                        systemConfig2.WriteCalibration += new frm_SystemConfig2.CalibrateStartWrite(systemConfig2_WriteCalibration);
                        systemConfig2.CalibrationScaleRequestOFF += new frm_SystemConfig2.CalibrationScaleRequest(systemConfig2_CalibrationScaleRequestOFF);
                        systemConfig2.ShowDialog();
                        break;
                    case Common.SystemManage.SystemEnum.ShowDialogEnum.Calibration:
                        // The second argument is true only when MState equals RunningState.MANUAL,
                        // so the dialog knows whether the machine is in manual mode when it opens.
                        CalibrationForMelvirix = new frm_CalibrationForMelvirix(SystemSetting, MState == SystemEnum.RunningState.MANUAL,
                            HostRealTimeValue, DeputyRealTimeValue, LiquidRealTimeValue);
                        CalibrationForMelvirix.WriteParam += new frm_CalibrationForMelvirix.WriteParamHandler(CalibrationForMelvirix_WriteParam);
                        CalibrationForMelvirix.ReadParam += new frm_CalibrationForMelvirix.ReadParamHandler(CalibrationForMelvirix_ReadParam);
                        CalibrationForMelvirix.ShowDialog();
                        break;
                    case Common.SystemManage.SystemEnum.ShowDialogEnum.FactoryScrewConfig:
                        // The screw dialog opens only if the first or second element of
                        // BlankingWay is 'Y'. Otherwise the case ends silently. If BlankingWay has
                        // fewer than two elements, the index throws and the catch below logs the
                        // error.
                        if ((SystemSetting.BlankingWay[0] == 'Y' || SystemSetting.BlankingWay[1] == 'Y'))
                        {
                            factoryScrewConfig = new frm_FactoryScrewConfig(SystemSetting);
                            factoryScrewConfig.ReadParam += new frm_FactoryScrewConfig.ReadParamHandler(factoryScrewConfig_ReadParam);
                            factoryScrewConfig.WriteParam += new frm_FactoryScrewConfig.WriteParamHandler(factoryScrewConfig_WriteParam);
                            factoryScrewConfig.ShowDialog();
                        }
                        break;
                    case Common.SystemManage.SystemEnum.ShowDialogEnum.FoolProofing:
                        // This dialog is held only in a local variable and gets no event handlers.
                        // It is built from TanksRealTime and simply shown modally.
                        FoolProofing FP = new FoolProofing(TanksRealTime);
                        FP.ShowDialog();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or showing a dialog is logged here and not rethrown,
                // so the caller never sees the exception.
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }

        /// <summary>
        /// Passes a read request for one factory section to factoryFormSetting. The answer arrives
        /// later in factoryFormSetting_ReadParamComplete, which refreshes factoryConfig. If
        /// factoryFormSetting is null, the request is dropped and the dialog gets no values.
        /// </summary>
        private void factoryConfig_ReadParam(Common.SystemManage.SystemEnum.FactorySettingEnum FSetting)
        {
            if (factoryFormSetting != null)
            {
                factoryFormSetting.ReadParam(FSetting);
            }
        }

        /// <summary>
        /// Passes the edited values, keyed by int, to factoryFormSetting for the given section. The
        /// result is reported back through factoryFormSetting_WriteParamComplete.
        /// </summary>
        private void factoryConfig_WriteParam(Dictionary<int, object> dicValue, Common.SystemManage.SystemEnum.FactorySettingEnum FSetting)
        {
            if (factoryFormSetting != null)
            {
                factoryFormSetting.WriteParam(dicValue, FSetting);
            }
        }

        /// <summary>
        /// When a write finishes, the same section is read again, so the dialog ends up showing
        /// what the backend actually holds and not what was typed in.
        /// </summary>
        private void factoryFormSetting_WriteParamComplete(Common.SystemManage.SystemEnum.FactorySettingEnum FSetting)
        {
            if (factoryFormSetting != null)
            {
                factoryFormSetting.ReadParam(FSetting);
            }
        }

        /// <summary>
        /// Sends freshly read factory values to factoryConfig. If that dialog has never been
        /// opened, the values are discarded.
        /// </summary>
        private void factoryFormSetting_ReadParamComplete(Dictionary<int, object> dicValue, Common.SystemManage.SystemEnum.FactorySettingEnum FSetting)
        {
            if (factoryConfig != null)
            {
                factoryConfig.RefreshValue(dicValue, FSetting);
            }
        }

        /// <summary>
        /// The screw dialog, systemConfig and systemConfig2 all share SystemFactorySetting. These
        /// six forwarding handlers have the same bodies, and the section enum, not the caller,
        /// decides which dialog later receives the values.
        /// </summary>
        private void factoryScrewConfig_ReadParam(Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            if (SystemFactorySetting != null)
            {
                SystemFactorySetting.ReadParam(SFSetting);
            }
        }

        /// <summary>
        /// Writes go to SystemFactorySetting, and SystemFactorySetting_WriteParamComplete answers
        /// them with a read of the same section.
        /// </summary>
        private void factoryScrewConfig_WriteParam(Dictionary<int, object> dicValue, Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            if (SystemFactorySetting != null)
            {
                SystemFactorySetting.WriteParam(dicValue, SFSetting);
            }
        }

        /// <summary>
        /// Read request from systemConfig2, passed to the shared SystemFactorySetting backend.
        /// </summary>
        private void systemConfig2_ReadParam(Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            if (SystemFactorySetting != null)
            {
                SystemFactorySetting.ReadParam(SFSetting);
            }
        }

        /// <summary>
        /// Write request from systemConfig2, passed to the shared SystemFactorySetting backend.
        /// </summary>
        private void systemConfig2_WriteParam(Dictionary<int, object> dicValue, Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            if (SystemFactorySetting != null)
            {
                SystemFactorySetting.WriteParam(dicValue, SFSetting);
            }
        }

        /// <summary>
        /// Read request from systemConfig, passed to the shared SystemFactorySetting backend.
        /// </summary>
        private void systemConfig_ReadParam(Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            if (SystemFactorySetting != null)
            {
                SystemFactorySetting.ReadParam(SFSetting);
            }
        }

        /// <summary>
        /// Write request from systemConfig, passed to the shared SystemFactorySetting backend.
        /// </summary>
        private void systemConfig_WriteParam(Dictionary<int, object> dicValue, Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            if (SystemFactorySetting != null)
            {
                SystemFactorySetting.WriteParam(dicValue, SFSetting);
            }
        }

        /// <summary>
        /// Closes the write-then-read loop for system factory sections. Example: a write to
        /// HostScrew completes, and ReadParam(HostScrew) is issued, whose result the router below
        /// sends to factoryScrewConfig.
        /// </summary>
        private void SystemFactorySetting_WriteParamComplete(Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            if (SystemFactorySetting != null)
            {
                SystemFactorySetting.ReadParam(SFSetting);
            }
        }

        /// <summary>
        /// Routes read results by section. The five scale and mixer sections go to systemConfig,
        /// DischargeType goes to systemConfig2, and HostScrew and DeputyScrew go to
        /// factoryScrewConfig. Any other section value is ignored. Example: a DeputyScrew result
        /// refreshes factoryScrewConfig even if systemConfig requested it, and nothing happens if
        /// factoryScrewConfig is null.
        /// </summary>
        private void SystemFactorySetting_ReadParamComplete(Dictionary<int, object> dicValue, Common.SystemManage.SystemEnum.SystemFactorySettingEnum SFSetting)
        {
            switch (SFSetting)
            {
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.HostScale:
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.DeputyScale:
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.LiquidScale:
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.RubberScale:
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.Mixer:
                    if (systemConfig != null)
                    {
                        systemConfig.RefreshValue(dicValue, SFSetting);
                    }
                    break;
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.DischargeType:
                    if (systemConfig2 != null)
                    {
                        systemConfig2.RefreshValue(dicValue, SFSetting);
                    }
                    break;
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.HostScrew:
                case Common.SystemManage.SystemEnum.SystemFactorySettingEnum.DeputyScrew:
                    if (factoryScrewConfig != null)
                    {
                        factoryScrewConfig.RefreshValue(dicValue, SFSetting);
                    }
                    break;
            }
        }

        /// <summary>
        /// CSetting is not used here. Every completed calibration write triggers a full ReadParam,
        /// whose result refreshes CalibrationForMelvirix.
        /// </summary>
        private void Calibration_WriteParamComplete(Common.SystemManage.SystemEnum.CalibrationEnum CSetting)
        {
            if (Calibration != null)
            {
                Calibration.ReadParam();
            }
        }

        /// <summary>
        /// Calibration read results go only to CalibrationForMelvirix. If that dialog is null, they
        /// are dropped.
        /// </summary>
        private void Calibration_ReadParamComplete(Dictionary<int, object> dicValue)
        {
            if (CalibrationForMelvirix != null)
            {
                CalibrationForMelvirix.RefreshValue(dicValue);
            }
        }

        /// <summary>
        /// The calibration dialog's read takes no section argument, so it always asks Calibration
        /// for a full read.
        /// </summary>
        private void CalibrationForMelvirix_ReadParam()
        {
            if (Calibration != null)
            {
                Calibration.ReadParam();
            }
        }

        /// <summary>
        /// Passes a single short calibration value and its CalibrationEnum section to Calibration.
        /// Calibration_WriteParamComplete then triggers the follow-up read.
        /// </summary>
        private void CalibrationForMelvirix_WriteParam(short CalibrateValue, Common.SystemManage.SystemEnum.CalibrationEnum CSetting)
        {
            if (Calibration != null)
            {
                Calibration.WriteParam(CalibrateValue, CSetting);
            }
        }

        /// <summary>
        /// Passes the bucket weights, keyed by int, to AutoCalibration. When they are written,
        /// AutoCalibration_BWWriteComplete turns the dialog's scale check on. If AutoCalibration is
        /// null, nothing is written and no completion follows.
        /// </summary>
        private void systemConfig2_BucketWeightWrite(Dictionary<int, double> dicValue)
        {
            try
            {
                if (AutoCalibration != null)
                {
                    AutoCalibration.BucketWeightWrite(dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }

        /// <summary>
        /// Runs after the bucket weights are stored and tells systemConfig2 to switch its scale
        /// check on. It is skipped if that dialog field is null.
        /// </summary>
        private void AutoCalibration_BWWriteComplete()
        {
            try
            {
                if (systemConfig2 != null) systemConfig2.WriteFpScaleCheckON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }

        /// <summary>
        /// Passes the scale number and its on/off value from systemConfig2 to
        /// AutoCalibration.CalibrationWrite.
        /// </summary>
        private void systemConfig2_WriteCalibration(int ScaleNo, bool Value)
        {
            try
            {
                if (AutoCalibration != null)
                {
                    AutoCalibration.CalibrationWrite(ScaleNo, Value);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// Switches the dialog's scale check off when the calibration countdown ends. This handler
        /// does not test systemConfig2 for null, so if that dialog was never opened, the exception
        /// is caught and only logged.
        /// </summary>
        private void AutoCalibration_CalibrationDountdownComplete()
        {
            try
            {
                systemConfig2.WriteFpScaleCheckOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }

        /// <summary>
        /// Passes a calibration weight measured by AutoCalibration into systemConfig2 to be
        /// recorded. As with the handler above, a null dialog ends up in the error log.
        /// </summary>
        private void AutoCalibration_EPCCalibrationWeightComplete(decimal Weight)
        {
            try
            {
                systemConfig2.RecordCalibrationData(Weight);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        #endregion

        #region 胶皮机
        /// <summary>
        /// 收胶车请求启动标志
        /// </summary>
        protected virtual bool RubberUploadStart { get; set; }
        /// <summary>
        /// 收胶车请求上料允许标志
        /// </summary>
        protected virtual bool RubberUploadRequest { get; set; }
        /// <summary>
        /// 胶皮机启动叫料标志
        /// </summary>
        protected virtual bool RubberCallStart { get; set; }
        /// <summary>
        /// 胶皮机请求叫料标志
        /// </summary>
        protected virtual bool RubberCallRequest { get; set; }
        /// <summary>
        /// 胶皮机自动状态
        /// </summary>
        protected virtual bool Rubber_AUTO { get; set; }
        /// <summary>
        /// 胶皮机手动状态
        /// </summary>
        protected virtual bool Rubber_MANUAL { get; set; }
        /// <summary>
        /// 胶皮机进皮激光
        /// </summary>
        protected virtual bool RubberLaser { get; set; }
        /// <summary>
        /// 胶皮机出料处激光
        /// </summary>
        protected virtual bool RubberDeliverLaser { get; set; }
        /// <summary>
        /// 计量皮带
        /// </summary>
        protected virtual bool MeasuringConveyor { get; set; }
        /// <summary>
        /// 进胶皮口计量皮带回转
        /// </summary>
        protected virtual bool FeedingConveyor { get; set; }
        /// <summary>
        /// 进胶皮口门开到位
        /// </summary>
        protected virtual bool IntoTheRubbeDoorOpenInPlace { get; set; }
        /// <summary>
        /// 进胶皮口门开关到位
        /// </summary>
        protected virtual bool IntoTheRubbeDoorLockedInPlace { get; set; }
        /// <summary>
        /// 进胶皮口压锤上到位
        /// </summary>
        protected virtual bool HeavyHammerInPlaceOn { get; set; }
        /// <summary>
        /// 进胶皮口压锤下到位
        /// </summary>
        protected virtual bool HeavyHammerInPlaceOff { get; set; }
        /// <summary>
        /// Feedback flag for the plastic packaging door reaching its open position, the counterpart
        /// of PlasticDoorCloseInPlace below. Like every flag in this region, it is a virtual
        /// auto-property that a derived class can override.
        /// </summary>
        protected virtual bool PlasticDoorOpenInPlace { get; set; }
        /// <summary>
        /// 塑料包装门关到位
        /// </summary>
        protected virtual bool PlasticDoorCloseInPlace { get; set; }
        /// <summary>
        /// 塑料包装门锁定到位
        /// </summary>
        protected virtual bool PlasticDoorLockedInPlace { get; set; }
        /// <summary>
        /// 塑料门锁上锁到位
        /// </summary>
        protected virtual bool PlasticDoorLockInPlace { get; set; }
        /// <summary>
        /// 塑料门锁解锁到位
        /// </summary>
        protected virtual bool PlasticDoorUnLockInPlace { get; set; }
        /// <summary>
        /// 电机停止
        /// </summary>
        protected virtual bool TheMotorStop { get; set; }
        /// <summary>
        /// 电机运行
        /// </summary>
        protected virtual bool TheMotorRunning { get; set; }
        /// <summary>
        /// 搅拌机暂停
        /// </summary>
        protected virtual bool MixerToSuspend { get; set; }
        /// <summary>
        /// 开进胶皮口门
        /// </summary>
        protected virtual bool IntoTheRubberDoorOpen { get; set; }
        /// <summary>
        /// 关进胶皮口门
        /// </summary>
        protected virtual bool IntoTheRubberDoorClose { get; set; }
        /// <summary>
        /// 压锤上升
        /// </summary>
        protected virtual bool HeavyHammerRise { get; set; }
        /// <summary>
        /// 压锤下降
        /// </summary>
        protected virtual bool HeavyHammerDown { get; set; }
        /// <summary>
        /// 塑料包装门开
        /// </summary>
        protected virtual bool ThePlasticDoorOpens { get; set; }
        /// <summary>
        /// 塑料包装门关
        /// </summary>
        protected virtual bool ThePlasticDoorClose { get; set; }
        /// <summary>
        /// 塑料门锁上锁
        /// </summary>
        protected virtual bool RowOfPlasticDoorLock { get; set; }
        /// <summary>
        /// 塑料门锁解锁
        /// </summary>
        protected virtual bool RowOfPlasticDoorUnLock { get; set; }
        #endregion

        #region 搅拌机
        /// <summary>
        /// 高速搅拌机暂停
        /// </summary>
        protected virtual bool HighMixerPause { get; set; }
        /// <summary>
        /// 低速搅拌机暂停
        /// </summary>
        protected virtual bool LowMixerPause { get; set; }
        #endregion

        #region M线面密喷涂
        /// <summary>
        /// M线排料开始标志
        /// </summary>
        protected virtual bool MScaleDischargeEndStart { get; set; }
        /// <summary>
        /// M线排料完成请求标志
        /// </summary>
        protected virtual bool MScaleDischargeEndRequest { get; set; }
        #endregion

        #region A线面密喷涂
        /// <summary>
        /// A线计量中
        /// </summary>
        /// <param name="Metering"></param>
        protected void ScaleMeteringFlag(bool Metering)
        {
            // Drives the A-line metering light. The light is switched and logged only when the
            // request differs from LightsNotify.AMetering. Example: Metering true while AMetering
            // is false calls LightsSignal(AMeasurement, true) and writes one event log line. If
            // AMetering is already true, the call does nothing.
            try
            {
                if (Metering)
                {
                    if (!LightsNotify.AMetering)
                    {
                        LightsSignal(LightsSignalEnum.AMeasurement, true);
                        // arrLog is a shared field that is replaced with a new list before each
                        // log write, so entries from earlier writes are never repeated.
                        arrLog = new ArrayList();
                        arrLog.Add("A线计量中灯号ON");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
                    }
                }
                else
                {
                    if (LightsNotify.AMetering)
                    {
                        LightsSignal(LightsSignalEnum.AMeasurement, false);
                        arrLog = new ArrayList();
                        arrLog.Add("A线计量中灯号OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// A线排料中
        /// </summary>
        /// <param name="Discharge"></param>
        protected void ScaleDischargeFlag(bool Discharge)
        {
            // Same change-only pattern for the A-line discharge light, checked against
            // LightsNotify.ADischarge, so repeated calls with the same value produce no extra
            // signal or log entry.
            try
            {
                if (Discharge)
                {
                    if (!LightsNotify.ADischarge)
                    {
                        LightsSignal(LightsSignalEnum.ADischarge, true);
                        arrLog = new ArrayList();
                        arrLog.Add("A线排料中灯号ON");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
                    }
                }
                else
                {
                    if (LightsNotify.ADischarge)
                    {
                        LightsSignal(LightsSignalEnum.ADischarge, false);
                        arrLog = new ArrayList();
                        arrLog.Add("A线排料中灯号OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// A线备妥灯
        /// </summary>
        /// <param name="DischargeReady"></param>
        protected void ScaleDischargeReadyFlag(bool DischargeReady)
        {
            // Same change-only pattern for the A-line ready light, checked against
            // LightsNotify.ADischargeReady.
            try
            {
                if (DischargeReady)
                {
                    if (!LightsNotify.ADischargeReady)
                    {
                        LightsSignal(LightsSignalEnum.ADischargeReady, true);
                        arrLog = new ArrayList();
                        arrLog.Add("A线备妥中灯号ON");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
                    }
                }
                else
                {
                    if (LightsNotify.ADischargeReady)
                    {
                        LightsSignal(LightsSignalEnum.ADischargeReady, false);
                        arrLog = new ArrayList();
                        arrLog.Add("A线备妥中灯号OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        #endregion

        #region 初始化加载PLC连接状态信息
        /// <summary>
        /// Subscribes to PLC connection state from a BackgroundWorker. DoWork runs on a thread-pool
        /// thread, so this method returns before the subscription exists, and DataChanged events
        /// can arrive only after DoWork finishes. Failures inside DoWork are logged there, because
        /// they would not reach the outer catch.
        /// </summary>
        private void InitLoadPLCConnectionState()
        {
            try
            {
                using (BackgroundWorker bwLoadPLCConnectionState = new BackgroundWorker())
                {
                    bwLoadPLCConnectionState.DoWork += (send, args) =>
                    {
                        try
                        {
                            // Takes the first channel item named "DeviceState". FirstOrDefault
                            // gives null if there is none, and that null is passed to CreateGroup.
                            GroupState = IDeviceChannel.ListItems.Where(sn => sn.Name == "DeviceState").FirstOrDefault();
                            ISubGroupPLCConnectionState = ISubServer.CreateGroup(GroupState);
                            ISubGroupPLCConnectionState.DataChanged += ISubGroupPLCConnectionState_DataChanged;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
                        }
                    };
                    // The worker is disposed again once the work completes. The using block has
                    // already disposed it right after RunWorkerAsync queued the work.
                    bwLoadPLCConnectionState.RunWorkerCompleted += (send, args) =>
                    {
                        bwLoadPLCConnectionState.Dispose();
                    };
                    bwLoadPLCConnectionState.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }

        /// <summary>
        /// Reads the connection state from the first item whose ResultID is true and whose
        /// ClientHandle is 1, then stops looking. Items with ResultID false are skipped, and a null
        /// array changes nothing. Example: BooleanValue false sets PLCError true on both
        /// MachineParametersNotify and MixerParametersNotify and raises OnPLCStateChange(false).
        /// </summary>
        private void ISubGroupPLCConnectionState_DataChanged(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                if(ItemValues!=null)
                {
                    foreach(DriverServiceEx.Device.Item it in ItemValues)
                    {
                        if (it.ResultID && it.ClientHandle == 1)
                        {
                            MachineParametersNotify.PLCError = !it.BooleanValue;
                            MixerParametersNotify.PLCError = !it.BooleanValue;
                            OnPLCStateChange(it.BooleanValue);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        #endregion

        #region 初始化加载PLC握手点位信息
        /// <summary>
        /// Unlike the other two start-up routines, this one runs on the calling thread. All three
        /// objects are created in a single try, so if the A-line handshake throws, the B-line
        /// handshake and the running monitor are never created.
        /// </summary>
        private void InitLoadPLCHandShake()
        {
            try
            {
                //A线叫料握手
                IPLCRepuestHandshakeACall = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "ACallRecive");
                // The A-line events form a chain: DeviceActionComplete answers with ReceiveON,
                // ReceiveONComplete raises the call and asks for GetRequestOFF, RequestOFFComplete
                // answers with ReceiveOFF, and ReceiveOFFComplete only logs.
                IPLCRepuestHandshakeACall.DeviceActionComplete += IPLCRepuestHandshakeACall_DeviceActionComplete;
                IPLCRepuestHandshakeACall.ReceiveONComplete += IPLCRepuestHandshakeACall_ReceiveONComplete;
                IPLCRepuestHandshakeACall.RequestOFFComplete += IPLCRepuestHandshakeACall_RequestOFFComplete;
                IPLCRepuestHandshakeACall.ReceiveOFFComplete += IPLCRepuestHandshakeACall_ReceiveOFFComplete;
                IPLCRepuestHandshakeACall.StartOFFComplete += IPLCRepuestHandshakeACall_StartOFFComplete;
                //B线叫料握手
                IPLCRepuestHandshakeBCall = ISubServer.CreatePLCRepuestHandshake(IDeviceChannel, "BCallRecive");
                // The B-line handlers follow the same chain as A, but with fewer log lines and
                // without the "Call" log name.
                IPLCRepuestHandshakeBCall.StartOFFComplete += IPLCRepuestHandshakeBCall_StartOFFComplete;
                IPLCRepuestHandshakeBCall.ReceiveOFFComplete += IPLCRepuestHandshakeBCall_ReceiveOFFComplete;
                IPLCRepuestHandshakeBCall.RequestOFFComplete += IPLCRepuestHandshakeBCall_RequestOFFComplete;
                IPLCRepuestHandshakeBCall.ReceiveONComplete += IPLCRepuestHandshakeBCall_ReceiveONComplete;
                IPLCRepuestHandshakeBCall.DeviceActionComplete += IPLCRepuestHandshakeBCall_DeviceActionComplete;
                //PLC运行状态确认
                IMonitorDeviceRunning = ISubServer.CreateMonitor("PLCRUNNING");
                IMonitorDeviceRunning.DeviceActionComplete += IMonitorDeviceRunning_DeviceActionComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }

        /// <summary>
        /// First step of the A-line call handshake. It logs that the PLC points came on, then
        /// writes the PC receive point with ReceiveON. The extra "Call" argument sends these
        /// entries to a separate log from the plain event log.
        /// </summary>
        private void IPLCRepuestHandshakeACall_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC A线叫料交握点位同时ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_, "Call");
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC A线叫料 TRUE");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_, "Call");
                IPLCRepuestHandshakeACall.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// Runs after the PC receive point is written true. It raises the local call if
        /// MachineParametersNotify.Loacl is set, otherwise the remote call if Remote is set. If
        /// neither is set, no call is raised, but the handshake still moves on to GetRequestOFF so
        /// it is not left half done.
        /// </summary>
        private void IPLCRepuestHandshakeACall_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC A叫料信号开始写入 True 成功");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_, "Call");
                if (MachineParametersNotify.Loacl)
                {
                    OnLocalCallA();
                }
                else if (MachineParametersNotify.Remote)
                {
                    OnRemoteCallA();
                }
                IPLCRepuestHandshakeACall.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// Once the PLC request is reported off, the PC receive point is written back off with
        /// ReceiveOFF, which ends the exchange.
        /// </summary>
        private void IPLCRepuestHandshakeACall_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC A叫料讯号 Requst OFF Complete,开始写入PC 数据上传OFF");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_, "Call");
                IPLCRepuestHandshakeACall.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// Last step of the A-line chain. It only logs that the PC point was written false, and
        /// starts no further handshake action.
        /// </summary>
        private void IPLCRepuestHandshakeACall_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC A叫料信号开始写入 False 成功");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_, "Call");
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        private void IPLCRepuestHandshakeACall_StartOFFComplete(object ActionEventArgs)
        {

        }

        /// <summary>
        /// First step of the B-line chain. It answers straight away with ReceiveON and writes no
        /// log entry for this step.
        /// </summary>
        private void IPLCRepuestHandshakeBCall_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                IPLCRepuestHandshakeBCall.ReceiveON();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// Dispatches the B-line call the same way as line A, using Loacl first and then Remote,
        /// and always continues with GetRequestOFF.
        /// </summary>
        private void IPLCRepuestHandshakeBCall_ReceiveONComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC B叫料信号开始写入 True 成功");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
                if (MachineParametersNotify.Loacl)
                {
                    OnLocalCallB();
                }
                else if (MachineParametersNotify.Remote)
                {
                    OnRemoteCallB();
                }
                IPLCRepuestHandshakeBCall.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// Writes the B-line PC receive point off once the PLC request is reported off.
        /// </summary>
        private void IPLCRepuestHandshakeBCall_RequestOFFComplete(object ActionEventArgs)
        {
            try
            {
                IPLCRepuestHandshakeBCall.ReceiveOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        /// <summary>
        /// Last step of the B-line chain. It only writes the event log entry.
        /// </summary>
        private void IPLCRepuestHandshakeBCall_ReceiveOFFComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC B叫料信号开始写入 False 成功");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.event_);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        private void IPLCRepuestHandshakeBCall_StartOFFComplete(object ActionEventArgs)
        {

        }
        #endregion

        #region 初始化加载Discharge完成握手
        /// <summary>
        /// Creates the A and B discharge-complete handshakes on a BackgroundWorker thread and
        /// subscribes only their DeviceActionComplete events. Both are created in one try, so a
        /// failure on A leaves B uncreated, and the error is logged inside DoWork because the outer
        /// catch would not see it.
        /// </summary>
        private void InitLoadDischargeComplete()
        {
            try
            {
                using (BackgroundWorker bwLoadDischargeComplete = new BackgroundWorker())
                {
                    bwLoadDischargeComplete.DoWork += (send, args) =>
                    {
                        try
                        {
                            //A线排料完成
                            IPCRequestHandshakeADischargeComplete = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "ADischargeComplete");
                            IPCRequestHandshakeADischargeComplete.DeviceActionComplete += IPCRequestHandshakeADischargeComplete_DeviceActionComplete;
                            //B线排料完成
                            IPCRequestHandshakeBDischargeComplete = ISubServer.CreatePCRequestHandshake(IDeviceChannel, "BDischargeComplete");
                            IPCRequestHandshakeBDischargeComplete.DeviceActionComplete += IPCRequestHandshakeBDischargeComplete_DeviceActionComplete;
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
                        }
                    };
                    bwLoadDischargeComplete.RunWorkerCompleted += (send, args) =>
                    {
                        bwLoadDischargeComplete.Dispose();
                    };
                    bwLoadDischargeComplete.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.error);
            }
        }
        #endregion
    }
}
