using AutoScale.BLL.AWS;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using SubVanEx;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Xunit;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The rubber scale (J3 on the rubber side): the formula goes to the PLC, the operator scans the
    /// rubber on the serial scanner, and the PLC's weight is read and recorded once the barcode
    /// fits the formula. The simulated PLC plays the scale; the test feeds the PLC's upload request
    /// to the scale as the machine does from PLCControlRealTime (SP_ML_RMachine.RubberUploadStart/
    /// Request: the machine is a WPF control that can't run here).
    /// </summary>
    public class RubberScaleTests
    {
        [Fact]
        public void ARubberBatchWithItsBarcodeScannedIsWeighedAndRecorded()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            string order = "RO-" + id, material = "RM-" + id, barcode = "RB-" + id;
            RubberLine.AddOrder(order, (material, "RUB", 12.5m, 0.5m));
            DataFile.Add("MaterialBarcode", new { Barcode = barcode, MaterialNo = material });

            using (SerialScanner scanner = new SerialScanner())
            using (Scale scale = new Scale(scanner, order))
            {
                scale.Rubber.MeasurementStart();
                Assert.True(Line.WaitFor(() => Server.PLCRead("RubberFormula", 1) == 1250 && Server.PLCRead("RubberFormula", 4) == 1200));

                scanner.Scan(barcode);
                Assert.True(Line.WaitFor(() => scale.Notify.RubberBarcode == barcode));

                scale.PLCUploads(12.41m);
                Assert.True(Line.WaitFor(() => scale.MeteringComplete));
                var record = DataFile.Rows("WeighingRecord", r => (string)r["WorkOrderNo"] == order).Single();
                Assert.Equal(material, record["MaterialNo"]);
                Assert.Equal(12.41m, record["WeighingValue"]);
                Assert.Equal(barcode, record["Barcode"]);
                Assert.True((bool)DataFile.Rows("MaterialBarcode", r => (string)r["Barcode"] == barcode).Single()["Scanned"]);
                Assert.Equal(2, Server.PLCRead("RubberFormula", 5));
            }
        }

        [Fact]
        public void AWrongBarcodeIsRefusedAndTheWeightWaitsForTheRightOne()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            string order = "RO-" + id, material = "RM-" + id, barcode = "RB-" + id, other = "RX-" + id;
            RubberLine.AddOrder(order, (material, "RUB", 8m, 0.2m));
            DataFile.Add("MaterialBarcode", new { Barcode = barcode, MaterialNo = material });
            DataFile.Add("MaterialBarcode", new { Barcode = other, MaterialNo = "RM-other" });

            using (SerialScanner scanner = new SerialScanner())
            using (Scale scale = new Scale(scanner, order))
            {
                scale.Rubber.MeasurementStart();
                Assert.True(Line.WaitFor(() => Server.PLCRead("RubberFormula", 1) == 800));

                scanner.Scan(other);
                Assert.True(Line.WaitFor(() => Server.PLCRead("ScanBarcodeFlag", 1) == 1));
                scale.PLCUploads(8.1m);
                Thread.Sleep(500);
                Assert.Equal(0, Server.PLCRead("RubberDataUpload", 1));
                Assert.Empty(DataFile.Rows("WeighingRecord", r => (string)r["WorkOrderNo"] == order));

                scanner.Scan(barcode);
                Assert.True(Line.WaitFor(() => scale.MeteringComplete));
                Assert.Equal(0, Server.PLCRead("ScanBarcodeFlag", 1));
                Assert.Equal(barcode, DataFile.Rows("WeighingRecord", r => (string)r["WorkOrderNo"] == order).Single()["Barcode"]);
            }
        }

        /// <summary>
        /// The rubber scale as SP_ML_RMachine makes it, with its records stored as the machine's
        /// handlers store them (AddWeighingRecord, AddRubberBarcode).
        /// </summary>
        private sealed class Scale : IDisposable
        {
            public readonly RubberScalesEx Rubber;
            public readonly RubberMachineParameterNotify Notify = new RubberMachineParameterNotify();
            public bool MeteringComplete;

            public Scale(SerialScanner scanner, string order)
            {
                SystemSetting setting = new SystemSetting
                {
                    ScanRubberBarcode = true,
                    ScanBarcodeCOM = scanner.PortName + ",9600,0,8,1",
                    ScanGeneralBarcode = "GEN-",
                    OperatorID = "op1"
                };
                setting.rubberCheckModel["RUB"] = new SystemSetting.RubberCheckModel { MaterialType = "RUB", IsCheck = true, Rescan = true };
                ScaleGroupParamModel param = new ScaleGroupParamModel
                {
                    ConduitWeighingGroupName = "",
                    DischargeFlagGroupName = "",
                    DischargeStartGroupName = "RubberDischargeStart",
                    FormulaGroupName = "RubberFormula",
                    FormulaHandShakeGroupName = "",
                    MeasurementFlagGroupName = "",
                    MeasurementStartGroupName = "RubberMeteringStart",
                    MiddleDischargeStartGroupName = "RubberMiddleDischargeStart",
                    ScaleType = ScaleType.RubberScale,
                    WeighingGroupName = "RubberWeighing",
                    WeighingHandShakeGroupName = "RubberDataUpload",
                    ScanBarcodeFlagGroupName = "ScanBarcodeFlag",
                    ScanBarcodeStartGroupName = "RubberScanBarcodeStart",
                    CallFlagGroupName = "RubberCallRecive",
                    ControlResetGroupName = "PCRubberControlReset",
                    RestartGroupName = "RubberRestart"
                };
                Rubber = new RubberScalesEx(param, SubsystemSetting.ISubServer, Line.Channel, setting, RubberLine.LoadOrder(order),
                    new ObservableCollection<RubberMaterialNotify>(), Notify);
                Rubber.WeighingRecord += (type, records) => new B_WeighingRecord().AddWeighingRecord(records);
                Rubber.ScaleWeighingRecordBarcode += (type, records) => new B_WeighingRecord().AddRubberBarcode(records.First());
                Rubber.OnMeteringComplete += type => MeteringComplete = true;
            }

            /// <summary>The PLC has weighed the material and asks the PC to take the weight.</summary>
            public void PLCUploads(decimal weight)
            {
                Server.PLCWrite("RubberWeighing", 1, weight * 100);
                Rubber.IPLCRepuestHandshakeDataUpload.Start = true;
                Rubber.IPLCRepuestHandshakeDataUpload.Request = true;
            }

            public void Dispose()
            {
                Rubber.Dispose();
            }
        }
    }
}
