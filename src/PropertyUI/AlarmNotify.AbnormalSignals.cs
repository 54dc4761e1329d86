/*
 * Mirrors a set of boolean equipment fault signals into a shared alarm table and one combined
 * error text. Each signal setter acts only on a real change. A rising value stores the property's
 * name against its alarm code in ImportantAlarm, and a falling value removes that entry.
 * AlarmChange then rebuilds ErrorMassage from the resource text of every code still in the table,
 * and, except for HWaitDischarge and HMixerControlMode, ScaleAlarmEvent is raised with a category,
 * two numbers, the new state and the code. The backing field is written last, so code that runs
 * during AlarmChange or the event still reads the previous value through the getter, while
 * PCAlarm1 only stores its flag and calls OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Common;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        #region 异常信号产生的错误

        /// <summary>
        /// A408 - 主机风机03压力过载
        /// </summary>
        public bool TheMainFanPressureOverload_03
        {
            // Returns the flag stored at the end of the setter. Handlers of ScaleAlarmEvent that
            // read this getter while the setter is running still get the old state, because the
            // field is assigned only after the event.
            get { return _TheMainFanPressureOverload_03; }
            set
            {
                // Writes that repeat the current state do nothing, so a caller that pushes the
                // signal on every poll reacts once per edge. Writing true, true, false adds the
                // entry and raises the event on the first write, does nothing on the second, and
                // removes the entry and raises again on the third.
                if (_TheMainFanPressureOverload_03 != value)
                {
                    if (value)
                    {
                        // Dictionary.Add throws ArgumentException for a key that is already
                        // present, so the guard keeps an existing entry as it is instead of
                        // throwing. The key is the property name as a string literal, and the
                        // value is the alarm code that AlarmChange uses as a resource key.
                        if (!ImportantAlarm.ContainsKey("TheMainFanPressureOverload_03"))
                            ImportantAlarm.Add("TheMainFanPressureOverload_03", "A408");
                    }
                    else
                    {
                        // Only this property's own key is removed. Entries for other active alarms
                        // stay, so their text is still in ErrorMassage after the rebuild below.
                        if (ImportantAlarm.ContainsKey("TheMainFanPressureOverload_03"))
                            ImportantAlarm.Remove("TheMainFanPressureOverload_03");
                    }

                    // Must run after the table edit so the rebuilt ErrorMassage already includes
                    // or excludes this code.
                    AlarmChange();
                    // Raised on both edges, so a handler has to read the boolean argument to tell
                    // a raise from a clear. The null-conditional call skips raising when there are
                    // no subscribers.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A408", null);
                    // If an event handler throws, this assignment is skipped and the field keeps
                    // its old state while the table has already changed. A later write of the same
                    // value then runs the whole sequence again, and the ContainsKey guards keep
                    // the table from getting a duplicate or throwing.
                    _TheMainFanPressureOverload_03 = value;
                }
            }
        }

        /// <summary>
        ///A409  - 副机风机01压力过载
        /// </summary>
        public bool TheDeputyFanPressureOverload_01
        {
            get { return _TheDeputyFanPressureOverload_01; }
            set
            {
                if (_TheDeputyFanPressureOverload_01 != value)
                {
                    if (value)
                    {
                        // Add and remove use the same string literal for the key. Renaming the
                        // property without changing both literals still works, but the key no
                        // longer matches the property name.
                        if (!ImportantAlarm.ContainsKey("TheDeputyFanPressureOverload_01"))
                            ImportantAlarm.Add("TheDeputyFanPressureOverload_01", "A409");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyFanPressureOverload_01"))
                            ImportantAlarm.Remove("TheDeputyFanPressureOverload_01");
                    }

                    AlarmChange();
                    // Every overload signal from A408 to A417 passes the OtherAlarm category with
                    // 0 and 100, so listeners see this group with identical arguments apart from
                    // the state and the code.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A409", null);
                    _TheDeputyFanPressureOverload_01 = value;
                }
            }
        }

        /// <summary>
        /// A410 - 副机风机02压力过载
        /// </summary>
        public bool TheDeputyFanPressureOverload_02
        {
            get { return _TheDeputyFanPressureOverload_02; }
            set
            {
                if (_TheDeputyFanPressureOverload_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheDeputyFanPressureOverload_02"))
                            ImportantAlarm.Add("TheDeputyFanPressureOverload_02", "A410");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyFanPressureOverload_02"))
                            ImportantAlarm.Remove("TheDeputyFanPressureOverload_02");
                    }

                    // Even when only this one entry changed, the whole message is rebuilt from
                    // every remaining code, so the work done here grows with the number of active
                    // alarms.
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A410", null);
                    _TheDeputyFanPressureOverload_02 = value;
                }
            }
        }

        /// <summary>
        /// A411 - 副機風機03壓力過載
        /// </summary>
        public bool TheDeputyFanPressureOverload_03
        {
            get { return _TheDeputyFanPressureOverload_03; }
            set
            {
                if (_TheDeputyFanPressureOverload_03 != value)
                {
                    if (value)
                    {
                        // A new signal of this kind needs its own property, key literal and code,
                        // plus a resource entry under that code. Without the resource entry,
                        // AlarmChange cannot find the text.
                        if (!ImportantAlarm.ContainsKey("TheDeputyFanPressureOverload_03"))
                            ImportantAlarm.Add("TheDeputyFanPressureOverload_03", "A411");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyFanPressureOverload_03"))
                            ImportantAlarm.Remove("TheDeputyFanPressureOverload_03");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A411", null);
                    _TheDeputyFanPressureOverload_03 = value;
                }
            }
        }

        /// <summary>
        /// A412 - 主機螺旋馬達過載
        /// </summary>
        public bool TheMainSpiralMotorOverload
        {
            get { return _TheMainSpiralMotorOverload; }
            set
            {
                if (_TheMainSpiralMotorOverload != value)
                {
                    if (value)
                    {
                        // Where this text lands inside ErrorMassage depends on the dictionary's
                        // enumeration order, not on the code's number, because AlarmChange appends
                        // the values in the order it enumerates them.
                        if (!ImportantAlarm.ContainsKey("TheMainSpiralMotorOverload"))
                            ImportantAlarm.Add("TheMainSpiralMotorOverload", "A412");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainSpiralMotorOverload"))
                            ImportantAlarm.Remove("TheMainSpiralMotorOverload");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A412", null);
                    _TheMainSpiralMotorOverload = value;
                }
            }
        }

        /// <summary>
        /// A413 - 主機攪拌馬達過載
        /// </summary>
        public bool TheMainStirMotorOverload
        {
            get { return _TheMainStirMotorOverload; }
            set
            {
                if (_TheMainStirMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheMainStirMotorOverload"))
                            ImportantAlarm.Add("TheMainStirMotorOverload", "A413");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainStirMotorOverload"))
                            ImportantAlarm.Remove("TheMainStirMotorOverload");
                    }

                    AlarmChange();
                    // The event fires whenever the field changes, whether or not the dictionary
                    // guards found anything to add or remove. The outer check on the field decides
                    // this, not the table.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A413", null);
                    _TheMainStirMotorOverload = value;
                }
            }
        }

        /// <summary>
        /// A414 - 副機螺旋馬達過載
        /// </summary>
        public bool TheDeputySpiralMotorOverload
        {
            get { return _TheDeputySpiralMotorOverload; }
            set
            {
                if (_TheDeputySpiralMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheDeputySpiralMotorOverload"))
                            ImportantAlarm.Add("TheDeputySpiralMotorOverload", "A414");
                    }
                    else
                    {
                        // If the entry is already gone when the signal clears, nothing is removed,
                        // but the rebuild and the event with false still run.
                        if (ImportantAlarm.ContainsKey("TheDeputySpiralMotorOverload"))
                            ImportantAlarm.Remove("TheDeputySpiralMotorOverload");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A414", null);
                    _TheDeputySpiralMotorOverload = value;
                }
            }
        }

        /// <summary>
        /// Deputy stir motor overload, raised and cleared under code A415 by the same table,
        /// message and event steps as the surrounding overload signals.
        /// </summary>
        public bool TheDeputyStirMotorOverload
        {
            get { return _TheDeputyStirMotorOverload; }
            set
            {
                if (_TheDeputyStirMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheDeputyStirMotorOverload"))
                            ImportantAlarm.Add("TheDeputyStirMotorOverload", "A415");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyStirMotorOverload"))
                            ImportantAlarm.Remove("TheDeputyStirMotorOverload");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A415", null);
                    _TheDeputyStirMotorOverload = value;
                }
            }
        }

        /// <summary>
        /// A416 - 主機逆變器過載
        /// </summary>
        public bool TheMainInverterOverload
        {
            get { return _TheMainInverterOverload; }
            set
            {
                // The change test compares against the backing field, not the dictionary. The
                // table and the field stay in step only as long as nothing else edits
                // ImportantAlarm under this key.
                if (_TheMainInverterOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheMainInverterOverload"))
                            ImportantAlarm.Add("TheMainInverterOverload", "A416");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainInverterOverload"))
                            ImportantAlarm.Remove("TheMainInverterOverload");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A416", null);
                    _TheMainInverterOverload = value;
                }
            }
        }

        /// <summary>
        /// A417 - 副機逆變器過載
        /// </summary>
        public bool TheDeputyInverterOverload
        {
            get { return _TheDeputyInverterOverload; }
            set
            {
                if (_TheDeputyInverterOverload != value)
                {
                    if (value)
                    {
                        // Codes A416 and A417 pair the main and deputy inverters, and each has its
                        // own key, so both can be active at once and both texts appear in
                        // ErrorMassage.
                        if (!ImportantAlarm.ContainsKey("TheDeputyInverterOverload"))
                            ImportantAlarm.Add("TheDeputyInverterOverload", "A417");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyInverterOverload"))
                            ImportantAlarm.Remove("TheDeputyInverterOverload");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A417", null);
                    _TheDeputyInverterOverload = value;
                }
            }
        }

        /// <summary>
        /// A700 - 小吸料通信异常
        /// </summary>
        public bool SmallCommunicationAbnormal
        {
            get { return _SmallCommunicationAbnormal; }
            set
            {
                if (_SmallCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("SmallCommunicationAbnormal"))
                            ImportantAlarm.Add("SmallCommunicationAbnormal", "A700");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("SmallCommunicationAbnormal"))
                            ImportantAlarm.Remove("SmallCommunicationAbnormal");
                    }

                    AlarmChange();
                    // A700 lies outside the A4xx run but is reported like the overloads above:
                    // OtherAlarm category, 0 and 100.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A700", null);
                    _SmallCommunicationAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A418 - 聚丙烯吸料系統異常
        /// </summary>
        public bool AbsorptionSystemAbnormal
        {
            get { return _AbsorptionSystemAbnormal; }
            set
            {
                if (_AbsorptionSystemAbnormal != value)
                {
                    // True means the condition is present and adds A418. False clears it.
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("AbsorptionSystemAbnormal"))
                            ImportantAlarm.Add("AbsorptionSystemAbnormal", "A418");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("AbsorptionSystemAbnormal"))
                            ImportantAlarm.Remove("AbsorptionSystemAbnormal");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A418", null);
                    _AbsorptionSystemAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A486 - 予混機投入部閘門異常
        /// </summary>
        public bool HMixerFeedingDoorAbnormal
        {
            get { return _HMixerFeedingDoorAbnormal; }
            set
            {
                if (_HMixerFeedingDoorAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HMixerFeedingDoorAbnormal"))
                            ImportantAlarm.Add("HMixerFeedingDoorAbnormal", "A486");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerFeedingDoorAbnormal"))
                            ImportantAlarm.Remove("HMixerFeedingDoorAbnormal");
                    }

                    AlarmChange();
                    // From here to A506, every signal whose name starts with H, plus
                    // ScaleCommunicationAbnormal, passes 20 as the third argument, and those
                    // starting with L pass 30. For example, A486 passes 20 and A488 passes 30.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A486", null);
                    _HMixerFeedingDoorAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A487 - 高予混機排料門異常
        /// </summary>
        public bool HDischargeDoorAbnormal
        {
            get { return _HDischargeDoorAbnormal; }
            set
            {
                if (_HDischargeDoorAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HDischargeDoorAbnormal"))
                            ImportantAlarm.Add("HDischargeDoorAbnormal", "A487");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HDischargeDoorAbnormal"))
                            ImportantAlarm.Remove("HDischargeDoorAbnormal");
                    }

                    AlarmChange();
                    // Counterpart of A488 and uses the same steps, differing only in its key, its
                    // code and passing 20 where A488 passes 30.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A487", null);
                    _HDischargeDoorAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A488 - 低予混機排料門異常
        /// </summary>
        public bool LDischargeDoorAbnormal
        {
            get { return _LDischargeDoorAbnormal; }
            set
            {
                if (_LDischargeDoorAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LDischargeDoorAbnormal"))
                            ImportantAlarm.Add("LDischargeDoorAbnormal", "A488");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LDischargeDoorAbnormal"))
                            ImportantAlarm.Remove("LDischargeDoorAbnormal");
                    }

                    AlarmChange();
                    // Passes 30 like every other L-prefixed signal in this region. Keeping the
                    // 20/30 pairing consistent matters to any listener that groups events by this
                    // argument.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 30, value, "A488", null);
                    _LDischargeDoorAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A489 - 高予混機馬達發生異常
        /// </summary>
        public bool HMotorAbnormal
        {
            get { return _HMotorAbnormal; }
            set
            {
                if (_HMotorAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HMotorAbnormal"))
                            ImportantAlarm.Add("HMotorAbnormal", "A489");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMotorAbnormal"))
                            ImportantAlarm.Remove("HMotorAbnormal");
                    }

                    // AlarmChange catches its own exceptions, so a missing resource for A489 does
                    // not stop the event below from being raised or the field from being stored.
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A489", null);
                    _HMotorAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A490 - 低予混機馬達發生異常
        /// </summary>
        public bool LMotorAbnormal
        {
            get { return _LMotorAbnormal; }
            set
            {
                if (_LMotorAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LMotorAbnormal"))
                            ImportantAlarm.Add("LMotorAbnormal", "A490");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LMotorAbnormal"))
                            ImportantAlarm.Remove("LMotorAbnormal");
                    }

                    // Runs before the event, so a handler that reads ErrorMassage already sees the
                    // text with or without A490.
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 30, value, "A490", null);
                    _LMotorAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A491 - 高予混機負載電流過高
        /// </summary>
        public bool HMixerCurrentTooHigh
        {
            get { return _HMixerCurrentTooHigh; }
            set
            {
                if (_HMixerCurrentTooHigh != value)
                {
                    if (value)
                    {
                        // A491 and A492 are independent entries, so the high and low current
                        // alarms can be active together and both texts are concatenated.
                        if (!ImportantAlarm.ContainsKey("HMixerCurrentTooHigh"))
                            ImportantAlarm.Add("HMixerCurrentTooHigh", "A491");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerCurrentTooHigh"))
                            ImportantAlarm.Remove("HMixerCurrentTooHigh");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A491", null);
                    _HMixerCurrentTooHigh = value;
                }
            }
        }

        /// <summary>
        /// A492 - 低予混機負載電流過高
        /// </summary>
        public bool LMixerCurrentTooHigh
        {
            get { return _LMixerCurrentTooHigh; }
            set
            {
                if (_LMixerCurrentTooHigh != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LMixerCurrentTooHigh"))
                            ImportantAlarm.Add("LMixerCurrentTooHigh", "A492");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LMixerCurrentTooHigh"))
                            ImportantAlarm.Remove("LMixerCurrentTooHigh");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 30, value, "A492", null);
                    _LMixerCurrentTooHigh = value;
                }
            }
        }

        /// <summary>
        /// A493 - 高予混機ＭＴＲ１溫度過高
        /// </summary>
        public bool HMixerTemperatureTooHigh
        {
            get { return _HMixerTemperatureTooHigh; }
            set
            {
                if (_HMixerTemperatureTooHigh != value)
                {
                    if (value)
                    {
                        // Each key is its own property name, so clearing A493 removes only that
                        // entry and leaves A494 untouched even if both were raised in the same
                        // cycle.
                        if (!ImportantAlarm.ContainsKey("HMixerTemperatureTooHigh"))
                            ImportantAlarm.Add("HMixerTemperatureTooHigh", "A493");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerTemperatureTooHigh"))
                            ImportantAlarm.Remove("HMixerTemperatureTooHigh");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A493", null);
                    _HMixerTemperatureTooHigh = value;
                }
            }
        }

        /// <summary>
        /// A494 - 低予混機ＭＴＲ１溫度過高
        /// </summary>
        public bool LMixerTemperatureTooHigh
        {
            // The getter only returns the cached flag and does no table or message work, so
            // polling or UI code can read it as often as needed.
            get { return _LMixerTemperatureTooHigh; }
            set
            {
                if (_LMixerTemperatureTooHigh != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LMixerTemperatureTooHigh"))
                            ImportantAlarm.Add("LMixerTemperatureTooHigh", "A494");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LMixerTemperatureTooHigh"))
                            ImportantAlarm.Remove("LMixerTemperatureTooHigh");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 30, value, "A494", null);
                    _LMixerTemperatureTooHigh = value;
                }
            }
        }

        /// <summary>
        /// A495 - 高予混機排料開始條件未被滿足
        /// </summary>
        public bool HighConditionsNotSatisfied
        {
            get { return _HighConditionsNotSatisfied; }
            set
            {
                if (_HighConditionsNotSatisfied != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HighConditionsNotSatisfied"))
                            ImportantAlarm.Add("HighConditionsNotSatisfied", "A495");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HighConditionsNotSatisfied"))
                            ImportantAlarm.Remove("HighConditionsNotSatisfied");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A495", null);
                    _HighConditionsNotSatisfied = value;
                }
            }
        }

        /// <summary>
        /// A499 - 啓動低予混機硬體連動條件未滿足
        /// </summary>
        public bool LowConditionsNotSatisfied
        {
            get { return _LowConditionsNotSatisfied; }
            set
            {
                if (_LowConditionsNotSatisfied != value)
                {
                    // This signal stores A499 even though it sits among the A495 to A498 signals.
                    // The code literal, not the position in this file, decides which resource text
                    // appears.
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LowConditionsNotSatisfied"))
                            ImportantAlarm.Add("LowConditionsNotSatisfied", "A499");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LowConditionsNotSatisfied"))
                            ImportantAlarm.Remove("LowConditionsNotSatisfied");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 30, value, "A499", null);
                    _LowConditionsNotSatisfied = value;
                }
            }
        }

        /// <summary>
        /// A496 - 秤系統通訊異常
        /// </summary>
        public bool ScaleCommunicationAbnormal
        {
            get { return _ScaleCommunicationAbnormal; }
            set
            {
                if (_ScaleCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("ScaleCommunicationAbnormal"))
                            ImportantAlarm.Add("ScaleCommunicationAbnormal", "A496");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("ScaleCommunicationAbnormal"))
                            ImportantAlarm.Remove("ScaleCommunicationAbnormal");
                    }

                    AlarmChange();
                    // Has no H or L prefix but still passes 20, the same value as the high-side
                    // mixer signals.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A496", null);
                    _ScaleCommunicationAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A497 - 高予混機通訊異常
        /// </summary>
        public bool HMixerCommunicationAbnormal
        {
            get { return _HMixerCommunicationAbnormal; }
            set
            {
                if (_HMixerCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HMixerCommunicationAbnormal"))
                            ImportantAlarm.Add("HMixerCommunicationAbnormal", "A497");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerCommunicationAbnormal"))
                            ImportantAlarm.Remove("HMixerCommunicationAbnormal");
                    }

                    // Communication loss for the high mixer goes under A497, separate from the
                    // scale communication code A496, so both can show together.
                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A497", null);
                    _HMixerCommunicationAbnormal = value;
                }
            }
        }

        /// <summary>
        /// A498 - 已關閉負荷電流過大警報保持限制，自動解除後繼續排料
        /// </summary>
        public bool HWaitDischarge
        {
            get { return _HWaitDischarge; }
            set
            {
                if (_HWaitDischarge != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HWaitDischarge"))
                            ImportantAlarm.Add("HWaitDischarge", "A498");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HWaitDischarge"))
                            ImportantAlarm.Remove("HWaitDischarge");
                    }

                    // For A498 only the table and ErrorMassage change. No ScaleAlarmEvent is
                    // raised on either edge, so event listeners never receive this code.
                    AlarmChange();
                    _HWaitDischarge = value;
                }
            }
        }

        /// <summary>
        /// A501 - 高予混機主機馬達未停止
        /// </summary>
        public bool HMixerHostMotorStop
        {
            get { return _HMixerHostMotorStop; }
            set
            {
                if (_HMixerHostMotorStop != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HMixerHostMotorStop"))
                            ImportantAlarm.Add("HMixerHostMotorStop", "A501");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerHostMotorStop"))
                            ImportantAlarm.Remove("HMixerHostMotorStop");
                    }

                    AlarmChange();
                    // A501 and A502 follow the same H-with-20 and L-with-30 split as the earlier
                    // door and motor signals.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A501", null);
                    _HMixerHostMotorStop = value;
                }
            }
        }

        /// <summary>
        /// LG200  A502 - 低予混機主機馬達未停止
        /// </summary>
        public bool LMixerHostMotorStop
        {
            get { return _LMixerHostMotorStop; }
            set
            {
                if (_LMixerHostMotorStop != value)
                {
                    if (value)
                    {
                        // Only A502 goes into the table. The text before the code in the summary
                        // is not used by the code.
                        if (!ImportantAlarm.ContainsKey("LMixerHostMotorStop"))
                            ImportantAlarm.Add("LMixerHostMotorStop", "A502");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LMixerHostMotorStop"))
                            ImportantAlarm.Remove("LMixerHostMotorStop");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 30, value, "A502", null);
                    _LMixerHostMotorStop = value;
                }
            }
        }

        /// <summary>
        /// A503 - 高予混機排料門未開啟足夠
        /// </summary>
        public bool HMixerDischargeDoorNoOPenEnough
        {
            get { return _HMixerDischargeDoorNoOPenEnough; }
            set
            {
                if (_HMixerDischargeDoorNoOPenEnough != value)
                {
                    if (value)
                    {
                        // A503 and A504 are separate keys, so a door that opens too little on one
                        // side does not hide the same alarm on the other.
                        if (!ImportantAlarm.ContainsKey("HMixerDischargeDoorNoOPenEnough"))
                            ImportantAlarm.Add("HMixerDischargeDoorNoOPenEnough", "A503");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerDischargeDoorNoOPenEnough"))
                            ImportantAlarm.Remove("HMixerDischargeDoorNoOPenEnough");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A503", null);
                    _HMixerDischargeDoorNoOPenEnough = value;
                }
            }
        }

        /// <summary>
        /// A504 - 低予混機排料門未開啟足夠
        /// </summary>
        public bool LMixerDischargeDoorNoOPenEnough
        {
            get { return _LMixerDischargeDoorNoOPenEnough; }
            set
            {
                if (_LMixerDischargeDoorNoOPenEnough != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LMixerDischargeDoorNoOPenEnough"))
                            ImportantAlarm.Add("LMixerDischargeDoorNoOPenEnough", "A504");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LMixerDischargeDoorNoOPenEnough"))
                            ImportantAlarm.Remove("LMixerDischargeDoorNoOPenEnough");
                    }

                    AlarmChange();
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 30, value, "A504", null);
                    _LMixerDischargeDoorNoOPenEnough = value;
                }
            }
        }

        /// <summary>
        /// A505 - 高予混機目前為遠端控制模式
        /// </summary>
        public bool HMixerControlMode
        {
            get { return _HMixerControlMode; }
            set
            {
                if (_HMixerControlMode != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HMixerControlMode"))
                            ImportantAlarm.Add("HMixerControlMode", "A505");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerControlMode"))
                            ImportantAlarm.Remove("HMixerControlMode");
                    }

                    // As with HWaitDischarge, A505 reaches ErrorMassage but no ScaleAlarmEvent is
                    // raised for this state.
                    AlarmChange();
                    _HMixerControlMode = value;
                }
            }
        }

        /// <summary>
        /// A506 - 予混機投入部閘門未開啟足夠
        /// </summary>
        public bool HMixerFeedingDoorNoOpenEnough
        {
            get { return _HMixerFeedingDoorNoOpenEnough; }
            set
            {
                if (_HMixerFeedingDoorNoOpenEnough != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HMixerFeedingDoorNoOpenEnough"))
                            ImportantAlarm.Add("HMixerFeedingDoorNoOpenEnough", "A506");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HMixerFeedingDoorNoOpenEnough"))
                            ImportantAlarm.Remove("HMixerFeedingDoorNoOpenEnough");
                    }

                    AlarmChange();
                    // Last signal in the region. It uses 20 like the other H-prefixed signals, the
                    // same value as HMixerFeedingDoorAbnormal, and its own key and code A506.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.OtherAlarm, 0, 20, value, "A506", null);
                    _HMixerFeedingDoorNoOpenEnough = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Plain notifying flag with no alarm code. It never touches ImportantAlarm or ErrorMassage
        /// and, unlike the signals above, stores the new value before announcing the change.
        /// </summary>
        public bool PCAlarm1
        {
            get { return _PCAlarm1; }
            set
            {
                if (_PCAlarm1 != value)
                {
                    _PCAlarm1 = value;
                    // The name passed here must match the property name for WPF bindings to react.
                    // Because it is a literal rather than nameof, a rename needs this string
                    // updated as well.
                    OnPropertyChanged("PCAlarm1");
                }
            }
        }

        /// <summary>
        /// 計量設定器U-01 Link通訊停止
        /// </summary>
        public bool OPCServerShutDown
        {
            get { return _OPCServerShutDown; }
            set
            {
                if (_OPCServerShutDown != value)
                {
                    // Uses the W-prefixed code W0752 instead of an A code, and the
                    // MeasuringSurplus category instead of OtherAlarm. It is still listed in
                    // ImportantAlarm, so its text joins ErrorMassage with the A alarms.
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("OPCServerShutDown"))
                            ImportantAlarm.Add("OPCServerShutDown", "W0752");
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("OPCServerShutDown"))
                            ImportantAlarm.Remove("OPCServerShutDown");
                    }

                    AlarmChange();
                    // The only setter here that reports MeasuringSurplus. It passes 0 and 100 like
                    // the overload group, so listeners tell it apart only by category and code.
                    ScaleAlarmEvent?.Invoke(SystemEnum.AlarmEnum.MeasuringSurplus, 0, 100, value, "W0752", null);
                    _OPCServerShutDown = value;
                }
            }
        }

        /// <summary>
        /// 错误状态转换处理
        /// </summary>
        public void AlarmChange()
        {
            // Rebuilds the full message from the current table on every call, so it does not
            // matter which setter triggered it or how many entries changed since the last call.
            try
            {
                // Starting from an empty string lets clearing the last alarm leave ErrorMassage
                // empty. Without the reset, texts would pile up on every call.
                ErrorMassage = "";

                // With A408 and A491 active, the result is the A408 text directly followed by the
                // A491 text in the dictionary's enumeration order, with no separator between them.
                // With an empty table, ErrorMassage stays empty.
                foreach (var value in ImportantAlarm.Values)
                {
                    // TryFindResource looks the code up as a resource key and returns null when no
                    // resource has that key, so ToString then throws. ErrorMassage keeps only the
                    // texts appended before that code. Application.Current is also required, so
                    // calling this outside a running WPF application throws as well.
                    ErrorMassage += Application.Current.TryFindResource(value).ToString();
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the calling setter still raises its
                // event and stores the new state after a failed rebuild.
                Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
