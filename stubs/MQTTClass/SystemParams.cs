// Stand-in for the MQTTClass library (message classes of the small-material weighing system):
// the run state the small system reports under "SmallSystem".
namespace MQTTClass
{
    public class SystemParams
    {
        public bool Auto { get; set; }

        public bool Manual { get; set; }

        public bool Measurement { get; set; }

        public bool Pause { get; set; }

        public bool PLCError { get; set; }

        public bool Ready { get; set; }

        /// <summary>
        /// The one state the six flags stand for: an error or a pause outranks everything, manual
        /// mode outranks automatic weighing, and Ready only counts when nothing else is set.
        /// </summary>
        public SRunEnum GetSmallSystem()
        {
            if (PLCError)
            {
                return SRunEnum.PLCError;
            }
            if (Pause)
            {
                return SRunEnum.Pause;
            }
            if (Manual)
            {
                return SRunEnum.Manual;
            }
            if (Measurement)
            {
                return SRunEnum.Measurement;
            }
            if (Auto)
            {
                return SRunEnum.Auto;
            }
            if (Ready)
            {
                return SRunEnum.Ready;
            }
            return SRunEnum.None;
        }
    }
}
