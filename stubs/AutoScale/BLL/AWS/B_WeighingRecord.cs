// Stand-in for `AutoScale.BLL.AWS.B_WeighingRecord` of the outside data layer (not in this
// repository): the weighing, completion and scale-check records, over AutoScaleData.xml.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.Model.AWS;

namespace AutoScale.BLL.AWS
{
    public class B_WeighingRecord
    {
        /// <summary>The final weighing records of a batch.</summary>
        public void AddWeighingRecord(List<WeighingRecordModel> records)
        {
            AutoScaleData.Write(ds =>
            {
                foreach (WeighingRecordModel record in records)
                {
                    Add(ds.Tables["WeighingRecord"], record);
                }
            });
        }

        /// <summary>The middle-bucket recheck records.</summary>
        public void AddWeighingRecheckRecord(List<WeighingRecheckRecordModel> records)
        {
            AutoScaleData.Write(ds =>
            {
                foreach (WeighingRecheckRecordModel record in records)
                {
                    AutoScaleData.AddRow(ds.Tables["WeighingRecheckRecord"], record)["RecordTime"] = DateTime.Now;
                }
            });
        }

        /// <summary>
        /// The weight taken from one tank: recorded, and deducted from the stock of the tank at
        /// that area (counted from 1) and PLC bucket number.
        /// </summary>
        public void AddRealTimeWeighingRecord(WeighingRecordModel record)
        {
            AutoScaleData.Write(ds =>
            {
                Add(ds.Tables["RealTimeWeighingRecord"], record);
                foreach (DataRow tank in ds.Tables["MachineChannel"].AsEnumerable()
                    .Where(r => r.Field<int?>("AreaNo") == record.AreaNo - 1 && r.Field<int?>("PLCBucketNo") == record.BucketNo))
                {
                    tank["Qty"] = (tank.Field<decimal?>("Qty") ?? 0m) - record.WeighingValue;
                }
            });
        }

        /// <summary>A rubber weighing: recorded, and deducted from the quantity left on its barcode.</summary>
        public void AddRubberRealTimeWeighingRecord(WeighingRecordModel record)
        {
            AutoScaleData.Write(ds =>
            {
                Add(ds.Tables["RubberRealTimeWeighingRecord"], record);
                string barcode = record.Barcode.Trim();
                foreach (DataRow material in ds.Tables["MaterialBarcode"].AsEnumerable().Where(r => r.Field<string>("Barcode") == barcode))
                {
                    material["Qty"] = (material.Field<decimal?>("Qty") ?? 0m) - record.WeighingValue;
                }
            });
        }

        /// <summary>The rubber weighing with its barcode.</summary>
        public void AddRubberBarcode(WeighingRecordModel record)
        {
            AutoScaleData.Write(ds =>
            {
                Add(ds.Tables["RubberBarcodeRecord"], record);
            });
        }

        /// <summary>A finished batch: recorded, and the order's current batch raised to it.</summary>
        public void AddWorkOrderCompletion(WorkOrderCompletionModel completion)
        {
            AutoScaleData.Write(ds =>
            {
                AutoScaleData.AddRow(ds.Tables["WorkOrderCompletion"], completion)["CompletionTime"] = DateTime.Now;
                foreach (DataRow order in ds.Tables["WorkOrder"].AsEnumerable()
                    .Where(o => o.Field<string>("WorkOrderNo") == completion.WorkOrderNo && (o.Field<int?>("CurrentBatch") ?? 0) < completion.Batch))
                {
                    order["CurrentBatch"] = completion.Batch;
                }
            });
        }

        /// <summary>The results of an automatic scale check.</summary>
        public void AddAutoCheckScaleRecord(List<AutoCalibrateScaleModel> records)
        {
            AutoScaleData.Write(ds =>
            {
                foreach (AutoCalibrateScaleModel record in records)
                {
                    AutoScaleData.AddRow(ds.Tables["AutoCheckScaleRecord"], record);
                }
            });
        }

        private static void Add(DataTable table, WeighingRecordModel record)
        {
            AutoScaleData.AddRow(table, record)["RecordTime"] = DateTime.Now;
        }
    }
}
