/*
 * Tracks 28 boolean alarm flags: twelve Host and twelve Deputy high-bin-level flags, plus four
 * Host low-bin-level flags. It keeps the shared ImportantAlarm collection and the alarm listeners
 * in step with those flags. Each setter acts only when the value actually changes. It adds or
 * removes an entry keyed by the property's own name and holding its alarm code, then calls
 * AlarmChange, then raises ScaleAlarmEvent, and stores the new value last. Because the backing
 * field is written after both calls, code running inside AlarmChange or an event handler still
 * reads the previous value from the getter, while ImportantAlarm already reflects the new one.
 */
using System.Collections.Generic;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;

namespace  Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public partial class AlarmNotify : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// HostSpiralStorageBucketHighbinlevel_01 carries code A606. The Host high codes run from
        /// A606 to A617, so flag n maps to A(605 + n): flag 01 gives 606 and flag 12 gives 617.
        /// Setting true from false registers the alarm, and setting false from true withdraws it.
        /// Setting the value the flag already holds does nothing.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_01
        {
            get { return _HostSpiralStorageBucketHighbinlevel_01; }
            // The inequality guard turns repeated writes of the same value into a no-op. Writing
            // true five times in a row, starting from false, produces one Add, one AlarmChange
            // call and one event, not five.
            set { if (_HostSpiralStorageBucketHighbinlevel_01 != value)
                {
                    // On the true path the key is the literal property name. Renaming the property
                    // therefore does not change the key stored in ImportantAlarm, and the literal
                    // appears four times in this setter.
                    if (value)
                    {
                        // The ContainsKey guard keeps Add from running for a key that is already
                        // present. In that case the existing entry, including whatever code it
                        // holds, stays untouched.
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_01"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_01", "A606");
                        }
                        
                    }
                    else
                    {
                        // The false path withdraws the entry. When the key is absent the guard
                        // skips Remove, so clearing a flag whose entry is not there leaves the
                        // collection as it is.
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_01"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_01");
                        }
                    }
                    // AlarmChange runs after the collection update, so it sees ImportantAlarm with
                    // this alarm already added or removed. It runs before the backing field is
                    // written, so reading this property inside it still returns the old value.
                    AlarmChange();

                    // The null check skips raising the event when no handler is attached. The
                    // collection update and AlarmChange have already happened either way.
                    if (ScaleAlarmEvent != null)
                    {
                        // The event is raised on both edges: value tells listeners whether A606
                        // was raised (true) or cleared (false). OtherAlarm, 0, 100 and null are
                        // the same arguments for every flag in this part, so listeners can tell
                        // the flags apart only by the code string.
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm , 0, 100, value, "A606", null);
                    }                  
                    // Storing last means that if AlarmChange or a handler throws, the field keeps
                    // its old value while ImportantAlarm has already changed. The next write of
                    // the same value then passes the guard again and repeats the ContainsKey
                    // check, AlarmChange and the event.
                    _HostSpiralStorageBucketHighbinlevel_01 = value;
                }
            }
        }

        /// <summary>
        /// Follows the same sequence as _01, with code A607 (605 + 2). Trace from false to true:
        /// the key is added with A607, AlarmChange runs, ScaleAlarmEvent receives true and A607,
        /// and then the field becomes true.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_02
        {
            get { return _HostSpiralStorageBucketHighbinlevel_02; }
            set { if (_HostSpiralStorageBucketHighbinlevel_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_02"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_02", "A607");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_02"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_02");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        // The code A607 is written twice, once in the Add call and once here.
                        // Changing one without the other makes the collection entry and the event
                        // report different codes for the same flag.
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A607", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_02 = value;
                }
            }
        }

        /// <summary>
        /// Code A608 (605 + 3). Trace of clearing: with the field true and the key present, setting
        /// false removes the key, calls AlarmChange, raises the event with false and A608, and then
        /// stores false.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_03
        {
            get { return _HostSpiralStorageBucketHighbinlevel_03; }
            set { if (_HostSpiralStorageBucketHighbinlevel_03 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_03"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_03", "A608");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_03"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_03");
                        }
                    }
                    // If AlarmChange or a handler writes this property again, the guard compares
                    // against the old field, which has not been updated yet. Writing the new value
                    // from inside would therefore run the whole sequence a second time before the
                    // outer call finishes.
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A608", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_03 = value;
                }
            }
        }

        /// <summary>
        /// Code A609 (605 + 4). If the key is already present when true is written, Add is skipped,
        /// but AlarmChange still runs and the event still reports true with A609, because only the
        /// stored flag, not the collection, gates the notifications.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_04
        {
            get { return _HostSpiralStorageBucketHighbinlevel_04; }
            set { if (_HostSpiralStorageBucketHighbinlevel_04 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_04"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_04", "A609");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_04"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_04");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A609", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_04 = value;
                }
            }
        }

        /// <summary>
        /// Code A610 (605 + 5). For the writes true, true, false starting from false: the first
        /// adds the entry and notifies, the second does nothing, and the third removes the entry
        /// and notifies. That makes two AlarmChange calls and two events in total.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_05
        {
            get { return _HostSpiralStorageBucketHighbinlevel_05; }
            set { if (_HostSpiralStorageBucketHighbinlevel_05 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_05"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_05", "A610");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_05"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_05");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A610", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_05 = value;
                }
            }
        }

        /// <summary>
        /// Code A611 (605 + 6). Each flag owns its own key, so clearing _06 removes only its entry,
        /// and any other flags' entries in ImportantAlarm stay in place.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_06
        {
            get { return _HostSpiralStorageBucketHighbinlevel_06; }
            set { if (_HostSpiralStorageBucketHighbinlevel_06 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_06"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_06", "A611");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_06"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_06");
                        }
                    }
                    // AlarmChange is called once per flag change. If ImportantAlarm starts empty
                    // and _05 and then _06 are set true, it is called twice: first with one entry
                    // (A610), then with two (A610 and A611).
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A611", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_06 = value;
                }
            }
        }

        /// <summary>
        /// Code A612 (605 + 7). ScaleAlarmEvent listeners run after AlarmChange has returned, so
        /// any work AlarmChange does on the collection is finished before they are notified.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_07
        {
            get { return _HostSpiralStorageBucketHighbinlevel_07; }
            set { if (_HostSpiralStorageBucketHighbinlevel_07 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_07"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_07", "A612");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_07"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_07");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A612", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_07 = value;
                }
            }
        }

        /// <summary>
        /// Code A613 (605 + 8). The enum argument is OtherAlarm for every flag here, so a listener
        /// that needs to know which flag changed must read the code string.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_08
        {
            get { return _HostSpiralStorageBucketHighbinlevel_08; }
            set { if (_HostSpiralStorageBucketHighbinlevel_08 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_08"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_08", "A613");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_08"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_08");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A613", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_08 = value;
                }
            }
        }

        /// <summary>
        /// Code A614 (605 + 9). The getter returns only the backing field and is not derived from
        /// ImportantAlarm. If the key is removed from the collection by other code while this flag
        /// is true, the flag stays true. A later write of false then skips Remove but still calls
        /// AlarmChange and raises the event.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_09
        {
            get { return _HostSpiralStorageBucketHighbinlevel_09; }
            set { if (_HostSpiralStorageBucketHighbinlevel_09 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_09"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_09", "A614");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_09"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_09");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A614", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_09 = value;
                }
            }
        }

        /// <summary>
        /// Code A615 (605 + 10). The key suffix is the two-digit "10", matching the property name
        /// exactly, so lookups by name find it.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_10
        {
            get { return _HostSpiralStorageBucketHighbinlevel_10; }
            set { if (_HostSpiralStorageBucketHighbinlevel_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_10"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_10", "A615");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_10"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_10");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A615", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_10 = value;
                }
            }
        }

        /// <summary>
        /// Code A616 (605 + 11). Each property pairs one backing field, one key literal and one
        /// code string. When adding a flag, all three must be set consistently across the getter,
        /// both ContainsKey calls, Add, Remove, the event call and the final store.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_11
        {
            get { return _HostSpiralStorageBucketHighbinlevel_11; }
            set { if (_HostSpiralStorageBucketHighbinlevel_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_11"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_11", "A616");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_11"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_11");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A616", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_11 = value;
                }
            }
        }

        /// <summary>
        /// Code A617 (605 + 12), the last of the Host high range. The Deputy flags continue the
        /// numbering at A618.
        /// </summary>
        public bool HostSpiralStorageBucketHighbinlevel_12
        {
            get { return _HostSpiralStorageBucketHighbinlevel_12; }
            set { if (_HostSpiralStorageBucketHighbinlevel_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_12"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketHighbinlevel_12", "A617");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketHighbinlevel_12"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketHighbinlevel_12");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A617", null);
                    }                    
                    _HostSpiralStorageBucketHighbinlevel_12 = value;
                }
            }
        }

        /// <summary>
        /// Code A618. The Deputy high codes run from A618 to A629, so flag n maps to A(617 + n).
        /// The "Deputy" prefix in the key keeps this entry separate from
        /// HostSpiralStorageBucketHighbinlevel_01, so both can be present at once.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_01
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_01; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_01 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_01"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_01", "A618");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_01"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_01");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A618", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_01 = value;
                }
            }
        }

        /// <summary>
        /// Code A619 (617 + 2). Trace from false to true: ImportantAlarm gains the entry with A619,
        /// AlarmChange runs, the event carries true and A619, and the field becomes true.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_02
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_02; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_02"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_02", "A619");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_02"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_02");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A619", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_02 = value;
                }
            }
        }

        /// <summary>
        /// Code A620 (617 + 3). ImportantAlarm is shared by every flag in this part, so at any
        /// moment it holds one entry for each flag these setters last set to true.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_03
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_03; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_03 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_03"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_03", "A620");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_03"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_03");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A620", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_03 = value;
                }
            }
        }

        /// <summary>
        /// Code A621 (617 + 4). Because the guard compares with the stored value, successive events
        /// for A621 alternate true, false, true, as long as each setter call completes without an
        /// exception.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_04
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_04; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_04 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_04"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_04", "A621");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_04"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_04");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A621", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_04 = value;
                }
            }
        }

        /// <summary>
        /// Code A622 (617 + 5). Event handlers run synchronously on the caller's thread before the
        /// setter returns, so a slow handler delays the store of the new value.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_05
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_05; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_05 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_05"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_05", "A622");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_05"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_05");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A622", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_05 = value;
                }
            }
        }

        /// <summary>
        /// Code A623 (617 + 6). The collection changes before any notification, so even with no
        /// ScaleAlarmEvent handlers attached the entry is added or removed and AlarmChange runs.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_06
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_06; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_06 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_06"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_06", "A623");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_06"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_06");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A623", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_06 = value;
                }
            }
        }

        /// <summary>
        /// Code A624 (617 + 7). Clearing it removes only the key
        /// "DeputySpiralStorageBucketHighbinlevel_07" and leaves the Host _07 entry (A612)
        /// untouched.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_07
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_07; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_07 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_07"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_07", "A624");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_07"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_07");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A624", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_07 = value;
                }
            }
        }

        /// <summary>
        /// Code A625 (617 + 8). With _07 and _08 both true, ImportantAlarm holds two separate
        /// entries, A624 and A625. Clearing _07 then leaves only A625.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_08
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_08; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_08 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_08"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_08", "A625");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_08"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_08");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A625", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_08 = value;
                }
            }
        }

        /// <summary>
        /// Code A626 (617 + 9). Setting false from true runs Remove, AlarmChange, then the event
        /// with false, and stores false last, so handlers that read this property during the event
        /// still see true.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_09
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_09; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_09 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_09"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_09", "A626");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_09"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_09");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A626", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_09 = value;
                }
            }
        }

        /// <summary>
        /// Code A627 (617 + 10). The key ends in the two-digit "10", exactly as in the property
        /// name.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_10
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_10; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_10 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_10"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_10", "A627");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_10"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_10");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A627", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_10 = value;
                }
            }
        }

        /// <summary>
        /// Code A628 (617 + 11). A write that leaves the value unchanged skips the collection,
        /// AlarmChange and the event together, so none of them can be triggered on its own through
        /// this setter.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_11
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_11; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_11 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_11"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_11", "A628");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_11"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_11");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A628", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_11 = value;
                }
            }
        }

        /// <summary>
        /// Code A629 (617 + 12), the last Deputy high code. The low-bin-level flags that follow use
        /// a separate, lower range.
        /// </summary>
        public bool DeputySpiralStorageBucketHighbinlevel_12
        {
            get { return _DeputySpiralStorageBucketHighbinlevel_12; }
            set { if (_DeputySpiralStorageBucketHighbinlevel_12 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_12"))
                        {
                            ImportantAlarm.Add("DeputySpiralStorageBucketHighbinlevel_12", "A629");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySpiralStorageBucketHighbinlevel_12"))
                        {
                            ImportantAlarm.Remove("DeputySpiralStorageBucketHighbinlevel_12");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A629", null);
                    }                    
                    _DeputySpiralStorageBucketHighbinlevel_12 = value;
                }
            }
        }

        /// <summary>
        /// Code A567. The Host low codes run from A567 to A570, so flag n maps to A(566 + n). Its
        /// key contains "Low" instead of "High", so this entry and the
        /// HostSpiralStorageBucketHighbinlevel_01 entry (A606) can both be active.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_01
        {
            get { return _HostSpiralStorageBucketLowbinlevel_01; }
            set { if (_HostSpiralStorageBucketLowbinlevel_01 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_01"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_01", "A567");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_01"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_01");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A567", null);
                    }                    
                    _HostSpiralStorageBucketLowbinlevel_01 = value;
                }
            }
        }

        /// <summary>
        /// Code A568 (566 + 2). Trace from false to true: the entry with A568 is added, AlarmChange
        /// sees it, the event reports true with A568, and then the field becomes true.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_02
        {
            get { return _HostSpiralStorageBucketLowbinlevel_02; }
            set { if (_HostSpiralStorageBucketLowbinlevel_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_02"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_02", "A568");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_02"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_02");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A568", null);
                    }                    
                    _HostSpiralStorageBucketLowbinlevel_02 = value;
                }
            }
        }

        /// <summary>
        /// Code A569 (566 + 3). Clearing from true removes only this entry, calls AlarmChange,
        /// raises the event with false and A569, and then stores false.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_03
        {
            get { return _HostSpiralStorageBucketLowbinlevel_03; }
            set { if (_HostSpiralStorageBucketLowbinlevel_03 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_03"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_03", "A569");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_03"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_03");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A569", null);
                    }                    
                    _HostSpiralStorageBucketLowbinlevel_03 = value;
                }
            }
        }

        /// <summary>
        /// Code A570 (566 + 4), the last flag in this part. It uses the same add-or-remove,
        /// AlarmChange, event and store order as every other flag here.
        /// </summary>
        public bool HostSpiralStorageBucketLowbinlevel_04
        {
            get { return _HostSpiralStorageBucketLowbinlevel_04; }
            set { if (_HostSpiralStorageBucketLowbinlevel_04 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_04"))
                        {
                            ImportantAlarm.Add("HostSpiralStorageBucketLowbinlevel_04", "A570");
                        }
                        
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSpiralStorageBucketLowbinlevel_04"))
                        {
                            ImportantAlarm.Remove("HostSpiralStorageBucketLowbinlevel_04");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A570", null);
                    }                    
                    _HostSpiralStorageBucketLowbinlevel_04 = value;
                }
            }
        }

    }
}
