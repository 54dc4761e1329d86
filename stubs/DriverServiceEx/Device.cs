// Stand-in for `DriverServiceEx.Device` of the outside device-server client library: the
// configuration model read from VanDeviceSettings.xml (service, channel, group, item).
using System.Collections.Generic;

namespace DriverServiceEx.Device
{
    public class Device<T>
    {
        public string Name { get; set; }
        public string RemoteIP { get; set; }
        public int RemotePort { get; set; }
        public List<T> ListItems { get; set; }
    }

    public class Channel<T>
    {
        public string Name { get; set; }
        public string LineNo { get; set; }
        public List<T> ListItems { get; set; }
    }

    public class Group<T>
    {
        public string Name { get; set; }
        public List<T> ListItems { get; set; }
        public int UpdateRate { get; set; }
        public bool DataChange { get; set; }
        public bool Write { get; set; }
        public bool Read { get; set; }
        public bool IsSubscribed { get; set; }
        public int TransactionID { get; set; }
    }

    /// <summary>
    /// A PLC point. Byte 0 is a bit, Byte 1 a numeric word (a scaled integer). The server fills
    /// BooleanValue, DecimalValue and ResultID on the items it reports.
    /// </summary>
    public class Item
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public int ClientHandle { get; set; }
        public int ServerHandle { get; set; }
        public int DecimalDigit { get; set; }
        public int Byte { get; set; }
        public int ItemByte { get; set; }
        public string ItemType { get; set; }
        public object Value { get; set; }
        public bool BooleanValue { get; set; }
        public double DecimalValue { get; set; }
        public bool ResultID { get; set; }
    }
}
