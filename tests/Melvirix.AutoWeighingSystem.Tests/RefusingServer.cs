using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The line's device server with a device that refuses the first write and the first read of
    /// every group made through it: that call is not passed on, and its completion reports every
    /// item failed, a little later, as a device would. Later calls and the handshakes go to the
    /// simulated PLC as usual.
    /// </summary>
    internal sealed class RefusingServer : ISubServer
    {
        private readonly ISubServer server = SubsystemSetting.ISubServer;
        private int groups;
        private int writes;

        /// <summary>Groups made through this server so far.</summary>
        public int Groups => groups;

        /// <summary>Writes asked of its groups so far, the refused ones included.</summary>
        public int Writes => writes;

        public bool Connect(string ip) => server.Connect(ip);

        public ISubGroup CreateGroup(Channel<Group<Item>> channel, string groupName) => Made(server.CreateGroup(channel, groupName));

        public ISubGroup CreateGroup(Group<Item> group) => Made(server.CreateGroup(group));

        public bool RemoveGroup(string groupKey) => server.RemoveGroup(groupKey);

        public bool ExistGroup(string groupKey) => server.ExistGroup(groupKey);

        public IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<Item>> channel, string groupName) => server.CreatePCRequestHandshake(channel, groupName);

        public IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<Item>> channel, string groupName) => server.CreatePLCRepuestHandshake(channel, groupName);

        public IMonitorDevice CreateMonitor(string name) => server.CreateMonitor(name);

        private ISubGroup Made(ISubGroup group)
        {
            Interlocked.Increment(ref groups);
            return new RefusingGroup(group, () => Interlocked.Increment(ref writes));
        }

        private sealed class RefusingGroup : ISubGroup
        {
            private readonly ISubGroup group;
            private readonly Action written;
            private bool writeRefused;
            private bool readRefused;

            public event AsyncWriteCompleteEventHandler AsyncWriteComplete;

            public event AsyncReadCompleteEventHandler AsyncReadComplete;

            public event DataChangedEventHandler DataChanged;

            public RefusingGroup(ISubGroup group, Action written)
            {
                this.group = group;
                this.written = written;
                group.AsyncWriteComplete += (items, handle) => AsyncWriteComplete?.Invoke(items, handle);
                group.AsyncReadComplete += (items, handle) => AsyncReadComplete?.Invoke(items, handle);
                group.DataChanged += (items, handle) => DataChanged?.Invoke(items, handle);
            }

            public Group<Item> DeviceGroup => group.DeviceGroup;

            public void ResetDeviceGroupValue() => group.ResetDeviceGroupValue();

            public void AsyncWrite(Item[] items, object requestHandle)
            {
                written();
                if (writeRefused)
                {
                    group.AsyncWrite(items, requestHandle);
                    return;
                }
                writeRefused = true;
                Item[] failed = Failed(items);
                Task.Delay(20).ContinueWith(t => AsyncWriteComplete?.Invoke(failed, requestHandle));
            }

            public void AsyncRead(Item[] items, object requestHandle)
            {
                if (readRefused)
                {
                    group.AsyncRead(items, requestHandle);
                    return;
                }
                readRefused = true;
                Item[] failed = Failed(items ?? DeviceGroup.ListItems.ToArray());
                Task.Delay(20).ContinueWith(t => AsyncReadComplete?.Invoke(failed, requestHandle));
            }

            private static Item[] Failed(Item[] items)
            {
                return items.Where(i => i != null).Select(i => new Item { ClientHandle = i.ClientHandle, Name = i.Name, ResultID = false }).ToArray();
            }
        }
    }
}
