// Part of the stand-in for the outside device server `SubVanEx`: a group of PLC points
// (DriverServiceEx.ISubGroup) over the simulated PLC memory.
using System.Collections.Generic;
using System.Linq;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;

namespace SubVanEx
{
    internal sealed class SubGroup : ISubGroup
    {
        private readonly SerialQueue events = new SerialQueue();

        public Group<Item> DeviceGroup { get; }

        public event AsyncWriteCompleteEventHandler AsyncWriteComplete;

        public event AsyncReadCompleteEventHandler AsyncReadComplete;

        public event DataChangedEventHandler DataChanged;

        internal SubGroup(Group<Item> group)
        {
            DeviceGroup = group;
        }

        /// <summary>
        /// Stores each item's Value in its point (matched by ClientHandle) and reports one result
        /// per item: null slots are left out, items without Value are not written and succeed,
        /// items of no point of this group fail.
        /// </summary>
        public void AsyncWrite(Item[] items, object requestHandle)
        {
            List<Item> results = new List<Item>();
            Dictionary<string, double> values = new Dictionary<string, double>();
            foreach (Item request in (items ?? new Item[0]).Where(i => i != null))
            {
                Item point = Find(request);
                double number;
                if (point == null)
                {
                    results.Add(Plc.Result(request, 0, false));
                }
                else if (request.Value == null)
                {
                    results.Add(Plc.Result(point, Plc.Read(Plc.Address(DeviceGroup, point)), true));
                }
                else if (Plc.TryCoerce(request.Value, point.Byte, out number))
                {
                    values[Plc.Address(DeviceGroup, point)] = number;
                    results.Add(Plc.Result(point, number, true));
                }
                else
                {
                    results.Add(Plc.Result(point, 0, false));
                }
            }
            events.Post(() => AsyncWriteComplete?.Invoke(results.ToArray(), requestHandle));
            Plc.Write(values);
        }

        /// <summary>
        /// Reports the stored values of the items (null: the whole group, in configured order).
        /// </summary>
        public void AsyncRead(Item[] items, object requestHandle)
        {
            List<Item> results = new List<Item>();
            foreach (Item request in (items ?? Points()).Where(i => i != null))
            {
                Item point = items == null ? request : Find(request);
                results.Add(point == null
                    ? Plc.Result(request, 0, false)
                    : Plc.Result(point, Plc.Read(Plc.Address(DeviceGroup, point)), true));
            }
            events.Post(() => AsyncReadComplete?.Invoke(results.ToArray(), requestHandle));
        }

        public void ResetDeviceGroupValue()
        {
            foreach (Item item in Points())
            {
                item.Value = null;
            }
        }

        /// <summary>
        /// The first notification: every item, one update period after the group was made.
        /// </summary>
        internal void PostSnapshot()
        {
            events.Post(() => DataChanged?.Invoke(Points().Select(p => Plc.Result(p, Plc.Read(Plc.Address(DeviceGroup, p)), true)).ToArray(), DeviceGroup.TransactionID),
                System.Math.Max(DeviceGroup.UpdateRate, 100));
        }

        /// <summary>
        /// Reports the items of this group whose points changed.
        /// </summary>
        internal void Notify(IDictionary<string, double> changed)
        {
            Item[] results = Points()
                .Where(p => changed.ContainsKey(Plc.Address(DeviceGroup, p)))
                .Select(p => Plc.Result(p, changed[Plc.Address(DeviceGroup, p)], true))
                .ToArray();
            if (results.Length > 0)
            {
                events.Post(() => DataChanged?.Invoke(results, DeviceGroup.TransactionID));
            }
        }

        private Item[] Points()
        {
            return (DeviceGroup.ListItems ?? new List<Item>()).ToArray();
        }

        /// <summary>
        /// The group's item for a request: the same object, else the same Path, else the same
        /// ClientHandle.
        /// </summary>
        private Item Find(Item request)
        {
            Item[] points = Points();
            return points.FirstOrDefault(p => ReferenceEquals(p, request))
                ?? (request.Path == null ? null : points.FirstOrDefault(p => p.Path == request.Path))
                ?? points.FirstOrDefault(p => p.ClientHandle == request.ClientHandle);
        }
    }
}
