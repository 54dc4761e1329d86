// Stand-in for `AutoScale.BLL.AWS.B_MaterialAndTanks` of the outside data layer (not in this
// repository): tank stock and the barcode in a tank, over the MachineChannel and BucketBarcode
// tables of AutoScaleData.xml.
using System.Data;
using System.Linq;
using AutoScale.Model.AWS;

namespace AutoScale.BLL.AWS
{
    public class B_MaterialAndTanks
    {
        /// <summary>
        /// Two tables for one tank (area counted from 1, PLC bucket number): MaterialQty, the
        /// tank's stock; Barcode, the last barcode loaded into that bucket. Empty when not found.
        /// </summary>
        public DataSet GetMaterialQty(BucketsModel b)
        {
            return AutoScaleData.Read(ds =>
            {
                DataTable qty = new DataTable("MaterialQty");
                qty.Columns.Add("MaterialQty", typeof(decimal));
                foreach (DataRow tank in ds.Tables["MachineChannel"].AsEnumerable()
                    .Where(r => r.Field<int?>("AreaNo") == b.AreaNo - 1 && r.Field<int?>("PLCBucketNo") == b.PlcBucketNo))
                {
                    qty.Rows.Add(tank["Qty"]);
                }
                DataTable barcode = new DataTable("Barcode");
                barcode.Columns.Add("Barcode", typeof(string));
                DataRow last = ds.Tables["BucketBarcode"].AsEnumerable().LastOrDefault(r => r.Field<int?>("BucketNo") == b.PlcBucketNo);
                if (last != null)
                {
                    barcode.Rows.Add(last["Barcode"]);
                }
                DataSet set = new DataSet();
                set.Tables.Add(qty);
                set.Tables.Add(barcode);
                return set;
            });
        }

        /// <summary>The stock of the enabled tanks, lowest first: BucketNo and MaterialStock.</summary>
        public DataSet GetMaterialStock()
        {
            return AutoScaleData.Read(ds =>
            {
                DataTable stock = new DataTable("MaterialStock");
                stock.Columns.Add("BucketNo", typeof(string));
                stock.Columns.Add("MaterialStock", typeof(decimal));
                foreach (DataRow tank in ds.Tables["MachineChannel"].AsEnumerable()
                    .Where(r => r.Field<bool?>("IsEnabled") == true)
                    .OrderBy(r => r.Field<decimal?>("Qty") ?? 0m))
                {
                    stock.Rows.Add(tank["BucketNo"], tank.Field<decimal?>("Qty") ?? 0m);
                }
                DataSet set = new DataSet();
                set.Tables.Add(stock);
                return set;
            });
        }
    }
}
