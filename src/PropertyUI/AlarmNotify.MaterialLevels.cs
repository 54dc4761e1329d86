/*
 * Keeps 29 on/off alarm flags of the partial AlarmNotify class, documented as low material and
 * liquid levels and split into four groups. Each setter acts only when the value actually flips. A
 * rising value puts the property's own name into ImportantAlarm with its alarm code, and a falling
 * value takes that name out. Then AlarmChange runs, ScaleAlarmEvent is raised with the alarm kind,
 * the new state and the code, and only after that is the backing field stored. ImportantAlarm,
 * AlarmChange, ScaleAlarmEvent and the backing fields are shared with the other parts of the
 * class. Groups one and two and the first three flags of group three report MeasuringSurplus; all
 * later flags report OtherAlarm.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;


namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 报警通知
    /// </summary>
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        #region 料位计

        #region 第一组
        /// <summary>
        /// 1#大料仓  料位低
        /// A116
        /// </summary>
        public bool OneAreaLowDataLevel_NO_10
        {
            // Returns the stored state. It is written only as the last step of a setter that saw a
            // different value, so while AlarmChange and ScaleAlarmEvent handlers run, this getter
            // still reports the previous state.
            get { return _OneAreaLowDataLevel_NO_10; }
            // Each accepted write runs one fixed sequence: update ImportantAlarm, call
            // AlarmChange, raise ScaleAlarmEvent, then store. For example, writing true while the
            // flag is false adds the pair OneAreaLowDataLevel_NO_10 and A116, calls AlarmChange,
            // raises MeasuringSurplus, 0, 100, true, A116, null, and then stores true.
            set
            {
                // Only a change of state goes further. Writing the same value again adds nothing,
                // calls nothing and raises no event, so each flip is reported once however often
                // the same value is written.
                if (_OneAreaLowDataLevel_NO_10 != value)
                {
                    // True marks the alarm as raised and false as cleared; both branches lead to
                    // the same notification steps below.
                    if (value)
                    {
                        // The key is the property's own name, so there is at most one entry per
                        // flag. This check keeps Add from being attempted for a key that is
                        // already present.
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_10"))
                        {
                            // The entry's value is this flag's alarm code, the same text that is
                            // passed to ScaleAlarmEvent below.
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_10", "A116");
                        }
                    }
                    else
                    {
                        // Clearing tolerates a missing key, for instance when the entry was never
                        // added or was removed by other code, so a falling edge does not depend on
                        // a matching rising one.
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_10"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_10");
                        }
                    }
                    // Runs after ImportantAlarm is updated, so it sees the active entries
                    // including this change, but before the field is stored.
                    AlarmChange();
                    // The null-conditional call skips the event when nothing is subscribed. The
                    // first argument is the alarm kind, MeasuringSurplus here, and the fourth is
                    // the new state, so subscribers hear about clearing as well as raising.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A116", null);
                    // Storing last has a consequence if AlarmChange or a handler throws: the field
                    // keeps its old value, and the next write of the same value reruns the whole
                    // sequence. The ContainsKey guards turn the repeated add or remove into a
                    // no-op.
                    _OneAreaLowDataLevel_NO_10 = value;
                }
            }
        }

        /// <summary>
        /// 2#大料仓  料位低
        /// A117
        /// </summary>
        public bool OneAreaLowDataLevel_NO_11
        {
            // Same pattern as the flag above, keyed by OneAreaLowDataLevel_NO_11 with code A117.
            get { return _OneAreaLowDataLevel_NO_11; }
            // The setter itself raises no PropertyChanged for this property.
            set
            {
                // Writing true while the flag is already true returns here with no side effects.
                if (_OneAreaLowDataLevel_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_11"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_11", "A117");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_11"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_11");
                        }
                    }
                    // By the time this runs, ImportantAlarm has already gained or lost this flag's
                    // entry.
                    AlarmChange();
                    // Raised with MeasuringSurplus and code A117. With no subscribers, only
                    // ImportantAlarm and AlarmChange see the change.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A117", null);
                    _OneAreaLowDataLevel_NO_11 = value;
                }
            }
        }

        /// <summary>
        /// 3#大料仓  料位低
        /// A118
        /// </summary>
        public bool OneAreaLowDataLevel_NO_12
        {
            // Last of the three flags coded A116 to A118; all three report MeasuringSurplus.
            get { return _OneAreaLowDataLevel_NO_12; }
            set
            {
                if (_OneAreaLowDataLevel_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_12"))
                        {
                            // Tracing a rise: ImportantAlarm gains OneAreaLowDataLevel_NO_12 with
                            // A118, then AlarmChange and the event follow. A later fall removes
                            // that same key.
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_12", "A118");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_12"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_12");
                        }
                    }
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A118", null);
                    // Until this line runs, reading OneAreaLowDataLevel_NO_12 from inside an event
                    // handler still gives the old state.
                    _OneAreaLowDataLevel_NO_12 = value;
                }
            }
        }
        #endregion

        #region 第二组
        /// <summary>
        /// 1#液体原料  液位计液位低
        /// A174
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_1
        {
            // First of eight flags coded A174 to A181. They follow the same sequence, and all of
            // them report MeasuringSurplus.
            get { return _OneAreaLiquidLowDataLevel_NO_1; }
            set
            {
                if (_OneAreaLiquidLowDataLevel_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_1"))
                        {
                            // Keys are unique per property, so this flag and
                            // OneAreaLowDataLevel_NO_10 can be active together as two separate
                            // entries.
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_1", "A174");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_1"))
                        {
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_1");
                        }
                    }
                    AlarmChange();
                    // Tracing a fall from true to false: the key is removed, AlarmChange runs, and
                    // the event is raised with MeasuringSurplus, 0, 100, false, A174, null.
                    // Clearing is therefore reported through the same event as raising.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A174", null);
                    _OneAreaLiquidLowDataLevel_NO_1 = value;
                }
            }
        }
        
        /// <summary>
        /// 2#液体原料  液位计液位低
        /// A175
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_2
        {
            get { return _OneAreaLiquidLowDataLevel_NO_2; }
            set
            {
                // The comparison uses the stored field, not ImportantAlarm, so an entry added or
                // removed by other code does not change whether this setter acts.
                if (_OneAreaLiquidLowDataLevel_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_2"))
                        {
                            // The entry for A175 stays in ImportantAlarm until a write of false
                            // reaches the removal branch.
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_2", "A175");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_2"))
                        {
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_2");
                        }
                    }
                    // Called once per real flip of this flag, in either direction.
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A175", null);
                    _OneAreaLiquidLowDataLevel_NO_2 = value;
                }
            }
        }

        /// <summary>
        /// 3#液体原料  液位计液位低
        /// A176
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_3
        {
            get { return _OneAreaLiquidLowDataLevel_NO_3; }
            set
            {
                // A false written while the field is already false stops here and calls neither
                // AlarmChange nor the event.
                if (_OneAreaLiquidLowDataLevel_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_3"))
                        {
                            // Adds OneAreaLiquidLowDataLevel_NO_3 with A176. If an entry with that
                            // key is already present, it is left as it is, code included.
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_3", "A176");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_3"))
                        {
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_3");
                        }
                    }
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A176", null);
                    // Because this store comes after notification, the getter stays one step
                    // behind ImportantAlarm while handlers run.
                    _OneAreaLiquidLowDataLevel_NO_3 = value;
                }
            }
        }

        /// <summary>
        /// 4#液体原料  液位计液位低
        /// A177
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_4
        {
            get { return _OneAreaLiquidLowDataLevel_NO_4; }
            set
            {
                // Alternating writes of true and false produce one add or remove, one AlarmChange
                // call and one event per write.
                if (_OneAreaLiquidLowDataLevel_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_4"))
                        {
                            // Adds the pair keyed OneAreaLiquidLowDataLevel_NO_4 with A177.
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_4", "A177");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_4"))
                        {
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_4");
                        }
                    }
                    AlarmChange();
                    // MeasuringSurplus again. The kind depends only on which property is written,
                    // never on the value.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A177", null);
                    _OneAreaLiquidLowDataLevel_NO_4 = value;
                }
            }
        }

        /// <summary>
        /// 5#液体原料  液位计液位低
        /// A178
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_5
        {
            get { return _OneAreaLiquidLowDataLevel_NO_5; }
            set
            {
                // Once a true has been stored, only a following false reaches the removal branch,
                // because same-value writes are filtered here.
                if (_OneAreaLiquidLowDataLevel_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_5"))
                        {
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_5", "A178");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_5"))
                        {
                            // Removes only this flag's key; entries for other flags in
                            // ImportantAlarm are untouched.
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_5");
                        }
                    }
                    AlarmChange();
                    // The code A178 passed here matches the value stored in ImportantAlarm, so
                    // both report the same identifier for this flag.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A178", null);
                    _OneAreaLiquidLowDataLevel_NO_5 = value;
                }
            }
        }

        /// <summary>
        /// 6#液体原料  液位计液位低
        /// A179
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_6
        {
            get { return _OneAreaLiquidLowDataLevel_NO_6; }
            set
            {
                // Compares against the stored field, not against ImportantAlarm, so whether the
                // setter acts depends only on the flag's own last stored state.
                if (_OneAreaLiquidLowDataLevel_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_6"))
                        {
                            // Adds this flag's entry under its own property name with code A179.
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_6", "A179");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_6"))
                        {
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_6");
                        }
                    }
                    // Shared by every flag, so AlarmChange cannot tell from its call which flag
                    // changed; the ScaleAlarmEvent arguments carry that code.
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A179", null);
                    _OneAreaLiquidLowDataLevel_NO_6 = value;
                }
            }
        }

        /// <summary>
        /// 7#液体原料  液位计液位低
        /// A180
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_7
        {
            get { return _OneAreaLiquidLowDataLevel_NO_7; }
            set
            {
                // A flip to true raises A180; a flip back to false clears it through the same
                // steps.
                if (_OneAreaLiquidLowDataLevel_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_7"))
                        {
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_7", "A180");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_7"))
                        {
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_7");
                        }
                    }
                    AlarmChange();
                    // A180 is passed both as the ImportantAlarm entry value and as the event text,
                    // so the two stay consistent for this flag.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A180", null);
                    _OneAreaLiquidLowDataLevel_NO_7 = value;
                }
            }
        }

        /// <summary>
        /// 8#液体原料  液位计液位低
        /// A181
        /// </summary>
        public bool OneAreaLiquidLowDataLevel_NO_8
        {
            // Last of the eight flags in this group, coded A181.
            get { return _OneAreaLiquidLowDataLevel_NO_8; }
            set
            {
                if (_OneAreaLiquidLowDataLevel_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_8"))
                        {
                            ImportantAlarm.Add("OneAreaLiquidLowDataLevel_NO_8", "A181");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLiquidLowDataLevel_NO_8"))
                        {
                            ImportantAlarm.Remove("OneAreaLiquidLowDataLevel_NO_8");
                        }
                    }
                    AlarmChange();
                    // Reports MeasuringSurplus, like the rest of this group.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A181", null);
                    // If an earlier step throws, this store is skipped, and the next write of true
                    // repeats the notification.
                    _OneAreaLiquidLowDataLevel_NO_8 = value;
                }
            }
        }
        #endregion

        #region 第三组
        /// <summary>
        /// 1#小料仓  料位低
        /// A141
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_1
        {
            // First of twelve flags coded A141 to A152. Only the first three of them report
            // MeasuringSurplus; from TwoAreaLowDataLevel_NO_4 on they report OtherAlarm, while the
            // ImportantAlarm handling is the same for all twelve.
            get { return _TwoAreaLowDataLevel_NO_1; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_1"))
                        {
                            // The key TwoAreaLowDataLevel_NO_1 differs from the earlier OneArea
                            // names, so it never collides with them in ImportantAlarm.
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_1", "A141");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_1"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_1");
                        }
                    }
                    AlarmChange();
                    // Raised with MeasuringSurplus and code A141.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A141", null);
                    _TwoAreaLowDataLevel_NO_1 = value;
                }
            }
        }

        /// <summary>
        /// 2#小料仓  料位低
        /// A142
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_2
        {
            // Same sequence, keyed by TwoAreaLowDataLevel_NO_2 with code A142.
            get { return _TwoAreaLowDataLevel_NO_2; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_2"))
                        {
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_2", "A142");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_2"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_2");
                        }
                    }
                    // ImportantAlarm already reflects this flip when AlarmChange runs.
                    AlarmChange();
                    // Still MeasuringSurplus for this flag.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A142", null);
                    _TwoAreaLowDataLevel_NO_2 = value;
                }
            }
        }

        /// <summary>
        /// 3#小料仓  料位低
        /// A143
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_3
        {
            // Same sequence, keyed by TwoAreaLowDataLevel_NO_3 with code A143.
            get { return _TwoAreaLowDataLevel_NO_3; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_3"))
                        {
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_3", "A143");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_3"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_3");
                        }
                    }
                    AlarmChange();
                    // The last flag in this file that is raised with MeasuringSurplus.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "A143", null);
                    _TwoAreaLowDataLevel_NO_3 = value;
                }
            }
        }

        /// <summary>
        /// 4#小料仓  料位低
        /// A144
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_4
        {
            // From this flag on, the event kind changes while the ImportantAlarm steps stay
            // identical.
            get { return _TwoAreaLowDataLevel_NO_4; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_4"))
                        {
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_4", "A144");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_4"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_4");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm replaces MeasuringSurplus here. Subscribers that branch on the
                    // kind receive this flag under a different case than TwoAreaLowDataLevel_NO_3,
                    // though the 0, 100, value, code and null arguments keep the same layout.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A144", null);
                    _TwoAreaLowDataLevel_NO_4 = value;
                }
            }
        }

        /// <summary>
        /// 5#小料仓  料位低
        /// A145
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_5
        {
            get { return _TwoAreaLowDataLevel_NO_5; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_5"))
                        {
                            // A rise adds TwoAreaLowDataLevel_NO_5 with A145; a fall removes it.
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_5", "A145");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_5"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_5");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A145.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A145", null);
                    _TwoAreaLowDataLevel_NO_5 = value;
                }
            }
        }

        /// <summary>
        /// 6#小料仓  料位低
        /// A146
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_6
        {
            get { return _TwoAreaLowDataLevel_NO_6; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_6"))
                        {
                            // Adds TwoAreaLowDataLevel_NO_6 with A146 only if that key is absent.
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_6", "A146");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_6"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_6");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A146; the fourth argument tells subscribers whether the
                    // alarm was raised or cleared.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A146", null);
                    _TwoAreaLowDataLevel_NO_6 = value;
                }
            }
        }

        /// <summary>
        /// 7#小料仓  料位低
        /// A147
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_7
        {
            get { return _TwoAreaLowDataLevel_NO_7; }
            set
            {
                // Same-value writes stop here, so A147 is reported once per flip.
                if (_TwoAreaLowDataLevel_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_7"))
                        {
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_7", "A147");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_7"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_7");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A147.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A147", null);
                    _TwoAreaLowDataLevel_NO_7 = value;
                }
            }
        }

        /// <summary>
        /// 8#小料仓  料位低
        /// A148
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_8
        {
            get { return _TwoAreaLowDataLevel_NO_8; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_8"))
                        {
                            // Adds TwoAreaLowDataLevel_NO_8 with A148.
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_8", "A148");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_8"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_8");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A148.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A148", null);
                    _TwoAreaLowDataLevel_NO_8 = value;
                }
            }
        }

        /// <summary>
        /// 9#小料仓  料位低
        /// A149
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_9
        {
            get { return _TwoAreaLowDataLevel_NO_9; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_9"))
                        {
                            // Adds TwoAreaLowDataLevel_NO_9 with A149.
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_9", "A149");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_9"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_9");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A149.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A149", null);
                    _TwoAreaLowDataLevel_NO_9 = value;
                }
            }
        }

        /// <summary>
        /// 10#小料仓  料位低
        /// A150
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_10
        {
            get { return _TwoAreaLowDataLevel_NO_10; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_10"))
                        {
                            // Adds TwoAreaLowDataLevel_NO_10 with A150. This key is distinct from
                            // OneAreaLowDataLevel_NO_10, so both can be active at once.
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_10", "A150");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_10"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_10");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A150.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A150", null);
                    _TwoAreaLowDataLevel_NO_10 = value;
                }
            }
        }

        /// <summary>
        /// 11#小料仓  料位低
        /// A151
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_11
        {
            get { return _TwoAreaLowDataLevel_NO_11; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_11"))
                        {
                            // Adds TwoAreaLowDataLevel_NO_11 with A151.
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_11", "A151");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_11"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_11");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A151.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A151", null);
                    _TwoAreaLowDataLevel_NO_11 = value;
                }
            }
        }

        /// <summary>
        /// 12#小料仓  料位低
        /// A152
        /// </summary>
        public bool TwoAreaLowDataLevel_NO_12
        {
            // Last of the twelve flags in this group, coded A152.
            get { return _TwoAreaLowDataLevel_NO_12; }
            set
            {
                if (_TwoAreaLowDataLevel_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_12"))
                        {
                            ImportantAlarm.Add("TwoAreaLowDataLevel_NO_12", "A152");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLowDataLevel_NO_12"))
                        {
                            ImportantAlarm.Remove("TwoAreaLowDataLevel_NO_12");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A152.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A152", null);
                    // The store comes last here as in every flag, so handlers reading this
                    // property still see the old state.
                    _TwoAreaLowDataLevel_NO_12 = value;
                }
            }
        }
        #endregion

        #region 第四组
        /// <summary>
        /// 1#辅料  液位计液位低
        /// A207
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_1
        {
            // First of six flags coded A207 to A212, all reporting OtherAlarm and following the
            // same sequence.
            get { return _TwoAreaLiquidLowDataLevel_NO_1; }
            set
            {
                if (_TwoAreaLiquidLowDataLevel_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_1"))
                        {
                            // Adds TwoAreaLiquidLowDataLevel_NO_1 with A207.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_1", "A207");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_1"))
                        {
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_1");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A207. For a fall, the fourth argument is false and the
                    // key has already been removed.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A207", null);
                    _TwoAreaLiquidLowDataLevel_NO_1 = value;
                }
            }
        }

        /// <summary>
        /// 2#辅料  液位计液位低
        /// A208
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_2
        {
            get { return _TwoAreaLiquidLowDataLevel_NO_2; }
            set
            {
                if (_TwoAreaLiquidLowDataLevel_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_2"))
                        {
                            // Adds TwoAreaLiquidLowDataLevel_NO_2 with A208.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_2", "A208");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_2"))
                        {
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_2");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A208.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A208", null);
                    _TwoAreaLiquidLowDataLevel_NO_2 = value;
                }
            }
        }

        /// <summary>
        /// 3#辅料  液位计液位低
        /// A209
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_3
        {
            get { return _TwoAreaLiquidLowDataLevel_NO_3; }
            set
            {
                if (_TwoAreaLiquidLowDataLevel_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_3"))
                        {
                            // Adds TwoAreaLiquidLowDataLevel_NO_3 with A209.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_3", "A209");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_3"))
                        {
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_3");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A209.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A209", null);
                    _TwoAreaLiquidLowDataLevel_NO_3 = value;
                }
            }
        }

        /// <summary>
        /// 4#辅料  液位计液位低
        /// A210
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_4
        {
            get { return _TwoAreaLiquidLowDataLevel_NO_4; }
            set
            {
                if (_TwoAreaLiquidLowDataLevel_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_4"))
                        {
                            // Adds TwoAreaLiquidLowDataLevel_NO_4 with A210.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_4", "A210");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_4"))
                        {
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_4");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A210.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A210", null);
                    _TwoAreaLiquidLowDataLevel_NO_4 = value;
                }
            }
        }

        /// <summary>
        /// 5#辅料  液位计液位低
        /// A211
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_5
        {
            get { return _TwoAreaLiquidLowDataLevel_NO_5; }
            set
            {
                if (_TwoAreaLiquidLowDataLevel_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_5"))
                        {
                            // Adds TwoAreaLiquidLowDataLevel_NO_5 with A211.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_5", "A211");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_5"))
                        {
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_5");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A211.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A211", null);
                    _TwoAreaLiquidLowDataLevel_NO_5 = value;
                }
            }
        }

        /// <summary>
        /// 6#辅料  液位计液位低
        /// A212
        /// </summary>
        public bool TwoAreaLiquidLowDataLevel_NO_6
        {
            // Last flag in the file, coded A212.
            get { return _TwoAreaLiquidLowDataLevel_NO_6; }
            set
            {
                if (_TwoAreaLiquidLowDataLevel_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_6"))
                        {
                            // Adds TwoAreaLiquidLowDataLevel_NO_6 with A212 when the flag rises.
                            ImportantAlarm.Add("TwoAreaLiquidLowDataLevel_NO_6", "A212");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TwoAreaLiquidLowDataLevel_NO_6"))
                        {
                            // A fall removes the entry, so it is absent when AlarmChange runs.
                            ImportantAlarm.Remove("TwoAreaLiquidLowDataLevel_NO_6");
                        }
                    }
                    AlarmChange();
                    // OtherAlarm with code A212.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A212", null);
                    // Stored only after AlarmChange and the event have both returned.
                    _TwoAreaLiquidLowDataLevel_NO_6 = value;
                }
            }
        }
        #endregion

        #endregion
    }
}
