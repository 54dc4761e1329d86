// Part of the stand-in for the outside device server `SubVanEx`: runs one object's events in the
// order they were posted, each on a pool thread and not before its delay has passed, so that no
// event is raised inside the call that caused it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace SubVanEx
{
    internal sealed class SerialQueue
    {
        private readonly Queue<KeyValuePair<DateTime, Action>> queue = new Queue<KeyValuePair<DateTime, Action>>();
        private bool running;

        internal void Post(Action action, int delay = Plc.Delay)
        {
            lock (queue)
            {
                queue.Enqueue(new KeyValuePair<DateTime, Action>(DateTime.UtcNow.AddMilliseconds(delay), action));
                if (running)
                {
                    return;
                }
                running = true;
            }
            Task.Run(Drain);
        }

        private async Task Drain()
        {
            while (true)
            {
                KeyValuePair<DateTime, Action> next;
                lock (queue)
                {
                    if (queue.Count == 0)
                    {
                        running = false;
                        return;
                    }
                    next = queue.Dequeue();
                }
                TimeSpan wait = next.Key - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                {
                    await Task.Delay(wait);
                }
                try
                {
                    next.Value();
                }
                catch (Exception ex)
                {
                    // A handler's exception stays with that event, as with a real server.
                    Trace.WriteLine(ex);
                }
            }
        }
    }
}
