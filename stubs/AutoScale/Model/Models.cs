// Stand-in for the models of the outside data layer `AutoScale.Model` (not in this repository):
// plain classes with the members the project's code uses.
namespace AutoScale.Model
{
    /// <summary>A machine or barcode alarm to be logged.</summary>
    public class AlarmModel
    {
        public string AlarmGroup { get; set; }
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public string AlarmCode { get; set; }
        /// <summary>The resource key of the alarm text, e.g. "A080".</summary>
        public string AlarmMsg { get; set; }
        public string AlarmNote { get; set; }
    }

    /// <summary>A tank into which a scanned material may be loaded.</summary>
    public class BarcodeScanningModel
    {
        public int ChannelType { get; set; }
        public int BucketNo { get; set; }
    }

    /// <summary>A barcode loaded into a tank by the barcode gun.</summary>
    public class MaterialBarcodeModel
    {
        public string Barcode { get; set; }
        /// <summary>The operator.</summary>
        public string op1 { get; set; }
        public int BucketNo { get; set; }
    }

    /// <summary>The stored state of a work order. The machine's runtime order derives from it.</summary>
    public class WorkOrderModel
    {
        public string WorkOrderNo { get; set; }
        /// <summary>See <see cref="AutoScale.Model.OrderState"/>; 0 = not started yet.</summary>
        public int? OrderState { get; set; }
        public int FinishBatchNum { get; set; }
    }

    /// <summary>Values of <see cref="WorkOrderModel.OrderState"/> (0 = not started yet).</summary>
    public enum OrderState
    {
        /// <summary>Ended before all batches were done.</summary>
        Stop = 1,
        Running = 2,
        Completion = 3
    }
}
