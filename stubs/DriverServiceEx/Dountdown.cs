// Stand-in for `DriverServiceEx.Dountdown` of the outside device-server client library: a
// restartable one-shot countdown in seconds.
using System.Threading;
using DriverServiceEx.ReceiveEvent;

namespace DriverServiceEx
{
    public class Dountdown
    {
        private readonly int seconds;
        private readonly object sync = new object();
        private Timer timer;
        private int generation;

        /// <summary>
        /// Raised once per Start, on a pool thread, with the arguments given to that Start.
        /// </summary>
        public event DountdownEventArgs TimeElapsedComplete;

        public Dountdown(int seconds)
        {
            this.seconds = seconds;
        }

        /// <summary>
        /// Arms the countdown, replacing a pending one.
        /// </summary>
        public void Start(params object[] args)
        {
            lock (sync)
            {
                int run = ++generation;
                if (timer != null)
                {
                    timer.Dispose();
                }
                timer = new Timer(state => Elapsed(run, args), null, seconds * 1000, Timeout.Infinite);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                generation++;
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private void Elapsed(int run, object[] args)
        {
            lock (sync)
            {
                if (run != generation)
                {
                    return;
                }
                timer.Dispose();
                timer = null;
            }
            TimeElapsedComplete?.Invoke(args);
        }
    }
}
