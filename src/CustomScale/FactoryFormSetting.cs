/*
 * Reads and writes three device groups of factory parameters, chosen by FactorySettingEnum.
 * FactorySetting maps to "IOConfig_Factory", MixerSetting to "IOConfig_BanburyFactory" and
 * HighMixerSetting to "IOConfig_HighLowMixerFactory". WriteParam copies caller values onto the
 * matching items by client handle and sends the group's full item list, while ReadParam starts an
 * asynchronous read. Each group has its own read and write completion handlers, which report
 * through two shared events and pass the setting type so that one subscriber can tell the groups
 * apart. Every public call and handler catches its own exceptions and only logs them.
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
    /// 工厂参数设定
    /// </summary>
    public class FactoryFormSetting
    {
        private ISubServer ISubServer = null;
        private Channel<Group<Item>> IDeviceChannel = null;
        private SystemSetting systemSetting = null;
        /// <summary>
        /// Group named IOConfig_Factory, used by the FactorySetting cases; its handlers report
        /// FactorySetting.
        /// </summary>
        private ISubGroup ISubGroupIOConfig_Factory = null;
        /// <summary>
        /// Group named IOConfig_BanburyFactory, used by the MixerSetting cases; its handlers report
        /// MixerSetting.
        /// </summary>
        private ISubGroup ISubGroupIOConfig_BanburyFactory = null;
        /// <summary>
        /// Group named IOConfig_HighLowMixerFactory, used by the HighMixerSetting cases; its
        /// handlers report HighMixerSetting.
        /// </summary>
        private ISubGroup ISubGroupIOConfig_HighLowMixerFactory = null;

        /// <summary>
        /// Creates the groups up front. If a CreateGroup throws, that group stays null and
        /// its reads and writes fail only into the log.
        /// </summary>
        public FactoryFormSetting(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting)
        {
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            // Each init method has its own try/catch, so failing to create one group does not stop
            // the later ones from being created.
            InitLoadIOConfig_Factory();
            InitLoadIOConfig_BanburyFactory();
            InitLoadIOConfig_HighLowMixerFactory();
        }



        /// <summary>
        /// 写参数
        /// </summary>
        /// <param name="dicValue">设定值</param>
        /// <param name="FSetting">工厂参数设定类型</param>
        public void WriteParam(Dictionary<int, object> dicValue, FactorySettingEnum FSetting)
        {
            try
            {
                // A FactorySettingEnum value outside the three cases writes nothing and raises no
                // event.
                switch (FSetting)
                {
                    case FactorySettingEnum.FactorySetting:
                        // Runs before the caller's values are assigned, so it cannot overwrite
                        // them.
                        ISubGroupIOConfig_Factory.ResetDeviceGroupValue();
                        // Each key is matched against item client handles with a linear scan, so
                        // the cost grows with keys times items. A key with no matching item is
                        // ignored, and an empty dictionary assigns nothing. A null dictionary
                        // throws inside the try and is only logged.
                        foreach (int k in dicValue.Keys)
                        {
                            foreach (Item item in ISubGroupIOConfig_Factory.DeviceGroup.ListItems)
                            {
                                if (k == item.ClientHandle)
                                {
                                    item.Value = dicValue[k];
                                    // Stops at the first item with this handle; any later item
                                    // sharing the handle keeps its current Value.
                                    break;
                                }
                            }
                        }
                        // Sends the whole item list, not just the items named in dicValue, so
                        // items the caller left out are written with whatever Value they hold at
                        // this point. For example, a dictionary {3: true} on a group of ten items
                        // still sends ten items, and only item 3's Value comes from the caller.
                        ISubGroupIOConfig_Factory.AsyncWrite(ISubGroupIOConfig_Factory.DeviceGroup.ListItems.ToArray(), ISubGroupIOConfig_Factory.DeviceGroup.TransactionID);
                        break;
                    // Same steps as FactorySetting, applied to the group named
                    // IOConfig_BanburyFactory.
                    case FactorySettingEnum.MixerSetting:
                        ISubGroupIOConfig_BanburyFactory.ResetDeviceGroupValue();
                        foreach (int k in dicValue.Keys)
                        {
                            foreach (Item item in ISubGroupIOConfig_BanburyFactory.DeviceGroup.ListItems)
                            {
                                if (k == item.ClientHandle)
                                {
                                    item.Value = dicValue[k];
                                    break;
                                }
                            }
                        }
                        ISubGroupIOConfig_BanburyFactory.AsyncWrite(ISubGroupIOConfig_BanburyFactory.DeviceGroup.ListItems.ToArray(), ISubGroupIOConfig_BanburyFactory.DeviceGroup.TransactionID);
                        break;
                    case FactorySettingEnum.HighMixerSetting:
                        // Same steps as FactorySetting, applied to the high/low mixer group.
                        ISubGroupIOConfig_HighLowMixerFactory.ResetDeviceGroupValue();
                        foreach (int k in dicValue.Keys)
                        {
                            foreach (Item item in ISubGroupIOConfig_HighLowMixerFactory.DeviceGroup.ListItems)
                            {
                                if (k == item.ClientHandle)
                                {
                                    item.Value = dicValue[k];
                                    break;
                                }
                            }
                        }
                        ISubGroupIOConfig_HighLowMixerFactory.AsyncWrite(ISubGroupIOConfig_HighLowMixerFactory.DeviceGroup.ListItems.ToArray(), ISubGroupIOConfig_HighLowMixerFactory.DeviceGroup.TransactionID);
                        break;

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
        /// <param name="FSetting">工厂参数设定类型</param>
        public void ReadParam(FactorySettingEnum FSetting)
        {
            try
            {
                switch (FSetting)
                {
                    case FactorySettingEnum.FactorySetting:
                        // The result arrives later in ISubGroupIOConfig_Factory_AsyncReadComplete,
                        // which reports it as FactorySetting; if this group is null, the call
                        // throws inside the try and is only logged.
                        ISubGroupIOConfig_Factory.AsyncRead(null, ISubGroupIOConfig_Factory.DeviceGroup.TransactionID);
                        break;
                    case FactorySettingEnum.MixerSetting:
                        // The result comes back through
                        // ISubGroupIOConfig_BanburyFactory_AsyncReadComplete as MixerSetting.
                        ISubGroupIOConfig_BanburyFactory.AsyncRead(null, ISubGroupIOConfig_BanburyFactory.DeviceGroup.TransactionID);
                        break;
                    case FactorySettingEnum.HighMixerSetting:
                        // The result comes back through
                        // ISubGroupIOConfig_HighLowMixerFactory_AsyncReadComplete as
                        // HighMixerSetting.
                        ISubGroupIOConfig_HighLowMixerFactory.AsyncRead(null, ISubGroupIOConfig_HighLowMixerFactory.DeviceGroup.TransactionID);
                        break;

                }


            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// 初始化加载 密炼机工厂设定项
        /// </summary>
        private void InitLoadIOConfig_BanburyFactory()
        {
            try
            {
                // Both handlers are attached once here; if CreateGroup throws, neither is
                // attached.
                ISubGroupIOConfig_BanburyFactory = ISubServer.CreateGroup(IDeviceChannel, "IOConfig_BanburyFactory");
                ISubGroupIOConfig_BanburyFactory.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupIOConfig_BanburyFactory_AsyncWriteComplete);
                ISubGroupIOConfig_BanburyFactory.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupIOConfig_BanburyFactory_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Reports MixerSetting whatever requestHandle the read carried.
        /// </summary>
        private void ISubGroupIOConfig_BanburyFactory_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // A null result, or no subscriber, drops the read silently.
                if (ItemValues != null && ReadParamComplete != null)
                {
                    Dictionary<int, object> dicValue = new Dictionary<int, object>();
                    foreach (Item item in ItemValues)
                    {
                        // Every item is reported as its BooleanValue, with no check of its data
                        // type. A repeated client handle makes Add throw, which is logged, and no
                        // event is raised for that read.
                        dicValue.Add(item.ClientHandle, item.BooleanValue);
                    }
                    ReadParamComplete(dicValue, FactorySettingEnum.MixerSetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Raises WriteParamComplete for any write completion on this group and ignores
        /// requestHandle and the returned items, so subscribers learn which group finished but not
        /// which values were accepted.
        /// </summary>
        private void ISubGroupIOConfig_BanburyFactory_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (WriteParamComplete != null)
                {
                    WriteParamComplete(FactorySettingEnum.MixerSetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// 初始化加载 高低速上投机工厂设定项
        /// </summary>
        private void InitLoadIOConfig_HighLowMixerFactory()
        {
            try
            {
                // Same wiring as the IOConfig_BanburyFactory group, applied to the group named
                // IOConfig_HighLowMixerFactory.
                ISubGroupIOConfig_HighLowMixerFactory = ISubServer.CreateGroup(IDeviceChannel, "IOConfig_HighLowMixerFactory");
                ISubGroupIOConfig_HighLowMixerFactory.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupIOConfig_HighLowMixerFactory_AsyncWriteComplete);
                ISubGroupIOConfig_HighLowMixerFactory.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupIOConfig_HighLowMixerFactory_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Same conversion as the Banbury read handler: each item becomes its BooleanValue keyed by
        /// client handle, and the event is raised with HighMixerSetting.
        /// </summary>
        private void ISubGroupIOConfig_HighLowMixerFactory_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ReadParamComplete != null)
                {
                    Dictionary<int, object> dicValue = new Dictionary<int, object>();
                    foreach (Item item in ItemValues)
                    {
                        dicValue.Add(item.ClientHandle, item.BooleanValue);
                    }
                    ReadParamComplete(dicValue, FactorySettingEnum.HighMixerSetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Like the Banbury write handler, it ignores requestHandle and ItemValues and only reports
        /// HighMixerSetting.
        /// </summary>
        private void ISubGroupIOConfig_HighLowMixerFactory_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (WriteParamComplete != null)
                {
                    WriteParamComplete(FactorySettingEnum.HighMixerSetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// 初始化  工厂设定设定项
        /// </summary>
        private void InitLoadIOConfig_Factory()
        {
            try
            {
                // Same pattern as the other two groups; this is the group used for FactorySetting.
                ISubGroupIOConfig_Factory = ISubServer.CreateGroup(IDeviceChannel, "IOConfig_Factory");
                ISubGroupIOConfig_Factory.AsyncWriteComplete += new DriverServiceEx.ReceiveEvent.AsyncWriteCompleteEventHandler(ISubGroupIOConfig_Factory_AsyncWriteComplete);
                ISubGroupIOConfig_Factory.AsyncReadComplete += new DriverServiceEx.ReceiveEvent.AsyncReadCompleteEventHandler(ISubGroupIOConfig_Factory_AsyncReadComplete);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Turns each item into its BooleanValue under its client handle and raises
        /// ReadParamComplete with FactorySetting; it is skipped when ItemValues is null or there is
        /// no subscriber.
        /// </summary>
        private void ISubGroupIOConfig_Factory_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null && ReadParamComplete != null)
                {
                    Dictionary<int, object> dicValue = new Dictionary<int, object>();
                    foreach (Item item in ItemValues)
                    {
                        dicValue.Add(item.ClientHandle, item.BooleanValue);
                    }
                    ReadParamComplete(dicValue, FactorySettingEnum.FactorySetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// Reports FactorySetting for any completed write on this group, whatever its
        /// requestHandle.
        /// </summary>
        private void ISubGroupIOConfig_Factory_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (WriteParamComplete != null)
                {
                    WriteParamComplete(FactorySettingEnum.FactorySetting);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Business);
            }
        }

        /// <summary>
        /// The setting type lets one handler serve every group, since all read handlers raise this
        /// event.
        /// </summary>
        public delegate void ReadParamCompleteHandler(Dictionary<int, object> dicValue, FactorySettingEnum FSetting);
        /// <summary>
        /// For all three groups, the dictionary maps each client handle to that item's
        /// BooleanValue.
        /// </summary>
        public event ReadParamCompleteHandler ReadParamComplete;

        public delegate void WriteParamCompleteHandler(FactorySettingEnum FSetting);
        /// <summary>
        /// Carries only the setting type, so nothing in the event identifies which WriteParam call
        /// on that group has completed.
        /// </summary>
        public event WriteParamCompleteHandler WriteParamComplete;




    }
}
