/*
 * Drives HighMixerStationEx against the simulated PLC for each mixer type. A step is stored in the
 * data file and loaded into the notify object's current config. The station writes that step to
 * ProcessFormula, runs its start, reset or initialize handshake, and reads the completion and
 * live-value groups back into a model and the notify properties. Each handshake raises an event
 * carrying the mixer type; the tests collect these into lists and wait on them. The asserts pin
 * the integer scaling of values on the PLC in both directions.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using SubVanEx;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using HighProcessTypeEnum = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum.HighProcessTypeEnum;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// A high or low mixer station over the mixer groups of the shipped settings (the groups
    /// MixerStationEx names for the same steps). The settings hold no group for the high mixer's
    /// discharge-ready flag, so the station runs without that one group.
    /// </summary>
    [Collection(MixerLine.Collection)]
    public class HighMixerStationExTests
    {
        /// <summary>
        /// The same notify object and step are handed in that the caller later inspects, so the
        /// station's updates land where the asserts look.
        /// </summary>
        private static HighMixerStationEx Station(HighProcessTypeEnum type, ProcessConfigNotify step, MixerRealTimeValueNotify notify, string workOrderNo)
        {
            var groups = new HighLowMixerGroupParamModel
            {
                HighProcessTypeEnum = type,
                MixerProcessFormulaGroupName = "ProcessFormula",
                MixerProcessStartGroupName = "ProcessStart",
                MixerResetSignalGroupName = "PCMixerControlReset",
                MixerProcessResetGroupName = "MixerReset",
                MixerProcessEndGroupName = "MixerProcessEnd",
                MixerProcessContinueGroupName = "MixerProcessContinue",
                MixerProcessCancelGroupName = "MixerProcessCancel",
                ProcessCompleteGroupName = "MixerProcessComplete",
                ProcessRealValueGroupName = "MixerChartRealValue",
                HighMixerWaitDischargeGroupName = "HighMixerWaitDischarge"
            };
            // CurrentBatch 5 comes back as the result's Batch. An empty SystemSetting keeps the
            // line's shipped settings out of the outcome.
            return new HighMixerStationEx(SubsystemSetting.ISubServer, Line.Channel, new SystemSetting(), notify, step,
                new WorkOrderModel { WorkOrderNo = workOrderNo, CurrentBatch = 5 }, groups);
        }

        [Fact]
        public void TheHighMixerWritesItsStepStartsAndReportsResultsAndLiveValues()
        {
            // A fresh number keeps step rows stored by earlier runs out of the query, since
            // LoadStep's Single needs exactly one row.
            string wo = MixerLine.NewWorkOrderNo();
            var notify = new MixerRealTimeValueNotify();
            MixerLine.LoadStep(notify.CurrentProcessConfig, wo, new { WorkOrderNo = wo, SN = 2, StepNo = 2, Type = 8, Condition = 1, MixingTime = 12.57m, Temperature = 85.46m, Pressure = 4m });
            // LoadStep does not copy HighLowSpeed, so it is set here; it is the value expected in
            // slot 4.
            notify.CurrentProcessConfig.HighLowSpeed = 1;
            HighMixerStationEx station = Station(HighProcessTypeEnum.HighProcess, notify.CurrentProcessConfig, notify, wo);
            // Preloading slot 5 lets the assert below prove that the write left that slot alone.
            Server.PLCWrite("ProcessFormula", 5, 999);
            var written = new List<HighProcessTypeEnum>();
            var started = new List<HighProcessTypeEnum>();
            HighProcessTypeEnum? resultType = null;
            ProcessConfigModel result = null;
            // Handlers are attached before any call, so no event can be raised unseen.
            station.MixerProcessWriteComplete += type => written.Add(type);
            station.MixerProcessStartComplete += type => started.Add(type);
            station.ProcessCompleteParameter += (type, model) => { resultType = type; result = model; };

            station.ProcessWrite();
            Assert.True(Line.WaitFor(() => written.Count == 1));
            // Five slots: Type, MixingTime, Temperature, the high/low speed in the Speed item; the
            // fifth item (Pressure) is no high-mixer setting and is not written.
            Assert.Equal((8d, 125d, 854d, 1d, 999d), (Server.PLCRead("ProcessFormula", 1), Server.PLCRead("ProcessFormula", 2),
                Server.PLCRead("ProcessFormula", 3), Server.PLCRead("ProcessFormula", 4), Server.PLCRead("ProcessFormula", 5)));

            station.ProcessStart();
            Assert.True(Line.WaitFor(() => started.Count == 1));
            // Both handshakes must report the high mixer, the type the station was built with.
            Assert.True(written.Concat(started).All(type => type == HighProcessTypeEnum.HighProcess));

            // Result handles: 1 Type, 2 MixingTime, 3 Temperature, 4 Current, 5 HighLowSpeed, 6 Condition.
            Server.PLCWrite("MixerProcessComplete", 1, 8);
            // 1253 reads back as 125.3 and 96 as 9.6, one decimal digit each; the 10 on handle 5
            // becomes HighLowSpeed 1.
            Server.PLCWrite("MixerProcessComplete", 2, 1253);
            Server.PLCWrite("MixerProcessComplete", 4, 96);
            Server.PLCWrite("MixerProcessComplete", 5, 10); // this item has one decimal digit
            station.GetProcessCompleteParameter();
            Assert.True(Line.WaitFor(() => result != null));
            Assert.Equal(HighProcessTypeEnum.HighProcess, resultType);
            // WorkOrderNo, Batch 5 and SN 2 come from the work order and step given to the
            // station; no PLC handle carries them.
            Assert.Equal((wo, 5, 2, 8, 125.3m, 9.6m, 1), (result.WorkOrderNo, result.Batch, result.SN, result.Type, result.MixingTime, result.Current, result.HighLowSpeed));

            // Live values: odd handles are the high mixer's, even ones the low mixer's, each scaled
            // by its item's decimal digits (none for handle 1 here, one for handle 2).
            Server.PLCWrite("MixerChartRealValue", 1, 85);
            Server.PLCWrite("MixerChartRealValue", 2, 612);
            // One wait covers both values, because each handle fills a different notify object.
            Assert.True(Line.WaitFor(() => notify.mixerRealTimeParameterNotify.Temperature == 85m && notify.mixerLowRealTimeParameterNotify.Temperature == 61.2m));
        }

        [Fact]
        public void TheLowMixerWritesNoSpeedAndItsHandshakesReportTheLowMixer()
        {
            string wo = MixerLine.NewWorkOrderNo();
            var notify = new MixerRealTimeValueNotify();
            // Trace: Type 9, MixingTime 4 and Temperature 60 should reach the PLC as 9, 40 and
            // 600.
            MixerLine.LoadStep(notify.CurrentLowProcessConfig, wo, new { WorkOrderNo = wo, SN = 1, StepNo = 1, Type = 9, MixingTime = 4m, Temperature = 60m });
            notify.CurrentLowProcessConfig.HighLowSpeed = 1;
            HighMixerStationEx station = Station(HighProcessTypeEnum.LowProcess, notify.CurrentLowProcessConfig, notify, wo);
            // Slot 4 holds the speed for the high mixer; 777 staying there shows the low mixer
            // writes no speed.
            Server.PLCWrite("ProcessFormula", 4, 777);
            var written = new List<HighProcessTypeEnum>();
            var resets = new List<KeyValuePair<HighProcessTypeEnum, bool>>();
            var ends = new List<KeyValuePair<HighProcessTypeEnum, bool>>();
            station.MixerProcessWriteComplete += type => written.Add(type);
            station.MixerResetComplete += (type, system) => resets.Add(new KeyValuePair<HighProcessTypeEnum, bool>(type, system));
            station.MixerProcessInitializeComplete += (type, end) => ends.Add(new KeyValuePair<HighProcessTypeEnum, bool>(type, end));

            station.ProcessWrite();
            Assert.True(Line.WaitFor(() => written.Count == 1));
            Assert.Equal((9d, 40d, 600d, 777d), (Server.PLCRead("ProcessFormula", 1), Server.PLCRead("ProcessFormula", 2),
                Server.PLCRead("ProcessFormula", 3), Server.PLCRead("ProcessFormula", 4)));

            // The bool passed to PCControlReset and ProcessInitialize comes back in the matching
            // event, as the asserts below check.
            station.PCControlReset(false);
            Assert.True(Line.WaitFor(() => resets.Count == 1));
            station.ProcessInitialize(true);
            Assert.True(Line.WaitFor(() => ends.Count == 1));
            // Assert.Single also fails if the write reported more than once.
            Assert.Equal(HighProcessTypeEnum.LowProcess, Assert.Single(written));
            Assert.Equal(new KeyValuePair<HighProcessTypeEnum, bool>(HighProcessTypeEnum.LowProcess, false), resets[0]);
            Assert.Equal(new KeyValuePair<HighProcessTypeEnum, bool>(HighProcessTypeEnum.LowProcess, true), ends[0]);
        }
    }
}
