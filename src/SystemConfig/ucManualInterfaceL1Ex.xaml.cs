/*
 * Drives a manual-mode panel for one scale: it subscribes to a device group of valve flags, shows
 * their live state, and writes open or close commands back to the device. The full constructor
 * stores the server, channel, settings and scale number and binds the images to flag notifiers.
 * InitLoad then maps the scale number to a group name, copies the group's item metadata, creates
 * the subscription and loads bucket numbers from the machine channel table. Device changes arrive
 * in ISubGroupManualP_DataChanged, which updates the notifiers; clicks read those same notifiers
 * to work out the inverted state and send it through WriteState or WriteIntakeValveStatus. Opening
 * an intake valve is refused while another one is open, OffButtonStatus writes "0" to every Byte-0
 * item, and Closed removes a group when the control unloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DriverServiceEx;
using ReceiveEvent = DriverServiceEx.ReceiveEvent;
using DriverServiceEx.Device;
using Common;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using AutoScale.Model;
using AutoScale.Model.AWS;
using AutoScale.BLL.AWS;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucManualInterfaceL1Ex.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualInterfaceL1Ex :UserControl
    {
        /// <summary>
        /// Supplies MachineID, which InitLoad uses once to load the machine's channel rows through
        /// B_TanksConfig.
        /// </summary>
        Common.SystemManage.SystemClass.SystemSetting systemSetting;

        /// <summary>
        /// 服务
        /// </summary>
        private ISubServer ISubServer;
        /// <summary>
        /// 设备通道
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;

        /// <summary>
        /// 监视订阅组
        /// </summary>
        private ISubGroup ISubGroupManualP;
        /// <summary>
        /// Metadata copies of the manual-mode group items built by bindList. The list is refilled
        /// only when the named group is found in the channel, and Value is never set there.
        /// </summary>
        private List<Melvirix.AutoWeighingSystem.Business.SystemConfig.SystemConfig> listManualP = new List<Melvirix.AutoWeighingSystem.Business.SystemConfig.SystemConfig>();
        /// <summary>
        /// Live weight source, set as the DataContext of ScaleValue and middleScaleValue in
        /// InitLoad.
        /// </summary>
        private ScaleRealTimeNotify RealTimeValue;

        /// <summary>
        /// Scale selector compared as text, both when choosing DeviceGroupName and against each
        /// row's ChannelType in ShowBucektMS.
        /// </summary>
        private string ScaleNo = string.Empty;
        /// <summary>
        /// Stays empty until InitLoad maps ScaleNo. Any ScaleNo other than "1", "2" or "3" leaves
        /// it empty, and that empty name is what InitLoad then looks up, binds and subscribes.
        /// </summary>
        private string DeviceGroupName = string.Empty;
        B_MainForm bm = new B_MainForm();
        /// <summary>
        /// One object holding the per-bucket notifiers. ShowBucektMS fills PLCBucketNo and AreaNo,
        /// DataChanged fills Value, and the intake click handler reads all three back. Both intake
        /// grids use this same instance.
        /// </summary>
        BucketFlagStateNotify BucketFlagState = new BucketFlagStateNotify();
        /// <summary>
        /// These three notifiers mirror the valves on client handles 15, 14 and 16 in that order.
        /// Each is the DataContext of one image and is inverted by
        /// imgOtherValve_MouseLeftButtonDown.
        /// </summary>
        FlagStateNotify RelayTankBlowdownValveFlagStateNotify = new FlagStateNotify();
        FlagStateNotify BlowdownValveFlagStateNotify = new FlagStateNotify();
        FlagStateNotify AirBlowingValveForLiquidFlagStateNotify = new FlagStateNotify();

        /// <summary>
        /// Data access used only to load the machine channel table in InitLoad.
        /// </summary>
        B_TanksConfig btc = new B_TanksConfig();
        /// <summary>
        /// Parameterless constructor. It sets no server, channel or subscription, so
        /// ISubGroupManualP stays null and OffButtonStatus returns at once.
        /// </summary>
        public ucManualInterfaceL1Ex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runtime constructor. The fields are stored and the data contexts set before InitLoad,
        /// because InitLoad reads ISubServer, IDeviceChannel, systemSetting and ScaleNo and fills
        /// BucketFlagState, which the grids already show.
        /// </summary>
        public ucManualInterfaceL1Ex(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, Common.SystemManage.SystemClass.SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, string scaleNo)
        {
            InitializeComponent();

            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            this.ScaleNo = scaleNo;
            this.RealTimeValue = RealTimeValue;
            this.imgBlowdownRelayTank.DataContext = this.RelayTankBlowdownValveFlagStateNotify;
            this.imgBlowdownWeighingTank.DataContext = this.BlowdownValveFlagStateNotify;
            this.imgAirBlowingValveForLiquid.DataContext = this.AirBlowingValveForLiquidFlagStateNotify;
            this.gdIntakeValve1.DataContext = this.BucketFlagState;
            this.gdIntakeValve2.DataContext = this.BucketFlagState;
            InitLoad();

        }

        /// <summary>
        /// 页面加载，启动组监视
        /// </summary>
        private void InitLoad()
        {
            // Any exception here is only logged. A failure can therefore leave the control on
            // screen without a live subscription or without bucket numbers.
            try
            {

                ScaleValue.DataContext = RealTimeValue;
                middleScaleValue.DataContext = RealTimeValue;

                #region 数据绑定
                // Example: ScaleNo "2" selects "AS_ManualMode".
                switch (ScaleNo)
                {
                    case "1":
                        DeviceGroupName = "MS_ManualMode";
                        break;
                    case "2":
                        DeviceGroupName = "AS_ManualMode";
                        break;
                    case "3":
                        DeviceGroupName = "LS_ManualMode";
                        break;
                }
                //INIT 实时数据
                if (ISubServer.ExistGroup(DeviceGroupName))
                {
                    //先把之前的组数据合并清空
                    if (ISubServer.RemoveGroup(DeviceGroupName))
                    {
                        // The stale group is removed first, then its item metadata is copied and a
                        // new subscription is created. If RemoveGroup returns false, nothing is
                        // recreated and ISubGroupManualP stays null.
                        bindList(IDeviceChannel, DeviceGroupName);
                        ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                        // The handler is attached only after CreateGroup returns, so every change
                        // callback for this group is routed to ISubGroupManualP_DataChanged.
                        ISubGroupManualP.DataChanged += new ReceiveEvent.DataChangedEventHandler(ISubGroupManualP_DataChanged);

                    }
                }
                else
                {
                    // No existing group, so the same three steps run without a removal first.
                    bindList(IDeviceChannel, DeviceGroupName);
                    ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                    ISubGroupManualP.DataChanged += new ReceiveEvent.DataChangedEventHandler(ISubGroupManualP_DataChanged);

                }
                #endregion 数据绑定
                // Returns channel rows for the whole machine; ShowBucektMS keeps only the rows
                // that belong to this scale.
                System.Data.DataSet ds = btc.GetMachineChannels(systemSetting.MachineID);
                ShowBucektMS(ds);


            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }
        }
        /// <summary>
        /// Reads only the first table and keeps rows whose ChannelType text equals ScaleNo, mapping
        /// ChannelNo 1 to 12 onto the bucket notifiers; other ChannelNo values are skipped.
        /// Example: on scale "1", a row with ChannelType "1", ChannelNo "3", PLCBucketNo "7" and
        /// AreaNo "2" sets bucket 03 to PLCBucketNo 7 and AreaNo 2.
        /// </summary>
        private void ShowBucektMS(System.Data.DataSet ds)
        {
            try
            {
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["ChannelType"].ToString() == ScaleNo)
                        {
                            // int.Parse throws on empty or non-numeric text. The catch below then
                            // logs the error and the remaining rows are not processed, while
                            // buckets filled earlier keep their values.
                            switch (int.Parse(ds.Tables[0].Rows[i]["ChannelNo"].ToString()))
                            {
                                case 1:
                                    BucketFlagState.BucketNO_01FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_01FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 2:
                                    BucketFlagState.BucketNO_02FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_02FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 3:
                                    BucketFlagState.BucketNO_03FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_03FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 4:
                                    BucketFlagState.BucketNO_04FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_04FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 5:
                                    BucketFlagState.BucketNO_05FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_05FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 6:
                                    BucketFlagState.BucketNO_06FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_06FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 7:
                                    BucketFlagState.BucketNO_07FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_07FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 8:
                                    BucketFlagState.BucketNO_08FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_08FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 9:
                                    BucketFlagState.BucketNO_09FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_09FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 10:
                                    BucketFlagState.BucketNO_10FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_10FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 11:
                                    BucketFlagState.BucketNO_11FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_11FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                                case 12:
                                    BucketFlagState.BucketNO_12FlagStateNotify.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                    BucketFlagState.BucketNO_12FlagStateNotify.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                    break;
                            }

                        }
                    }
                }


            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }
        }
        /// <summary>
        /// Subscription callback. Client handles 1 to 8 update the bucket intake flags and 14 to 16
        /// update the three other valves. All other handles are ignored, including 17 and 18, which
        /// the intake clicks write, and a null array is skipped.
        /// </summary>
        private void ISubGroupManualP_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                #region 数据状态绑定
                if (ItemValues != null)
                {
                    foreach (Item Item in ItemValues)
                    {
                        switch (Item.ClientHandle)
                        {
                            case 1:
                                // This Value is what the intake click handler inverts to choose
                                // between open and close, so it must track the device state.
                                BucketFlagState.BucketNO_01FlagStateNotify.Value = Item.BooleanValue;
                                break;
                            case 2:
                                BucketFlagState.BucketNO_02FlagStateNotify.Value = Item.BooleanValue;

                                break;
                            case 3:
                                BucketFlagState.BucketNO_03FlagStateNotify.Value = Item.BooleanValue;

                                break;
                            case 4:
                                BucketFlagState.BucketNO_04FlagStateNotify.Value = Item.BooleanValue;

                                break;
                            case 5:
                                BucketFlagState.BucketNO_05FlagStateNotify.Value = Item.BooleanValue;

                                break;
                            case 6:
                                BucketFlagState.BucketNO_06FlagStateNotify.Value = Item.BooleanValue;

                                break;
                            case 7:
                                BucketFlagState.BucketNO_07FlagStateNotify.Value = Item.BooleanValue;

                                break;
                            case 8:
                                BucketFlagState.BucketNO_08FlagStateNotify.Value = Item.BooleanValue;

                                break;
                            case 14:
                                this.BlowdownValveFlagStateNotify.Value = Item.BooleanValue;
                                break;
                            case 15:
                                this.RelayTankBlowdownValveFlagStateNotify.Value = Item.BooleanValue;
                                break;

                            case 16:
                                this.AirBlowingValveForLiquidFlagStateNotify.Value = Item.BooleanValue;
                                break;

                         
                        }
                    }

                }
                #endregion
            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);

            }
        }



        /// <summary>
        /// 实时数据绑定
        /// </summary>
        /// <param name="lsc"></param>
        private void bindUI(List<Melvirix.AutoWeighingSystem.Business.SystemConfig.SystemConfig> lsc)
        {
            try
            {
            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }
        }

        /// <summary>
        /// Finds the first entry whose ItemName equals the image Tag and sets ManualButton4 with n
        /// = 1 when its Value is true, otherwise ManualButton3 with n = 0. n stays 0 when no entry
        /// matches. The cast requires Value to be a boxed bool.
        /// </summary>
        private void BindReadValue(List<Melvirix.AutoWeighingSystem.Business.SystemConfig.SystemConfig> lsc, Image img, ref int n)
        {
            try
            {
                n = 0;
                foreach (Melvirix.AutoWeighingSystem.Business.SystemConfig.SystemConfig ss in lsc)
                {
                    if (ss.ItemName == img.Tag.ToString())
                    {
                        if ((bool)ss.Value)
                        {
                            img.Source = new BitmapImage(new Uri("/Melvirix.AutoWeighingSystem;component/Images/ManualButton4.png", UriKind.RelativeOrAbsolute));
                            n = 1;
                        }
                        else
                        {
                            img.Source = new BitmapImage(new Uri("/Melvirix.AutoWeighingSystem;component/Images/ManualButton3.png", UriKind.RelativeOrAbsolute));
                            n = 0;
                        }
                        break;
                    }
                }
            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }
        }
        #region 方法

        /// <summary>
        /// Looks up the device group named ListName in the channel and copies each item's name,
        /// handles, decimal digits, type and Byte into listManualP, with ShowMassage set to the
        /// item name. Returns without clearing the list when no group matches.
        /// </summary>
        private void bindList(Channel<Group<Item>> channel, string ListName)
        {
            try
            {
                var group = channel.ListItems.Where(n => n.Name == ListName).FirstOrDefault();
                if (group == null)
                    return;
                listManualP.Clear();
                var list = group.ListItems;
                Melvirix.AutoWeighingSystem.Business.SystemConfig.SystemConfig s = null;
                foreach (var item in list)
                {
                    s = new Melvirix.AutoWeighingSystem.Business.SystemConfig.SystemConfig();
                    s.ItemName = item.Name;
                    s.ClientHandle = item.ClientHandle;
                    s.ServerHandle = item.ServerHandle;
                    s.ShowMassage = item.Name;
                    s.DecimalDigit = item.DecimalDigit;
                    s.Type = item.Type;
                    s.Byte = item.Byte;
                    listManualP.Add(s);
                }
            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }
        }



        /// <summary>
        /// 吸气阀打开监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The Tag of the clicked image is the client handle of that bucket's flag, "1" to
                // "8".
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                int tagNo = int.Parse(tag);
                bool flagBl = false;
                var dicValue = new Dictionary<int, object>();
                // Example: clicking tag "3" while bucket 3 reads false gives flagBl true and the
                // dictionary {3: true, 18: AreaNo of bucket 3, 17: PLCBucketNo of bucket 3}. A tag
                // outside 1 to 8 leaves the dictionary empty and flagBl false, so WriteState
                // writes nothing.
                switch (tagNo)
                {
                    case 1:
                        flagBl = !this.BucketFlagState.BucketNO_01FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_01FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_01FlagStateNotify.PLCBucketNo);
                        break;
                    case 2:
                        flagBl = !this.BucketFlagState.BucketNO_02FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_02FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_02FlagStateNotify.PLCBucketNo);
                        break;
                    case 3:
                        flagBl = !this.BucketFlagState.BucketNO_03FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_03FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_03FlagStateNotify.PLCBucketNo);
                        break;
                    case 4:
                        flagBl = !this.BucketFlagState.BucketNO_04FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_04FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_04FlagStateNotify.PLCBucketNo);
                        break;
                    case 5:
                        flagBl = !this.BucketFlagState.BucketNO_05FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_05FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_05FlagStateNotify.PLCBucketNo);
                        break;
                    case 6:
                        flagBl = !this.BucketFlagState.BucketNO_06FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_06FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_06FlagStateNotify.PLCBucketNo);
                        break;
                    case 7:
                        flagBl = !this.BucketFlagState.BucketNO_07FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_07FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_07FlagStateNotify.PLCBucketNo);
                        break;
                    case 8:
                        flagBl = !this.BucketFlagState.BucketNO_08FlagStateNotify.Value;
                        dicValue.Add(tagNo, flagBl);
                        dicValue.Add(18, this.BucketFlagState.BucketNO_08FlagStateNotify.AreaNo);
                        dicValue.Add(17, this.BucketFlagState.BucketNO_08FlagStateNotify.PLCBucketNo);
                        break;
                }
                // Only an opening request is checked; a closing request goes straight to
                // WriteState.
                if (flagBl == true)
                {
                    System.Type bucketNotifyType = this.BucketFlagState.GetType();
                    System.Reflection.PropertyInfo[] pis = bucketNotifyType.GetProperties();
                    // Counts open buckets by reflecting over every public property of
                    // BucketFlagState, each of which must be a BucketNotify or the cast throws
                    // into the catch below. The clicked bucket reads false at this point, so any
                    // count above zero means a different valve is open, which keeps at most one
                    // intake valve open.
                    int openCount = pis.Where(c => ((BucketNotify)(c.GetValue(this.BucketFlagState, null))).Value == true).Count();
                    if (openCount > 0)
                    {
                        #region 多语言改造
                        // Takes the text of application resource "A591" when it exists, otherwise
                        // the built-in text.
                        string str = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的吸风阀" : Application.Current.FindResource("A591").ToString();
                        #endregion
                        MessageBox.Show(str);
                        return;
                    }
                }
                WriteState(dicValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.UI);
            }

        }


        /// <summary>
        /// Scans the subscribed group's items and keeps those whose ClientHandle is a dictionary
        /// key, giving each one that key's value. The items follow the group's list order, not the
        /// dictionary order, and nothing is written when no handle matches.
        /// </summary>
        private void WriteState(Dictionary<int, object> dicValue)
        {
            try
            {
                List<Item> IL = new List<Item>();
                Item I;
                // Needs ISubGroupManualP to have been created by InitLoad; when it is null, the
                // exception is only logged.
                foreach (var s in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    foreach (int key in dicValue.Keys)
                    {
                        if (key == s.ClientHandle)
                        {
                            I = new Item();
                            I.ClientHandle = s.ClientHandle;
                            I.Byte = s.Byte;
                            I.DecimalDigit = s.DecimalDigit;
                            I.Value = dicValue[key];
                            IL.Add(I);
                            break;
                        }
                    }
                }
                if (IL.Count > 0)
                {
                    ISubGroupManualP.AsyncWrite(IL.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
                }
            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }

        }
        /// <summary>
        /// 操作PLC关闭或打开
        /// </summary>
        private void WriteIntakeValveStatus(int i, bool b)
        {
            try
            {
                // Writes the single value b to the first group item whose ClientHandle equals i.
                // When no item matches, AsyncWrite is still called, with an empty array.
                List<Item> IL = new List<Item>();
                Item I;
                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems)
                {

                    if (item.ClientHandle == i)
                    {
                        I = new Item();
                        I.ClientHandle = item.ClientHandle;
                        I.DecimalDigit = item.DecimalDigit;
                        I.Byte = item.Byte;
                        I.Value = b;
                        IL.Add(I);
                        break;
                    }

                }
                ISubGroupManualP.AsyncWrite(IL.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);

            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);

            }
        }

        /// <summary>
        /// 其他阀门打开监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                int tagNo = int.Parse(tag);
                bool flagBl = false;
                // Tags 14, 15 and 16 invert the current state of the matching valve. Any other tag
                // keeps flagBl false, so false is written to that handle. Unlike the intake
                // valves, there is no check for other open valves.
                switch (tagNo)
                {
                    case 14:
                        flagBl = !this.BlowdownValveFlagStateNotify.Value;
                        break;
                    case 15:
                        flagBl = !this.RelayTankBlowdownValveFlagStateNotify.Value;
                        break;
                    case 16:
                        flagBl = !this.AirBlowingValveForLiquidFlagStateNotify.Value;
                        break;
                }
                WriteIntakeValveStatus(tagNo, flagBl);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }
        }

        /// <summary>
        /// 复位按钮状态
        /// </summary>
        public void OffButtonStatus()
        {
            try
            {

                // There is nothing to reset when the subscription was never created, as with the
                // parameterless constructor.
                if (ISubGroupManualP == null)
                    return;
                List<Item> IL = new List<Item>();
                Item I;
                // Only items with Byte 0 are reset, each written the string "0" rather than a
                // bool. Items with any other Byte value are left unchanged.
                foreach (Item n in ISubGroupManualP.DeviceGroup.ListItems.Where(n => n.Byte == 0))
                {
                    I = new Item();
                    I.ClientHandle = n.ClientHandle;
                    I.DecimalDigit = n.DecimalDigit;
                    I.Byte = n.Byte;
                    I.Value = "0";
                    IL.Add(I);
                }
                ISubGroupManualP.AsyncWrite(IL.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.UI);
            }
        }
        #endregion
        /// <summary>
        /// 页面卸载，停止组监视
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading the control ends monitoring through Closed.
            Closed();
        }



        /// <summary>
        /// 关闭监视
        /// </summary>
        public void Closed()
        {
            try
            {
                // Builds the name from the channel name, "_" and DeviceGroupName, for example
                // "Ch_MS_ManualMode" for channel "Ch" on scale "1", and removes that group only if
                // it exists.
                if (ISubServer.ExistGroup(IDeviceChannel.Name + "_" + DeviceGroupName))
                {
                    ISubServer.RemoveGroup(IDeviceChannel.Name + "_" + DeviceGroupName);
                }
            }
            catch (Exception er)
            {
                global::Common.Log.GetIns().WriteErrorLog(er, global::Common.Log.LogType.UI);
            }
        }
    }
}
