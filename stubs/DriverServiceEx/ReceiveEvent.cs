// Stand-in for `DriverServiceEx.ReceiveEvent` of the outside device-server client library: the
// event delegates.
using DriverServiceEx.Device;

namespace DriverServiceEx.ReceiveEvent
{
    public delegate void DataChangedEventHandler(Item[] ItemValues, object requestHandle);

    public delegate void AsyncWriteCompleteEventHandler(Item[] ItemValues, object requestHandle);

    public delegate void AsyncReadCompleteEventHandler(Item[] ItemValues, object requestHandle);

    public delegate void DountdownEventArgs(object[] ActionEventArgs);

    public delegate void DeviceActionEventArgs(object ActionEventArgs);
}
