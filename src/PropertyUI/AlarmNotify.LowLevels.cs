/*
 * Keeps twenty-nine boolean alarm flags and mirrors each one into the shared ImportantAlarm
 * collection, keyed by a string equal to the property's name with its alarm code as the value. A
 * setter acts only when the value actually changes. It adds or removes the entry, then calls
 * AlarmChange, then raises ScaleAlarmEvent if it has subscribers, and only after that stores the
 * new value in its backing field. The host and deputy bucket flags report under
 * AlarmEnum.OtherAlarm and the area flags under AlarmEnum.MeasuringSurplus, so subscribers can
 * tell the groups apart by category as well as by code.
 */
using Melvirix.AutoWeighingSystem.Business.Common;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        #region 其他报警
        /// <summary>
        /// First of eight host bucket flags, _05 to _12, whose codes run A571 to A578 in step with
        /// the suffix. Setting it true while it is false records the entry
        /// "HostSpiralStorageBucketLowbinlevel_05" → "A571" and fires the event with true.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_05
        {
            get { return _HostSpiralStorageBucketLowbinlevel_05; }
            set
            {
                // The equality guard makes a repeated write of the same value do nothing.
                // AlarmChange and ScaleAlarmEvent therefore fire once per transition, not once per
                // write.
                if (this._HostSpiralStorageBucketLowbinlevel_05 != value)
                {
                    if (value)
                    {
                        // Add is reached only when the key is absent, so nothing is inserted twice
                        // even if other code already put this key into ImportantAlarm before the
                        // flag turned true.
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_05"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_05", "A571");
                        }
                    }
                    else
                    {
                        // Remove runs only if the entry exists. A false write after the key was
                        // removed elsewhere still goes on to AlarmChange and raises the event with
                        // false.
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_05"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_05");
                        }
                    }
                    // AlarmChange runs after ImportantAlarm is updated but before the backing
                    // field is assigned. Anything it triggers sees the new collection contents
                    // while this getter still returns the previous value.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // One event serves both raising and clearing. The fourth argument is the
                        // new value, so subscribers get true when A571 appears and false when it
                        // goes away. The 0, 100 and null arguments are the same in every call in
                        // this file.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A571", null);
                    }
                    // The field is assigned last. If AlarmChange or a handler throws, the field
                    // keeps its old value although ImportantAlarm has already changed. Writing the
                    // same value again then repeats the whole sequence, and the ContainsKey checks
                    // stop a second Add.
                    this._HostSpiralStorageBucketLowbinlevel_05 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A572, one above _05. The key literal appears in both the add and the remove
        /// branch, so changing one without the other would leave an entry this setter can never
        /// clear.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_06
        {
            get { return _HostSpiralStorageBucketLowbinlevel_06; }
            set
            {
                // Only a false-to-true or a true-to-false change passes this point. Both branches
                // below then share the same notification steps.
                if (this._HostSpiralStorageBucketLowbinlevel_06 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_06"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_06", "A572");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_06"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_06");
                        }
                    }
                    // AlarmChange is called once per flag transition. Raising _05 and then _06
                    // calls it twice, not once for the pair.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Reports code A572 under OtherAlarm, the same category as every other
                        // host and deputy bucket flag.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A572", null);
                    }
                    this._HostSpiralStorageBucketLowbinlevel_06 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A573. As a trace: the field is false and true is written, so the key is added
        /// with A573, AlarmChange runs, the event fires with true, and the field becomes true.
        /// Writing true again fails the guard and nothing happens.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_07
        {
            get { return _HostSpiralStorageBucketLowbinlevel_07; }
            set
            {
                if (this._HostSpiralStorageBucketLowbinlevel_07 != value)
                {
                    // The value picks the branch: true inserts this flag's entry, false deletes
                    // it.
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_07"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_07", "A573");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_07"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_07");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Subscribers read the code from the fifth argument, "A573", rather than
                        // from the property name. The name is only the ImportantAlarm key.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A573", null);
                    }
                    this._HostSpiralStorageBucketLowbinlevel_07 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A574. Its key differs from DeputySpiralStorageBucketLowbinlevel_08 (A586) only
        /// by prefix, so the two flags keep separate entries and can be raised at the same time.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_08
        {
            get { return _HostSpiralStorageBucketLowbinlevel_08; }
            set
            {
                if (this._HostSpiralStorageBucketLowbinlevel_08 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_08"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_08", "A574");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_08"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_08");
                        }
                    }
                    // Runs for both directions. Clearing _08 triggers AlarmChange just as raising
                    // it does, after the entry is gone.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A574", null);
                    }
                    // Until this line runs, reading HostSpiralStorageBucketLowbinlevel_08 from
                    // inside an event handler returns the value before this write.
                    this._HostSpiralStorageBucketLowbinlevel_08 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A575, which is A571 plus 4, matching suffix _09 as _05 plus 4.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_09
        {
            get { return _HostSpiralStorageBucketLowbinlevel_09; }
            set
            {
                if (this._HostSpiralStorageBucketLowbinlevel_09 != value)
                {
                    if (value)
                    {
                        // Raising _09 while its key is already present skips Add, but the event
                        // still fires with true because the flag itself changed.
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_09"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_09", "A575");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_09"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_09");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // The event is raised only when ScaleAlarmEvent has at least one
                        // subscriber. ImportantAlarm and AlarmChange are updated whether or not it
                        // has any.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A575", null);
                    }
                    this._HostSpiralStorageBucketLowbinlevel_09 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A576. Like the other flags, the getter returns the backing field, so it reflects
        /// the last completed setter run, not what ImportantAlarm holds.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_10
        {
            get { return _HostSpiralStorageBucketLowbinlevel_10; }
            set
            {
                if (this._HostSpiralStorageBucketLowbinlevel_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_10"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_10", "A576");
                        }
                    }
                    else
                    {
                        // Clearing _10 removes only its own key. The other host entries stay in
                        // ImportantAlarm.
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_10"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_10");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Fires with false when the flag clears, so a subscriber that only listens
                        // for true would miss recoveries of A576.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A576", null);
                    }
                    this._HostSpiralStorageBucketLowbinlevel_10 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A577, the second-to-last host code.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_11
        {
            get { return _HostSpiralStorageBucketLowbinlevel_11; }
            set
            {
                if (this._HostSpiralStorageBucketLowbinlevel_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_11"))
                        {
                            // The entry's value is the code string "A577", the same text passed to
                            // the event below, so the collection and the event agree on the code.
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_11", "A577");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_11"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_11");
                        }
                    }
                    // AlarmChange takes no arguments, so it cannot tell which flag changed. It can
                    // only inspect ImportantAlarm or the properties, and this one still holds its
                    // old value at this point.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A577", null);
                    }
                    this._HostSpiralStorageBucketLowbinlevel_11 = value;
                }
            }
        }
        /// <summary>
        /// Last host flag, A578. The deputy flags continue the sequence directly at A579.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_12
        {
            get { return _HostSpiralStorageBucketLowbinlevel_12; }
            set
            {
                if (this._HostSpiralStorageBucketLowbinlevel_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_12"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_12", "A578");
                        }
                    }
                    else
                    {
                        // A false write to _12 when no entry exists, for example right after
                        // construction, still passes the guard only if the backing field was true.
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_12"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_12");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Raised before the field update, so two handlers reading
                        // HostSpiralStorageBucketLowbinlevel_12 during this call both see the
                        // pre-write value.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A578", null);
                    }
                    this._HostSpiralStorageBucketLowbinlevel_12 = value;
                }
            }
        }

        /// <summary>
        /// First of twelve deputy flags, _01 to _12, with codes A579 to A590. The code is A578 plus
        /// the suffix, so _01 → A579 and _12 → A590.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_01
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_01; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_01 != value)
                {
                    if (value)
                    {
                        // The deputy keys carry the "Deputy" prefix, so they never collide with
                        // the host keys that share a suffix.
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_01"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_01", "A579");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_01"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_01");
                        }
                    }
                    // Same order as the host flags: collection first, then AlarmChange, then the
                    // event, then the field.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Reports A579 under OtherAlarm. Category alone does not separate host
                        // from deputy buckets; only the code does.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A579", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_01 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A580. Raising it and then clearing it leaves ImportantAlarm as it was before,
        /// with two AlarmChange calls and two events, true then false.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_02
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_02; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_02"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_02", "A580");
                        }
                    }
                    else
                    {
                        // When this flag goes false, only its own key is looked up. Entries added
                        // by other flags are untouched.
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_02"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_02");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A580", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_02 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A581, the suffix _03 plus 578.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_03
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_03; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_03 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_03"))
                        {
                            // On the first raise the key is absent and Add inserts "A581". The
                            // guard matters only if the key was inserted by something other than
                            // this setter.
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_03", "A581");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_03"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_03");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // The event carries the new value true or false, not the previous one. A
                        // subscriber that needs the old state must infer it as the opposite.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A581", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_03 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A582.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_04
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_04; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_04 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_04"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_04", "A582");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_04"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_04");
                        }
                    }
                    // Called even when the Remove branch found no key, since the flag itself still
                    // changed.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A582", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_04 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A583. Its host counterpart with the same suffix, _05, uses A571, twelve codes
        /// lower.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_05
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_05; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_05 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_05"))
                        {
                            // After this Add, ImportantAlarm holds an A583 entry while
                            // DeputySpiralStorageBucketLowbinlevel_05 still reads false until the
                            // end of the setter.
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_05", "A583");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_05"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_05");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A583", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_05 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A584.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_06
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_06; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_06 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_06"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_06", "A584");
                        }
                    }
                    else
                    {
                        // A false write while the field is already false is stopped by the guard
                        // above and never reaches this check.
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_06"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_06");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A584", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_06 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A585.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_07
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_07; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_07 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_07"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_07", "A585");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_07"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_07");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Sends A585. The category, 0, 100 and null arguments are identical for
                        // every bucket flag, so only the code and the value vary between them.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A585", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_07 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A586.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_08
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_08; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_08 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_08"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_08", "A586");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_08"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_08");
                        }
                    }
                    // With many flags changing in one update cycle, AlarmChange runs once per
                    // changed flag. Ten transitions mean ten calls.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A586", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_08 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A587.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_09
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_09; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_09 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_09"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_09", "A587");
                        }
                    }
                    else
                    {
                        // Uses the exact literal from the Add branch above. A mismatch would make
                        // this check always false and leave A587 in ImportantAlarm.
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_09"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_09");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A587", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_09 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A588.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_10
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_10; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_10"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_10", "A588");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_10"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_10");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A588", null);
                    }
                    // Writing the field last keeps the guard meaningful. A second write with the
                    // same value arrives after this assignment and is rejected.
                    this._DeputySpiralStorageBucketLowbinlevel_10 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A589.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_11
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_11; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_11"))
                        {
                            // Stores "A589" under this flag's key. The value is the code, not the
                            // boolean.
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_11", "A589");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_11"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_11");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A589", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_11 = value;
                }
            }
        }
        /// <summary>
        /// Last deputy flag and the highest code in this file, A590.
        /// </summary>
        public bool DeputySpiralStorageBucketLowbinlevel_12
        {
            get { return _DeputySpiralStorageBucketLowbinlevel_12; }
            set
            {
                if (this._DeputySpiralStorageBucketLowbinlevel_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_12"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketLowbinlevel_12", "A590");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketLowbinlevel_12"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketLowbinlevel_12");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Reports A590 under OtherAlarm, like every host and deputy flag.
                        this.ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A590", null);
                    }
                    this._DeputySpiralStorageBucketLowbinlevel_12 = value;
                }
            }
        }


        /// <summary>
        /// First of nine area flags, NO_1 to NO_9, coded A107 to A115 as A106 plus the number. They
        /// use a different code range and report under MeasuringSurplus instead of OtherAlarm.
        /// Their keys have no zero padding, as in "OneAreaLowDataLevel_NO_1".
        /// </summary>
        public bool OneAreaLowDataLevel_NO_1
        {
            get { return _OneAreaLowDataLevel_NO_1; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_1 != value)
                {
                    if (value)
                    {
                        // Area entries go into the same ImportantAlarm collection as the bucket
                        // entries, so one collection lists both groups side by side.
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_1"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_1", "A107");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_1"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_1");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // MeasuringSurplus is the only difference in the event call between the
                        // area flags and the bucket flags, apart from the code.
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A107", null);
                    }
                    this._OneAreaLowDataLevel_NO_1 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A108. Tracing a clear: the field is true and false is written, so the key is
        /// removed, AlarmChange runs, the event fires with MeasuringSurplus and false, and the
        /// field becomes false.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_2
        {
            get { return _OneAreaLowDataLevel_NO_2; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_2"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_2", "A108");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_2"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_2");
                        }
                    }
                    // Runs before the event, so anything AlarmChange updates is already current
                    // when MeasuringSurplus subscribers are notified.
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A108", null);
                    }
                    this._OneAreaLowDataLevel_NO_2 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A109.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_3
        {
            get { return _OneAreaLowDataLevel_NO_3; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_3"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_3", "A109");
                        }
                    }
                    else
                    {
                        // Only this flag's own key is removed. Other area entries such as A107
                        // stay in ImportantAlarm.
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_3"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_3");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A109", null);
                    }
                    this._OneAreaLowDataLevel_NO_3 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A110, NO_4 plus 106.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_4
        {
            get { return _OneAreaLowDataLevel_NO_4; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_4"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_4", "A110");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_4"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_4");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Subscribers receive A110 with true on raise and false on clear, both
                        // under MeasuringSurplus.
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A110", null);
                    }
                    this._OneAreaLowDataLevel_NO_4 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A111.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_5
        {
            get { return _OneAreaLowDataLevel_NO_5; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_5"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_5", "A111");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_5"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_5");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A111", null);
                    }
                    // The getter returns the new value only after this line, so AlarmChange and
                    // the handlers above saw the old value.
                    this._OneAreaLowDataLevel_NO_5 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A112.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_6
        {
            get { return _OneAreaLowDataLevel_NO_6; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_6 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_6"))
                        {
                            // A raise with the key already present skips Add but still notifies
                            // through AlarmChange and the event.
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_6", "A112");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_6"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_6");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A112", null);
                    }
                    this._OneAreaLowDataLevel_NO_6 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A113.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_7
        {
            get { return _OneAreaLowDataLevel_NO_7; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_7 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_7"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_7", "A113");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_7"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_7");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Skipped entirely when nothing subscribes to ScaleAlarmEvent. The
                        // ImportantAlarm update above still happens.
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A113", null);
                    }
                    this._OneAreaLowDataLevel_NO_7 = value;
                }
            }
        }
        /// <summary>
        /// Maps to A114.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_8
        {
            get { return _OneAreaLowDataLevel_NO_8; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_8 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_8"))
                        {
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_8", "A114");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_8"))
                        {
                            // If this key was never added, Remove is skipped and the setter still
                            // completes the transition to false.
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_8");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A114", null);
                    }
                    this._OneAreaLowDataLevel_NO_8 = value;
                }
            }
        }
        /// <summary>
        /// Last area flag and last flag in this file, A115.
        /// </summary>
        public bool OneAreaLowDataLevel_NO_9
        {
            get { return _OneAreaLowDataLevel_NO_9; }
            set
            {
                if (this._OneAreaLowDataLevel_NO_9 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_9"))
                        {
                            // Stores "A115" under "OneAreaLowDataLevel_NO_9", the same code passed
                            // with MeasuringSurplus below.
                            ImportantAlarm.Add("OneAreaLowDataLevel_NO_9", "A115");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OneAreaLowDataLevel_NO_9"))
                        {
                            ImportantAlarm.Remove("OneAreaLowDataLevel_NO_9");
                        }
                    }
                    this.AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        this.ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 100, value, "A115", null);
                    }
                    // Completes the transition. From here on, writing the same value again is a
                    // no-op until the flag flips.
                    this._OneAreaLowDataLevel_NO_9 = value;
                }
            }
        }
        #endregion
    }

}
