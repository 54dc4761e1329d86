// Stand-in for the serial barcode scanner class NetRs232 of the NetRsDevice library:
// opens a serial port and raises DataReceived with each scanned barcode (text up to CR or LF).
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using NetRsDevice.NetWork.ReceiveEvent;

namespace NetRsDevice
{
    public class NetRs232
    {
        private readonly SerialPort port;
        private readonly StringBuilder line = new StringBuilder();

        public event StringDataReceivedHandler DataReceived;

        public NetRs232(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            port = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
            // A read that waits without end keeps Mono from exiting: wait in short steps.
            port.ReadTimeout = 500;
        }

        /// <summary>
        /// Opens the port and reads it on a background thread (Mono raises no SerialPort.DataReceived).
        /// </summary>
        public void Open()
        {
            port.Open();
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();
        }

        private void ReadLoop()
        {
            byte[] buffer = new byte[256];
            while (true)
            {
                int count;
                try
                {
                    count = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    return;
                }
                for (int i = 0; i < count; i++)
                {
                    char c = (char)buffer[i];
                    if (c == '\r' || c == '\n')
                    {
                        if (line.Length > 0)
                        {
                            string data = line.ToString();
                            line.Clear();
                            DataReceived?.Invoke(this, data);
                        }
                    }
                    else
                    {
                        line.Append(c);
                    }
                }
            }
        }
    }
}
