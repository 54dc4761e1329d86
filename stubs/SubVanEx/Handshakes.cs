// Part of the stand-in for the outside device server `SubVanEx`: the handshakes and the monitor
// (DriverServiceEx.Handshake) over the simulated PLC memory.
//
// Points of a handshake group (VanDeviceSettings.xml):
//   PC request  (CreatePCRequestHandshake): the item of Type "Request" (else the first item) is the
//     PC's request bit, the item of Type "Receive" (else the second item) the PLC's acknowledge.
//     DeviceAction: Request ON, wait for Receive ON, Request OFF, wait for Receive OFF, then
//     DeviceActionComplete. The simulated PLC sets Receive to follow Request by itself.
//   PLC request (CreatePLCRepuestHandshake): the item of Type "Receive" (else the first item) is
//     the PC's receive bit. The PLC's Start and Request bits come in through the setters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using DriverServiceEx.ReceiveEvent;

namespace SubVanEx
{
    internal sealed class PCRequestHandshake : IPCRequestHandshake
    {
        private readonly object sync = new object();
        private readonly string requestAddress;
        private readonly string receiveAddress;
        private CancellationTokenSource cancel = new CancellationTokenSource();
        private Task cycles = Task.FromResult(true);

        public event DeviceActionEventArgs DeviceActionComplete;

        internal PCRequestHandshake(Group<Item> group)
        {
            Item request = group.ListItems.FirstOrDefault(i => i.Type == "Request") ?? group.ListItems.ElementAtOrDefault(0);
            Item receive = group.ListItems.FirstOrDefault(i => i.Type == "Receive") ?? group.ListItems.ElementAtOrDefault(1);
            if (request == null || receive == null || ReferenceEquals(request, receive))
            {
                throw new ArgumentException("Group " + group.Name + " needs a Request and a Receive item");
            }
            requestAddress = Plc.Address(group, request);
            receiveAddress = Plc.Address(group, receive);
            Plc.Acknowledge(requestAddress, receiveAddress);
        }

        /// <summary>
        /// Runs one request cycle after the ones already asked for; returns at once.
        /// </summary>
        public void DeviceAction()
        {
            lock (sync)
            {
                CancellationToken token = cancel.Token;
                cycles = cycles.ContinueWith(t => Cycle(token), TaskScheduler.Default).Unwrap();
            }
        }

        /// <summary>
        /// Drops the running and waiting cycles and the request bit; the handshake stays usable.
        /// </summary>
        public void Dispose()
        {
            lock (sync)
            {
                cancel.Cancel();
                cancel = new CancellationTokenSource();
            }
            Write(0);
        }

        private async Task Cycle(CancellationToken token)
        {
            try
            {
                await Task.Delay(Plc.Delay, token);
                Write(1);
                await Plc.WaitFor(receiveAddress, v => v != 0, token);
                Write(0);
                await Plc.WaitFor(receiveAddress, v => v == 0, token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            DeviceActionComplete?.Invoke(null);
        }

        private void Write(double value)
        {
            Plc.Write(new Dictionary<string, double> { { requestAddress, value } });
        }
    }

    internal sealed class PLCRequestHandshake : IPLCRepuestHandshake
    {
        private readonly object sync = new object();
        private readonly SerialQueue events = new SerialQueue();
        private readonly string receiveAddress;
        private bool start;
        private bool request;
        private bool both;
        private bool waitRequestOff;
        private bool waitStartOff;
        private int generation;

        public event DeviceActionEventArgs DeviceActionComplete;

        public event DeviceActionEventArgs ReceiveONComplete;

        public event DeviceActionEventArgs ReceiveOFFComplete;

        public event DeviceActionEventArgs RequestOFFComplete;

        public event DeviceActionEventArgs StartOFFComplete;

        internal PLCRequestHandshake(Group<Item> group)
        {
            Item receive = group.ListItems.FirstOrDefault(i => i.Type == "Receive") ?? group.ListItems.FirstOrDefault();
            if (receive == null)
            {
                throw new ArgumentException("Group " + group.Name + " needs a Receive item");
            }
            receiveAddress = Plc.Address(group, receive);
        }

        /// <summary>
        /// The PLC's start bit.
        /// </summary>
        public bool Start
        {
            set
            {
                lock (sync)
                {
                    start = value;
                    if (!value && waitStartOff)
                    {
                        waitStartOff = false;
                        Post(() => StartOFFComplete);
                    }
                    Edge();
                }
            }
        }

        /// <summary>
        /// The PLC's request bit.
        /// </summary>
        public bool Request
        {
            set
            {
                lock (sync)
                {
                    request = value;
                    if (!value && waitRequestOff)
                    {
                        waitRequestOff = false;
                        Post(() => RequestOFFComplete);
                    }
                    Edge();
                }
            }
        }

        public void ReceiveON()
        {
            WriteReceive(1, () => ReceiveONComplete);
        }

        public void ReceiveOFF()
        {
            WriteReceive(0, () => ReceiveOFFComplete);
        }

        /// <summary>
        /// RequestOFFComplete once the PLC's request bit is off (at once if it already is).
        /// </summary>
        public void GetRequestOFF()
        {
            lock (sync)
            {
                if (request)
                {
                    waitRequestOff = true;
                }
                else
                {
                    Post(() => RequestOFFComplete);
                }
            }
        }

        /// <summary>
        /// StartOFFComplete once the PLC's start bit is off (at once if it already is).
        /// </summary>
        public void GetStartOFF()
        {
            lock (sync)
            {
                if (start)
                {
                    waitStartOff = true;
                }
                else
                {
                    Post(() => StartOFFComplete);
                }
            }
        }

        /// <summary>
        /// Drops the waits and pending events and the receive bit; keeps the PLC's bits as they
        /// are. The handshake stays usable.
        /// </summary>
        public void Dispose()
        {
            lock (sync)
            {
                waitRequestOff = false;
                waitStartOff = false;
                generation++;
            }
            Plc.Write(new Dictionary<string, double> { { receiveAddress, 0 } });
        }

        /// <summary>
        /// DeviceActionComplete when start and request have both come on.
        /// </summary>
        private void Edge()
        {
            bool now = start && request;
            if (now && !both)
            {
                Post(() => DeviceActionComplete);
            }
            both = now;
        }

        private void WriteReceive(double value, Func<DeviceActionEventArgs> complete)
        {
            int run;
            lock (sync)
            {
                run = generation;
            }
            events.Post(() =>
            {
                lock (sync)
                {
                    if (run != generation)
                    {
                        return;
                    }
                }
                Plc.Write(new Dictionary<string, double> { { receiveAddress, value } });
                complete()?.Invoke(null);
            });
        }

        private void Post(Func<DeviceActionEventArgs> handler)
        {
            int run = generation;
            events.Post(() =>
            {
                lock (sync)
                {
                    if (run != generation)
                    {
                        return;
                    }
                }
                handler()?.Invoke(null);
            });
        }
    }

    internal sealed class MonitorDevice : IMonitorDevice
    {
        private readonly object sync = new object();
        private readonly SerialQueue events = new SerialQueue();
        private bool last;

        public event DeviceActionEventArgs DeviceActionComplete;

        /// <summary>
        /// Each change raises DeviceActionComplete with "1" (true) or "0" (false).
        /// </summary>
        public bool DeviceValue
        {
            set
            {
                lock (sync)
                {
                    if (value == last)
                    {
                        return;
                    }
                    last = value;
                }
                string arg = value ? "1" : "0";
                events.Post(() => DeviceActionComplete?.Invoke(arg));
            }
        }

        /// <summary>
        /// Back to the initial value (false); stays usable.
        /// </summary>
        public void Dispose()
        {
            lock (sync)
            {
                last = false;
            }
        }
    }
}
