/*
 * A WPF window base for manual-operation screens that keeps the system settings and an array of
 * real-time scale connections given to its constructor. Parameter reads are pushed outward:
 * ReadValue raises the ReadParam event so a subscriber can fetch values for the requested
 * ManualModeType. Any exception thrown by that subscriber goes to the manual-operation log and is
 * not rethrown. RefreshValue is a virtual hook whose base body does nothing, so derived windows
 * override it to show PLC values.
 */
using Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class BaseManual : Window
    {
        protected AutoScale.BLL.AWS.B_MainForm bm = new AutoScale.BLL.AWS.B_MainForm();
        /// <summary>
        /// 系统设置参数
        /// </summary>
        protected SystemSetting systemSetting;

        /// <summary>
        /// 磅秤实时值连接
        /// </summary>
        protected ScaleRealTimeNotify[] RealTimeValue;
        /// <summary>
        /// Starts at 0; the constructor here does not set it, so only a derived class changes it.
        /// </summary>
        protected int ScaleNo = 0;

        public BaseManual(SystemSetting systemSetting, ScaleRealTimeNotify[] RealTimeValue)
        {
            this.systemSetting = systemSetting;
            this.RealTimeValue = RealTimeValue;
        }

        public delegate void ReadParamHandler(ManualModeType ScaleType);

        public virtual event ReadParamHandler ReadParam;

        public delegate void WriteParamHandler(Dictionary<int, object> dicValue, ManualValve ManualValve, ManualModeType ScaleType);

        public virtual event WriteParamHandler WriteParam;

        /// <summary>
        /// With no subscriber the call does nothing; a subscriber's exception stops here and is
        /// logged.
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
        /// The base version only wraps an empty block; overrides supply the real refresh.
        /// </summary>
        public virtual void RefreshValue(Dictionary<int, object> dicValue, ManualModeType ScaleType)
        {
            try
            {

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.手动操作日志);
            }
        }
    }
}
