using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using SubVanEx;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace Melvirix.AutoWeighingSystem.Tests
{
    public class DeviceSettingsTests
    {
        [Fact]
        public void ShippedSettingsGiveTheServiceChannelGroupsAndBroker()
        {
            // Single throws unless exactly one service has this name, so a duplicate entry in the
            // settings fails here as well.
            var service = LoadDeviceXml.listVanDeviceServicesEx.Single(s => s.Name == "QDeviceMWS");
            var alarm = Line.Channel.ListItems.Single(g => g.Name == "Alarm");
            Assert.True(alarm.ListItems.Count > 200);
            Assert.Contains(Line.Channel.ListItems, g => g.Name == "HostFormula");
            // Item paths are expected to carry their channel's name and a dot as a prefix.
            Assert.StartsWith(Line.Channel.Name + ".", alarm.ListItems[0].Path);
            Assert.Contains(LoadDeviceXml.RedisdeviceServices, d => d.Name == "Redis01");
            Assert.NotEmpty(LoadDeviceXml.listDeviceServices_IO);
            // This is reference identity: SubsystemSetting must hand out the very instance held in
            // the loaded list, not an equal copy.
            Assert.Same(service, SubsystemSetting.IDeviceService);
        }

        [Fact]
        public void SubsystemSettingConnectsTheServerToTheLine()
        {
            var group = SubsystemSetting.ISubServer.CreateGroup(Line.Channel, "PCReady");
            bool done = false;
            // The handler is attached before the write so that a completion arriving at once is
            // not missed.
            group.AsyncWriteComplete += (results, handle) => done = true;
            var item = group.DeviceGroup.ListItems.First();
            item.Value = 1;
            // The 7 is the transaction handle passed with the write.
            group.AsyncWrite(new[] { item }, 7);
            Assert.True(Line.WaitFor(() => done));
            // The read-back goes through the simulated PLC by the item's client handle, so it
            // proves the value reached the PLC side and was not only set on the item.
            Assert.Equal(1, Server.PLCRead("PCReady", item.ClientHandle));
        }

        [Fact]
        public void ADamagedFileIsLoggedAndTheOthersStillLoad()
        {
            // The GUID gives each run its own directory, so leftovers from an earlier run cannot
            // collide.
            string dir = Path.Combine(Path.GetTempPath(), "aws-damaged-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            // This truncated XML cannot be parsed, while the other copied files stay intact.
            File.WriteAllText(Path.Combine(dir, "VanDeviceSettings.xml"), "<VanServices><VanService Name=");

            // Setting ApplicationBase to the copy makes the new domain read its settings and write
            // its log there.
            AppDomain domain = AppDomain.CreateDomain("damaged", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                // Results come back through SetData and GetData because the two domains share no
                // statics.
                domain.DoCallBack(CountLoaded);
                Assert.Equal(0, (int)domain.GetData("van"));
                Assert.Equal(1, (int)domain.GetData("redis"));
            }
            finally
            {
                // Unloading in finally frees the domain even when an assert fails.
                AppDomain.Unload(domain);
            }
            // Directory.GetFiles throws if no Log folder was created, so this also fails when
            // nothing was logged.
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(dir, "Log"), "*.log", SearchOption.AllDirectories));
        }

        [Fact]
        public void TheLineSettingsReadAsTheStartReadsThem()
        {
            SystemSetting setting;
            using (var reader = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemSetting.xml")))
            {
                setting = (SystemSetting)new XmlSerializer(typeof(SystemSetting)).Deserialize(reader);
            }
            // Links the two files: the channel whose LineNo equals MachineID must be the one the
            // other tests use.
            Assert.Contains(Line.Channel, LoadDeviceXml.listVanDeviceServicesEx.SelectMany(s => s.ListItems).Where(c => c.LineNo == setting.MachineID));
            Assert.True(setting.rubberCheckModel["Rubber"].IsCheck);
            Assert.Equal(3, setting.ScaleType.Length);
        }

        /// <summary>
        /// The method is static, so the delegate carries no test instance across the domain
        /// boundary.
        /// </summary>
        private static void CountLoaded()
        {
            AppDomain.CurrentDomain.SetData("van", LoadDeviceXml.listVanDeviceServicesEx.Count);
            AppDomain.CurrentDomain.SetData("redis", LoadDeviceXml.RedisdeviceServices.Count);
        }
    }
}
