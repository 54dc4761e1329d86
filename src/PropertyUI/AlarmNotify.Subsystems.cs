/*
 * Holds the alarm flags for the weighing stations and plant subsystems as private booleans, and
 * exposes six of them as properties whose setters keep the ImportantAlarm dictionary in step with
 * the flag. A change to one of these properties follows a fixed order. It first adds or removes an
 * ImportantAlarm entry keyed by the property name, with its alarm code as the value. It then calls
 * AlarmChange and raises ScaleAlarmEvent with AlarmEnum.OtherAlarm, channel 0, a scale number, the
 * new flag and the code. Only after that does it store the new value. Assigning the value a
 * property already holds does nothing, so a source that writes the same reading on every poll
 * produces one dictionary update and one event per edge.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 报警通知
    /// </summary>
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// 报警事件
        /// </summary>
        public delegate void ScaleAlarmEventArgs(Common.SystemManage.SystemEnum.AlarmEnum AlarmType, int ChannelNo, int ScaleNo, bool AlarmFlag, string AlarmNo, object obj);


        /// <summary>
        /// 释放报警事件
        /// </summary>
        /// <param name="AlarmFlag">0:超时--恢复正常 1:火警紧急释放--恢复正常 2:火警发生释放--打开 3：火警消失释放--关闭</param>
        public delegate void ScaleStateEventArgs(Common.SystemManage.SystemEnum.AlarmEnum AlarmType, Common.SystemManage.SystemEnum.AlarmMessageEnum AlarmMessage, int ChannelNo, int ScaleNo, int AlarmFlag, string AlarmNo, object obj);


        /// <summary>
        /// 重要报警记录字典
        /// </summary>
        Dictionary<string, string> ImportantAlarm = new Dictionary<string, string>();
        /// <summary>
        /// Error text for this notifier; it starts as an empty string rather than null, so reading
        /// it before any error is set gives "".
        /// </summary>
        private string _ErrorMassage = "";

        /// <summary>
        /// Host station flags, one per condition. Each starts false, so a new instance reports no
        /// host condition until a value is assigned.
        /// </summary>
        private bool _HostTimeout = false;
        private bool _HostBlowerOverload = false;
        private bool _HostVibrationMotorOverload = false;
        private bool _HostSaidReadValueOverRange = false;
        private bool _HostCommunicationAnomaly = false;
        private bool _HostMiddleBucketMotionMotorOverload = false;
        private bool _HostMotorOverload = false;
        private bool _HostScrap = false;
        private bool _HostmiddleBucketScrap = false;
        private bool _HostStorageBucketVibrationMotorOverload = false;


        /// <summary>
        /// Deputy station flags; these mirror the host group name for name and also all start
        /// false.
        /// </summary>
        private bool _DeputyTimeout = false;
        private bool _DeputyBlowerOverload = false;
        private bool _DeputyVibrationMotorOverload = false;
        private bool _DeputySaidReadValueOverRange = false;
        private bool _DeputyCommunicationAnomaly = false;
        private bool _DeputyMiddleBucketMotionMotorOverload = false;
        private bool _DeputyMotorOverload = false;
        private bool _DeputyScrap = false;
        private bool _DeputymiddleBucketScrap = false;
        private bool _DeputyStorageBucketVibrationMotorOverload = false;


        /// <summary>
        /// Liquid station flags, plus the emergency stop and stress shortage flags, which sit in
        /// this block but carry no Liquid prefix in their names.
        /// </summary>
        private bool _LiquidTimeout = false;
        private bool _LiquidMotorOverload = false;
        private bool _StressShortage = false;
        private bool _LiquidSaidReadValueOverRange = false;
        private bool _LiquidCommunicationAnomaly = false;
        private bool _EmergencyStop = false;
        private bool _LiquidScrap = false;
        private bool _LiquidmiddleBucketScrap = false;

        /// <summary>
        /// Host metering flags, one per position numbered 1 to 12; the number is in the field name,
        /// so each position has its own flag.
        /// </summary>
        private bool _HostMeteringOverproof_NO_1 = false;
        private bool _HostMeteringOverproof_NO_2 = false;
        private bool _HostMeteringOverproof_NO_3 = false;
        private bool _HostMeteringOverproof_NO_4 = false;
        private bool _HostMeteringOverproof_NO_5 = false;
        private bool _HostMeteringOverproof_NO_6 = false;
        private bool _HostMeteringOverproof_NO_7 = false;
        private bool _HostMeteringOverproof_NO_8 = false;
        private bool _HostMeteringOverproof_NO_9 = false;
        private bool _HostMeteringOverproof_NO_10 = false;
        private bool _HostMeteringOverproof_NO_11 = false;
        private bool _HostMeteringOverproof_NO_12 = false;

        /// <summary>
        /// Deputy metering flags for positions 1 to 12, laid out the same way as the host set.
        /// </summary>
        private bool _DeputyMeteringOverproof_NO_1 = false;
        private bool _DeputyMeteringOverproof_NO_2 = false;
        private bool _DeputyMeteringOverproof_NO_3 = false;
        private bool _DeputyMeteringOverproof_NO_4 = false;
        private bool _DeputyMeteringOverproof_NO_5 = false;
        private bool _DeputyMeteringOverproof_NO_6 = false;
        private bool _DeputyMeteringOverproof_NO_7 = false;
        private bool _DeputyMeteringOverproof_NO_8 = false;
        private bool _DeputyMeteringOverproof_NO_9 = false;
        private bool _DeputyMeteringOverproof_NO_10 = false;
        private bool _DeputyMeteringOverproof_NO_11 = false;
        private bool _DeputyMeteringOverproof_NO_12 = false;


        /// <summary>
        /// Liquid metering flags for positions 1 to 12, following the same per-position layout as
        /// the host and deputy sets.
        /// </summary>
        private bool _LiquidMeteringOverproof_NO_1 = false;
        private bool _LiquidMeteringOverproof_NO_2 = false;
        private bool _LiquidMeteringOverproof_NO_3 = false;
        private bool _LiquidMeteringOverproof_NO_4 = false;
        private bool _LiquidMeteringOverproof_NO_5 = false;
        private bool _LiquidMeteringOverproof_NO_6 = false;
        private bool _LiquidMeteringOverproof_NO_7 = false;
        private bool _LiquidMeteringOverproof_NO_8 = false;
        private bool _LiquidMeteringOverproof_NO_9 = false;
        private bool _LiquidMeteringOverproof_NO_10 = false;
        private bool _LiquidMeteringOverproof_NO_11 = false;
        private bool _LiquidMeteringOverproof_NO_12 = false;


        /// <summary>
        /// Host spiral storage bucket high-level flags, suffixed 01 to 12 with two digits, unlike
        /// the NO_n suffix used by the metering flags.
        /// </summary>
        private bool _HostSpiralStorageBucketHighbinlevel_01 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_02 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_03 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_04 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_05 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_06 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_07 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_08 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_09 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_10 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_11 = false;
        private bool _HostSpiralStorageBucketHighbinlevel_12 = false;

        /// <summary>
        /// Deputy spiral storage bucket high-level flags, positions 01 to 12.
        /// </summary>
        private bool _DeputySpiralStorageBucketHighbinlevel_01 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_02 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_03 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_04 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_05 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_06 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_07 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_08 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_09 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_10 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_11 = false;
        private bool _DeputySpiralStorageBucketHighbinlevel_12 = false;

        /// <summary>
        /// Host spiral storage bucket low-level flags, positions 01 to 12, kept separate from the
        /// high-level set so both can be true at once.
        /// </summary>
        private bool _HostSpiralStorageBucketLowbinlevel_01 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_02 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_03 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_04 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_05 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_06 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_07 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_08 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_09 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_10 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_11 = false;
        private bool _HostSpiralStorageBucketLowbinlevel_12 = false;

        /// <summary>
        /// Deputy spiral storage bucket low-level flags, positions 01 to 12.
        /// </summary>
        private bool _DeputySpiralStorageBucketLowbinlevel_01 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_02 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_03 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_04 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_05 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_06 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_07 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_08 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_09 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_10 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_11 = false;
        private bool _DeputySpiralStorageBucketLowbinlevel_12 = false;


        /// <summary>
        /// Area one low-level flags for twelve positions.
        /// </summary>
        private bool _OneAreaLowDataLevel_NO_1 = false;
        private bool _OneAreaLowDataLevel_NO_2 = false;
        private bool _OneAreaLowDataLevel_NO_3 = false;
        private bool _OneAreaLowDataLevel_NO_4 = false;
        private bool _OneAreaLowDataLevel_NO_5 = false;
        private bool _OneAreaLowDataLevel_NO_6 = false;
        private bool _OneAreaLowDataLevel_NO_7 = false;
        private bool _OneAreaLowDataLevel_NO_8 = false;
        private bool _OneAreaLowDataLevel_NO_9 = false;
        private bool _OneAreaLowDataLevel_NO_10 = false;
        private bool _OneAreaLowDataLevel_NO_11 = false;
        private bool _OneAreaLowDataLevel_NO_12 = false;

        /// <summary>
        /// Area one liquid low-level flags, which run to only eight positions, against twelve for
        /// the powder set above.
        /// </summary>
        private bool _OneAreaLiquidLowDataLevel_NO_1 = false;
        private bool _OneAreaLiquidLowDataLevel_NO_2 = false;
        private bool _OneAreaLiquidLowDataLevel_NO_3 = false;
        private bool _OneAreaLiquidLowDataLevel_NO_4 = false;
        private bool _OneAreaLiquidLowDataLevel_NO_5 = false;
        private bool _OneAreaLiquidLowDataLevel_NO_6 = false;
        private bool _OneAreaLiquidLowDataLevel_NO_7 = false;
        private bool _OneAreaLiquidLowDataLevel_NO_8 = false;

        /// <summary>
        /// Area two low-level flags for twelve positions, matching area one.
        /// </summary>
        private bool _TwoAreaLowDataLevel_NO_1 = false;
        private bool _TwoAreaLowDataLevel_NO_2 = false;
        private bool _TwoAreaLowDataLevel_NO_3 = false;
        private bool _TwoAreaLowDataLevel_NO_4 = false;
        private bool _TwoAreaLowDataLevel_NO_5 = false;
        private bool _TwoAreaLowDataLevel_NO_6 = false;
        private bool _TwoAreaLowDataLevel_NO_7 = false;
        private bool _TwoAreaLowDataLevel_NO_8 = false;
        private bool _TwoAreaLowDataLevel_NO_9 = false;
        private bool _TwoAreaLowDataLevel_NO_10 = false;
        private bool _TwoAreaLowDataLevel_NO_11 = false;
        private bool _TwoAreaLowDataLevel_NO_12 = false;

        /// <summary>
        /// Area two liquid low-level flags, eight positions as in area one.
        /// </summary>
        private bool _TwoAreaLiquidLowDataLevel_NO_1 = false;
        private bool _TwoAreaLiquidLowDataLevel_NO_2 = false;
        private bool _TwoAreaLiquidLowDataLevel_NO_3 = false;
        private bool _TwoAreaLiquidLowDataLevel_NO_4 = false;
        private bool _TwoAreaLiquidLowDataLevel_NO_5 = false;
        private bool _TwoAreaLiquidLowDataLevel_NO_6 = false;
        private bool _TwoAreaLiquidLowDataLevel_NO_7 = false;
        private bool _TwoAreaLiquidLowDataLevel_NO_8 = false;


        /// <summary>
        /// Area one equipment fault flags; the two dust collector flags for zones one and two are
        /// grouped here as well.
        /// </summary>
        private bool _OneAreaControlBoxError = false;
        private bool _OneAreaVibrationMotorOverload = false;
        private bool _OneAreaStirMotorOverload = false;
        private bool _OneAreaOilingMotorOverload = false;
        private bool _DustCollectorMotorOfZoneOneOverload = false;
        private bool _DustCollectorMotorOfZoneTwoOverload = false;

        /// <summary>
        /// Area two equipment fault flags, matching the area one set except that area two has no
        /// dust collector flags here.
        /// </summary>
        private bool _TwoAreaControlBoxError = false;
        private bool _TwoAreaVibrationMotorOverload = false;
        private bool _TwoAreaStirMotorOverload = false;
        private bool _TwoAreaOilingMotorOverload = false;

        /// <summary>
        /// Precipitron full flags, one per area.
        /// </summary>
        private bool _OneAreaPrecipitronFull = false;
        private bool _TwoAreaPrecipitronFull = false;

        /// <summary>
        /// Feed overload flags for lines A and B.
        /// </summary>
        private bool _A_LineFeedOverload = false;
        private bool _B_LineFeedOverload = false;

        /// <summary>
        /// Partial error flags, split by line (A, B) and by material (powder, liquid), which gives
        /// four independent flags.
        /// </summary>
        private bool _A_LinePowderPartialError = false;
        private bool _B_LinePowderPartialError = false;
        private bool _A_LineLiquidPartialError = false;
        private bool _B_LineLiquidPartialError = false;

        /// <summary>
        /// Fan overload flags for the host and deputy stations.
        /// </summary>
        private bool _HostFanOverload = false;
        private bool _DeputyFanOverload = false;

        /// <summary>
        /// Discharge error flags, one pair per station: the station itself and its middle bucket.
        /// </summary>
        private bool _HostDischargeError = false;
        private bool _HostMiddleBucketDischargeError = false;
        private bool _DeputyDischargeError = false;
        private bool _DeputyMiddleBucketDischargeError = false;
        private bool _LiquidDischargeError = false;
        private bool _LiquidMiddleBucketDischargeError = false;

        /// <summary>
        /// Communication error flags for the material box and valve box of each area.
        /// </summary>
        private bool _OneAreaMaterialBoxCommunicationError = false;
        private bool _TwoAreaMaterialBoxCommunicationError = false;
        private bool _OneAreaValveBoxCommunicationError = false;
        private bool _TwoAreaValveBoxCommunicationError = false;

        /// <summary>
        /// A single host call-local flag, initially false.
        /// </summary>
        private bool _HostCallLocal = false;

        #region 胶称
        /// <summary>
        /// 急停
        /// </summary>
        private bool _RubberEmergencyStop = false;
        /// <summary>
        /// 电机超载1
        /// </summary>
        private bool _RubberMotorOverload1 = false;
        /// <summary>
        /// 电机超载2
        /// </summary>
        private bool _RubberMotorOverload2 = false;
        /// <summary>
        /// 电机超载3
        /// </summary>
        private bool _RubberMotorOverload3 = false;
        /// <summary>
        /// 泄料
        /// </summary>
        private bool _RubberScrap = false;
        /// <summary>
        /// 出料（底开门）
        /// </summary>
        private bool _RubberDeliveryScrap = false;
        /// <summary>
        /// 出交超时
        /// </summary>
        private bool _RubberMeasurementTimeout = false;
        /// <summary>
        /// 通讯异常
        /// </summary>
        private bool _RubberCommunicationError = false;

        /// <summary>
        /// 数据库操作错误
        /// </summary>
        private bool _DataBaseError = false;
        #endregion

        #region 双锥机
        /// <summary>
        /// 胶料投料门异常
        /// </summary>
        private bool _MixerRubberFeedingGateAbnormal = false;
        /// <summary>
        /// 顶栓异常（上顶栓不到位，或者对应投料门没关到位）
        /// </summary>
        private bool _MixerTopRamAbnormal = false;
        /// <summary>
        /// 出料门异常（门下限位不到位，或者对应投料门没有关到位）
        /// </summary>
        private bool _MixerDischargeGateAbnormal = false;

        /// <summary>
        /// 出料门插销异常（下销不到位）
        /// </summary>
        private bool _MixerDischargeGateBoltAbnormal = false;

        /// <summary>
        /// 轮心温度过高
        /// </summary>
        private bool _MixerTemperatureTooHigh = false;

        /// <summary>
        /// 电机过流
        /// </summary>
        private bool _MixerCurrentTooHigh = false;

        /// <summary>
        /// 通讯异常
        /// </summary>
        private bool _MixerCommunicationAbnormal = false;

        /// <summary>
        /// 功率过大
        /// </summary>
        private bool _MixerPowerTooHigh = false;

        /// <summary>
        /// 料包条件不满足
        /// </summary>
        private bool _ConditionsNotSatisfied = false;


        /// <summary>
        /// 跟高速罐通讯异常
        /// </summary>
        private bool _MixerHighCommunicationAbnormal = false;

        /// <summary>
        /// 主机电机停止
        /// </summary>
        private bool _MixerHostMotorStop = false;

        /// <summary>
        /// 上顶栓不到位
        /// </summary>
        private bool _MixerTopRamUpNoEnough = false;
        /// <summary>
        /// 对应投料门没关到位
        /// </summary>
        private bool _MixerFeedingDoorNoOpenEnough = false;
        /// <summary>
        /// 出料门没关到位
        /// </summary>
        private bool _MixerDischargeDoorNoOPenEnough = false;
        /// <summary>
        /// 预放未放
        /// </summary>
        private bool _MixerAdvanceNotPlace = false;

        /// <summary>
        /// 控制模式
        /// </summary>
        private bool _MixerControlMode = false;
        #endregion

        /// <summary>
        /// OPC连接状态
        /// </summary>
        private int _OPCConnectionState = 0;


        #region 除尘系统异常
        /// <summary>
        /// 主风机电机过载
        /// </summary>
        private bool _TheMainFanMotorOverload_01 = false;
        /// <summary>
        /// 主风机电机过载
        /// </summary>
        private bool _TheMainFanMotorOverload_02 = false;
        /// <summary>
        /// 主风机电机过载
        /// </summary>
        private bool _TheMainFanMotorOverload_03 = false;

        /// <summary>
        /// 副风机电机过载
        /// </summary>
        private bool _TheDeputyFanMotorOverload_01 = false;
        /// <summary>
        /// 副风机电机过载
        /// </summary>
        private bool _TheDeputyFanMotorOverload_02 = false;
        /// <summary>
        /// 副风机电机过载
        /// </summary>
        private bool _TheDeputyFanMotorOverload_03 = false;

        /// <summary>
        /// 主风机气压过载
        /// </summary>
        private bool _TheMainFanPressureOverload_01 = false;
        /// <summary>
        /// 主风机气压过载
        /// </summary>
        private bool _TheMainFanPressureOverload_02 = false;
        /// <summary>
        /// 主风机气压过载
        /// </summary>
        private bool _TheMainFanPressureOverload_03 = false;

        /// <summary>
        /// 副风机气压过载
        /// </summary>
        private bool _TheDeputyFanPressureOverload_01 = false;
        /// <summary>
        /// 副风机气压过载
        /// </summary>
        private bool _TheDeputyFanPressureOverload_02 = false;
        /// <summary>
        /// 副风机气压过载
        /// </summary>
        private bool _TheDeputyFanPressureOverload_03 = false;

        /// <summary>
        /// 主绞龙电机过载
        /// </summary>
        private bool _TheMainSpiralMotorOverload = false;
        /// <summary>
        /// 主搅拌电机过载
        /// </summary>
        private bool _TheMainStirMotorOverload = false;
        /// <summary>
        /// 副绞龙电机过载
        /// </summary>
        private bool _TheDeputySpiralMotorOverload = false;
        /// <summary>
        /// 副搅拌电机过载
        /// </summary>
        private bool _TheDeputyStirMotorOverload = false;
        /// <summary>
        /// 主变频器过载
        /// </summary>
        private bool _TheMainInverterOverload = false;
        /// <summary>
        /// 副变频器过载
        /// </summary>
        private bool _TheDeputyInverterOverload = false;

        /// <summary>
        /// 小配料通讯异常
        /// </summary>
        private bool _SmallCommunicationAbnormal = false;

        /// <summary>
        /// 凹页器系统异常
        /// </summary>
        private bool _AbsorptionSystemAbnormal = false;
        #endregion

        #region 高速罐称量系统异常
        /// <summary>
        /// 高速投料门异常
        /// </summary>
        private bool _HMixerFeedingDoorAbnormal = false;

        /// <summary>
        /// 高速出料门异常
        /// </summary>
        private bool _HDischargeDoorAbnormal = false;

        /// <summary>
        /// 低速出料门异常
        /// </summary>
        private bool _LDischargeDoorAbnormal = false;

        /// <summary>
        /// 高速电机异常
        /// </summary>
        private bool _HMotorAbnormal = false;

        /// <summary>
        /// 低速电机异常
        /// </summary>
        private bool _LMotorAbnormal = false;

        /// <summary>
        /// 高速电机电流过大
        /// </summary>
        private bool _HMixerCurrentTooHigh = false;

        /// <summary>
        /// 低速称量电机电流过大
        /// </summary>
        private bool _LMixerCurrentTooHigh = false;

        /// <summary>
        /// 高速轮心温度过高
        /// </summary>
        private bool _HMixerTemperatureTooHigh = false;

        /// <summary>
        /// 低速轮心温度过高
        /// </summary>
        private bool _LMixerTemperatureTooHigh = false;

        /// <summary>
        /// 高速料包条件不满足
        /// </summary>
        private bool _HighConditionsNotSatisfied = false;

        /// <summary>
        /// 低速料包条件不满足
        /// </summary>
        private bool _LowConditionsNotSatisfied = false;

        /// <summary>
        /// 称量PLC通讯异常
        /// </summary>
        private bool _ScaleCommunicationAbnormal = false;

        /// <summary>
        /// 跟高速罐通讯异常
        /// </summary>
        private bool _HMixerCommunicationAbnormal = false;

        /// <summary>
        /// 平下料停止等待下料
        /// </summary>
        private bool _HWaitDischarge = false;

        /// <summary>
        /// 高速罐主机电机停止
        /// </summary>
        private bool _HMixerHostMotorStop = false;

        /// <summary>
        /// 低速罐主机电机停止
        /// </summary>
        private bool _LMixerHostMotorStop = false;

        /// <summary>
        /// 高速出料门没关到位
        /// </summary>
        private bool _HMixerDischargeDoorNoOPenEnough = false;

        /// <summary>
        /// 低速出料门没关到位
        /// </summary>
        private bool _LMixerDischargeDoorNoOPenEnough = false;

        /// <summary>
        /// 高速控制模式
        /// </summary>
        private bool _HMixerControlMode = false;

        /// <summary>
        /// 高速投料门没关到位
        /// </summary>
        private bool _HMixerFeedingDoorNoOpenEnough = false;

        /// <summary>
        /// 交溷平台的PC报警标识位
        /// </summary>
        private bool _PCAlarm1 = false;

        /// <summary>
        /// OPC服务器死机
        /// </summary>
        private bool _OPCServerShutDown = false;
        #endregion


        /// <summary>
        /// 主配衡器上升下降受限
        /// </summary>
        private bool _HostCalibrateUpDownAbnormal = false;

        /// <summary>
        /// 粉副配衡器上升下降受限
        /// </summary>
        private bool _DeputyCalibrateUpDownAbnormal = false;


        /// <summary>
        /// 液体校正器上升下降受限
        /// </summary>
        private bool _LiquidCalibrateUpDownAbnormal = false;

        /// <summary>
        /// 校重台PLC连接异常
        /// </summary>
        private bool _CalibrationPlcCommunicationAbnormal = false;

        /// <summary>
        /// 主粉变频器通讯异常
        /// </summary>
        private bool _Host_FrequencyConverterCommunicationAbnormal = false;

        /// <summary>
        /// 副粉变频器通讯异常
        /// </summary>
        private bool _Deputy_FrequencyConverterCommunicationAbnormal = false;

        #region 报警属性

        /// <summary>
        /// 主配衡器上升下降受限
        /// </summary>
        public bool HostCalibrateUpDownAbnormal
        {
            // Returns the stored field. Because the setter writes the field last, a
            // ScaleAlarmEvent handler or AlarmChange that reads this property during a change
            // still sees the previous value.
            get { return _HostCalibrateUpDownAbnormal; }
            set
            {
                // Skips everything when the value is unchanged. For example, assigning true twice
                // adds the A559 entry and raises the event once only.
                if (_HostCalibrateUpDownAbnormal != value)
                {
                    if (value)
                    {
                        // The key check keeps Dictionary.Add from throwing ArgumentException when
                        // the key is already present. That can happen if a handler threw on an
                        // earlier attempt: the dictionary was updated, but the field was never
                        // set, so the next assignment runs this branch again.
                        if (!ImportantAlarm.ContainsKey("HostCalibrateUpDownAbnormal"))
                        {
                            ImportantAlarm.Add("HostCalibrateUpDownAbnormal", "A559");
                        }
                    }
                    else
                    {
                        // On clearing, the entry is removed so that ImportantAlarm holds only the
                        // alarms whose flag is being raised. Removing a missing key is guarded and
                        // has no effect.
                        if (ImportantAlarm.ContainsKey("HostCalibrateUpDownAbnormal"))
                        {
                            ImportantAlarm.Remove("HostCalibrateUpDownAbnormal");
                        }
                    }
                    // Called after the dictionary update, so AlarmChange observes the new
                    // ImportantAlarm contents but the old _HostCalibrateUpDownAbnormal value.
                    AlarmChange();
                    // Raising true gives handlers (OtherAlarm, 0, 1, true, "A559", null), and
                    // clearing gives the same arguments with false. The null-conditional invoke
                    // skips the call when there are no subscribers.
                    ScaleAlarmEvent?.Invoke(Common.SystemManage.SystemEnum.AlarmEnum.OtherAlarm, 0, 1, value, "A559", null);
                    // Stored only after AlarmChange and every handler return. If either throws,
                    // the field keeps its old value and a repeat of the same assignment runs the
                    // whole sequence again.
                    _HostCalibrateUpDownAbnormal = value;
                }
            }
        }

        /// <summary>
        /// 粉副配衡器上升下降受限
        /// </summary>
        public bool DeputyCalibrateUpDownAbnormal
        {
            get { return _DeputyCalibrateUpDownAbnormal; }
            set
            {
                // Same change guard as the host property. Only a real edge reaches the dictionary
                // and the event.
                if (_DeputyCalibrateUpDownAbnormal != value)
                {
                    if (value)
                    {
                        // Adds the entry under the key "DeputyCalibrateUpDownAbnormal" with code
                        // A560, and only when that key is absent, so a retried raise does not
                        // throw.
                        if (!ImportantAlarm.ContainsKey("DeputyCalibrateUpDownAbnormal"))
                        {
                            ImportantAlarm.Add("DeputyCalibrateUpDownAbnormal", "A560");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyCalibrateUpDownAbnormal"))
                        {
                            ImportantAlarm.Remove("DeputyCalibrateUpDownAbnormal");
                        }
                    }
                    // AlarmChange sees the updated dictionary, but the field still holds the
                    // previous value at this point.
                    AlarmChange();
                    // Handlers receive scale number 2 and code A560. For example, a rising edge
                    // yields (OtherAlarm, 0, 2, true, "A560", null).
                    ScaleAlarmEvent?.Invoke(Common.SystemManage.SystemEnum.AlarmEnum.OtherAlarm, 0, 2, value, "A560", null);
                    // Written last, after every notification has returned.
                    _DeputyCalibrateUpDownAbnormal = value;
                }
            }
        }
        /// <summary>
        /// 液体校正器上升下降受限
        /// </summary>
        public bool LiquidCalibrateUpDownAbnormal
        {
            get { return _LiquidCalibrateUpDownAbnormal; }
            set
            {
                // Unchanged assignments are ignored, so repeated writes of the same state give one
                // event per transition.
                if (_LiquidCalibrateUpDownAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidCalibrateUpDownAbnormal"))
                        {
                            // The liquid entry carries code A561 under its own property-name key,
                            // so it can coexist in ImportantAlarm with the host and deputy
                            // entries.
                            ImportantAlarm.Add("LiquidCalibrateUpDownAbnormal", "A561");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidCalibrateUpDownAbnormal"))
                        {
                            ImportantAlarm.Remove("LiquidCalibrateUpDownAbnormal");
                        }
                    }
                    AlarmChange();
                    // Handlers receive scale number 3 and code A561. For example, a falling edge
                    // yields (OtherAlarm, 0, 3, false, "A561", null).
                    ScaleAlarmEvent?.Invoke(Common.SystemManage.SystemEnum.AlarmEnum.OtherAlarm, 0, 3, value, "A561", null);
                    // The field updates after notification, so a handler reading
                    // LiquidCalibrateUpDownAbnormal gets the old value.
                    _LiquidCalibrateUpDownAbnormal = value;
                }
            }
        }

        /// <summary>
        /// 校重台PLC连接异常
        /// </summary>
        public bool CalibrationPlcCommunicationAbnormal
        {
            get { return _CalibrationPlcCommunicationAbnormal; }
            set
            {
                // Same edge-only guard: the dictionary, AlarmChange and the event are touched only
                // when the flag flips.
                if (_CalibrationPlcCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("CalibrationPlcCommunicationAbnormal"))
                        {
                            // Recorded under code A564 while the connection fault is raised.
                            ImportantAlarm.Add("CalibrationPlcCommunicationAbnormal", "A564");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("CalibrationPlcCommunicationAbnormal"))
                        {
                            ImportantAlarm.Remove("CalibrationPlcCommunicationAbnormal");
                        }
                    }
                    AlarmChange();
                    // Uses scale number 100, which the two frequency converter properties below
                    // also pass. A handler therefore has to tell these three alarms apart by the
                    // AlarmNo argument (A564, A484 or A485), not by ScaleNo.
                    ScaleAlarmEvent?.Invoke(Common.SystemManage.SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A564", null);
                    // Assigned after the event so that the stored flag changes only once all
                    // handlers have run.
                    _CalibrationPlcCommunicationAbnormal = value;
                }
            }
        }

        /// <summary>
        /// 主粉变频器通讯异常
        /// </summary>
        public bool Host_FrequencyConverterCommunicationAbnormal
        {
            get { return _Host_FrequencyConverterCommunicationAbnormal; }
            set
            {
                // Ignores assignments that match the stored value.
                if (_Host_FrequencyConverterCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Host_FrequencyConverterCommunicationAbnormal"))
                        {
                            // The host converter entry uses code A484, which is numbered well
                            // below the A559 to A564 calibration codes. Handlers should match on
                            // the exact code, not on a range.
                            ImportantAlarm.Add("Host_FrequencyConverterCommunicationAbnormal", "A484");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Host_FrequencyConverterCommunicationAbnormal"))
                        {
                            ImportantAlarm.Remove("Host_FrequencyConverterCommunicationAbnormal");
                        }
                    }
                    AlarmChange();
                    // Shares scale number 100 with the calibration PLC and deputy converter
                    // alarms. For example, a rising edge yields (OtherAlarm, 0, 100, true, "A484",
                    // null).
                    ScaleAlarmEvent?.Invoke(Common.SystemManage.SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A484", null);
                    // Set last, as in the other alarm setters.
                    _Host_FrequencyConverterCommunicationAbnormal = value;
                }
            }
        }

        /// <summary>
        /// 副粉变频器通讯异常
        /// </summary>
        public bool Deputy_FrequencyConverterCommunicationAbnormal
        {
            get { return _Deputy_FrequencyConverterCommunicationAbnormal; }
            set
            {
                // Edge-only guard: only a transition reaches the dictionary and the event.
                if (_Deputy_FrequencyConverterCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("Deputy_FrequencyConverterCommunicationAbnormal"))
                        {
                            // The deputy converter entry uses code A485 under its own key, so it
                            // is independent of the host converter entry.
                            ImportantAlarm.Add("Deputy_FrequencyConverterCommunicationAbnormal", "A485");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("Deputy_FrequencyConverterCommunicationAbnormal"))
                        {
                            ImportantAlarm.Remove("Deputy_FrequencyConverterCommunicationAbnormal");
                        }
                    }
                    AlarmChange();
                    // A falling edge yields (OtherAlarm, 0, 100, false, "A485", null). Only the
                    // code separates this from the host converter and calibration PLC alarms.
                    ScaleAlarmEvent?.Invoke(Common.SystemManage.SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A485", null);
                    // Stored after notification; if a handler throws, the flag stays at its old
                    // value.
                    _Deputy_FrequencyConverterCommunicationAbnormal = value;
                }
            }
        }
        #endregion


    }
}
