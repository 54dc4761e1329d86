/*
 * Base WPF user control for a manual-mode panel. It passes read requests on to whoever subscribes
 * to ReadParam, and it copies incoming valve states onto the ValveNotify and OtherValveNotify
 * objects. ScaleType marks which manual data area the panel serves, and the handler delegates
 * carry it back as a parameter. Nothing here assigns ValveNotify, so RefreshValue returns without
 * changing anything until some other code sets it. Errors on both the read path and the refresh
 * path are logged and not rethrown, so a bad value or a failing handler does not take down the
 * control.
 */
using AutoScale.BLL.AWS;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class ucBaseManual : UserControl
    {
        /// <summary>
        /// 获取数据的事件
        /// </summary>
        public virtual event ReadParamHandler ReadParam;
        public delegate void ReadParamHandler(ManualModeType ScaleType);
        /// <summary>
        /// 手动数据区域
        /// </summary>
        public ManualModeType ScaleType { get; set; }
        protected SystemSetting systemSetting;
        protected B_MainForm bm = new B_MainForm();
        protected ScaleRealTimeNotify RealTimeValue;
        protected ValveNotify ValveNotify { get; set; }
        protected OtherValveNotify OtherValveNotify { get; set; }

        /// <summary>
        /// 下发数据事件
        /// </summary>
        public virtual event WriteParamHandler WriteParam;
        /// <summary>
        /// Signature for write requests: a map from ManualValve numbers to values, the valve
        /// concerned, and the manual data area they belong to.
        /// </summary>
        public delegate void WriteParamHandler(Dictionary<int, object> dicValue, ManualValve ManualValve, ManualModeType ScaleType);

        /// <summary>
        /// Stores the shared system settings and the real-time notify object. Both valve notify
        /// properties stay null after construction.
        /// </summary>
        public ucBaseManual(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue
            , ManualModeType ScaleType)
        {
            this.systemSetting = systemSetting;
            this.RealTimeValue = RealTimeValue;
            this.ScaleType = ScaleType;
        }
        /// <summary>
        /// Raises ReadParam with the area passed in, not with the ScaleType property. With no
        /// subscribers it does nothing. If a handler throws, the exception is logged and any
        /// handlers after it in the invocation list are not called.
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
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ExceptionMsg);
            }
        }

        /// <summary>
        /// Applies a batch of valve states keyed by ManualValve number. A key up to Valve_12 is
        /// matched by reflection to a property named "Valve_" plus the key padded to two digits, so
        /// key 3 sets Valve_03 and key 11 sets Valve_11. Higher keys go through the switch below to
        /// OtherValveNotify. The method is virtual, so derived panels can replace this mapping.
        /// </summary>
        public virtual void RefreshValue(Dictionary<int, object> dicValue, ManualModeType ScaleType)
        {
            try
            {
                // A null ValveNotify skips the whole batch, including the other-valve keys, which
                // would not have needed it.
                if (ValveNotify == null)
                    return;
                Type type = ValveNotify.GetType();
                PropertyInfo[] propertyInfos = type.GetProperties();
                PropertyInfo pInfo;
                foreach (int itemKey in dicValue.Keys)
                {
                    if (itemKey <= ((int)ManualValve.Valve_12))
                    {
                        pInfo = propertyInfos.FirstOrDefault(x => x.Name == string.Format("Valve_{0:00}", itemKey));
                        // The value is assigned as given, so its runtime type must match the
                        // Valve_ property's type. A mismatch throws, gets logged, and leaves the
                        // remaining keys in the dictionary unapplied.
                        pInfo.SetValue(ValveNotify, dicValue[itemKey], null);
                    }
                    else
                    {
                        switch (itemKey)
                        {
                            case ((int)ManualValve.Air_machine):
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.AirMachine = (bool)dicValue[itemKey];
                                break;
                            case ((int)ManualValve.Blowdowm_valve):
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.BlowdownValve = (bool)dicValue[itemKey];
                                break;
                            case ((int)ManualValve.Relay_tank_blowdown_valve):
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.RelayTankBlowdownValve = (bool)dicValue[itemKey];
                                break;
                            case ((int)ManualValve.Air_blowing_valve_for_liquid):
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.AirBlowingValveForLiquid = (bool)dicValue[itemKey];
                                break;
                            // The P1121 and P1123 keys are accepted but change nothing in this
                            // method.
                            case ((int)ManualValve.P1121):
                                break;
                            case ((int)ManualValve.P1123):
                                break;
                            case (int)ManualValve.Valve1106:
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.ValveToA_P = (bool)dicValue[itemKey];
                                break;
                            case (int)ManualValve.Valve1107:
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.ValveToA_L = (bool)dicValue[itemKey];
                                break;
                            case (int)ManualValve.Valve1108:
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.ValveToB_P = (bool)dicValue[itemKey];
                                break;
                            case (int)ManualValve.Valve1109:
                                if (this.OtherValveNotify != null)
                                    this.OtherValveNotify.ValveToB_L = (bool)dicValue[itemKey];
                                break;
                            // A key above the Valve_12 range with no matching case is ignored
                            // silently.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ExceptionMsg);
            }
        }
    }
}
