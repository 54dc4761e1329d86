// Stand-in for `PCManualScale.Model` of the outside manual scale library: the settings and the
// work order the scale template weighs.
using System.Collections.Generic;
using PCManualScale.Common;

namespace PCManualScale.Model
{
    public class SystemSetting
    {
        public int ScaleCommType { get; set; }
        public int IOCommType { get; set; }
        public SerialPortModel ScaleSerialPort { get; set; }
        public ScanBarcodeCheckModel ScanBarcodeCheck { get; set; }
    }

    public class SerialPortModel
    {
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int Parity { get; set; }
        public int DataBits { get; set; }
        public int StopBits { get; set; }
    }

    public class ScanBarcodeCheckModel
    {
        public bool BarcodeCheck { get; set; }
        public bool ExpirationDate { get; set; }
        public bool Rescan { get; set; }
        public bool BuckleWeight { get; set; }
    }

    public class WorkOrderModel
    {
        public string WorkOrderNo { get; set; }
        public string FormulaNo { get; set; }
        public string ProductNo { get; set; }
        public int Batch { get; set; }
        public int FinishBatch { get; set; }
        public int CurrentBatch { get; set; }
        public List<FormulaDetailModel> listFormulaDetails { get; set; } = new List<FormulaDetailModel>();
    }

    /// <summary>
    /// One material to weigh. OverproofDown and OverproofUp are the lowest and highest accepted
    /// weights.
    /// </summary>
    public class FormulaDetailModel
    {
        public string MaterialNo { get; set; }
        public string MaterialName { get; set; }
        public string ConduitNo { get; set; }
        public string BucketNo { get; set; }
        public double SetValue { get; set; }
        public double Tolerance { get; set; }
        public double OverproofUp { get; set; }
        public double OverproofDown { get; set; }
        public double ActualValue { get; set; }
        public MaterialMeasuringEnum MaterialMeteringState { get; set; }
        public BarcodeScanEnum BarcodeState { get; set; }
    }
}
