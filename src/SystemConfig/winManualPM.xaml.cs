/*
 * Drives a manual-operation panel for one scale of a two-scale setup. Clicks on valve images
 * become key-to-value dictionaries that are raised through WriteParam, and the panel itself writes
 * nothing else. The constructor binds both intake-valve grids to ValveNotify, the other-valve grid
 * to OtherValveNotify and both weight displays to the real-time value, so the images and numbers
 * show whatever those objects hold. An intake valve can only be opened while no other one is open,
 * and only after the scale and valve match exactly one bucket row. Other valves simply toggle
 * their current state. Loading reads current values for the scale, and unloading raises an ALLoff
 * request.
 */
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// 手动称重临时 - 双称
    /// </summary>
    public partial class winManualPM : BaseManualTemp
    {
        /// <summary>
        /// Raised for every write the panel requests, with the dictionary, the valve involved and
        /// ScaleNo cast to ManualModeType; each raise is guarded, so nothing is sent when no
        /// handler is attached.
        /// </summary>
        public override event WriteParamHandler WriteParam;

        public winManualPM(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, int ScaleNo) : base(systemSetting, RealTimeValue, ScaleNo)
        {
            InitializeComponent();
            // The notify objects are created before binding, so all three valve grids bind to
            // these instances.
            ValveNotify = new ValveNotify();
            OtherValveNotify = new OtherValveNotify();
            gdIntakeValve1.DataContext = ValveNotify;
            gdIntakeValve2.DataContext = ValveNotify;
            gOtherValve.DataContext = OtherValveNotify;

            this.RealTimeValue = RealTimeValue;
            ScaleValue.DataContext = this.RealTimeValue;          //画面实时秤重值绑定
            middleScaleValue.DataContext = this.RealTimeValue;    //画面实时秤重值绑定
        }

        /// <summary>
        /// 画面手动进料阀事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                System.Windows.Controls.Image image = (System.Windows.Controls.Image)sender;
                string imageTag = image.Tag.ToString();
                // The last two characters of the image Tag give the valve number: a Tag ending in
                // "03" yields 3. A shorter Tag, or one not ending in two digits, throws and is
                // handled by the catch below.
                int VNum = int.Parse(imageTag.Substring(imageTag.Length - 2, 2));

                Type t = ValveNotify.GetType();
                PropertyInfo[] pi = t.GetProperties();
                // The {0:00} format pads to two digits, so valve 3 looks up property Valve_03. If
                // no property matches, p is null and the GetValue call throws into the catch.
                PropertyInfo p = pi.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", VNum));

                object o = p.GetValue(ValveNotify, null);

                Dictionary<int, object> dicParam = new Dictionary<int, object>();
                if ((bool)o)//如果消息状态是true，则变为false；否则消息状态就变为true
                {
                    if (WriteParam != null)
                    {
                        // Closing writes false under the valve number and sends 0 for both the
                        // bucket and area entries.
                        dicParam.Add(VNum, false);
                        dicParam.Add((int)PlcMemoryIndexZK.BucketNo, 0);
                        dicParam.Add((int)PlcMemoryIndexZK.AreaNo, 0);
                        WriteParam(dicParam, (ManualValve)VNum, (ManualModeType)ScaleNo);
                    }

                }
                else
                {
                    //当前打开的进料阀个数
                    int count = pi.Where(v => (bool)v.GetValue(ValveNotify, null)).Count();
                    // The count casts every public property of ValveNotify to bool. Any open
                    // intake valve therefore blocks opening another one, so at most one intake
                    // valve is open at a time.
                    if (count >= 1)
                    {
                        string message = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                        MessageBox.Show(message);
                        return;
                    }

                    short AreaNo = 0;
                    short BucketNo = 0;
                    // Exactly one bucket row must match this scale and valve. Zero rows or several
                    // rows abort with the mismatch message, and nothing is written.
                    DataTable dtBucketInfo = bm.GetBucketNoForManualMode(ScaleNo, VNum);
                    if (dtBucketInfo.Rows.Count != 1)
                    {
                        string message = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(message);
                        return;
                    }

                    //PLC上的区域号
                    AreaNo = short.Parse(dtBucketInfo.Rows[0]["AreaNo"].ToString());
                    //PLC上的料桶号
                    BucketNo = short.Parse(dtBucketInfo.Rows[0]["PlcBucketNo"].ToString());

                    // Area 0 is accepted, but bucket numbers must be at least 1. A column that
                    // fails to parse throws into the catch instead.
                    if (AreaNo < 0 || BucketNo < 1)
                    {
                        string message = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                        MessageBox.Show(message);
                        return;
                    }

                    // The valve number itself is used as a dictionary key next to the
                    // PlcMemoryIndexZK bucket and area keys.
                    dicParam.Add(VNum, true);
                    dicParam.Add((int)PlcMemoryIndexZK.BucketNo, BucketNo);
                    dicParam.Add((int)PlcMemoryIndexZK.AreaNo, AreaNo);

                    if (WriteParam != null)
                        WriteParam(dicParam, (ManualValve)VNum, (ManualModeType)ScaleNo);
                }
            }
            catch (Exception err)
            {
                // Any exception, including parse, reflection or handler errors, is shown to the
                // user and logged rather than propagated.
                MessageBox.Show(err.Message);
                Log.GetIns().WriteErrorLog(err, Log.LogType.系统Error);
            }
        }

        /// <summary>
        /// 其他阀事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Dictionary<int, object> dicParam = new Dictionary<int, object>();

                System.Windows.Controls.Image image = (System.Windows.Controls.Image)sender;
                // Each known Tag sends the negation of the state held in OtherValveNotify, so a
                // click toggles that output; an unrecognized Tag sends nothing.
                switch (image.Tag.ToString())
                {
                    case "AirMachine":
                        //Air On/Off
                        if (WriteParam != null)
                        {
                            // The air machine is keyed by its ManualValve value, while the two
                            // blowdown valves are keyed by PlcMemoryIndexZK values.
                            dicParam.Add((int)ManualValve.AirMachine, !OtherValveNotify.AirMachine);
                            WriteParam(dicParam, ManualValve.AirMachine, (ManualModeType)ScaleNo);
                        }
                        break;
                    case "BlowdownValve":
                        //称量料桶吹塵閥On/Off
                        if (WriteParam != null)
                        {
                            dicParam.Add((int)PlcMemoryIndexZK.BlowdownValve, !OtherValveNotify.BlowdownValve);
                            WriteParam(dicParam, ManualValve.BlowdownValve, (ManualModeType)ScaleNo);
                        }
                        break;
                    case "RelayTankBlowdownValve":
                        //中间料桶吹塵閥On/Off
                        if (WriteParam != null)
                        {
                            dicParam.Add((int)PlcMemoryIndexZK.RelayTankBlowdownValve, !OtherValveNotify.RelayTankBlowdownValve);
                            WriteParam(dicParam, ManualValve.RelayTankBlowdownValve, (ManualModeType)ScaleNo);
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                Log.GetIns().WriteErrorLog(err, Log.LogType.系统Error);
            }
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseManualTemp_Loaded(object sender, RoutedEventArgs e)
        {
            //读取自动称量参数
            ReadValue((ManualModeType)ScaleNo);
        }

        /// <summary>
        /// 页面关闭时，发送ALLOFF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseManualTemp_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading passes a null dictionary with ManualValve.ALLoff, so this request carries
            // no per-key values, only the ALLoff valve and the scale.
            if (WriteParam != null)
                WriteParam(null, ManualValve.ALLoff, (ManualModeType)ScaleNo);
        }
    }
}
