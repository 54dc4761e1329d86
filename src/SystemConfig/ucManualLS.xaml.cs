/*
 * Code-behind for a manual-operation panel with a single weight display, where clicking valve
 * images opens or closes intake valves and toggles auxiliary valves. Each handler builds a
 * dictionary from PLC memory index to value and raises WriteParam, so subscribers carry out the
 * actual write. Intake valve state is read by reflection from the ValveNotify bound to both intake
 * grids. Only one intake valve may be open at a time, and opening needs exactly one matching area
 * and bucket row. The air-blowing valve image is shown only when the system setting enables it,
 * and every handler reports and logs its exceptions.
 */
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
#region 注释
/*****************************************************************
* 文件名称：ucManualLS.cs
* 版本标识：1.0
* 创建日期：2016/06/05
* 功能描述：手动配置界面用户控件
* 使用注意：
* 历史记录：2016/06/05-创建代码文件
*****************************************************************/
#endregion

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucManualLS.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualLS : ucBaseManual
    {
        /// <summary>
        /// Creates the panel, binds its state objects and sets the visibility of the air-blowing
        /// valve image from systemSetting.
        /// </summary>
        public ucManualLS(SystemClass.SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, SystemEnum.ManualModeType ScaleType)
            : base(systemSetting, RealTimeValue,ScaleType)
        {
            // Named elements exist only after InitializeComponent, so it must run before any
            // DataContext assignment.
            InitializeComponent();
            this.ValveNotify = new ValveNotify();
            this.OtherValveNotify = new OtherValveNotify();
            // One ValveNotify instance serves both intake grids, so their images read the same
            // Valve_NN properties.
            this.gdIntakeValve1.DataContext = this.ValveNotify;
            this.gdIntakeValve2.DataContext = this.ValveNotify;
            this.gOtherValve.DataContext = this.OtherValveNotify;
            this.RealTimeValue = RealTimeValue;
            this.ScaleValue.DataContext = this.RealTimeValue;

            // With ValveForLiquid false the image is Hidden, which keeps its layout space but
            // leaves nothing to click.
            if (systemSetting.ValveForLiquid)
            {
                this.imgAirBlowingValveForLiquid.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.imgAirBlowingValveForLiquid.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Subscribers receive the dictionary of index to value, the ManualValve and the ScaleType
        /// passed to the constructor.
        /// </summary>
        public override event WriteParamHandler WriteParam;

        /// <summary>
        /// Closes the intake valve named by the clicked image's Tag if it is open; otherwise checks
        /// that no other valve is open, finds its area and bucket, and requests the open.
        /// </summary>
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image imgControl = (Image)sender;
                string strNum = imgControl.Tag.ToString();
                // A Tag without an integer throws FormatException here, which the catch block
                // shows and logs.
                int VNum = int.Parse(strNum);

                Type dataType = this.ValveNotify.GetType();
                PropertyInfo[] property = dataType.GetProperties();

                // Format 00 pads the number, so Tag 7 becomes Valve_07; if no property matches,
                // vPro is null and GetValue throws into the catch.
                PropertyInfo vPro = property.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));
                object vProValue = vPro.GetValue(this.ValveNotify, null);

                Dictionary<int, object> dicParam = new Dictionary<int, object>();

                //如果阀已经打开
                if ((bool)vProValue)
                {
                    //如果写委托存在
                    if (null != WriteParam)
                    {
                        // A close writes false for the valve together with zero for bucket and
                        // area.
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
                    // Because the clicked valve is closed here, a count of one or more means a
                    // different valve is open and this open is refused.
                    if (countValveOpen >= 1)
                    {
                        // Resource A591 supplies localized text; the literal is used only when the
                        // lookup returns null.
                        string strMsg = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(strMsg);
                        return;
                    }

                    areaNo = 0; bucketNo = 0;
                    // Exactly one row must come back for this scale type and valve number; any
                    // other count shows the A592 message and stops.
                    DataTable dtBucket = bm.GetBucketNoForManualMode((int)this.ScaleType, VNum);
                    if (dtBucket.Rows.Count != 1)
                    {
                        string strMsg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(strMsg);
                        return;
                    }

                    // The area and bucket come from the AreaNo and PlcBucketNo columns; unparsable
                    // values throw and are caught below.
                    areaNo = short.Parse(dtBucket.Rows[0]["AreaNo"].ToString());
                    bucketNo = short.Parse(dtBucket.Rows[0]["PlcBucketNo"].ToString());

                    // Negative areas and buckets below 1 are rejected; area 2 with bucket 1
                    // passes, area 2 with bucket 0 does not.
                    if (areaNo < 0 || bucketNo < 1)
                    {
                        string strMsg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(strMsg);
                        return;
                    }

                    // For valve 4 mapped to area 2 and bucket 1, the dictionary becomes {4: true,
                    // BucketNo: 1, AreaNo: 2}.
                    dicParam.Add(VNum, true);
                    dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.BucketNo, bucketNo);
                    dicParam.Add((int)SystemEnum.PlcMemoryIndexZK.AreaNo, areaNo);

                    //如果写委托存在
                    if (null != WriteParam)
                    {
                        // The dictionary is built even without subscribers, but nothing is sent
                        // unless WriteParam has a handler.
                        WriteParam(dicParam, (SystemEnum.ManualValve)VNum, this.ScaleType);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is shown first and then logged with the manual-mode log
                // type.
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Manual);
            }
        }

        /// <summary>
        /// Toggles the blowdown, relay-tank blowdown or air-blowing valve by comparing the clicked
        /// image's Tag with ManualValve values.
        /// </summary>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {

                Dictionary<int, object> dicParam = new Dictionary<int, object>();
                Image imgControl = (Image)sender;
                string strNum = imgControl.Tag.ToString();
                // Tags outside the three listed ManualValve values fall through the switch and
                // send nothing.
                switch (int.Parse(strNum))
                {
                    case (int)SystemEnum.ManualValve.BlowdownValve:
                        if (null != WriteParam)
                        {
                            // The negation of the bound state is sent, so a displayed false asks
                            // the PLC to open the valve.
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
                            // This case is reached only by clicking the air-blowing image, which
                            // is hidden when ValveForLiquid is off.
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
