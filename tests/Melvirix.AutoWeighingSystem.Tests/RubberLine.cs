using AutoScale.BLL.AWS;
using AutoScale.Common;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using System.Collections.Generic;
using System.Linq;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The rubber side of the line as the machine (SP_ML_RMachine, a WPF control that can't run
    /// here) sets it up for its rubber and platform scales.
    /// </summary>
    internal static class RubberLine
    {
        /// <summary>
        /// A work order whose rubber formula (FormulaType "4") is in the data file: the order, and
        /// one rubber row per material (SetValue and tolerances as the formula holds them).
        /// </summary>
        public static void AddOrder(string workOrderNo, params (string MaterialNo, string MaterialType, decimal SetValue, decimal Tolerance)[] materials)
        {
            DataFile.Add("WorkOrder", new { WorkOrderNo = workOrderNo, LineNo = "1", FormulaNo = "F-" + workOrderNo, Batch = 1, CurrentBatch = 0 });
            int sequence = 1;
            foreach (var m in materials)
            {
                DataFile.Add("FormulaDetail", new
                {
                    WorkOrderNo = workOrderNo, FormulaType = "4", Section = 1, Interval = 0, Sequence = sequence++, m.MaterialNo, m.MaterialType,
                    m.SetValue, OverproofUp = m.Tolerance, OverproofDown = m.Tolerance
                });
            }
        }

        /// <summary>
        /// The machine's step OnUpdateRubberFormula: the order's rubber rows from the data file
        /// become the first batch's section, waiting for its formula download, with the limits
        /// SetValue ± tolerance.
        /// </summary>
        public static WorkOrderModel LoadOrder(string workOrderNo)
        {
            List<FormulaDetailModel> rows = new ConvertHelper<FormulaDetailModel>()
                .ConvertToList(new B_WorkOrder().GetUpdateFormulaDetail(workOrderNo).Tables[0]);
            SectionFormulaModel section = new SectionFormulaModel
            {
                WorkOrderNo = workOrderNo,
                CurrentBatch = 1,
                Section = 1,
                sectionFormulaState = SectionFormulaEnum.DownloadFormula,
                listFormulaDetails = new List<FormulaDetailModel>()
            };
            foreach (FormulaDetailModel row in rows.Where(r => r.FormulaType == ((int)ScaleType.RubberScale).ToString()))
            {
                row.CurrentBatch = 1;
                row.OverproofUp = row.SetValue + row.OverproofUp;
                row.OverproofDown = row.SetValue - row.OverproofDown > 0 ? row.SetValue - row.OverproofDown : 0;
                row.materialMeteringState = MeteringEnum.WaitMetering;
                section.listFormulaDetails.Add(row);
            }
            WorkOrderModel order = new WorkOrderModel { WorkOrderNo = workOrderNo, Batch = 1, FinishBatch = 1, CurrentBatch = 1 };
            order.listRubberSectionFormulas.Add(section);
            return order;
        }
    }
}
