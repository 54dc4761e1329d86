namespace Melvirix.AutoWeighingSystem.Business.CustomEntity
{
    /// <summary>
    /// 密炼工艺参数项: the items of the mixer process value groups. Each value is the ClientHandle
    /// of its item in the device settings, so the numbers must match them.
    /// </summary>
    public enum EunmEmulsificationItem
    {
        Type = 1,
        MixingTime = 2,
        Temperature = 3,
        Speed = 4,
        Pressure = 5,
        Condition = 6,
        TippingBucketTime = 7,
        DownTime = 8,
        UpTime = 9,
        Current = 10,
        Power = 11
    }
}
