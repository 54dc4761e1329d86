using AutoScale.BLL.AWS;
using AutoScale.Common;
using AutoScale.Model.AWS;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using SubVanEx;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The automatic scales as CustomTemplateEx builds and wires them (CustomTemplateEx_Init.cs): group
    /// names by scale prefix, the machine's handlers played by the test where the control (WPF) would run
    /// them, the PLC played through SubVanEx.Server.
    /// </summary>
    public class AutomaticScalesExTests
    {

        [Theory]
        [InlineData(ScaleType.HostScale)]
        [InlineData(ScaleType.DeputyScale)]
        [InlineData(ScaleType.LiquidScale)]
        public void ABatchFormulaIsDownloadedWeighedAndRecorded(ScaleType scaleType)
        {
            string p = Prefix(scaleType), workOrderNo = "SC-J3-" + Guid.NewGuid().ToString("N"), lineNo = workOrderNo;
            AddWorkOrder(workOrderNo, lineNo, (int)scaleType,
                Detail(1, "M1", 12.345m, 1, area: 2, barrel: 4),
                Detail(2, "M0", 0m, 2, area: 0, barrel: 0),
                Detail(3, "M3", 5m, 3, area: 1, barrel: 6));
            var order = new WorkOrderModel();
            var live = new ScaleRealTimeNotify();
            var setting = Setting("NNN");
            var scale = NewScale(scaleType, setting, order, live);
            int meteringComplete = 0;
            // The machine's handlers: Scale_MeteringStart/Complete set the suction flag, Scale_WeighingRecord
            // stores the records through the data layer (AddWeighingRecord).
            scale.OnMeteringStart += t => live.isSuction = true;
            scale.OnMeteringComplete += t => { live.isSuction = false; Interlocked.Increment(ref meteringComplete); return true; };
            scale.WeighingRecord += (t, records) => new B_WeighingRecord().AddWeighingRecord(records);

            // The machine's GetWorkOrderFormula and OnUpdateCurrentBatchFormula, then BatchStartMetering.
            FillCurrentBatch(order, lineNo);
            SectionFormulaModel section = order.listScaleFormulas.Single().listSectionFormulas.Single();
            scale.MeasurementStart(1);
            Assert.True(Line.WaitFor(() => live.isSuction));
            Assert.Equal(1, Server.PLCRead(p + "MeasurementFlag", 1));

            // The PLC asks for the formula: NO.01 gets 12.345 kg floored to 1234 (DecimalDigit 2), the
            // thresholds as SetValue minus the offsets, NO.03 the third step.
            PlcRequest(scale.IPLCRepuestHandshakeFormula, p + "FormulaDownLoad", () => section.sectionFormulaState == SectionFormulaEnum.Metering);
            Assert.Equal(new double[] { 1, 1234, 1034, 1254, 2, 4, 3, 500 },
                new[] { 1, 2, 3, 7, 8, 9, 21, 22 }.Select(h => Server.PLCRead(p + "Formula", h)));

            // The PLC weighs and uploads: weights 1-12, high-speed times 13-24, low-speed 25-36.
            Server.PLCWrite(p + "Weighing", 1, 1230);
            Server.PLCWrite(p + "Weighing", 2, 999);
            Server.PLCWrite(p + "Weighing", 3, 498);
            Server.PLCWrite(p + "Weighing", 13, 37);
            Server.PLCWrite(p + "Weighing", 25, 21);
            PlcRequest(scale.IPLCRepuestHandshakeDataUpload, p + "DataUpload", () => section.sectionFormulaState == SectionFormulaEnum.MeteringComplete);
            Assert.True(Line.WaitFor(() => meteringComplete == 1 && !live.isSuction));

            // The step with no set value gets no record, but keeps its place: the third step has weight 3.
            DataRow[] rows = null;
            Assert.True(Line.WaitFor(() => (rows = Rows("WeighingRecord", workOrderNo)).Length == 2));
            DataRow m1 = rows.Single(r => (string)r["MaterialNo"] == "M1"), m3 = rows.Single(r => (string)r["MaterialNo"] == "M3");
            Assert.Equal(new object[] { 12.30m, 3, 2, 3, 4, 1, 1, ((int)scaleType).ToString(), "op1" },
                new[] { "WeighingValue", "HighSpeedTime", "LowSpeedTime", "AreaNo", "BucketNo", "ChannelNo", "Batch", "ScaleNo", "OperatorID" }.Select(c => m1[c]));
            Assert.Equal(4.98m, m3["WeighingValue"]);
        }

        [Fact]
        public void AHelixScaleGetsItsInchingInsteadOfAreaAndBarrel()
        {
            // BlankingWay 'Y' for the deputy scale makes CustomTemplateEx_Init set IsHelix for it.
            var order = new WorkOrderModel();
            var scale = NewScale(ScaleType.DeputyScale, Setting("NYN"), order, new ScaleRealTimeNotify());
            order.listScaleFormulas.Add(Formula(ScaleType.DeputyScale, SectionFormulaEnum.DownloadFormula,
                new FormulaDetailModel { Sequence = 1, ConduitNoSort = 1, SetValue = 8m, Inch = 7.5m, AreaNo = 3, BarrelNo = 5 }));
            Server.PLCWrite("DeputyFormula", 8, 77);
            Server.PLCWrite("DeputyFormula", 9, 77);

            PlcRequest(scale.IPLCRepuestHandshakeFormula, "DeputyFormulaDownLoad",
                () => order.listScaleFormulas[0].listSectionFormulas[0].sectionFormulaState == SectionFormulaEnum.Metering);

            Assert.Equal(new double[] { 800, 750, 77, 77 }, new[] { 2, 10, 8, 9 }.Select(h => Server.PLCRead("DeputyFormula", h)));
        }

        [Fact]
        public void AFormulaRequestWithNothingToDownloadIsAnsweredWithoutWriting()
        {
            var order = new WorkOrderModel();
            var scale = NewScale(ScaleType.LiquidScale, Setting("NNN"), order, new ScaleRealTimeNotify());
            order.listScaleFormulas.Add(Formula(ScaleType.HostScale, SectionFormulaEnum.DownloadFormula,
                new FormulaDetailModel { Sequence = 1, ConduitNoSort = 1, SetValue = 8m }));
            Server.PLCWrite("LiquidFormula", 2, 4321);

            // The handshake still runs to its end (receive ON, then OFF once the PLC drops its bits).
            PlcRequest(scale.IPLCRepuestHandshakeFormula, "LiquidFormulaDownLoad", () => true);

            Assert.Equal(4321, Server.PLCRead("LiquidFormula", 2));

            // Its own recipe with no section waiting for the download is answered the same way.
            order.listScaleFormulas.Add(Formula(ScaleType.LiquidScale, SectionFormulaEnum.Metering,
                new FormulaDetailModel { Sequence = 1, ConduitNoSort = 1, SetValue = 8m }));
            PlcRequest(scale.IPLCRepuestHandshakeFormula, "LiquidFormulaDownLoad", () => true);
            Assert.Equal(4321, Server.PLCRead("LiquidFormula", 2));
        }

        [Fact]
        public void AResetDropsAFormulaHandshakeHalfwayAndTheNextRequestIsServed()
        {
            var order = new WorkOrderModel();
            var scale = NewScale(ScaleType.HostScale, Setting("NNN"), order, new ScaleRealTimeNotify());
            var detail = new FormulaDetailModel { Sequence = 1, ConduitNoSort = 1, SetValue = 6m };
            order.listScaleFormulas.Add(Formula(ScaleType.HostScale, SectionFormulaEnum.DownloadFormula, detail));
            SectionFormulaModel section = order.listScaleFormulas[0].listSectionFormulas[0];
            scale.IPLCRepuestHandshakeFormula.Start = true;
            scale.IPLCRepuestHandshakeFormula.Request = true;
            Assert.True(Line.WaitFor(() => Server.PLCRead("HostFormulaDownLoad", 1) == 1 && section.sectionFormulaState == SectionFormulaEnum.Metering));

            // The machine's OnSystemReset disposes the scales; the PLC drops its bits.
            scale.Dispose();
            Assert.True(Line.WaitFor(() => Server.PLCRead("HostFormulaDownLoad", 1) == 0));
            scale.IPLCRepuestHandshakeFormula.Request = false;
            scale.IPLCRepuestHandshakeFormula.Start = false;

            // The next batch asks again through the same handshake.
            detail.SetValue = 9m;
            section.sectionFormulaState = SectionFormulaEnum.DownloadFormula;
            PlcRequest(scale.IPLCRepuestHandshakeFormula, "HostFormulaDownLoad", () => section.sectionFormulaState == SectionFormulaEnum.Metering);
            Assert.Equal(900, Server.PLCRead("HostFormula", 2));
        }

        [Fact]
        public void TheConduitWeighingOfOneFeedGoesIntoItsRecord()
        {
            var scale = NewScale(ScaleType.HostScale, Setting("NNN"), new WorkOrderModel(), new ScaleRealTimeNotify());
            Server.PLCWrite("HostConduitWeighing", 2, 345);
            var record = new WeighingRecordModel { WorkOrderNo = "SC-conduit", MeasurementIndex = 2, WeighingValue = 1m };

            // The machine's MeasurementOFF calls this for the feed whose measuring flag dropped.
            scale.GetConduitWeighing(2, record);

            Assert.True(Line.WaitFor(() => record.WeighingValue == 3.45m));
        }

        [Fact]
        public void DischargeWritesTheFlagThenRunsTheDischargeHandshake()
        {
            var live = new ScaleRealTimeNotify { BucketNo = "B1" };
            var scale = NewScale(ScaleType.HostScale, Setting("NNN"), new WorkOrderModel(), live);
            int started = 0, completed = 0;
            WireDischarge(scale, live, () => started++, () => completed++);
            Server.PLCWrite("HostDischargeFlag", 1, 9);

            // SP_MSL_Machine's discharge run writes the discharge flag 0.
            scale.DischargeFlag(0);

            Assert.True(Line.WaitFor(() => completed == 1));
            Assert.Equal(1, started);
            Assert.Equal(0, Server.PLCRead("HostDischargeFlag", 1));
            Assert.False(live.isDischarge);
            Assert.Equal("", live.BucketNo);
            Assert.Equal(new double[] { 0, 0 }, new[] { 1, 2 }.Select(h => Server.PLCRead("HostDischargeStart", h)));
        }

        [Fact]
        public void ADischargeStartWhileStillDischargingSendsNoHandshake()
        {
            var live = new ScaleRealTimeNotify { isDischarge = true };
            var scale = NewScale(ScaleType.DeputyScale, Setting("NNN"), new WorkOrderModel(), live);
            int started = 0, completed = 0;
            WireDischarge(scale, live, () => started++, () => completed++);

            // As Scale_OnDischargeFlagComplete does after a discharge flag.
            scale.DischargeRun();

            Assert.True(Line.WaitFor(() => started == 1));
            Thread.Sleep(500);
            Assert.Equal(0, completed);
            Assert.True(live.isDischarge);
        }

        [Fact]
        public void TheMiddleBucketIsRecheckedRecordedAndDischarged()
        {
            var order = new WorkOrderModel { WorkOrderNo = "SC-J4-" + Guid.NewGuid().ToString("N"), CurrentBatch = 2 };
            var live = new ScaleRealTimeNotify();
            var scale = NewScale(ScaleType.LiquidScale, Setting("NNL"), order, live);
            var events = new List<string>();
            // The machine's handlers (CustomTemplateEx.ScaleEvents.cs): the recheck record into the live total and the
            // data layer (AddWeighingRecheckRecord), the middle-discharge flag on and off.
            scale.MiddleCheckWeighingRecord += (t, record) =>
            {
                live.TotalMeteringValue = record.WeighingValue;
                new B_WeighingRecord().AddWeighingRecheckRecord(new List<WeighingRecheckRecordModel> { record });
            };
            scale.OnMiddleCheckComplete += t => Add(events, "checked");
            scale.OnMiddleDischargeStart += t => { live.isMiddleDischarge = true; return Add(events, "start"); };
            scale.OnMiddleDischargeComplete += t => { live.isMiddleDischarge = false; live.TotalMeteringValue = 0; return Add(events, "done"); };
            order.listScaleFormulas.Add(Formula(ScaleType.LiquidScale, SectionFormulaEnum.MiddleChecking,
                new FormulaDetailModel { SetValue = 10m, ActualValue = 10.1m },
                new FormulaDetailModel { SetValue = 20m, ActualValue = 19.9m },
                new FormulaDetailModel { SetValue = 0m, ActualValue = 0m }));
            // The machine's ScaleRealValue handler keeps the middle scale's live weight.
            live.MiddleScaleValue = 29.7m;

            // SP_MSL_Machine's discharge complete starts the check of a middle-bucket scale.
            scale.MiddleCheckStart();
            Assert.True(Line.WaitFor(() => events.Contains("checked")));
            Assert.Equal(SectionFormulaEnum.MiddleDischarge, order.listScaleFormulas[0].listSectionFormulas[0].sectionFormulaState);
            DataRow[] rows = null;
            Assert.True(Line.WaitFor(() => (rows = Rows("WeighingRecheckRecord", order.WorkOrderNo)).Length == 1));
            Assert.Equal(new object[] { 2, 3, 1, 30m, 30.0m, 29.7m },
                new[] { "Batch", "ScaleNo", "StepNo", "SettingValue", "WeighingValue", "RecheckingValue" }.Select(c => rows[0][c]));

            // Then it discharges the middle bucket.
            scale.MiddleDischargeStart();
            Assert.True(Line.WaitFor(() => events.Contains("done")));
            Assert.Equal(new[] { "checked", "start", "done" }, events);
            Assert.False(live.isMiddleDischarge);
            Assert.Equal(0m, live.TotalMeteringValue);
        }

        [Fact]
        public void AMissingGroupLeavesOnlyItsOwnPartUnset()
        {
            // A channel without the host's conduit group: the rest of the scale is still made.
            var channel = new Channel<Group<Item>>
            {
                Name = Line.Channel.Name,
                LineNo = Line.Channel.LineNo,
                ListItems = Line.Channel.ListItems.Where(g => g.Name != "HostConduitWeighing").ToList()
            };
            var live = new ScaleRealTimeNotify();
            var scale = NewScale(ScaleType.HostScale, Setting("NNN"), new WorkOrderModel(), live, channel);
            scale.OnMeteringStart += t => live.isSuction = true;
            var record = new WeighingRecordModel { MeasurementIndex = 5, WeighingValue = 1m };

            scale.GetConduitWeighing(5, record);
            scale.MeasurementStart(1);

            Assert.True(Line.WaitFor(() => live.isSuction));
            Assert.Equal(1m, record.WeighingValue);
        }

        private static bool Add(List<string> events, string name)
        {
            lock (events)
            {
                events.Add(name);
            }
            return true;
        }

        /// <summary>
        /// The machine's discharge handlers (CustomTemplateEx.ScaleEvents.cs): Scale_OnDischargeFlagComplete runs the
        /// scale's discharge, Scale_DischargeStart lets it go only when the scale is not discharging yet,
        /// Scale_DischargeComplete clears the flag and the batch display.
        /// </summary>
        private static void WireDischarge(AutomaticScalesEx scale, ScaleRealTimeNotify live, Action started, Action completed)
        {
            scale.OnDischargeFlagComplete += t => { scale.DischargeRun(); return true; };
            scale.OnDischargeStart += t =>
            {
                started();
                if (live.isDischarge)
                {
                    return false;
                }
                live.isDischarge = true;
                return true;
            };
            scale.OnDischargeComplete += t =>
            {
                live.isDischarge = false;
                live.BucketNo = "";
                completed();
                return true;
            };
        }

        /// <summary>
        /// The PLC's side of a PLC-request handshake: Start and Request on, wait for the PC's receive bit and
        /// for the PC's work, then both off and wait for the receive bit to drop. The machine feeds Start and
        /// Request from its PLCControlRealTime DataChanged handler to the scale's handshake; the test does
        /// that step.
        /// </summary>
        private static void PlcRequest(IPLCRepuestHandshake handshake, string receiveGroup, Func<bool> done)
        {
            handshake.Start = true;
            handshake.Request = true;
            Assert.True(Line.WaitFor(() => Server.PLCRead(receiveGroup, 1) == 1 && done()));
            handshake.Request = false;
            handshake.Start = false;
            Assert.True(Line.WaitFor(() => Server.PLCRead(receiveGroup, 1) == 0));
        }

        /// <summary>
        /// A scale as CustomTemplateEx_Init makes it: groups named by the scale's prefix, IsHelix from the
        /// scale's letter of BlankingWay.
        /// </summary>
        private static AutomaticScalesEx NewScale(ScaleType type, SystemSetting setting, WorkOrderModel order, ScaleRealTimeNotify live,
            Channel<Group<Item>> channel = null)
        {
            string p = Prefix(type);
            int index = (int)type - 1;
            var param = new ScaleGroupParamModel
            {
                ConduitWeighingGroupName = p + "ConduitWeighing",
                DischargeFlagGroupName = p + "DischargeFlag",
                DischargeStartGroupName = p + "DischargeStart",
                FormulaGroupName = p + "Formula",
                FormulaHandShakeGroupName = p + "FormulaDownLoad",
                MeasurementFlagGroupName = p + "MeasurementFlag",
                MeasurementStartGroupName = p + "MeteringStart",
                MiddleDischargeStartGroupName = p + "MiddleDischargeStart",
                ScaleType = type,
                WeighingGroupName = p + "Weighing",
                WeighingHandShakeGroupName = p + "DataUpload",
                IsHelix = setting.BlankingWay != null && setting.BlankingWay.Length > index && setting.BlankingWay[index] == 'Y'
            };
            return new AutomaticScalesEx(param, SubsystemSetting.ISubServer, channel ?? Line.Channel, setting, order, live);
        }

        private static string Prefix(ScaleType type)
        {
            return type.ToString().Replace("Scale", "");
        }

        private static SystemSetting Setting(string blankingWay)
        {
            return new SystemSetting { MachineID = "1", ScaleType = "PPL", BlankingWay = blankingWay, OperatorID = "op1" };
        }

        private static ScaleFormulaModel Formula(ScaleType type, SectionFormulaEnum state, params FormulaDetailModel[] details)
        {
            return new ScaleFormulaModel
            {
                ScaleType = type,
                CurrentBatch = 2,
                listSectionFormulas = new List<SectionFormulaModel>
                {
                    new SectionFormulaModel { Section = 1, sectionFormulaState = state, listFormulaDetails = details.ToList() }
                }
            };
        }

        /// <summary>
        /// The machine's GetWorkOrderFormula and OnUpdateCurrentBatchFormula (CustomTemplateEx.WorkOrders.cs, .BatchAndMixer.cs),
        /// shortened: the order's rows from the data layer become the next batch of the current work order,
        /// each scale's section waiting for its formula download, thresholds as SetValue minus the offsets
        /// (floored at 0) and OverproofUp added.
        /// </summary>
        private static void FillCurrentBatch(WorkOrderModel order, string lineNo)
        {
            List<FormulaDetailModel> rows = new ConvertHelper<FormulaDetailModel>()
                .ConvertToList(new B_WorkOrder().GetWorkOrderDetail(new[] { lineNo }).Tables[0]);
            order.WorkOrderNo = rows[0].WorkOrderNo;
            order.LineNo = lineNo;
            order.Batch = rows[0].Batch;
            order.CurrentBatch = rows[0].CurrentBatch + 1;
            foreach (var scale in rows.GroupBy(r => r.FormulaType))
            {
                order.listScaleFormulas.Add(new ScaleFormulaModel
                {
                    FormulaType = scale.Key,
                    ScaleType = (ScaleType)int.Parse(scale.Key),
                    Batch = order.Batch,
                    CurrentBatch = order.CurrentBatch,
                    listSectionFormulas = scale.GroupBy(r => r.Section).Select(s => new SectionFormulaModel
                    {
                        WorkOrderNo = order.WorkOrderNo,
                        CurrentBatch = order.CurrentBatch,
                        Section = s.Key,
                        sectionFormulaState = SectionFormulaEnum.DownloadFormula,
                        listFormulaDetails = s.Select(d =>
                        {
                            d.Speed = Math.Max(d.SetValue - d.Speed, 0);
                            d.Drop = Math.Max(d.SetValue - d.Drop, 0);
                            d.StopValue = Math.Max(d.SetValue - d.StopValue, 0);
                            d.OverproofDown = Math.Max(d.SetValue - d.OverproofDown, 0);
                            d.OverproofUp = d.SetValue + d.OverproofUp;
                            d.Inch = Math.Max(d.SetValue - d.Inch, 0);
                            return d;
                        }).ToList()
                    }).ToList()
                });
            }
        }

        private static object[] Detail(int sequence, string material, decimal setValue, int conduit, int area, int barrel)
        {
            // Offsets as the recipe stores them: Speed 2, Drop 0.5, StopValue 0.1, tolerances 0.2.
            return new object[] { sequence, material, setValue, 2m, 0.5m, 0.1m, 0.2m, 0.2m, area, barrel, "NO." + conduit.ToString("00"), conduit };
        }

        /// <summary>
        /// A work order not started yet on its own line, written into the data file (the data layer has no
        /// method that adds orders). Its number and line are new, so no other test reads it.
        /// </summary>
        private static void AddWorkOrder(string workOrderNo, string lineNo, int formulaType, params object[][] details)
        {
            DataFile.Add("WorkOrder", new { WorkOrderNo = workOrderNo, LineNo = lineNo, BU_Code = "BU", FormulaNo = "F-" + workOrderNo,
                FormulaName = "Formula", Batch = 5, CurrentBatch = 0, StartBatch = 1, FinishBatchNum = 0, OrderState = 0 });
            foreach (object[] d in details)
            {
                DataFile.Add("FormulaDetail", new { WorkOrderNo = workOrderNo, FormulaType = formulaType.ToString(), Section = 1, Interval = 0,
                    Sequence = d[0], MaterialNo = d[1], SetValue = d[2], Speed = d[3], Drop = d[4], StopValue = d[5], OverproofUp = d[6],
                    OverproofDown = d[7], AreaNo = d[8], BarrelNo = d[9], ConduitNo = d[10], ConduitNoSort = d[11] });
            }
        }

        /// <summary>The rows of a table of the data file for one work order.</summary>
        private static DataRow[] Rows(string table, string workOrderNo)
        {
            return DataFile.Rows(table, r => r["WorkOrderNo"].ToString() == workOrderNo);
        }
    }
}
