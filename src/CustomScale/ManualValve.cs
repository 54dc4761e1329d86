/*
 * Drives the manual valve controls of four scale types through device groups that a sub-server
 * creates on a shared channel. The constructor builds one group per type and subscribes to its
 * completion events. WriteParam and ReadParam pick the group by ManualModeType, build the item
 * list and start an asynchronous write or read. The completion handlers turn the driver's reply
 * into the WriteParamComplete and ReadParamComplete events. A write's request handle carries
 * TransactionID plus the valve value, and the write handler subtracts TransactionID again to
 * report which valve command finished.
 */
using System;
using System.Collections.Generic;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// One instance owns four device groups, and its completion events report results for all of
    /// them, each tagged with the ManualModeType it belongs to.
    /// </summary>
    public class ManualValve
    {
        #region ManualValve

        /// <summary>
        /// Gets a map from item ClientHandle to that item's BooleanValue, holding only items whose
        /// Byte is 0, plus the scale type the read belonged to.
        /// </summary>
        public delegate void ReadParamCompleteHandler(Dictionary<int, object> dicValue, ManualModeType ScaleType);

        /// <summary>
        /// Gets the valve command recovered from the write's request handle and the scale type of
        /// the group that finished the write.
        /// </summary>
        public delegate void WriteParamCompleteHandler(SystemEnum.ManualValve ManualValve, ManualModeType ScaleType);

        /// <summary>
        /// Raised from the four read-completion handlers, and only if a subscriber is attached when
        /// the reply arrives; exceptions thrown by a subscriber are caught and logged there.
        /// </summary>
        public event ReadParamCompleteHandler ReadParamComplete;

        /// <summary>
        /// Raised from the four write-completion handlers under the same rules as
        /// ReadParamComplete.
        /// </summary>
        public event WriteParamCompleteHandler WriteParamComplete;

        /// <summary>
        /// The sub-server that creates every device group in the constructor.
        /// </summary>
        private ISubServer ISubServer;

        /// <summary>
        /// The channel that all four groups are created on.
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;

        private SystemSetting systemSetting;

        /// <summary>
        /// All four groups are created here, in this order. If one creation throws, only that
        /// group's field stays null; the others are still set up. Later calls for that scale type
        /// then fail when they dereference the null group.
        /// </summary>
        public ManualValve(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting)
        {
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            InitLoadMS_ManualMode();
            InitLoadHMS_ManualMode();
            InitLoadAS_ManualMode();
            InitLoadLS_ManualMode();
        }

        #endregion

        #region 写入手动阀操作参数

        /// <summary>
        /// 写入手动阀操作参数
        /// </summary>
        /// <param name="dicValue"></param>
        /// <param name="ManualValve"></param>
        /// <param name="ScaleType"></param>
        public void WriteParam(Dictionary<int, object> dicValue, SystemEnum.ManualValve ManualValve, ManualModeType ScaleType)
        {
            // Each case repeats the same steps on its own group: reset, build the item list, then
            // AsyncWrite.
            switch (ScaleType)
            {
                case ManualModeType.MS:
                    {
                        //--先清除缓存 
                        ISubGroupMS_ManualMode.ResetDeviceGroupValue();
                        //执行协议写入.操作前清理上一次的缓存
                        List<DriverServiceEx.Device.Item> listItemWrite = new List<DriverServiceEx.Device.Item>();
                        // Walks the group's configured items, so only ClientHandles defined in the
                        // group can be written; dictionary keys that match no item are ignored.
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupMS_ManualMode.DeviceGroup.ListItems)
                        {
                            // ALLoff writes 0 to every item in the group and ignores dicValue,
                            // which may then even be null. Any other valve needs a non-null
                            // dicValue, or reading its Keys throws, and nothing here catches that.
                            if (ManualValve == SystemEnum.ManualValve.ALLoff)
                            {
                                listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = 0 });
                            }
                            else
                            {
                                //--控件数字 对应 读写ID
                                foreach (var key in dicValue.Keys)
                                {
                                    // The dictionary keys are the ClientHandles of the items to
                                    // write; an item with no matching key is left out of the
                                    // write.
                                    if (item.ClientHandle == key)
                                    {
                                        listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = dicValue[key] });
                                        // Dictionary keys are unique, so at most one key can
                                        // match; the break just ends the inner scan early.
                                        break;
                                    }
                                }
                            }
                        }
                        // The request handle encodes the valve command. For example, TransactionID
                        // 100 and a valve whose value is 3 give 103, and the write handler
                        // subtracts 100 to report valve 3. If nothing matched, the write still
                        // starts, with an empty array.
                        this.ISubGroupMS_ManualMode.AsyncWrite(listItemWrite.ToArray(), this.ISubGroupMS_ManualMode.DeviceGroup.TransactionID + (int)ManualValve);
                    }
                    break;
                case ManualModeType.HMS:
                    {
                        //--先清除缓存 
                        ISubGroupHMS_ManualMode.ResetDeviceGroupValue();
                        //执行协议写入.操作前清理上一次的缓存
                        List<DriverServiceEx.Device.Item> listItemWrite = new List<DriverServiceEx.Device.Item>();
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupHMS_ManualMode.DeviceGroup.ListItems)
                        {
                            if (ManualValve == SystemEnum.ManualValve.ALLoff)
                            {
                                listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = 0 });
                            }
                            else
                            {
                                //--控件数字 对应 读写ID
                                foreach (var key in dicValue.Keys)
                                {
                                    if (item.ClientHandle == key)
                                    {
                                        listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = dicValue[key] });
                                        break;
                                    }
                                }
                            }
                        }
                        // Same handle encoding as the MS case, offset from the HMS group's own
                        // TransactionID.
                        this.ISubGroupHMS_ManualMode.AsyncWrite(listItemWrite.ToArray(), this.ISubGroupHMS_ManualMode.DeviceGroup.TransactionID + (int)ManualValve);
                    }
                    break;
                // The DS scale type uses the AS group, and that group's handlers report their
                // results as ManualModeType.DS.
                case ManualModeType.DS:
                    {
                        //--先清除缓存 
                        ISubGroupAS_ManualMode.ResetDeviceGroupValue();
                        //执行协议写入.操作前清理上一次的缓存
                        List<DriverServiceEx.Device.Item> listItemWrite = new List<DriverServiceEx.Device.Item>();
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupAS_ManualMode.DeviceGroup.ListItems)
                        {
                            if (ManualValve == SystemEnum.ManualValve.ALLoff)
                            {
                                listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = 0 });
                            }
                            else
                            {
                                //--控件数字 对应 读写ID
                                foreach (var key in dicValue.Keys)
                                {
                                    if (item.ClientHandle == key)
                                    {
                                        listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = dicValue[key] });
                                        break;
                                    }
                                }
                            }
                        }
                        // The handle is offset from the AS group's TransactionID, and that is the
                        // value the AS write handler subtracts.
                        this.ISubGroupAS_ManualMode.AsyncWrite(listItemWrite.ToArray(), this.ISubGroupAS_ManualMode.DeviceGroup.TransactionID + (int)ManualValve);
                    }
                    break;
                case ManualModeType.LS:
                    {
                        //--先清除缓存 
                        ISubGroupLS_ManualMode.ResetDeviceGroupValue();
                        //执行协议写入.操作前清理上一次的缓存
                        List<DriverServiceEx.Device.Item> listItemWrite = new List<DriverServiceEx.Device.Item>();
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupLS_ManualMode.DeviceGroup.ListItems)
                        {
                            if (ManualValve == SystemEnum.ManualValve.ALLoff)
                            {
                                listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = 0 });
                            }
                            else
                            {
                                //--控件数字 对应 读写ID
                                foreach (var key in dicValue.Keys)
                                {
                                    if (item.ClientHandle == key)
                                    {
                                        listItemWrite.Add(new DriverServiceEx.Device.Item() { ClientHandle = item.ClientHandle, Value = dicValue[key] });
                                        break;
                                    }
                                }
                            }
                        }
                        // Same handle encoding, offset from the LS group's TransactionID.
                        this.ISubGroupLS_ManualMode.AsyncWrite(listItemWrite.ToArray(), this.ISubGroupLS_ManualMode.DeviceGroup.TransactionID + (int)ManualValve);
                    }
                    break;
                // Any other ManualModeType writes nothing and raises no event.
                default:
                    break;
            }
        }

        #endregion

        #region 读取手动阀操作参数

        /// <summary>
        /// 读取手动阀操作参数
        /// </summary>
        /// <param name="ScaleType"></param>
        public void ReadParam(SystemEnum.ManualModeType ScaleType)
        {
            // Picks the group in the same way as WriteParam, with DS again going to the AS group.
            switch (ScaleType)
            {
                case ManualModeType.MS:
                    {
                        List<DriverServiceEx.Device.Item> listItemRead = new List<DriverServiceEx.Device.Item>();
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupMS_ManualMode.DeviceGroup.ListItems)
                        {
                            // Only items whose Byte is 0 are requested, and the read handlers keep
                            // the same filter when they build their result.
                            if (item.Byte == 0)
                            {
                                // Copies the item's addressing and type fields but no Value, so
                                // the request describes what to read without carrying old data.
                                listItemRead.Add(new DriverServiceEx.Device.Item()
                                {
                                    ClientHandle = item.ClientHandle,
                                    Byte = item.Byte,
                                    DecimalDigit = item.DecimalDigit,
                                    Path = item.Path,
                                    ItemByte = item.ItemByte,
                                    ItemType = item.ItemType,
                                    Name = item.Name
                                });
                            }
                        }
                        // The read uses the bare TransactionID as its handle; the read handlers
                        // never look at the handle.
                        ISubGroupMS_ManualMode.AsyncRead(listItemRead.ToArray(), ISubGroupMS_ManualMode.DeviceGroup.TransactionID);
                    }
                    break;
                case ManualModeType.HMS:
                    {
                        List<DriverServiceEx.Device.Item> listItemRead = new List<DriverServiceEx.Device.Item>();
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupHMS_ManualMode.DeviceGroup.ListItems)
                        {
                            if (item.Byte == 0)
                            {
                                listItemRead.Add(new DriverServiceEx.Device.Item()
                                {
                                    ClientHandle = item.ClientHandle,
                                    Byte = item.Byte,
                                    DecimalDigit = item.DecimalDigit,
                                    Path = item.Path,
                                    ItemByte = item.ItemByte,
                                    ItemType = item.ItemType,
                                    Name = item.Name
                                });
                            }
                        }
                        ISubGroupHMS_ManualMode.AsyncRead(listItemRead.ToArray(), ISubGroupHMS_ManualMode.DeviceGroup.TransactionID);
                    }
                    break;
                // DS reads come from the AS group, matching the write mapping.
                case ManualModeType.DS:
                    {
                        List<DriverServiceEx.Device.Item> listItemRead = new List<DriverServiceEx.Device.Item>();
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupAS_ManualMode.DeviceGroup.ListItems)
                        {
                            if (item.Byte == 0)
                            {
                                listItemRead.Add(new DriverServiceEx.Device.Item()
                                {
                                    ClientHandle = item.ClientHandle,
                                    Byte = item.Byte,
                                    DecimalDigit = item.DecimalDigit,
                                    Path = item.Path,
                                    ItemByte = item.ItemByte,
                                    ItemType = item.ItemType,
                                    Name = item.Name
                                });
                            }
                        }
                        ISubGroupAS_ManualMode.AsyncRead(listItemRead.ToArray(), ISubGroupAS_ManualMode.DeviceGroup.TransactionID);
                    }
                    break;
                case ManualModeType.LS:
                    {
                        List<DriverServiceEx.Device.Item> listItemRead = new List<DriverServiceEx.Device.Item>();
                        foreach (DriverServiceEx.Device.Item item in this.ISubGroupLS_ManualMode.DeviceGroup.ListItems)
                        {
                            if (item.Byte == 0)
                            {
                                listItemRead.Add(new DriverServiceEx.Device.Item()
                                {
                                    ClientHandle = item.ClientHandle,
                                    Byte = item.Byte,
                                    DecimalDigit = item.DecimalDigit,
                                    Path = item.Path,
                                    ItemByte = item.ItemByte,
                                    ItemType = item.ItemType,
                                    Name = item.Name
                                });
                            }
                        }
                        ISubGroupLS_ManualMode.AsyncRead(listItemRead.ToArray(), ISubGroupLS_ManualMode.DeviceGroup.TransactionID);
                    }
                    break;
                // Any other scale type starts no read, so ReadParamComplete is not raised.
                default:
                    break;
            }
        }

        #endregion

        #region MS_ManualMode

        /// <summary>
        /// Null until InitLoadMS_ManualMode succeeds. It is used by WriteParam and ReadParam for
        /// ManualModeType.MS and by its own handlers.
        /// </summary>
        ISubGroup ISubGroupMS_ManualMode;

        //InitLoad-初始化
        private void InitLoadMS_ManualMode()
        {
            try
            {
                // Creates the group from the channel's configuration entry named "MS_ManualMode";
                // its ListItems define which ClientHandles can be read or written.
                ISubGroupMS_ManualMode = this.ISubServer.CreateGroup(this.IDeviceChannel, "MS_ManualMode");
                // Both handlers are attached right after creation, before any read or write can be
                // started on this group.
                this.ISubGroupMS_ManualMode.AsyncWriteComplete += ISubGroupMS_ManualMode_AsyncWriteComplete;
                this.ISubGroupMS_ManualMode.AsyncReadComplete += ISubGroupMS_ManualMode_AsyncReadComplete;
            }
            catch (Exception ex)
            {
                // The failure is only logged, so the constructor still completes and the field
                // stays null.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 读取（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupMS_ManualMode_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null reply raises no event.
                if (ItemValues != null)
                {
                    // With no subscriber, the reply is dropped without building the dictionary.
                    if (ReadParamComplete != null)
                    {
                        Dictionary<int, object> dicvalues = new Dictionary<int, object>();
                        foreach (Item item in ItemValues)
                        {
                            if (item.Byte == 0)
                            {
                                // A ClientHandle that repeats in the reply makes Add throw. The
                                // catch below then logs the error and the event is not raised for
                                // this reply.
                                dicvalues.Add(item.ClientHandle, item.BooleanValue);
                            }
                        }
                        // Raised even when no item passed the Byte filter, in which case the
                        // dictionary is empty.
                        ReadParamComplete.Invoke(dicvalues, ManualModeType.MS);
                    }
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 写入（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupMS_ManualMode_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int requestHandleValue = 0;
                // If the handle does not parse as an int, requestHandleValue stays 0 and the
                // reported valve becomes the negative of TransactionID. A null handle throws here
                // instead, which is logged, and no event is raised.
                int.TryParse(requestHandle.ToString(), out requestHandleValue);

                if (WriteParamComplete != null)
                {
                    // Reverses the offset added in WriteParam. For example, handle 103 minus
                    // TransactionID 100 gives valve value 3. The result is cast without a range
                    // check, so the value is passed on even if the enum does not define it.
                    WriteParamComplete.Invoke((SystemEnum.ManualValve)(requestHandleValue - ISubGroupMS_ManualMode.DeviceGroup.TransactionID), ManualModeType.MS);
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        #endregion MS_ManualMode

        #region HMS_ManualMode

        /// <summary>
        /// The group for ManualModeType.HMS, set up by InitLoadHMS_ManualMode.
        /// </summary>
        ISubGroup ISubGroupHMS_ManualMode;

        //InitLoad-初始化
        private void InitLoadHMS_ManualMode()
        {
            try
            {
                // The HMS group is created from the configuration entry named
                // "MS_HelixManualMode", not from a name beginning with "HMS".
                ISubGroupHMS_ManualMode = this.ISubServer.CreateGroup(this.IDeviceChannel, "MS_HelixManualMode");
                this.ISubGroupHMS_ManualMode.AsyncWriteComplete += ISubGroupHMS_ManualMode_AsyncWriteComplete;
                this.ISubGroupHMS_ManualMode.AsyncReadComplete += ISubGroupHMS_ManualMode_AsyncReadComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 读取（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupHMS_ManualMode_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    if (ReadParamComplete != null)
                    {
                        Dictionary<int, object> dicvalues = new Dictionary<int, object>();
                        foreach (Item item in ItemValues)
                        {
                            if (item.Byte == 0)
                            {
                                // Same Byte filter and duplicate-handle behaviour as the MS read
                                // handler.
                                dicvalues.Add(item.ClientHandle, item.BooleanValue);
                            }
                        }
                        // Tagged HMS, so subscribers can tell this reply from replies of the other
                        // three groups.
                        ReadParamComplete.Invoke(dicvalues, ManualModeType.HMS);
                    }
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 写入（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupHMS_ManualMode_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int requestHandleValue = 0;
                // The handle is parsed as in the MS write handler: an unparsable handle leaves 0,
                // and a null handle throws into the catch.
                int.TryParse(requestHandle.ToString(), out requestHandleValue);

                if (WriteParamComplete != null)
                {
                    // Subtracts the HMS group's TransactionID, the same value WriteParam added for
                    // HMS writes.
                    WriteParamComplete.Invoke((SystemEnum.ManualValve)(requestHandleValue - ISubGroupHMS_ManualMode.DeviceGroup.TransactionID), ManualModeType.HMS);
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        #endregion HMS_ManualMode

        #region AS_ManualMode

        /// <summary>
        /// The group behind ManualModeType.DS, despite the AS name.
        /// </summary>
        ISubGroup ISubGroupAS_ManualMode;

        //InitLoad-初始化
        private void InitLoadAS_ManualMode()
        {
            try
            {
                // Created from the configuration entry named "AS_ManualMode".
                ISubGroupAS_ManualMode = this.ISubServer.CreateGroup(this.IDeviceChannel, "AS_ManualMode");
                this.ISubGroupAS_ManualMode.AsyncWriteComplete += ISubGroupAS_ManualMode_AsyncWriteComplete;
                this.ISubGroupAS_ManualMode.AsyncReadComplete += ISubGroupAS_ManualMode_AsyncReadComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 读取（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupAS_ManualMode_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    if (ReadParamComplete != null)
                    {
                        Dictionary<int, object> dicvalues = new Dictionary<int, object>();
                        foreach (Item item in ItemValues)
                        {
                            if (item.Byte == 0)
                            {
                                // Same Byte filter and duplicate-handle behaviour as the MS read
                                // handler.
                                dicvalues.Add(item.ClientHandle, item.BooleanValue);
                            }
                        }
                        // The result is tagged DS, not AS, which matches the type callers pass to
                        // ReadParam.
                        ReadParamComplete.Invoke(dicvalues, ManualModeType.DS);
                    }
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 写入（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupAS_ManualMode_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int requestHandleValue = 0;
                // The handle is parsed as in the MS write handler.
                int.TryParse(requestHandle.ToString(), out requestHandleValue);

                if (WriteParamComplete != null)
                {
                    // Subtracts the AS group's TransactionID and reports the result as DS.
                    WriteParamComplete.Invoke((SystemEnum.ManualValve)(requestHandleValue - ISubGroupAS_ManualMode.DeviceGroup.TransactionID), ManualModeType.DS);
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        #endregion AS_ManualMode

        #region LS_ManualMode

        /// <summary>
        /// The group for ManualModeType.LS, set up by InitLoadLS_ManualMode.
        /// </summary>
        ISubGroup ISubGroupLS_ManualMode;

        //InitLoad-初始化
        private void InitLoadLS_ManualMode()
        {
            try
            {
                // Created from the configuration entry named "LS_ManualMode".
                ISubGroupLS_ManualMode = this.ISubServer.CreateGroup(this.IDeviceChannel, "LS_ManualMode");
                this.ISubGroupLS_ManualMode.AsyncWriteComplete += ISubGroupLS_ManualMode_AsyncWriteComplete;
                this.ISubGroupLS_ManualMode.AsyncReadComplete += ISubGroupLS_ManualMode_AsyncReadComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 读取（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupLS_ManualMode_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    if (ReadParamComplete != null)
                    {
                        Dictionary<int, object> dicvalues = new Dictionary<int, object>();
                        foreach (Item item in ItemValues)
                        {
                            if (item.Byte == 0)
                            {
                                // Same Byte filter and duplicate-handle behaviour as the MS read
                                // handler.
                                dicvalues.Add(item.ClientHandle, item.BooleanValue);
                            }
                        }
                        // Tagged LS for subscribers.
                        ReadParamComplete.Invoke(dicvalues, ManualModeType.LS);
                    }
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        /// <summary>
        /// 写入（回复消息）
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupLS_ManualMode_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                int requestHandleValue = 0;
                // The handle is parsed as in the MS write handler.
                int.TryParse(requestHandle.ToString(), out requestHandleValue);

                if (WriteParamComplete != null)
                {
                    // Subtracts the LS group's TransactionID to recover the valve command sent by
                    // WriteParam.
                    WriteParamComplete.Invoke((SystemEnum.ManualValve)(requestHandleValue - ISubGroupLS_ManualMode.DeviceGroup.TransactionID), ManualModeType.LS);
                }
            }
            catch (Exception err)
            {
                Log.GetIns().WriteErrorLog(err, Log.LogType.Scale);
            }
        }

        #endregion LS_ManualMode
    }
}
