using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System.Collections.Generic;

namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 磅秤配方: the part of a work order that one scale weighs, split into sections.
    /// </summary>
    public class ScaleFormulaModel
    {
        /// <summary>
        /// 配方类型: the database code as text ("1" host, "2" deputy, "3" liquid ...). Callers
        /// int.Parse it into the scale number.
        /// </summary>
        public string FormulaType { get; set; }

        public SystemEnum.FormulaType ScaleFormulaType { get; set; }

        public SystemEnum.ScaleType ScaleType { get; set; }

        public int Batch { get; set; }

        public int CurrentBatch { get; set; }

        public int FinishBatch { get; set; }

        /// <summary>
        /// 计量结束
        /// </summary>
        public bool MeteringEnd { get; set; }

        /// <summary>
        /// Left null here; every caller that builds a scale formula assigns a new list.
        /// </summary>
        public List<SectionFormulaModel> listSectionFormulas { get; set; }
    }
}
