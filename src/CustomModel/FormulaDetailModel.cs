using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System;

namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 配方明细: one material of a section. Filled from the work order detail table by
    /// ConvertHelper, which maps columns to these properties by name, and then carries the
    /// runtime state of the weighing.
    /// </summary>
    public class FormulaDetailModel
    {
        public string LineNo { get; set; }

        public string BU_Code { get; set; }

        public string WorkOrderNo { get; set; }

        public string FormulaNo { get; set; }

        public string FormulaName { get; set; }

        /// <summary>
        /// 配方类型, the database code as text ("1" host, "2" deputy ...).
        /// </summary>
        public string FormulaType { get; set; }

        public int Batch { get; set; }

        public int CurrentBatch { get; set; }

        public int StartBatch { get; set; }

        public int Section { get; set; }

        /// <summary>
        /// 间隔时间, in seconds.
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// 计量顺序
        /// </summary>
        public int Sequence { get; set; }

        public string MaterialNo { get; set; }

        /// <summary>
        /// 原料类型, the key of SystemSetting.rubberCheckModel.
        /// </summary>
        public string MaterialType { get; set; }

        public string ConduitNo { get; set; }

        /// <summary>
        /// 管道序号, 1-based.
        /// </summary>
        public int ConduitNoSort { get; set; }

        /// <summary>
        /// 区域号; callers send AreaNo + 1 to the PLC.
        /// </summary>
        public int AreaNo { get; set; }

        /// <summary>
        /// 桶号 as shown to the operator.
        /// </summary>
        public string BucketNo { get; set; }

        /// <summary>
        /// PLC 桶号
        /// </summary>
        public int BarrelNo { get; set; }

        public int BucketGroupNo { get; set; }

        /// <summary>
        /// 设定重量
        /// </summary>
        public decimal SetValue { get; set; }

        /// <summary>
        /// 实际重量
        /// </summary>
        public decimal ActualValue { get; set; }

        /// <summary>
        /// Speed, Drop, StopValue, Inch and OverproofDown are offsets below SetValue as read from
        /// the database; the callers turn them into absolute thresholds (SetValue minus the
        /// offset, floored at 0). OverproofUp is added to SetValue.
        /// </summary>
        public decimal Speed { get; set; }

        public decimal Drop { get; set; }

        public decimal StopValue { get; set; }

        public decimal Inch { get; set; }

        public decimal OverproofUp { get; set; }

        public decimal OverproofDown { get; set; }

        /// <summary>
        /// 开始计量时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 高速时间 and 低速时间, in seconds.
        /// </summary>
        public int HighSpeedTime { get; set; }

        public int LowSpeedTime { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// A new detail starts at NotScanning.
        /// </summary>
        public SystemEnum.BarcodeScanEnum BarcodeState { get; set; }

        /// <summary>
        /// A new detail starts at WaitMetering.
        /// </summary>
        public SystemEnum.MeteringEnum materialMeteringState { get; set; }
    }
}
