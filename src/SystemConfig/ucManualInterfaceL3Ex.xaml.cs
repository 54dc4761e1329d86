/*
 * A WPF control for manually operating the valves of one scale. The constructor stores the
 * subscription server, the channel, the real-time weight source and the scale number, then
 * InitLoad picks a device group by scale number. InitLoad replaces any existing subscription to
 * that group, copies its items into listManualP and hooks DataChanged. Each data change copies
 * boolean values into listManualP, then bindUI repaints the valve images and refreshes the status
 * fields. The click handlers read those status fields to decide what to write back through
 * AsyncWrite. Closed, run on unload, removes the group again.
 */
using AutoScale.BLL.AWS;
using AutoScale.Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Log = Common.Log;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// Interaction logic for ucManualInterfaceL3Ex.xaml
    /// </summary>
    public partial class ucManualInterfaceL3Ex : UserControl
    {
        private SystemSetting systemSetting = null;
        /// <summary>
        /// 订阅端服务
        /// </summary>
        private ISubServer ISubServer = null;
        /// <summary>
        /// 订阅通道
        /// </summary>
        private Channel<Group<Item>> IDeviceChannel = null;

        /// <summary>
        /// 系统配置
        /// </summary>
        List<SystemConfig> listManualP = new List<SystemConfig>();

        /// <summary>
        /// 订阅端组
        /// </summary>
        private ISubGroup ISubGroupManualP = null;

        /// <summary>
        /// Last state read for each non-intake valve, set by bindUI; the click handler passes it to
        /// WriteOtherValveStatus, which writes its negation to toggle the valve.
        /// </summary>
        private bool BlowdownValveStatus; //称量料斗放气
        private bool RelayTankBlowdownValveStatus; //中间称量斗放气
        private bool AirBlowingValveForLiquidStatus; //放气管道风机
        private bool ValveToAStatus; //料斗至桶A
        private bool ValveToBStatus; //料斗至桶B

        /// <summary>
        /// Scale number as text: InitLoad maps "1", "2" or "3" to a group name, and
        /// WriteIntakeValveStatus parses it as an int for the bucket lookup.
        /// </summary>
        string ScaleNo = string.Empty;
        private string DeviceGroupName = string.Empty;

        /// <summary>
        /// Data context of both weight displays, set in InitLoad.
        /// </summary>
        private ScaleRealTimeNotify RealTimeValue;

        /// <summary>
        /// Builds only the visual tree; InitLoad is not called, so no device group is subscribed
        /// and ISubGroupManualP stays null.
        /// </summary>
        public ucManualInterfaceL3Ex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields must be assigned before InitLoad runs, since it reads every one of them.
        /// </summary>
        public ucManualInterfaceL3Ex(ISubServer ISubServer, Channel<Group<Item>> IDeviceChannel, SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, string scaleNo)
        {
            InitializeComponent();
            this.ISubServer = ISubServer;
            this.IDeviceChannel = IDeviceChannel;
            this.systemSetting = systemSetting;
            this.ScaleNo = scaleNo;
            this.RealTimeValue = RealTimeValue;
            InitLoad();
        }

        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoad()
        {
            try
            {
                //重量显示
                this.ScaleValue.DataContext = RealTimeValue;
                this.middleScaleValue.DataContext = RealTimeValue;

                // Any other scale number leaves DeviceGroupName empty, so the group key below
                // becomes the channel name followed by "_" alone.
                switch (this.ScaleNo)
                {
                    case "1": DeviceGroupName = "MS_ManualMode"; break;
                    case "2": DeviceGroupName = "AS_ManualMode"; break;
                    case "3": DeviceGroupName = "LS_ManualMode"; break;
                }
                // The server keys groups as channel name + "_" + group name; an existing group is
                // removed first so a fresh one is created with this control's handler. If
                // RemoveGroup returns false, nothing is created and ISubGroupManualP stays null.
                if (ISubServer.ExistGroup(IDeviceChannel.Name + "_" + DeviceGroupName))
                {
                    if (ISubServer.RemoveGroup(IDeviceChannel.Name + "_" + DeviceGroupName))
                    {
                        // listManualP is filled before the group is created and the handler
                        // attached, so incoming values find matching entries.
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// Copies each incoming BooleanValue onto the config with the same ClientHandle; configs
        /// with no matching item keep their previous value. bindUI marshals onto the control's
        /// dispatcher, so this handler may be called from any thread.
        /// </summary>
        void ISubGroupManualP_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                if (ItemValues != null)
                {
                    foreach (SystemConfig sc in listManualP)
                    {
                        foreach (Item Item in ItemValues)
                        {
                            if (sc.ClientHandle == Item.ClientHandle)
                                sc.Value = Item.BooleanValue;
                        }
                    }
                    // The whole list is repainted on every change, not just the items that
                    // arrived.
                    bindUI(listManualP);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// 绑定手动界面显示
        /// </summary>
        /// <param name="lsc"></param>
        private void bindUI(List<SystemConfig> lsc)
        {
            try
            {
                // Invoke is synchronous, so an exception inside the lambda surfaces here and is
                // logged by the catch below.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // n sums the on-flags of all intake valves across both grids.
                    int n = 0;
                    for (int i = 0; i < gdIntakeValve1.Children.Count; i++)
                    {
                        int j = 0;
                        // Every child of the grid is cast to Image; any other element type throws
                        // InvalidCastException, which ends the whole repaint.
                        Image image = (Image)gdIntakeValve1.Children[i];
                        BindReadValue(lsc, image, ref j);//读取的状态值
                        // Children of the first grid fill status slots from 0, and those of the
                        // second grid from 4. For example, the third image of the second grid (i =
                        // 2) lands in slot 6, which is the slot WriteIntakeValveStatus uses for a
                        // tag ending in "07".
                        IntakeValveStatus[i] = j == 1;
                        n += j;
                    }
                    for (int i = 0; i < gdIntakeValve2.Children.Count; i++)
                    {
                        int j = 0;
                        Image image = (Image)gdIntakeValve2.Children[i];
                        BindReadValue(lsc, image, ref j);//读取的状态值
                        IntakeValveStatus[i + 4] = j == 1;
                        n += j;
                    }
                    // True when at least one intake valve reads open; WriteIntakeValveStatus uses
                    // it as the interlock.
                    HasWorkingIntakeValve = n > 0;
                    n = 0;
                    BindReadValue(lsc, imgBlowdownWeighingTank, ref n);
                    BlowdownValveStatus = n > 0;
                    n = 0;
                    BindReadValue(lsc, imgBlowdownRelayTank, ref n);
                    RelayTankBlowdownValveStatus = n > 0;
                    n = 0;
                    BindReadValue(lsc, imgAirBlowingValveForLiquid, ref n);
                    AirBlowingValveForLiquidStatus = n > 0;
                    n = 0;
                    BindReadValue(lsc, imgValveToA, ref n);
                    ValveToAStatus = n > 0;
                    n = 0;
                    BindReadValue(lsc, imgValveToB, ref n);
                    ValveToBStatus = n > 0;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// 绑定读取到的值和按钮状态
        /// </summary>
        /// <param name="lsc"></param>
        /// <param name="img"></param>
        private void BindReadValue(List<SystemConfig> lsc, Image img, ref int n)
        {
            try
            {
                n = 0;
                foreach (SystemConfig sc in lsc)
                {
                    if (sc.ItemName == img.Tag.ToString())
                    {
                        if ((bool)sc.Value)
                        {
                            // ManualButton4 marks an open valve, ManualButton3 a closed one.
                            img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Melvirix.AutoWeighingSystem;component/Images/ManualButton4.png", UriKind.RelativeOrAbsolute));
                            n = 1;
                        }
                        else
                        {
                            img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Melvirix.AutoWeighingSystem;component/Images/ManualButton3.png", UriKind.RelativeOrAbsolute));
                            n = 0;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// 将变量组赋值到全局的List
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="ListName"></param>
        void bindList(Channel<Group<Item>> channel, string ListName)
        {
            try
            {
                var ListData = channel.ListItems.Where(n => n.Name == ListName).FirstOrDefault();
                if (ListData != null)
                {
                    listManualP.Clear();
                    foreach (Item item in ListData.ListItems)
                    {
                        SystemConfig sc = new SystemConfig();
                        sc.ItemName = item.Name;
                        sc.ClientHandle = item.ClientHandle;
                        sc.ServerHandle = item.ServerHandle;
                        sc.ShowMassage = item.Name;
                        sc.DecimalDigit = item.DecimalDigit;
                        sc.Type = item.Type;
                        sc.Byte = item.Byte;
                        listManualP.Add(sc);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        #region 控制

        private void imgIntakeValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image image = (Image)sender;
                String ItemName = image.Tag.ToString();
                // The last two characters of the tag are the 1-based valve number; for example, a
                // tag ending "07" gives 7, which maps to status slot 6. A tag that is shorter or
                // not numeric throws, and the error is shown and logged.
                WriteIntakeValveStatus(int.Parse(ItemName.Substring(ItemName.Length - 2, 2)), ItemName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        private bool HasWorkingIntakeValve = false;
        private bool[] IntakeValveStatus = new bool[8];
        AutoScale.BLL.AWS.B_MainForm bm = new AutoScale.BLL.AWS.B_MainForm();
        /// <summary>
        /// 进料阀控制
        /// </summary>
        /// <param name="s"></param>
        void WriteIntakeValveStatus(int i, string s)
        {
            try
            {
                if (HasWorkingIntakeValve && !IntakeValveStatus[i - 1])
                {
                    // Message text comes from application resource key A591, with a literal
                    // fallback.
                    string errMsg = Application.Current.FindResource("A591") == null ? "请先关闭其他打开的进料阀" : Application.Current.FindResource("A591").ToString();
                    MessageBox.Show(errMsg);
                    return;
                }
                int areaNo = 0, pbNo = 0;
                //找出料桶对应的进料口
                var dt = bm.GetBucketNoForManualMode(int.Parse(ScaleNo),i);
                // Exactly one matching row is required; zero or several rows abort without
                // writing.
                if (dt.Rows.Count != 1)
                {
                    string errMsg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(errMsg);
                    return;
                }
                areaNo = int.Parse(dt.Rows[0]["AreaNo"].ToString());
                pbNo = int.Parse(dt.Rows[0]["PlcBucketNo"].ToString());
                // Area 0 passes this check, but the PLC bucket number must be at least 1.
                if (areaNo < 0 || pbNo < 1)
                {
                    string errMsg = Application.Current.FindResource("A592") == null ? "进料管道与料桶匹配出错" : Application.Current.FindResource("A592").ToString();
                    MessageBox.Show(errMsg);
                    return;
                }
                List<Item> listItems = new List<Item>();
                var opnext = !HasWorkingIntakeValve || !IntakeValveStatus[i - 1];
                if (!opnext) { areaNo = 0; pbNo = 0; }
                // Three items are written together, matched by name in the subscribed group: the
                // clicked valve, AreaNo and BucketNo. Items that are absent are simply left out of
                // the write.
                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        Item writeItem = new Item();
                        writeItem.ClientHandle = item.ClientHandle;
                        writeItem.DecimalDigit = item.DecimalDigit;
                        writeItem.Byte = item.Byte;
                        writeItem.Value = opnext;
                        listItems.Add(writeItem);
                    }
                    else if (item.Name == "AreaNo")
                    {
                        Item writeItem = new Item();
                        writeItem.ClientHandle = item.ClientHandle;
                        writeItem.DecimalDigit = item.DecimalDigit;
                        writeItem.Byte = item.Byte;
                        writeItem.Value = areaNo;
                        listItems.Add(writeItem);
                    }
                    else if (item.Name == "BucketNo")
                    {
                        Item writeItem = new Item();
                        writeItem.ClientHandle = item.ClientHandle;
                        writeItem.DecimalDigit = item.DecimalDigit;
                        writeItem.Byte = item.Byte;
                        writeItem.Value = pbNo;
                        listItems.Add(writeItem);
                    }
                }
                // The write is asynchronous; the repaint that confirms it comes later through
                // DataChanged.
                ISubGroupManualP.AsyncWrite(listItems.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
                // Local state is set at once so a quick click on another valve is refused before
                // data arrives. Closing does not clear it; the next bindUI pass recalculates both
                // fields from the device.
                if (opnext)
                {
                    HasWorkingIntakeValve = true;
                    IntakeValveStatus[i - 1] = true;
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// Only these five tags are handled; any other tag is ignored.
        /// </summary>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Image image = (Image)sender;
                String ItemName = image.Tag.ToString();
                switch (ItemName)
                {
                    case "AirBlowingValveForLiquid": WriteOtherValveStatus(ItemName, AirBlowingValveForLiquidStatus); break;
                    case "BlowdownValve": WriteOtherValveStatus(ItemName, BlowdownValveStatus); break;
                    case "RelayTankBlowdownValve": WriteOtherValveStatus(ItemName, RelayTankBlowdownValveStatus); break;
                    case "ValveToA_L": WriteOtherValveStatus(ItemName, ValveToAStatus); break;
                    case "ValveToB_L": WriteOtherValveStatus(ItemName, ValveToBStatus); break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// Writes the negation of b to the first item named s. If no item has that name, an empty
        /// array is passed to AsyncWrite.
        /// </summary>
        void WriteOtherValveStatus(string s, bool b)
        {
            try
            {
                List<Item> listItems = new List<Item>();

                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.Name == s)
                    {
                        Item writeItem = new Item();
                        writeItem.ClientHandle = item.ClientHandle;
                        writeItem.DecimalDigit = item.DecimalDigit;
                        writeItem.Byte = item.Byte;
                        writeItem.Value = !b;
                        listItems.Add(writeItem);
                        break;
                    }
                }
                ISubGroupManualP.AsyncWrite(listItems.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// 关掉所有写按钮状态
        /// </summary>
        public void OffButtonStatus()
        {
            try
            {
                if (ISubGroupManualP == null) return;
                List<Item> listItems = new List<Item>();
                foreach (Item item in ISubGroupManualP.DeviceGroup.ListItems.Where(n => n.Byte == 0))
                {
                    Item writeItem = new Item();
                    writeItem.ClientHandle = item.ClientHandle;
                    writeItem.DecimalDigit = item.DecimalDigit;
                    writeItem.Byte = item.Byte;
                    writeItem.Value = "0";
                    listItems.Add(writeItem);
                }
                ISubGroupManualP.AsyncWrite(listItems.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }

        /// <summary>
        /// 取消订阅变量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Closed();
        }
        #endregion
        /// <summary>
        /// Removes the group under the same key InitLoad built, only if it still exists. Because it
        /// is public, callers can run it before unload; a second call finds no group and does
        /// nothing.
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.interfaceLog);
            }
        }
    }
}
