// Stand-in for `AutoScale.BLL.AWS.B_TanksConfig` of the outside data layer (not in this
// repository): the tank channels of a machine, over the MachineChannel table of
// AutoScaleData.xml.
using System.Data;
using System.Linq;

namespace AutoScale.BLL.AWS
{
    public class B_TanksConfig
    {
        /// <summary>
        /// The channels of one machine: MachineID, ChannelType, ChannelNo, BucketNo, MaterialNo,
        /// PLCBucketNo, AreaNo (from 0), IsEnabled (Boolean) and Qty.
        /// </summary>
        public DataSet GetMachineChannels(string machineId)
        {
            return AutoScaleData.Read(ds =>
            {
                DataTable channels = ds.Tables["MachineChannel"];
                DataSet set = new DataSet();
                set.Tables.Add(AutoScaleData.Copy(channels, channels.AsEnumerable().Where(r => r.Field<string>("MachineID") == machineId)));
                return set;
            });
        }

        /// <summary>The stock of every tank: ChannelType, PlcBucketNo and Qty.</summary>
        public DataTable GetTanksAndQty()
        {
            return AutoScaleData.Read(ds =>
            {
                DataTable result = new DataTable("TanksAndQty");
                result.Columns.Add("ChannelType", typeof(int));
                result.Columns.Add("PlcBucketNo", typeof(int));
                result.Columns.Add("Qty", typeof(decimal));
                foreach (DataRow tank in ds.Tables["MachineChannel"].Rows)
                {
                    result.Rows.Add(tank["ChannelType"], tank["PLCBucketNo"], tank.Field<decimal?>("Qty") ?? 0m);
                }
                return result;
            });
        }
    }
}
