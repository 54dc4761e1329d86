/*
 * Keeps a set of boolean equipment alarm flags on AlarmNotify in step with the shared
 * ImportantAlarm collection and with ScaleAlarmEvent listeners. Each setter acts only when the new
 * value differs from the stored one. A true value adds an entry keyed by the property's own name
 * with its alarm code, and a false value removes that entry. Then AlarmChange is called,
 * ScaleAlarmEvent is raised if it has subscribers, and only after that is the backing field
 * written. The last property in the region follows the same steps but raises no ScaleAlarmEvent,
 * and no setter here raises PropertyChanged directly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 数据通知
    /// </summary>
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        #region 报警信息

        /// <summary>
        /// 位号A強風乾還トリップ(二區液料第七低料位)
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_7
        {
            // Returns the stored flag. While AlarmChange and the ScaleAlarmEvent handlers
            // triggered by the setter below are running, it still returns the previous value,
            // because the field is written last.
            get { return _TwoAreaLiquidLowDataLevel_NO_7; }
            set
            {
                // The equality guard makes repeated writes free. Assigning true while already true
                // skips the collection update, AlarmChange and the event, so a polling loop can
                // assign the same reading every cycle without raising the alarm again.
                if (_TwoAreaLiquidLowDataLevel_NO_7 != value)
                {
                    // For example, going from false to true adds the pair
                    // (TwoAreaLiquidLowDataLevel_NO_7, A213), calls AlarmChange, passes
                    // (OtherAlarm, 0, 100, true, A213, null) to handlers, then stores true. Going
                    // back from true to false removes the key and passes false instead.
                    if (value)
                    {
                        // The key is the property name written as a string literal, so renaming
                        // the property does not rename the key. This literal and the ones in the
                        // remove branch must stay identical, or a cleared alarm would leave its
                        // entry behind.
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_7"))
                        {
                            // A213 appears twice in this setter, here and in the event call. Both
                            // literals must change together, or the collection and the event
                            // listeners would report different codes for the same alarm.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_7", "A213");
                        }
                    }
                    else
                    {
                        // Removal is skipped when the key is absent, so clearing an alarm whose
                        // entry is already gone leaves the collection unchanged.
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_7"))
                        {
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_7");
                        }
                    }
                    // AlarmChange runs after the collection change but before the field is
                    // written. Anything it reads from ImportantAlarm already shows the new state,
                    // while this property's getter still shows the old one.
                    AlarmChange();
                    // The null check stops the call when the event has no subscribers; invoking a
                    // null delegate would throw a NullReferenceException and leave the backing
                    // field unwritten.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A213", null);
                    // This assignment comes last on purpose. Moving it above AlarmChange or the
                    // event call would change what those callers see when they read the getter.
                    _TwoAreaLiquidLowDataLevel_NO_7 = value;
                }
            }
        }

        /// <summary>
        /// 位号A強風乾還トリップ(二區液料第八低料位)
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_8
        {
            get { return _TwoAreaLiquidLowDataLevel_NO_8; }
            set
            {
                // Follows the same sequence as the seventh low-level flag above, with its own key
                // and code A214.
                if (_TwoAreaLiquidLowDataLevel_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_8"))
                        {
                            // While this flag is true, ImportantAlarm holds the pair
                            // (TwoAreaLiquidLowDataLevel_NO_8, A214), and that pair disappears
                            // when the flag returns to false.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_8", "A214");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_8"))
                        {
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_8");
                        }
                    }
                    AlarmChange();
                    // Handlers receive the new value as an argument, so they need not read the
                    // getter, which still holds the old value at this point.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A214", null);
                    // The stored value changes only after the notifications, so a handler that
                    // assigns this property again would still find the old value in the field.
                    _TwoAreaLiquidLowDataLevel_NO_8 = value;
                }
            }
        }

        /// <summary>
        /// 位号A強風乾還トリップｉ一区コントロール箱故障
        /// </summary>
        public bool OneAreaControlBoxError
        {
            get { return _OneAreaControlBoxError; }
            set
            {
                // A change from true to false on this flag does the reverse of raising it: the key
                // is removed, AlarmChange runs, and handlers get false with code A182.
                if (_OneAreaControlBoxError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaControlBoxError"))
                        {
                            // Adds code A182. The four zone-one alarms that follow use the
                            // consecutive codes A183 to A186.
                            ImportantAlarm.Add("OneAreaControlBoxError", "A182");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaControlBoxError"))
                        {
                            ImportantAlarm.Remove("OneAreaControlBoxError");
                        }
                    }
                    // AlarmChange is called on both the raise and the clear path, so whatever it
                    // maintains is refreshed for either direction of change.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A182", null);
                    _OneAreaControlBoxError = value;
                }
            }
        }

        /// <summary>
        /// 位号A強風乾還トリップ一区振動母機過負荷
        /// </summary>
        public bool OneAreaVibrationMotorOverload
        {
            get { return _OneAreaVibrationMotorOverload; }
            set
            {
                // No change, no work: writing the current value leaves ImportantAlarm untouched
                // and raises nothing.
                if (_OneAreaVibrationMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaVibrationMotorOverload"))
                        {
                            // Adds code A183 under the key OneAreaVibrationMotorOverload; the
                            // ContainsKey check above keeps Add from being called for a key
                            // already present.
                            ImportantAlarm.Add("OneAreaVibrationMotorOverload", "A183");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaVibrationMotorOverload"))
                        {
                            ImportantAlarm.Remove("OneAreaVibrationMotorOverload");
                        }
                    }
                    AlarmChange();
                    // Passes OtherAlarm, 0, 100, the new value and A183, the same leading
                    // arguments used by most setters in this region.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A183", null);
                    _OneAreaVibrationMotorOverload = value;
                }
            }
        }

        /// <summary>
        ///位号A強風乾還トリップ一区攪拌機過負荷
        /// </summary>
        public bool OneAreaStirMotorOverload
        {
            get { return _OneAreaStirMotorOverload; }
            set
            {
                // Same guarded add/remove, AlarmChange, event, store sequence as the properties
                // above, here with code A184.
                if (_OneAreaStirMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaStirMotorOverload"))
                        {
                            // The key literal must match the remove branch and the code must match
                            // the event call below; both are hand-written strings checked only at
                            // run time.
                            ImportantAlarm.Add("OneAreaStirMotorOverload", "A184");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaStirMotorOverload"))
                        {
                            ImportantAlarm.Remove("OneAreaStirMotorOverload");
                        }
                    }
                    // At this call the collection already reflects the new state of
                    // OneAreaStirMotorOverload, but its getter does not yet.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A184", null);
                    _OneAreaStirMotorOverload = value;
                }
            }
        }

        /// <summary>
        /// 位号A強風乾還トリップ一区注油過負荷
        /// </summary>
        public bool OneAreaOilingMotorOverload
        {
            get { return _OneAreaOilingMotorOverload; }
            set
            {
                // Setting this flag to true twice in a row raises the alarm once; the second write
                // stops at this guard.
                if (_OneAreaOilingMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaOilingMotorOverload"))
                        {
                            // Adds code A185.
                            ImportantAlarm.Add("OneAreaOilingMotorOverload", "A185");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaOilingMotorOverload"))
                        {
                            ImportantAlarm.Remove("OneAreaOilingMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A185", null);
                    _OneAreaOilingMotorOverload = value;
                }
            }
        }

        /// <summary>
        ///位号A変風乾燥トリップ(Ⅰ区集塵器)
        /// </summary>
        public bool DustCollectorMotorOfZoneOneOverload
        {
            // Returns the backing field, which is updated only at the end of a changed set.
            get { return _DustCollectorMotorOfZoneOneOverload; }
            set
            {
                if (_DustCollectorMotorOfZoneOneOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DustCollectorMotorOfZoneOneOverload"))
                        {
                            // Adds code A226. This and the next property use A226 and A227, away
                            // from the A18x range of the neighbouring zone-one alarms.
                            ImportantAlarm.Add("DustCollectorMotorOfZoneOneOverload", "A226");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DustCollectorMotorOfZoneOneOverload"))
                        {
                            ImportantAlarm.Remove("DustCollectorMotorOfZoneOneOverload");
                        }
                    }
                    // Refreshes alarm state after the entry for
                    // DustCollectorMotorOfZoneOneOverload has been added or removed.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A226", null);
                    _DustCollectorMotorOfZoneOneOverload = value;
                }
            }
        }

        /// <summary>
        ///位号A変風乾燥トリップ(Ⅱ区集塵器)
        /// </summary>
        public bool DustCollectorMotorOfZoneTwoOverload
        {
            get { return _DustCollectorMotorOfZoneTwoOverload; }
            set
            {
                // Uses the same sequence as the property above, with its own key and code A227.
                if (_DustCollectorMotorOfZoneTwoOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DustCollectorMotorOfZoneTwoOverload"))
                        {
                            // While the flag is true, ImportantAlarm holds the pair
                            // (DustCollectorMotorOfZoneTwoOverload, A227).
                            ImportantAlarm.Add("DustCollectorMotorOfZoneTwoOverload", "A227");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DustCollectorMotorOfZoneTwoOverload"))
                        {
                            ImportantAlarm.Remove("DustCollectorMotorOfZoneTwoOverload");
                        }
                    }
                    AlarmChange();
                    // Handlers get (OtherAlarm, 0, 100, value, A227, null); the null check avoids
                    // calling an empty event.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A227", null);
                    _DustCollectorMotorOfZoneTwoOverload = value;

                }
            }
        }

        /// <summary>
        ///位号A強風乾還トリップ(二区コントロール箱故障)
        /// </summary>
        public bool TwoAreaControlBoxError
        {
            get { return _TwoAreaControlBoxError; }
            set
            {
                // This is the first of four zone-two alarms with consecutive codes A215 to A218.
                if (_TwoAreaControlBoxError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaControlBoxError"))
                        {
                            // Adds code A215; it must stay equal to the code passed in the event
                            // call below.
                            ImportantAlarm.Add("TwoAreaControlBoxError", "A215");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaControlBoxError"))
                        {
                            ImportantAlarm.Remove("TwoAreaControlBoxError");
                        }
                    }
                    // Called once for each real change, after the collection update and before the
                    // field write.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A215", null);
                    _TwoAreaControlBoxError = value;
                }
            }
        }

        /// <summary>
        ///位号位号A強風乾還トリップ二区振動母機過負荷
        /// </summary>
        public bool TwoAreaVibrationMotorOverload
        {
            get { return _TwoAreaVibrationMotorOverload; }
            set
            {
                // Repeating the current value returns here without touching ImportantAlarm.
                if (_TwoAreaVibrationMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaVibrationMotorOverload"))
                        {
                            // Adds code A216 under the key TwoAreaVibrationMotorOverload.
                            ImportantAlarm.Add("TwoAreaVibrationMotorOverload", "A216");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaVibrationMotorOverload"))
                        {
                            ImportantAlarm.Remove("TwoAreaVibrationMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A216", null);
                    // The field is written after the handlers have run, so during the event the
                    // getter still returns the previous value.
                    _TwoAreaVibrationMotorOverload = value;
                }
            }
        }

        /// <summary>
        ///位号A強風乾還トリップ二区攪拌機過負荷
        /// </summary>
        public bool TwoAreaStirMotorOverload
        {
            get { return _TwoAreaStirMotorOverload; }
            set
            {
                // Handled the same way as the other zone-two flags, with code A217.
                if (_TwoAreaStirMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaStirMotorOverload"))
                        {
                            // Adds code A217; the key literal must match the one used in the
                            // remove branch.
                            ImportantAlarm.Add("TwoAreaStirMotorOverload", "A217");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaStirMotorOverload"))
                        {
                            ImportantAlarm.Remove("TwoAreaStirMotorOverload");
                        }
                    }
                    // At this point the collection already shows the new state, but this
                    // property's getter does not yet.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A217", null);
                    _TwoAreaStirMotorOverload = value;
                }
            }
        }

        /// <summary>
        ///位号A強風乾還トリップ二区注油過負荷
        /// </summary>
        public bool TwoAreaOilingMotorOverload
        {
            get { return _TwoAreaOilingMotorOverload; }
            set
            {
                // Writes that do not change the value skip all of the steps below.
                if (_TwoAreaOilingMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaOilingMotorOverload"))
                        {
                            // Adds code A218, the last of the zone-two run that starts at A215.
                            ImportantAlarm.Add("TwoAreaOilingMotorOverload", "A218");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaOilingMotorOverload"))
                        {
                            ImportantAlarm.Remove("TwoAreaOilingMotorOverload");
                        }
                    }
                    AlarmChange();
                    // If no handler is attached, the event is skipped and only ImportantAlarm and
                    // AlarmChange see the change.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A218", null);
                    _TwoAreaOilingMotorOverload = value;
                }
            }
        }

        /// <summary>
        ///位号A強風乾還トリップ(一區precipitator満杯)
        /// </summary>
        public bool OneAreaPrecipitronFull
        {
            get { return _OneAreaPrecipitronFull; }
            set
            {
                // This flag and the next one use the neighbouring codes A186 and A187.
                if (_OneAreaPrecipitronFull != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaPrecipitronFull"))
                        {
                            // Adds code A186.
                            ImportantAlarm.Add("OneAreaPrecipitronFull", "A186");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaPrecipitronFull"))
                        {
                            ImportantAlarm.Remove("OneAreaPrecipitronFull");
                        }
                    }
                    // Runs after the entry for OneAreaPrecipitronFull has been added or removed.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A186", null);
                    _OneAreaPrecipitronFull = value;
                }
            }
        }

        /// <summary>
        ///位号A強風乾還トリップ(二區precipitator満杯)
        /// </summary>
        public bool TwoAreaPrecipitronFull
        {
            get { return _TwoAreaPrecipitronFull; }
            set
            {
                // Uses the same guarded sequence with code A187.
                if (_TwoAreaPrecipitronFull != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaPrecipitronFull"))
                        {
                            // While the flag is true, ImportantAlarm holds the pair
                            // (TwoAreaPrecipitronFull, A187).
                            ImportantAlarm.Add("TwoAreaPrecipitronFull", "A187");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaPrecipitronFull"))
                        {
                            ImportantAlarm.Remove("TwoAreaPrecipitronFull");
                        }
                    }
                    AlarmChange();
                    // Handlers receive A187 and the new value; the code matches the one stored in
                    // the collection.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A187", null);
                    _TwoAreaPrecipitronFull = value;
                }
            }
        }

        /// <summary>
        ///A減速機ライン加給機過負荷
        /// </summary>
        public bool A_LineFeedOverload
        {
            get { return _A_LineFeedOverload; }
            set
            {
                // The A-line and B-line feed alarms use A188 and A189 respectively.
                if (_A_LineFeedOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("A_LineFeedOverload"))
                        {
                            // Adds code A188.
                            ImportantAlarm.Add("A_LineFeedOverload", "A188");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("A_LineFeedOverload"))
                        {
                            ImportantAlarm.Remove("A_LineFeedOverload");
                        }
                    }
                    // Called for both raising and clearing; the field is still unchanged here.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A188", null);
                    _A_LineFeedOverload = value;
                }
            }
        }

        /// <summary>
        ///Ｂ減速機ライン加給機過負荷
        /// </summary>
        public bool B_LineFeedOverload
        {
            get { return _B_LineFeedOverload; }
            set
            {
                // Writing the current value again is ignored by this check.
                if (_B_LineFeedOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("B_LineFeedOverload"))
                        {
                            // Adds code A189 under the key B_LineFeedOverload.
                            ImportantAlarm.Add("B_LineFeedOverload", "A189");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("B_LineFeedOverload"))
                        {
                            ImportantAlarm.Remove("B_LineFeedOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A189", null);
                    // Written last, after AlarmChange and the handlers.
                    _B_LineFeedOverload = value;
                }
            }
        }

        /// <summary>
        /// 位号A減速機ライン粉回料風フラップ一部異常
        /// </summary>
        public bool A_LinePowderPartialError
        {
            get { return _A_LinePowderPartialError; }
            set
            {
                // In the four line partial-error alarms, the A-line powder and liquid flags use
                // A190 and A191, and the B-line ones use A192 and A193.
                if (_A_LinePowderPartialError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("A_LinePowderPartialError"))
                        {
                            // Adds code A190.
                            ImportantAlarm.Add("A_LinePowderPartialError", "A190");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("A_LinePowderPartialError"))
                        {
                            ImportantAlarm.Remove("A_LinePowderPartialError");
                        }
                    }
                    // The collection entry for A_LinePowderPartialError is already added or
                    // removed when this runs.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A190", null);
                    _A_LinePowderPartialError = value;
                }
            }
        }

        /// <summary>
        /// 位号Ｂ減速機ライン粉回料風フラップ一部異常
        /// </summary>
        public bool B_LinePowderPartialError
        {
            get { return _B_LinePowderPartialError; }
            set
            {
                // Same sequence as A_LinePowderPartialError, but with code A192, not the next
                // number A191.
                if (_B_LinePowderPartialError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("B_LinePowderPartialError"))
                        {
                            // Adds A192; the event call below passes the same literal.
                            ImportantAlarm.Add("B_LinePowderPartialError", "A192");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("B_LinePowderPartialError"))
                        {
                            ImportantAlarm.Remove("B_LinePowderPartialError");
                        }
                    }
                    // Runs after the collection change and before the field is written.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A192", null);
                    _B_LinePowderPartialError = value;
                }
            }
        }

        /// <summary>
        /// 位号A減速機ライン液回料風フラップ一部異常
        /// </summary>
        public bool A_LineLiquidPartialError
        {
            get { return _A_LineLiquidPartialError; }
            set
            {
                // Code A191 belongs to this A-line liquid flag, even though it is declared after
                // the B-line powder flag that uses A192.
                if (_A_LineLiquidPartialError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("A_LineLiquidPartialError"))
                        {
                            // Adds code A191.
                            ImportantAlarm.Add("A_LineLiquidPartialError", "A191");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("A_LineLiquidPartialError"))
                        {
                            ImportantAlarm.Remove("A_LineLiquidPartialError");
                        }
                    }
                    // Whatever AlarmChange reads from the collection already includes this change.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A191", null);
                    _A_LineLiquidPartialError = value;
                }
            }
        }

        /// <summary>
        /// 位号Ｂ減速機ライン液回料風フラップ一部異常
        /// </summary>
        public bool B_LineLiquidPartialError
        {
            get { return _B_LineLiquidPartialError; }
            set
            {
                // Code A193 follows the A190 to A192 group above.
                if (_B_LineLiquidPartialError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("B_LineLiquidPartialError"))
                        {
                            // Adds code A193 under the key B_LineLiquidPartialError.
                            ImportantAlarm.Add("B_LineLiquidPartialError", "A193");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("B_LineLiquidPartialError"))
                        {
                            ImportantAlarm.Remove("B_LineLiquidPartialError");
                        }
                    }
                    // Called after the collection update; the getter still reports the previous
                    // value.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A193", null);
                    _B_LineLiquidPartialError = value;
                }
            }
        }

        /// <summary>
        /// 母機扇風機過負荷
        /// </summary>
        public bool HostFanOverload
        {
            get { return _HostFanOverload; }
            set
            {
                // The two fan overload alarms use A194 and A195.
                if (_HostFanOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostFanOverload"))
                        {
                            // Adds code A194.
                            ImportantAlarm.Add("HostFanOverload", "A194");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostFanOverload"))
                        {
                            ImportantAlarm.Remove("HostFanOverload");
                        }
                    }
                    AlarmChange();
                    // Handlers get (OtherAlarm, 0, 100, value, A194, null) when at least one
                    // handler is attached.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A194", null);
                    _HostFanOverload = value;
                }
            }
        }

        /// <summary>
        /// 子機扇風機過負荷
        /// </summary>
        public bool DeputyFanOverload
        {
            get { return _DeputyFanOverload; }
            set
            {
                // Same guarded sequence with code A195.
                if (_DeputyFanOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyFanOverload"))
                        {
                            // While the flag is true, ImportantAlarm holds the pair
                            // (DeputyFanOverload, A195).
                            ImportantAlarm.Add("DeputyFanOverload", "A195");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyFanOverload"))
                        {
                            ImportantAlarm.Remove("DeputyFanOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A195", null);
                    // The field changes only after both notifications.
                    _DeputyFanOverload = value;
                }
            }
        }

        /// <summary>
        /// 母機投入コンベアライン排出不良
        /// </summary>
        public bool HostDischargeError
        {
            get { return _HostDischargeError; }
            set
            {
                // The six discharge alarms from here on use A196 to A201 in order and differ from
                // the other setters only in the third event argument.
                if (_HostDischargeError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostDischargeError"))
                        {
                            // Adds code A196.
                            ImportantAlarm.Add("HostDischargeError", "A196");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostDischargeError"))
                        {
                            ImportantAlarm.Remove("HostDischargeError");
                        }
                    }
                    // The third event argument in this setter is 1, where most setters in this
                    // region pass 100. Across the six discharge setters the value is 1 for the two
                    // Host flags, 2 for the two Deputy flags and 3 for the two Liquid flags.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 1, value, "A196", null);
                    _HostDischargeError = value;
                }
            }
        }

        /// <summary>
        /// 母機中間ライン排出不良
        /// </summary>
        public bool HostMiddleBucketDischargeError
        {
            get { return _HostMiddleBucketDischargeError; }
            set
            {
                // Same sequence with code A197, paired with the property above through the shared
                // third argument 1.
                if (_HostMiddleBucketDischargeError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMiddleBucketDischargeError"))
                        {
                            // Adds code A197.
                            ImportantAlarm.Add("HostMiddleBucketDischargeError", "A197");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMiddleBucketDischargeError"))
                        {
                            ImportantAlarm.Remove("HostMiddleBucketDischargeError");
                        }
                    }
                    // Runs after the entry has been added or removed.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 1, value, "A197", null);
                    _HostMiddleBucketDischargeError = value;
                }
            }
        }

        /// <summary>
        /// 子機　投入コンベアライン排出不良
        /// </summary>
        public bool DeputyDischargeError
        {
            get { return _DeputyDischargeError; }
            set
            {
                // Code A198. The third event argument is 2, shared with
                // DeputyMiddleBucketDischargeError below.
                if (_DeputyDischargeError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyDischargeError"))
                        {
                            // Adds code A198 under the key DeputyDischargeError.
                            ImportantAlarm.Add("DeputyDischargeError", "A198");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyDischargeError"))
                        {
                            ImportantAlarm.Remove("DeputyDischargeError");
                        }
                    }
                    // AlarmChange sees the updated collection but the old value of this property.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 2, value, "A198", null);
                    _DeputyDischargeError = value;
                }
            }
        }

        /// <summary>
        /// 子機中間ライン排出不良
        /// </summary>
        public bool DeputyMiddleBucketDischargeError
        {
            get { return _DeputyMiddleBucketDischargeError; }
            set
            {
                // Code A199, with third argument 2 like DeputyDischargeError.
                if (_DeputyMiddleBucketDischargeError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMiddleBucketDischargeError"))
                        {
                            // Adds code A199.
                            ImportantAlarm.Add("DeputyMiddleBucketDischargeError", "A199");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMiddleBucketDischargeError"))
                        {
                            ImportantAlarm.Remove("DeputyMiddleBucketDischargeError");
                        }
                    }
                    // AlarmChange runs for both directions of change, not only when the alarm is
                    // raised.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 2, value, "A199", null);
                    _DeputyMiddleBucketDischargeError = value;
                }
            }
        }

        /// <summary>
        /// 液料　投入コンベアライン排出不良
        /// </summary>
        public bool LiquidDischargeError
        {
            get { return _LiquidDischargeError; }
            set
            {
                // Code A200, with third argument 3, shared with the next property.
                if (_LiquidDischargeError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidDischargeError"))
                        {
                            // Adds code A200.
                            ImportantAlarm.Add("LiquidDischargeError", "A200");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidDischargeError"))
                        {
                            ImportantAlarm.Remove("LiquidDischargeError");
                        }
                    }
                    // Called after the collection update and before the handlers.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 3, value, "A200", null);
                    _LiquidDischargeError = value;
                }
            }
        }

        /// <summary>
        /// 液料　中間ライン排出不良
        /// </summary>
        public bool LiquidMiddleBucketDischargeError
        {
            get { return _LiquidMiddleBucketDischargeError; }
            set
            {
                // Code A201, with third argument 3 like LiquidDischargeError. This is the last
                // setter of the discharge group.
                if (_LiquidMiddleBucketDischargeError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMiddleBucketDischargeError"))
                        {
                            // Adds code A201.
                            ImportantAlarm.Add("LiquidMiddleBucketDischargeError", "A201");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMiddleBucketDischargeError"))
                        {
                            ImportantAlarm.Remove("LiquidMiddleBucketDischargeError");
                        }
                    }
                    AlarmChange();
                    // At this point the collection holds or lacks the A201 entry according to the
                    // new value, and the field still holds the old one.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 3, value, "A201", null);
                    _LiquidMiddleBucketDischargeError = value;
                }
            }
        }

        /// <summary>
        /// 一区マテリアルボックス通信不良
        /// </summary>
        public bool OneAreaMaterialBoxCommunicationError
        {
            get { return _OneAreaMaterialBoxCommunicationError; }
            set
            {
                // In the four communication alarms, the material box flags use A202 and A204, and
                // the valve box flags use A203 and A205.
                if (_OneAreaMaterialBoxCommunicationError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaMaterialBoxCommunicationError"))
                        {
                            // Adds code A202.
                            ImportantAlarm.Add("OneAreaMaterialBoxCommunicationError", "A202");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaMaterialBoxCommunicationError"))
                        {
                            ImportantAlarm.Remove("OneAreaMaterialBoxCommunicationError");
                        }
                    }
                    // The third event argument is back to 100 for these communication alarms.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A202", null);
                    _OneAreaMaterialBoxCommunicationError = value;
                }
            }
        }

        /// <summary>
        /// 二区マテリアルボックス通信不良
        /// </summary>
        public bool TwoAreaMaterialBoxCommunicationError
        {
            get { return _TwoAreaMaterialBoxCommunicationError; }
            set
            {
                // Uses code A204; the declaration order here does not follow the code order.
                if (_TwoAreaMaterialBoxCommunicationError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaMaterialBoxCommunicationError"))
                        {
                            // Adds A204 under the key TwoAreaMaterialBoxCommunicationError.
                            ImportantAlarm.Add("TwoAreaMaterialBoxCommunicationError", "A204");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaMaterialBoxCommunicationError"))
                        {
                            ImportantAlarm.Remove("TwoAreaMaterialBoxCommunicationError");
                        }
                    }
                    // Runs after the entry has been added or removed.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A204", null);
                    _TwoAreaMaterialBoxCommunicationError = value;
                }
            }
        }

        /// <summary>
        /// 一区バルブボックス通信不良
        /// </summary>
        public bool OneAreaValveBoxCommunicationError
        {
            get { return _OneAreaValveBoxCommunicationError; }
            set
            {
                // Uses code A203.
                if (_OneAreaValveBoxCommunicationError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaValveBoxCommunicationError"))
                        {
                            // Adds code A203.
                            ImportantAlarm.Add("OneAreaValveBoxCommunicationError", "A203");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaValveBoxCommunicationError"))
                        {
                            ImportantAlarm.Remove("OneAreaValveBoxCommunicationError");
                        }
                    }
                    // The collection already reflects the new state of
                    // OneAreaValveBoxCommunicationError.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A203", null);
                    _OneAreaValveBoxCommunicationError = value;
                }
            }
        }

        /// <summary>
        /// 二区バルブボックス通信不良
        /// </summary>
        public bool TwoAreaValveBoxCommunicationError
        {
            get { return _TwoAreaValveBoxCommunicationError; }
            set
            {
                // Uses code A205, the last code of the communication group.
                if (_TwoAreaValveBoxCommunicationError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaValveBoxCommunicationError"))
                        {
                            // Adds code A205.
                            ImportantAlarm.Add("TwoAreaValveBoxCommunicationError", "A205");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaValveBoxCommunicationError"))
                        {
                            ImportantAlarm.Remove("TwoAreaValveBoxCommunicationError");
                        }
                    }
                    // The field is written only after AlarmChange and the event.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A205", null);
                    _TwoAreaValveBoxCommunicationError = value;
                }
            }
        }

        /// <summary>
        /// 母機呼ぽかなのコール
        /// </summary>
        public bool HostCallLocal
        {
            // Like the other getters, this returns the old value while AlarmChange, called from
            // the setter, is running.
            get { return _HostCallLocal; }
            set
            {
                // This setter keeps the guard, add/remove and AlarmChange steps but has no
                // ScaleAlarmEvent call. A change here reaches only ImportantAlarm and whatever
                // AlarmChange does.
                if (_HostCallLocal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostCallLocal"))
                        {
                            // Adds code A228. Because no event follows, this is the only place in
                            // the setter where the code appears.
                            ImportantAlarm.Add("HostCallLocal", "A228");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostCallLocal"))
                        {
                            ImportantAlarm.Remove("HostCallLocal");
                        }
                    }
                    // Called after the collection change, so AlarmChange sees the new entry or its
                    // removal, while HostCallLocal still returns the old value.
                    AlarmChange();
                    // Written last, directly after AlarmChange, since there is no event call in
                    // between.
                    _HostCallLocal = value;
                }
            }
        }

        #endregion
    }
}
