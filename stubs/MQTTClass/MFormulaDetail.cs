// Stand-in for the MQTTClass library (message classes of the small-material weighing system):
// one material line of a small-material scale, filled from the project's FormulaDetailModel.
namespace MQTTClass
{
    public class MFormulaDetail
    {
        public string MaterialNo { get; set; }

        public string MaterialType { get; set; }

        public decimal SetValue { get; set; }

        /// <summary>
        /// 实际计量值 (filled in by the small system's WeighingRecord reply)
        /// </summary>
        public decimal ActualValue { get; set; }

        public int AreaNo { get; set; }

        public int BarrelNo { get; set; }

        public int Batch { get; set; }

        public int CurrentBatch { get; set; }

        public string ConduitNo { get; set; }

        public int ConduitNoSort { get; set; }

        public decimal Drop { get; set; }

        public decimal Speed { get; set; }

        public decimal StopValue { get; set; }

        public decimal Inch { get; set; }

        public decimal OverproofUp { get; set; }

        public decimal OverproofDown { get; set; }

        public string FormulaType { get; set; }

        public string LineNo { get; set; }

        public int Section { get; set; }

        public int Sequence { get; set; }

        public string WorkOrderNo { get; set; }

        public string BucketNo { get; set; }

        public int BucketGroupNo { get; set; }

        public string StartTime { get; set; }

        public int HighSpeedTime { get; set; }

        public int LowSpeedTime { get; set; }
    }
}
