/*
 * Drives one scale's valves by hand. Clicking an intake valve image toggles that valve through
 * WriteParam, and opening also sends the bucket and area numbers found for the scale and valve.
 * Clicking any other valve image writes the inverse of its bound state. ValveNotify and
 * OtherValveNotify, created in the constructor, are both the binding sources for the images and
 * the state each click reads. Loaded requests values for mode ScaleNo, and Unloaded sends ALLoff
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using Common;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using System.Data;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class winManualLM : BaseManualTemp
    {
        public override event WriteParamHandler WriteParam;

        /// <summary>
        /// Contexts are set after InitializeComponent because the named grids exist only then. Both
        /// intake grids bind to one ValveNotify instance.
        /// </summary>
        public winManualLM(Common.SystemManage.SystemClass.SystemSetting systemSetting, Business.PropertyUI.ScaleRealTimeNotify RealTimeValue, int ScaleNo)
            : base(systemSetting, RealTimeValue,ScaleNo)
        {
            InitializeComponent();
            this.ValveNotify = new Business.PropertyUI.ValveNotify();
            this.OtherValveNotify = new Business.PropertyUI.OtherValveNotify();
            this.gdIntakeValve1.DataContext = this.ValveNotify;
            this.gdIntakeValve2.DataContext = this.ValveNotify;
            this.gOtherValve.DataContext = this.OtherValveNotify;
            this.RealTimeValue = RealTimeValue;
            ScaleValue.DataContext = this.RealTimeValue;
            middleScaleValue.DataContext = this.RealTimeValue;
        }

       

        /// <summary>
        /// The image Tag holds the valve number, which is looked up as a two-digit property name:
        /// Tag "3" gives Valve_03. A true value means the valve is open, so the click closes it;
        /// otherwise the click tries to open it.
        /// </summary>
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                // A non-numeric Tag makes int.Parse throw. That, and a Tag matching no property
                // (propery is then null), ends in the catch below with a message box and a log
                // entry.
                int VNum = int.Parse(tag);

                Type aimType = this.ValveNotify.GetType(); //获得指定对象的类型
                //获得类型的属性字段
                PropertyInfo[] propertyInfo = aimType.GetProperties();

                PropertyInfo propery = propertyInfo.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));
                object oValue = propery.GetValue(ValveNotify, null);// 得到属性值

                Dictionary<int, object> dicValue = new Dictionary<int, object>();
                // Closing writes false for the valve and zeros the bucket and area numbers.
                if ((bool)oValue)
                {
                    if (WriteParam != null)
                    {
                        dicValue.Add(VNum, false);
                        dicValue.Add((int)PlcMemoryIndexZK.BucketNo, 0);
                        dicValue.Add((int)PlcMemoryIndexZK.AreaNo, 0);
                        WriteParam(dicValue, (ManualValve)VNum,(ManualModeType)ScaleNo);
                    }
                }
                else
                {
                    //判断是否打开了其他的进料阀
                    int existsCount = propertyInfo.Where(v => (bool)v.GetValue(ValveNotify, null) == true).Count();
                    // Every ValveNotify property is read as bool, so all of them must be bool. The
                    // clicked valve is already false here, so any true value means another intake
                    // valve is open; opening is refused, which keeps at most one open at a time.
                    if (existsCount > 0)
                    {
                        // The warning text comes from resource A591, with inline text used when
                        // the lookup returns null.
                        string WarnStr = Application.Current.FindResource("A591") == null?"请先关闭其他打开的进料阀":Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(WarnStr);
                        return;
                    }
                    //判断进料管道A关联的料桶NO
                    short Area = 0;
                    short bucketNo = 0;
                    // The lookup by ScaleNo and VNum must return exactly one row; zero or several
                    // rows show a warning, and nothing is written.
                    DataTable dt = bm.GetBucketNoForManualMode(ScaleNo, VNum);
                    if (dt.Rows.Count != 1)
                    {
                        string WarnStr2 = Application.Current.FindResource("A592") == null?"进料管道与料桶匹配出错":Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(WarnStr2);
                        return;
                    }
                    // Non-numeric AreaNo or PlcBucketNo values make short.Parse throw, and the
                    // catch handles it.
                    Area = short.Parse(dt.Rows[0]["AreaNo"].ToString());
                    bucketNo = short.Parse(dt.Rows[0]["PlcBucketNo"].ToString());
                    // Area must be at least 0 and bucket at least 1: area 0 with bucket 1 passes,
                    // while bucket 0 is rejected.
                    if (Area < 0 || bucketNo < 1)
                    {
                        string WarnStr2 = Application.Current.FindResource("A592") == null?"进料管道与料桶匹配出错":Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(WarnStr2);
                        return;
                    }
                    // The valve state is keyed by VNum itself, and the bucket and area values by
                    // their PlcMemoryIndexZK indices.
                    dicValue.Add(VNum, true);
                    dicValue.Add((int)PlcMemoryIndexZK.BucketNo, bucketNo);
                    dicValue.Add((int)PlcMemoryIndexZK.AreaNo, Area);
                    if (WriteParam != null)
                    {
                        WriteParam(dicValue, (ManualValve)VNum, (ManualModeType)ScaleNo);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemConfig);
            }
        }

        /// <summary>
        /// Each handled valve gets the negation of its bound state: BlowdownValve true writes
        /// false. Tags other than these three do nothing. Unlike intake valves, the dictionary key
        /// here is a PlcMemoryIndexZK index rather than the valve number.
        /// </summary>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Dictionary<int, object> dicValue = new Dictionary<int, object>();
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                switch (int.Parse(tag))
                {
                    case (int)ManualValve.BlowdownValve:
                        if (WriteParam != null)
                        {
                            dicValue.Add((int)PlcMemoryIndexZK.BlowdownValve, !OtherValveNotify.BlowdownValve);
                            WriteParam(dicValue, ManualValve.BlowdownValve,(ManualModeType)this.ScaleNo);
                        }
                        break;
                    case (int)ManualValve.RelayTankBlowdownValve:
                        if (WriteParam != null)
                        {
                            dicValue.Add((int)PlcMemoryIndexZK.RelayTankBlowdownValve, !OtherValveNotify.RelayTankBlowdownValve);
                            WriteParam(dicValue, ManualValve.RelayTankBlowdownValve, (ManualModeType)this.ScaleNo);
                        }
                        break;
                    case (int)ManualValve.AirBlowingValveForLiquid:
                        if (WriteParam != null)
                        {
                            dicValue.Add((int)PlcMemoryIndexZK.AirBlowingValveForLiquid, !OtherValveNotify.AirBlowingValveForLiquid);
                            WriteParam(dicValue, ManualValve.AirBlowingValveForLiquid, (ManualModeType)this.ScaleNo);
                        }
                        break;
                    
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemConfig);
            }
        }



        private void BaseManualTemp_Loaded(object sender, RoutedEventArgs e)
        {
            // Asks the base class to read values for this panel's mode, ScaleNo cast to
            // ManualModeType.
            this.ReadValue((ManualModeType)ScaleNo);
        }

        private void BaseManualTemp_Unloaded(object sender, RoutedEventArgs e)
        {
            // Has no try/catch, so an exception thrown by a subscriber propagates out of the
            // Unloaded handler.
            if (WriteParam != null)
            {
                WriteParam(null, ManualValve.ALLoff,(ManualModeType)ScaleNo);
            }
        }
       

    }
}
