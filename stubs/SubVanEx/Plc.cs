// Part of the stand-in for the outside device server `SubVanEx`: the simulated PLC, one
// in-process point memory shared by every group and server of the process. A point is addressed
// by its configured Path (channel name + "." + Path), so groups built from the same configured
// group, or from copies of its items, share their points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DriverServiceEx.Device;

namespace SubVanEx
{
    internal static class Plc
    {
        /// <summary>
        /// Milliseconds a device round trip takes: completions, notifications and acknowledges
        /// come this long after the call.
        /// </summary>
        internal const int Delay = 20;

        private static readonly object sync = new object();
        private static readonly Dictionary<string, double> points = new Dictionary<string, double>();
        private static readonly Dictionary<string, Group<Item>> groups = new Dictionary<string, Group<Item>>();
        private static readonly Dictionary<string, string> acknowledges = new Dictionary<string, string>();
        private static readonly List<SubGroup> subscribers = new List<SubGroup>();
        private static readonly List<Waiter> waiters = new List<Waiter>();

        private sealed class Waiter
        {
            public string Address;
            public Func<double, bool> Condition;
            public TaskCompletionSource<bool> Done;
        }

        /// <summary>
        /// The point address of an item: its Path, or for an item without one its group and handle.
        /// </summary>
        internal static string Address(Group<Item> group, Item item)
        {
            return item.Path ?? ("#" + group.Name + "." + item.ClientHandle);
        }

        internal static double Read(string address)
        {
            lock (sync)
            {
                double value;
                return points.TryGetValue(address, out value) ? value : 0;
            }
        }

        /// <summary>
        /// Stores the values; then every subscribed group holding a point that changed gets
        /// DataChanged, waits on those points end, and the PLC acknowledges changed request points.
        /// </summary>
        internal static void Write(IDictionary<string, double> values)
        {
            Dictionary<string, double> changed = new Dictionary<string, double>();
            List<Waiter> done = new List<Waiter>();
            List<SubGroup> targets;
            List<KeyValuePair<string, string>> acks = new List<KeyValuePair<string, string>>();
            lock (sync)
            {
                foreach (KeyValuePair<string, double> value in values)
                {
                    double old;
                    points.TryGetValue(value.Key, out old);
                    points[value.Key] = value.Value;
                    if (old != value.Value)
                    {
                        changed[value.Key] = value.Value;
                        string receive;
                        if (acknowledges.TryGetValue(value.Key, out receive))
                        {
                            acks.Add(new KeyValuePair<string, string>(value.Key, receive));
                        }
                    }
                }
                foreach (Waiter waiter in waiters.ToList())
                {
                    if (changed.ContainsKey(waiter.Address) && waiter.Condition(changed[waiter.Address]))
                    {
                        waiters.Remove(waiter);
                        done.Add(waiter);
                    }
                }
                targets = changed.Count > 0 ? subscribers.ToList() : new List<SubGroup>();
            }
            foreach (Waiter waiter in done)
            {
                waiter.Done.TrySetResult(true);
            }
            foreach (KeyValuePair<string, string> ack in acks)
            {
                // The PLC program: its receive bit follows the PC's request bit.
                Task.Delay(Delay).ContinueWith(t => Write(new Dictionary<string, double> { { ack.Value, Read(ack.Key) } }), TaskScheduler.Default);
            }
            foreach (SubGroup target in targets)
            {
                target.Notify(changed);
            }
        }

        /// <summary>
        /// Completes when the point satisfies the condition; cancelled with the token.
        /// </summary>
        internal static Task WaitFor(string address, Func<double, bool> condition, CancellationToken token)
        {
            Waiter waiter = new Waiter
            {
                Address = address,
                Condition = condition,
                Done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously)
            };
            lock (sync)
            {
                if (condition(Read(address)))
                {
                    return Task.FromResult(true);
                }
                waiters.Add(waiter);
            }
            CancellationTokenRegistration registration = token.Register(() =>
            {
                lock (sync)
                {
                    waiters.Remove(waiter);
                }
                waiter.Done.TrySetCanceled();
            });
            waiter.Done.Task.ContinueWith(t => registration.Dispose(), TaskScheduler.Default);
            return waiter.Done.Task;
        }

        /// <summary>
        /// Makes the simulated PLC answer a PC request point on its receive point.
        /// </summary>
        internal static void Acknowledge(string requestAddress, string receiveAddress)
        {
            lock (sync)
            {
                acknowledges[requestAddress] = receiveAddress;
            }
        }

        internal static void Subscribe(SubGroup group)
        {
            lock (sync)
            {
                subscribers.Add(group);
            }
            group.PostSnapshot();
        }

        internal static void Unsubscribe(SubGroup group)
        {
            lock (sync)
            {
                subscribers.Remove(group);
            }
        }

        /// <summary>
        /// Remembers the configured groups of a channel by name, for the PLC-side entry.
        /// </summary>
        internal static void Know(Channel<Group<Item>> channel)
        {
            foreach (Group<Item> group in channel.ListItems ?? new List<Group<Item>>())
            {
                Know(group);
            }
        }

        internal static void Know(Group<Item> group)
        {
            lock (sync)
            {
                if (group.Name != null && !groups.ContainsKey(group.Name))
                {
                    groups.Add(group.Name, group);
                    // The simulated PLC is connected (Server.Connect answers true): it reports so.
                    if (group.Name == "DeviceState")
                    {
                        foreach (Item item in group.ListItems.Where(i => i.Name == "PLCConnected"))
                        {
                            points[Address(group, item)] = 1;
                        }
                    }
                }
            }
        }

        internal static string FindAddress(string groupName, int clientHandle, out int kind)
        {
            Group<Item> group;
            lock (sync)
            {
                if (groupName == null || !groups.TryGetValue(groupName, out group))
                {
                    throw new ArgumentException("No group " + groupName + " is known yet: create a group of its channel first");
                }
            }
            Item item = group.ListItems.FirstOrDefault(i => i.ClientHandle == clientHandle);
            if (item == null)
            {
                throw new ArgumentException("Group " + groupName + " has no item " + clientHandle);
            }
            kind = item.Byte;
            return Address(group, item);
        }

        /// <summary>
        /// Turns a written value into the point's number: bits become 1/0, words whole numbers.
        /// Accepts bool, numbers and numeric or true/false text.
        /// </summary>
        internal static bool TryCoerce(object value, int kind, out double number)
        {
            number = 0;
            if (value is bool)
            {
                number = (bool)value ? 1 : 0;
            }
            else if (value is string)
            {
                bool flag;
                if (bool.TryParse((string)value, out flag))
                {
                    number = flag ? 1 : 0;
                }
                else if (!double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            number = kind == 0 ? (number != 0 ? 1 : 0) : Math.Round(number);
            return true;
        }

        /// <summary>
        /// A copy of the item's addressing fields, without value.
        /// </summary>
        internal static Item CopyOf(Item item)
        {
            return new Item
            {
                Name = item.Name,
                Path = item.Path,
                Type = item.Type,
                ClientHandle = item.ClientHandle,
                ServerHandle = item.ServerHandle,
                DecimalDigit = item.DecimalDigit,
                Byte = item.Byte,
                ItemByte = item.ItemByte,
                ItemType = item.ItemType
            };
        }

        /// <summary>
        /// A reported item: the point's fields with its value.
        /// </summary>
        internal static Item Result(Item point, double value, bool ok)
        {
            Item result = CopyOf(point);
            result.ResultID = ok;
            if (ok)
            {
                result.Value = point.Byte == 0 ? (object)(value != 0) : value;
                result.BooleanValue = value != 0;
                result.DecimalValue = value;
            }
            return result;
        }
    }
}
