// Stand-in for the NetModule library's state object that a read hands back with its data.
namespace NetModule.Operation
{
    public class NetCallback
    {
    }
}
