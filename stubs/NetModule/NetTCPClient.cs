// Stand-in for the NetModule library's TCP client to a serial-to-Ethernet module (a barcode gun):
// keeps a connection to NetServer, reports it through NetConnect (boxed bool) and raises
// NetComplete with each chunk of bytes read.
using System;
using System.Net.Sockets;
using System.Threading;

namespace NetModule.Operation
{
    public class NetTCPClient
    {
        public delegate void NetConnectHandler(object connected);
        public delegate void NetRespondHandler(object sender, NetCallback netCallback, byte[] data);

        public event NetConnectHandler NetConnect;
        public event NetRespondHandler NetComplete;

        private const int RetryInterval = 3000;
        private readonly NetServer server;
        private readonly object sync = new object();
        private TcpClient client;
        private bool? reported;

        public NetTCPClient(NetServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Connects on a background thread and keeps the connection up: a failed or lost connection
        /// is reported once with NetConnect(false) and retried every 3 s; each connection with NetConnect(true).
        /// </summary>
        public void GetRealTimeSignal()
        {
            Thread keeper = new Thread(KeepConnected);
            keeper.IsBackground = true;
            keeper.Start();
        }

        /// <summary>
        /// Reads until the connection ends, raising NetComplete for each chunk received.
        /// </summary>
        public void TcpRead(NetCallback netCallback)
        {
            TcpClient current = client;
            if (current == null)
            {
                return;
            }
            byte[] buffer = new byte[1024];
            int count;
            try
            {
                NetworkStream stream = current.GetStream();
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] data = new byte[count];
                    Array.Copy(buffer, data, count);
                    NetComplete?.Invoke(this, netCallback, data);
                }
            }
            catch (Exception)
            {
            }
            Lost(current);
        }

        private void KeepConnected()
        {
            while (true)
            {
                if (client == null)
                {
                    TcpClient attempt = new TcpClient();
                    try
                    {
                        attempt.Connect(server.RemoteIP, server.RemotePort);
                        lock (sync)
                        {
                            client = attempt;
                            Report(true);
                        }
                    }
                    catch (Exception)
                    {
                        attempt.Close();
                        lock (sync)
                        {
                            Report(false);
                        }
                    }
                }
                Thread.Sleep(RetryInterval);
            }
        }

        private void Lost(TcpClient current)
        {
            current.Close();
            lock (sync)
            {
                if (client == current)
                {
                    client = null;
                    Report(false);
                }
            }
        }

        private void Report(bool connected)
        {
            if (connected || reported != false)
            {
                reported = connected;
                NetConnect?.Invoke(connected);
            }
        }
    }
}
