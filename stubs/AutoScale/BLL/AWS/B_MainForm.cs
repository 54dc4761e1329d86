// Stand-in for `AutoScale.BLL.AWS.B_MainForm` of the outside data layer (not in this
// repository): manual-mode tank lookup and the machine alarm log, over AutoScaleData.xml.
using System;
using System.Data;
using System.Linq;
using AutoScale.Model;

namespace AutoScale.BLL.AWS
{
    public class B_MainForm
    {
        /// <summary>
        /// The tank behind an intake valve: the channels whose ChannelType is the scale number and
        /// whose ChannelNo is the valve number. Columns AreaNo (from 0) and PlcBucketNo.
        /// </summary>
        public DataTable GetBucketNoForManualMode(int scaleNo, int valveNo)
        {
            return AutoScaleData.Read(ds =>
            {
                DataTable result = new DataTable("BucketForManualMode");
                result.Columns.Add("AreaNo", typeof(int));
                result.Columns.Add("PlcBucketNo", typeof(int));
                foreach (DataRow row in ds.Tables["MachineChannel"].AsEnumerable()
                    .Where(r => r.Field<int?>("ChannelType") == scaleNo && r.Field<int?>("ChannelNo") == valveNo))
                {
                    result.Rows.Add(row["AreaNo"], row["PLCBucketNo"]);
                }
                return result;
            });
        }

        /// <summary>Logs a machine alarm.</summary>
        public void AddAlarmMsg(AlarmModel alarm)
        {
            AutoScaleData.Write(ds =>
            {
                AutoScaleData.AddRow(ds.Tables["AlarmRecord"], alarm)["AlarmTime"] = DateTime.Now;
            });
        }
    }
}
