namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 调用请求: one entry of the call, feeding and rubber feeding queues, naming the line it is for.
    /// </summary>
    public class CallSelectModel
    {
        public string LineNo { get; set; }
    }
}
