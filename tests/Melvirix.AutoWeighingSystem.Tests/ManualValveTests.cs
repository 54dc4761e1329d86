/*
 * Drives the manual valve operator of a line against the simulated PLC. A write names a command
 * and a manual-mode type, which picks the scale's group. Each finished write triggers a read-back
 * of the same type, and the test checks both the PLC points and the dictionary read back. The
 * cases cover valve bits with bucket and area words, a helix write that must leave other points
 * alone, an all-off clear, and a channel lacking one scale group.
 */
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using SubVanEx;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ValveCommand = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum.ManualValve;
using ManualModeType = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum.ManualModeType;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The manual valve operator as CustomTemplateEx makes and wires it (ManualValveOP): a finished write
    /// reads the same scale back (ManualValve_WriteParamComplete), and the read-back is what the manual
    /// window shows (RefreshValue, WPF; the test keeps it).
    /// </summary>
    public class ManualValveTests
    {
        /// <summary>
        /// Wraps a ManualValve together with what its events deliver, for the test thread to
        /// inspect.
        /// </summary>
        private sealed class Operator
        {
            public readonly Business.CustomScale.ManualValve Valve;
            public readonly List<string> Written = new List<string>();
            public Dictionary<int, object> ReadBack;

            public Operator(Channel<Group<Item>> channel)
            {
                Valve = new Business.CustomScale.ManualValve(SubsystemSetting.ISubServer, channel, new SystemSetting { MachineID = "1" });
                // The entry is added under the lock before ReadParam runs. So by the time ReadBack
                // is set, Written already holds it, and waiting on ReadBack is enough.
                Valve.WriteParamComplete += (command, type) =>
                {
                    lock (Written)
                    {
                        Written.Add((int)command + "/" + type);
                    }
                    Valve.ReadParam(type);
                };
                // The last read-back replaces any earlier one; each test makes a single write.
                Valve.ReadParamComplete += (values, type) => ReadBack = values;
            }
        }

        [Theory]
        [InlineData(ManualModeType.MS, "MS_ManualMode")]
        [InlineData(ManualModeType.DS, "AS_ManualMode")]
        [InlineData(ManualModeType.LS, "LS_ManualMode")]
        public void AnOpenedIntakeValveIsWrittenWithItsBucketAndReadBack(ManualModeType type, string group)
        {
            var op = new Operator(Line.Channel);
            // What a panel's click sends for valve 3 fed from bucket 7 of area 2 (bm.GetBucketNoForManualMode).
            var request = new Dictionary<int, object> { { 3, true }, { 17, (short)7 }, { 18, (short)2 } };

            // The assert below expects Valve_03 to record as 3, its integer value.
            op.Valve.WriteParam(request, ValveCommand.Valve_03, type);

            Assert.True(Line.WaitFor(() => op.ReadBack != null));
            Assert.Equal(new[] { "3/" + type }, op.Written);
            // The bool true is read back as 1; the short bucket and area words, 7 and 2, are read
            // back unchanged on handles 17 and 18 of the scale's group.
            Assert.Equal(new double[] { 1, 7, 2 }, new[] { 3, 17, 18 }.Select(h => Server.PLCRead(group, h)));
            // The read-back holds the valve bits only, not the bucket and area words.
            Assert.Equal(true, op.ReadBack[3]);
            // Twenty entries are expected, all valve bits.
            Assert.Equal(20, op.ReadBack.Count);
            Assert.False(op.ReadBack.ContainsKey(17) || op.ReadBack.ContainsKey(18));
        }

        [Fact]
        public void AHelixPanelRequestWritesItsPointsAndLeavesTheOthers()
        {
            var op = new Operator(Line.Channel);
            // Points 3 and 53 are set first, so the assert below shows a helix write does not
            // clear points it was not given.
            Server.PLCWrite("MS_HelixManualMode", 3, 1);
            Server.PLCWrite("MS_HelixManualMode", 53, 1);

            // What the helix panels (ucManualPSM/PSS) send for screw 7 and its vibration.
            op.Valve.WriteParam(new Dictionary<int, object> { { 7, true }, { 31, true } }, ValveCommand.Helix, ManualModeType.HMS);

            Assert.True(Line.WaitFor(() => op.ReadBack != null));
            Assert.Equal(new double[] { 1, 1, 1, 1 }, new[] { 7, 31, 3, 53 }.Select(h => Server.PLCRead("MS_HelixManualMode", h)));
            Assert.Equal(true, op.ReadBack[7]);
            Assert.Equal(new[] { (int)ValveCommand.Helix + "/HMS" }, op.Written);
        }

        [Fact]
        public void AllOffClearsEveryPointOfTheScaleGroup()
        {
            var op = new Operator(Line.Channel);
            // Mixed handles, bits and words alike, are set to 5 so that the clear must zero each
            // of them.
            foreach (int handle in new[] { 1, 12, 16, 17, 18, 22 })
            {
                Server.PLCWrite("LS_ManualMode", handle, 5);
            }

            // winManual's Unloaded: ALLoff per scale, with no values.
            op.Valve.WriteParam(null, ValveCommand.ALLoff, ManualModeType.LS);

            Assert.True(Line.WaitFor(() => op.ReadBack != null));
            // A new double[6] is six zeros, one per handle checked.
            Assert.Equal(new double[6], new[] { 1, 12, 16, 17, 18, 22 }.Select(h => Server.PLCRead("LS_ManualMode", h)));
            Assert.DoesNotContain(true, op.ReadBack.Values);
        }

        [Fact]
        public void WithoutOneScaleGroupTheOtherScalesStillWork()
        {
            // This channel copy drops only the MS helix group; the others stay, as in the shipped
            // channel.
            var channel = new Channel<Group<Item>>
            {
                Name = Line.Channel.Name,
                LineNo = Line.Channel.LineNo,
                ListItems = Line.Channel.ListItems.Where(g => g.Name != "MS_HelixManualMode").ToList()
            };
            var op = new Operator(channel);

            // A DS write lands in AS_ManualMode, as the theory's data also maps DS to that group.
            op.Valve.WriteParam(new Dictionary<int, object> { { 13, true } }, ValveCommand.AirMachine, ManualModeType.DS);

            Assert.True(Line.WaitFor(() => op.ReadBack != null));
            Assert.Equal(1, Server.PLCRead("AS_ManualMode", 13));
            Assert.Equal(true, op.ReadBack[13]);
        }
    }
}
