/*
 * A WPF control for operating one scale's intake valves, fan and blowdown valve by hand, through a
 * driver-service device group. The parameterized constructor binds the live weight display. It
 * then builds listManualP from the channel's matching group and creates that group on ISubServer
 * with a DataChanged handler. Each data change copies item values into listManualP, and bindUI
 * then redraws the button images on the UI thread and recomputes the state flags. Click handlers
 * read those flags to decide what to send through AsyncWrite. Unloaded calls Closed, which removes
 * a group from the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Linq.Expressions;
using Common;
using AutoScale.Model.AWS;
using AutoScale.BLL.AWS;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;

using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// 手动接口界面，获取同服务系统命名下的设备/OPC组
    /// </summary>
    public partial class ucManualInterfaceP2Ex : UserControl
    {
        /// <summary>
        /// 系统参数
        /// </summary>
        private SystemSetting systemSetting;
        /// <summary>
        /// 驱动服务
        /// </summary>
        private ISubServer ISubServer;
        /// <summary>
        /// 通道（设备驱动）
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel;
        /// <summary>
        /// 设备组：物料进料/放料/风机
        /// </summary>
        private ISubGroup ISubGroupManualP;

        /// <summary>
        /// 风机运行状态
        /// </summary>
        private bool AirMachineStatus = false;
        /// <summary>
        /// 放料阀门开启状态
        /// </summary>
        private bool BlowdownValveStatus = false;

        /// <summary>
        /// One entry per item of the named channel group, filled once by bindList; DataChanged
        /// keeps each entry's Value current by client handle.
        /// </summary>
        List<SystemConfig> listManualP = new List<SystemConfig>();
        /// <summary>
        /// "1" selects the MS_ManualMode group and any other value selects AS_ManualMode; it is
        /// also parsed with int.Parse for the bucket lookup, so intake valve writes need a numeric
        /// value.
        /// </summary>
        string ScaleNo = string.Empty;
        /// <summary>
        /// Set in InitLoad and reused by Closed to build the name of the group to remove.
        /// </summary>
        string DeviceGroupName = string.Empty;

        /// <summary>
        /// 系统是否有工作中的进料阀（单一物料称量秤）
        /// </summary>
        private bool HasWorkingIntakeValve = false;
        /// <summary>
        /// 进料阀状态集合
        /// </summary>
        private bool[] IntakeValveStatus = new bool[12];

        /// <summary>
        /// 料桶匹配手动接口系统进料阀编号
        /// </summary>
        private B_MainForm bm = new B_MainForm();

        /// <summary>
        /// 实时重量显示
        /// </summary>
        private PropertyUI.ScaleRealTimeNotify RealTimeValue;//实例化视图模型

        /// <summary>
        /// 手动接口构造函数
        /// </summary>
        public ucManualInterfaceP2Ex()
        {
            // Only loads the XAML: no group is created, so ISubGroupManualP stays null and
            // OffButtonStatus returns at its null check.
            InitializeComponent();
        }

        /// <summary>
        /// 带参数的手动接口构造函数
        /// </summary>
        /// <param name="ISubServer"></param>
        /// <param name="IDeviceChannel"></param>
        /// <param name="systemSetting"></param>
        public ucManualInterfaceP2Ex(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting, PropertyUI.ScaleRealTimeNotify RealTimeValue, string scaleNo)
        {
            InitializeComponent();
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            ScaleNo = scaleNo;
            this.RealTimeValue = RealTimeValue;
            // Must run after the fields above are assigned, since it reads ISubServer,
            // IDeviceChannel, ScaleNo and RealTimeValue.
            InitLoad();
        }

        /// <summary>
        /// 界面初始化，获取设备空间，创建OPC组，监听data
        /// </summary>
        private void InitLoad()
        {
            try
            {
                // The weight display binds to the shared notify object, so weight updates need no
                // code here.
                ScaleValue.DataContext = RealTimeValue;//实时重量
                switch (ScaleNo)
                {
                    case "1"://欧姆龙
                        break;
                    case "2"://西门子
                        break;
                    case "3"://合金钢
                        break;
                }
                // Example: ScaleNo "1" gives "MS_ManualMode", while "2" or "3" gives
                // "AS_ManualMode".
                DeviceGroupName = ScaleNo == "1" ? "MS_ManualMode" : "AS_ManualMode";
                // An existing group with this name is removed first, and the group is rebuilt only
                // if RemoveGroup returns true; if it returns false, nothing is bound and
                // ISubGroupManualP stays null.
                if (ISubServer.ExistGroup(DeviceGroupName))
                {
                    if (ISubServer.RemoveGroup(DeviceGroupName))
                    {
                        // The list is filled before the handler is attached, so the first
                        // DataChanged already has entries to match against.
                        bindList(IDeviceChannel, DeviceGroupName);
                        ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                        ISubGroupManualP.DataChanged += new DataChangedEventHandler(ISubGroupManualP_DataChanged);
                    }
                }
                else
                {
                    bindList(IDeviceChannel, DeviceGroupName);
                    ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, DeviceGroupName);
                    ISubGroupManualP.DataChanged += new DataChangedEventHandler(ISubGroupManualP_DataChanged);
                }
            }
            catch (Exception ex)
            {
                // Any failure here is only logged, which leaves the control showing but without a
                // working group.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 监听列表项数值变化
        /// </summary>
        /// <param name="ItemValues"></param>
        /// <param name="requestHandle"></param>
        private void ISubGroupManualP_DataChanged(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Each incoming item is matched to list entries by ClientHandle; items with no
                // matching entry are ignored.
                if (ItemValues == null)
                    return;
                foreach (var m in listManualP)
                {
                    foreach (var item in ItemValues)
                    {
                        if (m.ClientHandle == item.ClientHandle)
                        {
                            // Every matched item is stored as its BooleanValue, whatever its type.
                            m.Value = item.BooleanValue;
                        }
                    }
                }
                // Redraws from the whole list, not only the items that changed in this call.
                bindUI(listManualP);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 绑定读取界面控件显示状态
        /// </summary>
        /// <param name="lsc"></param>
        private void bindUI(List<SystemConfig> lsc)
        {
            try
            {
                // Invoke runs the block synchronously on the UI thread, so the images and the
                // status flags are updated together there.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    //进料阀自动交互：检查系统是否有工作中的进料阀
                    int n = 0;//系统主界面进料阀运行状态
                    //检测系统是否存在工作中的进料阀
                    for (int i = 0; i < gdIntakeValve1.Children.Count; i++)
                    {
                        // BindReadValue sets m to 1 only when the item named by this image's Tag
                        // is true.
                        int m = 0;//被匹配进度阀运行状态
                        Image img = (Image)gdIntakeValve1.Children[i];
                        BindReadValue(lsc, img, ref m);
                        // The first grid fills indexes from 0 and the second is offset by 6, so
                        // the 12-slot array fits at most six images per grid; for example, the
                        // third image of gdIntakeValve2 lands at index 8.
                        IntakeValveStatus[i] = m == 1;
                        n += m;
                    }
                    for (int i = 0; i < gdIntakeValve2.Children.Count; i++)
                    {
                        int m = 0;//被匹配进度阀运行状态
                        Image img = (Image)gdIntakeValve2.Children[i];
                        BindReadValue(lsc, img, ref m);
                        IntakeValveStatus[i + 6] = m == 1;
                        n += m;
                    }
                    // n counts the open intake valves, and one open valve is enough to set the
                    // interlock flag used by WriteIntakeValveStatus.
                    HasWorkingIntakeValve = n > 0;
                    n = 0;
                    //风机状态
                    BindReadValue(lsc, imgAirMachine, ref n);
                    // The fan and blowdown flags store the current feedback, and their click
                    // handlers write the inverse of it.
                    AirMachineStatus = n > 0;
                    //放料阀门状态
                    n = 0;
                    BindReadValue(lsc, imgBlowdownWeighingTank, ref n);
                    BlowdownValveStatus = n > 0;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 界面控件读取值，给予界面显示状态
        /// </summary>
        /// <param name="lsc">列表</param>
        /// <param name="img">界面控件</param>
        /// <param name="n">反馈运行状态</param>
        private void BindReadValue(List<SystemConfig> lsc, Image img, ref int n)
        {
            try
            {
                // Reset first, so an image whose Tag matches no list entry reports 0 and keeps its
                // current picture.
                n = 0;
                foreach (SystemConfig v in lsc)
                {
                    // The first entry whose ItemName equals the Tag decides the state; if the cast
                    // to bool throws, the error is logged and n stays 0.
                    if (v.ItemName == img.Tag.ToString())
                    {
                        if ((bool)v.Value)
                        {
                            // ManualButton4 marks an active item, and ManualButton3 marks an
                            // inactive one.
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 绑定Opc组内数据项
        /// </summary>
        private void bindList(Channel<Group<Item>> channel, string ListName)
        {
            try
            {
                // Takes the first channel group with this name; if there is none, the list stays
                // empty and later data changes update nothing.
                Group<Item> Gp = channel.ListItems.Where(n => n.Name == ListName).FirstOrDefault();
                if (Gp == null)
                    return;
                foreach (Item s in Gp.ListItems)
                {
                    SystemConfig ssc = new SystemConfig();
                    ssc.ItemName = s.Name;
                    ssc.ClientHandle = s.ClientHandle;
                    ssc.ServerHandle = s.ServerHandle;
                    ssc.ShowMassage = s.Name;
                    ssc.DecimalDigit = s.DecimalDigit;
                    ssc.Type = s.Type;
                    ssc.Byte = s.Byte;
                    // Entries are appended without clearing, and InitLoad calls this at most once
                    // per instance.
                    listManualP.Add(ssc);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 进料阀动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = (Image)sender;
                string name = img.Tag.ToString();//Item名称
                // The valve number is taken from the last two characters of the Tag, so a tag
                // ending in "07" gives valve 7 (array index 6); a shorter tag or a non-numeric
                // suffix throws and is shown in a message box.
                WriteIntakeValveStatus(int.Parse(name.Substring(name.Length - 2, 2)), name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 写进料阀反转状态
        /// </summary>
        /// <param name="i">第i个进料阀</param>
        /// <param name="s">Item名称</param>
        private void WriteIntakeValveStatus(int i, string s)
        {
            try
            {
                //料桶匹配进料阀
                if (HasWorkingIntakeValve && !IntakeValveStatus[i - 1])
                {
                    string str = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                    MessageBox.Show(str);
                    return;
                }
                int AreaNo = 0, PlcBucketNo = 0;
                // The scale number and valve number must map to exactly one bucket row, and zero
                // or several rows stop the write.
                DataTable dt = bm.GetBucketNoForManualMode(int.Parse(ScaleNo), i);
                if (dt.Rows.Count != 1)
                {
                    string str = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(str);
                    return;
                }
                AreaNo = int.Parse(dt.Rows[0]["AreaNo"].ToString());
                PlcBucketNo = int.Parse(dt.Rows[0]["PlcBucketNo"].ToString());
                // An area below 0 or a PLC bucket number below 1 counts as a failed match.
                if (AreaNo < 0 || PlcBucketNo < 1)
                {
                    string str = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(str);
                    return;
                }
                List<Item> ls = new List<Item>();
                // b is false only when the clicked valve is the open one (a close request);
                // otherwise it is true and opens the valve, for example when no valve is open.
                bool b = (HasWorkingIntakeValve && IntakeValveStatus[i - 1]) ? false : true;//工作：false
                if (!b)
                {
                    // On close, zeros are written for the area and bucket instead of the looked-up
                    // numbers.
                    AreaNo = 0;
                    PlcBucketNo = 0;
                }
                // A single pass collects up to three writes, for the valve item, AreaNo and
                // BucketNo; any of these names that is missing from the group is simply not
                // written.
                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        Item it = new Item();
                        it.ClientHandle = item.ClientHandle;
                        it.DecimalDigit = item.DecimalDigit;
                        it.Byte = item.Byte;
                        it.Value = b;
                        ls.Add(it);
                    }
                    if (item.Name == "AreaNo")
                    {
                        Item it = new Item();
                        it.ClientHandle = item.ClientHandle;
                        it.DecimalDigit = item.DecimalDigit;
                        it.Byte = item.Byte;
                        it.Value = AreaNo;
                        ls.Add(it);
                    }
                    if (item.Name == "BucketNo")
                    {
                        Item it = new Item();
                        it.ClientHandle = item.ClientHandle;
                        it.DecimalDigit = item.DecimalDigit;
                        it.Byte = item.Byte;
                        it.Value = PlcBucketNo;
                        ls.Add(it);
                    }
                }
                // All collected values go out in one asynchronous write under the group's current
                // TransactionID.
                ISubGroupManualP.AsyncWrite(ls.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
                // After an open request the flags are set at once, so a second click before
                // feedback arrives is treated as a close; after a close they are left for the next
                // bindUI to recompute.
                if (b)
                {
                    HasWorkingIntakeValve = true;
                    IntakeValveStatus[i - 1] = true;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 其他阀门动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image img = (Image)sender;
                string name = img.Tag.ToString();//Item名称
                // Only the AirMachine and BlowdownValve tags act, and other tags do nothing.
                switch (name)
                {
                    case "AirMachine":
                        // The last known feedback state is passed in, and the write sends its
                        // inverse.
                        WriteOtherValveStatus(name, AirMachineStatus);
                        break;
                    case "BlowdownValve":
                        WriteOtherValveStatus(name, BlowdownValveStatus);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 其他阀门操作
        /// </summary>
        /// <param name="s"></param>
        /// <param name="b"></param>
        private void WriteOtherValveStatus(string s, bool b)
        {
            try
            {
                List<Item> ls = new List<Item>();
                // Stops at the first item with the given name; if none matches, AsyncWrite is
                // still called with an empty array.
                foreach (var item in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        Item it = new Item();
                        it.ClientHandle = item.ClientHandle;
                        it.DecimalDigit = item.DecimalDigit;
                        it.Byte = item.Byte;
                        // Example: with AirMachineStatus true, false is written and the fan is
                        // switched off.
                        it.Value = !b;
                        ls.Add(it);
                        break;
                    }
                }
                ISubGroupManualP.AsyncWrite(ls.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 置所有位按钮为0
        /// </summary>
        public void OffButtonStatus()
        {
            try
            {
                // The group is null when the parameterless constructor was used or InitLoad did
                // not create a group.
                if (ISubGroupManualP == null)
                    return;
                List<DriverServiceEx.Device.Item> ls = new List<DriverServiceEx.Device.Item>();
                // Only items whose Byte is 0 are reset, and the value is sent as the string "0".
                foreach (var item in ISubGroupManualP.DeviceGroup.ListItems.Where(n => n.Byte == 0))
                {
                    Item it = new Item();
                    it.ClientHandle = item.ClientHandle;
                    it.DecimalDigit = item.DecimalDigit;
                    it.Byte = item.Byte;
                    it.Value = "0";
                    ls.Add(it);
                }
                ISubGroupManualP.AsyncWrite(ls.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading the control is what triggers group removal.
            Closed();
        }

        /// <summary>
        /// 关闭界面时移除设备组
        /// </summary>
        public void Closed()
        {
            try
            {
                // The checked name joins the channel name, an underscore and the group name; for
                // example, a channel "C" with ScaleNo "1" gives "C_MS_ManualMode".
                if (ISubServer.ExistGroup(IDeviceChannel.Name + "_" + DeviceGroupName))
                {
                    ISubServer.RemoveGroup(IDeviceChannel.Name + "_" + DeviceGroupName);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Manual);
            }
        }
    }
}
