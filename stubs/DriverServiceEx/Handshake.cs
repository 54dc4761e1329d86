// Stand-in for `DriverServiceEx.Handshake` of the outside device-server client library: the
// handshake and monitor contracts. SubVanEx.Server implements them.
using System;
using DriverServiceEx.ReceiveEvent;

namespace DriverServiceEx.Handshake
{
    /// <summary>
    /// The PC asks, the PLC acknowledges. Dispose resets the handshake; it stays usable.
    /// </summary>
    public interface IPCRequestHandshake : IDisposable
    {
        void DeviceAction();

        event DeviceActionEventArgs DeviceActionComplete;
    }

    /// <summary>
    /// The PLC asks (its Start and Request bits are fed in by the caller), the PC answers with its
    /// receive bit. Dispose resets the handshake; it stays usable.
    /// </summary>
    public interface IPLCRepuestHandshake : IDisposable
    {
        bool Start { set; }

        bool Request { set; }

        void ReceiveON();

        void ReceiveOFF();

        void GetRequestOFF();

        void GetStartOFF();

        event DeviceActionEventArgs DeviceActionComplete;

        event DeviceActionEventArgs ReceiveONComplete;

        event DeviceActionEventArgs ReceiveOFFComplete;

        event DeviceActionEventArgs RequestOFFComplete;

        event DeviceActionEventArgs StartOFFComplete;
    }

    /// <summary>
    /// Reports each change of the value fed in: "1" for true, "0" for false.
    /// </summary>
    public interface IMonitorDevice : IDisposable
    {
        bool DeviceValue { set; }

        event DeviceActionEventArgs DeviceActionComplete;
    }
}
