// Stand-in for `AutoScale.BLL.B_MainForm` of the outside data layer (not in this repository):
// the barcode gun's checks and records, over the tables of AutoScaleData.xml.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.Model;

namespace AutoScale.BLL
{
    public class B_MainForm
    {
        /// <summary>
        /// The enabled tanks (channel type, PLC bucket number) that hold the material of a scanned
        /// barcode. When there are none, errorNo tells why: 91 unknown barcode, 92 expired barcode,
        /// 93 no enabled tank holds its material.
        /// </summary>
        public List<BarcodeScanningModel> IsValidBarcode(string barcode, ref int errorNo)
        {
            string code = barcode.Trim();
            int error = 0;
            List<BarcodeScanningModel> list = AutoScaleData.Read(ds =>
            {
                DataRow material = ds.Tables["MaterialBarcode"].AsEnumerable()
                    .FirstOrDefault(r => r.Field<string>("Barcode") == code);
                if (material == null)
                {
                    error = 91;
                    return new List<BarcodeScanningModel>();
                }
                DateTime? expiration = material.Field<DateTime?>("ExpirationDate");
                if (expiration.HasValue && expiration.Value.Date < DateTime.Today)
                {
                    error = 92;
                    return new List<BarcodeScanningModel>();
                }
                string materialNo = material.Field<string>("MaterialNo");
                List<BarcodeScanningModel> tanks = ds.Tables["MachineChannel"].AsEnumerable()
                    .Where(r => r.Field<bool?>("IsEnabled") == true && r.Field<string>("MaterialNo") == materialNo)
                    .Select(r => new BarcodeScanningModel { ChannelType = r.Field<int>("ChannelType"), BucketNo = r.Field<int>("PLCBucketNo") })
                    .ToList();
                if (tanks.Count == 0)
                {
                    error = 93;
                }
                return tanks;
            });
            if (error != 0)
            {
                errorNo = error;
            }
            return list;
        }

        /// <summary>Logs a barcode alarm.</summary>
        public void AddAlarmLog(AlarmModel alarm)
        {
            AutoScaleData.Write(ds =>
            {
                AutoScaleData.AddRow(ds.Tables["AlarmRecord"], alarm)["AlarmTime"] = DateTime.Now;
            });
        }

        /// <summary>Records that a barcode was loaded into a tank (PLC bucket number).</summary>
        public void AddBarcodeToBucket(MaterialBarcodeModel model)
        {
            AutoScaleData.Write(ds =>
            {
                DataRow row = AutoScaleData.AddRow(ds.Tables["BucketBarcode"], model);
                row["Barcode"] = model.Barcode.Trim();
                row["LoadTime"] = DateTime.Now;
            });
        }
    }
}
