// Stand-in for the CustomControl library's click delegate: the write handle and the index of what was clicked.
namespace CustomControl
{
    public delegate void ccClickEventHandler(int ClientHanle, int Index);
}
