/*
 * A data holder with no behaviour: a HighProcessTypeEnum value choosing the high or low mixer
 * process, plus the PLC group names that process uses, each null until it is set.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;

namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 混合密炼机组参数: which of the high/low mixer processes a station runs and the names of its
    /// PLC groups.
    /// </summary>
    public class HighLowMixerGroupParamModel
    {
        /// <summary>
        /// HighProcess is 0, so a new instance defaults to the high process.
        /// </summary>
        public SystemEnum.HighProcessTypeEnum HighProcessTypeEnum { get; set; }

        public string MixerProcessFormulaGroupName { get; set; }

        public string MixerProcessStartGroupName { get; set; }

        public string MixerProcessResetGroupName { get; set; }

        public string MixerResetSignalGroupName { get; set; }

        public string MixerProcessEndGroupName { get; set; }

        public string MixerProcessContinueGroupName { get; set; }

        public string MixerProcessCancelGroupName { get; set; }

        public string ProcessCompleteGroupName { get; set; }

        public string ProcessRealValueGroupName { get; set; }

        public string HighMixerWaitDischargeGroupName { get; set; }
    }
}
