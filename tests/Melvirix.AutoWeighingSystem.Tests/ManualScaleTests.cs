using AutoScale.BLL.AWS;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using PCManualScale.Common;
using SubVanEx;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The platform scale that weighs the rubber by hand when the line has one (ManualScaleUse).
    /// The platform scale stand-in plays the scale and the operator's confirm key; the simulated PLC
    /// plays the line. The test does the machine's part (SP_ML_RMachine, a WPF control): it makes the
    /// scale as the machine does, stores its records as the machine's handler does, starts the
    /// conveyor flag as OnMeteringFlagStart does and feeds the PLC's discharge-end request to the
    /// scale as the machine does from PLCControlRealTime.
    /// </summary>
    public class ManualScaleTests
    {
        [Fact]
        public void EachMaterialWeighedOnThePlatformScaleIsRecordedThenDischarged()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            string order = "MO-" + id;
            RubberLine.AddOrder(order, ("MA-" + id, "RUB", 5m, 0.3m), ("MB-" + id, "RUB", 3m, 0.1m));
            SystemSetting setting = new SystemSetting { ScaleCOM = "/dev/ttyS1,9600,0,8,1", OperatorID = "op1" };
            ScaleGroupParamModel param = new ScaleGroupParamModel
            {
                ScaleType = ScaleType.RubberScale,
                MeasurementFlagGroupName = "MScaleMeteringEnd",
                DischargeFlagGroupName = "MScaleDischargeEnd"
            };
            RubberMachineParameterNotify notify = new RubberMachineParameterNotify();
            bool weighed = false, discharged = false;
            using (ManualScalesEx scale = new ManualScalesEx(param, SubsystemSetting.ISubServer, Line.Channel, setting, RubberLine.LoadOrder(order),
                new ObservableCollection<RubberMaterialNotify>(), notify))
            {
                scale.WeighingRecord += (type, records) => new B_WeighingRecord().AddWeighingRecord(records);
                scale.OnMeteringComplete += type => weighed = true;
                scale.OnMiddleDischargeComplete += type => discharged = true;
                var device = scale.pcManualScale;

                scale.MeasurementStart();
                device.DeviceWeight(5.2m);
                Assert.Equal((int)WeighingLightSignalEnum.InRange, notify.WeighingLightSignal);
                Assert.True(device.DeviceConfirm());
                Assert.True(Line.WaitFor(() => device.CurrentWorkOrder.listFormulaDetails.Any(d => d.MaterialNo == "MB-" + id)));
                device.DeviceWeight(8.25m);
                Assert.True(device.DeviceConfirm());
                Assert.True(Line.WaitFor(() => weighed));

                var records = DataFile.Rows("WeighingRecord", r => (string)r["WorkOrderNo"] == order);
                Assert.Equal(new[] { "MA-" + id, "MB-" + id }, records.Select(r => (string)r["MaterialNo"]).OrderBy(m => m));
                Assert.Equal(new[] { 5.2m, 3.05m }, records.OrderBy(r => (string)r["MaterialNo"]).Select(r => (decimal)r["WeighingValue"]));
                Assert.Equal(8.25m, notify.ScaleTValue);

                scale.MeteringFlagStart(1);
                Assert.True(Line.WaitFor(() => Server.PLCRead("MScaleMeteringEnd", 1) == 1));
                scale.IPLCRepuestHandshakeDischargeEnd.Start = true;
                scale.IPLCRepuestHandshakeDischargeEnd.Request = true;
                Assert.True(Line.WaitFor(() => discharged));
                Assert.Equal(0, Server.PLCRead("MScaleMeteringEnd", 1));
            }
        }
    }
}
