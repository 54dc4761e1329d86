using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using SubVanEx;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The lamp writers as CustomTemplateEx.InitLoadLightsSignal makes them: one ON and one OFF writer per
    /// lamp, beside the PCLightsSignal subscription that the machine shows in LightsNotify.
    /// </summary>
    public class LightsSignalExTests
    {
        [Fact]
        public void ALampIsSwitchedOnAndOffOnItsOwnPointOnly()
        {
            var seen = new List<bool>();
            // The machine's subscription: ISubGroupLightsSignal_DataChanged takes handle 2 into
            // LightsNotify.AMetering.
            var lights = SubsystemSetting.ISubServer.CreateGroup(Line.Channel, "PCLightsSignal");
            lights.DataChanged += (items, handle) =>
            {
                lock (seen)
                {
                    seen.AddRange(items.Where(i => i.ClientHandle == 2 && i.ResultID).Select(i => i.BooleanValue));
                }
            };
            var on = new LightsSignalEx(SubsystemSetting.ISubServer, Line.Channel, LightsSignalEnum.AMeasurement, true);
            var off = new LightsSignalEx(SubsystemSetting.ISubServer, Line.Channel, LightsSignalEnum.AMeasurement, false);
            Server.PLCWrite("PCLightsSignal", 3, true);

            // The machine's LightsSignal(AMeasurement, true), then (..., false).
            on.LightsSignalWrite();
            Assert.True(Line.WaitFor(() => Server.PLCRead("PCLightsSignal", 2) == 1));
            off.LightsSignalWrite();
            Assert.True(Line.WaitFor(() => Server.PLCRead("PCLightsSignal", 2) == 0));

            Assert.True(Line.WaitFor(() => { lock (seen) { return seen.Contains(true) && seen.Last() == false; } }));
            Assert.Equal(1, Server.PLCRead("PCLightsSignal", 3));
        }

        [Fact]
        public void WithoutTheLampGroupAWriteChangesNothing()
        {
            var channel = new Channel<Group<Item>>
            {
                Name = Line.Channel.Name,
                LineNo = Line.Channel.LineNo,
                ListItems = Line.Channel.ListItems.Where(g => g.Name != "PCLightsSignal").ToList()
            };
            var on = new LightsSignalEx(SubsystemSetting.ISubServer, channel, LightsSignalEnum.BDischarge, true);
            // Any Create* call on the full channel makes its groups known to the PLC side.
            SubsystemSetting.ISubServer.CreateGroup(Line.Channel, "PCLightsSignal");
            Server.PLCWrite("PCLightsSignal", 8, false);

            on.LightsSignalWrite();

            Thread.Sleep(500);
            Assert.Equal(0, Server.PLCRead("PCLightsSignal", 8));
        }
    }
}
