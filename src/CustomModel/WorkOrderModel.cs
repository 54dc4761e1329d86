using System;
using System.Collections.Generic;

namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 工单: the in-memory production order with its scale formulas, rubber sections and mixer
    /// process steps. The machine keeps its current orders as single instances that are emptied
    /// with Dispose and filled again, never replaced, because the scales hold the same instance.
    /// It derives from the data layer's order (WorkOrderNo, OrderState, FinishBatchNum), so the
    /// same name can also be passed to the data layer where both namespaces are imported.
    /// </summary>
    public class WorkOrderModel : AutoScale.Model.WorkOrderModel, IDisposable
    {
        public string LineNo { get; set; } = "";

        public string FormulaNo { get; set; } = "";

        public string FormulaName { get; set; } = "";

        public string BU_Code { get; set; } = "";

        /// <summary>
        /// 计划批次
        /// </summary>
        public int Batch { get; set; }

        /// <summary>
        /// 完成批次; a loaded order starts with FinishBatch equal to Batch.
        /// </summary>
        public int FinishBatch { get; set; }

        public int StartBatch { get; set; }

        /// <summary>
        /// Three batch counters, for the weighing, the rubber scale and the mixer process. All
        /// three are seeded from the stored current batch.
        /// </summary>
        public int CurrentBatch { get; set; }

        public int CurrentRubberBatch { get; set; }

        public int CurrentProcessBatch { get; set; }

        public bool isComplete { get; set; }

        /// <summary>
        /// The three lists exist from construction on and are only cleared by Dispose, never set
        /// to null: callers add to them right after Dispose.
        /// </summary>
        public List<ScaleFormulaModel> listScaleFormulas { get; set; } = new List<ScaleFormulaModel>();

        public List<SectionFormulaModel> listRubberSectionFormulas { get; set; } = new List<SectionFormulaModel>();

        public List<ProcessConfigModel> listProcessConfigModels { get; set; } = new List<ProcessConfigModel>();

        /// <summary>
        /// Releases nothing: it empties the order (clears the lists, resets the other members) so
        /// the same instance can take the next order.
        /// </summary>
        public void Dispose()
        {
            WorkOrderNo = "";
            OrderState = null;
            FinishBatchNum = 0;
            LineNo = "";
            FormulaNo = "";
            FormulaName = "";
            BU_Code = "";
            Batch = 0;
            FinishBatch = 0;
            StartBatch = 0;
            CurrentBatch = 0;
            CurrentRubberBatch = 0;
            CurrentProcessBatch = 0;
            isComplete = false;
            listScaleFormulas.Clear();
            listRubberSectionFormulas.Clear();
            listProcessConfigModels.Clear();
        }
    }
}
