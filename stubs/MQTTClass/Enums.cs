// Stand-in for the MQTTClass library (message classes of the small-material weighing system):
// the state enums of its messages. They travel as numbers in the JSON (Newtonsoft defaults).
namespace MQTTClass
{
    /// <summary>
    /// 小料工单状态: Start when built, Running while sent, Complete when the weighing record came
    /// back, Finish when the small material has been drawn.
    /// </summary>
    public enum WorkOrderStateEnum
    {
        Inital,
        Start,
        Running,
        Complete,
        Dispensed,
        Finish
    }

    public enum ScaleStateEnum
    {
        None,
        DownloadFormul
    }

    /// <summary>
    /// 小料系统运行状态, one per flag of SystemParams
    /// </summary>
    public enum SRunEnum
    {
        None,
        Auto,
        Manual,
        Measurement,
        Pause,
        PLCError,
        Ready
    }
}
