// Stand-in for the ICMQTT library (MQTT client of the small-material link): the broker address and
// the sign-in that an ICClient connects with.
namespace ICMQTT
{
    public class ClientOptions
    {
        public string clientId;

        public string IP;

        public int port;

        public string uid;

        public string pwd;
    }
}
