// Stand-in for the outside device-server client library `DriverServiceEx` (not in this repository):
// the contracts the project's code talks to. The working server behind them is SubVanEx.Server
// (stubs/SubVanEx), an in-process simulated PLC.
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;

namespace DriverServiceEx
{
    /// <summary>
    /// The device server: creates the point groups, handshakes and monitors of a line.
    /// </summary>
    public interface ISubServer
    {
        bool Connect(string ip);

        /// <summary>
        /// Builds a group from the channel's configured group of that name and registers it under
        /// channel.Name + "_" + groupName. Throws when the channel is null or has no such group.
        /// </summary>
        ISubGroup CreateGroup(Channel<Group<Item>> channel, string groupName);

        /// <summary>
        /// Registers the caller's own group under group.Name; DeviceGroup is that same object.
        /// </summary>
        ISubGroup CreateGroup(Group<Item> group);

        bool RemoveGroup(string groupKey);

        bool ExistGroup(string groupKey);

        IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<Item>> channel, string groupName);

        IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<Item>> channel, string groupName);

        IMonitorDevice CreateMonitor(string name);
    }

    /// <summary>
    /// A group of PLC points. Every call completes once, later, on a background thread.
    /// </summary>
    public interface ISubGroup
    {
        Group<Item> DeviceGroup { get; }

        void AsyncWrite(Item[] items, object requestHandle);

        void AsyncRead(Item[] items, object requestHandle);

        /// <summary>
        /// Clears the Value of every item of DeviceGroup.
        /// </summary>
        void ResetDeviceGroupValue();

        event AsyncWriteCompleteEventHandler AsyncWriteComplete;

        event AsyncReadCompleteEventHandler AsyncReadComplete;

        event DataChangedEventHandler DataChanged;
    }
}
