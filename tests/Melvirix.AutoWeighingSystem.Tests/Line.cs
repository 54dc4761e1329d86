using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using System;
using System.Linq;
using System.Threading;
using Xunit;

// The tests share the simulated PLC and the data file: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The line as the machine control finds it: the device server and the channel of line 1 from the
    /// shipped settings. The simulated PLC is played through SubVanEx.Server.PLCWrite/PLCRead.
    /// </summary>
    internal static class Line
    {
        public static Channel<Group<Item>> Channel =>
            SubsystemSetting.IDeviceService.ListItems.First(c => c.LineNo == "1");

        /// <summary>Waits up to ten seconds for a condition that a background thread makes true.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
