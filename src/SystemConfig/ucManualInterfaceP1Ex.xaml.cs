/*
 * Drives a manual-mode panel for one scale: it subscribes to a device group of PLC items, mirrors
 * their values into a local list, repaints valve images from that list and writes valve commands
 * back. The constructor that takes dependencies calls InitLoad, which rebuilds listManualP from
 * the channel's item definitions and creates the group. Each DataChanged push copies values by
 * ClientHandle and calls bindUI, which refreshes the images and the cached open and closed flags.
 * The click handlers decide what to write from those cached flags, and Closed removes the group
 * when the control unloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// 手自动界面
    /// ucManualInterfaceP1Ex.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualInterfaceP1Ex : UserControl
    {
        private SystemSetting systemSetting;
        private ISubServer ISubServer;
        private Channel<Group<Item>> IDeviceChannel;
        private ISubGroup ISubGroupManualP;

        /// <summary>
        /// Local copy of the group's item definitions, built by bindList; DataChanged writes the
        /// latest values into it by ClientHandle, and bindUI reads it by ItemName.
        /// </summary>
        private List<SystemConfig> listManualP = new List<SystemConfig>();

        private string ScaleNo = string.Empty;
        private string DeviceGroupName = string.Empty;

        /// <summary>
        /// Last known on or off state of the three non-intake outputs, refreshed by bindUI; the
        /// click handler writes the inverse of these to toggle an output.
        /// </summary>
        private bool AirMachineStatus;
        private bool BlowdownValveStatus;
        private bool RelayTankBlowdownValveStatus;
        private bool HasWorkingIntakeValve = false;//是否已打开了进料阀。true:已有阀门打开，false:尚未有阀门打开
        /// <summary>
        /// Indexed by valve number minus one: slots 0–5 come from gdIntakeValve1 and slots 6–11
        /// from gdIntakeValve2.
        /// </summary>
        private bool[] IntakeValveStatus = new bool[12]; //进料阀门状态  true:阀门打开,false:阀门关闭

        private Business.PropertyUI.ScaleRealTimeNotify RealTimeValue;
        /// <summary>
        /// Used here only for the bucket lookup in WriteIntakeValveStatus.
        /// </summary>
        AutoScale.BLL.AWS.B_MainForm bm = new AutoScale.BLL.AWS.B_MainForm();
        /// <summary>
        /// Sets no server, channel or group, so a control built this way subscribes to no device
        /// data.
        /// </summary>
        public ucManualInterfaceP1Ex()
        {
            InitializeComponent();
        }
        public ucManualInterfaceP1Ex(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting, Business.PropertyUI.ScaleRealTimeNotify RealTimeValue, string scaleNo)
        {
            InitializeComponent();
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            ScaleNo = scaleNo;
            this.RealTimeValue = RealTimeValue;
            // Runs last, after every dependency is stored, because it reads ISubServer,
            // IDeviceChannel and ScaleNo.
            InitLoad();
        }

        private void InitLoad()
        {
            try
            {
                ScaleValue.DataContext = RealTimeValue;
                middleScaleValue.DataContext = RealTimeValue;
                // Scale "1" uses MS_ManualMode; any other value, including an empty string, uses
                // AS_ManualMode.
                DeviceGroupName = ScaleNo == "1" ? "MS_ManualMode" : "AS_ManualMode";
                // The server keys groups as channel name, underscore, group name, e.g. channel
                // "CH1" with scale "1" gives "CH1_MS_ManualMode". A group already present under
                // that key is removed before a new one is created.
                if (ISubServer.ExistGroup(this.IDeviceChannel.Name + "_" + DeviceGroupName))
                {
                    // If the removal returns false, neither the list nor the group is set up, and
                    // ISubGroupManualP stays null.
                    if (ISubServer.RemoveGroup(this.IDeviceChannel.Name + "_" + DeviceGroupName))
                    {
                        bindList(IDeviceChannel, "listManualP");
                        ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                        ISubGroupManualP.DataChanged += ISubGroupManualP_DataChanged;
                    }
                }
                else
                {
                    bindList(IDeviceChannel, "listManualP");
                    ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                    ISubGroupManualP.DataChanged += ISubGroupManualP_DataChanged;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Callback for each pushed batch. Every local entry takes the BooleanValue of each pushed
        /// item with the same ClientHandle, so the last one wins if a handle repeats. Entries with
        /// no pushed item keep their previous value, the whole list is then repainted, and a null
        /// batch does nothing.
        /// </summary>
        private void ISubGroupManualP_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    foreach (SystemConfig SC in listManualP)
                    {
                        foreach (Item item in ItemValues)
                        {
                            if (SC.ClientHandle == item.ClientHandle)
                            {
                                SC.Value = item.BooleanValue;
                            }
                        }
                    }
                    bindUI(listManualP);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Runs the refresh through Dispatcher.Invoke because it changes controls and can be
        /// reached from whatever thread raises DataChanged; Invoke waits until the UI thread has
        /// finished the update.
        /// </summary>
        private void bindUI(List<SystemConfig> lsc)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    //**********进料阀******************
                    int statusValue = 0;
                    // Expects each grid to hold only Image children and at most six of them, since
                    // slot i+6 must fit the 12-entry array; a non-Image child or a seventh image
                    // in either grid throws and ends the refresh.
                    for (int i = 0; i < gdIntakeValve1.Children.Count; i++)
                    {
                        int isWorking = 0; //是否在工作,0:未工作，1：正在工作
                        Image img = (Image)gdIntakeValve1.Children[i];
                        BindReadValue(lsc, img, ref isWorking);
                        IntakeValveStatus[i] = isWorking == 1 ? true : false;  //true:阀门打开,false:阀门关闭
                        statusValue += isWorking;
                    }
                    for (int i = 0; i < gdIntakeValve2.Children.Count; i++)
                    {
                        int isWorking = 0; //是否在工作,0:未工作，1：正在工作
                        Image img = (Image)gdIntakeValve2.Children[i];
                        BindReadValue(lsc, img, ref isWorking);
                        IntakeValveStatus[i + 6] = isWorking == 1 ? true : false;  //true:阀门打开,false:阀门关闭,因为是右边6个，所以要加上前边6个
                        statusValue += isWorking;
                    }
                    // Counts open valves rather than keeping a single flag, e.g. valves 2 and 9
                    // open give statusValue 2 and HasWorkingIntakeValve true, while none open
                    // gives 0 and false.
                    HasWorkingIntakeValve = statusValue > 0 ? true : false;
                    //**********其他阀******************
                    statusValue = 0;
                    // An image whose Tag matches no list entry leaves its counter at 0, so that
                    // output is treated as off.
                    BindReadValue(lsc, imgAirMachine, ref statusValue);
                    AirMachineStatus = statusValue > 0 ? true : false;
                    statusValue = 0;
                    BindReadValue(lsc, imgBlowdownWeighingTank, ref statusValue);
                    BlowdownValveStatus = statusValue > 0 ? true : false;
                    statusValue = 0;
                    BindReadValue(lsc, imgBlowdownRelayTank, ref statusValue);
                    RelayTankBlowdownValveStatus = statusValue > 0 ? true : false;
                }));
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        /// <summary>
        /// Finds the first list entry whose ItemName equals the image Tag. A true value shows the
        /// ManualButton4 image and sets n to 1; a false value shows ManualButton3 and sets n to 0;
        /// the search then stops. With no match the image is left unchanged and n stays 0.
        /// </summary>
        private void BindReadValue(List<SystemConfig> lsc, Image img, ref int n)
        {
            try
            {
                n = 0;
                foreach (SystemConfig SC in lsc)
                {
                    if (SC.ItemName == img.Tag.ToString())
                    {
                        if ((bool)SC.Value)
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
            catch (Exception ex)
            { 
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }


        /// <summary>
        /// Copies the item definitions of the channel group named ListName into SystemConfig
        /// entries, keeping the client and server handles so pushed values and later writes can be
        /// matched.
        /// </summary>
        private void bindList(Channel<Group<Item>> channel, String ListName)
        {
            try
            {
                Group<Item> item = channel.ListItems
                .Where((n) => n.Name == ListName)
                .FirstOrDefault();
                // A missing definition returns before the clear, so the previous contents of
                // listManualP stay in place.
                if (item == null)
                    return;
                // Only "listManualP" is handled; any other name finds its group but neither clears
                // nor fills anything.
                switch (ListName)
                {
                    case "listManualP":
                        listManualP.Clear();
                        break;
                }
                foreach (Item info in item.ListItems)
                {
                    SystemConfig DI = new SystemConfig();
                    DI.ItemName = info.Name;
                    DI.ClientHandle = info.ClientHandle;
                    DI.ServerHandle = info.ServerHandle;
                    DI.ShowMassage = info.Name;
                    DI.DecimalDigit = info.DecimalDigit;
                    DI.Type = info.Type;
                    DI.Byte = info.Byte;
                    switch (ListName)
                    {
                        case "listManualP":
                            listManualP.Add(DI);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }

        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = (Image)sender;         // 转换成Image类
                var sTag = img.Tag.ToString();
                // The valve number is the Tag's last two characters, e.g. a Tag ending in "07"
                // gives 7 and array slot 6, and the full Tag is also the item name to write. A Tag
                // shorter than two characters or not ending in digits throws, and the exception is
                // shown to the user.
                WriteIntakeValveStatus(int.Parse(sTag.Substring(sTag.Length - 2, 2)), sTag); //取后2位数字，即进料口号
            }
            catch (Exception ex)
            {
                // Unlike the write helpers, which only log, the click handler also shows the
                // exception message.
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        /// <summary>
        /// 写进料阀打开关闭状态
        /// </summary>
        private void WriteIntakeValveStatus(int i, string s)
        {
            try
            {
                // While any intake valve is open, a click on a different, closed valve is refused,
                // so this panel opens only one intake valve at a time. A click on the open valve
                // itself passes and is handled as a close below.
                if (HasWorkingIntakeValve && !IntakeValveStatus[i - 1])
                {
                    string msg = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString(); 
                    MessageBox.Show(msg);
                    return;
                }
                //==【开始】获取当前点击的进料口对应的料桶编号BucketNo1和所在区域編号AreaNo========================================================
                int AreaNo = 0; //编号规则为：1区:0，2区:1，3区:2
                int BucketNo1 = 0;
                // Looks up the bucket fed by this valve on this scale and requires exactly one
                // row. The lookup runs before the open or close decision, so a failed match also
                // stops a close request.
                var dt = bm.GetBucketNoForManualMode(int.Parse(ScaleNo), i);
                if (dt.Rows.Count != 1)
                {
                    string msg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(msg);
                    return;
                }
                AreaNo = int.Parse(dt.Rows[0]["AreaNo"].ToString());
                BucketNo1 = int.Parse(dt.Rows[0]["PlcBucketNo"].ToString());
                // Area 0 is accepted here, but bucket 0 is not.
                if (AreaNo < 0 || BucketNo1 < 1)
                {
                    string msg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(msg);
                    return;
                }
                //==【结束】获取当前点击的进料口对应的料桶编号BucketNo1和所在区域編号AreaNo========================================================

                var ILItemList = new List<Item>();
                // Works as a toggle: the result is false only when a valve is open and it is this
                // one, otherwise true. E.g. with valve 3 open, clicking valve 3 gives false
                // (close); with no valve open, any click gives true (open).
                var IntakeValvBool = HasWorkingIntakeValve && IntakeValveStatus[i - 1] ? false : true;//false:阀门关闭,true:阀门打开
                if (!IntakeValvBool)
                {
                    // On close, the area and bucket numbers are written as 0 together with the
                    // valve flag.
                    AreaNo = 0;
                    BucketNo1 = 0;
                }
                // Adds one write for each group item named after the valve, "AreaNo" or
                // "BucketNo"; any of these names missing from the group is simply not written.
                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        var info = new Item();
                        info.ClientHandle = item.ClientHandle;
                        info.DecimalDigit = item.DecimalDigit;
                        info.Byte = item.Byte;
                        info.Value = IntakeValvBool;
                        ILItemList.Add(info);
                    }
                    if (item.Name == "AreaNo") //所在区域編号
                    {
                        var info = new Item();
                        info.ClientHandle = item.ClientHandle;
                        info.DecimalDigit = item.DecimalDigit;
                        info.Byte = item.Byte;
                        info.Value = AreaNo;
                        ILItemList.Add(info);
                    }
                    if (item.Name == "BucketNo") //料桶编号
                    {
                        var info = new Item();
                        info.ClientHandle = item.ClientHandle;
                        info.DecimalDigit = item.DecimalDigit;
                        info.Byte = item.Byte;
                        info.Value = BucketNo1;
                        ILItemList.Add(info);
                    }
                }
                // All collected values go out in one asynchronous write that uses the group's
                // TransactionID.
                ISubGroupManualP.AsyncWrite(ILItemList.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
                // Local state is updated at once, but only on open, so a quick second click on
                // another valve hits the interlock before the next push arrives. On close, the
                // flags stay set until DataChanged reports the valve off and bindUI clears them.
                if (IntakeValvBool)
                {
                    HasWorkingIntakeValve = true;//是否已打开了进料阀。true:已有阀门打开，false:尚未有阀门打开
                    IntakeValveStatus[i - 1] = true;  //进料阀门状态  true:阀门打开,false:阀门关闭
                }

            }
            catch (Exception ex)
            { 
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = (Image)sender;         // 转换成Image类
                var s = img.Tag.ToString();
                // Only these three Tags are handled; a click on any other image writes nothing.
                switch (s)
                {
                    case "AirMachine":
                        WriteOtherValveStatus(s, AirMachineStatus);
                        break;
                    case "BlowdownValve":
                        WriteOtherValveStatus(s, BlowdownValveStatus);
                        break;
                    case "RelayTankBlowdownValve":
                        WriteOtherValveStatus(s, RelayTankBlowdownValveStatus);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        /// <summary>
        /// 写其他阀打开关闭状态，比如，除尘、截断等等
        /// </summary>
        private void WriteOtherValveStatus(String s, bool b)
        {
            // Writes the inverse of b to the first group item named s, so passing the cached
            // status toggles the output, e.g. AirMachineStatus false writes true. With no matching
            // item, an empty array is passed to AsyncWrite.
            try
            {
                var ILItemList = new List<Item>();
                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        var info = new Item();
                        info.ClientHandle = item.ClientHandle;
                        info.DecimalDigit = item.DecimalDigit;
                        info.Byte = item.Byte;
                        info.Value = !b;
                        ILItemList.Add(info);
                        break;
                    }
                }
                ISubGroupManualP.AsyncWrite(ILItemList.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            { 
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        #region==[禁用强制按钮状态]===============================================
        /// <summary>
        /// 禁用强制按钮状态
        /// </summary>
        public void OffButtonStatus()
        {
            try
            {
                // Returns without writing if InitLoad never created the group.
                if (ISubGroupManualP == null)
                    return;
                var ILItemList = new List<Item>();
                // Writes the string "0" to every item in the group whose Byte is 0; items with any
                // other Byte value are left as they are.
                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems.Where(n => n.Byte == 0))
                {
                    var info = new Item();
                    info.ClientHandle = item.ClientHandle;
                    info.DecimalDigit = item.DecimalDigit;
                    info.Byte = item.Byte;
                    info.Value = "0";
                    ILItemList.Add(info);
                }
                ISubGroupManualP.AsyncWrite(ILItemList.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            { 
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }
        }
        #endregion
        #region====[关闭]==========================================================================
        /// <summary>
        /// Unloading the control removes its device group through Closed.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Closed();
        }
        public void Closed()
        {
            try
            {
                // Uses the same channel-prefixed key as InitLoad and removes the group only if the
                // server still has it, so a second call finds no group and does nothing.
                if (ISubServer.ExistGroup(this.IDeviceChannel.Name + "_" + DeviceGroupName))
                {
                    ISubServer.RemoveGroup(this.IDeviceChannel.Name + "_" + DeviceGroupName);
                }
            }
            catch (Exception ex)
            { 
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
            }

        }
        #endregion
    }
}
