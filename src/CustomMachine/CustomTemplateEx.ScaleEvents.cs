/*
 * Keeps one control's live per-scale state in step with events from the scale and device layer.
 * Weighing-record events store the latest recheck value and pass records on to the add-record
 * methods. The scale-control callbacks set or clear flags on HostRealTimeValue,
 * DeputyRealTimeValue and LiquidRealTimeValue, and then call an empty virtual On… hook that a
 * derived class can override. The hooks are only reached after the shared state has changed, so an
 * override sees the updated values. Device callbacks pass on PLC running and measuring-flag
 * changes, log connection state, and record alarms. OnSystemReset tears down the scales, queues
 * and handshakes and then puts the PLC signal flags back to their start values.
 */
using Melvirix.AutoWeighingSystem.Business.Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using AutoScale.Model;
using AutoScale.Model.AWS;
using AutoScale.Common;
using Common;
using CustomControl;
using DriverServiceEx;
using DriverServiceEx.Handshake;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using UserAuthority;
using Newtonsoft.Json;
using System.Windows.Media.Media3D;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    /// <summary>
    /// CustomTemplateEx
    /// </summary>
    public partial class CustomTemplateEx : Control
    {

        #region 可替换方法
        /// <summary>
        /// An empty virtual hook. It does nothing here, so whatever runs it gets no effect unless a
        /// derived class overrides it.
        /// </summary>
        protected virtual void InitLoadPlC()
        {
        }
        #endregion

        #region 生成量事件
        /// <summary>
        /// 配量生成事件
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <param name="weighingRecheckRecordModel">生成量记录</param>
        private void Scale_MiddleCheckWeighingRecord( ScaleType ScaleType , WeighingRecheckRecordModel weighingRecheckRecordModel )
        {
            try
            {
                // The record's WeighingValue replaces the scale's TotalMeteringValue; it is not
                // added to it. A later Scale_MiddleDischargeComplete resets that total to 0.
                // RubberScale has no live-value object of its own, so its record updates nothing
                // here but is still stored below.
                switch ( ScaleType )
                {
                    case ScaleType.RubberScale:
                        break;
                    case ScaleType.HostScale:
                        HostRealTimeValue.TotalMeteringValue = weighingRecheckRecordModel.WeighingValue;
                        break;
                    case ScaleType.DeputyScale:
                        DeputyRealTimeValue.TotalMeteringValue = weighingRecheckRecordModel.WeighingValue;
                        break;
                    case ScaleType.LiquidScale:
                        LiquidRealTimeValue.TotalMeteringValue = weighingRecheckRecordModel.WeighingValue;
                        break;
                }

                // AddWeighingRecheckRecord takes a list, so the single record is wrapped in a
                // one-element list. A null record throws when a scale case reads WeighingValue.
                // The catch then logs it, and nothing is added.
                List<WeighingRecheckRecordModel> listRecheck = new List<WeighingRecheckRecordModel>();
                listRecheck.Add( weighingRecheckRecordModel );
                AddWeighingRecheckRecord( listRecheck );//添加配量记录
            }
            catch ( Exception ex )
            {
                // The exception is logged and not rethrown, so the event source never sees a
                // failure from this handler.
                Log.GetIns().WriteErrorLog( ex );
            }
        }

        /// <summary>
        /// 小料生成量事件
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <param name="listWeighingRecordModels">生成量记录</param>
        private void Scale_BarcodeWeighingRecord( ScaleType ScaleType , List<WeighingRecordModel> listWeighingRecordModels )
        {
            //只显示第一条
            WeighingRecordModel weighingRecordModel = listWeighingRecordModels.FirstOrDefault();
            // Only the first record goes to the live monitor, and the rest of the list is ignored
            // for display. An empty list gives FirstOrDefault a null, which is passed on
            // unchanged.
            AddWeighingRealTimeValue( weighingRecordModel );//添加实时生成量监控
        }

        /// <summary>
        /// 生成量事件
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <param name="listWeighingRecordModels">生成量记录</param>
        private void Scale_WeighingRecord( ScaleType ScaleType , List<WeighingRecordModel> listWeighingRecordModels )
        {
            // Unlike the barcode handler, this passes the whole list on. ScaleType is not used, so
            // every scale's records go through the same path.
            AddWeighingRecord( listWeighingRecordModels );//添加生成量记录
        }
        #endregion

        #region 秤控制委托方法
        /// <summary>
        /// 计量开始
        /// </summary>
        /// <param name="ScaleType">称类型</param>
        /// <returns>操作结果</returns>
        protected virtual bool Scale_MeteringStart( ScaleType ScaleType )
        {
            try
            {
                // Marks the given scale as drawing material (isSuction). RubberScale only skips
                // that step. It still sets the shared metering flag below.
                switch ( ScaleType )
                {
                    case ScaleType.RubberScale:
                        break;
                    case ScaleType.HostScale:
                        HostRealTimeValue.isSuction = true;
                        break;
                    case ScaleType.DeputyScale:
                        DeputyRealTimeValue.isSuction = true;
                        break;
                    case ScaleType.LiquidScale:
                        LiquidRealTimeValue.isSuction = true;
                        break;
                }
                // The shared metering flag is set for every ScaleType, including any value with no
                // case above. Each start therefore leaves metering on until a completion clears
                // it.
                ScaleMeteringFlag( true );
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
            // The result is true even when the try block threw and the error was only logged. A
            // caller can't tell success from a logged failure by this value.
            return true;
        }

        /// <summary>
        /// 计量完成
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        protected virtual bool Scale_MeteringComplete( ScaleType ScaleType )
        {
            try
            {
                // Each of the three weighing scales clears its own isSuction flag and then the
                // shared metering flag. Each case calls ScaleMeteringFlag(false) inside its own
                // branch rather than once after the switch.
                switch ( ScaleType )
                {
                    case ScaleType.RubberScale:
                        break;
                    case ScaleType.HostScale:
                        HostRealTimeValue.isSuction = false;
                        ScaleMeteringFlag( false );
                        break;
                    case ScaleType.DeputyScale:
                        DeputyRealTimeValue.isSuction = false;
                        // The metering flag is cleared when the main, second or liquid scale
                        // completes. A rubber completion leaves it as
                        // Scale_MeteringStart set it, even though start sets it for every scale
                        // type.
                        ScaleMeteringFlag( false );
                        break;
                    case ScaleType.LiquidScale:
                        LiquidRealTimeValue.isSuction = false;
                        ScaleMeteringFlag( false );
                        break;
                }
                // The hook is called for every ScaleType, RubberScale included, and only after the
                // flags above have changed. An override therefore sees isSuction already false.
                OnScaleMeteringComplete( ScaleType );
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
            // Like the start callback, this reports true whatever happened inside the try block.
            return true;
        }

        /// <summary>
        /// 排料完成
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        protected virtual bool Scale_OnDischargeFlagComplete( ScaleType ScaleType )
        {
            try
            {
                // Hands the discharge over to the matching scale object through DischargeRun.
                // RubberScale and any other value do nothing but still return true.
                switch ( ScaleType )
                {
                    case ScaleType.RubberScale:
                        break;
                    case ScaleType.HostScale:
                        HostScale.DischargeRun();
                        break;
                    case ScaleType.DeputyScale:
                        DeputyScale.DischargeRun();
                        break;
                    case ScaleType.LiquidScale:
                        LiquidScale.DischargeRun();
                        break;
                }
                return true;
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
                // A throw from DischargeRun is logged and reported as true, the same as success.
                return true;
            }
        }

        /// <summary>
        /// 排料开始
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        bool Scale_DischargeStart( ScaleType ScaleType )
        {
            try
            {
                // Acts as a once-only gate. The first start for a scale sets isDischarge and
                // returns true, and a repeated start while isDischarge is still true returns
                // false. Example: two starts for HostScale with no completion between them give
                // true and then false.
                switch ( ScaleType )
                {
                    case ScaleType.HostScale:
                        if ( !HostRealTimeValue.isDischarge )
                        {
                            HostRealTimeValue.isDischarge = true;
                            return true;
                        }
                        break;
                    case ScaleType.DeputyScale:
                        if ( !DeputyRealTimeValue.isDischarge )
                        {
                            DeputyRealTimeValue.isDischarge = true;
                            return true;
                        }
                        break;
                    case ScaleType.LiquidScale:
                        if ( !LiquidRealTimeValue.isDischarge )
                        {
                            LiquidRealTimeValue.isDischarge = true;
                            return true;
                        }
                        break;
                }

                // Reached for RubberScale, for any other value, or when the scale is already
                // discharging. All of these report that no new discharge began.
                return false;
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
                // Unlike the other callbacks, a logged exception here returns false. A caller
                // treats it as a refused start.
                return false;
            }
        }

        /// <summary>
        /// 排料完成
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        bool Scale_DischargeComplete( ScaleType ScaleType )
        {
            try
            {
                //重置批次目标值
                switch ( ScaleType )
                {
                    // Ending a discharge clears isDischarge, so Scale_DischargeStart will accept
                    // the next start. It also blanks every bucket, material and weight text field,
                    // current and old, and zeroes SetValue. The next batch then starts from empty
                    // target values.
                    case ScaleType.HostScale:
                        HostRealTimeValue.isDischarge = false;
                        HostRealTimeValue.oldBucketNo = "";
                        HostRealTimeValue.oldMaterialNo = "";
                        HostRealTimeValue.oldMaterialWeight = "";
                        HostRealTimeValue.BucketNo = "";
                        HostRealTimeValue.MaterialNo = "";
                        HostRealTimeValue.MaterialBarcode = "";
                        HostRealTimeValue.MaterialWeight = "";
                        HostRealTimeValue.SetValue = 0;
                        break;
                    case ScaleType.DeputyScale:
                        DeputyRealTimeValue.isDischarge = false;
                        DeputyRealTimeValue.oldBucketNo = "";
                        DeputyRealTimeValue.oldMaterialNo = "";
                        DeputyRealTimeValue.oldMaterialWeight = "";
                        DeputyRealTimeValue.BucketNo = "";
                        DeputyRealTimeValue.MaterialNo = "";
                        DeputyRealTimeValue.MaterialBarcode = "";
                        DeputyRealTimeValue.MaterialWeight = "";
                        DeputyRealTimeValue.SetValue = 0;
                        break;
                    case ScaleType.LiquidScale:
                        LiquidRealTimeValue.isDischarge = false;
                        LiquidRealTimeValue.oldBucketNo = "";
                        LiquidRealTimeValue.oldMaterialNo = "";
                        LiquidRealTimeValue.oldMaterialWeight = "";
                        LiquidRealTimeValue.BucketNo = "";
                        LiquidRealTimeValue.MaterialNo = "";
                        LiquidRealTimeValue.MaterialBarcode = "";
                        LiquidRealTimeValue.MaterialWeight = "";
                        LiquidRealTimeValue.SetValue = 0;
                        break;
                }

                // Called for every ScaleType after the reset. For RubberScale nothing is reset
                // first, but the hook still runs.
                OnScaleDischargeComplete( ScaleType );
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
            // The result is always true, including when the reset or the hook threw.
            return true;
        }

        /// <summary>
        /// 配量开始
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        bool Scale_MiddleCheckStart( ScaleType ScaleType )
        {

            // Nothing is done on a middle-check start; it only reports true.
            return true;
        }

        /// <summary>
        /// 配量结束
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        bool Scale_MiddleCheckComplete( ScaleType ScaleType )
        {
            // This callback only passes on to the overridable hook and has no state of its own to
            // update.
            OnScaleMiddleCheckComplete( ScaleType );
            return true;
        }

        /// <summary>
        /// 中取开始
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        bool Scale_MiddleDischargeStart( ScaleType ScaleType )
        {
            try
            {
                // Sets isMiddleDischarge for the three weighing scales. RubberScale has no case,
                // so a rubber event changes nothing and still returns true.
                switch ( ScaleType )
                {
                    case ScaleType.HostScale:
                        HostRealTimeValue.isMiddleDischarge = true;
                        break;
                    case ScaleType.DeputyScale:
                        DeputyRealTimeValue.isMiddleDischarge = true;
                        break;
                    case ScaleType.LiquidScale:
                        LiquidRealTimeValue.isMiddleDischarge = true;
                        break;
                }
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
            // The result is true whether a flag was set, no case matched, or an exception was
            // logged.
            return true;
        }

        /// <summary>
        /// 中取计量
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        /// <returns>操作结果</returns>
        bool Scale_MiddleDischargeComplete( ScaleType ScaleType )
        {
            try
            {
                // Clears isMiddleDischarge and zeroes TotalMeteringValue. This discards the value
                // stored by Scale_MiddleCheckWeighingRecord, so the next recheck record starts a
                // fresh total.
                switch ( ScaleType )
                {
                    case ScaleType.HostScale:
                        HostRealTimeValue.isMiddleDischarge = false;
                        HostRealTimeValue.TotalMeteringValue = 0;
                        break;
                    case ScaleType.DeputyScale:
                        DeputyRealTimeValue.isMiddleDischarge = false;
                        DeputyRealTimeValue.TotalMeteringValue = 0;
                        break;
                    case ScaleType.LiquidScale:
                        LiquidRealTimeValue.isMiddleDischarge = false;
                        LiquidRealTimeValue.TotalMeteringValue = 0;
                        break;
                }

                // The hook runs after the reset, so an override reads a TotalMeteringValue of 0.
                OnScaleMiddleDischargeComplete( ScaleType );
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }

            return true;
        }
        #endregion

        #region 设备事件
        /// <summary>
        /// 设备自主启动监控
        /// </summary> 
        private void IMonitorDeviceRunning_DeviceActionComplete( object ActionEventArgs )
        {
            // The argument is compared as text. Only a value whose ToString gives exactly "1"
            // reaches OnPLCRunning, and every other value is ignored.
            if ( ActionEventArgs.ToString() == "1" )
            {
                OnPLCRunning();
            }
            else
            {
            }
        }

        /// <summary>
        /// 磅秤计量标记事件
        /// </summary>
        /// <param name="MeasuringFlag">磅秤计量标志</param>
        /// <param name="ScaleType">磅秤类型</param>
        /// <param name="ChannelNo">磅秤通道</param> 
        private void MeasuringFlagStateNotify_MeasuringFlagChangeEvent( bool MeasuringFlag , SystemEnum.ScaleType ScaleType , int ChannelNo , object obj )
        {
            try
            {
                // A true flag goes to MeasurementON and false to MeasurementOFF, each with the
                // scale type and channel. The extra obj argument is not used.
                if ( MeasuringFlag ) MeasurementON( ScaleType , ChannelNo );
                else MeasurementOFF( ScaleType , ChannelNo );
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
        }

        /// <summary>
        /// 磅秤报警监控
        /// </summary>
        /// <param name="AlarmType">当前报警类型</param>
        /// <param name="AlarmMessage">报警消息</param>
        /// <param name="ChannelNo">磅秤通道</param> 
        private void AlarmNotify_ScaleStateEvent( SystemEnum.AlarmEnum AlarmType , SystemEnum.AlarmMessageEnum AlarmMessage , int ChannelNo , int ScaleNo , int AlarmFlag , string AlarmNo , object obj )
        { 
            try
            {
                // Of all the arguments, only AlarmFlag is used; it is written to the sample log
                // under "ServerState". arrLog is a shared field, and each call replaces it with a
                // new list before logging.
                arrLog = new ArrayList();
                arrLog.Add( $"ServerState连接状态:{AlarmFlag}" );
                Log.GetIns().WriteReadmeLog( arrLog , Log.LogType.SampleLog , "ServerState" );
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
        }

        /// <summary>
        /// 磅秤报警监控
        /// </summary>
        /// <param name="AlarmType">当前报警类型</param>
        /// <param name="ChannelNo">磅秤通道</param> 
        private void AlarmNotify_ScaleAlarmEvent( SystemEnum.AlarmEnum AlarmType , int ChannelNo , int ScaleNo , bool AlarmFlag , string AlarmNo , object obj )
        {
            try
            {
                // Only a MeasuringSurplus alarm changes ScaleAlarm, and only for scale numbers 1,
                // 2 and 3. Example: ScaleNo 2 with AlarmFlag false clears
                // DeputyRealTimeValue.ScaleAlarm, and no alarm record is made below.
                switch ( ScaleNo )
                {
                    case 1:
                        if ( AlarmType == SystemEnum.AlarmEnum.MeasuringSurplus ) HostRealTimeValue.ScaleAlarm = AlarmFlag;
                        break;
                    case 2:
                        if ( AlarmType == SystemEnum.AlarmEnum.MeasuringSurplus ) DeputyRealTimeValue.ScaleAlarm = AlarmFlag;
                        break;
                    case 3:
                        if ( AlarmType == SystemEnum.AlarmEnum.MeasuringSurplus ) LiquidRealTimeValue.ScaleAlarm = AlarmFlag;
                        break;
                }

                //不重复写入
                if ( AlarmFlag )
                {
                    // An alarm record is built only when AlarmFlag is true, and a new one is added
                    // on each such call. AlarmGroup holds the scale number as text, for example
                    // "3" for scale 3.
                    AlarmModel alarm = new AlarmModel();
                    alarm.AlarmGroup = ScaleNo.ToString();
                    // The scale number picks which work order the alarm is charged to. Scales 1 to
                    // 3 use the current weighing order and its batch.
                    switch ( ScaleNo )
                    {
                        case 1://预设为工单
                        case 2:
                        case 3:
                            alarm.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                            alarm.Batch = CurrentWorkOrder.CurrentBatch;
                            break;
                        // Scale number 0 uses the rubber work order. It gets no ScaleAlarm update
                        // above but is still recorded here.
                        case 0:
                            alarm.WorkOrderNo = CurrentRubberWorkOrder.WorkOrderNo;
                            alarm.Batch = CurrentRubberWorkOrder.CurrentBatch;
                            break;
                        // Scale numbers 10 and 20 both take the same process work order; each is
                        // spelled out as its own case.
                        case 10:
                            alarm.WorkOrderNo = CurrentProcessWorkOrder.WorkOrderNo;
                            alarm.Batch = CurrentProcessWorkOrder.CurrentBatch;
                            break;
                        case 20:
                            alarm.WorkOrderNo = CurrentProcessWorkOrder.WorkOrderNo;
                            alarm.Batch = CurrentProcessWorkOrder.CurrentBatch;
                            break;
                        // Scale number 30 uses the low process work order.
                        case 30:
                            alarm.WorkOrderNo = CurrentLowProcessWorkOrder.WorkOrderNo;
                            alarm.Batch = CurrentLowProcessWorkOrder.CurrentBatch;
                            break;
                        // Any other scale number is recorded with an empty work order and batch 0,
                        // so the alarm is kept even when no order matches.
                        default:
                            alarm.WorkOrderNo = "";
                            alarm.Batch = 0;
                            break;
                    }
                    // The alarm code comes straight from the AlarmNo argument, and the alarm is
                    // only stored after the work order and batch are filled in.
                    alarm.AlarmCode = AlarmNo;//当前报警代码编号
                    AddMachineAlarm( alarm );//添加报警
                }
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
        }
        #endregion

        #region 响应方法
        /// <summary>
        /// 设备运行响应方法
        /// </summary>
        protected virtual void OnPLCRunning()
        {
        }

        /// <summary>
        /// 连接响应方法
        /// </summary>
        /// <param name="isConnection">是否连接正常</param>
        protected virtual void OnPLCStateChange( bool isConnection )
        {
            try
            {
                // A restored connection only acts when the state is Error. A connection event in
                // any other state leaves the button and state as they are.
                if ( isConnection )//如果执行连接正常时的逻辑
                {
                    // runningState only becomes Error in the disconnect branch below, so this
                    // recovery runs only after a disconnect has been seen.
                    if ( runningState == SystemEnum.RunningState.Error )//如果按钮状态是错误状态
                    {
                        // MState is given its own current value here; the state's enum value does
                        // not change.
                        MState = MState;//返回之前状态
                    }
                }
                else//如果执行连接异常时的逻辑
                {
                    // The guard stops a repeated disconnect from setting up the button again once
                    // the state is already Error.
                    if ( runningState != SystemEnum.RunningState.Error )
                    {
                        //系统已停机
                        RunButtonAttribute.TitleName = Application.Current.FindResource( "W0514" ).ToString();
                        // The run button is given the error colors and disabled, so it can't be
                        // pressed while the connection is down. The text comes from the
                        // application resource W0514.
                        RunButtonAttribute.Background = ErrorBackgroundColor;
                        RunButtonAttribute.Foreground = ErrorForegroundColor;
                        RunButtonAttribute.Enable = false;
                        // Setting Error here is what lets the connected branch above detect the
                        // recovery later.
                        runningState = SystemEnum.RunningState.Error;
                    }
                }
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
        }

        /// <summary>
        /// 秤生成量完成响应方法
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        protected virtual void OnScaleMeteringComplete( ScaleType ScaleType )
        {

        }

        /// <summary>
        /// 秤排料完成响应方法
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        protected virtual void OnScaleDischargeComplete( ScaleType ScaleType )
        {

        }

        /// <summary>
        /// 中检查完成响应方法
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        protected virtual void OnScaleMiddleCheckComplete( ScaleType ScaleType )
        {

        }

        /// <summary>
        /// 中取完成响应方法
        /// </summary>
        /// <param name="ScaleType">秤类型</param>
        protected virtual void OnScaleMiddleDischargeComplete( ScaleType ScaleType )
        {

        }

        /// <summary>
        /// A推料斗呼出本地
        /// </summary>
        protected virtual void OnLocalCallA()
        {
        }

        /// <summary>
        /// A推料斗呼出远程
        /// </summary>
        protected virtual void OnRemoteCallA()
        { }

        /// <summary>
        /// B推料斗呼出本地
        /// </summary>
        protected virtual void OnLocalCallB()
        {
        }

        /// <summary>
        /// B推料斗呼出远程
        /// </summary>
        protected virtual void OnRemoteCallB()
        { }

        /// <summary>
        /// A推料完成响应方法
        /// </summary>
        protected virtual void OnADischargeComplete()
        {
        }

        /// <summary>
        /// B推料完成响应方法
        /// </summary>
        protected virtual void OnBDischargeComplete()
        {
        }

        /// <summary>
        /// 系统复位响应方法
        /// </summary>
        protected virtual void OnSystemReset( bool isReset )
        {
            try
            {
                #region 清除称对象 
                // Each scale is null-checked before Dispose, so a reset works even when a scale
                // object was never created.
                if ( HostScale != null )
                {
                    HostScale.Dispose(); /*手动释放秤类及定时器*/
                }
                if ( DeputyScale != null )
                {
                    DeputyScale.Dispose(); /*手动释放秤类及定时器*/
                }
                if ( LiquidScale != null )
                {
                    LiquidScale.Dispose(); /*手动释放秤类及定时器*/
                }
                #endregion

                //有报警设备保持状态
                if ( MachineParametersNotify.Auto )
                {
                    // With Auto set, the machine goes back to IDLE. Otherwise it goes to MANUAL.
                    // This is set after the scales are disposed and before the live values are
                    // cleared.
                    MState = SystemEnum.RunningState.IDLE;
                }
                else
                {
                    MState = SystemEnum.RunningState.MANUAL;
                }

                // The live-value objects, unlike the scales, are disposed with no null check, so
                // this step relies on all three being set.
                HostRealTimeValue.Dispose();
                DeputyRealTimeValue.Dispose();
                LiquidRealTimeValue.Dispose();

                // The top, center and bottom process configs and the current process work order
                // are disposed as well. Only the process work order is cleared this way here, not
                // the weighing or rubber orders.
                TopProcessConfig.Dispose();
                CenterProcessConfig.Dispose();
                BottomProcessConfig.Dispose();

                CurrentProcessWorkOrder.Dispose();

                // Empties the work-order list and the call, feeding and rubber feeding queues, so
                // no work queued before the reset is picked up afterwards.
                listWorkOrders.Clear();//加料工单
                CallSelectQueue.Clear();//呼料集合
                FeedingSelectQueue.Clear();
                RubberFeedingQueue.Clear();
                //PLC初始复位信号
                isAuto_Manual = true;
                // These flags are all set to true as the PLC's starting reset signals. The last
                // one is marked as enabling the PLC's own scan-and-write.
                isLightsSignal = true;
                isPause = true;
                isPCControlReset = true;
                isPCReady = true;//PLC开启自主扫描写入标志

                // The handshake objects for calls, discharge completion, metering stop, system
                // reset and auto check are disposed after the PLC flags are set.
                IPLCRepuestHandshakeBCall.Dispose();
                IPLCRepuestHandshakeACall.Dispose();
                IPCRequestHandshakeADischargeComplete.Dispose();
                IPCRequestHandshakeBDischargeComplete.Dispose();
                IPCRequestHandshakeMeteringStop.Dispose();
                IPCRequestHandshakeSystemReset.Dispose();
                IPLCRepuestHandshakeAutoCheck.Dispose(); 

                // Clears the light-number map and sets rEnable back to true on the machine
                // parameters.
                dicLightNum.Clear();
                MachineParametersNotify.rEnable = true;

                // Metering is cleared to false, the value a fresh start expects.
                Metering = false;

                // The LED end step gets the same isReset value this method received. The
                // fool-proofing reset then runs only when SystemSetting.FoolProofing is on, and it
                // calls the timer-complete handler directly with a null argument.
                OnLed_ProEnd( isReset );
                //初始化防二次装袋置位
                if ( SystemSetting.FoolProofing ) DountdownBucketCoverClosed_TimeElapsedComplete( null );
            }
            catch ( Exception ex )
            {
                Log.GetIns().WriteErrorLog( ex );
            }
        }
        #endregion
    }
}
