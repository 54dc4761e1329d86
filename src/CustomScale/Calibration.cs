/*
 * Drives calibration and zeroing commands on one device group named "CheckScale" and reports its
 * readings back. WriteParam pulses a command by writing 1 to the item whose client handle equals
 * the chosen CalibrationEnum value, and tags the request with the group's TransactionID plus that
 * value. When such a tagged write completes, a countdown starts. When it expires, it calls
 * WriteParam with ALLOff, which writes zeros under the bare TransactionID, and only that write's
 * completion raises WriteParamComplete. ReadParam reads the group, and the read handler turns each
 * item into a bool or a scaled decimal keyed by client handle.
 */
using DriverServiceEx;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using System;
using System.Collections.Generic;
using System.Linq;





namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 校准及进行操作状态
    /// </summary>
    public class Calibration
    {
        private ISubServer ISubServer = null;
        private Channel<Group<Item>> IDeviceChannel = null;
        private SystemSetting systemSetting = null;
        /// <summary>
        /// The one group that every read and write here goes through. It stays null if CreateGroup
        /// throws in InitLoadCheckValue, after which each public call throws inside its try and
        /// only logs.
        /// </summary>
        private ISubGroup ISubGroupCheckValue = null;
        public Calibration(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting)
        {
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            InitLoadCheckValue();
            DountdownReset = new Dountdown(3);
            // Wires countdown expiry to the automatic reset; without this handler nothing in this
            // class would write the pulsed command items back to 0.
            DountdownReset.TimeElapsedComplete += new DriverServiceEx.ReceiveEvent.DountdownEventArgs(DountdownReset_TimeElapsedComplete);
        }

        /// <summary>
        /// Counts down from 3 in whatever unit Dountdown uses. It is started by
        /// ISubGroupCheckValue_AsyncWriteComplete for each command write, and its expiry triggers
        /// the ALLOff reset.
        /// </summary>
        private DriverServiceEx.Dountdown DountdownReset;

        /// <summary>
        /// The reset write issued here carries the plain TransactionID, so its completion is routed
        /// to WriteParamComplete instead of restarting the countdown, which ends the cycle.
        /// </summary>
        private void DountdownReset_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                // The ALLOff case never reads CalibrateValue, so the 0 passed here has no effect.
                WriteParam(0, CalibrationEnum.ALLOff);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }
        /// <summary>
        /// 写参数
        /// </summary>
        /// <param name="CalibrateValue">标定值</param>
        /// <param name="CSetting">操作对应项</param>
        public void WriteParam(Int16 CalibrateValue, CalibrationEnum CSetting)
        {
            try
            {
                Dictionary<int, object> dicValue = new Dictionary<int, object>();
                // Each case builds a fresh item list from the group's item definitions and writes
                // only those items; a CSetting not listed below writes nothing and returns
                // silently.
                switch (CSetting)
                {
                    #region 取零取总、清零
                    // The H-, D- and L-prefixed zero-reading, calibration-reading and zero-setting
                    // commands share one path: only the command item itself is written, set to 1.
                    case CalibrationEnum.HReadZeroValue:
                    case CalibrationEnum.HReadCalibrationValue:
                    case CalibrationEnum.HZeroSetting:
                    case CalibrationEnum.DReadZeroValue:
                    case CalibrationEnum.DReadCalibrationValue:
                    case CalibrationEnum.DZeroSetting:
                    case CalibrationEnum.LReadZeroValue:
                    case CalibrationEnum.LReadCalibrationValue:
                    case CalibrationEnum.LZeroSetting:
                        ISubGroupCheckValue.ResetDeviceGroupValue();
                        List<Item> ListWrite = new List<Item>();
                        foreach (Item item in ISubGroupCheckValue.DeviceGroup.ListItems)
                        {
                            // The enum value is used directly as the item's client handle, so enum
                            // numbering and the group's item handles must agree.
                            if (item.ClientHandle == (int)CSetting)
                            {
                                ListWrite.Add(new Item() { ClientHandle = item.ClientHandle, Value = 1 });
                                // Stops at the first match; if no item has this handle, ListWrite
                                // stays empty and an empty array is written.
                                break;
                            }
                        }
                        // Example: with TransactionID 100 and a setting whose numeric value is 5,
                        // the request is tagged 105; any tag other than the bare TransactionID
                        // makes the write-complete handler start the reset countdown.
                        ISubGroupCheckValue.AsyncWrite(ListWrite.ToArray(), ISubGroupCheckValue.DeviceGroup.TransactionID + (int)CSetting);
                        break;
                    #endregion
                    #region 标定设置
                    // Each calibrate case writes two kinds of item together: the command item set
                    // to 1 and a fixed value item set to CalibrateValue (client handle 1 for H, 4
                    // for D, 7 for L). There is no break here, so every item matching either
                    // handle is included.
                    case CalibrationEnum.HCalibrate:
                        ISubGroupCheckValue.ResetDeviceGroupValue();
                        List<Item> ListWrite_HCalibrate = new List<Item>();
                        foreach (Item item in ISubGroupCheckValue.DeviceGroup.ListItems)
                        {
                            if (item.ClientHandle == (int)CSetting)
                            {
                                ListWrite_HCalibrate.Add(new Item() { ClientHandle = item.ClientHandle, Value = 1 });
                            }
                            else if (item.ClientHandle == 1)
                            {
                                ListWrite_HCalibrate.Add(new Item() { ClientHandle = item.ClientHandle, Value = CalibrateValue });
                            }
                        }
                        ISubGroupCheckValue.AsyncWrite(ListWrite_HCalibrate.ToArray(), ISubGroupCheckValue.DeviceGroup.TransactionID + (int)CSetting);
                        break;
                    case CalibrationEnum.DCalibrate:
                        ISubGroupCheckValue.ResetDeviceGroupValue();
                        List<Item> ListWrite_DCalibrate = new List<Item>();
                        foreach (Item item in ISubGroupCheckValue.DeviceGroup.ListItems)
                        {
                            if (item.ClientHandle == (int)CSetting)
                            {
                                ListWrite_DCalibrate.Add(new Item() { ClientHandle = item.ClientHandle, Value = 1 });
                            }
                            else if (item.ClientHandle == 4)
                            {
                                ListWrite_DCalibrate.Add(new Item() { ClientHandle = item.ClientHandle, Value = CalibrateValue });
                            }
                        }
                        ISubGroupCheckValue.AsyncWrite(ListWrite_DCalibrate.ToArray(), ISubGroupCheckValue.DeviceGroup.TransactionID + (int)CSetting);
                        break;
                    case CalibrationEnum.LCalibrate:
                        ISubGroupCheckValue.ResetDeviceGroupValue();
                        List<Item> ListWrite_LCalibrate = new List<Item>();
                        foreach (Item item in ISubGroupCheckValue.DeviceGroup.ListItems)
                        {
                            if (item.ClientHandle == (int)CSetting)
                            {
                                ListWrite_LCalibrate.Add(new Item() { ClientHandle = item.ClientHandle, Value = 1 });
                            }
                            else if (item.ClientHandle == 7)
                            {
                                ListWrite_LCalibrate.Add(new Item() { ClientHandle = item.ClientHandle, Value = CalibrateValue });
                            }
                        }
                        ISubGroupCheckValue.AsyncWrite(ListWrite_LCalibrate.ToArray(), ISubGroupCheckValue.DeviceGroup.TransactionID + (int)CSetting);
                        break;
                    #endregion
                    #region 全部复位
                    // Writes 0 to every item with client handle 13 or above; items below 13,
                    // including the calibrate value handles 1, 4 and 7, are not written.
                    case CalibrationEnum.ALLOff:
                        ISubGroupCheckValue.ResetDeviceGroupValue();
                        List<Item> ListWrite_ALLOff = new List<Item>();
                        foreach (Item item in ISubGroupCheckValue.DeviceGroup.ListItems)
                        {
                            if (item.ClientHandle >= 13)
                            {
                                ListWrite_ALLOff.Add(new Item() { ClientHandle = item.ClientHandle, Value = 0 });
                            }
                        }
                        // Tagged with the bare TransactionID, which the write-complete handler
                        // treats as the end of a command cycle.
                        ISubGroupCheckValue.AsyncWrite(ListWrite_ALLOff.ToArray(), ISubGroupCheckValue.DeviceGroup.TransactionID);
                        break;
                        #endregion
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }
        /// <summary>
        /// 读参数
        /// </summary>
        public void ReadParam()
        {
            try
            {
                // Nothing is returned here; results arrive asynchronously in
                // ISubGroupCheckValue_AsyncReadComplete.
                ISubGroupCheckValue.AsyncRead(null, ISubGroupCheckValue.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitLoadCheckValue()
        {
            try
            {
                // Both completion handlers are attached once here; if CreateGroup throws, neither
                // is attached and the group stays null.
                ISubGroupCheckValue = ISubServer.CreateGroup(IDeviceChannel, "CheckScale");
                ISubGroupCheckValue.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupCheckValue_AsyncWriteComplete);
                ISubGroupCheckValue.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupCheckValue_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        private void ISubGroupCheckValue_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // With no subscriber, the read result is dropped without being parsed.
                if (ItemValues != null && ReadParamComplete != null)
                {
                    Dictionary<int, object> dicValue = new Dictionary<int, object>();
                    foreach (Item item in ItemValues)
                    {
                        // Byte selects the conversion: 0 gives a bool, 1 gives a scaled decimal,
                        // and items with any other Byte value are left out of the dictionary.
                        if (item.Byte == 0)
                        {
                            dicValue.Add(item.ClientHandle, item.BooleanValue);
                        }
                        else if (item.Byte == 1)
                        {
                            // Divides the raw value by 10 to the power of DecimalDigit, then goes
                            // through a string to get a decimal. For example, DecimalValue 12345
                            // with DecimalDigit 2 gives 123.45. Math.Pow returns a double, so the
                            // quotient is a double before the string round trip.
                            decimal d = decimal.Parse((item.DecimalValue / Math.Pow(10, item.DecimalDigit)).ToString());
                            // A repeated client handle makes Add throw, which is caught and
                            // logged, and the event is not raised for that read.
                            dicValue.Add(item.ClientHandle, d);
                        }
                    }
                    ReadParamComplete(dicValue);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Sorts completions by their tag: the bare TransactionID marks the ALLOff reset, and any
        /// other tag marks a command write.
        /// </summary>
        private void ISubGroupCheckValue_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int handel = 0;
                // A handle that does not parse leaves handel at 0.
                int.TryParse(requestHandle.ToString(), out handel);
                if (handel == ISubGroupCheckValue.DeviceGroup.TransactionID)
                {
                    if (WriteParamComplete != null)
                    {
                        // Always reports ALLOff, since in this class only the ALLOff write uses
                        // the bare TransactionID. Subscribers learn that a command-and-reset cycle
                        // finished, not which command was sent.
                        WriteParamComplete(CalibrationEnum.ALLOff);
                    }
                }
                else {
                    // Started for each command write completion, so the ALLOff reset follows each
                    // command once the countdown runs out.
                    DountdownReset.Start();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Keys are client handles; values are bool for items with Byte 0 and decimal for items
        /// with Byte 1.
        /// </summary>
        public delegate void ReadParamCompleteHandler(Dictionary<int, object> dicValue);
        public event ReadParamCompleteHandler ReadParamComplete;

        public delegate void WriteParamCompleteHandler(CalibrationEnum CSetting);
        public event WriteParamCompleteHandler WriteParamComplete;


    }
}
