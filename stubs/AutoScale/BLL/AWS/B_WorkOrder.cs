// Stand-in for `AutoScale.BLL.AWS.B_WorkOrder` of the outside data layer (not in this
// repository): work orders and their recipes, over the WorkOrder and FormulaDetail tables of
// AutoScaleData.xml.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.Model;

namespace AutoScale.BLL.AWS
{
    public class B_WorkOrder
    {
        private static readonly string[] OrderColumns = { "LineNo", "BU_Code", "FormulaNo", "FormulaName", "Batch", "CurrentBatch", "StartBatch" };

        /// <summary>
        /// The recipe rows of the orders to produce on the given lines: running orders first, then
        /// those not started yet, in file order. One row per recipe detail, with the order's
        /// columns added.
        /// </summary>
        public DataSet GetWorkOrderDetail(string[] lineNos)
        {
            return AutoScaleData.Read(ds => Detail(ds, ds.Tables["WorkOrder"].AsEnumerable()
                .Where(o => lineNos.Contains(o.Field<string>("LineNo")))
                .Where(o => State(o) == AutoScaleData.Pending || State(o) == (int)OrderState.Running)
                .OrderBy(o => State(o) == (int)OrderState.Running ? 0 : 1)));
        }

        /// <summary>The recipe rows of one order, whatever its state.</summary>
        public DataSet GetUpdateFormulaDetail(string workOrderNo)
        {
            return AutoScaleData.Read(ds => Detail(ds, ds.Tables["WorkOrder"].AsEnumerable()
                .Where(o => o.Field<string>("WorkOrderNo") == workOrderNo)));
        }

        /// <summary>Stores the order's state (m.OrderState must be set).</summary>
        public void UpdateWorkOrderState(WorkOrderModel m)
        {
            int state = m.OrderState.Value;
            AutoScaleData.Write(ds =>
            {
                foreach (DataRow order in Orders(ds, m.WorkOrderNo))
                {
                    order["OrderState"] = state;
                }
            });
        }

        /// <summary>System reset: every running order goes back to not started.</summary>
        public void UpdateWorkOrderResetState(WorkOrderModel m)
        {
            AutoScaleData.Write(ds =>
            {
                foreach (DataRow order in ds.Tables["WorkOrder"].AsEnumerable().Where(o => State(o) == (int)OrderState.Running))
                {
                    order["OrderState"] = AutoScaleData.Pending;
                }
            });
        }

        /// <summary>Stores the finished batch number; false when the order is not found.</summary>
        public bool UpdateWorkOrderFinishBatch(WorkOrderModel m)
        {
            return AutoScaleData.Write(ds =>
            {
                List<DataRow> orders = Orders(ds, m.WorkOrderNo);
                foreach (DataRow order in orders)
                {
                    order["FinishBatchNum"] = m.FinishBatchNum;
                }
                return orders.Count > 0;
            });
        }

        private static List<DataRow> Orders(DataSet ds, string workOrderNo)
        {
            return ds.Tables["WorkOrder"].AsEnumerable().Where(o => o.Field<string>("WorkOrderNo") == workOrderNo).ToList();
        }

        private static int State(DataRow order)
        {
            return order.Field<int?>("OrderState") ?? AutoScaleData.Pending;
        }

        private static DataSet Detail(DataSet ds, IEnumerable<DataRow> orders)
        {
            DataTable details = ds.Tables["FormulaDetail"];
            DataTable result = details.Clone();
            result.TableName = "WorkOrderDetail";
            foreach (string column in OrderColumns)
            {
                result.Columns.Add(column, ds.Tables["WorkOrder"].Columns[column].DataType);
            }
            foreach (DataRow order in orders)
            {
                string workOrderNo = order.Field<string>("WorkOrderNo");
                foreach (DataRow detail in details.AsEnumerable().Where(r => r.Field<string>("WorkOrderNo") == workOrderNo))
                {
                    DataRow row = result.NewRow();
                    foreach (DataColumn column in details.Columns)
                    {
                        row[column.ColumnName] = detail[column];
                    }
                    foreach (string column in OrderColumns)
                    {
                        row[column] = order[column];
                    }
                    result.Rows.Add(row);
                }
            }
            DataSet set = new DataSet();
            set.Tables.Add(result);
            return set;
        }
    }
}
