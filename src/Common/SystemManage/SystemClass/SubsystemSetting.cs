/*
 * Selects one Van service configuration by name, overrides its remote endpoint with fixed values,
 * and connects a sub-server client locally. All of this runs once in the static constructor;
 * errors are logged.
 */
using DriverServiceEx;
using DriverServiceEx.Device;
using SubVanEx;
using System;
using System.Linq;

namespace Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass
{
    public static class SubsystemSetting
    {
        public static ISubServer ISubServer;

        public static Device<Channel<Group<Item>>> IDeviceService;
        static SubsystemSetting()
        {
            try
            {
                // Reading this list runs LoadDeviceXml's static constructor first.
                IDeviceService = LoadDeviceXml.listVanDeviceServicesEx.Where(n => n.Name == "QDeviceMWS").FirstOrDefault();
                IDeviceService.RemoteIP = "192.168.99.11";
                IDeviceService.RemotePort = 1280;
                ISubServer = new Server();
                ISubServer.Connect("127.0.0.1");
            }
            catch (System.Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
