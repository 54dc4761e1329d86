/*
 * Reads and writes the system setting groups of one device channel asynchronously and returns the
 * results through two events. The constructor creates one group per SystemFactorySettingEnum value
 * through InitLoadIOConfig and stores it in dicISubGroupIOConfig, the only state the other methods
 * share. WriteParam and ReadParam look up that group and start a transfer. The group's completion
 * events reach the two private handlers, which tag the result with its setting type and raise
 * WriteParamComplete or ReadParamComplete. A completion that arrives with no subscriber is
 * dropped, so handlers need to be attached before the first call.
 */
using DriverServiceEx;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using System;
using System.Collections.Generic;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 系统参数设定
    /// </summary>
    public class SystemFormSetting
    {
        private ISubServer ISubServer = null;
        private Channel<Group<Item>> IDeviceChannel = null;
        private SystemSetting systemSetting = null;
        /// <summary>
        /// One group per setting type, named "IOConfig_" + the type; DischargeType is
        /// "IOConfig_Discharge".
        /// </summary>
        private Dictionary<SystemFactorySettingEnum, ISubGroup> dicISubGroupIOConfig = new Dictionary<SystemFactorySettingEnum, ISubGroup>();

        /// <summary>
        /// Creates every group up front. A group whose CreateGroup throws is left out, and its
        /// reads and writes fail only into the log.
        /// </summary>
        public SystemFormSetting(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting)
        {
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            // Enum.GetValues yields each declared value, so every setting type has had its group
            // attempted before ReadParam or WriteParam can run.
            foreach (SystemFactorySettingEnum SFSetting in Enum.GetValues(typeof(SystemFactorySettingEnum)))
            {
                InitLoadIOConfig(SFSetting);
            }
        }

        /// <summary>
        /// 写参数
        /// </summary>
        /// <param name="dicValue">设定值</param>
        /// <param name="SFSetting">系统参数设定类型</param>
        public void WriteParam(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting)
        {
            try
            {
                // The indexer throws KeyNotFoundException for a type whose group was not created;
                // the catch below logs it and nothing is written.
                ISubGroup ISubGroupIOConfig = dicISubGroupIOConfig[SFSetting];
                ISubGroupIOConfig.ResetDeviceGroupValue();
                // As in FactoryFormSetting: keys with no matching ClientHandle are ignored, and
                // the whole item list is written; items absent from dicValue go out empty.
                foreach (int k in dicValue.Keys)
                {
                    // For each key, the item list is scanned from the start and the scan stops at
                    // the first item with that ClientHandle; for dicValue {3: true}, only the
                    // first item with handle 3 gets true.
                    foreach (Item item in ISubGroupIOConfig.DeviceGroup.ListItems)
                    {
                        if (k == item.ClientHandle)
                        {
                            item.Value = dicValue[k];
                            break;
                        }
                    }
                }
                // This returns once the write has started; completion comes later through
                // AsyncWriteComplete, which raises WriteParamComplete for this setting type.
                ISubGroupIOConfig.AsyncWrite(ISubGroupIOConfig.DeviceGroup.ListItems.ToArray(), ISubGroupIOConfig.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// 读参数
        /// </summary>
        /// <param name="SFSetting">系统参数设定类型</param>
        public void ReadParam(SystemFactorySettingEnum SFSetting)
        {
            try
            {
                ISubGroup ISubGroupIOConfig = dicISubGroupIOConfig[SFSetting];
                // Nothing is returned here: values arrive later through the group's
                // AsyncReadComplete, which turns them into the ClientHandle-keyed dictionary of
                // ReadParamComplete.
                ISubGroupIOConfig.AsyncRead(null, ISubGroupIOConfig.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// 初始化加载 系统设定项
        /// </summary>
        private void InitLoadIOConfig(SystemFactorySettingEnum SFSetting)
        {
            try
            {
                // Joining an enum to a string uses the value's name, so a value named X gives the
                // group name IOConfig_X.
                string groupName = SFSetting == SystemFactorySettingEnum.DischargeType ? "IOConfig_Discharge" : "IOConfig_" + SFSetting;
                // If CreateGroup throws, no handler is attached and nothing is added, so the
                // dictionary holds only groups with both handlers wired.
                ISubGroup ISubGroupIOConfig = ISubServer.CreateGroup(IDeviceChannel, groupName);
                // Each group's completions are tagged with its own setting type.
                ISubGroupIOConfig.AsyncWriteComplete += (ItemValues, requestHandle) => ISubGroupIOConfig_AsyncWriteComplete(SFSetting);
                // SFSetting is this method's parameter, so the lambdas from each call capture
                // their own setting type, not a shared loop variable.
                ISubGroupIOConfig.AsyncReadComplete += (ItemValues, requestHandle) => ISubGroupIOConfig_AsyncReadComplete(ItemValues, SFSetting);
                dicISubGroupIOConfig.Add(SFSetting, ISubGroupIOConfig);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        private void ISubGroupIOConfig_AsyncReadComplete(Item[] ItemValues, SystemFactorySettingEnum SFSetting)
        {
            try
            {
                // With no subscriber the result is dropped. Every item is read as BooleanValue:
                // the setting groups hold on/off settings only.
                if (ItemValues != null && ReadParamComplete != null)
                {
                    // A duplicate ClientHandle in ItemValues makes Add throw; the catch logs it
                    // and ReadParamComplete is not raised for that read.
                    Dictionary<int, object> dicValue = new Dictionary<int, object>();
                    foreach (Item item in ItemValues)
                    {
                        dicValue.Add(item.ClientHandle, item.BooleanValue);
                    }
                    // The subscriber runs inside this try, so an exception from its handler is
                    // logged here and does not reach the group.
                    ReadParamComplete(dicValue, SFSetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// The written values and the request handle are dropped; subscribers learn only which
        /// setting type finished.
        /// </summary>
        private void ISubGroupIOConfig_AsyncWriteComplete(SystemFactorySettingEnum SFSetting)
        {
            try
            {
                if (WriteParamComplete != null)
                {
                    WriteParamComplete(SFSetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// dicValue is keyed by ClientHandle, the same keys WriteParam matches, so a read result
        /// can be edited and written back.
        /// </summary>
        public delegate void ReadParamCompleteHandler(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting);
        public event ReadParamCompleteHandler ReadParamComplete;

        public delegate void WriteParamCompleteHandler(SystemFactorySettingEnum SFSetting);
        public event WriteParamCompleteHandler WriteParamComplete;
    }
}
