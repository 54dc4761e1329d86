/*
 * Drives a panel for two feeder sides, M and A, against the device channel that matches the
 * machine ID. Each side has up to twelve hoppers and three fill lines. On load the control
 * rebuilds two subscription groups on the shared server. A single read of the suction-setting
 * group decides which hopper slots exist and lays out the grid rows; database rows then fill in
 * each hopper's material, PLC hopper number and area number. The fill-run group sends live values
 * through DataChanged into the two FeederSettingNotify objects bound to GridM and GridA, and user
 * toggles go back out through WriteState as asynchronous writes on that same group, so the group
 * must exist before any write. Hoppers are found by reflection over the notify objects' properties
 * and matched on BucketNo.
 */
using AutoScale.BLL.AWS;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.ReceiveEvent;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// HelixFillRun_1.xaml 的交互逻辑
    /// </summary>
    public partial class HelixFillRun_1 : UserControl
    {
        /// <summary>
        /// Shared subsystem server, taken from SubsystemSetting on load; it holds the named groups
        /// that this control removes and recreates.
        /// </summary>
        ISubServer ISubServer = null;
        /// <summary>
        /// Device channel for this machine; when no channel matches, it is null, the group lookups
        /// after it throw, and setup is logged and abandoned.
        /// </summary>
        Channel<Group<Item>> IDeviceChannel;
        /// <summary>
        /// Fill-run group: the source of DataChanged updates and the only target of both WriteState
        /// overloads.
        /// </summary>
        ISubGroup ISubGroupManualP;
        /// <summary>
        /// Suction-setting group, read once after load to decide which hopper slots are in use and
        /// how the rows are laid out.
        /// </summary>
        ISubGroup ISubGroupSuctionSetting;
        /// <summary>
        /// Bound to GridM; its hopper properties, fill settings and suction states are set from
        /// device items and searched by reflection.
        /// </summary>
        FeederSettingNotify MFeederSettingNotify = new FeederSettingNotify();
        /// <summary>
        /// Bound to GridA; the A-side counterpart of MFeederSettingNotify, filled from a separate
        /// range of client handles.
        /// </summary>
        FeederSettingNotify AFeederSettingNotify = new FeederSettingNotify();
        /// <summary>
        /// Set only by the parameterised constructor; with the parameterless one it stays null, and
        /// reading MachineID on load throws into the logged catch.
        /// </summary>
        SystemSetting systemSetting;
        /// <summary>
        /// Source of the channel rows for this machine, queried each time the suction-setting read
        /// completes.
        /// </summary>
        B_TanksConfig btc = new B_TanksConfig();
        /// <summary>
        /// Hopper numbers the three M fill lines are currently drawing from, filled by items 204 to
        /// 206; any hopper whose BucketNo appears here is shown as drawing.
        /// </summary>
        int[] MSuctionBucketNo = new int[3];
        /// <summary>
        /// A-side counterpart of MSuctionBucketNo, filled by items 214 to 216.
        /// </summary>
        int[] ASuctionBucketNo = new int[3];
        public HelixFillRun_1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Keeps the setting whose MachineID selects both the device channel and the database rows
        /// used on load.
        /// </summary>
        public HelixFillRun_1(SystemSetting systemSetting)
        {
            InitializeComponent();
            this.systemSetting = systemSetting;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Client handles 41 to 43 and 51 to 53 match the DataChanged cases that set
                // BucketSetting_1 to _3 on each side; FillNo 1 to 3 number the three fill lines on
                // both sides.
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


                
                // Each grid binds to its own side's object, and every later device update is
                // written into these objects rather than into controls.
                GridM.DataContext = MFeederSettingNotify;
                GridA.DataContext = AFeederSettingNotify;
                ISubServer = SubsystemSetting.ISubServer;
                // MachineID is compared with LineNo as text, so machine 3 matches a channel whose
                // LineNo is "3"; only the first match is used.
                IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();
                Group<Item> GroupFR = IDeviceChannel.ListItems.Where(nn => nn.Name == "HelixFillRun").FirstOrDefault();
                Group<Item> GroupSS = IDeviceChannel.ListItems.Where(nn => nn.Name == "HelixSuctionSetting").FirstOrDefault();
                // Server group names are the channel name plus a suffix, so channel L1 gives
                // L1_HelixSuctionSetting. An existing group is removed before a fresh one is
                // created; if the removal fails, the field stays null and the read below is
                // skipped.
                if (ISubServer.ExistGroup(IDeviceChannel.Name + "_HelixSuctionSetting"))
                {
                    if (ISubServer.RemoveGroup(IDeviceChannel.Name + "_HelixSuctionSetting"))
                    {
                        ISubGroupSuctionSetting = ISubServer.CreateGroup(IDeviceChannel, "HelixSuctionSetting");
                    }
                }
                else
                {
                    ISubGroupSuctionSetting = ISubServer.CreateGroup(IDeviceChannel, "HelixSuctionSetting");
                }
                // ShowBucektMS matches database rows on BucketNo, so it runs once the read has given
                // the hoppers their numbers. Rows with no matching hopper are skipped.
                if (ISubGroupSuctionSetting != null)
                {
                    // The handler is attached before AsyncRead is issued, so the completion cannot
                    // arrive before anything is listening.
                    ISubGroupSuctionSetting.AsyncReadComplete += (ItemValues, requestHandle) =>
                    {
                        // Layout runs first in the callback. Any exception inside it is caught and
                        // logged there, so the database rows are still loaded and applied to
                        // whatever slots were numbered.
                        ISubGroupSuctionSettingSyncReadComplete(ItemValues);
                        // The channel rows are fetched again on every completion of this read, and
                        // the read is issued once per load.
                        DataSet ds = btc.GetMachineChannels(systemSetting.MachineID);
                        ShowBucektMS(ds);
                    };
                    // The result comes back only through the AsyncReadComplete handler above;
                    // nothing is read synchronously here.
                    ISubGroupSuctionSetting.AsyncRead(null, ISubGroupSuctionSetting.DeviceGroup.TransactionID);
                }

                // Same remove-then-create pattern for the fill-run group. Handlers are attached
                // only when a group is actually created, so a failed removal leaves
                // ISubGroupManualP null, and every later WriteState call throws inside its own try
                // and is only logged.
                if (ISubServer.ExistGroup(IDeviceChannel.Name + "_HelixFillRun"))
                {
                    if (ISubServer.RemoveGroup(IDeviceChannel.Name + "_HelixFillRun"))
                    {
                        ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, "HelixFillRun");
                        ISubGroupManualP.DataChanged += ISubGroupManualP_DataChanged;
                        ISubGroupManualP.AsyncWriteComplete += ISubGroupManualP_AsyncWriteComplete;
                    }
                }
                else
                {
                    ISubGroupManualP = ISubServer.CreateGroup(IDeviceChannel, "HelixFillRun");
                    ISubGroupManualP.DataChanged += ISubGroupManualP_DataChanged;
                    ISubGroupManualP.AsyncWriteComplete += ISubGroupManualP_AsyncWriteComplete;
                }
             


            }
            catch (Exception ex)
            {
                // Any setup failure, such as a missing channel or group, is logged and leaves the
                // control partly set up with no retry.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }

        /// <summary>
        /// Dispatches each changed item on its client handle. Handles 1 to 12 are M hopper on/off
        /// states and 21 to 32 the A ones; 41 to 43 and 51 to 53 are the three fill settings per
        /// side; 201 to 203 and 211 to 213 are suction states; 204 to 206 and 214 to 216 are the
        /// hopper numbers each fill line is drawing. Any other handle, with or without an empty
        /// case, changes nothing.
        /// </summary>
        private void ISubGroupManualP_DataChanged(Item[] ItemValues, object requestHandle)
        {
            try
            {
                foreach (Item info in ItemValues)
                {
                    switch (info.ClientHandle)
                    {
                        case 1:
                            // M side: the client handle itself is the hopper number, matching the
                            // BucketNo and ClientHandle that the layout gives slots in M row 0.
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 2:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 3:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 4:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 5:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 6:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 7:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 8:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 9:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 10:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 11:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;
                        case 12:
                            ShowBucektState(true, info.ClientHandle, info.BooleanValue);
                            break;


                        case 21:
                            // A side: subtracting 20 turns handle 25 into hopper 5, the BucketNo
                            // of the A slot whose ClientHandle the layout set to 25.
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 22:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 23:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 24:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 25:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 26:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 27:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 28:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 29:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 30:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 31:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;
                        case 32:
                            ShowBucektState(false, info.ClientHandle - 20, info.BooleanValue);
                            break;

                        // Handles 13 to 20, 33 to 40 and 44 to 50 reach empty cases and leave all
                        // state unchanged.
                        case 13:
                            break;
                        case 14:
                            break;
                        case 15:
                            break;
                        case 16:
                            break;
                        case 17:
                            break;
                        case 18:
                            break;
                        case 19:
                            break;
                        case 20:
                            break;

                        case 33:
                            break;
                        case 34:
                            break;
                        case 35:
                            break;
                        case 36:
                            break;
                        case 37:
                            break;
                        case 38:
                            break;
                        case 39:
                            break;
                        case 40:
                            break;


                        case 41:
                            // Fill setting flags; the SF click handlers read these back to write
                            // the opposite value, so these are the only place the displayed flag
                            // changes.
                            MFeederSettingNotify.BucketSetting_1 = info.BooleanValue;
                            break;
                        case 42:
                            MFeederSettingNotify.BucketSetting_2 = info.BooleanValue;
                            break;
                        case 43:
                            MFeederSettingNotify.BucketSetting_3 = info.BooleanValue;
                            break;
                        case 44:
                            break;
                        case 45:
                            break;
                        case 46:
                            break;
                        case 47:
                            break;
                        case 48:
                            break;
                        case 49:
                            break;
                        case 50:
                            break;

                        case 51:
                            AFeederSettingNotify.BucketSetting_1 = info.BooleanValue;
                            break;
                        case 52:
                            AFeederSettingNotify.BucketSetting_2 = info.BooleanValue;
                            break;
                        case 53:
                            AFeederSettingNotify.BucketSetting_3 = info.BooleanValue;
                            break;

                        case 201:
                            // The cast truncates DecimalValue, so a reported 2.7 becomes suction
                            // state 2.
                            MFeederSettingNotify.SuctionState_1 = (int)info.DecimalValue;
                            break;
                        case 202:
                            MFeederSettingNotify.SuctionState_2 = (int)info.DecimalValue;
                            break;
                        case 203:
                            MFeederSettingNotify.SuctionState_3 = (int)info.DecimalValue;
                            break;
                        case 204:
                            // The arrays are created with three entries and never replaced, so
                            // these length checks always pass. After each new hopper number, every
                            // M hopper's drawing flag is recomputed from all three entries.
                            if (MSuctionBucketNo.Count() > 0)
                            {
                                MSuctionBucketNo[0] = (int)info.DecimalValue;
                                ShowBucketSuctionState(true);
                            }
                            break;
                        case 205:
                            if (MSuctionBucketNo.Count() > 1)
                            {
                                MSuctionBucketNo[1] = (int)info.DecimalValue;
                                ShowBucketSuctionState(true);
                            }
                            break;
                        case 206:
                            if (MSuctionBucketNo.Count() > 2)
                            {
                                MSuctionBucketNo[2] = (int)info.DecimalValue;
                                ShowBucketSuctionState(true);
                            }
                            break;




                        // Handles 207 to 210 are ignored.
                        case 207:
                            break;
                        case 208:
                            break;
                        case 209:
                            break;
                        case 210:
                            break;

                        case 211:
                            // A-side suction states follow the M pattern with handles offset by
                            // ten.
                            AFeederSettingNotify.SuctionState_1 = (int)info.DecimalValue;
                            break;
                        case 212:
                            AFeederSettingNotify.SuctionState_2 = (int)info.DecimalValue;
                            break;
                        case 213:
                            AFeederSettingNotify.SuctionState_3 = (int)info.DecimalValue;
                            break;
                        case 214:
                            if (ASuctionBucketNo.Count() > 0) {
                                // Same as items 204 to 206 for the A side; the recompute scans
                                // only AFeederSettingNotify.
                                ASuctionBucketNo[0] = (int)info.DecimalValue;
                                ShowBucketSuctionState(false);
                            }
                            break;
                        case 215:
                            if (ASuctionBucketNo.Count() > 1)
                            {
                                ASuctionBucketNo[1] = (int)info.DecimalValue;
                                ShowBucketSuctionState(false);
                            }
                            break;
                        case 216:
                            if (ASuctionBucketNo.Count() > 2)
                            {
                                ASuctionBucketNo[2] = (int)info.DecimalValue;
                                ShowBucketSuctionState(false);
                            }
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                // One failing item ends the loop, so the rest of the batch is dropped while
                // earlier items keep their new values.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }
        /// <summary>
        /// 显示料斗吸料状态
        /// </summary>
        private void ShowBucketSuctionState(bool M)
        {
            try
            {
                Type t;
                if (M)
                {
                    t = MFeederSettingNotify.GetType();
                }
                else
                {
                    t = AFeederSettingNotify.GetType();
                }

                // Every public property of the chosen object is scanned, and only values whose
                // runtime type is named BucketSettingNotify are treated as hoppers; fill settings
                // and suction states are passed over.
                PropertyInfo[] pInfo = t.GetProperties();
                BucketSettingNotify BSN;
                foreach (PropertyInfo p in pInfo)
                {
                    if (p != null)
                    {
                        object o;
                        if (M)
                        {
                            o = p.GetValue(MFeederSettingNotify, null);
                        }
                        else
                        {
                            o = p.GetValue(AFeederSettingNotify, null);
                        }
                        // The comparison uses the type's simple name, so a value of a derived
                        // class with another name is not treated as a hopper.
                        if (o.GetType().Name == "BucketSettingNotify")
                        {
                            BSN = null;
                            BSN = (BucketSettingNotify)o;
                            if (BSN != null)
                            {
                                // Example: with MSuctionBucketNo {3, 7, 7}, hoppers numbered 3 and
                                // 7 get BucketDraw true and every other hopper on that side gets
                                // false. A hopper stops showing as drawing as soon as no fill line
                                // reports its number.
                                BSN.BucketDraw = (M ? MSuctionBucketNo : ASuctionBucketNo).Contains(BSN.BucketNo);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }
        /// <summary>
        /// 显示料斗关闭状态
        /// </summary>
        /// <param name="M">1：M 0：A</param>
        /// <param name="ClientHandle">料斗号</param>
        private void ShowBucektState(bool M, int ClientHandle, bool Value)
        {
            try
            {
                Type t;
                if (M)
                {
                    t = MFeederSettingNotify.GetType();
                }
                else
                {
                    t = AFeederSettingNotify.GetType();
                }

                // Hoppers are scanned in reflection order, and only the first whose BucketNo
                // equals the given number is updated. M rows can repeat numbers, since handles 3
                // and 15 both give hopper 3, and then only the first one found changes; if no
                // hopper has the number, nothing changes.
                PropertyInfo[] pInfo = t.GetProperties();
                BucketSettingNotify BSN;
                foreach (PropertyInfo p in pInfo)
                {
                    if (p != null)
                    {
                        object o;
                        if (M)
                        {
                            o = p.GetValue(MFeederSettingNotify, null);
                        }
                        else
                        {
                            o = p.GetValue(AFeederSettingNotify, null);
                        }
                        if (o.GetType().Name == "BucketSettingNotify")
                        {
                            BSN = null;
                            BSN = (BucketSettingNotify)o;
                            if (BSN != null)
                            {
                                if (BSN.BucketNo == ClientHandle)
                                {
                                    BSN.BucketSetting = Value;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }
        /// <summary>
        /// 显示料斗料仓信息
        /// </summary>
        private void ShowBucektMS(DataSet ds)
        {
            try
            {
                // Only the first table is read, and a null or empty DataSet leaves all hoppers as
                // they are.
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0)
                {


                    Type MT = MFeederSettingNotify.GetType();
                    PropertyInfo[] pInfo = MT.GetProperties();
                    Type AT = AFeederSettingNotify.GetType();

                    PropertyInfo[] pInfo_A = AT.GetProperties();

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // ChannelType "1" rows go to the M side and "2" rows to the A side; rows
                        // of any other type are skipped.
                        if (ds.Tables[0].Rows[i]["ChannelType"].ToString() == "1")
                        {
                            foreach (PropertyInfo p in pInfo)
                            {
                                if (p != null)
                                {
                                    object o = p.GetValue(MFeederSettingNotify, null);
                                    if (o.GetType().Name == "BucketSettingNotify")
                                    {
                                        BucketSettingNotify BSN = (BucketSettingNotify)o;
                                        if (BSN != null)
                                        {
                                            // ChannelNo is parsed on each comparison. Text that is
                                            // not an integer throws, and the catch then abandons
                                            // every remaining row.
                                            if (BSN.BucketNo == int.Parse(ds.Tables[0].Rows[i]["ChannelNo"].ToString()))
                                            {
                                                // Example: a row with BucketNo 5 and MaterialNo 1007
                                                // shows "5-1007". The PLCBucketNo and AreaNo stored
                                                // here are what the ST click handlers later write to
                                                // the device.
                                                BSN.MaterialNo = ds.Tables[0].Rows[i]["BucketNo"].ToString() + "-" + ds.Tables[0].Rows[i]["MaterialNo"].ToString();
                                                BSN.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                                BSN.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (ds.Tables[0].Rows[i]["ChannelType"].ToString() == "2")
                        {
                            // Same matching for the A side, against AFeederSettingNotify's
                            // hoppers.
                            foreach (PropertyInfo p in pInfo_A)
                            {
                                if (p != null)
                                {
                                    object o = p.GetValue(AFeederSettingNotify, null);
                                    if (o.GetType().Name == "BucketSettingNotify")
                                    {
                                        BucketSettingNotify BSN = (BucketSettingNotify)o;
                                        if (BSN != null)
                                        {
                                            if (BSN.BucketNo == int.Parse(ds.Tables[0].Rows[i]["ChannelNo"].ToString()))
                                            {
                                                BSN.MaterialNo = ds.Tables[0].Rows[i]["BucketNo"].ToString() + "-" + ds.Tables[0].Rows[i]["MaterialNo"].ToString();
                                                BSN.PLCBucketNo = int.Parse(ds.Tables[0].Rows[i]["PLCBucketNo"].ToString());
                                                BSN.AreaNo = int.Parse(ds.Tables[0].Rows[i]["AreaNo"].ToString());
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }

        private void ISubGroupManualP_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
        }


        /// <summary>
        /// 读取料仓情况
        /// </summary>
        /// <param name="ItemValues"></param>
        private void ISubGroupSuctionSettingSyncReadComplete(Item[] ItemValues)
        {
            try
            {
              
                    // MIndex and AIndex give the next free slot within a row. M_R_Count and
                    // A_R_Count start at three rows per side and drop by one for each row with no
                    // active hopper.
                    int MIndex = 1;
                    int AIndex = 1;
                    int M_R_Count = 3;
                    int A_R_Count = 3;
                    // Handles 1 to 12 form M row 0: each true value, taken in ascending handle
                    // order, fills the next of slots 01 to 04. A fifth or later true value still
                    // advances MIndex but matches no case, so it is not shown.
                    foreach (Item info in ItemValues.Where(c => c.ClientHandle >= 1 && c.ClientHandle <= 12).OrderBy(s => s.ClientHandle))
                    {
                        if (info.BooleanValue)
                        {
                            switch (MIndex)
                            {
                                case 1:
                                    // In M row 0, the hopper number and client handle both equal
                                    // the item handle, which is what DataChanged passes on for
                                    // handles 1 to 12.
                                    MFeederSettingNotify.BucketSettingNotify_01.BucketNo = info.ClientHandle;
                                    MFeederSettingNotify.BucketSettingNotify_01.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_01.ClientHandle = info.ClientHandle;
                                    break;
                                case 2:
                                    MFeederSettingNotify.BucketSettingNotify_02.BucketNo = info.ClientHandle;
                                    MFeederSettingNotify.BucketSettingNotify_02.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_02.ClientHandle = info.ClientHandle;
                                    break;
                                case 3:
                                    MFeederSettingNotify.BucketSettingNotify_03.BucketNo = info.ClientHandle;
                                    MFeederSettingNotify.BucketSettingNotify_03.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_03.ClientHandle = info.ClientHandle;
                                    break;
                                case 4:
                                    MFeederSettingNotify.BucketSettingNotify_04.BucketNo = info.ClientHandle;
                                    MFeederSettingNotify.BucketSettingNotify_04.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_04.ClientHandle = info.ClientHandle;
                                    break;
                            }
                            MIndex++;

                        }
                    }
                    // No active hopper in this range, so the row collapses to zero height and is
                    // no longer counted.
                    if (MIndex == 1) {
                        GridM.RowDefinitions[0].Height = new GridLength(0);
                        M_R_Count--;
                    }

                    MIndex = 1;
                    // Handles 13 to 24 form M row 1 with slots 05 to 08. Subtracting 12 numbers
                    // them 1 to 12 again, so handle 15 becomes hopper 3, the same number handle 3
                    // gives in row 0.
                    foreach (Item info in ItemValues.Where(c => c.ClientHandle >= 13 && c.ClientHandle <= 24).OrderBy(s => s.ClientHandle))
                    {

                        if (info.BooleanValue)
                        {

                            switch (MIndex)
                            {
                                case 1:
                                    MFeederSettingNotify.BucketSettingNotify_05.BucketNo = info.ClientHandle - 12;
                                    MFeederSettingNotify.BucketSettingNotify_05.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_05.ClientHandle = info.ClientHandle - 12;
                                    break;
                                case 2:
                                    MFeederSettingNotify.BucketSettingNotify_06.BucketNo = info.ClientHandle - 12;
                                    MFeederSettingNotify.BucketSettingNotify_06.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_06.ClientHandle = info.ClientHandle - 12;
                                    break;
                                case 3:
                                    MFeederSettingNotify.BucketSettingNotify_07.BucketNo = info.ClientHandle - 12;
                                    MFeederSettingNotify.BucketSettingNotify_07.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_07.ClientHandle = info.ClientHandle - 12;
                                    break;
                                case 4:
                                    MFeederSettingNotify.BucketSettingNotify_08.BucketNo = info.ClientHandle - 12;
                                    MFeederSettingNotify.BucketSettingNotify_08.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_08.ClientHandle = info.ClientHandle - 12;
                                    break;
                            }
                            MIndex++;

                        }
                    }
                    if (MIndex == 1)
                    {
                        GridM.RowDefinitions[1].Height = new GridLength(0);
                        M_R_Count--;
                    }


                    MIndex = 1;
                    // Handles 25 to 36 form M row 2 with slots 09 to 12, numbered by subtracting
                    // 24.
                    foreach (Item info in ItemValues.Where(c => c.ClientHandle >= 25 && c.ClientHandle <= 36).OrderBy(s=> s.ClientHandle))
                    {

                        if (info.BooleanValue)
                        {
                            switch (MIndex)
                            {
                                case 1:
                                    MFeederSettingNotify.BucketSettingNotify_09.BucketNo = info.ClientHandle - 24;
                                    MFeederSettingNotify.BucketSettingNotify_09.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_09.ClientHandle = info.ClientHandle - 24;
                                    break;
                                case 2:
                                    MFeederSettingNotify.BucketSettingNotify_10.BucketNo = info.ClientHandle - 24;
                                    MFeederSettingNotify.BucketSettingNotify_10.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_10.ClientHandle = info.ClientHandle - 24;
                                    break;
                                case 3:
                                    MFeederSettingNotify.BucketSettingNotify_11.BucketNo = info.ClientHandle - 24;
                                    MFeederSettingNotify.BucketSettingNotify_11.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_11.ClientHandle = info.ClientHandle - 24;
                                    break;
                                case 4:
                                    MFeederSettingNotify.BucketSettingNotify_12.BucketNo = info.ClientHandle - 24;
                                    MFeederSettingNotify.BucketSettingNotify_12.ShowBucket = false;
                                    MFeederSettingNotify.BucketSettingNotify_12.ClientHandle = info.ClientHandle - 24;
                                    break;
                            }
                            MIndex++;
                        }
                    }
                    if (MIndex == 1)
                    {
                        GridM.RowDefinitions[2].Height = new GridLength(0);
                        M_R_Count--;
                    }



                    // Handles 37 to 48 form A row 0; AIndex still holds its starting value of 1
                    // here.
                    foreach (Item info in ItemValues.Where(c => c.ClientHandle >= 37 && c.ClientHandle <= 48).OrderBy(s => s.ClientHandle))
                    {
                        if (info.BooleanValue)
                        {

                            
                            switch (AIndex)
                            {
                                case 1:
                                    AFeederSettingNotify.BucketSettingNotify_01.BucketNo = info.ClientHandle - 36;
                                    AFeederSettingNotify.BucketSettingNotify_01.ShowBucket = false;
                                    // An A slot's client handle is its hopper number plus 20, so
                                    // handle 40 gives hopper 4 with client handle 24, which
                                    // DataChanged maps back to A-side hopper 4.
                                    AFeederSettingNotify.BucketSettingNotify_01.ClientHandle = info.ClientHandle - 36 + 20;
                                    break;
                                case 2:
                                    AFeederSettingNotify.BucketSettingNotify_02.BucketNo = info.ClientHandle - 36;
                                    AFeederSettingNotify.BucketSettingNotify_02.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_02.ClientHandle = info.ClientHandle - 36 + 20;
                                    break;
                                case 3:
                                    AFeederSettingNotify.BucketSettingNotify_03.BucketNo = info.ClientHandle - 36;
                                    AFeederSettingNotify.BucketSettingNotify_03.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_03.ClientHandle = info.ClientHandle - 36 + 20;
                                    break;
                                case 4:
                                    AFeederSettingNotify.BucketSettingNotify_04.BucketNo = info.ClientHandle - 36;
                                    AFeederSettingNotify.BucketSettingNotify_04.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_04.ClientHandle = info.ClientHandle - 36 + 20;
                                    break;
                            }
                            AIndex++;
                        }
                    }
                    if (AIndex == 1)
                    {
                        GridA.RowDefinitions[0].Height = new GridLength(0);
                        A_R_Count--;
                    }
                    AIndex = 1;
                    // A row 1: handles 49 to 60, with hopper number equal to the handle minus 48.
                    foreach (Item info in ItemValues.Where(c => c.ClientHandle >= 49 && c.ClientHandle <= 60).OrderBy(s => s.ClientHandle))
                    {

                        if (info.BooleanValue)
                        {

                            switch (AIndex)
                            {
                                case 1:
                                    AFeederSettingNotify.BucketSettingNotify_05.BucketNo = info.ClientHandle - 48;
                                    AFeederSettingNotify.BucketSettingNotify_05.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_05.ClientHandle = info.ClientHandle - 48 + 20;
                                    break;
                                case 2:
                                    AFeederSettingNotify.BucketSettingNotify_06.BucketNo = info.ClientHandle - 48;
                                    AFeederSettingNotify.BucketSettingNotify_06.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_06.ClientHandle = info.ClientHandle - 48 + 20;
                                    break;
                                case 3:
                                    AFeederSettingNotify.BucketSettingNotify_07.BucketNo = info.ClientHandle - 48;
                                    AFeederSettingNotify.BucketSettingNotify_07.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_07.ClientHandle = info.ClientHandle - 48 + 20;
                                    break;
                                case 4:
                                    AFeederSettingNotify.BucketSettingNotify_08.BucketNo = info.ClientHandle - 48;
                                    AFeederSettingNotify.BucketSettingNotify_08.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_08.ClientHandle = info.ClientHandle - 48 + 20;
                                    break;
                            }
                            AIndex++;
                        }
                    }
                    if (AIndex == 1)
                    {
                        GridA.RowDefinitions[1].Height = new GridLength(0);
                        A_R_Count--;
                    }

                    AIndex = 1;
                    // A row 2: handles 61 to 72, with hopper number equal to the handle minus 60.
                    foreach (Item info in ItemValues.Where(c => c.ClientHandle >= 61 && c.ClientHandle <= 72).OrderBy(s => s.ClientHandle))
                    {

                        if (info.BooleanValue)
                        {

                            switch (AIndex)
                            {
                                case 1:
                                    AFeederSettingNotify.BucketSettingNotify_09.BucketNo = info.ClientHandle - 60;
                                    AFeederSettingNotify.BucketSettingNotify_09.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_09.ClientHandle = info.ClientHandle - 60 + 20;
                                    break;
                                case 2:
                                    AFeederSettingNotify.BucketSettingNotify_10.BucketNo = info.ClientHandle - 60;
                                    AFeederSettingNotify.BucketSettingNotify_10.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_10.ClientHandle = info.ClientHandle - 60 + 20;
                                    break;
                                case 3:
                                    AFeederSettingNotify.BucketSettingNotify_11.BucketNo = info.ClientHandle - 60;
                                    AFeederSettingNotify.BucketSettingNotify_11.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_11.ClientHandle = info.ClientHandle - 60 + 20;
                                    break;
                                case 4:
                                    AFeederSettingNotify.BucketSettingNotify_12.BucketNo = info.ClientHandle - 60;
                                    AFeederSettingNotify.BucketSettingNotify_12.ShowBucket = false;
                                    AFeederSettingNotify.BucketSettingNotify_12.ClientHandle = info.ClientHandle - 60 + 20;
                                    break;
                            }
                            AIndex++;
                        }
                    }
                    if (AIndex == 1)
                    {
                        GridA.RowDefinitions[2].Height = new GridLength(0);
                        A_R_Count--;
                    }



                    // Each side's share of GridBody is a star weight equal to its visible row
                    // count. With three M rows and one A row, the M area takes three quarters of
                    // the height; a side with no active hoppers gets weight 0 and takes no space.
                    GridBody.RowDefinitions[1].Height = new GridLength(M_R_Count, GridUnitType.Star);
                    GridBody.RowDefinitions[2].Height = new GridLength(A_R_Count, GridUnitType.Star);
                
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }



        /// <summary>
        /// Toggles one of the three M fill settings, choosing BucketSetting_1 to _3 by BucketNo and
        /// writing the opposite of what the device last reported. A BucketNo outside 1 to 3 writes
        /// false. The displayed flag changes only when the device reports back through DataChanged.
        /// </summary>
        private void fs_z_01_ccSFClick(int ClientHanle, int BucketNo)
        {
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
        /// Toggles an M hopper's on/off state and sends its area and PLC hopper numbers in the same
        /// write. Example: BucketNo 4 writes the negated BucketSetting to ClientHanle, AreaNo to
        /// handle 64 and PLCBucketNo to handle 84. Only the first hopper found with that number is
        /// used; if none is found, nothing is written.
        /// </summary>
        private void fs_z_01_ccSTClick(int ClientHanle, int BucketNo)
        {
            try
            {
                bool Value = false;
                Type t = MFeederSettingNotify.GetType();
                PropertyInfo[] pInfo = t.GetProperties();
                BucketSettingNotify BSN;

                Dictionary<int, object> dicValue = new Dictionary<int, object>();
                
                foreach (PropertyInfo p in pInfo)
                {
                    if (p != null)
                    {
                        object o = p.GetValue(MFeederSettingNotify, null);
                        if (o.GetType().Name == "BucketSettingNotify")
                        {
                            BSN = null;
                            BSN = (BucketSettingNotify)o;
                            if (BSN != null)
                            {
                                if (BSN.BucketNo == BucketNo)
                                {
                                    Value = !BSN.BucketSetting;
                                    // Dictionary.Add throws when two keys coincide, such as
                                    // ClientHanle equal to BucketNo + 60; the catch then logs it
                                    // and nothing is written.
                                    dicValue.Add(ClientHanle, Value); //设置料斗在线状态
                                    dicValue.Add(BucketNo + 60, BSN.AreaNo); //产生料仓号
                                    dicValue.Add(BucketNo + 80, BSN.PLCBucketNo);//产生料仓号
                                    break;
                                }
                            }
                        }
                    }
                }
                if (dicValue.Count > 0) {
                    WriteState(dicValue);
                }

              
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }

        /// <summary>
        /// A-side version of fs_z_01_ccSFClick, reading the last reported flags from
        /// AFeederSettingNotify.
        /// </summary>
        private void fs_f_01_ccSFClick(int ClientHanle, int BucketNo)
        {
            try
            {
                bool Value = false;
                switch (BucketNo)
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }

        /// <summary>
        /// A-side version of fs_z_01_ccSTClick. The +60 and +80 offsets are the same as on the M
        /// side and the write goes to the same group, so the same BucketNo targets the same area
        /// and PLC handles on either side.
        /// </summary>
        private void fs_f_01_ccSTClick(int ClientHanle, int BucketNo)
        {
            try
            {
                bool Value = false;
                Type t = AFeederSettingNotify.GetType();
                PropertyInfo[] pInfo = t.GetProperties();
                BucketSettingNotify BSN;
                Dictionary<int, object> dicValue = new Dictionary<int, object>();
               

                foreach (PropertyInfo p in pInfo)
                {
                    if (p != null)
                    {
                        object o = p.GetValue(AFeederSettingNotify, null);
                        if (o.GetType().Name == "BucketSettingNotify")
                        {
                            BSN = null;
                            BSN = (BucketSettingNotify)o;
                            if (BSN != null)
                            {
                                if (BSN.BucketNo == BucketNo)
                                {
                                    Value = !BSN.BucketSetting;
                                    dicValue.Add(ClientHanle, Value);//料斗在线状态开关
                                    dicValue.Add(BucketNo + 60, BSN.AreaNo); //产生料仓号
                                    dicValue.Add(BucketNo + 80, BSN.PLCBucketNo);//产生料仓号
                                    break;
                                }
                            }
                        }
                    }
                }

                if (dicValue.Count() > 0) {
                    WriteState(dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }

        /// <summary>
        /// Builds one write batch from a handle-to-value map. For each item in the fill-run group
        /// whose client handle is a key, a new Item copies that item's Byte and DecimalDigit and
        /// takes the mapped value. Keys with no matching item are dropped, the batch follows the
        /// group's item order rather than the map's, and nothing is sent when no key matches.
        /// </summary>
        private void WriteState(Dictionary<int, object> dicValue)
        {
            try
            {
                List<Item> Items = new List<Item>();
                Item it;
                foreach (Item c in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    foreach (int i in dicValue.Keys)
                    {
                        if (i == c.ClientHandle)
                        {
                            // A fresh Item is built rather than editing the group's own item, so
                            // this method leaves the group's item list unchanged.
                            it = new Item();
                            it.ClientHandle = c.ClientHandle;
                            it.Byte = c.Byte;
                            it.DecimalDigit = c.DecimalDigit;
                            it.Value = dicValue[i];
                            Items.Add(it);
                            break;
                        }
                    }
                }

                if (Items.Count > 0) {
                    // All values go out in one asynchronous write under the group's TransactionID;
                    // completion is reported to ISubGroupManualP_AsyncWriteComplete.
                    ISubGroupManualP.AsyncWrite(Items.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }

        /// <summary>
        /// Single-value form: writes Value to the first group item with the given client handle, or
        /// sends nothing if the group has no such item.
        /// </summary>
        private void WriteState(int ClientHanle,bool Value)
        {
            try
            {
                List<Item> Items = new List<Item>();
                Item it;
                foreach (Item c in ISubGroupManualP.DeviceGroup.ListItems)
                {
                    if (c.ClientHandle == ClientHanle)
                    {
                        it = new Item();
                        it.ClientHandle = c.ClientHandle;
                        it.Byte = c.Byte;
                        it.DecimalDigit = c.DecimalDigit;
                        it.Value = Value;
                        Items.Add(it);
                        break;
                    }
                }
                if (Items.Count > 0) {
                    ISubGroupManualP.AsyncWrite(Items.ToArray(), ISubGroupManualP.DeviceGroup.TransactionID);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Running);
            }
        }
    }
}
