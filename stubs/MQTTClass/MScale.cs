// Stand-in for the MQTTClass library (message classes of the small-material weighing system):
// one small-material scale of an MWorkOrder with its formula lines.
using System.Collections.Generic;

namespace MQTTClass
{
    public class MScale
    {
        public int ScaleNo { get; set; }

        public ScaleStateEnum ScaleState { get; set; }

        public List<MFormulaDetail> ListFormulaDetails { get; set; }
    }
}
