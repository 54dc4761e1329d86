/*
 * Gives manual, click-driven control of one scale's valves. Clicks become requests of integer
 * memory index to value, raised through WriteParam with the valve and the scale type. The
 * constructor binds fresh valve state objects and the live scale reading to the view, and the
 * handlers read those bound objects to decide between opening and closing. An intake valve opens
 * only when no intake valve is open and its bucket match is found, while the other valves simply
 * toggle. Errors are shown and logged.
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
    /// UCManualPS.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualPS : ucBaseManual
    {
        /// <summary>
        /// Raised only when a handler is attached. Without one, the handlers still run their checks
        /// but send nothing.
        /// </summary>
        public override event WriteParamHandler WriteParam;

        public ucManualPS(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, ManualModeType ScaleType)
            : base(systemSetting, RealTimeValue, ScaleType)
        {
            InitializeComponent();

            this.ValveNotify = new ValveNotify();
            this.OtherValveNotify = new OtherValveNotify();
            // Both intake grids bind to one ValveNotify, so the open-valve count below spans both
            // grids.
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
                // The valve number is taken from the last two characters of the tag: a tag ending
                // in 07 gives 7, which maps to property Valve_07. A tag shorter than two
                // characters, or one whose ending is not numeric, throws into the catch.
                int VNum = int.Parse(tag.Substring(tag.Length - 2, 2));

                var cla = ValveNotify.GetType();
                var pions = cla.GetProperties();
                var p = pions.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));
                Object oValueNow = p.GetValue(ValveNotify, null);
                Dictionary<int, Object> ValveRequest = new Dictionary<int, Object>();
                // If the valve is open, a close request is sent with bucket and area reset to 0.
                if ((bool)oValueNow)
                {
                    if (WriteParam != null)
                    {
                        ValveRequest.Add(VNum, false);
                        ValveRequest.Add((int)PlcMemoryIndexZK.BucketNo, 0);
                        ValveRequest.Add((int)PlcMemoryIndexZK.AreaNo, 0);
                        WriteParam(ValveRequest, (ManualValve)VNum, ScaleType);
                    }
                }
                else
                {
                    // Any ValveNotify property reading true blocks the open and leads to the
                    // close-others-first message.
                    int count = pions.Where(v => (bool)v.GetValue(ValveNotify, null)).Count();
                    if (count < 1)
                    {
                        #region 获取桶信息
                        Int16 AreaNo = 0;
                        Int16 PLCBucketNo = 0;

                        DataTable dtTemp = bm.GetBucketNoForManualMode((int)ScaleType, VNum);
                        // Exactly one matching row is required for this scale type and valve; zero
                        // or several rows abort without sending.
                        if (dtTemp.Rows.Count != 1)
                        {
                            String oMsg = (Application.Current.FindResource("A592") == null) ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                            MessageBox.Show(oMsg);
                            return;
                        }
                        AreaNo = Int16.Parse(dtTemp.Rows[0]["AreaNo"].ToString());
                        PLCBucketNo = Int16.Parse(dtTemp.Rows[0]["PlcBucketNo"].ToString());
                        // Rejects a negative area or a bucket below 1, such as bucket 0.
                        if (AreaNo < 0 || PLCBucketNo < 1)
                        {
                            String oMsg = (Application.Current.FindResource("A592") == null) ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                            MessageBox.Show(oMsg);
                            return;
                        }
                        #endregion

                        // Opening writes the valve, bucket and area together in one request.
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
                        String oMsg = (Application.Current.FindResource("A591") == null) ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(oMsg);
                    }
                }
            }
            catch (Exception e2)
            {
                // Exceptions stop here: the operator sees the message, then a UI error log entry
                // is written.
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
                // Tags are matched by name, and an unknown tag does nothing. AirMachine is keyed
                // by its ManualValve value, and the two blowdown valves are keyed by their
                // PlcMemoryIndexZK index.
                switch (tag)
                {
                    case "AirMachine":
                        if (WriteParam != null)
                        {
                            // Each case sends the negation of the bound state, so each click flips
                            // the valve's current state.
                            ValveRequest.Add((int)ManualValve.AirMachine, !OtherValveNotify.AirMachine);
                            WriteParam(ValveRequest, ManualValve.AirMachine, ScaleType);
                        }
                        break;
                    case "BlowdownValve":
                        if (WriteParam != null)
                        {
                            ValveRequest.Add((int)PlcMemoryIndexZK.BlowdownValve, !OtherValveNotify.BlowdownValve);
                            WriteParam(ValveRequest, ManualValve.BlowdownValve, ScaleType);
                        }
                        break;
                    case "RelayTankBlowdownValve":
                        if (WriteParam != null)
                        {
                            ValveRequest.Add((int)PlcMemoryIndexZK.RelayTankBlowdownValve, !OtherValveNotify.RelayTankBlowdownValve);
                            WriteParam(ValveRequest, ManualValve.RelayTankBlowdownValve, ScaleType);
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
