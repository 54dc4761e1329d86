// Stand-in for the MQTTClass library (message classes of the small-material weighing system):
// the four handshake bits exchanged over MQTT. Handshake holds the bits read from the companion
// system and raises an event when a bit turns on; HandshakeState holds the bits this station sends.
using System;

namespace MQTTClass
{
    public class Handshake
    {
        public event Action HandshakeStart;
        public event Action HandshakeRequest;
        public event Action HandshakeReceive;
        public event Action HandshakeComplete;

        private bool start;
        private bool request;
        private bool receive;
        private bool complete;

        public bool Start
        {
            get { return start; }
            set
            {
                bool rising = value && !start;
                start = value;
                if (rising)
                {
                    HandshakeStart?.Invoke();
                }
            }
        }

        public bool Request
        {
            get { return request; }
            set
            {
                bool rising = value && !request;
                request = value;
                if (rising)
                {
                    HandshakeRequest?.Invoke();
                }
            }
        }

        public bool Receive
        {
            get { return receive; }
            set
            {
                bool rising = value && !receive;
                receive = value;
                if (rising)
                {
                    HandshakeReceive?.Invoke();
                }
            }
        }

        public bool Complete
        {
            get { return complete; }
            set
            {
                bool rising = value && !complete;
                complete = value;
                if (rising)
                {
                    HandshakeComplete?.Invoke();
                }
            }
        }
    }

    public class HandshakeState
    {
        public bool Start { get; set; }

        public bool Request { get; set; }

        public bool Receive { get; set; }

        public bool Complete { get; set; }
    }
}
