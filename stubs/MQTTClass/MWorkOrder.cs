// Stand-in for the MQTTClass library (message classes of the small-material weighing system):
// the small-material work order that travels as JSON (Newtonsoft defaults) over MQTT.
using System.Collections.Generic;

namespace MQTTClass
{
    public class MWorkOrder
    {
        public string WorkOrderNo { get; set; }

        public int Batch { get; set; }

        /// <summary>
        /// 线号 (the machine ID of the sending line)
        /// </summary>
        public string LineNo { get; set; }

        public string FormulaCode { get; set; }

        /// <summary>
        /// 小料配方摘要 "M1-12.5|M2-3_M3-0.8"
        /// </summary>
        public string FormualDetails { get; set; }

        public WorkOrderStateEnum WoState { get; set; }

        public List<MScale> ListScales { get; set; } = new List<MScale>();

        /// <summary>
        /// Empties the order for reuse. A fresh list is given, so that a thread still walking the
        /// old one is not disturbed.
        /// </summary>
        public void Dispose()
        {
            WorkOrderNo = "";
            Batch = 0;
            LineNo = null;
            FormulaCode = null;
            FormualDetails = null;
            WoState = WorkOrderStateEnum.Inital;
            ListScales = new List<MScale>();
        }
    }
}
