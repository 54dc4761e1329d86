/*
 * Provides a manual-operation panel for a weighing station. It shows twelve screw buckets, each
 * with its running, vibration and absorbing-valve states, along with suction fans, a high/low
 * speed switch and two discharge valves. Incoming device states arrive through RefreshValue and
 * are written into notify objects that serve as the DataContext of the XAML elements, so the bound
 * visuals follow them. Each click handler reads the state currently shown, inverts it to form a
 * request, applies its interlock, and raises WriteParam with a dictionary of integer keys and
 * values. The handlers never change the shown state themselves; the display moves only when
 * RefreshValue later receives the new values. The interlocks are: one running screw at a time,
 * vibration only on a running screw, and one open absorbing valve per manual setting group.
 */
using Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using PCManualScale;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucManualPSM.xaml 的交互逻辑
    /// </summary>
    public partial class ucManualPSM : ucBaseManual
    {
        /// <summary>
        /// Holds the bucket entries NO_01 to NO_12. Each entry is a BucketRealTimeValueNotify
        /// carrying HighSpeed, Vibration, AbsorbingMaterialValve, three
        /// AbsorbingMaterialValveSetting flags, AreaNo and PLCBucketNo. The interlock checks
        /// enumerate the public properties of this object by reflection and cast every value to
        /// BucketRealTimeValueNotify. They therefore rely on the bucket entries being public
        /// properties and on no public property of any other type existing here. A property of
        /// another type would make the cast throw into the handler's catch.
        /// </summary>
        private BucketRealValueNotify BucketRealValue;//螺旋实时值通知
        /// <summary>
        /// Set only by RefreshValue from the ScaleDischarge key. imgOtherValve_MouseLeftButtonDown
        /// inverts it to build the request when an image tagged BlowdownValve is clicked.
        /// </summary>
        private FlagStateNotify DischargeFlagState;//排放（放料）阀门
        /// <summary>
        /// Kept apart from DischargeFlagState because RefreshValue fills it from its own key,
        /// MiddleScaleDischarge. The RelayTankBlowdownValve click inverts it.
        /// </summary>
        private FlagStateNotify MiddleScaleDischargeFlagState;//中间料斗排放阀门
        /// <summary>
        /// Filled from the HighLowSpeed key in RefreshValue and inverted by
        /// OtherValve_MouseLeftButtonDown when the HighLowSpeed tag is clicked. Clicking never sets
        /// it directly.
        /// </summary>
        private FlagStateNotify LowSpeedFlagState;//低高速阀门
        /// <summary>
        /// Each suction flag has the same life cycle: RefreshValue writes it from its ManualSuction
        /// key, and OtherValve_MouseLeftButtonDown reads it to decide whether the next request is
        /// on or off.
        /// </summary>
        private FlagStateNotify ManualSuction_01_FlagState;//手动吸风机01
        private FlagStateNotify ManualSuction_02_FlagState;//手动吸风机02
        private FlagStateNotify ManualSuction_03_FlagState;//手动吸风机03
        /// <summary>
        /// This event is the only way the panel sends commands. Every handler fills a dictionary of
        /// integer keys with requested values and raises the event with a category and the
        /// control's ScaleType. All handlers except imgOtherValve_MouseLeftButtonDown raise it
        /// without checking for null, so a subscriber must be attached before the operator can
        /// click. Otherwise those handlers throw into their catch and show the exception text.
        /// </summary>
        public override event ucBaseManual.WriteParamHandler WriteParam;
        /// <summary>
        /// Creates the notify objects and assigns each one as the DataContext of its element. In
        /// WPF, bindings under that element then resolve against the object. Replacing one of these
        /// fields later would not move the bindings, because the elements keep a reference to the
        /// instance assigned here.
        /// </summary>
        public ucManualPSM(SystemSetting systemSetting, ScaleRealTimeNotify RealTimeValue, ManualModeType ScaleType) : base(systemSetting, RealTimeValue, ScaleType)
        {
            // The named elements used below, such as BucketGrid and the suction grids, exist only
            // after this call. Moving any DataContext assignment above it would hit a null
            // element.
            InitializeComponent();
            OtherValveNotify = new OtherValveNotify();
            //螺旋阀门 ,配方表中是从01开始,0代表无
            BucketRealValue = new BucketRealValueNotify();
            // One object serves the whole bucket grid, so each bucket's visuals bind to paths
            // below its own NO_xx entry. RefreshValue updates that entry in place rather than
            // swapping objects.
            BucketGrid.DataContext = BucketRealValue;
            DischargeFlagState = new FlagStateNotify();
            MiddleScaleDischargeFlagState = new FlagStateNotify();
            LowSpeedFlagState = new FlagStateNotify();
            // The high/low speed grid and the two discharge images each get their own flag object,
            // so a refresh of one key changes only the visual bound to that flag.
            GridLowSpeed.DataContext = LowSpeedFlagState;
            imgBlowdownRelayTank.DataContext = MiddleScaleDischargeFlagState;
            imgBlowdownWeighingTank.DataContext = DischargeFlagState;
            ManualSuction_01_FlagState = new FlagStateNotify();
            // Each suction grid is bound to its own FlagStateNotify, matching the three separate
            // ManualSuction keys that RefreshValue and OtherValve_MouseLeftButtonDown use.
            ManualSuction_01Grid.DataContext = ManualSuction_01_FlagState;
            ManualSuction_02_FlagState = new FlagStateNotify();
            ManualSuction_02Grid.DataContext = ManualSuction_02_FlagState;
            ManualSuction_03_FlagState = new FlagStateNotify();
            ManualSuction_03Grid.DataContext = ManualSuction_03_FlagState;
            // Stores the passed real-time value in the inherited member before binding. Both the
            // main scale display and the middle scale display then read from this single instance,
            // so any update to it reaches both.
            this.RealTimeValue = RealTimeValue;
            ScaleValue.DataContext = this.RealTimeValue;
            middleScaleValue.DataContext = this.RealTimeValue;
        }
        /// <summary>
        /// Applies a batch of incoming states. Each key of dicValue is matched to a ManualValve
        /// value, and its object value is unboxed as bool into the matching notify property, which
        /// the bound UI then reflects. Keys with no case are skipped. One try covers the whole
        /// loop. A value that is null or not a boxed bool therefore throws at its cast and is
        /// logged, leaving earlier keys applied and every later key in the batch unapplied. No
        /// message box is shown here.
        /// </summary>
        public override void RefreshValue(Dictionary<int, object> dicValue, ManualModeType ScaleType)
        {
            try
            {
                foreach (var key in dicValue.Keys)
                {
                    switch (key)
                    {
                        // The twelve Helix keys carry each screw's running state into HighSpeed.
                        // HighSpeed_MouseLeftButtonDown reads this value to decide between on and
                        // off and to count running screws. Vibration_MouseLeftButtonDown reads it
                        // to allow vibration.
                        case (int)ManualValve.Helix01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix04:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix05:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix06:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix07:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix08:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix09:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix10:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix11:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.HighSpeed = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Helix12:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.HighSpeed = (bool)dicValue[key];
                            break;
                        // HighLowSpeed is the only key written to LowSpeedFlagState. The next
                        // click on the HighLowSpeed grid therefore requests the inverse of
                        // whatever arrived here last.
                        case (int)ManualValve.HighLowSpeed:
                            LowSpeedFlagState.Value = (bool)dicValue[key];
                            break;

                        // The Vibration keys set each bucket's Vibration flag, which
                        // Vibration_MouseLeftButtonDown inverts. After a screw is switched off,
                        // the vibration key sent alongside it comes back here as false once the
                        // device reports it.
                        case (int)ManualValve.Vibration_01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_04:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_05:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_06:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_07:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_08:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_09:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_10:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_11:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.Vibration = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.Vibration_12:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.Vibration = (bool)dicValue[key];
                            break;

                        // The suction fan states land in the three standalone flags rather than in
                        // a bucket entry, since those fans have no bucket number.
                        case (int)ManualValve.ManualSuction_01:
                            ManualSuction_01_FlagState.Value = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.ManualSuction_02:
                            ManualSuction_02_FlagState.Value = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.ManualSuction_03:
                            ManualSuction_03_FlagState.Value = (bool)dicValue[key];
                            break;
                        // Only ScaleDischarge feeds DischargeFlagState. The middle hopper has its
                        // own key in the next case, so each image shows its own valve.
                        case (int)ManualValve.ScaleDischarge://主秤和中间料斗 排放
                            DischargeFlagState.Value = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.MiddleScaleDischarge:
                            MiddleScaleDischargeFlagState.Value = (bool)dicValue[key];
                            break;

                        //吸风阀
                        case (int)ManualValve.HelixAbsorbing_01:
                            // Each bucket's absorbing valve state.
                            // AbsorbingMaterialValve_MouseLeftButtonDown inverts it to form the
                            // next request, and its same-group interlock also tests it on every
                            // other bucket.
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValve = (bool)dicValue[key];                           
                            break;
                        case (int)ManualValve.HelixAbsorbing_02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_04:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_05:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_06:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_07:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_08:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_09:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_10:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_11:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing_12:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValve = (bool)dicValue[key];
                            break;
                        //手动1阀门
                        case (int)ManualValve.HelixAbsorbing01ManualStartValve01:
                            // These keys set which manual setting groups a bucket belongs to. The
                            // absorbing handler takes the first true flag among 01, 02 and 03 as
                            // the group to check, so these values decide which other open buckets
                            // can block an open request.
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing02ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing03ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing04ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing05ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing06ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing07ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing08ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing09ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing10ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing11ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing12ManualStartValve01:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_01 = (bool)dicValue[key];
                            break;
                        //手动2阀门
                        case (int)ManualValve.HelixAbsorbing01ManualStartValve02:
                            // Group 02 membership for each bucket. It counts in the interlock only
                            // when Setting_01 of the clicked bucket is false.
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing02ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing03ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing04ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing05ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing06ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing07ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing08ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing09ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing10ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing11ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing12ManualStartValve02:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_02 = (bool)dicValue[key];
                            break;
                        //手动3阀门
                        case (int)ManualValve.HelixAbsorbing01ManualStartValve03:
                            // Group 03 is used only when neither Setting_01 nor Setting_02 of the
                            // clicked bucket is true.
                            BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing02ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing03ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing04ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing05ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing06ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing07ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing08ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing09ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing10ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing11ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        case (int)ManualValve.HelixAbsorbing12ManualStartValve03:
                            BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_03 = (bool)dicValue[key];
                            break;
                        // Keys for equipment this panel does not display fall through here and are
                        // ignored without error.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged. The click handlers below also put the exception
                // text in a message box.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Toggles one screw. The clicked Grid's Tag holds the screw's ManualValve number as text,
        /// and the request is the inverse of the HighSpeed value currently shown. Switching a screw
        /// off also asks for its vibration to be off. Switching one on is refused while any other
        /// screw shows as running, so an on request goes out only when no other screw is running.
        /// </summary>
        private void HighSpeed_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A sender that is not a Grid, a null Tag, or a Tag that does not parse as an
                // integer throws here. The catch then shows the exception text and logs it.
                Grid grid = (Grid)sender;
                string str = grid.Tag.ToString();
                int num = int.Parse(str);
                bool flag = false;
                Dictionary<int, object> dic = new Dictionary<int, object>();
                // The twelve cases differ only in which bucket entry they read. A number that
                // matches none leaves flag false and dic empty, and that empty dictionary is still
                // passed to WriteParam below.
                switch (num)
                {
                    // Example: screw 1 is running with HighSpeed true. flag becomes false, so dic
                    // gets the screw key with false and key num + 24 with false. The on check
                    // below is skipped and both entries are written in one call.
                    case (int)ManualValve.Helix01:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_01.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            // num + 24 is the same key Vibration_MouseLeftButtonDown writes for
                            // this screw. The stop request and the vibration-off request therefore
                            // reach the receiver together.
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }                        
                        break;
                    case (int)ManualValve.Helix02:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_02.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix03:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_03.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix04:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_04.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix05:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_05.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix06:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_06.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix07:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_07.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix08:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_08.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix09:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_09.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix10:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_10.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix11:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_11.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    case (int)ManualValve.Helix12:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_12.HighSpeed;
                        dic.Add(num, flag);
                        if (!flag)
                        {
                            dic.Add(num + 24, false); //关闭的时候同时关闭震动开关
                        }
                        break;
                    default:
                        break;
                }

                // Only on requests are checked. A request to switch a screw off is always sent.
                if (flag)
                {
                    Type type = BucketRealValue.GetType();
                    PropertyInfo[] properties = type.GetProperties();
                    // The clicked screw still shows false here because nothing has refreshed it
                    // yet, so cnt counts only other screws. Example: screw 3 is running and the
                    // operator clicks screw 5. flag is true and cnt is 1, so the message is shown
                    // and nothing is written. With no screw running, cnt is 0 and the request goes
                    // out.
                    int cnt = properties.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).HighSpeed).Count();
                    if (cnt > 0)
                    {
                        // The text comes from application resource A594. When that lookup yields
                        // null, a built-in Chinese fallback asks the operator to stop the other
                        // running screw first.
                        string mes = Application.Current.FindResource("A594") == null ? "请先关闭其他启动的螺旋" : Application.Current.FindResource("A594").ToString();
                        System.Windows.MessageBox.Show(mes);
                        // Returning here skips WriteParam, so no request is sent and the display
                        // stays as it was.
                        return;
                    }
                }

                // This handler always uses the ManualValve.Helix category, whether dic holds one
                // entry, two entries, or none.
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                // The operator sees the raw exception message before it is logged.
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Toggles one bucket's absorbing valve. Besides the valve request, it always sends the
        /// bucket's AreaNo and PLCBucketNo under the fixed AreaNo and PLCBucketNo keys, on both
        /// open and close. When opening, it first finds which manual setting group the bucket
        /// belongs to. It then refuses if another bucket in that group already has its valve open.
        /// </summary>
        private void AbsorbingMaterialValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Grid grid = (Grid)sender;
                string str = grid.Tag.ToString();
                int num = int.Parse(str);
                bool flag = false;
                Dictionary<int, object> dic = new Dictionary<int, object>();
                // opentag stays 0 when the bucket has none of the three settings; otherwise it is
                // 1, 2 or 3 for the first true setting in that order. A bucket with more than one
                // setting true is treated as belonging to the lowest-numbered one.
                int opentag = 0;
                switch (num)
                {
                    // Example: bucket 1 has Setting_01 false and Setting_02 true, and its valve is
                    // closed. flag becomes true and opentag becomes 2. dic then holds key num + 50
                    // with true, plus bucket 1's AreaNo and PLCBucketNo.
                    case (int)ManualValve.Helix01:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_01.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        // The valve request uses key num + 50, a fixed offset from the bucket's
                        // Helix number. The AreaNo and PLCBucketNo keys are shared across all
                        // buckets, so only one bucket fits in a single dictionary.
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_01.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_01.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix02:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_02.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_02.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_02.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix03:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_03.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_03.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_03.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix04:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_04.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_04.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_04.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix05:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_05.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_05.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_05.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix06:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_06.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_06.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_06.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix07:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_07.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_07.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_07.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix08:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_08.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_08.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_08.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix09:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_09.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_09.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_09.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix10:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_10.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_10.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_10.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix11:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_11.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_11.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_11.PLCBucketNo);
                        break;
                    case (int)ManualValve.Helix12:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValve;
                        if (BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_01)
                        {
                            opentag = 1;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_02)
                        {
                            opentag = 2;
                        }
                        else if (BucketRealValue.BucketRealTimeValueNotify_NO_12.AbsorbingMaterialValveSetting_03)
                        {
                            opentag = 3;
                        }
                        dic.Add(num + 50, flag);
                        dic.Add((int)ManualValve.AreaNo, BucketRealValue.BucketRealTimeValueNotify_NO_12.AreaNo);
                        dic.Add((int)ManualValve.PLCBucketNo, BucketRealValue.BucketRealTimeValueNotify_NO_12.PLCBucketNo);
                        break;
                    // A tag outside the twelve screws leaves dic empty and flag false, so no check
                    // runs and an empty dictionary is written.
                    default:
                        break;
                }
                // Only opening is checked. Closing a valve is always sent together with the bucket
                // identifiers.
                if (flag)
                {
                    Type type = BucketRealValue.GetType();
                    PropertyInfo[] properties = type.GetProperties();
                    int cnt = 0;
                    // opentag 0 matches no case and leaves cnt at 0, so a bucket with no manual
                    // setting is never blocked.
                    switch (opentag)
                    {
                        case 1:
                            // Counts buckets whose valve is open and that belong to group 01. The
                            // clicked bucket's own valve is still closed here, so it is never
                            // counted against itself.
                            cnt = properties.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValve
                            && ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValveSetting_01).Count();
                            break;
                        case 2:
                            // Example: buckets 2 and 7 both have Setting_02, and bucket 7's valve
                            // is open. Opening bucket 2 gives opentag 2 and cnt 1, so the request
                            // is refused. If bucket 7 used Setting_01 instead, cnt would be 0 and
                            // bucket 2's request would be sent.
                            cnt = properties.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValve
                            && ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValveSetting_02).Count();
                            break;
                        case 3:
                            cnt = properties.Where(c => ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValve
                            && ((BucketRealTimeValueNotify)c.GetValue(BucketRealValue, null)).AbsorbingMaterialValveSetting_03).Count();
                            break;
                        default:
                            break;
                    }
                    if (cnt > 0)
                    {
                        // Resource A595 supplies the text. The fallback tells the operator to
                        // first close the other open absorbing valve on the same fan.
                        string mes = Application.Current.FindResource("A595") == null ? "请先关闭同一风机其他启动的吸风阀" : Application.Current.FindResource("A595").ToString();
                        System.Windows.MessageBox.Show(mes);
                        // A refused open sends nothing, including the AreaNo and PLCBucketNo
                        // entries already in dic.
                        return;
                    }
                }

                // dic holds the valve key and the two bucket identifiers under the Helix category,
                // or nothing at all when the tag matched no screw.
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Toggles a screw's vibration. Turning it on requires HighSpeed on the same screw to be
        /// true; turning it off is always sent. Together with the off path in
        /// HighSpeed_MouseLeftButtonDown, this means vibration is only requested on a screw that
        /// shows as running.
        /// </summary>
        private void Vibration_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Grid grid = (Grid)sender;
                string str = grid.Tag.ToString();
                int num = int.Parse(str);
                bool flag = false;
                // Holds the clicked screw's running state, used only by the on check below.
                bool HighSpeed = false;
                switch (num)
                {
                    case (int)ManualValve.Helix01:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_01.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_01.HighSpeed;
                        break;
                    case (int)ManualValve.Helix02:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_02.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_02.HighSpeed;
                        break;
                    case (int)ManualValve.Helix03:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_03.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_03.HighSpeed;
                        break;
                    case (int)ManualValve.Helix04:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_04.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_04.HighSpeed;
                        break;
                    case (int)ManualValve.Helix05:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_05.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_05.HighSpeed;
                        break;
                    case (int)ManualValve.Helix06:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_06.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_06.HighSpeed;
                        break;
                    case (int)ManualValve.Helix07:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_07.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_07.HighSpeed;
                        break;
                    case (int)ManualValve.Helix08:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_08.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_08.HighSpeed;
                        break;
                    case (int)ManualValve.Helix09:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_09.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_09.HighSpeed;
                        break;
                    case (int)ManualValve.Helix10:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_10.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_10.HighSpeed;
                        break;
                    case (int)ManualValve.Helix11:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_11.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_11.HighSpeed;
                        break;
                    case (int)ManualValve.Helix12:
                        flag = !BucketRealValue.BucketRealTimeValueNotify_NO_12.Vibration;
                        HighSpeed = BucketRealValue.BucketRealTimeValueNotify_NO_12.HighSpeed;
                        break;
                    default:
                        break;
                }

                // Example: screw 4 is stopped with vibration off. flag is true and HighSpeed is
                // false, so the A591 message appears and nothing is written. Once screw 4 shows as
                // running, the same click sends key num + 24 with true.
                if (flag)
                {
                    if (!HighSpeed)
                    {
                        // The A591 fallback text asks the operator to start the screw first.
                        string mes = Application.Current.FindResource("A591") == null ? "请选启动螺旋" : Application.Current.FindResource("A591").ToString();
                        System.Windows.MessageBox.Show(mes);
                        return;
                    }
                }
                
                // Only one entry is written: key num + 24 with the toggled state. For a tag
                // matching no screw, flag stays false, so key num + 24 is still written with
                // false.
                Dictionary<int, object> dic = new Dictionary<int, object>();
                dic.Add(num + 24, flag);
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Handles toggles that belong to no bucket: the high/low speed switch and the three
        /// suction fans. No interlock applies here. The request is the inverse of the flag
        /// currently shown, written under the tag's own number.
        /// </summary>
        private void OtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Grid grid = (Grid)sender;
                string str = grid.Tag.ToString();
                int num = int.Parse(str);
                bool flag = false;
                // A tag outside these four leaves flag false, so that tag's own key is written
                // with false.
                switch (num)
                {
                    case (int)ManualValve.HighLowSpeed:
                        flag = !LowSpeedFlagState.Value;
                        break;
                    case (int)ManualValve.ManualSuction_01:
                        flag = !ManualSuction_01_FlagState.Value;
                        break;
                    case (int)ManualValve.ManualSuction_02:
                        flag = !ManualSuction_02_FlagState.Value;
                        break;
                    case (int)ManualValve.ManualSuction_03:
                        flag = !ManualSuction_03_FlagState.Value;
                        break;
                    default:
                        break;
                }
                Dictionary<int, object> dic = new Dictionary<int, object>();
                dic.Add(num, flag);
                // These requests also go out under the Helix category, the same as the bucket
                // handlers.
                WriteParam(dic, ManualValve.Helix, ScaleType);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Handles clicks on images whose Tag is a name rather than a number. Each known name maps
        /// to one ManualValve key, whose value is the inverse of a flag held here, and raises
        /// WriteParam with a category of its own. Unlike the other handlers, it checks WriteParam
        /// for null, so a click with no subscriber does nothing. An unrecognised tag also sends
        /// nothing.
        /// </summary>
        private void imgOtherValve_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Dictionary<int, object> dic = new Dictionary<int, object>();
                // A sender that is not an Image, or one with a null Tag, throws here and ends in
                // the catch below.
                Image img = (Image)sender;
                string tag = img.Tag.ToString();
                switch (tag)
                {
                    case "AirMachine":
                        if (WriteParam != null)
                        {
                            dic.Add((int)ManualValve.AirMachine, !LowSpeedFlagState.Value);
                            WriteParam(dic, ManualValve.AirMachine, ScaleType);
                        }
                        break;
                    case "BlowdownValve":
                        if (WriteParam != null)
                        {
                            // The weighing tank valve is requested under ScaleDischarge, the same
                            // key RefreshValue reads back into DischargeFlagState. The next click
                            // then inverts the refreshed state.
                            dic.Add((int)ManualValve.ScaleDischarge, !DischargeFlagState.Value);
                            WriteParam(dic, ManualValve.BlowdownValve, ScaleType);
                        }
                        break;

                    case "RelayTankBlowdownValve":
                        if (WriteParam != null)
                        {
                            // The relay tank valve pairs MiddleScaleDischarge with
                            // MiddleScaleDischargeFlagState in the same way, under its own
                            // RelayTankBlowdownValve category.
                            dic.Add((int)ManualValve.MiddleScaleDischarge, !MiddleScaleDischargeFlagState.Value);
                            WriteParam(dic, ManualValve.RelayTankBlowdownValve, ScaleType);
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // As in the other click handlers, the operator sees the exception text and the
                // error is also logged.
                System.Windows.MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
    }
}
