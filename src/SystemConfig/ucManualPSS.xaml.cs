/*
 * Runs a manual-control panel for the twelve buckets handled here (screw, vibration, suction valve
 * and group flags) and for a few other valves and switches. XAML elements bind to notify objects
 * that RefreshValue fills from incoming key-to-value dictionaries. Each click handler reads the
 * current state from those same objects, inverts it, and raises WriteParam with a new key-to-value
 * dictionary. The handlers never set the notify objects themselves, so the panel shows a change
 * only when RefreshValue is next called with the new value. Starting a screw, opening a suction
 * valve or starting vibration first checks the other buckets' state, and a message box replaces
 * the write when the check fails.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucManualPSS.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualPSS : ucBaseManual
    {
        /// <summary>
        /// 螺旋启动信号
        /// </summary>
        private BucketRealValueNotify BucketRealValue;
        /// <summary>
        /// 排料固定门
        /// </summary>
        private FlagStateNotify DischargeFlagState;
        /// <summary>
        /// 中间秤排料门
        /// </summary>
        private FlagStateNotify MiddleScaleDischargeFlagState;
        /// <summary>
        /// 低速仓
        /// </summary>
        private FlagStateNotify LowSpeedFlagState;

        /// <summary>
        /// State of the first manual suction switch. It is bound to its grid in the constructor,
        /// set from its ManualSuction key in RefreshValue, and inverted by
        /// OtherValve_MouseLeftButtonDown to build a write request.
        /// </summary>
        private FlagStateNotify ManualSuction_01_FlagState;
        /// <summary>
        /// Second manual suction switch, handled exactly like the first but under its own key and
        /// grid, so the three switches show and toggle independently.
        /// </summary>
        private FlagStateNotify ManualSuction_02_FlagState;
        /// <summary>
        /// Third manual suction switch, with the same pattern: RefreshValue sets it, the suction
        /// grid shows it, and a click inverts it into a write.
        /// </summary>
        private FlagStateNotify ManualSuction_03_FlagState;
        /// <summary>
        /// 手动PSS
        /// </summary>
        /// <param name="systemSetting"></param>
        public ucManualPSS(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, ManualModeType ScaleType)
            : base(systemSetting, RealTimeValue, ScaleType)
        {
            // InitializeComponent must run first because it creates the named XAML elements
            // (BucketGrid, GridLowSpeed, the suction grids and so on). The lines below assign
            // DataContext to those elements, and before this call they are null.
            InitializeComponent();

            OtherValveNotify = new OtherValveNotify();

            // A single BucketRealValueNotify holds every bucket's state in its NO_xx properties.
            // RefreshValue writes into these nested objects and the click handlers read them back,
            // so replacing this instance later would leave the bindings and the reflection checks
            // looking at different objects.
            BucketRealValue = new BucketRealValueNotify();
            // Binding the whole container to BucketGrid lets each bucket cell inside the grid bind
            // to its own NO_xx property by path.
            BucketGrid.DataContext = BucketRealValue;


            // DischargeFlagState holds the weighing-tank discharge state. RefreshValue sets it
            // from key ScaleDischarge, and the BlowdownValve image click inverts it to build its
            // write.
            DischargeFlagState = new FlagStateNotify();
            // Holds the relay-tank discharge state. RefreshValue sets it from key
            // MiddleScaleDischarge, and the RelayTankBlowdownValve image click inverts it.
            MiddleScaleDischargeFlagState = new FlagStateNotify();

            // LowSpeedFlagState is read by two controls, the low-speed grid and the AirMachine
            // image. Each builds its write from the inverse of this Value, and only RefreshValue
            // changes it.
            LowSpeedFlagState = new FlagStateNotify();
            GridLowSpeed.DataContext = LowSpeedFlagState;

            // The blowdown image binds to the same discharge flag that its click handler inverts,
            // so the image and the next click agree on the current state.
            imgBlowdownWeighingTank.DataContext = DischargeFlagState;

            // Each suction grid gets its own flag object so that a refresh of one switch does not
            // touch the others.
            ManualSuction_01_FlagState = new FlagStateNotify();
            ManualSuction_01Grid.DataContext = ManualSuction_01_FlagState;
            ManualSuction_02_FlagState = new FlagStateNotify();
            ManualSuction_02Grid.DataContext = ManualSuction_02_FlagState;
            ManualSuction_03_FlagState = new FlagStateNotify();
            ManualSuction_03Grid.DataContext = ManualSuction_03_FlagState;


            // The real-time value object passed in is kept on the RealTimeValue member and bound
            // to ScaleValue. The weight display then follows whatever that object publishes,
            // without any refresh from this class.
            this.RealTimeValue = RealTimeValue;
            ScaleValue.DataContext = this.RealTimeValue;
        }

        /// <summary>
        /// Raised by the click handlers with three things: the keys and values to write, a
        /// ManualValve group (Helix, AirMachine, BlowdownValve or RelayTankBlowdownValve), and this
        /// control's ScaleType. Subscribers decide what the keys mean downstream; nothing here
        /// waits for a result.
        /// </summary>
        public override event WriteParamHandler WriteParam;

        /// <summary>
        /// Copies incoming values into the bound notify objects one key at a time. Each key is
        /// compared with a ManualValve value, and its object must be a boxed bool. Keys that match
        /// no case are ignored, and an empty dictionary changes nothing. Because the notify objects
        /// raise property changes, each assignment updates the bound element.
        /// </summary>
        public override void RefreshValue(Dictionary<int, object> dicValue, ManualModeType ScaleType)
        {
            // One try covers the whole loop. A value that is not a bool throws
            // InvalidCastException at its cast, and a null value throws NullReferenceException on
            // unboxing. Either way, every key after it in enumeration order is skipped for this
            // refresh, while keys already handled stay applied.
            try
            {
                foreach (int index in dicValue.Keys)
                {
                    switch (index)
                    {
                        // Helix01 to Helix12 carry whether each bucket's screw runs. HighSpeed is
                        // the flag the screw handler inverts, the vibration handler requires to be
                        // true, and the one-screw check counts across all buckets.
                        case (int)ManualValve.Helix01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix04:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix05:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix06:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix07:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix08:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix09:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix10:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix11:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.HighSpeed = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Helix12:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.HighSpeed = (bool)dicValue[index];
                            break;
                        // HighLowSpeed sets the flag shared by the low-speed grid and the
                        // AirMachine image, so one refresh updates what both use for their next
                        // click.
                        case (int)ManualValve.HighLowSpeed:
                            LowSpeedFlagState.Value = (bool)dicValue[index];
                            break;
                        // Vibration_01 to Vibration_12 land on the Vibration flag of the matching
                        // bucket. Vibration_MouseLeftButtonDown inverts that flag and sends it
                        // under its tag plus 24.
                        case (int)ManualValve.Vibration_01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_04:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_05:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_06:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_07:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_08:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_09:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_10:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_11:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.Vibration = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.Vibration_12:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.Vibration = (bool)dicValue[index];
                            break;
                        // The three manual suction keys feed the flags bound to the suction grids.
                        // OtherValve_MouseLeftButtonDown sends its writes under these same keys.
                        case (int)ManualValve.ManualSuction_01:
                            ManualSuction_01_FlagState.Value = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.ManualSuction_02:
                            ManualSuction_02_FlagState.Value = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.ManualSuction_03:
                            ManualSuction_03_FlagState.Value = (bool)dicValue[index];
                            break;
                        // ScaleDischarge updates the flag bound to the blowdown image. The
                        // BlowdownValve click writes under this same key, so its result comes back
                        // here.
                        case (int)ManualValve.ScaleDischarge:
                            DischargeFlagState.Value = (bool)dicValue[index];
                            break;
                        // MiddleScaleDischarge refreshes the relay-tank flag. The
                        // RelayTankBlowdownValve click inverts this flag and writes under the same
                        // key.
                        case (int)ManualValve.MiddleScaleDischarge:
                            MiddleScaleDischargeFlagState.Value = (bool)dicValue[index];
                            break;
                        // HelixAbsorbing_01 to HelixAbsorbing_12 report whether each bucket's
                        // suction valve is open. The absorbing-valve handler inverts this flag and
                        // also counts open valves in the clicked bucket's group.
                        case (int)ManualValve.HelixAbsorbing_01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_04:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_05:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_06:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_07:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_08:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_09:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_10:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_11:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing_12:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValve = (bool)dicValue[index];
                            break;
                        // The ManualStartValve01 keys set each bucket's group-1 flag. Together
                        // with the 02 and 03 flags below, these three independent booleans decide
                        // which group the suction-valve check compares against.
                        case (int)ManualValve.HelixAbsorbing01ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing02ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing03ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing04ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing05ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing06ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing07ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing08ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing09ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing10ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing11ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing12ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_01 = (bool)dicValue[index];
                            break;
                        // Group-2 flags per bucket. The absorbing-valve handler uses group 2 only
                        // when a bucket's group-1 flag is false.
                        case (int)ManualValve.HelixAbsorbing01ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing02ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing03ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing04ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing05ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing06ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing07ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing08ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing09ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing10ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing11ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing12ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_02 = (bool)dicValue[index];
                            break;
                        // Group-3 flags per bucket. A bucket is treated as group 3 only when both
                        // its group-1 and group-2 flags are false.
                        case (int)ManualValve.HelixAbsorbing01ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing02ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing03ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing04ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing05ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing06ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing07ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing08ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing09ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing10ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing11ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                        case (int)ManualValve.HelixAbsorbing12ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_03 = (bool)dicValue[index];
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged under ManualErr without a message box, unlike the click
                // handlers, which also show ex.Message.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ManualErr);
            }
        }

        /// <summary>
        /// 高速通讯
        /// </summary>
        private void HighSpeed_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles one screw. The sender grid's Tag is parsed as a ManualValve Helix key, and
            // the screw's current HighSpeed is inverted. The result is raised through WriteParam
            // under group Helix. Switching off also writes false under the key plus 24, and
            // switching on is refused while any other screw runs.
            try
            {
                // The handler must be attached to a Grid; any other sender throws
                // InvalidCastException, which the catch below shows and logs. A null Tag fails at
                // ToString, and a non-integer Tag fails in int.Parse, with the same outcome.
                Grid g = (Grid)sender;
                string tag = g.Tag.ToString();

                int index = int.Parse(tag);
                // newState stays false for a tag that matches no case. In that case dic stays
                // empty, the start check is skipped, and WriteParam is raised with an empty
                // dictionary.
                bool newState = false;
                Dictionary<int, object> dic = new Dictionary<int, object>();
                switch (index)
                {
                    // Example, if Helix01 is 1: with screw 1 running, newState is false and dic
                    // becomes {1: false, 25: false}. With screw 1 stopped, dic is {1: true}, and
                    // the check below decides whether it is sent.
                    case (int)ManualValve.Helix01:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_01.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            // Key index plus 24 is the key Vibration_MouseLeftButtonDown writes
                            // for the same tag. Stopping a screw therefore also requests vibration
                            // off for that bucket in the same write.
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix02:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_02.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix03:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_03.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix04:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_04.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix05:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_05.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix06:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_06.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix07:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_07.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix08:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_08.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix09:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_09.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix10:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_10.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix11:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_11.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                    case (int)ManualValve.Helix12:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_12.HighSpeed;
                        dic.Add(index, newState);
                        if (!newState)
                        {
                            dic.Add(index + 24, false);
                        }
                        break;
                }

                // Only starting is checked. A stop request skips this block and goes straight to
                // WriteParam, whatever the other screws are doing.
                if (newState)
                {
                    Type type = BucketRealValue.GetType();
                    PropertyInfo[] propInfoList = type.GetProperties();

                    // Every public property of BucketRealValueNotify is read and cast to
                    // BucketRealTimeValueNotify, so each one must be of that type and non-null. A
                    // property of any other kind makes this line throw into the catch below, and
                    // the screw is not started. The clicked bucket is off at this point (that is
                    // why newState is true), so it never counts itself, and count is the number of
                    // other running screws.
                    int count = propInfoList.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).HighSpeed == true).Count();

                    // A nonzero count means another screw is shown as running. The user gets a
                    // message and nothing is written, so this panel starts a screw only while all
                    // the others show as stopped.
                    if (count > 0)
                    {
                        // The message text comes from application resource A594 when the lookup
                        // returns a value. Otherwise the built-in text is used.
                        string msg = Application.Current.FindResource("A594") == null ? "请先关闭其他启动的螺旋" : Application.Current.FindResource("A594").ToString();
                        MessageBox.Show(msg);
                        return;
                    }
                }
                // The dictionary goes out under group Helix. The HighSpeed flag shown here changes
                // only once RefreshValue reports the new state.
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                // The user sees the exception text, and the same exception is logged under
                // ManualErr.
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ManualErr);
            }
        }

        /// <summary>
        /// 吸料阀通讯
        /// </summary>
        private void AbsorbingMaterialValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles a bucket's suction valve. The Tag is a Helix key, and the valve command goes
            // out under the Tag plus 50, together with that bucket's AreaNo and PLCBucketNo.
            // Opening is refused while another bucket in the same group has its valve open.
            // Closing is not checked.
            try
            {
                Grid g = (Grid)sender;
                string tag = g.Tag.ToString();

                // A Tag that matches none of the Helix cases leaves dic empty and newState false,
                // so an empty dictionary is raised through WriteParam.
                int index = int.Parse(tag);
                bool newState = false;
                Dictionary<int, object> dic = new Dictionary<int, object>();

                // Group number for the clicked bucket: 1, 2 or 3 from its group flags. It stays 0
                // when none of the three flags is set, and then no group check runs, so the valve
                // can open regardless of other buckets.
                int absorbingMaterialValveSettingNum = 0;

                switch (index)
                {
                    // Example: bucket 1 has only Setting_02 true and its valve closed. newState is
                    // true and the group is 2. The write holds the Tag plus 50 mapped to true,
                    // plus AreaNo and PLCBucketNo. It is sent only if no other bucket has both its
                    // valve open and Setting_02 true.
                    case (int)ManualValve.Helix01:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValve;
                        // The else-if chain takes the first true flag. When several flags are set,
                        // group 1 wins over 2 and group 2 wins over 3.
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        // The valve command uses the Tag plus 50, while the screw command uses the
                        // Tag itself. Both travel under group Helix, and the offset keeps their
                        // keys apart.
                        dic.Add(index + 50, newState);
                        // AreaNo and PLCBucketNo use fixed keys, so one dictionary can describe
                        // only one bucket. Their values are copied as they currently stand on that
                        // bucket's notify object.
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_01.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_01.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix02:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_02.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_02.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix03:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_03.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_03.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix04:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_04.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_04.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix05:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_05.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_05.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix06:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_06.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_06.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix07:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_07.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_07.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix08:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_08.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_08.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix09:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_09.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_09.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix10:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_10.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_10.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix11:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_11.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_11.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix12:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_01)
                        {
                            absorbingMaterialValveSettingNum = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_02)
                        {
                            absorbingMaterialValveSettingNum = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_03)
                        {
                            absorbingMaterialValveSettingNum = 3;
                        }

                        dic.Add(index + 50, newState);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_12.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_12.PLCBucketNo);
                        break;
                }

                // The clicked bucket's valve is closed when newState is true, so the group count
                // below never includes it.
                if (newState)
                {
                    // Reflection walks every public property of the bucket container. Each one
                    // must be a non-null BucketRealTimeValueNotify, or the cast in the counts
                    // throws and the catch shows and logs it.
                    Type type = BucketRealValue.GetType();
                    PropertyInfo[] propInfoList = type.GetProperties();

                    int count = 0;

                    // Counts buckets whose valve is open and whose flag for the same group is
                    // true. Each property is fetched with GetValue twice per test. Group 0 matches
                    // no case, so count stays 0 and the open request goes through.
                    switch (absorbingMaterialValveSettingNum)
                    {
                        case 1:
                            count = propInfoList.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValve == true
                                && ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValveSetting_01 == true).Count();
                            break;
                        case 2:
                            count = propInfoList.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValve == true
                                && ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValveSetting_02 == true).Count();
                            break;
                        case 3:
                            count = propInfoList.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValve == true
                                && ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValveSetting_03 == true).Count();
                            break;
                    }

                    // A match means another valve in the same group is open. The user is told and
                    // nothing is written; the bucket's valve stays as it was until a later click.
                    if (count > 0)
                    {
                        // Text from resource A595 when the lookup returns a value, otherwise the
                        // built-in text.
                        string msg = Application.Current.FindResource("A595") == null ? "请先关闭同一风机其他启动的吸风阀" : Application.Current.FindResource("A595").ToString();
                        MessageBox.Show(msg);
                        return;
                    }

                }
                // Both approved opens and every close are sent here under group Helix, the same
                // group the screw commands use.
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ManualErr);
            }
        }

        /// <summary>
        /// 低速通讯
        /// </summary>
        private void Vibration_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles vibration for the bucket in the Tag and writes it under the Tag plus 24.
            // Turning vibration on requires that bucket's screw to show as running. Otherwise
            // resource A593's text or the built-in text is shown and nothing is written. Turning
            // vibration off is not checked.
            try
            {
                Grid g = (Grid)sender;
                string tag = g.Tag.ToString();

                int index = int.Parse(tag);
                bool newState = false;
                // isOpenHelix takes the bucket's HighSpeed flag at click time. It is consulted
                // only when the click would turn vibration on.
                bool isOpenHelix = false;
                // A tag outside 1–12 leaves newState false. The check below is then skipped, and
                // false is sent under tag plus 24.
                switch (index)
                {
                    // Example, if Helix03 is 3: with screw 3 running and vibration off, newState
                    // and isOpenHelix are both true, so {27: true} is written. With screw 3
                    // stopped, the message shows and nothing is sent.
                    case (int)ManualValve.Helix01:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_01.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_01.HighSpeed;
                        break;
                    case (int)ManualValve.Helix02:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_02.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_02.HighSpeed;
                        break;
                    case (int)ManualValve.Helix03:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_03.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_03.HighSpeed;
                        break;
                    case (int)ManualValve.Helix04:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_04.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_04.HighSpeed;
                        break;
                    case (int)ManualValve.Helix05:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_05.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_05.HighSpeed;
                        break;
                    case (int)ManualValve.Helix06:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_06.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_06.HighSpeed;
                        break;
                    case (int)ManualValve.Helix07:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_07.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_07.HighSpeed;
                        break;
                    case (int)ManualValve.Helix08:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_08.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_08.HighSpeed;
                        break;
                    case (int)ManualValve.Helix09:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_09.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_09.HighSpeed;
                        break;
                    case (int)ManualValve.Helix10:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_10.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_10.HighSpeed;
                        break;
                    case (int)ManualValve.Helix11:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_11.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_11.HighSpeed;
                        break;
                    case (int)ManualValve.Helix12:
                        newState = !BucketRealValue.BucketRealTimeValueNotify_NO_12.Vibration;
                        isOpenHelix = BucketRealValue.BucketRealTimeValueNotify_NO_12.HighSpeed;
                        break;
                }

                if (newState)
                {
                    // This is the counterpart of the screw handler, which sends vibration off
                    // together with screw off. From this panel, vibration can only be started on a
                    // screw shown as running.
                    if (!isOpenHelix)
                    {
                        string msg = Application.Current.FindResource("A593") == null ? "请选启动螺旋" : Application.Current.FindResource("A593").ToString();
                        MessageBox.Show(msg);
                        return;
                    }
                }

                // The dictionary holds only the vibration key; the screw key is not touched by
                // this click.
                Dictionary<int, object> dic = new Dictionary<int, object>();
                dic.Add(index + 24, newState);
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                // As in the other handlers, the exception text is shown and the exception is
                // logged under ManualErr.
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ManualErr);
            }
        }

        /// <summary>
        /// 低速通讯
        /// </summary>
        private void OtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Toggles the low-speed switch or one of the three manual suction switches. One key is
            // written, with its value inverted from the flag RefreshValue last set, under group
            // Helix. Unlike the screw, valve and vibration handlers, there is no interlock check.
            try
            {
                Grid g = (Grid)sender;
                string tag = g.Tag.ToString();

                int index = int.Parse(tag);
                bool newState = false;
                // The tag doubles as the write key. Key 13 (low speed) and keys 37–39 (manual
                // suction) go out unchanged, and RefreshValue reads the same keys back into the
                // same flags. A tag not listed here leaves newState false, and false is sent under
                // that tag.
                switch (index)
                {
                    // Low speed reads the same LowSpeedFlagState that the AirMachine image
                    // inverts. A refresh of that key therefore changes what both clicks will send
                    // next.
                    case (int)ManualValve.HighLowSpeed:
                        newState = !LowSpeedFlagState.Value;
                        break;
                    case (int)ManualValve.ManualSuction_01:
                        newState = !ManualSuction_01_FlagState.Value;
                        break;
                    case (int)ManualValve.ManualSuction_02:
                        newState = !ManualSuction_02_FlagState.Value;
                        break;
                    case (int)ManualValve.ManualSuction_03:
                        newState = !ManualSuction_03_FlagState.Value;
                        break;

                }

                Dictionary<int, object> dic = new Dictionary<int, object>();
                dic.Add(index, newState);
                // Sent under group Helix like the screw commands; subscribers tell these writes
                // apart only by key.
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ManualErr);
            }
        }

        /// <summary>
        ///  其他阀门通讯
        /// </summary>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Handles three image buttons by string Tag rather than by number. Each button inverts
            // its own flag, writes one key, and raises WriteParam with the group named after the
            // tag. An unmatched tag does nothing, and no write is raised when WriteParam has no
            // subscriber.
            try
            {
                Dictionary<int, object> dic = new Dictionary<int, object>();
                // The sender must be an Image. A null Tag throws at ToString, and the catch shows
                // and logs it.
                Image img = (Image)sender;
                switch (img.Tag.ToString())
                {
                    case "AirMachine":
                        if (WriteParam != null)
                        {
                            // Key 13 is also the low-speed key, which the low-speed grid sends
                            // with ManualValve.Helix. Here it goes out with ManualValve.AirMachine
                            // and the inverse of the key-13 state that RefreshValue keeps.
                            dic.Add((int)ManualValve.AirMachine, !LowSpeedFlagState.Value);
                            WriteParam(dic, ManualValve.AirMachine, ScaleType);
                        }
                        break;
                    case "BlowdownValve":
                        if (WriteParam != null)
                        {
                            // The write key is ScaleDischarge, the same key RefreshValue reads
                            // into DischargeFlagState, so the bound image shows the outcome once
                            // it is refreshed.
                            dic.Add((int)ManualValve.ScaleDischarge, !DischargeFlagState.Value);
                            WriteParam(dic, ManualValve.BlowdownValve, ScaleType);
                        }
                        break;
                    case "RelayTankBlowdownValve":
                        if (WriteParam != null)
                        {
                            // The write key is MiddleScaleDischarge, matching the key that
                            // refreshes MiddleScaleDischargeFlagState, so the next click builds
                            // its request from the refreshed state.
                            dic.Add((int)ManualValve.MiddleScaleDischarge, !MiddleScaleDischargeFlagState.Value);
                            WriteParam(dic, ManualValve.RelayTankBlowdownValve, ScaleType);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Shown to the user and logged under ManualErr. A failure leaves every flag
                // unchanged, because the handlers never set flags directly.
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ManualErr);
            }
        }
    }
}
