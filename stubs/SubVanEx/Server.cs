// Stand-in for the outside device server `SubVanEx.Server` (not in this repository): a plain
// in-process server with a simulated PLC behind it. No socket is opened; the address given to
// Connect and the one SubsystemSetting sets are never called.
//
// Playing the PLC (for a test or a try):
//   Server.PLCWrite(groupName, clientHandle, value)  sets a point as the PLC would; every group
//       subscribed to that point (DataChange="true") gets DataChanged with the changed items.
//       value: bool, number or numeric/true/false text; bits store 1/0, words whole numbers.
//   Server.PLCRead(groupName, clientHandle)  the point's value (bits 1/0, words the raw scaled
//       integer); points never written read 0, but for DeviceState.PLCConnected, which reads 1
//       (the PLC is connected). This is how a test sees what the PC wrote.
//   groupName is a group of VanDeviceSettings.xml, known once any Create* call has been given
//   its channel (else create one first, e.g. ISubServer.CreateGroup(channel, groupName)), or a
//   group the caller built and passed to CreateGroup(group).
// The simulated PLC answers every PC-request handshake by itself: shortly after the PC writes the
// handshake's Request point, the PLC copies it to the Receive point (see Handshakes.cs). For a
// PLC-request handshake the PLC's Start/Request bits are points of PLCControlRealTime, which the
// machine feeds to the handshake from its DataChanged handler.
using System;
using System.Collections.Generic;
using System.Linq;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;

namespace SubVanEx
{
    public class Server : ISubServer
    {
        private readonly Dictionary<string, SubGroup> registry = new Dictionary<string, SubGroup>();

        /// <summary>
        /// Sets a PLC point, as the PLC does.
        /// </summary>
        public static void PLCWrite(string groupName, int clientHandle, object value)
        {
            int kind;
            string address = Plc.FindAddress(groupName, clientHandle, out kind);
            double number;
            if (!Plc.TryCoerce(value, kind, out number))
            {
                throw new ArgumentException("Not a value for a PLC point: " + value);
            }
            Plc.Write(new Dictionary<string, double> { { address, number } });
        }

        /// <summary>
        /// Reads a PLC point.
        /// </summary>
        public static double PLCRead(string groupName, int clientHandle)
        {
            int kind;
            return Plc.Read(Plc.FindAddress(groupName, clientHandle, out kind));
        }

        public bool Connect(string ip)
        {
            return true;
        }

        public ISubGroup CreateGroup(Channel<Group<Item>> channel, string groupName)
        {
            Group<Item> configured = Configured(channel, groupName);
            Group<Item> copy = new Group<Item>
            {
                Name = configured.Name,
                UpdateRate = configured.UpdateRate,
                DataChange = configured.DataChange,
                Write = configured.Write,
                Read = configured.Read,
                IsSubscribed = configured.IsSubscribed,
                TransactionID = configured.TransactionID,
                ListItems = configured.ListItems.Select(Plc.CopyOf).ToList()
            };
            return Register(channel.Name + "_" + groupName, new SubGroup(copy));
        }

        public ISubGroup CreateGroup(Group<Item> group)
        {
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (group.ListItems == null)
            {
                group.ListItems = new List<Item>();
            }
            Plc.Know(group);
            return Register(group.Name, new SubGroup(group));
        }

        public bool RemoveGroup(string groupKey)
        {
            SubGroup group;
            lock (registry)
            {
                if (groupKey == null || !registry.TryGetValue(groupKey, out group))
                {
                    return false;
                }
                registry.Remove(groupKey);
            }
            Plc.Unsubscribe(group);
            return true;
        }

        public bool ExistGroup(string groupKey)
        {
            lock (registry)
            {
                return groupKey != null && registry.ContainsKey(groupKey);
            }
        }

        public IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<Item>> channel, string groupName)
        {
            return new PCRequestHandshake(Configured(channel, groupName));
        }

        public IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<Item>> channel, string groupName)
        {
            return new PLCRequestHandshake(Configured(channel, groupName));
        }

        public IMonitorDevice CreateMonitor(string name)
        {
            return new MonitorDevice();
        }

        private static Group<Item> Configured(Channel<Group<Item>> channel, string groupName)
        {
            if (channel == null)
            {
                throw new ArgumentNullException(nameof(channel));
            }
            Plc.Know(channel);
            Group<Item> group = channel.ListItems?.FirstOrDefault(g => g.Name == groupName);
            if (group == null)
            {
                throw new ArgumentException("Channel " + channel.Name + " has no group " + groupName);
            }
            return group;
        }

        /// <summary>
        /// A key that is already registered is taken over by the new group; the old one keeps
        /// working for reads and writes.
        /// </summary>
        private ISubGroup Register(string key, SubGroup group)
        {
            lock (registry)
            {
                registry[key ?? ""] = group;
            }
            if (group.DeviceGroup.DataChange)
            {
                Plc.Subscribe(group);
            }
            return group;
        }
    }
}
