// Stand-in for the NetRsDevice library's event delegate: one scanned barcode as text.
namespace NetRsDevice.NetWork.ReceiveEvent
{
    public delegate void StringDataReceivedHandler(object sender, string data);
}
