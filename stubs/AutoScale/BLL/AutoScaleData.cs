// Stand-in for the database behind the outside data layer `AutoScale` (not in this repository):
// the tables of one DataSet kept in AutoScaleData.xml beside the exe, with the schema written
// in the file. Every call reads the file as it is now; every change saves it at once.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

namespace AutoScale.BLL
{
    internal static class AutoScaleData
    {
        public const string FileName = "AutoScaleData.xml";

        /// <summary>The order state of an order that has not started yet.</summary>
        public const int Pending = 0;

        // One lock for all B_* objects: the callers run on background threads.
        private static readonly object sync = new object();

        private static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName); }
        }

        /// <summary>Runs a query on the data. A missing file reads as empty tables.</summary>
        public static TResult Read<TResult>(Func<DataSet, TResult> query)
        {
            lock (sync)
            {
                return query(Load());
            }
        }

        /// <summary>Changes the data and saves the file.</summary>
        public static TResult Write<TResult>(Func<DataSet, TResult> change)
        {
            lock (sync)
            {
                DataSet ds = Load();
                TResult result = change(ds);
                ds.WriteXml(FilePath, XmlWriteMode.WriteSchema);
                return result;
            }
        }

        public static void Write(Action<DataSet> change)
        {
            Write(ds =>
            {
                change(ds);
                return true;
            });
        }

        private static DataSet Load()
        {
            DataSet ds = CreateSchema();
            if (File.Exists(FilePath))
            {
                // The values are read into the column types of CreateSchema.
                ds.ReadXml(FilePath, XmlReadMode.IgnoreSchema);
            }
            return ds;
        }

        /// <summary>A new table with the given rows of a table (copies, same columns).</summary>
        public static DataTable Copy(DataTable table, IEnumerable<DataRow> rows)
        {
            DataTable copy = table.Clone();
            foreach (DataRow row in rows)
            {
                copy.ImportRow(row);
            }
            return copy;
        }

        /// <summary>Adds a row filled from the model's properties of the same names as columns.</summary>
        public static DataRow AddRow(DataTable table, object model)
        {
            DataRow row = table.NewRow();
            foreach (PropertyInfo property in model.GetType().GetProperties())
            {
                if (table.Columns.Contains(property.Name))
                {
                    row[property.Name] = property.GetValue(model, null) ?? DBNull.Value;
                }
            }
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// The tables and their columns. Area numbers are stored counted from 0, as the PLC and the
        /// formula use them; the callers add 1 in BucketsModel and WeighingRecordModel.
        /// </summary>
        public static DataSet CreateSchema()
        {
            Type s = typeof(string), i = typeof(int), d = typeof(decimal), b = typeof(bool), t = typeof(DateTime);
            DataSet ds = new DataSet("AutoScaleData");

            // Work orders and their recipes (B_WorkOrder, B_Process).
            AddTable(ds, "WorkOrder", ("WorkOrderNo", s), ("LineNo", s), ("BU_Code", s), ("FormulaNo", s), ("FormulaName", s),
                ("Batch", i), ("CurrentBatch", i), ("StartBatch", i), ("FinishBatchNum", i), ("OrderState", i));
            ds.Tables["WorkOrder"].Columns["OrderState"].DefaultValue = Pending;
            AddTable(ds, "FormulaDetail", ("WorkOrderNo", s), ("FormulaType", s), ("Section", i), ("Interval", i), ("Sequence", i),
                ("MaterialNo", s), ("MaterialType", s), ("SetValue", d), ("Speed", d), ("Drop", d), ("StopValue", d), ("Inch", d),
                ("OverproofUp", d), ("OverproofDown", d), ("AreaNo", i), ("BarrelNo", i), ("BucketNo", s), ("BucketGroupNo", i),
                ("ConduitNo", s), ("ConduitNoSort", i));
            AddTable(ds, "WorkOrderProcess", ("WorkOrderNo", s), ("SN", i), ("StepNo", i), ("Type", i), ("Condition", i), ("ConfigCode", s),
                ("MixingTime", d), ("Temperature", d), ("Pressure", d), ("Speed", d), ("UpTime", d), ("DownTime", d),
                ("TippingBucketTime", i), ("ProcessMassage", s), ("WordCode", s));
            ds.Tables["WorkOrderProcess"].Columns["ProcessMassage"].DefaultValue = "";
            ds.Tables["WorkOrderProcess"].Columns["WordCode"].DefaultValue = "";

            // Tanks: the channels of each machine and their stock (B_TanksConfig, B_MaterialAndTanks, B_MainForm).
            AddTable(ds, "MachineChannel", ("MachineID", s), ("ChannelType", i), ("ChannelNo", i), ("BucketNo", s), ("MaterialNo", s),
                ("PLCBucketNo", i), ("AreaNo", i), ("IsEnabled", b), ("Qty", d));
            ds.Tables["MachineChannel"].Columns["IsEnabled"].DefaultValue = true;
            ds.Tables["MachineChannel"].Columns["Qty"].DefaultValue = 0m;
            AddTable(ds, "BucketBarcode", ("BucketNo", i), ("Barcode", s), ("op1", s), ("LoadTime", t));

            // Material barcodes (B_MaterialBarcode, B_MainForm.IsValidBarcode, rubber deduction).
            AddTable(ds, "MaterialBarcode", ("Barcode", s), ("MaterialNo", s), ("ExpirationDate", t), ("Qty", d), ("Scanned", b));
            ds.Tables["MaterialBarcode"].Columns["Qty"].DefaultValue = 0m;
            ds.Tables["MaterialBarcode"].Columns["Scanned"].DefaultValue = false;

            // Records (B_WeighingRecord, B_MainForm).
            var weighing = new[] { ("WorkOrderNo", s), ("ScaleNo", s), ("StepNo", i), ("Batch", i), ("ChannelNo", i), ("MaterialNo", s),
                ("WeighingValue", d), ("BucketNo", i), ("AreaNo", i), ("BucketGroupNo", i), ("Barcode", s), ("StartTime", s),
                ("HighSpeedTime", i), ("LowSpeedTime", i), ("OperatorID", s), ("MeasurementIndex", i), ("RecordTime", t) };
            AddTable(ds, "WeighingRecord", weighing);
            AddTable(ds, "RealTimeWeighingRecord", weighing);
            AddTable(ds, "RubberRealTimeWeighingRecord", weighing);
            AddTable(ds, "RubberBarcodeRecord", weighing);
            AddTable(ds, "WeighingRecheckRecord", ("WorkOrderNo", s), ("Batch", i), ("ScaleNo", i), ("StepNo", i), ("SettingValue", d),
                ("WeighingValue", d), ("RecheckingValue", d), ("RecordTime", t));
            AddTable(ds, "WorkOrderCompletion", ("WorkOrderNo", s), ("Batch", i), ("CompletionTime", t));
            AddTable(ds, "AutoCheckScaleRecord", ("CalibrateType", i), ("CalibrateTypeTxt", s), ("ScaleNo", i), ("SetValue", d),
                ("Tolerance", d), ("CalibrateRealValue", d), ("CalibrateStartTime", t), ("CalibrateEndTime", t), ("IsError", b));
            AddTable(ds, "AlarmRecord", ("AlarmGroup", s), ("WorkOrderNo", s), ("Batch", i), ("AlarmCode", s), ("AlarmMsg", s),
                ("AlarmNote", s), ("AlarmTime", t));

            // Word bank (B_WordBank): texts by code and language; groups of control names by code.
            AddTable(ds, "WordBank", ("Code", s), ("LanguageCode", s), ("LanguageText", s));
            AddTable(ds, "WordCodeGroup", ("GroupName", s), ("Code", s), ("ControlName", s));

            // Factory default parameters (B_Config).
            AddTable(ds, "DefaultParameter", ("ParameterName", s), ("ParameterValue", s));
            return ds;
        }

        private static void AddTable(DataSet ds, string name, params (string Name, Type Type)[] columns)
        {
            DataTable table = ds.Tables.Add(name);
            foreach (var column in columns)
            {
                table.Columns.Add(column.Name, column.Type);
            }
        }
    }
}
