// Stand-in for the settings classes `PCManualScale.Common.DeviceService` of the outside manual
// scale library (not in this repository). LoadDeviceXml fills them from DeviceSettings.xml (the IO
// module: IP, Port, StationNo, listGroups, listDevices, ...) and from RedisSetting.xml (the
// message broker: IP, port, uid, pwd, Lines, Groups, Devices, Key, ...): one class per name holds
// both member sets.
using System.Collections.Generic;

namespace PCManualScale.Common.DeviceService
{
    public class DeviceService
    {
        public string Name { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public string StationNo { get; set; }
        public List<Group> listGroups { get; set; }
        public int port { get; set; }
        public string uid { get; set; }
        public string pwd { get; set; }
        public List<Line> Lines { get; set; }
    }

    public class Line
    {
        public string Name { get; set; }
        public int NO { get; set; }
        public int LineNO { get; set; }
        public string Scale { get; set; }
        public List<Group> Groups { get; set; }
    }

    public class Group
    {
        public string Name { get; set; }
        public string Sort { get; set; }
        public List<Device> listDevices { get; set; }
        public List<Device> Devices { get; set; }
    }

    public class Device
    {
        public string IO_Address { get; set; }
        public int Length { get; set; }
        public string Title { get; set; }
        public int Step { get; set; }
        public int DecimalDigit { get; set; }
        public int DataType { get; set; }
        public int Byte { get; set; }
        public int ClientHandle { get; set; }
        public string Key { get; set; }
    }
}
