/*
 * Drives a MixerStationEx against a test PLC. A recipe step is loaded into the notify object's
 * process config, and the station writes it to the ProcessFormula items. Each command (write,
 * start, reset, continue, cancel, end, result read) is checked by waiting for its completion
 * event. Results and live chart values go in as raw integers written to the PLC and come back as
 * scaled decimals on the result model or the notify object. A third case makes the same calls
 * through a refusing server and still expects each command to finish.
 */
using DriverServiceEx;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using SubVanEx;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so they don't interleave on the shared
    /// PLC items.
    /// </summary>
    [Collection(MixerLine.Collection)]
    public class MixerStationExTests
    {
        private static MixerStationEx Mixer(ISubServer server, MixerRealTimeValueNotify notify, string workOrderNo)
        {
            // CurrentBatch is fixed at 2, which is the Batch the result model is expected to
            // carry.
            return new MixerStationEx(server, Line.Channel, new SystemSetting(), notify, new WorkOrderModel { WorkOrderNo = workOrderNo, CurrentBatch = 2 });
        }

        [Fact]
        public void AStepIsWrittenStartedAndItsResultsAndLiveValuesComeBack()
        {
            string wo = MixerLine.NewWorkOrderNo();
            var notify = new MixerRealTimeValueNotify();
            // The anonymous object becomes the step the station writes; its SN and WorkOrderNo are
            // what the result later echoes.
            MixerLine.LoadStep(notify.CurrentProcessConfig, wo, new
            {
                WorkOrderNo = wo, SN = 1, StepNo = 1, Type = 6, Condition = 2, MixingTime = 12.345m, Temperature = 85.46m,
                Speed = 30m, Pressure = 4.5m, TippingBucketTime = 3, DownTime = 1.25m, UpTime = 2m
            });
            MixerStationEx mixer = Mixer(SubsystemSetting.ISubServer, notify, wo);
            int written = 0;
            bool started = false;
            ProcessConfigModel result = null;
            // Handlers are attached before the calls, because completion is detected by polling
            // the locals they set.
            mixer.MixerProcessWriteComplete += () => written++;
            mixer.MixerProcessStartComplete += () => started = true;
            mixer.ProcessCompleteParameter += model => result = model;

            // Handle n of ProcessFormula holds the nth value in the order checked below; for
            // example, DownTime 1.25 × 10 = 12.5 is floored to 12.
            mixer.ProcessWrite();
            Assert.True(Line.WaitFor(() => written == 1));
            // Settings go out as integers scaled by the item's DecimalDigit (1 here), floored.
            Assert.Equal(new double[] { 6, 123, 854, 300, 45, 2, 3, 12, 20 },
                Enumerable.Range(1, 9).Select(handle => Server.PLCRead("ProcessFormula", handle)));

            mixer.ProcessStart();
            Assert.True(Line.WaitFor(() => started));

            // Raw results are divided by ten on the way back, so 1234 reads as MixingTime 123.4,
            // 905 as 90.5, 152 as Current 15.2 and 3001 as Power 300.1, while handle 6 gives
            // Condition 1 unscaled.
            Server.PLCWrite("MixerProcessComplete", 2, 1234);
            Server.PLCWrite("MixerProcessComplete", 3, 905);
            Server.PLCWrite("MixerProcessComplete", 6, 1);
            Server.PLCWrite("MixerProcessComplete", 10, 152);
            Server.PLCWrite("MixerProcessComplete", 11, 3001);
            mixer.GetProcessCompleteParameter();
            Assert.True(Line.WaitFor(() => result != null));
            // Batch comes from the work order's CurrentBatch, and SN comes from the loaded step.
            Assert.Equal((wo, 2, 1), (result.WorkOrderNo, result.Batch, result.SN));
            Assert.Equal((123.4m, 90.5m, 1, 15.2m, 300.1m), (result.MixingTime, result.Temperature, result.Condition, result.Current, result.Power));

            // Live values need no request call: writing 853 to handle 3 and 417 to handle 11 is
            // expected to show on the notify object as 85.3 and 41.7.
            Server.PLCWrite("MixerChartRealValue", 3, 853);
            Server.PLCWrite("MixerChartRealValue", 11, 417);
            Assert.True(Line.WaitFor(() => notify.mixerRealTimeParameterNotify.Temperature == 85.3m && notify.mixerRealTimeParameterNotify.Power == 41.7m));
        }

        [Fact]
        public void ResetContinueCancelAndEndEachRunTheirHandshake()
        {
            MixerStationEx mixer = Mixer(SubsystemSetting.ISubServer, new MixerRealTimeValueNotify(), MixerLine.NewWorkOrderNo());
            var resets = new List<bool>();
            var ends = new List<bool>();
            int continued = 0, cancelled = 0;
            mixer.MixerResetComplete += system => resets.Add(system);
            mixer.MixerProcessInitializeComplete += end => ends.Add(end);
            mixer.MixerProcessContinueComplete += () => continued++;
            mixer.MixerProcessCancelComplete += () => cancelled++;

            // The kind of reset (system or process) comes back with the reset handshake.
            mixer.PCControlReset(true);
            Assert.True(Line.WaitFor(() => resets.Count == 1));
            mixer.PCControlReset(false);
            Assert.True(Line.WaitFor(() => resets.Count == 2));
            Assert.Equal(new[] { true, false }, resets);

            mixer.ProcessContinue();
            Assert.True(Line.WaitFor(() => continued == 1));
            mixer.ProcessCancel();
            Assert.True(Line.WaitFor(() => cancelled == 1));
            // Ending the process passes true through to the MixerProcessInitializeComplete
            // handler.
            mixer.ProcessInitialize(true);
            Assert.True(Line.WaitFor(() => ends.Count == 1));
            Assert.True(ends[0]);
            // After the end handshake, the MixerProcessEnd item at handle 1 is expected back at 0.
            Assert.Equal(0, Server.PLCRead("MixerProcessEnd", 1));
        }

        [Fact]
        public void ARefusedWriteOrReadIsMadeAgainUntilTheDeviceTakesIt()
        {
            string wo = MixerLine.NewWorkOrderNo();
            var notify = new MixerRealTimeValueNotify();
            MixerLine.LoadStep(notify.CurrentProcessConfig, wo, new { WorkOrderNo = wo, SN = 4, StepNo = 4, Type = 7, MixingTime = 3m });
            // The station gets the refusing server, but the checks read the shared Server, so the
            // values must arrive only once the station makes the call again.
            MixerStationEx mixer = Mixer(new RefusingServer(), notify, wo);
            int written = 0;
            var resets = new List<bool>();
            ProcessConfigModel result = null;
            mixer.MixerProcessWriteComplete += () => written++;
            mixer.MixerResetComplete += system => resets.Add(system);
            mixer.ProcessCompleteParameter += model => result = model;

            mixer.ProcessWrite();
            Assert.True(Line.WaitFor(() => written == 1));
            // Once the write is taken, Type 7 and MixingTime 3, scaled to 30, are expected on the
            // first two handles.
            Assert.Equal((7d, 30d), (Server.PLCRead("ProcessFormula", 1), Server.PLCRead("ProcessFormula", 2)));

            // The retry keeps the kind of reset the refused write was for.
            mixer.PCControlReset(false);
            Assert.True(Line.WaitFor(() => resets.Count == 1));
            Assert.False(resets[0]);

            // The result read is repeated as well, and SN 4 shows the result came from this test's
            // step.
            mixer.GetProcessCompleteParameter();
            Assert.True(Line.WaitFor(() => result != null));
            Assert.Equal(4, result.SN);
        }
    }
}
