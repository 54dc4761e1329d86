using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;

namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 磅秤组参数: the scale type and the names of the PLC groups one scale works through
    /// (for example "HostFormula", "HostMeteringStart").
    /// </summary>
    public class ScaleGroupParamModel
    {
        public SystemEnum.ScaleType ScaleType { get; set; }

        /// <summary>
        /// 螺旋下料: the scale is fed by a screw feeder.
        /// </summary>
        public bool IsHelix { get; set; }

        public string FormulaGroupName { get; set; }

        public string FormulaHandShakeGroupName { get; set; }

        public string MeasurementStartGroupName { get; set; }

        public string MeasurementFlagGroupName { get; set; }

        public string MiddleDischargeStartGroupName { get; set; }

        public string DischargeStartGroupName { get; set; }

        public string DischargeFlagGroupName { get; set; }

        public string WeighingGroupName { get; set; }

        public string WeighingHandShakeGroupName { get; set; }

        public string ConduitWeighingGroupName { get; set; }

        public string CallFlagGroupName { get; set; }

        public string ControlResetGroupName { get; set; }

        public string RestartGroupName { get; set; }

        public string ScanBarcodeFlagGroupName { get; set; }

        public string ScanBarcodeStartGroupName { get; set; }
    }
}
