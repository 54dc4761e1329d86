/*
 * Keeps one signal light written to its on or off value through the driver service. Construction
 * copies the settings of the channel's "PCLightsSignal" group, and each item whose client handle
 * equals the light's enum number, into a new group registered with the sub-server.
 * LightsSignalWrite writes 1 or 0 to every item on a background task and starts a 90-count
 * countdown. When the write completes, the countdown stops. A failed result or an elapsed
 * countdown calls LightsSignalWrite again, so writing repeats until a completion reports every
 * item's ResultID as true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{
    /// <summary>
    /// 灯号管理类
    /// </summary>
    public class LightsSignalEx
    {
        private DriverServiceEx.ISubServer ISubServer = null;
        private DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> IDeviceChannel = null;
        /// <summary>
        /// Started before each write and stopped on completion; if it elapses first, its handler
        /// issues another write.
        /// </summary>
        private DriverServiceEx.Dountdown DountdownlightEnum;
        private DriverServiceEx.ISubGroup ISubGroupLightsSignal = null;
        private DriverServiceEx.Device.Group<DriverServiceEx.Device.Item> OPCGroupLightsSignal = null;
        private LightsSignalEnum lightEnum;
        /// <summary>
        /// Each log call gets a new list, built from the task and from both event handlers.
        /// </summary>
        private ArrayList arrLog = null;
        //默认为灯号关
        private bool value = false;
 
        /// <summary>
        /// Builds and registers the group right away, so the channel must already list its
        /// "PCLightsSignal" group and the sub-server must accept CreateGroup.
        /// </summary>
        public LightsSignalEx(DriverServiceEx.ISubServer ISubServer, DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> IDeviceChannel, LightsSignalEnum lightEnum, bool value)
        {
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.lightEnum = lightEnum;
            this.value = value;
            InitLoadLightsSignal();
        }

        /// <summary>
        /// 初始化灯号
        /// </summary>
        public void InitLoadLightsSignal()
        {
            try
            {
                // With no group of that name this is null, the next line throws and the catch only
                // logs it, leaving the group and countdown null so every later write fails inside
                // its own catch.
                var LightsSignalGroup = IDeviceChannel.ListItems.Where(n => n.Name == "PCLightsSignal").FirstOrDefault();

                OPCGroupLightsSignal = new DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>();
                // Adding the light and the value keeps the on and off instances of one light in
                // separately named groups, e.g. "PCLightsSignal" + light name + "True".
                OPCGroupLightsSignal.Name = LightsSignalGroup.Name + lightEnum.ToString() + value.ToString();
                OPCGroupLightsSignal.ListItems = new List<DriverServiceEx.Device.Item>();
                OPCGroupLightsSignal.IsSubscribed = LightsSignalGroup.IsSubscribed;
                OPCGroupLightsSignal.Write = LightsSignalGroup.Write;
                // Offsets the base ID per light, e.g. base 100 and light number 3 give 5103. Off
                // writes add another 2000, giving 7103.
                OPCGroupLightsSignal.TransactionID = LightsSignalGroup.TransactionID + 5000 + (int)lightEnum;
                OPCGroupLightsSignal.DataChange = LightsSignalGroup.DataChange;
                OPCGroupLightsSignal.Read = LightsSignalGroup.Read;
                OPCGroupLightsSignal.UpdateRate = LightsSignalGroup.UpdateRate;

                DriverServiceEx.Device.Item item_;
                foreach (var item in LightsSignalGroup.ListItems)
                {
                    // Only items whose client handle matches the light's number are copied, so the
                    // group holds just this light's outputs.
                    if (((int)lightEnum) == item.ClientHandle)
                    {
                        item_ = new DriverServiceEx.Device.Item();
                        item_.Byte = item.Byte;
                        item_.ClientHandle = item.ClientHandle;
                        item_.DecimalDigit = item.DecimalDigit;
                        item_.Path = item.Path;
                        item_.Name = item.Name;
                        // Zeroed in the copy rather than reusing the source item's server handle.
                        item_.ServerHandle = 0;
                        item_.Type = item.Type;
                        OPCGroupLightsSignal.ListItems.Add(item_);
                    }
                }

                ISubGroupLightsSignal = ISubServer.CreateGroup(OPCGroupLightsSignal);
                // Handler is attached after CreateGroup, on the returned sub-group.
                ISubGroupLightsSignal.AsyncWriteComplete += ISubGroupLightsSignal_AsyncWriteComplete;

                // One countdown per instance is reused for every write.
                DountdownlightEnum = new DriverServiceEx.Dountdown(90);
                DountdownlightEnum.TimeElapsedComplete += DountdownlightEnum_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.OPCOperate);
            }
        }

        /// <summary>
        /// 灯号写入
        /// </summary>
        public void LightsSignalWrite()
        {
            try
            {
                // Runs on its own task so the caller returns at once. The outer catch only covers
                // creating and starting the task.
                Task ta = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入灯号值{0},{1}", lightEnum, value));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.LightsSignal, "PCLightsSignal");

                        // true maps to 1 and false to 0 on every item of the registered group.
                        ISubGroupLightsSignal.DeviceGroup.ListItems.ForEach(v => v.Value = value ? 1 : 0);

                        // Started before AsyncWrite so the timeout also covers a request that
                        // never gets a completion.
                        DountdownlightEnum.Start();
                        // The request handle is the group's TransactionID when on and
                        // TransactionID + 2000 when off.
                        ISubGroupLightsSignal.AsyncWrite(ISubGroupLightsSignal.DeviceGroup.ListItems.ToArray(), value ? OPCGroupLightsSignal.TransactionID : OPCGroupLightsSignal.TransactionID + 2000);

                        arrLog = new ArrayList();
                        // Logged once the request is issued; success or failure is only known in
                        // the completion handler.
                        arrLog.Add(string.Format("PC 写入灯号值{0},{1}结束", lightEnum, value));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.LightsSignal, "PCLightsSignal");
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.OPCOperate);
                    }

                });

                ta.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.OPCOperate);
            }
        }

        /// <summary>
        /// 写入组异步完成事件
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupLightsSignal_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopped first so a completion that arrives before the timeout prevents a timeout
                // retry.
                DountdownlightEnum.Stop();
                // Success needs a non-null array with no false ResultID. An empty array therefore
                // counts as success.
                if (ItemValues != null && ItemValues.Where(b => !b.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PC 写入灯号值成功");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.LightsSignal, "PCLightsSignal");
                }
                else
                {
                    // Any failed item causes a full rewrite of all items, which restarts the
                    // countdown and repeats with no limit.
                    arrLog = new ArrayList();
                    arrLog.Add("PC 写入灯号值失败,重新写入");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.LightsSignal, "PCLightsSignal");
                    //如果写入值失败则再次写入直到写入成功为止
                    LightsSignalWrite();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.OPCOperate);
            }
        }

        /// <summary>
        /// 写入值时间倒计时
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownlightEnum_TimeElapsedComplete(object[] ActionEventArgs)
        {
            // Each elapse starts a new write, which restarts the countdown, so retries continue
            // every period until a completion arrives.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 写入灯号值失败,写入超时,重新写入");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.LightsSignal, "PCLightsSignal");
                //如果写入值失败则再次写入直到写入成功为止
                LightsSignalWrite();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.OPCOperate);
            }
        }
    }
}
