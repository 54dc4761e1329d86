using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using SubVanEx;
using System.Linq;
using System.Threading;
using Xunit;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The status lamp of a scale: group "ScaleStatusLight" holds one point per scale (ClientHandle =
    /// ScaleType), into which the lamp's light code is written.
    /// </summary>
    public class ScaleStatusLightsSignalExTests
    {
        [Fact]
        public void TheLightCodeGoesToTheScalesOwnPointOnly()
        {
            SubsystemSetting.ISubServer.CreateGroup(Line.Channel, "ScaleStatusLight");
            foreach (int handle in new[] { 1, 3, 4 })
                Server.PLCWrite("ScaleStatusLight", handle, 9);
            var lamp = new ScaleStatusLightsSignalEx(SubsystemSetting.ISubServer, Line.Channel, SystemEnum.ScaleType.DeputyScale, (SystemEnum.ScaleStatusLight)3);

            // The lamp builds its group in the background; a write asked for before that is lost.
            Assert.True(Line.WaitFor(() =>
            {
                lamp.LightsSignalWrite();
                Thread.Sleep(100);
                return Server.PLCRead("ScaleStatusLight", 2) == 3;
            }));
            Assert.Equal(new double[] { 9, 9, 9 }, new[] { 1, 3, 4 }.Select(handle => Server.PLCRead("ScaleStatusLight", handle)));
        }

        [Fact]
        public void ARefusedLampWriteIsMadeAgain()
        {
            SubsystemSetting.ISubServer.CreateGroup(Line.Channel, "ScaleStatusLight");
            var server = new RefusingServer();
            var lamp = new ScaleStatusLightsSignalEx(server, Line.Channel, SystemEnum.ScaleType.RubberScale, (SystemEnum.ScaleStatusLight)2);
            Assert.True(Line.WaitFor(() => server.Groups == 1));
            Thread.Sleep(200);
            Server.PLCWrite("ScaleStatusLight", 4, 0);

            lamp.LightsSignalWrite();
            Assert.True(Line.WaitFor(() => Server.PLCRead("ScaleStatusLight", 4) == 2));
            Assert.Equal(2, server.Writes);
        }
    }
}
