/*
 * Lets an operator toggle the valves of one weighing scale in manual mode by clicking their
 * images. Each click becomes a dictionary of integer memory index to value, which is raised
 * through WriteParam together with the valve and the scale type. The constructor creates the valve
 * state objects and binds them, along with the live scale reading, to the view; the handlers then
 * read those bound objects to decide what to send. An intake valve may open only while no intake
 * valve is open and only when its bucket match is found, and closing it resets bucket and area.
 * Failures are shown in message boxes and logged.
 */
using Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// UCManualLSML.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualLSML : ucBaseManual
    {
        /// <summary>
        /// Every click handler below raises this override, and only when a handler is attached;
        /// with none, no request is sent.
        /// </summary>
        public override event WriteParamHandler WriteParam;

        public ucManualLSML(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, ManualModeType ScaleType)
            : base(systemSetting, RealTimeValue, ScaleType)
        {
            InitializeComponent();

            // Fresh state objects start the view from their defaults. Both intake valve grids
            // share one ValveNotify, so the open-valve check below covers valves from either grid.
            this.ValveNotify = new ValveNotify();
            this.OtherValveNotify = new OtherValveNotify();
            this.gdIntakeValve1.DataContext = ValveNotify;
            this.gdIntakeValve2.DataContext = ValveNotify;
            this.gOtherValve.DataContext = OtherValveNotify;
            this.RealTimeValue = RealTimeValue;
            ScaleValue.DataContext = this.RealTimeValue;
        }

        #region 控件点击事件
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                // The image Tag holds the bare valve number. That number is the request's memory
                // index key, the property suffix and the ManualValve cast, so tag, property name
                // and enum value must agree.
                int VNum = int.Parse(tag);

                var cla = ValveNotify.GetType();
                var pions = cla.GetProperties();
                // Finds the state property by its zero-padded name: tag 3 looks up Valve_03, and
                // tag 12 looks up Valve_12. If no such property exists, p is null, the next line
                // throws, and the catch below handles it.
                var p = pions.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));
                Object oValueNow = p.GetValue(ValveNotify, null);
                Dictionary<int, Object> ValveRequest = new Dictionary<int, Object>();
                // A click on an open valve closes it, and a click on a closed valve tries to open
                // it.
                if ((bool)oValueNow)
                {
                    if (WriteParam != null)
                    {
                        ValveRequest.Add(VNum, false);
                        // Closing also resets bucket and area to 0 in the same request.
                        ValveRequest.Add((int)PlcMemoryIndexZK.BucketNo, 0);
                        ValveRequest.Add((int)PlcMemoryIndexZK.AreaNo, 0);
                        WriteParam(ValveRequest, (ManualValve)VNum, ScaleType);
                    }
                }
                else
                {
                    // Counts every ValveNotify property that currently reads true, so any single
                    // open intake valve blocks opening another.
                    int count = pions.Where(v => (bool)v.GetValue(ValveNotify, null)).Count();
                    if (count < 1)
                    {
                        #region 获取桶信息
                        Int16 AreaNo = 0;
                        Int16 PLCBucketNo = 0;

                        // Looks up the bucket fed by this valve for the current scale type.
                        // Anything other than exactly one row, whether none or duplicates, aborts
                        // with the mismatch message and sends nothing.
                        DataTable dtTemp = bm.GetBucketNoForManualMode((int)ScaleType, VNum);
                        if (dtTemp.Rows.Count != 1)
                        {
                            String oMsg = (Application.Current.FindResource("A592") == null) ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                            MessageBox.Show(oMsg);
                            return;
                        }
                        AreaNo = Int16.Parse(dtTemp.Rows[0]["AreaNo"].ToString());
                        PLCBucketNo = Int16.Parse(dtTemp.Rows[0]["PlcBucketNo"].ToString());
                        // Area 0 is accepted, but the bucket must be at least 1; for example, area
                        // 2 with bucket 0 is rejected. A non-numeric or out-of-range value makes
                        // Int16.Parse above throw into the catch.
                        if (AreaNo < 0 || PLCBucketNo < 1)
                        {
                            String oMsg = (Application.Current.FindResource("A592") == null) ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                            MessageBox.Show(oMsg);
                            return;
                        }
                        #endregion

                        // The open request carries the valve set to true plus the matched bucket
                        // and area, all in one write.
                        ValveRequest.Add(VNum, true);
                        ValveRequest.Add((int)PlcMemoryIndexZK.BucketNo, PLCBucketNo);
                        ValveRequest.Add((int)PlcMemoryIndexZK.AreaNo, AreaNo);

                        if (WriteParam != null)
                        {
                            WriteParam(ValveRequest, (ManualValve)VNum, ScaleType);
                        }
                    }
                    else
                    {
                        // Reached when one or more intake valves are already open.
                        String oMsg = (Application.Current.FindResource("A591") == null) ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(oMsg);
                    }
                }
            }
            catch (Exception e2)
            {
                // Any failure, such as a bad tag, a missing property or a parse error, is shown to
                // the operator and logged as a UI error instead of propagating.
                MessageBox.Show(e2.Message);
                Log.GetIns().WriteErrorLog(e2, Log.LogType.UI);
            }
        }

        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Dictionary<int, Object> ValveRequest = new Dictionary<int, Object>();
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                // Here the tag is compared numerically with ManualValve values. A tag that matches
                // no case sends nothing, and a non-numeric tag throws into the catch.
                switch (int.Parse(tag))
                {
                    case (int)ManualValve.BlowdownValve:
                        if (WriteParam != null)
                        {
                            // Each case toggles the valve: the request holds the negation of the
                            // bound state under the matching PlcMemoryIndexZK index, while the
                            // ManualValve member is passed alongside.
                            ValveRequest.Add((int)PlcMemoryIndexZK.BlowdownValve, !OtherValveNotify.BlowdownValve);
                            WriteParam(ValveRequest, ManualValve.BlowdownValve, ScaleType);
                        }
                        break;
                    case (int)ManualValve.RelayTankBlowdownValve:
                        if (WriteParam != null)
                        {
                            ValveRequest.Add((int)PlcMemoryIndexZK.RelayTankBlowdownValve, !OtherValveNotify.RelayTankBlowdownValve);
                            WriteParam(ValveRequest, ManualValve.RelayTankBlowdownValve, ScaleType);
                        }
                        break;
                    case (int)ManualValve.AirBlowingValveForLiquid:
                        if (WriteParam != null)
                        {
                            ValveRequest.Add((int)PlcMemoryIndexZK.AirBlowingValveForLiquid, !OtherValveNotify.AirBlowingValveForLiquid);
                            WriteParam(ValveRequest, ManualValve.AirBlowingValveForLiquid, ScaleType);
                        }
                        break;
                }
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
                Log.GetIns().WriteErrorLog(e2, Log.LogType.UI);
            }
        }

        private void Valve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Dictionary<int, Object> ValveRequest = new Dictionary<int, Object>();
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                // Unlike the handler above, these tags are compared as names, and the request key
                // is the ManualValve value itself.
                switch (tag)
                {
                    case "ValveToA_L":
                        if (WriteParam != null)
                        {
                            // Sends the negated bound state, so an open valve is sent false and a
                            // closed one is sent true.
                            ValveRequest.Add((int)ManualValve.ValveToA_L, !OtherValveNotify.ValveToA_L);
                            WriteParam(ValveRequest, ManualValve.ValveToA_L, ScaleType);
                        }
                        break;
                    case "ValveToB_L":
                        if (WriteParam != null)
                        {
                            ValveRequest.Add((int)ManualValve.ValveToB_L, !OtherValveNotify.ValveToB_L);
                            WriteParam(ValveRequest, ManualValve.ValveToB_L, ScaleType);
                        }
                        break;
                }
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
                Log.GetIns().WriteErrorLog(e2, Log.LogType.UI);
            }
        }

        #endregion

    }
}
