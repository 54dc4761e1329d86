// Stand-in for the ICMQTT library (MQTT client of the small-material link): a small MQTT 3.1.1
// client over TcpClient. It connects in the background with the client id, user and password,
// subscribes to its one topic, publishes at QoS 0, pings to keep the link alive and connects
// again after a loss. MessageReceived carries the text of each message on the topic.
using MQTTnet.Protocol;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ICMQTT
{
    public class ICClient
    {
        // Control packet types in the first byte of a packet (MQTT 3.1.1, 2.2)
        private const byte CONNECT = 0x10;
        private const byte CONNACK = 0x20;
        private const byte PUBLISH = 0x30;
        private const byte SUBSCRIBE = 0x82;   // SUBSCRIBE carries the fixed flags 0010
        private const byte SUBACK = 0x90;
        private const byte PINGREQ = 0xC0;
        private const byte DISCONNECT = 0xE0;

        private const int KeepAliveSeconds = 30;
        private const int ReconnectDelay = 3000;

        private readonly ClientOptions options;
        private readonly string subscribeTopic;
        private readonly object sync = new object();
        private readonly object writeLock = new object();
        private TcpClient client;
        private Stream stream;
        private Timer pingTimer;
        private volatile bool connected;
        private Action connectedHandlers;

        public event Action<string> MessageReceived;

        public event Action Disconnected;

        /// <summary>
        /// Raised once the link is up and the topic subscribed. The callers attach their handler
        /// after the constructor has started connecting, so a handler attached while the link is
        /// already up is called at once.
        /// </summary>
        public event Action Connected
        {
            add
            {
                bool isUp;
                lock (sync)
                {
                    connectedHandlers += value;
                    isUp = connected;
                }
                if (isUp)
                {
                    value?.Invoke();
                }
            }
            remove
            {
                lock (sync)
                {
                    connectedHandlers -= value;
                }
            }
        }

        public ICClient(ClientOptions options, string topic)
        {
            this.options = options;
            this.subscribeTopic = topic;
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "ICClient " + topic;
            thread.Start();
            // 程序退出时正常断开
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Send(DISCONNECT, new byte[0]);
        }

        /// <summary>
        /// Sends at QoS 0. Without a link the message is dropped, as "at most once" allows.
        /// </summary>
        public void Publish(string topic, string payload, MqttQualityOfServiceLevel qos)
        {
            if (!connected)
            {
                return;
            }
            MemoryStream body = new MemoryStream();
            WriteString(body, topic);
            byte[] data = Encoding.UTF8.GetBytes(payload ?? "");
            body.Write(data, 0, data.Length);
            Send(PUBLISH, body.ToArray());
        }

        private void Run()
        {
            while (true)
            {
                try
                {
                    Stream input = Connect();
                    ReadLoop(input);
                }
                catch (Exception)
                {
                    // broker unreachable, refused or link lost: connect again below
                }
                Drop();
                Thread.Sleep(ReconnectDelay);
            }
        }

        private Stream Connect()
        {
            TcpClient tcp = new TcpClient();
            lock (writeLock)
            {
                client = tcp;
            }
            tcp.Connect(options.IP, options.port);
            Stream input = tcp.GetStream();
            lock (writeLock)
            {
                stream = input;
            }

            bool hasUser = !string.IsNullOrEmpty(options.uid);
            bool hasPassword = hasUser && !string.IsNullOrEmpty(options.pwd);
            byte flags = 0x02;                      // clean session
            if (hasUser)
            {
                flags |= 0x80;
            }
            if (hasPassword)
            {
                flags |= 0x40;
            }
            MemoryStream body = new MemoryStream();
            WriteString(body, "MQTT");
            body.WriteByte(4);                      // protocol level 4 = 3.1.1
            body.WriteByte(flags);
            body.WriteByte((byte)(KeepAliveSeconds >> 8));
            body.WriteByte((byte)(KeepAliveSeconds & 0xFF));
            WriteString(body, options.clientId ?? "");
            if (hasUser)
            {
                WriteString(body, options.uid);
            }
            if (hasPassword)
            {
                WriteString(body, options.pwd);
            }
            Send(CONNECT, body.ToArray());

            byte header;
            byte[] connack = ReadPacket(input, out header);
            if ((header & 0xF0) != CONNACK || connack.Length < 2 || connack[1] != 0)
            {
                throw new IOException("CONNACK refused: " + (connack.Length > 1 ? connack[1] : -1));
            }

            body = new MemoryStream();
            body.WriteByte(0);                      // packet identifier 1
            body.WriteByte(1);
            WriteString(body, subscribeTopic);
            body.WriteByte(0);                      // requested QoS 0
            Send(SUBSCRIBE, body.ToArray());

            int period = KeepAliveSeconds * 1000 / 2;
            pingTimer = new Timer(state => Send(PINGREQ, new byte[0]), null, period, period);
            return input;
        }

        private void ReadLoop(Stream input)
        {
            while (true)
            {
                byte header;
                byte[] body = ReadPacket(input, out header);
                switch (header & 0xF0)
                {
                    case SUBACK:
                        if (body.Length < 3 || body[2] == 0x80)
                        {
                            throw new IOException("SUBSCRIBE refused");
                        }
                        Action handlers;
                        lock (sync)
                        {
                            connected = true;
                            handlers = connectedHandlers;
                        }
                        handlers?.Invoke();
                        break;
                    case PUBLISH:
                        int qos = (header >> 1) & 0x03;
                        int topicLength = (body[0] << 8) | body[1];
                        int start = 2 + topicLength + (qos > 0 ? 2 : 0);
                        string text = Encoding.UTF8.GetString(body, start, body.Length - start);
                        MessageReceived?.Invoke(text);
                        break;
                    // PINGRESP needs no answer
                }
            }
        }

        private void Drop()
        {
            bool wasUp;
            lock (sync)
            {
                wasUp = connected;
                connected = false;
            }
            if (pingTimer != null)
            {
                pingTimer.Dispose();
                pingTimer = null;
            }
            lock (writeLock)
            {
                stream = null;
                if (client != null)
                {
                    client.Close();
                    client = null;
                }
            }
            if (wasUp)
            {
                Disconnected?.Invoke();
            }
        }

        /// <summary>
        /// Writes one packet: the first byte, the remaining length, the body. A failed write
        /// closes the socket, so that the reading thread notices and connects again.
        /// </summary>
        private void Send(byte header, byte[] body)
        {
            lock (writeLock)
            {
                if (stream == null)
                {
                    return;
                }
                MemoryStream packet = new MemoryStream();
                packet.WriteByte(header);
                int length = body.Length;
                do
                {
                    byte digit = (byte)(length % 128);
                    length /= 128;
                    if (length > 0)
                    {
                        digit |= 0x80;
                    }
                    packet.WriteByte(digit);
                }
                while (length > 0);
                packet.Write(body, 0, body.Length);
                try
                {
                    stream.Write(packet.ToArray(), 0, (int)packet.Length);
                }
                catch (Exception)
                {
                    client.Close();
                }
            }
        }

        private static byte[] ReadPacket(Stream input, out byte header)
        {
            header = ReadBytes(input, 1)[0];
            int length = 0;
            int multiplier = 1;
            byte digit;
            do
            {
                digit = ReadBytes(input, 1)[0];
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            }
            while ((digit & 0x80) != 0);
            return ReadBytes(input, length);
        }

        private static byte[] ReadBytes(Stream input, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = input.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    throw new IOException("connection closed by the broker");
                }
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// UTF-8 string with its two-byte length in front (MQTT 3.1.1, 1.5.3)
        /// </summary>
        private static void WriteString(MemoryStream target, string value)
        {
            byte[] data = Encoding.UTF8.GetBytes(value);
            target.WriteByte((byte)(data.Length >> 8));
            target.WriteByte((byte)(data.Length & 0xFF));
            target.Write(data, 0, data.Length);
        }
    }
}
