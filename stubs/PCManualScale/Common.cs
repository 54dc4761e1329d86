// Stand-in for the enums of `PCManualScale.Common` of the outside manual scale library.
namespace PCManualScale.Common
{
    public enum MaterialMeasuringEnum
    {
        WaitMeasuring,
        Measuring,
        MeasuringComplete
    }

    public enum BarcodeScanEnum
    {
        WaitScan
    }

    /// <summary>
    /// The weighing light the IO module shows.
    /// </summary>
    public enum WeighingLightSignalEnum
    {
        Off,
        UnderRange,
        InRange,
        OverRange
    }
}
