using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System.Collections.Generic;

namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 段配方: one section of a scale formula with its material details.
    /// </summary>
    public class SectionFormulaModel
    {
        public string WorkOrderNo { get; set; }

        public string FormulaNo { get; set; }

        public int CurrentBatch { get; set; }

        /// <summary>
        /// 段号
        /// </summary>
        public int Section { get; set; }

        /// <summary>
        /// 间隔时间, in seconds (callers multiply by 1000 for a timer).
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// The section's place in its life cycle. The declaration order of SectionFormulaEnum
        /// matters to the callers (everything before MeteringComplete counts as still metering).
        /// </summary>
        public SystemEnum.SectionFormulaEnum sectionFormulaState { get; set; }

        /// <summary>
        /// Left null here; every caller that builds a section assigns a new list.
        /// </summary>
        public List<FormulaDetailModel> listFormulaDetails { get; set; }
    }
}
