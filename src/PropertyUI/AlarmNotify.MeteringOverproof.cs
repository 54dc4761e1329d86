/*
 * Tracks 31 boolean over-limit alarm flags in three groups named Host, Deputy and Liquid, and
 * mirrors each raised flag into the shared ImportantAlarm collection, keyed by the property's own
 * name and paired with a fixed code string. Setting a flag to the value it already holds does
 * nothing. On a change, the setter adds or removes the entry, then calls AlarmChange, then raises
 * ScaleAlarmEvent with AlarmEnum.MeasuringSurplus if a handler is attached, and only then stores
 * the new value. Because the store comes last, AlarmChange and the event handlers still read the
 * old value through the getter. The group appears in the event only as the third argument: 1 for
 * Host, 2 for Deputy and 3 for Liquid.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// A100
        /// </summary>
        public bool HostMeteringOverproof_NO_6
        {
            // Returns the stored flag. During a set, this still holds the previous state while
            // AlarmChange and any ScaleAlarmEvent handler run.
            get { return _HostMeteringOverproof_NO_6; }
            // Host numbering begins at NO_6, and the code is A followed by 94 plus the number. For
            // NO_6 that is 94 + 6 = 100, hence A100. The same code string goes into ImportantAlarm
            // and into the event.
            set
            {
                // Writing the value already held is a no-op: the collection is not touched,
                // AlarmChange is not called and no event is raised. Writing true several times in
                // a row therefore acts only on the first write that turns false into true.
                if (_HostMeteringOverproof_NO_6 != value)
                {
                    // True adds this flag's entry and false removes it, which keeps the presence
                    // of the key in ImportantAlarm in step with the flag.
                    if(value)
                    {
                        // The key is the property name written as a literal string, so renaming
                        // the property does not change the key. The ContainsKey check leaves an
                        // existing entry as it is rather than adding it a second time, which
                        // matters when an earlier set stopped before the field was stored.
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_6")) ImportantAlarm.Add("HostMeteringOverproof_NO_6", "A100");
                    }
                    else
                    {
                        // Removal is guarded too, so clearing a flag whose entry is already absent
                        // leaves the collection unchanged.
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_6")) ImportantAlarm.Remove("HostMeteringOverproof_NO_6");
                    }
                    // AlarmChange runs after the collection has been updated, so it sees the new
                    // set of entries, but it runs before the field is stored, so the getter still
                    // returns the old state.
                    AlarmChange();
                    // With no handler attached the event is skipped, but the collection and the
                    // field are still updated. The arguments are MeasuringSurplus, 0, group 1, the
                    // new state, the code and null.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 1, value, "A100", null);
                    // The field is stored last, so an exception from AlarmChange or a handler
                    // leaves it at its old value. The next set of the same value then runs the
                    // whole sequence again, and the guarded Add and Remove stop that repeat from
                    // touching the entry twice.
                    _HostMeteringOverproof_NO_6 = value;
                }
            }
        }

        /// <summary>
        /// A101
        /// </summary>
        public bool HostMeteringOverproof_NO_7
        {
            get { return _HostMeteringOverproof_NO_7; }
            // NO_7 maps to 94 + 7 = 101, so its code is A101. Like every Host flag, it is raised
            // on the event with group 1.
            set
            {
                if (_HostMeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_7")) ImportantAlarm.Add("HostMeteringOverproof_NO_7", "A101");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_7")) ImportantAlarm.Remove("HostMeteringOverproof_NO_7");
                    }
                    // When AlarmChange runs, ImportantAlarm already has the A101 entry added or
                    // removed.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 1, value, "A101", null);
                    _HostMeteringOverproof_NO_7 = value;
                }
            }
        }

        /// <summary>
        /// A102
        /// </summary>
        public bool HostMeteringOverproof_NO_8
        {
            get { return _HostMeteringOverproof_NO_8; }
            // NO_8 gives 94 + 8 = 102, so its code is A102, used both as the entry's value and as
            // the event's code argument.
            set
            {
                if (_HostMeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_8")) ImportantAlarm.Add("HostMeteringOverproof_NO_8", "A102");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_8")) ImportantAlarm.Remove("HostMeteringOverproof_NO_8");
                    }
                    AlarmChange();
                    // The event fires when the flag is cleared as well as when it is raised. The
                    // fourth argument tells handlers which: true for raised, false for cleared.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 1, value, "A102", null);
                    _HostMeteringOverproof_NO_8 = value;
                }
            }
        }

        /// <summary>
        /// A103
        /// </summary>
        public bool HostMeteringOverproof_NO_9
        {
            get { return _HostMeteringOverproof_NO_9; }
            // NO_9 gives 94 + 9 = 103, so its code is A103.
            set
            {
                if (_HostMeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_9")) ImportantAlarm.Add("HostMeteringOverproof_NO_9", "A103");
                    }
                    else
                    {
                        // Clearing NO_9 removes only its own key, so any other raised Host flags
                        // keep their entries.
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_9")) ImportantAlarm.Remove("HostMeteringOverproof_NO_9");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 1, value, "A103", null);
                    _HostMeteringOverproof_NO_9 = value;
                }
            }
        }

        /// <summary>
        /// A104
        /// </summary>
        public bool HostMeteringOverproof_NO_10
        {
            get { return _HostMeteringOverproof_NO_10; }
            // NO_10 gives 94 + 10 = 104, so its code is A104.
            set
            {
                // A true written while the flag is already true is skipped here, so handlers never
                // receive two raise events in a row for this flag.
                if (_HostMeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_10")) ImportantAlarm.Add("HostMeteringOverproof_NO_10", "A104");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_10")) ImportantAlarm.Remove("HostMeteringOverproof_NO_10");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 1, value, "A104", null);
                    _HostMeteringOverproof_NO_10 = value;
                }
            }
        }

        /// <summary>
        /// A105
        /// </summary>
        public bool HostMeteringOverproof_NO_11
        {
            get { return _HostMeteringOverproof_NO_11; }
            // NO_11 gives 94 + 11 = 105, so its code is A105.
            set
            {
                if (_HostMeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_11")) ImportantAlarm.Add("HostMeteringOverproof_NO_11", "A105");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_11")) ImportantAlarm.Remove("HostMeteringOverproof_NO_11");
                    }
                    AlarmChange();
                    // The second argument is 0 for every property here; only the group, the state
                    // and the code differ from one event to another.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 1, value, "A105", null);
                    _HostMeteringOverproof_NO_11 = value;
                }
            }
        }

        /// <summary>
        /// A106
        /// </summary>
        public bool HostMeteringOverproof_NO_12
        {
            get { return _HostMeteringOverproof_NO_12; }
            // NO_12 gives 94 + 12 = 106, so its code is A106, the last Host code.
            set
            {
                if (_HostMeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_12")) ImportantAlarm.Add("HostMeteringOverproof_NO_12", "A106");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_12")) ImportantAlarm.Remove("HostMeteringOverproof_NO_12");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 1, value, "A106", null);
                    // After this store the getter reports the new state, and the next call with
                    // the same value returns at the equality check.
                    _HostMeteringOverproof_NO_12 = value;
                }
            }
        }



        /// <summary>
        /// A129
        /// </summary>
        public bool DeputyMeteringOverproof_NO_1
        {
            get { return _DeputyMeteringOverproof_NO_1; }
            // Deputy codes are A followed by 128 plus the number. NO_1 gives 129, hence A129, and
            // the codes run up to A140 for NO_12.
            set
            {
                if (_DeputyMeteringOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        // Deputy keys carry their own prefix, so DeputyMeteringOverproof_NO_6 and
                        // HostMeteringOverproof_NO_6 are separate entries that can both be present
                        // at once.
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_1")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_1", "A129");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_1")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_1");
                    }
                    AlarmChange();
                    // Deputy flags pass 2 as the third argument. Besides the code, this is the
                    // only argument that sets them apart from Host flags in the event.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A129", null);
                    _DeputyMeteringOverproof_NO_1 = value;
                }
            }
        }

        /// <summary>
        /// A130
        /// </summary>
        public bool DeputyMeteringOverproof_NO_2
        {
            get { return _DeputyMeteringOverproof_NO_2; }
            // NO_2 gives 128 + 2 = 130, so its code is A130.
            set
            {
                if (_DeputyMeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_2")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_2", "A130");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_2")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_2");
                    }
                    // AlarmChange is called on every real change, whether the flag is raised or
                    // cleared, and it is called before the event.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A130", null);
                    _DeputyMeteringOverproof_NO_2 = value;
                }
            }
        }

        /// <summary>
        /// A131
        /// </summary>
        public bool DeputyMeteringOverproof_NO_3
        {
            get { return _DeputyMeteringOverproof_NO_3; }
            // NO_3 gives 128 + 3 = 131, so its code is A131. Setting true and then false adds the
            // A131 entry, calls AlarmChange, raises the event with true and stores true; it then
            // removes the entry, calls AlarmChange, raises the event with false and stores false.
            set
            {
                if (_DeputyMeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_3")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_3", "A131");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_3")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_3");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A131", null);
                    // The new state is stored only after the handlers have run, so a handler that
                    // reads DeputyMeteringOverproof_NO_3 still gets the previous state.
                    _DeputyMeteringOverproof_NO_3 = value;
                }
            }
        }

        /// <summary>
        /// A132
        /// </summary>
        public bool DeputyMeteringOverproof_NO_4
        {
            get { return _DeputyMeteringOverproof_NO_4; }
            // NO_4 gives 128 + 4 = 132, so its code is A132.
            set
            {
                if (_DeputyMeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_4")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_4", "A132");
                    }
                    else
                    {
                        // If the flag goes from true to false, the A132 entry is removed before
                        // AlarmChange and the event run, so neither of them sees it any more.
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_4")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_4");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A132", null);
                    _DeputyMeteringOverproof_NO_4 = value;
                }
            }
        }

        /// <summary>
        /// A133
        /// </summary>
        public bool DeputyMeteringOverproof_NO_5
        {
            get { return _DeputyMeteringOverproof_NO_5; }
            // NO_5 gives 128 + 5 = 133, so its code is A133.
            set
            {
                if (_DeputyMeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_5")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_5", "A133");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_5")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_5");
                    }
                    AlarmChange();
                    // The last argument is null in every call here, and the group value 2 is the
                    // same for all twelve Deputy flags.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A133", null);
                    _DeputyMeteringOverproof_NO_5 = value;
                }
            }
        }

        /// <summary>
        /// A134
        /// </summary>
        public bool DeputyMeteringOverproof_NO_6
        {
            get { return _DeputyMeteringOverproof_NO_6; }
            // NO_6 gives 128 + 6 = 134, so its code is A134. The matching Host flag uses A100, so
            // the same number gives different codes in different groups.
            set
            {
                if (_DeputyMeteringOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_6")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_6", "A134");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_6")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_6");
                    }
                    // AlarmChange runs whether or not a handler is attached to ScaleAlarmEvent.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A134", null);
                    _DeputyMeteringOverproof_NO_6 = value;
                }
            }
        }

        /// <summary>
        /// A135
        /// </summary>
        public bool DeputyMeteringOverproof_NO_7
        {
            get { return _DeputyMeteringOverproof_NO_7; }
            // NO_7 gives 128 + 7 = 135, so its code is A135.
            set
            {
                if (_DeputyMeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        // The value stored with the key is the code string itself, so a reader of
                        // ImportantAlarm can get A135 from the entry without going back to this
                        // property.
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_7")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_7", "A135");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_7")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_7");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A135", null);
                    _DeputyMeteringOverproof_NO_7 = value;
                }
            }
        }

        /// <summary>
        /// A136
        /// </summary>
        public bool DeputyMeteringOverproof_NO_8
        {
            get { return _DeputyMeteringOverproof_NO_8; }
            // NO_8 gives 128 + 8 = 136, so its code is A136.
            set
            {
                if (_DeputyMeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_8")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_8", "A136");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_8")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_8");
                    }
                    AlarmChange();
                    // A handler added or removed while this setter runs takes effect only if that
                    // happens before this null check.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A136", null);
                    _DeputyMeteringOverproof_NO_8 = value;
                }
            }
        }

        /// <summary>
        /// A137
        /// </summary>
        public bool DeputyMeteringOverproof_NO_9
        {
            get { return _DeputyMeteringOverproof_NO_9; }
            // NO_9 gives 128 + 9 = 137, so its code is A137.
            set
            {
                if (_DeputyMeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_9")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_9", "A137");
                    }
                    else
                    {
                        // A missing entry is not an error here: the ContainsKey check simply skips
                        // the Remove.
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_9")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_9");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A137", null);
                    _DeputyMeteringOverproof_NO_9 = value;
                }
            }
        }

        /// <summary>
        /// A138
        /// </summary>
        public bool DeputyMeteringOverproof_NO_10
        {
            get { return _DeputyMeteringOverproof_NO_10; }
            // NO_10 gives 128 + 10 = 138, so its code is A138.
            set
            {
                if (_DeputyMeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_10")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_10", "A138");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_10")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_10");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A138", null);
                    // If AlarmChange or a handler throws, this store is skipped and the flag keeps
                    // its previous state, although the collection has already changed.
                    _DeputyMeteringOverproof_NO_10 = value;
                }
            }
        }

        /// <summary>
        /// A139
        /// </summary>
        public bool DeputyMeteringOverproof_NO_11
        {
            get { return _DeputyMeteringOverproof_NO_11; }
            // NO_11 gives 128 + 11 = 139, so its code is A139.
            set
            {
                if (_DeputyMeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_11")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_11", "A139");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_11")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_11");
                    }
                    AlarmChange();
                    // The event's code argument is the same literal as the value stored in
                    // ImportantAlarm, so changing the code means editing both strings.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A139", null);
                    _DeputyMeteringOverproof_NO_11 = value;
                }
            }
        }

        /// <summary>
        /// A140
        /// </summary>
        public bool DeputyMeteringOverproof_NO_12
        {
            get { return _DeputyMeteringOverproof_NO_12; }
            // NO_12 gives 128 + 12 = 140, so its code is A140, the last Deputy code.
            set
            {
                if (_DeputyMeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_12")) ImportantAlarm.Add("DeputyMeteringOverproof_NO_12", "A140");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMeteringOverproof_NO_12")) ImportantAlarm.Remove("DeputyMeteringOverproof_NO_12");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 2, value, "A140", null);
                    // After this store, DeputyMeteringOverproof_NO_12 and the presence of its key
                    // in ImportantAlarm agree again.
                    _DeputyMeteringOverproof_NO_12 = value;
                }
            }
        }

        /// <summary>
        /// A162
        /// </summary>
        public bool LiquidMeteringOverproof_NO_1
        {
            get { return _LiquidMeteringOverproof_NO_1; }
            // Liquid codes are A followed by 161 plus the number. NO_1 gives 162, hence A162, and
            // the codes run up to A173 for NO_12.
            set
            {
                if (_LiquidMeteringOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        // The key prefix keeps Liquid entries apart from Host and Deputy entries
                        // with the same number.
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_1")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_1", "A162");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_1")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_1");
                    }
                    AlarmChange();
                    // Liquid flags pass 3 as the third argument, where Host flags pass 1 and
                    // Deputy flags pass 2.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A162", null);
                    _LiquidMeteringOverproof_NO_1 = value;
                }
            }
        }

        /// <summary>
        /// A163
        /// </summary>
        public bool LiquidMeteringOverproof_NO_2
        {
            get { return _LiquidMeteringOverproof_NO_2; }
            // NO_2 gives 161 + 2 = 163, so its code is A163.
            set
            {
                if (_LiquidMeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_2")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_2", "A163");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_2")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_2");
                    }
                    // AlarmChange takes no arguments, so it cannot tell from its call which flag
                    // changed.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A163", null);
                    _LiquidMeteringOverproof_NO_2 = value;
                }
            }
        }

        /// <summary>
        /// A164
        /// </summary>
        public bool LiquidMeteringOverproof_NO_3
        {
            get { return _LiquidMeteringOverproof_NO_3; }
            // NO_3 gives 161 + 3 = 164, so its code is A164.
            set
            {
                if (_LiquidMeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_3")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_3", "A164");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_3")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_3");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A164", null);
                    // Because the store comes after the event, handlers must take the new state
                    // from the fourth argument and not from this property.
                    _LiquidMeteringOverproof_NO_3 = value;
                }
            }
        }

        /// <summary>
        /// A165
        /// </summary>
        public bool LiquidMeteringOverproof_NO_4
        {
            get { return _LiquidMeteringOverproof_NO_4; }
            // NO_4 gives 161 + 4 = 165, so its code is A165.
            set
            {
                if (_LiquidMeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_4")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_4", "A165");
                    }
                    else
                    {
                        // Clearing removes the key whether or not the entry still holds A165.
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_4")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_4");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A165", null);
                    _LiquidMeteringOverproof_NO_4 = value;
                }
            }
        }

        /// <summary>
        /// A166
        /// </summary>
        public bool LiquidMeteringOverproof_NO_5
        {
            get { return _LiquidMeteringOverproof_NO_5; }
            // NO_5 gives 161 + 5 = 166, so its code is A166.
            set
            {
                if (_LiquidMeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_5")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_5", "A166");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_5")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_5");
                    }
                    AlarmChange();
                    // As with the other groups, the event carries MeasuringSurplus, so handlers
                    // cannot tell Liquid alarms from the others by the enum alone, only by the
                    // group and the code.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A166", null);
                    _LiquidMeteringOverproof_NO_5 = value;
                }
            }
        }

        /// <summary>
        /// A167
        /// </summary>
        public bool LiquidMeteringOverproof_NO_6
        {
            get { return _LiquidMeteringOverproof_NO_6; }
            // NO_6 gives 161 + 6 = 167, so its code is A167.
            set
            {
                if (_LiquidMeteringOverproof_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_6")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_6", "A167");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_6")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_6");
                    }
                    // AlarmChange is reached only through the equality check above, so repeating
                    // the same value never calls it.
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A167", null);
                    _LiquidMeteringOverproof_NO_6 = value;
                }
            }
        }

        /// <summary>
        /// A168
        /// </summary>
        public bool LiquidMeteringOverproof_NO_7
        {
            get { return _LiquidMeteringOverproof_NO_7; }
            // NO_7 gives 161 + 7 = 168, so its code is A168.
            set
            {
                if (_LiquidMeteringOverproof_NO_7 != value)
                {
                    if (value)
                    {
                        // If an earlier set threw after this Add but before the field was stored,
                        // the entry is already present, and the guard keeps a repeated true from
                        // adding it again.
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_7")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_7", "A168");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_7")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_7");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A168", null);
                    _LiquidMeteringOverproof_NO_7 = value;
                }
            }
        }

        /// <summary>
        /// A169
        /// </summary>
        public bool LiquidMeteringOverproof_NO_8
        {
            get { return _LiquidMeteringOverproof_NO_8; }
            // NO_8 gives 161 + 8 = 169, so its code is A169.
            set
            {
                if (_LiquidMeteringOverproof_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_8")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_8", "A169");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_8")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_8");
                    }
                    AlarmChange();
                    // When a handler is attached it runs synchronously inside the setter, before
                    // the field is stored.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A169", null);
                    _LiquidMeteringOverproof_NO_8 = value;
                }
            }
        }

        /// <summary>
        /// A170
        /// </summary>
        public bool LiquidMeteringOverproof_NO_9
        {
            get { return _LiquidMeteringOverproof_NO_9; }
            // NO_9 gives 161 + 9 = 170, so its code is A170.
            set
            {
                if (_LiquidMeteringOverproof_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_9")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_9", "A170");
                    }
                    else
                    {
                        // After removal, the other Liquid flags keep whatever entries they already
                        // have.
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_9")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_9");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A170", null);
                    _LiquidMeteringOverproof_NO_9 = value;
                }
            }
        }

        /// <summary>
        /// A171
        /// </summary>
        public bool LiquidMeteringOverproof_NO_10
        {
            get { return _LiquidMeteringOverproof_NO_10; }
            // NO_10 gives 161 + 10 = 171, so its code is A171.
            set
            {
                if (_LiquidMeteringOverproof_NO_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_10")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_10", "A171");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_10")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_10");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A171", null);
                    // Storing here ends the transition; a setter called again with the same value
                    // stops at the first check.
                    _LiquidMeteringOverproof_NO_10 = value;
                }
            }
        }

        /// <summary>
        /// A172
        /// </summary>
        public bool LiquidMeteringOverproof_NO_11
        {
            get { return _LiquidMeteringOverproof_NO_11; }
            // NO_11 gives 161 + 11 = 172, so its code is A172.
            set
            {
                if (_LiquidMeteringOverproof_NO_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_11")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_11", "A172");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_11")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_11");
                    }
                    AlarmChange();
                    // The state argument is the incoming value, which is the new state, while the
                    // field still holds the old one.
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A172", null);
                    _LiquidMeteringOverproof_NO_11 = value;
                }
            }
        }

        /// <summary>
        /// A173
        /// </summary>
        public bool LiquidMeteringOverproof_NO_12
        {
            get { return _LiquidMeteringOverproof_NO_12; }
            // NO_12 gives 161 + 12 = 173, so its code is A173, the last code in this group.
            set
            {
                if (_LiquidMeteringOverproof_NO_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_12")) ImportantAlarm.Add("LiquidMeteringOverproof_NO_12", "A173");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMeteringOverproof_NO_12")) ImportantAlarm.Remove("LiquidMeteringOverproof_NO_12");
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                        ScaleAlarmEvent.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 3, value, "A173", null);
                    // This setter follows the same order as every other one: collection, then
                    // AlarmChange, then the event, then the store. A new flag added alongside
                    // these should keep that order, so that handlers see the same state.
                    _LiquidMeteringOverproof_NO_12 = value;
                }
            }
        }
    }
}
