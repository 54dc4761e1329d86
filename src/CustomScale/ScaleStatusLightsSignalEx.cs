#region << 文 件 说 明 >>
/*----------------------------------------------------------------
// 文件名：ScaleStatusLightsSignalEx.cs
// 文件功能描述：指磅秤状态灯灯号
//
// 版本号：V1.0.0
//----------------------------------------------------------------*/
#endregion
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Common;
using DriverServiceEx;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.CustomScale
{

    /// <summary>
    /// 灯号通讯 
    /// </summary>
    public class ScaleStatusLightsSignalEx
    {

        #region 字段
        /// <summary>
        /// Both are supplied by the constructor; the channel must contain a group named
        /// "ScaleStatusLight" for initialisation to succeed.
        /// </summary>
        private ISubServer ISubServer = null;
        private Channel<Group<Item>> IDeviceChannel = null;
        /// <summary>
        /// 灯号监控
        /// </summary>
        private Dountdown DountdownlightEnum = null;
        /// <summary>
        /// 订阅组
        /// </summary>
        private ISubGroup ISubGroupLightsSignal = null;

        /// <summary>
        /// 设备组
        /// </summary>
        private Group<Item> OPCGroupLightsSignal = null;

        /// <summary>
        /// 初始加载完成
        /// </summary>
        private System.Threading.ManualResetEvent initDone = new System.Threading.ManualResetEvent(false);

        #endregion

        #region 属性
        /// <summary>
        /// 磅秤
        /// </summary>
        private Common.SystemManage.SystemEnum.ScaleType scaleType;
        /// <summary>
        /// 灯号值
        /// </summary>
        private Common.SystemManage.SystemEnum.ScaleStatusLight lightEnum;
        /// <summary>
        /// 日志内容
        /// </summary>
        private ArrayList arrLog;
        /// <summary>
        /// 日志文件名
        /// </summary>
        private string LogFileNmae = "PCScaleStatusLightsSignal";
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ISubServer"></param>
        /// <param name="IDeviceChannel"></param>
        /// <param name="scaleType"></param>
        /// <param name="lightEnum"></param>
        public ScaleStatusLightsSignalEx(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, Common.SystemManage.SystemEnum.ScaleType scaleType, Common.SystemManage.SystemEnum.ScaleStatusLight lightEnum)
        {
            // All four values are stored before InitLoadLightsSignal, which reads them on a worker
            // thread; the constructor returns before the group exists, and initDone is what later
            // writes wait on.
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.scaleType = scaleType;
            this.lightEnum = lightEnum;
            InitLoadLightsSignal();
        }

        #region 方法
        /// <summary>
        /// 初始加载OPC
        /// </summary>
        public void InitLoadLightsSignal()
        {
            try
            {
                using (BackgroundWorker bgWorker = new BackgroundWorker())
                {
                    bgWorker.DoWork += (send, args) =>
                    {
                        try
                        {
                            //复制灯号变量
                            Group<Item> deviceGroup = IDeviceChannel.ListItems.Where(n => n.Name == "ScaleStatusLight").FirstOrDefault();

                            // A private group is built per instance from the shared
                            // "ScaleStatusLight" group settings, holding only this scale's items.
                            OPCGroupLightsSignal = new Group<Item>();
                            // The name joins the source group name, scale and light, so each scale
                            // and light pair gets its own group name.
                            OPCGroupLightsSignal.Name = deviceGroup.Name + scaleType.ToString() + lightEnum.ToString();
                            OPCGroupLightsSignal.ListItems = new System.Collections.Generic.List<Item>();
                            OPCGroupLightsSignal.IsSubscribed = deviceGroup.IsSubscribed;
                            OPCGroupLightsSignal.Write = deviceGroup.Write;
                            // Offsets the shared group's ID by 5000 plus the scale's enum value;
                            // e.g. base 10 and a scale value of 2 give 5012, so instances for the
                            // same scale share an ID whatever their light.
                            OPCGroupLightsSignal.TransactionID = deviceGroup.TransactionID + (5000 + (int)scaleType);
                            OPCGroupLightsSignal.DataChange = deviceGroup.DataChange;
                            OPCGroupLightsSignal.Read = deviceGroup.Read;
                            OPCGroupLightsSignal.UpdateRate = deviceGroup.UpdateRate;

                            foreach (Item item in deviceGroup.ListItems)
                            {
                                // Only items whose ClientHandle equals the scale's enum value are
                                // copied.
                                if ((int)scaleType == item.ClientHandle)
                                {
                                    Item OPCitem = new Item();
                                    OPCitem.Byte = item.Byte;
                                    OPCitem.ClientHandle = item.ClientHandle;
                                    OPCitem.DecimalDigit = item.DecimalDigit;
                                    OPCitem.Path = item.Path;
                                    OPCitem.Name = item.Name;
                                    OPCitem.ServerHandle = 0;
                                    OPCitem.Type = item.Type;
                                    // The light value is fixed here from the constructor argument,
                                    // so every write from this instance sends the same value.
                                    OPCitem.Value = (int)lightEnum;
                                    OPCGroupLightsSignal.ListItems.Add(OPCitem);
                                }
                            }

                            ISubGroupLightsSignal = ISubServer.CreateGroup(OPCGroupLightsSignal);

                            //同步写入接收事件
                            ISubGroupLightsSignal.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(ISubGroupLightsSignal_AsyncWriteComplete);

                            //倒计时方法
                            DountdownlightEnum = new Dountdown(90);
                            // Once started by a write, the countdown fires TimeElapsedComplete
                            // unless the write completes and stops it first.
                            DountdownlightEnum.TimeElapsedComplete += new DountdownEventArgs(DountdownlightEnum_TimeElapsedComplete);
                        }
                        catch (Exception ex)
                        {
                            // If no "ScaleStatusLight" group exists, deviceGroup is null, the Name
                            // access throws, and the group, subscription and countdown fields stay
                            // null.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }
                        finally
                        {
                            // Set in finally so waiting writers are released even after a failed
                            // initialisation.
                            initDone.Set();
                        }
                    };
                    bgWorker.RunWorkerCompleted += (send, args) =>
                    {
                        bgWorker.Dispose();
                    };
                    bgWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// 写入灯号 
        /// </summary>
        public void LightsSignalWrite()
        {
            try
            {
                // Runs on a task so the caller is not blocked by the initDone wait or the write.
                Task task = new Task(() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入磅秤{0},灯号值{1}", scaleType, lightEnum));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, LogFileNmae);

                        // Blocks until initialisation has ended; the event stays set, so later
                        // writes pass at once.
                        initDone.WaitOne();
                        // Started before the write so a write that never completes still leads to
                        // a retry through the timeout handler.
                        DountdownlightEnum.Start();
                        ISubGroupLightsSignal.AsyncWrite(ISubGroupLightsSignal.DeviceGroup.ListItems.ToArray(), OPCGroupLightsSignal.TransactionID);

                        // This log line is written once AsyncWrite returns, before the device
                        // reports the write as complete.
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入磅秤{0},灯号值{1}结束", scaleType, lightEnum));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, LogFileNmae);
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 写入值
        /// </summary>
        /// <param name="ItemValues">OPC值</param>
        /// <param name="requestHandle">事务号</param>
        private void ISubGroupLightsSignal_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Stopped first so the timeout cannot fire a second retry for a write that has
                // already answered.
                DountdownlightEnum.Stop();
                // Success needs a non-null array in which every item reports ResultID true; an
                // empty array counts as success.
                if (ItemValues != null && ItemValues.Where(b => !b.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 写入磅秤灯号值成功"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, LogFileNmae);
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("PC 写入磅秤灯号值失败,重新写入"));
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, LogFileNmae);

                    // Retries with the same value and restarts the countdown; there is no retry
                    // limit, so repeated failures keep rewriting.
                    LightsSignalWrite();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }


        /// <summary>
        /// 时间结束
        /// </summary>
        /// <param name="ActionEventArgs">返回参数</param>
        void DountdownlightEnum_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("PC 写入磅秤灯号值失败,写入超时,重新写入"));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Driver, LogFileNmae);
                // A timeout writes the same value again, which restarts the countdown, so a device
                // that never answers is retried without end.
                LightsSignalWrite();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion
    }
}
