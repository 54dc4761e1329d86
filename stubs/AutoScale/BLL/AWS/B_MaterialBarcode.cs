// Stand-in for `AutoScale.BLL.AWS.B_MaterialBarcode` of the outside data layer (not in this
// repository): the rubber barcode check, over the MaterialBarcode table of AutoScaleData.xml.
using System;
using System.Data;
using System.Linq;
using AutoScale.Model.AWS;

namespace AutoScale.BLL.AWS
{
    public class B_MaterialBarcode
    {
        /// <summary>
        /// True when the barcode is known and belongs to the material; with the ExpirationDate
        /// check it must not have expired (it is good through its expiry day); with the Rescan
        /// check it must not have been scanned before.
        /// </summary>
        public bool CheckRubberScaleBarcode(MaterialBarcodeModel m)
        {
            string barcode = m.Barcode.Trim();
            RubberCheckModel check = m.rubberCheckModel ?? new RubberCheckModel();
            return AutoScaleData.Read(ds =>
            {
                DataRow material = ds.Tables["MaterialBarcode"].AsEnumerable().FirstOrDefault(r => r.Field<string>("Barcode") == barcode);
                if (material == null || material.Field<string>("MaterialNo") != m.MaterialNo)
                {
                    return false;
                }
                DateTime? expiration = material.Field<DateTime?>("ExpirationDate");
                if (check.ExpirationDate && expiration.HasValue && expiration.Value.Date < DateTime.Today)
                {
                    return false;
                }
                if (check.Rescan && material.Field<bool?>("Scanned") == true)
                {
                    return false;
                }
                return true;
            });
        }

        /// <summary>Marks the barcode as scanned; false when it is not known.</summary>
        public bool UpdateRubberScaleBarcode(MaterialBarcodeModel m)
        {
            string barcode = m.Barcode.Trim();
            return AutoScaleData.Write(ds =>
            {
                bool found = false;
                foreach (DataRow material in ds.Tables["MaterialBarcode"].AsEnumerable().Where(r => r.Field<string>("Barcode") == barcode))
                {
                    material["Scanned"] = true;
                    found = true;
                }
                return found;
            });
        }
    }
}
