// Stand-in for `AutoScale.BLL.AWS.B_Process` of the outside data layer (not in this
// repository): the mixer process steps of work orders, over the WorkOrderProcess table of
// AutoScaleData.xml.
using System.Data;
using System.Linq;

namespace AutoScale.BLL.AWS
{
    public class B_Process
    {
        /// <summary>The process steps of the given orders, by order and SN.</summary>
        public DataSet GetWorkOrderMixerProcess(string[] workOrderNos)
        {
            return AutoScaleData.Read(ds =>
            {
                DataTable steps = ds.Tables["WorkOrderProcess"];
                DataSet set = new DataSet();
                set.Tables.Add(AutoScaleData.Copy(steps, steps.AsEnumerable()
                    .Where(r => workOrderNos.Contains(r.Field<string>("WorkOrderNo")))
                    .OrderBy(r => r.Field<string>("WorkOrderNo"))
                    .ThenBy(r => r.Field<int?>("SN"))));
                return set;
            });
        }
    }
}
