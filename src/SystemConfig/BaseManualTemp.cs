/*
 * A WPF window base for manual operation of a single scale, built from the system settings, one
 * real-time scale connection and its scale number. ReadValue raises ReadParam so a subscriber can
 * load parameters for a ManualModeType. RefreshValue takes PLC values keyed by valve number and
 * copies them into two bindable holders. Numbered valves go by reflection onto ValveNotify
 * properties named "Valve_NN", and the other valve kinds go by a switch onto OtherValveNotify.
 * Both holders have protected setters, and nothing in this class assigns them, so a derived window
 * must set them before refreshes take effect. Errors in either method are written to the
 * manual-operation log.
 */
using Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class BaseManualTemp : Window
    {
        protected AutoScale.BLL.AWS.B_MainForm bm = new AutoScale.BLL.AWS.B_MainForm();
        /// <summary>
        /// 系统设置参数
        /// </summary>
        protected SystemSetting systemSetting;
        /// <summary>
        /// 磅秤实时值连接
        /// </summary>
        protected ScaleRealTimeNotify RealTimeValue;

        /// <summary>
        /// Target for numbered valve states. When it is null, RefreshValue returns without doing
        /// anything.
        /// </summary>
        protected ValveNotify ValveNotify { set; get; }
        /// <summary>
        /// Target for non-numbered valves; each write to it is skipped while it is null.
        /// </summary>
        protected OtherValveNotify OtherValveNotify { set; get; }

        protected int ScaleNo = 0;

        public BaseManualTemp(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, int ScaleNo)
        {
            this.systemSetting = systemSetting;
            this.RealTimeValue = RealTimeValue;
            this.ScaleNo = ScaleNo;
        }

        public delegate void ReadParamHandler(ManualModeType ScaleType);

        public virtual event ReadParamHandler ReadParam;

        public delegate void WriteParamHandler(Dictionary<int, object> dicValue, ManualValve ManualValve, ManualModeType ScaleType);

        public virtual event WriteParamHandler WriteParam;

        /// <summary>
        /// With no subscriber the call does nothing; a subscriber's exception is logged, not
        /// rethrown.
        /// </summary>
        public void ReadValue(ManualModeType ScaleType)
        {
            try
            {
                if (ReadParam != null)
                {
                    ReadParam(ScaleType);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动操作日志);
            }
        }

        /// <summary>
        /// 刷新阀门值
        /// </summary>
        /// <param name="dicValue">int 阀门编号 object Plc实时值</param>
        public void RefreshValue(Dictionary<int, object> dicValue, ManualModeType ScaleType)
        {
            try
            {
                // This early return also skips the OtherValveNotify entries, even when that holder
                // is set.
                if (ValveNotify == null) return;
                Type t = ValveNotify.GetType();

                // The property list is read once per call and searched for each key, not looked up
                // again per key.
                PropertyInfo[] listInfo =  t.GetProperties();

                PropertyInfo propertyInfo;

                foreach (int itemKey in dicValue.Keys)
                {
                    // Keys up to the Valve_12 enum value are treated as numbered valves; higher
                    // keys fall through to the switch.
                    if (itemKey <= (int)ManualValve.Valve_12)
                    {
                        // The key is padded to two digits, so key 3 becomes "Valve_03". If no
                        // property has that name, propertyInfo is null and SetValue throws. The
                        // catch then logs it, and any keys not yet visited are left unapplied.
                        propertyInfo = listInfo.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}",itemKey));
                        propertyInfo.SetValue(ValveNotify, dicValue[itemKey], null);
                    }
                    else
                    {
                        switch (itemKey)
                        {
                            case (int)ManualValve.AirMachine://空气机
                                // The value is cast to bool, so a value of another type throws and
                                // ends the loop through the catch.
                                if (OtherValveNotify != null) OtherValveNotify.AirMachine = (bool)dicValue[itemKey];
                                break;
                            case (int)ManualValve.BlowdownValve://排水阀
                                if (OtherValveNotify != null) OtherValveNotify.BlowdownValve = (bool)dicValue[itemKey];
                                break;
                            case (int)ManualValve.RelayTankBlowdownValve://接力料槽排污阀
                                if (OtherValveNotify != null) OtherValveNotify.RelayTankBlowdownValve = (bool)dicValue[itemKey];
                                break;
                            case (int)ManualValve.AirBlowingValveForLiquid://液体吹气阀
                                if (OtherValveNotify != null) OtherValveNotify.AirBlowingValveForLiquid = (bool)dicValue[itemKey];
                                break;
                            // Keys 17 to 19 are matched but change nothing; any other unmatched
                            // key is ignored in the same way.
                            case 17://ccS-T旋转料槽 1
                                break;
                            case 18://ccS-T旋转料槽 2
                                break;
                            case 19://ccS-T旋转料槽 3
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动操作日志);
            }
        }
    }
}
