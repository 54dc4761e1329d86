/*
 * Shows and toggles the suction-port settings of two feeders, M and A, and the tanks they draw
 * from. It binds WPF grids to notify objects and reaches a device channel through subscription
 * groups. Setup is a chain: the SystemSetting constructor calls InitLoaded, which starts an
 * asynchronous read of the HelixSuctionSetting group. That read's completion lays out the bucket
 * boxes, fills them and the tank panel from the machine's channel rows, and only then creates the
 * HelixFillRun and HelixFillRunState groups, whose DataChanged events keep the boxes current.
 * Button handlers invert a setting and write it through the HelixFillRun group, which exists only
 * once that chain has finished.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DriverServiceEx;
using ReceiveEvent = DriverServiceEx.ReceiveEvent;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// HelixFillRun.xaml 的交互逻辑
    /// </summary>
    public partial class HelixFillRun : UserControl
    {
        #region  

        /// <summary>
        /// 设备访问接口
        /// </summary>
        private ISubServer ISubServer;
        /// <summary>
        /// 子服务器
        /// </summary>
        private DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> IDeviceChannel;
        /// <summary>
        /// 子组
        /// </summary>
        private ISubGroup ISubGroupManualP;
        /// <summary>
        /// 吸料口选择
        /// </summary>
        private ISubGroup ISubGroupSuctionSetting;
        /// <summary>
        /// 加料机状态
        /// </summary>
        private ISubGroup ISubGroupHelixFillRunState;

        /// <summary>
        /// Supplies MachineID, which selects both the device channel and the database channel rows;
        /// only the constructor that takes a SystemSetting assigns it.
        /// </summary>
        private Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass.SystemSetting systemSetting;

        /// <summary>
        /// Star widths for the main layout: Length01 and Length02 size the M and A feeder areas by
        /// their number of used columns, and Length00 grows when more than six tanks are shown.
        /// </summary>
        private NotifyGridLength Grid_Length { get; set; }

        #endregion

        #region  主界面控件页面

        /// <summary>
        /// M加料
        /// </summary>
        private FeederSettingNotify MFeederSettingNotify = new FeederSettingNotify();
        /// <summary>
        /// A加料
        /// </summary>
        private FeederSettingNotify AFeederSettingNotify = new FeederSettingNotify();

        /// <summary>
        /// Its GetMachineChannels returns the rows whose ChannelType, ChannelNo, BucketNo,
        /// MaterialNo, PLCBucketNo, AreaNo and IsEnabled columns fill the bucket boxes and the tank
        /// panel.
        /// </summary>
        private AutoScale.BLL.AWS.B_TanksConfig btc = new AutoScale.BLL.AWS.B_TanksConfig();

        /// <summary>
        /// M加料机吸料口号
        /// </summary>
        private int[] MSuctionBucketNo = new int[3];

        /// <summary>
        /// A加料机吸料口号
        /// </summary>
        private int[] ASuctionBucketNo = new int[3];

        /// <summary>
        /// Tank panel model bound to GridTank; its TankNotify properties are matched by IndexNo
        /// when tanks are filled and by TankNo when suction state is shown.
        /// </summary>
        private ArrTankNotify ArrTankNotify = new ArrTankNotify();
        #endregion

        #region  

        /// <summary>
        /// Builds only the XAML tree: no channel, group or data context is set up, and
        /// systemSetting keeps its default of null.
        /// </summary>
        public HelixFillRun()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Main entry point. It binds the layout lengths and then starts the device chain through
        /// InitLoaded, so systemSetting must be assigned first because InitLoaded reads its
        /// MachineID.
        /// </summary>
        public HelixFillRun(Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass.SystemSetting systemSetting)
        {
            InitializeComponent();

            this.systemSetting = systemSetting;

            Grid_Length = new NotifyGridLength();

            // GridBody takes Grid_Length as its data context; the read-complete stage later sets
            // the lengths it holds.
            GridBody.DataContext = Grid_Length;

            InitLoaded();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void InitLoaded()
        {
            try
            {
                // Handles 41–43 and 51–53 are the feeder-level port selections that
                // ISubGroupManualP_DataChanged later writes into BucketSetting_1..3 on these same
                // objects.
                MFeederSettingNotify.ClientHandle_1 = 41;
                MFeederSettingNotify.ClientHandle_2 = 42;
                MFeederSettingNotify.ClientHandle_3 = 43;
                MFeederSettingNotify.FillNo_1 = 1;
                MFeederSettingNotify.FillNo_2 = 2;
                MFeederSettingNotify.FillNo_3 = 3;

                AFeederSettingNotify.ClientHandle_1 = 51;
                AFeederSettingNotify.ClientHandle_2 = 52;
                AFeederSettingNotify.ClientHandle_3 = 53;
                AFeederSettingNotify.FillNo_1 = 1;
                AFeederSettingNotify.FillNo_2 = 2;
                AFeederSettingNotify.FillNo_3 = 3;

                // Bindings are set before any device read starts, so the first values the handlers
                // write land on objects the grids already show.
                GridM.DataContext = MFeederSettingNotify;
                GridA.DataContext = AFeederSettingNotify;
                GridTank.DataContext = ArrTankNotify;

                ISubServer = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass.SubsystemSetting.ISubServer;

                // Picks the channel whose LineNo equals this machine's ID as text. If none
                // matches, the Name access below fails, the catch logs it, and no group is
                // created.
                IDeviceChannel = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass.SubsystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();

                // A group already registered under the channel name plus "_HelixSuctionSetting" is
                // removed before being recreated. If RemoveGroup returns false, nothing is created
                // and no read starts, so the two later groups are never made either, because they
                // are created only in the read-complete handler.
                if (this.ISubServer.ExistGroup(this.IDeviceChannel.Name + "_HelixSuctionSetting"))
                {
                    if (this.ISubServer.RemoveGroup(this.IDeviceChannel.Name + "_HelixSuctionSetting"))
                    {
                        this.ISubGroupSuctionSetting = this.ISubServer.CreateGroup(this.IDeviceChannel, "HelixSuctionSetting");
                        this.ISubGroupSuctionSetting.AsyncReadComplete += new ReceiveEvent.AsyncReadCompleteEventHandler(this.ISubGroupSuctionSetting_AsyncReadComplete);
                        // The read is asynchronous; the rest of setup continues in
                        // ISubGroupSuctionSetting_AsyncReadComplete once the device answers.
                        this.ISubGroupSuctionSetting.AsyncRead(null, this.ISubGroupSuctionSetting.DeviceGroup.TransactionID);
                    }
                }
                else
                {
                    this.ISubGroupSuctionSetting = this.ISubServer.CreateGroup(this.IDeviceChannel, "HelixSuctionSetting");
                    this.ISubGroupSuctionSetting.AsyncReadComplete += new ReceiveEvent.AsyncReadCompleteEventHandler(this.ISubGroupSuctionSetting_AsyncReadComplete);
                    this.ISubGroupSuctionSetting.AsyncRead(null, this.ISubGroupSuctionSetting.DeviceGroup.TransactionID);
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Second stage of setup, run when the suction-setting read returns. The order matters:
        /// layout gives each box its BucketNo, ShowBucektMS matches database rows to those numbers,
        /// and only afterwards are the live groups created, so their DataChanged handlers find
        /// populated boxes.
        /// </summary>
        private void ISubGroupSuctionSetting_AsyncReadComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                // Lays out the bucket boxes from the handles that read true and returns the
                // ChannelType values (1 for M, 2 for A) whose tanks should be shown.
                Int32[] ArrScale = ISubGroupSuctionSettingSyncReadComplete(ItemValues);

                #region   

                DataSet ds = btc.GetMachineChannels(systemSetting.MachineID);

                // Runs before ShowTanksMS and sets each box's TankNo, which ShowBucketSuctionState
                // later compares with the tank TankNo values.
                ShowBucektMS(ds);
                // ISubGroupSuctionSettingSyncReadComplete returns a non-empty array on each of its
                // return paths, so this test passes whenever that call completes.
                if (ArrScale.Count() > 0)
                {
                    ShowTanksMS(ds, ArrScale);
                }

                #endregion

                //加料机状态
                if (this.ISubServer.ExistGroup(this.IDeviceChannel.Name + "_HelixFillRun"))
                {
                    // Same remove-then-create pattern as the suction group. If RemoveGroup returns
                    // false, ISubGroupManualP stays unassigned and every WriteState call fails
                    // inside its own try and is only logged.
                    if (this.ISubServer.RemoveGroup(this.IDeviceChannel.Name + "_HelixFillRun"))
                    {
                        this.ISubGroupManualP = this.ISubServer.CreateGroup(this.IDeviceChannel, "HelixFillRun");
                        // HelixFillRun carries the per-bucket settings, the feeder port selections
                        // and the suction states; all button writes also go through this group.
                        this.ISubGroupManualP.DataChanged += ISubGroupManualP_DataChanged;
                        this.ISubGroupManualP.AsyncWriteComplete += new ReceiveEvent.AsyncWriteCompleteEventHandler(this.ISubGroupManualP_AsyncWriteComplete);
                    }
                }
                else
                {
                    this.ISubGroupManualP = this.ISubServer.CreateGroup(this.IDeviceChannel, "HelixFillRun");
                    this.ISubGroupManualP.DataChanged += ISubGroupManualP_DataChanged;
                    this.ISubGroupManualP.AsyncWriteComplete += new ReceiveEvent.AsyncWriteCompleteEventHandler(this.ISubGroupManualP_AsyncWriteComplete);
                }

                // For the state group only DataChanged is subscribed; nothing in this class writes
                // to it.
                if (this.ISubServer.ExistGroup(this.IDeviceChannel.Name + "_HelixFillRunState"))
                {
                    if (this.ISubServer.RemoveGroup(this.IDeviceChannel.Name + "_HelixFillRunState"))
                    {
                        this.ISubGroupHelixFillRunState = this.ISubServer.CreateGroup(this.IDeviceChannel, "HelixFillRunState");
                        this.ISubGroupHelixFillRunState.DataChanged += ISubGroupHelixFillRunState_DataChanged;
                    }
                }
                else
                {
                    this.ISubGroupHelixFillRunState = this.ISubServer.CreateGroup(this.IDeviceChannel, "HelixFillRunState");
                    this.ISubGroupHelixFillRunState.DataChanged += ISubGroupHelixFillRunState_DataChanged;
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Applies changed values from the HelixFillRun group. The handle alone chooses the target,
        /// and handles outside the listed cases are ignored. The reflection helpers catch their own
        /// exceptions, so a failure on one item does not stop the loop.
        /// </summary>
        private void ISubGroupManualP_DataChanged(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                //吸料口设定	1-12 21-32	Bool	

                //41	M加料机_吸料口选择1	1：有吸料口 0：无吸料口
                //42	M加料机_吸料口选择2	1：有吸料口 0：无吸料口
                //43	M加料机_吸料口选择3	1：有吸料口 0：无吸料口
                //51	A加料机_吸料口选择1	1：有吸料口 0：无吸料口
                //52	A加料机_吸料口选择2	1：有吸料口 0：无吸料口
                //53	A加料机_吸料口选择3	1：有吸料口 0：无吸料口

                foreach (DriverServiceEx.Device.Item item in ItemValues)
                {
                    switch (item.ClientHandle)
                    {
                        #region M吸料口设定启用状态
                        // Handles 1–12 are the M side's per-bucket settings and equal the
                        // BucketNo, matching the ClientHandle given to M boxes during layout.
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            {
                                ShowBucektState(true, item.ClientHandle, item.BooleanValue);//1-12
                            }
                            break;
                        #endregion

                        #region A吸料口设定启用状态
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                        case 27:
                        case 28:
                        case 29:
                        case 30:
                        case 31:
                        case 32:
                            {
                                // A-side handles carry an offset of 20, so subtracting it gives
                                // the BucketNo 1–12 set during layout; handle 25 updates the A box
                                // with BucketNo 5.
                                ShowBucektState(false, item.ClientHandle - 20, item.BooleanValue);//21-32
                            }
                            break;
                        #endregion

                        #region 加料机吸料口选择状态

                        // Feeder-level port selection flags; the pump buttons invert these values
                        // before writing them.
                        case 41:
                            MFeederSettingNotify.BucketSetting_1 = item.BooleanValue;
                            break;
                        case 42:
                            MFeederSettingNotify.BucketSetting_2 = item.BooleanValue;
                            break;
                        case 43:
                            MFeederSettingNotify.BucketSetting_3 = item.BooleanValue;
                            break;

                        case 51:
                            AFeederSettingNotify.BucketSetting_1 = item.BooleanValue;
                            break;
                        case 52:
                            AFeederSettingNotify.BucketSetting_2 = item.BooleanValue;
                            break;
                        case 53:
                            AFeederSettingNotify.BucketSetting_3 = item.BooleanValue;
                            break;

                        #endregion

                        #region M加料机吸料口状态

                        // Suction states arrive as decimals and the int cast truncates them.
                        case 201:
                            MFeederSettingNotify.SuctionState_1 = (int)item.DecimalValue;
                            break;
                        case 202:
                            MFeederSettingNotify.SuctionState_2 = (int)item.DecimalValue;
                            break;
                        case 203:
                            MFeederSettingNotify.SuctionState_3 = (int)item.DecimalValue;
                            break;

                        case 204:
                            // Handles 204–206 fill the three slots of MSuctionBucketNo, one per
                            // port. The array has three elements, so each length test holds, and
                            // every update recomputes BucketDraw for all M boxes and the tanks
                            // they feed.
                            if (MSuctionBucketNo.Count() > 0)
                            {
                                MSuctionBucketNo[0] = (int)item.DecimalValue;
                                ShowBucketSuctionState(true);
                            }
                            break;
                        case 205:
                            if (MSuctionBucketNo.Count() > 1)
                            {
                                MSuctionBucketNo[1] = (int)item.DecimalValue;
                                ShowBucketSuctionState(true);
                            }
                            break;
                        case 206:

                            if (MSuctionBucketNo.Count() > 2)
                            {
                                MSuctionBucketNo[2] = (int)item.DecimalValue;
                                ShowBucketSuctionState(true);
                            }
                            break;
                        #endregion

                        #region A加料机吸料口状态

                        case 211:
                            AFeederSettingNotify.SuctionState_1 = (int)item.DecimalValue;
                            break;
                        case 212:
                            AFeederSettingNotify.SuctionState_2 = (int)item.DecimalValue;
                            break;
                        case 213:
                            AFeederSettingNotify.SuctionState_3 = (int)item.DecimalValue;
                            break;

                        // Counterpart of 204–206 for the A feeder: fills ASuctionBucketNo and
                        // refreshes the A boxes and the tanks' ARuning flags.
                        case 214:
                            if (ASuctionBucketNo.Count() > 0)
                            {
                                ASuctionBucketNo[0] = (int)item.DecimalValue;
                                ShowBucketSuctionState(false);
                            }

                            break;
                        case 215:
                            if (ASuctionBucketNo.Count() > 1)
                            {
                                ASuctionBucketNo[1] = (int)item.DecimalValue;
                                ShowBucketSuctionState(false);
                            }
                            break;
                        case 216:
                            if (ASuctionBucketNo.Count() > 2)
                            {
                                ASuctionBucketNo[2] = (int)item.DecimalValue;
                                ShowBucketSuctionState(false);
                            }
                            break;
                            #endregion
                    }
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Applies changed values from the HelixFillRunState group: level flags reach boxes through
        /// ShowBucektLevel, and pause flags go straight onto the feeder objects.
        /// </summary>
        private void ISubGroupHelixFillRunState_DataChanged(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                foreach (DriverServiceEx.Device.Item item in ItemValues)
                {
                    switch (item.ClientHandle)
                    {
                        #region 高料位

                        // Handles 301–312 and 501–512 reach ShowBucektLevel with IsHigh true, and
                        // 401–412 and 601–612 with IsHigh false. The last argument alone decides
                        // which flag is written.
                        case 301:
                        case 302:
                        case 303:
                        case 304:
                        case 305:
                        case 306:
                        case 307:
                        case 308:
                        case 309:
                        case 310:
                        case 311:
                        case 312:
                            {
                                ShowBucektLevel(true, item.ClientHandle, item.BooleanValue, true);
                            }
                            break;

                        #endregion

                        #region 低料位

                        case 401:
                        case 402:
                        case 403:
                        case 404:
                        case 405:
                        case 406:
                        case 407:
                        case 408:
                        case 409:
                        case 410:
                        case 411:
                        case 412:
                            {
                                ShowBucektLevel(true, item.ClientHandle, item.BooleanValue, false);
                            }
                            break;

                        #endregion

                        #region 高料位

                        case 501:
                        case 502:
                        case 503:
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                            {
                                ShowBucektLevel(false, item.ClientHandle, item.BooleanValue, true);
                            }
                            break;

                        #endregion

                        #region 低料位

                        case 601:
                        case 602:
                        case 603:
                        case 604:
                        case 605:
                        case 606:
                        case 607:
                        case 608:
                        case 609:
                        case 610:
                        case 611:
                        case 612:
                            {
                                ShowBucektLevel(false, item.ClientHandle, item.BooleanValue, false);
                            }
                            break;

                        #endregion

                        #region 暂停状态

                        // Pause flags for the three ports: 261–263 belong to M and 271–273 to A.
                        case 261:
                            MFeederSettingNotify.Pause_1 = item.BooleanValue;
                            break;
                        case 262:
                            MFeederSettingNotify.Pause_2 = item.BooleanValue;
                            break;
                        case 263:
                            MFeederSettingNotify.Pause_3 = item.BooleanValue;
                            break;

                        case 271:
                            AFeederSettingNotify.Pause_1 = item.BooleanValue;
                            break;
                        case 272:
                            AFeederSettingNotify.Pause_2 = item.BooleanValue;
                            break;
                        case 273:
                            AFeederSettingNotify.Pause_3 = item.BooleanValue;
                            break;

                        #endregion
                    }
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Recomputes which boxes of one feeder are being drawn from and marks the matching tanks.
        /// A box is drawing when its BucketNo appears in that feeder's suction array, and the first
        /// tank with the same TankNo gets MRuning or ARuning set to match. The suction arrays start
        /// as zeros, so before the device reports, only a box whose BucketNo is 0 counts as
        /// drawing.
        /// </summary>
        private void ShowBucketSuctionState(bool M)
        {
            try
            {
                Type ADType;
                if (M)
                {
                    ADType = MFeederSettingNotify.GetType();
                }
                else
                {
                    ADType = AFeederSettingNotify.GetType();
                }

                // Every public property is read, and a value counts as a box only when its runtime
                // type name is exactly BucketSettingNotify. A null property value makes GetType
                // throw, and the catch then ends the whole scan.
                System.Reflection.PropertyInfo[] Properties = ADType.GetProperties();

                BucketSettingNotify BucketSettingNotify;

                Type ADTankType = ArrTankNotify.GetType();

                System.Reflection.PropertyInfo[] ADTankProperties = ADTankType.GetProperties();

                TankNotify TankNotify;

                foreach (var p in Properties)
                {
                    if (p != null)
                    {
                        object ADp;

                        if (M)
                        {
                            ADp = p.GetValue(MFeederSettingNotify, null);
                        }
                        else
                        {
                            ADp = p.GetValue(AFeederSettingNotify, null);
                        }

                        if (ADp.GetType().Name == "BucketSettingNotify")
                        {

                            BucketSettingNotify = null;
                            BucketSettingNotify = (BucketSettingNotify)ADp;

                            if (BucketSettingNotify != null)
                            {
                                if (M)
                                {
                                    // Example: with MSuctionBucketNo {3, 7, 0}, the boxes with
                                    // BucketNo 3 and 7 are drawing and the box with BucketNo 5 is
                                    // not.
                                    BucketSettingNotify.BucketDraw = (MSuctionBucketNo.Contains(BucketSettingNotify.BucketNo));
                                }
                                else
                                {
                                    BucketSettingNotify.BucketDraw = (ASuctionBucketNo.Contains(BucketSettingNotify.BucketNo));
                                }

                                foreach (var TankP in ADTankProperties)
                                {
                                    if (TankP != null)
                                    {
                                        object ADTankP;
                                        ADTankP = TankP.GetValue(ArrTankNotify, null);

                                        if (ADTankP.GetType().Name == "TankNotify")
                                        {
                                            TankNotify = null;
                                            TankNotify = (TankNotify)ADTankP;

                                            // Boxes with a null or empty TankNo never mark a tank;
                                            // string == compares the text by value.
                                            if (TankNotify.TankNo == BucketSettingNotify.TankNo && TankNotify.TankNo != null && TankNotify.TankNo != "")
                                            {
                                                if (M)
                                                {
                                                    // When several boxes share a TankNo, the box
                                                    // processed last decides the tank's flag.
                                                    TankNotify.MRuning = BucketSettingNotify.BucketDraw;
                                                }
                                                else
                                                {
                                                    TankNotify.ARuning = BucketSettingNotify.BucketDraw;
                                                }

                                                // Only the first tank with the matching TankNo is
                                                // updated for each box.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Sets BucketSetting on the first box of the chosen feeder whose BucketNo equals the given
        /// number; for A boxes the caller has already removed the offset of 20. Layout gives every
        /// column bucket numbers from 1 to 12, so two columns can hold the same BucketNo, and only
        /// the box that GetProperties yields first is updated.
        /// </summary>
        private void ShowBucektState(bool M, int ClientHandle, bool Value)
        {
            try
            {
                Type ADType;
                if (M)
                {
                    ADType = MFeederSettingNotify.GetType();
                }
                else
                {
                    ADType = AFeederSettingNotify.GetType();
                }

                System.Reflection.PropertyInfo[] Properties = ADType.GetProperties();

                BucketSettingNotify BucketSettingNotify;

                foreach (var p in Properties)
                {
                    if (p != null)
                    {
                        object ADp;
                        if (M)
                        {
                            ADp = p.GetValue(MFeederSettingNotify, null);
                        }
                        else
                        {
                            ADp = p.GetValue(AFeederSettingNotify, null);
                        }

                        if (ADp.GetType().Name == "BucketSettingNotify")
                        {

                            BucketSettingNotify = null;
                            BucketSettingNotify = (BucketSettingNotify)ADp;

                            if (BucketSettingNotify != null)
                            {
                                if (BucketSettingNotify.BucketNo == ClientHandle)
                                {
                                    BucketSettingNotify.BucketSetting = Value;
                                    break;
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Takes the raw state handle and stops at the first box whose BucketNo matches the reduced
        /// number; a number that matches no box changes nothing.
        /// </summary>
        private void ShowBucektLevel(bool M, int ClientHandle, bool Value, bool IsHigh)
        {
            try
            {
                Type ADType;

                if (M)
                {
                    ADType = MFeederSettingNotify.GetType();
                }
                else
                {
                    ADType = AFeederSettingNotify.GetType();
                }

                System.Reflection.PropertyInfo[] Properties = ADType.GetProperties();

                BucketSettingNotify BucketSettingNotify;

                foreach (var p in Properties)
                {
                    if (p != null)
                    {
                        object ADp;

                        if (M)
                        {
                            ADp = p.GetValue(MFeederSettingNotify, null);
                        }
                        else
                        {
                            ADp = p.GetValue(AFeederSettingNotify, null);
                        }

                        if (ADp.GetType().Name == "BucketSettingNotify")
                        {

                            BucketSettingNotify = null;
                            BucketSettingNotify = (BucketSettingNotify)ADp;

                            if (BucketSettingNotify != null)
                            {
                                // IsHigh true sets HighLevel and subtracts 300 (M) or 500 (A) from
                                // the handle. IsHigh false sets LowLevel and subtracts 400 (M) or
                                // 600 (A). Example: handle 303 with M true sets HighLevel on the
                                // box with BucketNo 3.
                                if (IsHigh)
                                {
                                    if (BucketSettingNotify.BucketNo == (M ? ClientHandle - 300 : ClientHandle - 500))
                                    {
                                        BucketSettingNotify.HighLevel = Value;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (BucketSettingNotify.BucketNo == (M ? ClientHandle - 400 : ClientHandle - 600))
                                    {
                                        BucketSettingNotify.LowLevel = Value;
                                        break;
                                    }
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Copies database details into the bucket boxes. Rows with ChannelType 1 go to M boxes and
        /// rows with 2 go to A boxes; other types are skipped. A row matches the box whose BucketNo
        /// equals its ChannelNo, and the row's BucketNo column becomes that box's TankNo.
        /// </summary>
        private void ShowBucektMS(DataSet ds)
        {
            try
            {
                // A null DataSet, or one with no tables, leaves the boxes unchanged; only the
                // first table is read.
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    Type MType = MFeederSettingNotify.GetType();
                    System.Reflection.PropertyInfo[] MProperties = MType.GetProperties();

                    Type AType = AFeederSettingNotify.GetType();
                    System.Reflection.PropertyInfo[] AProperties = AType.GetProperties();

                    // For each row every property is scanned again, and ChannelNo is parsed anew
                    // for each box compared.
                    for (var i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["ChannelType"].ToString() == "1")
                        {
                            foreach (var p in MProperties)
                            {
                                if (p != null)
                                {
                                    object ADp = p.GetValue(MFeederSettingNotify, null);
                                    if (ADp.GetType().Name == "BucketSettingNotify")
                                    {
                                        BucketSettingNotify BucketSettingNotify = (BucketSettingNotify)ADp;

                                        if (BucketSettingNotify != null)
                                        {
                                            // Int32.Parse throws on a non-numeric value or on
                                            // DBNull, whose ToString gives an empty string. The
                                            // catch logs this, and the remaining rows are not
                                            // processed.
                                            if (BucketSettingNotify.BucketNo == Int32.Parse(ds.Tables[0].Rows[i]["ChannelNo"].ToString()))
                                            {
                                                // Only the first matching box is filled, so when
                                                // columns share a BucketNo a row reaches just one of
                                                // them.
                                                BucketSettingNotify.TankNo = ds.Tables[0].Rows[i]["BucketNo"].ToString();
                                                BucketSettingNotify.MaterialNo = ds.Tables[0].Rows[i]["MaterialNo"].ToString();
                                                BucketSettingNotify.PLCBucketNo = Int32.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                                BucketSettingNotify.AreaNo = Int32.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                                break;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                        else if (ds.Tables[0].Rows[i]["ChannelType"].ToString() == "2")
                        {
                            // Same copy for the A feeder. Its boxes hold BucketNo 1–12 without the
                            // +20 used for their ClientHandle, so ChannelNo is compared with the
                            // plain bucket number.
                            foreach (var p in AProperties)
                            {
                                if (p != null)
                                {
                                    object ADp = p.GetValue(AFeederSettingNotify, null);
                                    if (ADp.GetType().Name == "BucketSettingNotify")
                                    {
                                        BucketSettingNotify BucketSettingNotify = (BucketSettingNotify)ADp;

                                        if (BucketSettingNotify != null)
                                        {
                                            if (BucketSettingNotify.BucketNo == Int32.Parse(ds.Tables[0].Rows[i]["ChannelNo"].ToString()))
                                            {
                                                BucketSettingNotify.TankNo = ds.Tables[0].Rows[i]["BucketNo"].ToString();
                                                BucketSettingNotify.MaterialNo = ds.Tables[0].Rows[i]["MaterialNo"].ToString();
                                                BucketSettingNotify.PLCBucketNo = Int32.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                                BucketSettingNotify.AreaNo = Int32.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                                break;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Fills the tank panel from the enabled channel rows of the given types and sizes its
        /// rows. The nth selected row, counting from 1, goes to the TankNotify whose IndexNo is n,
        /// so slot order follows the order of the selected rows rather than any column. A row with
        /// no matching IndexNo is skipped and not counted.
        /// </summary>
        private void ShowTanksMS(DataSet ds, Int32[] ArrScale)
        {
            try
            {
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {
                    Type MType = ArrTankNotify.GetType();
                    System.Reflection.PropertyInfo[] MProperties = MType.GetProperties();
                    int ScaleIndex = 0;
                    TankNotify TankNotify = null;

                    // For ArrScale {1, 2} the filter reads "IsEnabled=true and (ChannelType=1 or
                    // ChannelType=2) ", and for {2} it reads "IsEnabled=true and (ChannelType=2)
                    // ".
                    DataRow[] Mdr = ds.Tables[0].Select(String.Format("IsEnabled=true and (ChannelType={0}) ", String.Join(" or ChannelType=", ArrScale)));

                    for (var i = 0; i < Mdr.Count(); i++)
                    {
                        // Repeats the filter's test in code; a ChannelType that is not an integer
                        // makes Int32.Parse throw, and the catch logs it.
                        if (ArrScale.Contains(Int32.Parse(Mdr[i]["ChannelType"].ToString())) && Mdr[i]["IsEnabled"].ToString().ToUpper() == "TRUE")
                        {
                            foreach (var p in MProperties)
                            {
                                if (p != null)
                                {
                                    object ADp = p.GetValue(ArrTankNotify, null);
                                    if (ADp.GetType().Name == "TankNotify")
                                    {
                                        TankNotify = null;
                                        TankNotify = (TankNotify)ADp;

                                        if (TankNotify != null)
                                        {
                                            if (i + 1 == TankNotify.IndexNo)
                                            {
                                                // TankNo takes the row's BucketNo so that boxes
                                                // holding the same TankNo can mark this tank as
                                                // running; ShowMsg becomes BucketNo and MaterialNo
                                                // joined by a hyphen.
                                                TankNotify.TankNo = Mdr[i]["BucketNo"].ToString();
                                                TankNotify.ShowMsg = Mdr[i]["BucketNo"].ToString() + "-" + Mdr[i]["MaterialNo"].ToString();
                                                TankNotify.ShowTank = Visibility.Visible;
                                                ScaleIndex++;
                                                break;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }

                    // After the loops, TankNotify holds the last TankNotify the scan examined.
                    // This is the last filled tank when the final row found its slot, and only
                    // this tank is left-aligned.
                    if (TankNotify != null)
                    {
                        TankNotify.Horizontal = HorizontalAlignment.Left;
                    }

                    // Up to six filled tanks use one row: Length01 collapses to 0* and Length00
                    // gets 1*. With eight filled tanks, Length01 becomes 1* and Length00 becomes
                    // 2*.
                    if (ScaleIndex <= 6)
                    {
                        ArrTankNotify.Length01 = new GridLength(0, GridUnitType.Star);
                        Grid_Length.Length00 = new GridLength(1, GridUnitType.Star);
                    }
                    else
                    {
                        ArrTankNotify.Length01 = new GridLength(1, GridUnitType.Star);
                        Grid_Length.Length00 = new GridLength(2, GridUnitType.Star);
                    }
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        private void ISubGroupManualP_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {

        }

        /// <summary>
        /// 同步读吸料口
        /// </summary>
        private int[] ISubGroupSuctionSettingSyncReadComplete(DriverServiceEx.Device.Item[] ItemValues)
        {
            // MBatchCol and ADBatchCol count each feeder's used columns: they start at three and
            // drop by one for each column with no true handle. MLine is the next free slot in the
            // current column.
            int MLine = 1;
            int MBatchCol = 3;
            int ADBatchCol = 3;

            try
            {
                MLine = 1;

                // M column 1 takes handles 1–12 in ascending order, and each handle that reads
                // true fills the next of boxes 01–04 with its number as BucketNo and ClientHandle.
                // There are only four slots, so a fifth true handle advances MLine but matches no
                // case. Example: if handles 3 and 9 are true, box 01 gets 3 and box 02 gets 9.
                foreach (var item in ItemValues.Where(c => c.ClientHandle >= 1 && c.ClientHandle <= 12).OrderBy(s => s.ClientHandle))
                {
                    if (item.BooleanValue)
                    {
                        switch (MLine)
                        {
                            #region 01
                            case 1:
                                MFeederSettingNotify.BucketSettingNotify_01.BucketNo = item.ClientHandle;
                                MFeederSettingNotify.BucketSettingNotify_01.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_01.ClientHandle = item.ClientHandle;
                                break;
                            case 2:
                                MFeederSettingNotify.BucketSettingNotify_02.BucketNo = item.ClientHandle;
                                MFeederSettingNotify.BucketSettingNotify_02.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_02.ClientHandle = item.ClientHandle;
                                break;
                            case 3:
                                MFeederSettingNotify.BucketSettingNotify_03.BucketNo = item.ClientHandle;
                                MFeederSettingNotify.BucketSettingNotify_03.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_03.ClientHandle = item.ClientHandle;
                                break;
                            case 4:
                                MFeederSettingNotify.BucketSettingNotify_04.BucketNo = item.ClientHandle;
                                MFeederSettingNotify.BucketSettingNotify_04.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_04.ClientHandle = item.ClientHandle;
                                break;
                                #endregion
                        }
                        MLine++;
                    }
                }

                // No handle in this column was true, so its width is set to zero pixels and it no
                // longer counts toward the M star width.
                if (MLine == 1)
                {
                    MFeederSettingNotify.Length01 = new GridLength(0.0, GridUnitType.Pixel);
                    MBatchCol--;
                }
                MLine = 1;

                // M column 2 subtracts 12, so handle 14 becomes BucketNo 2 and can share that
                // number with handle 2 of column 1.
                foreach (var item in ItemValues.Where(c => c.ClientHandle >= 13 && c.ClientHandle <= 24).OrderBy(s => s.ClientHandle))
                {
                    if (item.BooleanValue)
                    {
                        switch (MLine)
                        {
                            #region 02
                            case 1:
                                MFeederSettingNotify.BucketSettingNotify_05.BucketNo = item.ClientHandle - 12;
                                MFeederSettingNotify.BucketSettingNotify_05.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_05.ClientHandle = item.ClientHandle - 12;
                                break;
                            case 2:
                                MFeederSettingNotify.BucketSettingNotify_06.BucketNo = item.ClientHandle - 12;
                                MFeederSettingNotify.BucketSettingNotify_06.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_06.ClientHandle = item.ClientHandle - 12;
                                break;
                            case 3:
                                MFeederSettingNotify.BucketSettingNotify_07.BucketNo = item.ClientHandle - 12;
                                MFeederSettingNotify.BucketSettingNotify_07.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_07.ClientHandle = item.ClientHandle - 12;
                                break;
                            case 4:
                                MFeederSettingNotify.BucketSettingNotify_08.BucketNo = item.ClientHandle - 12;
                                MFeederSettingNotify.BucketSettingNotify_08.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_08.ClientHandle = item.ClientHandle - 12;
                                break;
                                #endregion
                        }
                        MLine++;
                    }
                }

                if (MLine == 1)
                {
                    MFeederSettingNotify.Length02 = new GridLength(0.0, GridUnitType.Pixel);
                    MBatchCol--;
                }

                MLine = 1;
                // M column 3 subtracts 24, which again gives bucket numbers 1–12 for handles
                // 25–36.
                foreach (var item in ItemValues.Where(c => c.ClientHandle >= 25 && c.ClientHandle <= 36).OrderBy(s => s.ClientHandle))
                {
                    if (item.BooleanValue)
                    {
                        switch (MLine)
                        {
                            #region 03
                            case 1:
                                MFeederSettingNotify.BucketSettingNotify_09.BucketNo = item.ClientHandle - 24;
                                MFeederSettingNotify.BucketSettingNotify_09.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_09.ClientHandle = item.ClientHandle - 24;
                                break;
                            case 2:
                                MFeederSettingNotify.BucketSettingNotify_10.BucketNo = item.ClientHandle - 24;
                                MFeederSettingNotify.BucketSettingNotify_10.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_10.ClientHandle = item.ClientHandle - 24;
                                break;
                            case 3:
                                MFeederSettingNotify.BucketSettingNotify_11.BucketNo = item.ClientHandle - 24;
                                MFeederSettingNotify.BucketSettingNotify_11.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_11.ClientHandle = item.ClientHandle - 24;
                                break;
                            case 4:
                                MFeederSettingNotify.BucketSettingNotify_12.BucketNo = item.ClientHandle - 24;
                                MFeederSettingNotify.BucketSettingNotify_12.ShowBucket = false;
                                MFeederSettingNotify.BucketSettingNotify_12.ClientHandle = item.ClientHandle - 24;
                                break;
                                #endregion
                        }
                        MLine++;
                    }
                }

                if (MLine == 1)
                {
                    MFeederSettingNotify.Length03 = new GridLength(0.0, GridUnitType.Pixel);
                    MBatchCol--;
                }

                MLine = 1;

                // Handles 37–72 describe the A feeder in three columns of twelve. BucketNo is the
                // handle minus the column base (36, 48 or 60), and ClientHandle adds 20 to it,
                // matching the 21–32 range that ISubGroupManualP_DataChanged sends to A boxes.
                foreach (var item in ItemValues.Where(c => c.ClientHandle >= 37 && c.ClientHandle <= 48).OrderBy(s => s.ClientHandle))
                {
                    if (item.BooleanValue)
                    {
                        switch (MLine)
                        {
                            #region 05
                            case 1:
                                AFeederSettingNotify.BucketSettingNotify_01.BucketNo = item.ClientHandle - 36;
                                AFeederSettingNotify.BucketSettingNotify_01.ShowBucket = false;
                                // Example: handle 40, if it is the first true handle in this
                                // column, gives box 01 BucketNo 4 and ClientHandle 24.
                                AFeederSettingNotify.BucketSettingNotify_01.ClientHandle = item.ClientHandle - 36 + 20;
                                break;
                            case 2:
                                AFeederSettingNotify.BucketSettingNotify_02.BucketNo = item.ClientHandle - 36;
                                AFeederSettingNotify.BucketSettingNotify_02.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_02.ClientHandle = item.ClientHandle - 36 + 20;
                                break;
                            case 3:
                                AFeederSettingNotify.BucketSettingNotify_03.BucketNo = item.ClientHandle - 36;
                                AFeederSettingNotify.BucketSettingNotify_03.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_03.ClientHandle = item.ClientHandle - 36 + 20;
                                break;
                            case 4:
                                AFeederSettingNotify.BucketSettingNotify_04.BucketNo = item.ClientHandle - 36;
                                AFeederSettingNotify.BucketSettingNotify_04.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_04.ClientHandle = item.ClientHandle - 36 + 20;
                                break;
                                #endregion
                        }
                        MLine++;
                    }
                }

                if (MLine == 1)
                {
                    AFeederSettingNotify.Length01 = new GridLength(0.0, GridUnitType.Pixel);
                    ADBatchCol--;
                }

                MLine = 1;

                foreach (var item in ItemValues.Where(c => c.ClientHandle >= 49 && c.ClientHandle <= 60).OrderBy(s => s.ClientHandle))
                {
                    if (item.BooleanValue)
                    {
                        switch (MLine)
                        {
                            #region 06
                            case 1:
                                AFeederSettingNotify.BucketSettingNotify_05.BucketNo = item.ClientHandle - 48;
                                AFeederSettingNotify.BucketSettingNotify_05.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_05.ClientHandle = item.ClientHandle - 48 + 20;
                                break;
                            case 2:
                                AFeederSettingNotify.BucketSettingNotify_06.BucketNo = item.ClientHandle - 48;
                                AFeederSettingNotify.BucketSettingNotify_06.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_06.ClientHandle = item.ClientHandle - 48 + 20;
                                break;
                            case 3:
                                AFeederSettingNotify.BucketSettingNotify_07.BucketNo = item.ClientHandle - 48;
                                AFeederSettingNotify.BucketSettingNotify_07.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_07.ClientHandle = item.ClientHandle - 48 + 20;
                                break;
                            case 4:
                                AFeederSettingNotify.BucketSettingNotify_08.BucketNo = item.ClientHandle - 48;
                                AFeederSettingNotify.BucketSettingNotify_08.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_08.ClientHandle = item.ClientHandle - 48 + 20;
                                break;
                                #endregion
                        }
                        MLine++;
                    }
                }

                if (MLine == 1)
                {
                    AFeederSettingNotify.Length02 = new GridLength(0.0, GridUnitType.Pixel);
                    ADBatchCol--;
                }

                MLine = 1;

                foreach (var item in ItemValues.Where(c => c.ClientHandle >= 61 && c.ClientHandle <= 72).OrderBy(s => s.ClientHandle))
                {
                    if (item.BooleanValue)
                    {
                        switch (MLine)
                        {
                            #region 07
                            case 1:
                                AFeederSettingNotify.BucketSettingNotify_09.BucketNo = item.ClientHandle - 60;
                                AFeederSettingNotify.BucketSettingNotify_09.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_09.ClientHandle = item.ClientHandle - 60 + 20;
                                break;
                            case 2:
                                AFeederSettingNotify.BucketSettingNotify_10.BucketNo = item.ClientHandle - 60;
                                AFeederSettingNotify.BucketSettingNotify_10.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_10.ClientHandle = item.ClientHandle - 60 + 20;
                                break;
                            case 3:
                                AFeederSettingNotify.BucketSettingNotify_11.BucketNo = item.ClientHandle - 60;
                                AFeederSettingNotify.BucketSettingNotify_11.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_11.ClientHandle = item.ClientHandle - 60 + 20;
                                break;
                            case 4:
                                AFeederSettingNotify.BucketSettingNotify_12.BucketNo = item.ClientHandle - 60;
                                AFeederSettingNotify.BucketSettingNotify_12.ShowBucket = false;
                                AFeederSettingNotify.BucketSettingNotify_12.ClientHandle = item.ClientHandle - 60 + 20;
                                break;
                                #endregion
                        }
                        MLine++;
                    }
                }

                if (MLine == 1)
                {
                    AFeederSettingNotify.Length03 = new GridLength(0.0, GridUnitType.Pixel);
                    ADBatchCol--;
                }

                // The star widths split the space by used columns: 3 M columns and 1 A column give
                // Length01 3* and Length02 1*, and a feeder with no used column gets 0*.
                Grid_Length.Length01 = new GridLength(MBatchCol, GridUnitType.Star);
                Grid_Length.Length02 = new GridLength(ADBatchCol, GridUnitType.Star);

                // The returned ChannelType list filters the tanks in ShowTanksMS. {1} is returned
                // both when neither feeder has a used column and when an exception is caught, so M
                // tanks are still queried in those cases.
                if (MBatchCol > 0 && ADBatchCol > 0)
                {
                    return (new int[] { 1, 2 });
                }
                else if (MBatchCol > 0)
                {
                    return (new int[] { 1 });
                }
                else if (ADBatchCol > 0)
                {
                    return (new int[] { 2 });
                }
                return (new int[] { 1 });
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);

                return (new int[] { 1 });
            }
        }
        #endregion

        #region  按钮事件

        /// <summary>
        /// 单击吸料口设定按钮
        /// </summary>
        private void fs_z_01_ccSFClick(int ClientHanle, int BucketNo)
        {
            // Inverts the M feeder's selection for port 1, 2 or 3 and writes it to the given
            // handle; any other BucketNo writes false.
            bool Value = false;
            switch (BucketNo)
            {
                case 1:
                    Value = !MFeederSettingNotify.BucketSetting_1;
                    break;
                case 2:
                    Value = !MFeederSettingNotify.BucketSetting_2;
                    break;
                case 3:
                    Value = !MFeederSettingNotify.BucketSetting_3;
                    break;
            }

            WriteState(ClientHanle, Value);
        }

        /// <summary>
        /// Sends several handles in one asynchronous request. Only keys that exist as handles in
        /// the HelixFillRun group are sent, each copying that item's Byte and DecimalDigit; other
        /// keys are dropped, and if none match, nothing is written.
        /// </summary>
        private void WriteState(Dictionary<int, object> dicValue)
        {
            try
            {
                List<DriverServiceEx.Device.Item> AsyncWriteItems = new List<DriverServiceEx.Device.Item>();

                DriverServiceEx.Device.Item writeItem;

                // ISubGroupManualP is null until the read-complete stage creates it, so a call
                // made earlier throws here and the catch logs it.
                foreach (var item in this.ISubGroupManualP.DeviceGroup.ListItems)
                {
                    foreach (int key in dicValue.Keys)
                    {
                        if (key == item.ClientHandle)
                        {
                            writeItem = new DriverServiceEx.Device.Item();
                            writeItem.ClientHandle = item.ClientHandle;
                            writeItem.Byte = item.Byte;
                            writeItem.DecimalDigit = item.DecimalDigit;
                            writeItem.Value = dicValue[key];
                            AsyncWriteItems.Add(writeItem);
                            break;
                        }
                    }
                }

                if (AsyncWriteItems.Count > 0)
                {
                    // The notify objects are not changed here; they follow the device's reply
                    // through ISubGroupManualP_DataChanged.
                    this.ISubGroupManualP.AsyncWrite(AsyncWriteItems.ToArray(), this.ISubGroupManualP.DeviceGroup.TransactionID);
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Single-handle form: sends Value through the first group item with that handle; a handle
        /// the group does not contain sends nothing.
        /// </summary>
        private void WriteState(int ClientHanle, bool Value)
        {
            try
            {
                List<DriverServiceEx.Device.Item> AsyncWriteItems = new List<DriverServiceEx.Device.Item>();

                DriverServiceEx.Device.Item writeItem;

                foreach (var item in this.ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (item.ClientHandle == ClientHanle)
                    {
                        writeItem = new DriverServiceEx.Device.Item();
                        writeItem.ClientHandle = item.ClientHandle;
                        writeItem.Byte = item.Byte;
                        writeItem.DecimalDigit = item.DecimalDigit;
                        writeItem.Value = Value;
                        AsyncWriteItems.Add(writeItem);
                        break;
                    }
                }

                if (AsyncWriteItems.Count > 0)
                {
                    this.ISubGroupManualP.AsyncWrite(AsyncWriteItems.ToArray(), this.ISubGroupManualP.DeviceGroup.TransactionID);
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Toggles one M bucket: finds the box whose BucketNo equals Index, inverts its
        /// BucketSetting, and writes that value together with the box's AreaNo and PLCBucketNo.
        /// Example: Index 5 writes ClientHanle, AreaNo to handle 65 and PLCBucketNo to handle 85,
        /// all in one request.
        /// </summary>
        private void MccHopper_ccClick(int ClientHanle, int Index)
        {
            try
            {
                bool Value = false;

                Type ADType = MFeederSettingNotify.GetType();

                System.Reflection.PropertyInfo[] Properties = ADType.GetProperties();

                BucketSettingNotify BucketSettingNotify;

                Dictionary<int, object> ADDic = new Dictionary<int, object>();

                foreach (var p in Properties)
                {
                    if (p != null)
                    {

                        object ADp = p.GetValue(MFeederSettingNotify, null);
                        if (ADp.GetType().Name == "BucketSettingNotify")
                        {

                            BucketSettingNotify = null;
                            BucketSettingNotify = (BucketSettingNotify)ADp;

                            if (BucketSettingNotify != null)
                            {
                                if (BucketSettingNotify.BucketNo == Index)
                                {
                                    Value = !BucketSettingNotify.BucketSetting;
                                    ADDic.Add(ClientHanle, Value);
                                    // Dictionary.Add throws if ClientHanle equals Index + 60 or
                                    // Index + 80; the catch logs it and nothing is written.
                                    ADDic.Add(Index + 60, BucketSettingNotify.AreaNo);
                                    ADDic.Add(Index + 80, BucketSettingNotify.PLCBucketNo);
                                    break;
                                }
                            }

                        }
                    }
                }

                if (ADDic.Count > 0)
                {
                    WriteState(ADDic);
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        /// <summary>
        /// Same toggle for the A feeder. AreaNo and PLCBucketNo go to Index + 60 and Index + 80
        /// just as in the M handler, so for the same Index both feeders write the same pair of
        /// handles.
        /// </summary>
        private void AccHopper_ccClick(int ClientHanle, int Index)
        {
            try
            {
                bool Value = false;

                Type ADType = AFeederSettingNotify.GetType();

                System.Reflection.PropertyInfo[] Properties = ADType.GetProperties();

                BucketSettingNotify BucketSettingNotify;
                Dictionary<int, object> ADDic = new Dictionary<int, object>();

                foreach (var p in Properties)
                {
                    if (p != null)
                    {
                        object ADp = p.GetValue(AFeederSettingNotify, null);
                        if (ADp.GetType().Name == "BucketSettingNotify")
                        {
                            BucketSettingNotify = null;
                            BucketSettingNotify = (BucketSettingNotify)ADp;

                            if (BucketSettingNotify != null)
                            {
                                if (BucketSettingNotify.BucketNo == Index)
                                {
                                    Value = !BucketSettingNotify.BucketSetting;
                                    ADDic.Add(ClientHanle, Value);
                                    ADDic.Add(Index + 60, BucketSettingNotify.AreaNo);
                                    ADDic.Add(Index + 80, BucketSettingNotify.PLCBucketNo);
                                    break;
                                }
                            }
                        }

                    }
                }

                if (ADDic.Count > 0)
                {
                    WriteState(ADDic);
                }
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        //点击吸料口按钮
        private void MccPump_ccClick(int ClientHanle, int Index)
        {
            // Inverts the M feeder's selection for port 1–3 and writes it; any other Index writes
            // false. Failures are caught inside WriteState.
            bool Value = false;

            switch (Index)
            {
                case 1:
                    Value = !MFeederSettingNotify.BucketSetting_1;
                    break;
                case 2:
                    Value = !MFeederSettingNotify.BucketSetting_2;
                    break;
                case 3:
                    Value = !MFeederSettingNotify.BucketSetting_3;
                    break;
            }

            WriteState(ClientHanle, Value);
        }

        /// <summary>
        /// A-feeder counterpart of MccPump_ccClick; it reads BucketSetting_1..3 from
        /// AFeederSettingNotify.
        /// </summary>
        private void AccPump_ccClick(int ClientHanle, int Index)
        {
            try
            {
                bool Value = false;

                switch (Index)
                {
                    case 1:
                        Value = !AFeederSettingNotify.BucketSetting_1;
                        break;
                    case 2:
                        Value = !AFeederSettingNotify.BucketSetting_2;
                        break;
                    case 3:
                        Value = !AFeederSettingNotify.BucketSetting_3;
                        break;
                }

                WriteState(ClientHanle, Value);
            }
            catch (Exception fex)
            {
                global::Common.Log.GetIns().WriteErrorLog(fex, global::Common.Log.LogType.加料机);
            }
        }

        #endregion

    }

}
