/*
 * Provides the manual-mode valve panel for one scale, where clicking a valve image sends a command
 * through the WriteParam event. Each click handler builds a dictionary that maps PLC memory
 * indices to values and raises WriteParam with the valve identifier and ScaleType. Intake valves
 * are read by reflection from a shared ValveNotify, and one can be opened only when no other is
 * open and the database gives it exactly one bucket and area. The other valves simply toggle their
 * current OtherValveNotify state. Every handler shows and logs any exception instead of letting it
 * escape the UI event.
 */
using Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SystemClass = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucManualPSML.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualPSML : ucBaseManual
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="systemSetting">系统设置类对象</param>
        /// <param name="RealTimeValue">实时重量通知类</param>
        /// <param name="ScaleType">秤类型</param>
        public ucManualPSML(SystemClass.SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, SystemEnum.ManualModeType ScaleType) : base(systemSetting, RealTimeValue, ScaleType)
        {
            // InitializeComponent has to run first, because the named grids and ScaleValue used
            // below are created by it and would still be null before.
            InitializeComponent();

            ValveNotify = new ValveNotify();
            OtherValveNotify = new OtherValveNotify();

            // Both intake grids share a single ValveNotify instance, so the two grids show the
            // same valve states and the click handler checks that same object.
            gdIntakeValve1.DataContext = ValveNotify;
            gdIntakeValve2.DataContext = ValveNotify;
            // gOtherValve and ValveGrid both bind to the same OtherValveNotify, which the toggle
            // handlers below read for the current valve states.
            gOtherValve.DataContext = OtherValveNotify;

            // The notifier is kept on this instance as well as being passed to the base
            // constructor, and it drives the live weight shown in ScaleValue.
            this.RealTimeValue = RealTimeValue;
            ScaleValue.DataContext = this.RealTimeValue;
            ValveGrid.DataContext = OtherValveNotify;
        }

        /// <summary>
        /// WriteParam委托事件
        /// </summary>
        public override event WriteParamHandler WriteParam;

        /// <summary>
        /// 进料阀的鼠标单击事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">鼠标参数</param>
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The valve number comes from the last two characters of the image Tag. For
                // example, a tag ending in "07" gives 7, which selects the property Valve_07. A
                // tag whose last two characters are not digits makes int.Parse throw, and the
                // catch block reports it.
                var img = (Image)sender;

                var tag = img.Tag.ToString();
                var VNum = int.Parse(tag.Substring(tag.Length - 2, 2));
                Type type = ValveNotify.GetType();
                PropertyInfo[] properties = type.GetProperties();
                PropertyInfo property = properties.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));
                object result = property.GetValue(ValveNotify, null);
                Dictionary<int, object> SendData = new Dictionary<int, object>();
                // If the valve is open, a close command is sent with false for the valve and zero
                // for both bucket and area. Nothing is sent when WriteParam has no subscriber.
                if ((bool)result)
                {
                    if (WriteParam != null)
                    {
                        SendData.Add(VNum, false);
                        SendData.Add((int)SystemEnum.PlcMemoryIndexZK.BucketNo, 0);
                        SendData.Add((int)SystemEnum.PlcMemoryIndexZK.AreaNo, 0);
                        WriteParam(SendData, (SystemEnum.ManualValve)VNum, ScaleType);
                    }
                }
                else
                {
                    short bucketNo;
                    short areaNo;
                    // Every property of ValveNotify is read as a bool and the true ones are
                    // counted. The clicked valve is closed in this branch, so any count of one or
                    // more means some other intake valve is open, and opening is refused.
                    int count = properties.Where(v => (bool)v.GetValue(ValveNotify, null)).Count();

                    if (count >= 1)
                    {
                        // The message text is looked up from the application resources, with the
                        // built-in Chinese text used when the lookup yields null.
                        string msg = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" :
                               Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(msg);
                        return;
                    }

                    bucketNo = 0;
                    areaNo = 0;
                    DataTable checkResult;

                    // The lookup of the valve's pipe against the scale type must return exactly
                    // one row. Zero rows or several rows are both treated as a matching error.
                    checkResult = bm.GetBucketNoForManualMode((int)ScaleType, VNum);
                    if (checkResult.Rows.Count != 1)
                    {
                        string msg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" :
                             Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(msg);
                        return;
                    }
                    // Area number 0 is accepted, but the bucket number must be at least 1. Both
                    // values are parsed as short, so values outside that range throw and are
                    // reported by the catch block.
                    areaNo = short.Parse(checkResult.Rows[0]["AreaNo"].ToString());
                    bucketNo = short.Parse(checkResult.Rows[0]["PlcBucketNo"].ToString());
                    if (areaNo < 0 || bucketNo < 1)
                    {
                        string msg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" :
                             Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(msg);
                        return;
                    }

                    // The open command carries true for the valve, together with the bucket and
                    // area it feeds, written to their PLC memory indices.
                    SendData.Add(VNum, true);
                    SendData.Add((int)SystemEnum.PlcMemoryIndexZK.BucketNo, bucketNo);
                    SendData.Add((int)SystemEnum.PlcMemoryIndexZK.AreaNo, areaNo);

                    if (WriteParam != null)
                    {
                        WriteParam(SendData, (SystemEnum.ManualValve)VNum, ScaleType);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Automatica);
            }
        }

        /// <summary>
        /// 其他阀的鼠标单击事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">鼠标参数</param>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Each recognised tag sends the opposite of the valve's current bound state, so a
                // click toggles it. A tag that matches no case sends nothing.
                Dictionary<int, object> SendData = new Dictionary<int, object>();
                var img = (Image)sender;
                switch (img.Tag.ToString())
                {
                    //操作供气阀
                    case "AirMachine":
                        if (WriteParam != null)
                        {
                            // For the air supply valve, the dictionary key is the ManualValve
                            // value itself. The two blowdown cases use PlcMemoryIndexZK indices as
                            // their keys instead.
                            SendData.Add((int)SystemEnum.ManualValve.AirMachine, !OtherValveNotify.AirMachine);
                            WriteParam(SendData, SystemEnum.ManualValve.AirMachine, ScaleType);
                        }
                        break;
                    //操作排空阀
                    case "BlowdownValve":
                        if (WriteParam != null)
                        {
                            SendData.Add((int)SystemEnum.PlcMemoryIndexZK.BlowdownValve, !OtherValveNotify.BlowdownValve);
                            WriteParam(SendData, SystemEnum.ManualValve.BlowdownValve, ScaleType);
                        }
                        break;
                    //操作计量料斗排空阀
                    case "RelayTankBlowdownValve":
                        if (WriteParam != null)
                        {
                            SendData.Add((int)SystemEnum.PlcMemoryIndexZK.RelayTankBlowdownValve, !OtherValveNotify.RelayTankBlowdownValve);
                            WriteParam(SendData, SystemEnum.ManualValve.RelayTankBlowdownValve, ScaleType);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Automatica);
            }
        }

        /// <summary>
        /// PSML阀门操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Valve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The two PSML valves toggle the same way, and both are keyed by their ManualValve
                // value.
                Dictionary<int, object> SendData = new Dictionary<int, object>();
                var img = (Image)sender;
                switch (img.Tag.ToString())
                {
                    case "ValveToA_P":
                        if (WriteParam != null)
                        {
                            SendData.Add((int)SystemEnum.ManualValve.ValveToA_P, !OtherValveNotify.ValveToA_P);
                            WriteParam(SendData, SystemEnum.ManualValve.ValveToA_P, ScaleType);
                        }
                        break;
                    case "ValveToB_P":
                        if (WriteParam != null)
                        {
                            SendData.Add((int)SystemEnum.ManualValve.ValveToB_P, !OtherValveNotify.ValveToB_P);
                            WriteParam(SendData, SystemEnum.ManualValve.ValveToB_P, ScaleType);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Automatica);
            }
        }
    }
}
