/*
 * Manual-mode control panel for a scale that turns clicks on valve images into PLC write requests
 * raised through the WriteParam event. The constructor binds the intake-valve grids, the
 * other-valve grid and the scale readouts to shared state objects, and the click handlers read
 * that state to decide what to write. Intake valves are opened one at a time, with the bucket and
 * area looked up for the clicked valve, and closed with zeroed bucket and area. Other valves
 * simply toggle. When WriteParam has no subscriber nothing is sent, and any exception is shown and
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class ucManualPM : ucBaseManual
    {
        #region Entry

        public ucManualPM(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, ManualModeType ScaleType)
            : base(systemSetting, RealTimeValue, ScaleType)
        {
            this.InitializeComponent();
            this.ValveNotify = new ValveNotify();
            OtherValveNotify = new OtherValveNotify();
            // Both intake grids share one ValveNotify, so the click handler reads the same state
            // that both grids display.
            this.gdIntakeValve1.DataContext = this.ValveNotify;
            this.gdIntakeValve2.DataContext = this.ValveNotify;
            this.gOtherValve.DataContext = OtherValveNotify;
            this.RealTimeValue = RealTimeValue;
            this.ScaleValue.DataContext = this.RealTimeValue;
            this.middleScaleValue.DataContext = this.RealTimeValue;
        }

        #endregion Entry

        public override event WriteParamHandler WriteParam;

        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image image = (Image)sender;
                string tag = image.Tag.ToString();
                // The valve number comes from the tag's last two characters; for example, a tag
                // ending in "07" gives 7.
                int VNum = int.Parse(tag.Substring(tag.Length - 2, 2));
                Type type = this.ValveNotify.GetType();
                PropertyInfo[] props = type.GetProperties();
                // The format pads to two digits, so 7 looks up "Valve_07"; if no property matches,
                // p is null and GetValue throws into the catch below.
                PropertyInfo p = props.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));
                var value = p.GetValue(this.ValveNotify, null);
                var writeList = new Dictionary<int, object>();
                // A true value means the valve is open, so this click closes it.
                if ((bool)value)
                {
                    if (WriteParam != null)
                    {
                        // The valve number itself is the write key for its open/closed state.
                        writeList.Add(VNum, false);
                        // 不允许切料仓
                        writeList.Add((int)PlcMemoryIndexZK.BucketNo, 0);
                        writeList.Add((int)PlcMemoryIndexZK.AreaNo, 0);
                        WriteParam(writeList, (ManualValve)VNum, ScaleType);
                    }
                }
                else
                {
                    // This branch runs only when the clicked valve is closed, so any true property
                    // means another intake valve is open. The cast treats every public property as
                    // bool.
                    int openCount = props.Where(v => (bool)v.GetValue(this.ValveNotify, null)).Count();
                    if (openCount >= 1)
                    {
                        string DescribeInfo = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(DescribeInfo);
                        return;
                    }
                    // Each write goes to the PLC together with the bucket and area numbers, so
                    // these stay zero unless the lookup below succeeds.
                    short AreaNo = 0;
                    short PlcBucketNo = 0;
                    var dt = bm.GetBucketNoForManualMode((int)ScaleType, VNum); // 获取进料阀对应的料仓 料桶信息
                    // Exactly one matching row is required; zero or several rows abort without
                    // writing.
                    if (dt.Rows.Count != 1)
                    {
                        string DescribeInfo = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(DescribeInfo);
                        return;
                    }
                    // short.Parse throws on non-numeric or out-of-range text, which the catch
                    // handles.
                    AreaNo = short.Parse(dt.Rows[0]["AreaNo"].ToString());
                    PlcBucketNo = short.Parse(dt.Rows[0]["PlcBucketNo"].ToString());
                    // Area 0 is accepted but the bucket must be at least 1; for example, area 0
                    // with bucket 3 passes, while bucket 0 is rejected.
                    if (AreaNo < 0 || PlcBucketNo < 1)
                    {
                        string DescribeInfo = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(DescribeInfo);
                        return;
                    }
                    writeList.Add(VNum, true);
                    writeList.Add((int)PlcMemoryIndexZK.BucketNo, PlcBucketNo);
                    writeList.Add((int)PlcMemoryIndexZK.AreaNo, AreaNo);
                    if (this.WriteParam != null)
                    {
                        WriteParam(writeList, (ManualValve)VNum, ScaleType);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null tag or a missing property, is reported and logged,
                // and nothing is written.
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var writeList = new Dictionary<int, object>();
                Image image = (Image)sender;
                // Tags other than the three cases fall through with no write.
                switch (image.Tag.ToString())
                {
                    case "AirMachine"://空压机控制
                        if (WriteParam != null)
                        {
                            // The handler writes the negation of the bound state, so each click
                            // toggles the device. This key uses the ManualValve value, while the
                            // two cases below use PlcMemoryIndexZK indices.
                            writeList.Add((int)ManualValve.AirMachine, !OtherValveNotify.AirMachine);
                            WriteParam(writeList, ManualValve.AirMachine, ScaleType);
                        }
                        break;
                    case "BlowdownValve"://秤体排放阀控制
                        if (WriteParam != null)
                        {
                            writeList.Add((int)PlcMemoryIndexZK.BlowdownValve, !OtherValveNotify.BlowdownValve);
                            WriteParam(writeList, ManualValve.BlowdownValve, ScaleType);
                        }
                        break;
                    case "RelayTankBlowdownValve"://中间罐放料阀控制
                        if (WriteParam != null)
                        {
                            writeList.Add((int)PlcMemoryIndexZK.RelayTankBlowdownValve, !OtherValveNotify.RelayTankBlowdownValve);
                            WriteParam(writeList, ManualValve.RelayTankBlowdownValve, ScaleType);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
