// Stand-in for the models of the outside data layer `AutoScale.Model.AWS` (not in this
// repository): plain classes with the members the project's code uses.
using System;

namespace AutoScale.Model.AWS
{
    /// <summary>One weighing of one material (final, real-time or rubber).</summary>
    public class WeighingRecordModel
    {
        public string WorkOrderNo { get; set; }
        /// <summary>The scale type number as text, e.g. "1".</summary>
        public string ScaleNo { get; set; }
        public int StepNo { get; set; }
        public int Batch { get; set; }
        public int ChannelNo { get; set; }
        public string MaterialNo { get; set; }
        public decimal WeighingValue { get; set; }
        /// <summary>The PLC bucket number, 0 when none.</summary>
        public int BucketNo { get; set; }
        /// <summary>The area number counted from 1 (the formula's area + 1), 0 when none.</summary>
        public int AreaNo { get; set; }
        public int BucketGroupNo { get; set; }
        public string Barcode { get; set; }
        /// <summary>"yyyy-MM-dd HH:mm:ss.fff".</summary>
        public string StartTime { get; set; }
        public int HighSpeedTime { get; set; }
        public int LowSpeedTime { get; set; }
        public string OperatorID { get; set; }
        public RubberCheckModel rubberCheckModel { get; set; }
        public bool isLastMeter { get; set; }
        public int MeasurementIndex { get; set; }
    }

    /// <summary>The middle-bucket recheck of one section.</summary>
    public class WeighingRecheckRecordModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public int ScaleNo { get; set; }
        public int StepNo { get; set; }
        public decimal SettingValue { get; set; }
        public decimal WeighingValue { get; set; }
        public decimal RecheckingValue { get; set; }
    }

    /// <summary>What is checked on a rubber barcode.</summary>
    public class RubberCheckModel
    {
        /// <summary>The weighed amount is deducted from the barcode's quantity.</summary>
        public bool BuckleWeight { get; set; }
        /// <summary>An expired barcode is refused.</summary>
        public bool ExpirationDate { get; set; }
        /// <summary>A barcode already scanned is refused.</summary>
        public bool Rescan { get; set; }
    }

    /// <summary>A rubber barcode scanned for the material being weighed.</summary>
    public class MaterialBarcodeModel
    {
        public string Barcode { get; set; }
        public string MaterialNo { get; set; }
        public RubberCheckModel rubberCheckModel { get; set; }
    }

    /// <summary>The tank a material is weighed from.</summary>
    public class BucketsModel
    {
        /// <summary>The area number counted from 1 (the formula's area + 1).</summary>
        public int AreaNo { get; set; }
        public string MaterialNo { get; set; }
        public int PlcBucketNo { get; set; }
        public int BucketGroup { get; set; }
    }

    /// <summary>One finished batch of a work order.</summary>
    public class WorkOrderCompletionModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
    }

    public enum CalibrateStateEnum { PreCheck, Checking, Checked }

    /// <summary>One automatic zero check or calibration of a scale.</summary>
    public class AutoCalibrateScaleModel
    {
        /// <summary>0 = zero check, 1 = calibration.</summary>
        public int CalibrateType { get; set; }
        public string CalibrateTypeTxt { get; set; }
        public decimal Tolerance { get; set; }
        public DateTime CalibrateStartTime { get; set; }
        public DateTime CalibrateEndTime { get; set; }
        public CalibrateStateEnum CalibrateState { get; set; }
        public int ScaleNo { get; set; }
        public decimal SetValue { get; set; }
        public decimal CalibrateRealValue { get; set; }
        public bool IsError { get; set; }
    }
}
