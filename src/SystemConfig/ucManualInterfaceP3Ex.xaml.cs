/*
 * Runs a manual-operation panel for one scale: it subscribes to a device group, mirrors its
 * boolean item values onto valve images, and turns image clicks into writes back to the device.
 * InitLoad fills listManualP from the channel's "listManualP" item group, then creates and
 * subscribes the device group. Each DataChanged copies matching values into listManualP, and
 * bindUI repaints the images and refreshes the cached valve flags on the UI thread. The click
 * handlers read those cached flags to decide what to write. Closed, which runs on Unloaded,
 * removes the device group again.
 */
using AutoScale.BLL.AWS;
using AutoScale.Common;
using AutoScale.Model;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucManualInterfaceP3Ex.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualInterfaceP3Ex : UserControl
    {
        Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass.SystemSetting systemSetting;
        ISubServer ISubServer;
        Channel<Group<Item>> IDeviceChannel;
        ISubGroup ISubGroupManualP;
        /// <summary>
        /// Local mirror of the device items, matched to incoming data by ClientHandle and to images
        /// by ItemName against the image Tag.
        /// </summary>
        List<SystemConfig> listManualP = new List<SystemConfig>();
        String ScaleNo = String.Empty;
        string DeviceGroupName = String.Empty;
        /// <summary>
        /// True while at least one intake valve reads open; it gates WriteIntakeValveStatus so only
        /// one intake valve can be opened at a time.
        /// </summary>
        private bool HasWorkingIntakeValve = false;
        private bool AirMachineStatus;
        private bool BlowdownValveStatus;
        private bool ValveToAStatus;
        private bool ValveToBStatus;
        /// <summary>
        /// Indices 0 to 5 come from the children of gdIntakeValve1 and 6 to 11 from the children of
        /// gdIntakeValve2, in child order; a valve number from a tag is 1-based, so valve 7 is
        /// entry 6.
        /// </summary>
        private bool[] IntakeValveStatus = new bool[12];
        private ScaleRealTimeNotify RealTimeValue;

        /// <summary>
        /// Business object used only to look up the area and PLC bucket for an intake pipe.
        /// </summary>
        AutoScale.BLL.AWS.B_MainForm bm = new AutoScale.BLL.AWS.B_MainForm();

        public ucManualInterfaceP3Ex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This overload subscribes to the device, through InitLoad. The parameterless one only
        /// builds the UI, so calling Closed on it throws inside its try and only logs.
        /// </summary>
        public ucManualInterfaceP3Ex(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass.SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, String scaleNo)
        {
            InitializeComponent();
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            this.ScaleNo = scaleNo;
            this.RealTimeValue = RealTimeValue;
            InitLoad();
        }

        private void InitLoad()
        {
            try
            {
                this.ScaleValue.DataContext = RealTimeValue;

                // Scale "1" uses the MS group; any other value, including an empty string, uses
                // the AS group.
                DeviceGroupName = ScaleNo == "1" ? "MS_ManualMode" : "AS_ManualMode";


                // The server-side group is identified as the channel name, an underscore and the
                // group name, e.g. "<channel>_AS_ManualMode"; a leftover group is dropped and
                // rebuilt so only one subscription exists.
                if (ISubServer.ExistGroup(IDeviceChannel.Name + "_" + DeviceGroupName))
                {

                    // If removal returns false, nothing is created and ISubGroupManualP stays
                    // null, so later clicks fail inside their try blocks and only log.
                    if (ISubServer.RemoveGroup(IDeviceChannel.Name + "_" + DeviceGroupName))
                    {
                        // The list is filled before the group is subscribed, so the handler has
                        // entries to match against ClientHandle.
                        bindList(IDeviceChannel, "listManualP");

                        ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                        ISubGroupManualP.DataChanged += new DataChangedEventHandler(ISubGroupManualP_DataChanged);

                    }
                }
                else
                {
                    bindList(IDeviceChannel, "listManualP");

                    ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                    ISubGroupManualP.DataChanged += new DataChangedEventHandler(ISubGroupManualP_DataChanged);


                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }

        /// <summary>
        /// Can be raised off the UI thread; it only updates listManualP and leaves all control
        /// access to bindUI, which marshals to the dispatcher.
        /// </summary>
        void ISubGroupManualP_DataChanged(Item[] ItemValues, Object requestHandle)
        {
            try
            {
                if (ItemValues == null) return;

                foreach (SystemConfig sc in listManualP)
                {

                    foreach (Item i in ItemValues)
                    {
                        // Items with no matching config are ignored; if two items share a handle,
                        // the later one in ItemValues wins.
                        if (sc.ClientHandle == i.ClientHandle)
                        {
                            sc.Value = i.BooleanValue;
                        }
                    }

                }

                // Repaints from the whole list even when nothing matched, so every image reflects
                // the latest known values.
                bindUI(listManualP);
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }
        
        /// <summary>
        /// 绑定UI
        /// </summary>
        /// <param name="lsc"></param>
        private void bindUI(List<SystemConfig> lsc)
        {
            try
            {
                // Image and grid access must happen on the UI thread; Dispatcher.Invoke runs this
                // synchronously, so the flags are updated before the handler returns.
                System.Action action = () =>
                    {
                        int total = 0;
                        for (int i = 0; i < this.gdIntakeValve1.Children.Count; i++)
                        {
                            int SystemConfigValuei = 0;
                            Image img = (Image)this.gdIntakeValve1.Children[i];
                            BindReadValue(lsc, img, ref SystemConfigValuei);
                            // The value is 1 only when the matched item reads true, so each open
                            // valve adds exactly 1 to total.
                            this.IntakeValveStatus[i] = SystemConfigValuei == 1;
                            total += SystemConfigValuei;
                        }
                        for (int i = 0; i < this.gdIntakeValve2.Children.Count; i++)
                        {
                            int SystemConfigValuei = 0;
                            Image img = (Image)this.gdIntakeValve2.Children[i];
                            BindReadValue(lsc, img, ref SystemConfigValuei);
                            this.IntakeValveStatus[i + 6] = SystemConfigValuei == 1;
                            total += SystemConfigValuei;
                        }

                        // e.g. valves 2 and 9 open give total 2 and the flag true; all closed
                        // gives 0 and false.
                        HasWorkingIntakeValve = total > 0;

                        total = 0;
                        // total is reset before each single valve so its 0 or 1 maps directly to
                        // that valve's flag.
                        BindReadValue(lsc, this.imgAirMachine, ref total);
                        this.AirMachineStatus = total > 0;

                        total = 0;
                        BindReadValue(lsc, this.imgBlowdownWeighingTank, ref total);
                        this.BlowdownValveStatus = total > 0;

                        total = 0;
                        BindReadValue(lsc, this.imgValveToA, ref total);
                        this.ValveToAStatus = total > 0;

                        total = 0;
                        BindReadValue(lsc, this.imgValveToB, ref total);
                        this.ValveToBStatus = total > 0;

                    };
                this.Dispatcher.Invoke(action);


            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }

        private void BindReadValue(List<SystemConfig> lsc, Image img, ref int n)
        {
            try
            {
                // Reset first so an image with no matching item, or a failing cast, reports
                // closed.
                n = 0;
                foreach (SystemConfig sc in lsc)
                {
                    // Only the first config whose name equals the Tag is used; a null Tag throws
                    // and is only logged.
                    if (sc.ItemName == img.Tag.ToString())
                    {
                        // ManualButton4 marks an open valve and ManualButton3 a closed one.
                        if ((bool)sc.Value)
                        {
                            img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/Melvirix.AutoWeighingSystem;component/Images/ManualButton4.png", UriKind.RelativeOrAbsolute));
                            n = 1;
                        }
                        else
                        {
                            img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/Melvirix.AutoWeighingSystem;component/Images/ManualButton3.png", UriKind.RelativeOrAbsolute));
                            n = 0;
                        }

                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }

        private void bindList(Channel<Group<Item>> channel, String ListName)
        {
            try
            {

                Group<Item> gp = channel.ListItems.Where(n => n.Name == ListName).FirstOrDefault();

                // A missing group returns without clearing, so an earlier list stays in place.
                if (gp == null) return;

                switch (ListName)
                {
                    case "listManualP":
                        listManualP.Clear();
                        break;
                }

                foreach (Item item in gp.ListItems)
                {
                    // Only item metadata is copied; Value stays unset until the first DataChanged
                    // fills it.
                    SystemConfig sc = new SystemConfig();
                    sc.ItemName = item.Name;
                    sc.ClientHandle = item.ClientHandle;
                    sc.ServerHandle = item.ServerHandle;
                    sc.ShowMassage = item.Name;
                    sc.DecimalDigit = item.DecimalDigit;
                    sc.Type = item.Type;
                    sc.Byte = item.Byte;

                    switch (ListName)
                    {
                        case "listManualP":
                            listManualP.Add(sc);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image image = (Image)sender;
                string tag = image.Tag.ToString();
                // The last two characters of the Tag are the 1-based valve number, e.g. a tag
                // ending in "07" gives 7; a tag shorter than two characters throws, which is shown
                // and logged.
                WriteIntakeValveStatus(int.Parse(tag.Substring(tag.Length - 2, 2)), tag);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }
        private void WriteIntakeValveStatus(int i, string s)
        {
            try
            {
                // Clicking a closed valve while another is open is refused. Past this check,
                // either no valve is open or the clicked one is the open one.
                if (this.HasWorkingIntakeValve && !this.IntakeValveStatus[i - 1])
                {
                    string msg = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                    MessageBox.Show(msg);
                    return;
                }

                int areaNo = 0;
                int bucketNo = 0;
                // The pipe must map to exactly one bucket row. The lookup runs when closing too,
                // so a bad mapping also blocks closing.
                DataTable bucketdt = this.bm.GetBucketNoForManualMode(int.Parse(this.ScaleNo), i);
                if (bucketdt.Rows.Count != 1)
                {
                    string msg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(msg);
                    return;
                }

                areaNo = int.Parse(bucketdt.Rows[0]["AreaNo"].ToString());
                bucketNo = int.Parse(bucketdt.Rows[0]["PlcBucketNo"].ToString());

                // Area 0 is allowed, but bucket numbers start at 1.
                if (areaNo < 0 || bucketNo < 1)
                {
                    string msg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(msg);
                    return;
                }

                List<Item> li = new List<Item>();
                // Given the earlier check this is a toggle: with nothing open it is true (open);
                // with this valve open it is false (close). e.g. valve 3 open, clicking 3 gives
                // false, while clicking 5 was already refused.
                bool value_ = !this.HasWorkingIntakeValve || !this.IntakeValveStatus[i - 1];

                if (!value_)
                {
                    // Closing clears the target by sending area 0 and bucket 0 alongside the false
                    // valve value.
                    areaNo = 0;
                    bucketNo = 0;
                }

                // Valve, AreaNo and BucketNo items are collected in device-group order and sent in
                // one write.
                foreach (Item item in this.ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        Item nitem = new Item();
                        nitem.ClientHandle = item.ClientHandle;
                        nitem.DecimalDigit = item.DecimalDigit;
                        nitem.Byte = item.Byte;
                        nitem.Value = value_;

                        li.Add(nitem);
                    }

                    if (item.Name == "AreaNo")
                    {
                        Item nitem = new Item();
                        nitem.ClientHandle = item.ClientHandle;
                        nitem.DecimalDigit = item.DecimalDigit;
                        nitem.Byte = item.Byte;
                        nitem.Value = areaNo;

                        li.Add(nitem);
                    }
                    if (item.Name == "BucketNo")
                    {
                        Item nitem = new Item();
                        nitem.ClientHandle = item.ClientHandle;
                        nitem.DecimalDigit = item.DecimalDigit;
                        nitem.Byte = item.Byte;
                        nitem.Value = bucketNo;

                        li.Add(nitem);
                    }
                }

                this.ISubGroupManualP.AsyncWrite(li.ToArray(), this.ISubGroupManualP.DeviceGroup.TransactionID);


                // Opening marks the flags at once, so a quick second click is treated as a close
                // rather than opening another valve. Closing leaves the flags for the next bindUI
                // to clear from device data.
                if (value_)
                {
                    HasWorkingIntakeValve = true;
                    this.IntakeValveStatus[i - 1] = true;
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }

        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image image = (Image)sender;
                string tag = image.Tag.ToString();
                // Each tag toggles against its cached flag; an unrecognised tag writes nothing.
                switch (tag)
                {
                    case "AirMachine":
                        WriteOtherValveStatus(tag, this.AirMachineStatus);
                        break;
                    case "BlowdownValve":
                        WriteOtherValveStatus(tag, this.BlowdownValveStatus);
                        break;
                    case "ValveToA_P":
                        WriteOtherValveStatus(tag, this.ValveToAStatus);
                        break;
                    case "ValveToB_P":
                        WriteOtherValveStatus(tag, this.ValveToBStatus);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }

        private void WriteOtherValveStatus(string s, bool b)
        {
            try
            {
                List<Item> li = new List<Item>();

                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        Item nitem = new Item();
                        nitem.ClientHandle = item.ClientHandle;
                        nitem.DecimalDigit = item.DecimalDigit;
                        nitem.Byte = item.Byte;
                        // Writes the inverse of the cached state, to the first item with this name
                        // only; with no such item an empty array is still sent.
                        nitem.Value = !b;

                        li.Add(nitem);
                        break;
                    }
                }

                ISubGroupManualP.AsyncWrite(li.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }

        /// <summary>
        /// Does nothing before a device group exists; otherwise writes "0" to every item whose Byte
        /// is 0 in one batch.
        /// </summary>
        public void OffButtonStatus()
        {
            try
            {

                if (ISubGroupManualP == null) return;

                List<Item> li = new List<Item>();

                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems.Where(n => n.Byte == 0))
                {

                    Item nitem = new Item();
                    nitem.ClientHandle = item.ClientHandle;
                    nitem.DecimalDigit = item.DecimalDigit;
                    nitem.Byte = item.Byte;
                    nitem.Value = "0";

                    li.Add(nitem);
                }

                ISubGroupManualP.AsyncWrite(li.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);


            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }

        #region 窗体关闭或销毁时，关闭通讯线程
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Closed();
        }


        /// <summary>
        /// Removal uses the same composed name as InitLoad and is attempted only when the group
        /// exists.
        /// </summary>
        public void Closed()
        {
            try
            {
                if (ISubServer.ExistGroup(IDeviceChannel.Name + "_" + DeviceGroupName))
                {
                    ISubServer.RemoveGroup(IDeviceChannel.Name + "_" + DeviceGroupName);
                }
            }
            catch (System.Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.企业管理器日志);
            }
        }
        #endregion
    }
}
