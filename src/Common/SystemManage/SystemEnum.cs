/*
 * The enums are nested in one static class so callers can import them all with a using-static
 * directive. Many of them are fixed to outside numbers: PLC item handles, memory indexes and
 * database codes. In those enums the members with no explicit value take the next number, so
 * adding or reordering a member shifts every member after it.
 */
using System;

namespace Melvirix.AutoWeighingSystem.Business.Common.SystemManage
{
    /// <summary>The enums of the system, used through `using static ...SystemEnum;`.</summary>
    public static class SystemEnum
    {
        /// <summary>
        /// The values start at 1, so default(ScaleType) is 0 and matches no member.
        /// </summary>
        public enum ScaleType { HostScale = 1, DeputyScale = 2, LiquidScale = 3, RubberScale = 4 }
        public enum RunningState { IDLE, Ready, RUNNING, Pause, MANUAL, Error }
        /// <summary>
        /// MainWindow parses button Tags into these names, so renaming a member breaks that button.
        /// </summary>
        public enum ShowDialogEnum { SystemConfig, FactoryConfig, SystemConfig2, Calibration, FactoryScrewConfig, FoolProofing }
        // values = ClientHandle of the items in device group "PCLightsSignal"
        public enum LightsSignalEnum { ACalledMaterial = 1, AMeasurement, ADischargeReady, ADischarge, BCalledMaterial, BMeasurement, BDischargeReady, BDischarge }
        public enum ManualModeType { MS = 1, DS = 2, LS = 3, HMS = 4 }
        /// <summary>
        /// Each scale has four consecutive codes in the same order (read zero, read calibration,
        /// calibrate, zero setting): host 13 to 16, deputy 17 to 20, liquid 21 to 24. So DCalibrate
        /// is 17 + 2 = 19.
        /// </summary>
        public enum CalibrationEnum { ALLOff = 0, HReadZeroValue = 13, HReadCalibrationValue = 14, HCalibrate = 15, HZeroSetting = 16,
            DReadZeroValue = 17, DReadCalibrationValue = 18, DCalibrate = 19, DZeroSetting = 20,
            LReadZeroValue = 21, LReadCalibrationValue = 22, LCalibrate = 23, LZeroSetting = 24 }
        public enum FactorySettingEnum { FactorySetting, MixerSetting, HighMixerSetting }
        /// <summary>
        /// The first four names mirror ScaleType but count from 0, so HostScale is 0 here and 1 in
        /// ScaleType; a direct cast between the two is off by one.
        /// </summary>
        public enum SystemFactorySettingEnum { HostScale, DeputyScale, LiquidScale, RubberScale, Mixer, DischargeType, HostScrew, DeputyScrew }
        /// <summary>
        /// NotScanning is 0, so a new FormulaDetailModel starts there.
        /// </summary>
        public enum BarcodeScanEnum { NotScanning, WaitScanning, ScanComplete }
        /// <summary>
        /// None is 0, the default meaning no alarm.
        /// </summary>
        public enum AlarmEnum { None, MeasuringSurplus, Overload, TimeOut, OtherAlarm }
        public enum AlarmMessageEnum { OPCConnectionState }
        // order matters: everything before MeteringComplete counts as still metering (SP_MSL_Machine)
        public enum SectionFormulaEnum { DownloadFormula, Metering, MeteringComplete, MiddleChecking, Discharge, Discharging, MiddleDischarge, MiddleDischargeComplete, DischargeComplete }
        public enum MeteringEnum { WaitMetering, Metering, MeteringComplete }
        /// <summary>
        /// The values are implicit: Default 0, CleanUp 1, and so on through Mixing 6 up to
        /// TurningOverAndMixing 10, so a stored Type of 6 casts to Mixing.
        /// </summary>
        public enum ProcessTypeEnum { Default, CleanUp, Discharge, DischargingRubber, Discharging_Float, Discharging_Main, Mixing, Plastication, TopRamFloat, TopRamUp, TurningOverAndMixing } // values must equal DB process Type codes
        public enum HighProcessTypeEnum { HighProcess, LowProcess }
        /// <summary>
        /// Default (0) is a separate value from UnExecuted (1).
        /// </summary>
        public enum ProcessStepStateEnum { Default, UnExecuted, Running, Complete }
        public enum ProcessExecute { ProcessContinue }
        /// <summary>
        /// BlowdownValve, RelayTankBlowdownValve and AirBlowingValveForLiquid have the same numbers
        /// (14 to 16) as the ManualValve members of those names.
        /// </summary>
        public enum PlcMemoryIndexZK { BlowdownValve = 14, RelayTankBlowdownValve = 15, AirBlowingValveForLiquid = 16, BucketNo = 17, AreaNo = 18 }
        /// <summary>
        /// The values are explicit; SP_ML_Machine only acts on AutoDischarge formulas.
        /// </summary>
        public enum FormulaType { AutoDischarge = 0, ManualDischarge = 1 }
        public enum ScaleStatusLight { }
        /// <summary>
        /// Many names here share a number, for example AirMachine, Air_machine and HighLowSpeed are
        /// all 13, so ToString on such a value may return any of its names, while parsing any of
        /// them gives the same number.
        /// </summary>
        public enum ManualValve
        {
            ALLoff = 0,
            /// <summary>
            /// Valve_01 to Valve_12 are 1 to 12.
            /// </summary>
            Valve_01 = 1, Valve_02, Valve_03, Valve_04, Valve_05, Valve_06, Valve_07, Valve_08, Valve_09, Valve_10, Valve_11, Valve_12,
            AirMachine = 13, BlowdownValve = 14, RelayTankBlowdownValve = 15, AirBlowingValveForLiquid = 16,
            /// <summary>
            /// These are second names for 13 to 16.
            /// </summary>
            Air_machine = 13, Blowdowm_valve = 14, Relay_tank_blowdown_valve = 15, Air_blowing_valve_for_liquid = 16,
            P1121 = 17, P1123 = 18,
            Valve1106 = 19, Valve1107 = 20, Valve1108 = 21, Valve1109 = 22,
            /// <summary>
            /// These are second names for 19 to 22, the same numbers as Valve1106 to Valve1109.
            /// </summary>
            ValveToA_P = 19, ValveToA_L = 20, ValveToB_P = 21, ValveToB_L = 22,
            Helix = 200,
            /// <summary>
            /// Helix01 to Helix12 reuse 1 to 12, the Valve_ numbers; only the name tells the two
            /// apart.
            /// </summary>
            Helix01 = 1, Helix02, Helix03, Helix04, Helix05, Helix06, Helix07, Helix08, Helix09, Helix10, Helix11, Helix12,
            HighLowSpeed = 13, ScaleDischarge = 14, MiddleScaleDischarge = 15,
            /// <summary>
            /// Vibration_01 to Vibration_12 are 25 to 36.
            /// </summary>
            Vibration_01 = 25, Vibration_02, Vibration_03, Vibration_04, Vibration_05, Vibration_06, Vibration_07, Vibration_08, Vibration_09, Vibration_10, Vibration_11, Vibration_12,
            ManualSuction_01 = 37, ManualSuction_02, ManualSuction_03,
            /// <summary>
            /// HelixAbsorbing_01 to HelixAbsorbing_12 are 51 to 62.
            /// </summary>
            HelixAbsorbing_01 = 51, HelixAbsorbing_02, HelixAbsorbing_03, HelixAbsorbing_04, HelixAbsorbing_05, HelixAbsorbing_06, HelixAbsorbing_07, HelixAbsorbing_08, HelixAbsorbing_09, HelixAbsorbing_10, HelixAbsorbing_11, HelixAbsorbing_12,
            PLCBucketNo = 71, AreaNo = 72,
            /// <summary>
            /// The three blocks of twelve start at 101, 113 and 125. Start valve k of screw n is
            /// 101 + (k - 1) * 12 + (n - 1), so HelixAbsorbing05ManualStartValve03 is 101 + 24 + 4
            /// = 129.
            /// </summary>
            HelixAbsorbing01ManualStartValve01 = 101, HelixAbsorbing02ManualStartValve01, HelixAbsorbing03ManualStartValve01, HelixAbsorbing04ManualStartValve01, HelixAbsorbing05ManualStartValve01, HelixAbsorbing06ManualStartValve01,
            HelixAbsorbing07ManualStartValve01, HelixAbsorbing08ManualStartValve01, HelixAbsorbing09ManualStartValve01, HelixAbsorbing10ManualStartValve01, HelixAbsorbing11ManualStartValve01, HelixAbsorbing12ManualStartValve01,
            HelixAbsorbing01ManualStartValve02 = 113, HelixAbsorbing02ManualStartValve02, HelixAbsorbing03ManualStartValve02, HelixAbsorbing04ManualStartValve02, HelixAbsorbing05ManualStartValve02, HelixAbsorbing06ManualStartValve02,
            HelixAbsorbing07ManualStartValve02, HelixAbsorbing08ManualStartValve02, HelixAbsorbing09ManualStartValve02, HelixAbsorbing10ManualStartValve02, HelixAbsorbing11ManualStartValve02, HelixAbsorbing12ManualStartValve02,
            HelixAbsorbing01ManualStartValve03 = 125, HelixAbsorbing02ManualStartValve03, HelixAbsorbing03ManualStartValve03, HelixAbsorbing04ManualStartValve03, HelixAbsorbing05ManualStartValve03, HelixAbsorbing06ManualStartValve03,
            HelixAbsorbing07ManualStartValve03, HelixAbsorbing08ManualStartValve03, HelixAbsorbing09ManualStartValve03, HelixAbsorbing10ManualStartValve03, HelixAbsorbing11ManualStartValve03, HelixAbsorbing12ManualStartValve03
        }
    }
}
