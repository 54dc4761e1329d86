/*
 * Code-behind for a manual-operation panel where the operator opens and closes a scale's intake
 * valves and its auxiliary valves by clicking their images. The click handlers never change the
 * bound state objects themselves. Each one builds a dictionary that maps PLC memory indices to
 * values and raises WriteParam with the valve and the scale type, so subscribers carry out the
 * write. Intake valves read their current state by reflection from the shared ValveNotify, allow
 * only one open at a time, and look up an area and bucket before opening. Any exception in a
 * handler is shown in a message box and logged.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using SystemClass = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
#region 注释
/*****************************************************************
* 文件名称：ucManualLM.xaml.cs
* 版本标识：1.0
* 创建日期：2016/05/25
* 功能描述：手动配置界面用户控件
* 使用注意：
* 历史记录：2016/05/25-创建代码文件
*****************************************************************/
#endregion
namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucManualLM.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualLM : ucBaseManual
    {
        /// <summary>
        /// Builds the panel and binds its elements; the same ScaleRealTimeNotify instance also goes
        /// to the base constructor.
        /// </summary>
        public ucManualLM(SystemClass.SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, SystemEnum.ManualModeType ScaleType)
            : base(systemSetting, RealTimeValue,ScaleType)
        {
            // InitializeComponent must run first, so that the named grids and displays exist
            // before their DataContext is set.
            InitializeComponent();
            this.ValveNotify = new ValveNotify();
            this.OtherValveNotify = new OtherValveNotify();
            // Both intake grids share one ValveNotify, so a single set of Valve_NN properties
            // drives the images in both.
            this.gdIntakeValve1.DataContext = this.ValveNotify;
            this.gdIntakeValve2.DataContext = this.ValveNotify;
            this.gOtherValve.DataContext = this.OtherValveNotify;
            this.RealTimeValue = RealTimeValue;
            // The main and middle weight displays bind to the same real-time object, so both show
            // one value.
            this.ScaleValue.DataContext = this.RealTimeValue;
            this.middleScaleValue.DataContext = this.RealTimeValue;
        }

        /// <summary>
        /// Handlers receive the index-to-value dictionary, the valve as a ManualValve and this
        /// panel's ScaleType.
        /// </summary>
        public override event WriteParamHandler WriteParam;

        /// <summary>
        /// Toggles the intake valve whose number is stored in the clicked image's Tag: an open
        /// valve is closed, a closed one is opened after checks.
        /// </summary>
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image imgControl = (Image)sender;
                string strNum = imgControl.Tag.ToString();
                // The Tag must hold an integer; any other text throws here and ends in the catch
                // block below.
                int VNum = int.Parse(strNum);

                Type dataType = this.ValveNotify.GetType();
                PropertyInfo[] property = dataType.GetProperties();

                // The valve number is padded to two digits to form the property name, so Tag 3
                // selects Valve_03 and Tag 12 selects Valve_12.
                PropertyInfo vPro = property.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));
                object vProValue = vPro.GetValue(this.ValveNotify, null);

                Dictionary<int, object> dicParam = new Dictionary<int, object>();

                //如果阀已经打开
                if ((bool)vProValue)
                {
                    //如果写委托存在
                    if (null != WriteParam)
                    {
                        // A close writes false for the valve and resets bucket and area to 0 in
                        // the same write.
                        dicParam.Add(VNum, false);
                        dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.BucketNo, 0);
                        dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.AreaNo, 0);
                        WriteParam(dicParam, (SystemEnum.ManualValve)VNum, this.ScaleType);
                    }
                }
                else
                {
                    //检查有没有阀已经打开
                    var countValveOpen = property.Where(v => (bool)v.GetValue(this.ValveNotify, null)).Count();
                    short areaNo = 0, bucketNo = 0;
                    // The clicked valve is closed at this point, so any true property means
                    // another valve is open, and the open request is refused.
                    if (countValveOpen >= 1)
                    {
                        // The localized text from resource A591 is used when found; otherwise the
                        // built-in message appears.
                        string strMsg = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(strMsg);
                        return;
                    }

                    areaNo = 0; bucketNo = 0;
                    // The lookup uses the scale type and valve number and must return exactly one
                    // row; zero or several rows stop the open.
                    DataTable dtBucket = bm.GetBucketNoForManualMode((int)this.ScaleType, VNum);
                    if (dtBucket.Rows.Count != 1)
                    {
                        string strMsg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(strMsg);
                        return;
                    }

                    // Non-numeric or out-of-range column values throw in short.Parse and reach the
                    // catch block.
                    areaNo = short.Parse(dtBucket.Rows[0]["AreaNo"].ToString());
                    bucketNo = short.Parse(dtBucket.Rows[0]["PlcBucketNo"].ToString());

                    // Area 0 is accepted but the bucket must be at least 1, so a row with area 0
                    // and bucket 0 is rejected.
                    if (areaNo < 0 || bucketNo < 1)
                    {
                        string strMsg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(strMsg);
                        return;
                    }

                    // If valve 3 maps to area 1 and bucket 5, the write carries {3: true,
                    // BucketNo: 5, AreaNo: 1}.
                    dicParam.Add(VNum, true);
                    dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.BucketNo, bucketNo);
                    dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.AreaNo, areaNo);

                    //如果写委托存在
                    if (null != WriteParam)
                    {
                        WriteParam(dicParam, (SystemEnum.ManualValve)VNum, this.ScaleType);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown to the operator and then written to the manual-mode log.
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Manual);
            }
        }

        /// <summary>
        /// Toggles one of three auxiliary valves, chosen by the integer in the clicked image's Tag.
        /// </summary>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {

                Dictionary<int, object> dicParam = new Dictionary<int, object>();
                Image imgControl = (Image)sender;
                string strNum = imgControl.Tag.ToString();
                // A Tag value that matches none of the three cases causes no write.
                switch (int.Parse(strNum))
                {
                    case (int)SystemEnum.ManualValve.BlowdownValve:
                        if (null != WriteParam)
                        {
                            // The value sent is the opposite of the state shown now: if
                            // BlowdownValve reads true, false is written.
                            dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.BlowdownValve, !OtherValveNotify.BlowdownValve);
                            WriteParam(dicParam, SystemEnum.ManualValve.BlowdownValve, this.ScaleType);
                        }
                        break;
                    case (int)SystemEnum.ManualValve.RelayTankBlowdownValve:
                        if (null != WriteParam)
                        {
                            dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.RelayTankBlowdownValve, !OtherValveNotify.RelayTankBlowdownValve);
                            WriteParam(dicParam, SystemEnum.ManualValve.RelayTankBlowdownValve, this.ScaleType);
                        }
                        break;
                    case (int)SystemEnum.ManualValve.AirBlowingValveForLiquid:
                        if (null != WriteParam)
                        {
                            dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.AirBlowingValveForLiquid, !OtherValveNotify.AirBlowingValveForLiquid);
                            WriteParam(dicParam, SystemEnum.ManualValve.AirBlowingValveForLiquid, this.ScaleType);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Manual);
            }
        }
    }
}
