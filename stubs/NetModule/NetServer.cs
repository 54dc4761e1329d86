// Stand-in for the NetModule library's address of the serial-to-Ethernet module.
namespace NetModule.Operation
{
    public class NetServer
    {
        public string RemoteIP;
        public int RemotePort;
    }
}
