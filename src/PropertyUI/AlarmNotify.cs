/*
 * Tracks the on/off state of alarms for three batching bins, labelled in the comments as main,
 * auxiliary and liquid, plus a set of over-metering alarms, and exposes each one as a bool
 * property. Each setter acts only when the flag actually changes. It first adds or removes an
 * entry keyed by the property's own name in the shared ImportantAlarm collection, then calls
 * AlarmChange, then raises ScaleAlarmEvent, and only then stores the new flag. A separate
 * ErrorMassage string notifies UI bindings through INotifyPropertyChanged. The using static
 * directive lets AlarmEnum be written without its containing type.
 */
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// Standard INotifyPropertyChanged event; in this part of the class only the ErrorMassage
        /// setter raises it, so bindings to the bool alarm flags get no change notice from their
        /// setters here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name, which has to match the bound property's name
        /// exactly or a binding will not refresh; when nothing has subscribed the call does
        /// nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The event field is null until a handler subscribes, so invoking it unguarded would
            // throw a NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region 报警消息增加
        /// <summary>
        /// 报警消息
        /// </summary>
        public string ErrorMassage
        {
            // Returns whatever was last assigned, including null if nothing has been set yet.
            get { return _ErrorMassage; }
            // Unlike the alarm flags below, this setter does not compare against the old value, so
            // assigning the same message twice raises PropertyChanged twice.
            set
            {
                _ErrorMassage = value;
                // The name passed here is a literal string; renaming the property without editing
                // this string would leave bindings listening for a name that is never raised.
                OnPropertyChanged("ErrorMassage");
            }
        }
        /// <summary>
        /// 配料主料仓
        /// </summary>
        /// <summary>
        /// 配料主料仓-超时报警
        /// </summary>
        public bool HostTimeout
        {
            // The backing field is written only as the last step of the setter, so reading this
            // property inside a ScaleAlarmEvent handler returns the previous state.
            get { return _HostTimeout; }
            set
            {
                // Change guard: all work below runs only on a real transition. For example, false
                // to true adds "HostTimeout" with "A085", calls AlarmChange, raises the event with
                // true, then stores true. Setting true again does nothing at all: no dictionary
                // update, no AlarmChange, no event.
                if (_HostTimeout != value)
                {
                    // A true value raises the alarm, which means it must be present in
                    // ImportantAlarm; a false value clears it.
                    if (value)
                    {
                        // The key may already be present even though the flag was false, for
                        // instance if other code added it; the check makes sure Add is never
                        // called for a key that is already there.
                        if(!ImportantAlarm.ContainsKey("HostTimeout"))
                        {
                            // The key is a literal equal to the property name and the value is the
                            // alarm code; renaming the property does not rename this key, so the
                            // add and remove strings must be edited together.
                            ImportantAlarm.Add("HostTimeout", "A085");
                        }
                    }
                    else
                    {
                        // Removal is guarded the same way, so clearing a flag whose key is absent
                        // leaves the collection untouched.
                        if (ImportantAlarm.ContainsKey("HostTimeout"))
                        {
                            ImportantAlarm.Remove("HostTimeout");
                        }
                    }
                    // Runs after the entry has been added or removed, so when AlarmChange is
                    // called ImportantAlarm already reflects the new state of this alarm.
                    AlarmChange();
                    // Skipped when no handler is attached; the setter still updates ImportantAlarm
                    // and the flag in that case.
                    if (ScaleAlarmEvent != null)
                    {
                        // Argument order as used throughout this file: an AlarmEnum kind, 0, a
                        // group number (1 for every main-bin setter), the new flag value, the same
                        // code stored in ImportantAlarm, and null.
                        ScaleAlarmEvent(AlarmEnum.TimeOut, 0, 1, value, "A085", null);
                    }
                    // Assigned last, after AlarmChange and the event; if either one throws, the
                    // flag keeps its old value while the ImportantAlarm entry has already changed.
                    _HostTimeout = value;
                }
            }
        }

        /// <summary>
        /// 配料主料仓-风机超载报警
        /// </summary>
        public bool HostBlowerOverload
        {
            get { return _HostBlowerOverload; }
            set
            {
                // Same transition guard as HostTimeout; repeated writes of the current value
                // produce no event.
                if (_HostBlowerOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostBlowerOverload"))
                        {
                            // Code "A086" is stored here and must match the code passed to
                            // ScaleAlarmEvent below, so that listeners and the collection agree.
                            ImportantAlarm.Add("HostBlowerOverload", "A086");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostBlowerOverload"))
                        {
                            ImportantAlarm.Remove("HostBlowerOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Reported with AlarmEnum.Overload rather than TimeOut, group 1, code
                        // "A086".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 1, value, "A086", null);
                    }
                    // Stored after notification, so handlers see the previous value through the
                    // getter.
                    _HostBlowerOverload = value;
                }
            }
        }

        /// <summary>
        /// 配料主料仓-振动马达超载报警
        /// </summary>
        public bool HostVibrationMotorOverload
        {
            get { return _HostVibrationMotorOverload; }
            set
            {
                // Only an actual change of the vibration-motor flag goes on to touch
                // ImportantAlarm or raise the event.
                if (_HostVibrationMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostVibrationMotorOverload"))
                        {
                            // Adds code "A087" under this property's name; the remove branch below
                            // uses the identical key string.
                            ImportantAlarm.Add("HostVibrationMotorOverload", "A087");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostVibrationMotorOverload"))
                        {
                            ImportantAlarm.Remove("HostVibrationMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 1, code "A087"; a false value sends the same call
                        // with false, which tells listeners the alarm has cleared.
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 1, value, "A087", null);
                    }
                    _HostVibrationMotorOverload = value;

                }
            }
        }

        /// <summary>
        /// 配料主料仓-实际读取值超出量程
        /// </summary>
        public bool HostSaidReadValueOverRange
        {
            get { return _HostSaidReadValueOverRange; }
            set
            {
                // Change guard for the main bin's reading-over-range flag.
                if (_HostSaidReadValueOverRange != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostSaidReadValueOverRange"))
                        {
                            // Code "A088" for the main bin's over-range alarm.
                            ImportantAlarm.Add("HostSaidReadValueOverRange", "A088");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostSaidReadValueOverRange"))
                        {
                            ImportantAlarm.Remove("HostSaidReadValueOverRange");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // This one is reported as AlarmEnum.OtherAlarm, not Overload, with group 1
                        // and code "A088".
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 1, value, "A088", null);
                    }
                    _HostSaidReadValueOverRange = value;

                }
            }
        }

        /// <summary>
        /// 配料主料仓-通讯异常
        /// </summary>
        public bool HostCommunicationAnomaly
        {
            get { return _HostCommunicationAnomaly; }
            set
            {
                // Communication-fault flag for the main bin; repeated identical writes are
                // ignored.
                if (_HostCommunicationAnomaly != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostCommunicationAnomaly"))
                        {
                            // Code "A089"; the key is the property name, like every other entry
                            // added in this file.
                            ImportantAlarm.Add("HostCommunicationAnomaly", "A089");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostCommunicationAnomaly"))
                        {
                            ImportantAlarm.Remove("HostCommunicationAnomaly");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind, group 1, code "A089".
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 1, value, "A089", null);
                    }
                    _HostCommunicationAnomaly = value;

                }
            }
        }

        /// <summary>
        /// 配料主料仓-中转斗动马达超载报警
        /// </summary>
        public bool HostMiddleBucketMotionMotorOverload
        {
            get { return _HostMiddleBucketMotionMotorOverload; }
            set
            {
                // Transition guard for the transfer-bucket motor flag.
                if (_HostMiddleBucketMotionMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMiddleBucketMotionMotorOverload"))
                        {
                            // Code "A090" is recorded while the alarm is active.
                            ImportantAlarm.Add("HostMiddleBucketMotionMotorOverload", "A090");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMiddleBucketMotionMotorOverload"))
                        {
                            ImportantAlarm.Remove("HostMiddleBucketMotionMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 1, code "A090".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 1, value, "A090", null);
                    }
                    _HostMiddleBucketMotionMotorOverload = value;

                }
            }
        }

        /// <summary>
        /// 配料主料仓-电机超载报警
        /// </summary>
        public bool HostMotorOverload
        {
            get { return _HostMotorOverload; }
            set
            {
                // Transition guard for the main bin's motor-overload flag.
                if (_HostMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMotorOverload"))
                        {
                            // Code "A091".
                            ImportantAlarm.Add("HostMotorOverload", "A091");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMotorOverload"))
                        {
                            ImportantAlarm.Remove("HostMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                           // Overload kind, group 1, code "A091"; the field is assigned only after
                           // this call.
                           ScaleAlarmEvent(AlarmEnum.Overload, 0, 1, value, "A091", null);
                    }

                    _HostMotorOverload = value;
                }
            }
        }

        /// <summary>
        /// 配料主料仓-料斗热报警
        /// </summary>
        public bool HostScrap
        {
            get { return _HostScrap; }
            set
            {
                // Transition guard for HostScrap.
                if (_HostScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostScrap"))
                        {
                            // Code "A092" under key "HostScrap".
                            ImportantAlarm.Add("HostScrap", "A092");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostScrap"))
                        {
                            ImportantAlarm.Remove("HostScrap");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Sent with AlarmEnum.Overload, group 1, code "A092", whereas the
                        // transfer-bucket counterpart below is sent as OtherAlarm.
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 1, value, "A092", null);
                    }
                    _HostScrap = value;
                }
            }
        }
        /// <summary>
        /// Same add, AlarmChange, notify, store sequence as the other flags, with key
        /// "HostmiddleBucketScrap" and code "A093"; it has no XML summary of its own.
        /// </summary>
        public bool HostmiddleBucketScrap
        {
            get { return _HostmiddleBucketScrap; }
            set
            {
                // Change guard; the key string's lower-case "middle" must stay identical in the
                // add and remove branches.
                if (_HostmiddleBucketScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostmiddleBucketScrap"))
                        {
                            ImportantAlarm.Add("HostmiddleBucketScrap", "A093");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostmiddleBucketScrap"))
                        {
                            ImportantAlarm.Remove("HostmiddleBucketScrap");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind, group 1, code "A093".
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 1, value, "A093", null);
                    }
                    _HostmiddleBucketScrap = value;

                }
            }
        }

        /// <summary>
        /// 配料主料仓-储存斗振动马达超载报警
        /// </summary>
        public bool HostStorageBucketVibrationMotorOverload
        {
            get { return _HostStorageBucketVibrationMotorOverload; }
            set
            {
                // Transition guard for the storage-bucket vibration-motor flag of the main bin.
                if (_HostStorageBucketVibrationMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostStorageBucketVibrationMotorOverload"))
                        {
                            // Code "A565" sits outside the A085–A093 run used by the other
                            // main-bin flags; it is the value that ScaleAlarmEvent receives below.
                            ImportantAlarm.Add("HostStorageBucketVibrationMotorOverload", "A565");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostStorageBucketVibrationMotorOverload"))
                        {
                            ImportantAlarm.Remove("HostStorageBucketVibrationMotorOverload");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 1, code "A565".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 1, value, "A565", null);
                    }
                    _HostStorageBucketVibrationMotorOverload = value;
                }
            }
        }
        /// <summary>
        /// 配料副料仓
        /// </summary>
        /// <summary>
        /// 配料副料仓-超时报警
        /// </summary>
        public bool DeputyTimeout
        {
            get { return _DeputyTimeout; }
            set
            {
                // Auxiliary-bin timeout flag; from here on the auxiliary setters pass group 2 in
                // place of 1.
                if (_DeputyTimeout != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyTimeout"))
                        {
                            // Code "A119" for the auxiliary bin's timeout.
                            ImportantAlarm.Add("DeputyTimeout", "A119");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyTimeout"))
                        {
                            ImportantAlarm.Remove("DeputyTimeout");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // TimeOut kind, group 2, code "A119"; apart from the group number and code
                        // it follows the same shape as HostTimeout.
                        ScaleAlarmEvent(AlarmEnum.TimeOut, 0, 2, value, "A119", null);
                    }
                    _DeputyTimeout = value;
                }
            }
        }

        /// <summary>
        /// 配料副料仓-风机超载报警
        /// </summary>
        public bool DeputyBlowerOverload
        {
            get { return _DeputyBlowerOverload; }
            set
            {
                // Transition guard for the auxiliary blower-overload flag.
                if (_DeputyBlowerOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyBlowerOverload"))
                        {
                            // Code "A120".
                            ImportantAlarm.Add("DeputyBlowerOverload", "A120");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyBlowerOverload"))
                        {
                            ImportantAlarm.Remove("DeputyBlowerOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 2, code "A120".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 2, value, "A120", null);
                    }
                    _DeputyBlowerOverload = value;

                }
            }
        }

        /// <summary>
        /// 配料副料仓-振动马达超载报警
        /// </summary>
        public bool DeputyVibrationMotorOverload
        {
            get { return _DeputyVibrationMotorOverload; }
            set
            {
                // Transition guard for the auxiliary vibration-motor flag.
                if (_DeputyVibrationMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyVibrationMotorOverload"))
                        {
                            // Code "A121".
                            ImportantAlarm.Add("DeputyVibrationMotorOverload", "A121");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyVibrationMotorOverload"))
                        {
                            ImportantAlarm.Remove("DeputyVibrationMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 2, code "A121".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 2, value, "A121", null);
                    }
                    _DeputyVibrationMotorOverload = value;

                }
            }
        }
        /// <summary>
        /// 配料副料仓-实际读取值超出量程
        /// </summary>
        public bool DeputySaidReadValueOverRange
        {
            get { return _DeputySaidReadValueOverRange; }
            set
            {
                // Transition guard for the auxiliary bin's over-range flag.
                if (_DeputySaidReadValueOverRange != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputySaidReadValueOverRange"))
                        {
                            // Code "A122".
                            ImportantAlarm.Add("DeputySaidReadValueOverRange", "A122");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputySaidReadValueOverRange"))
                        {
                            ImportantAlarm.Remove("DeputySaidReadValueOverRange");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind, group 2, code "A122", matching the main bin's
                        // over-range call apart from group and code.
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 2, value, "A122", null);
                    }
                    _DeputySaidReadValueOverRange = value;

                }
            }
        }
        /// <summary>
        /// 配料副料仓-通讯异常
        /// </summary>
        public bool DeputyCommunicationAnomaly
        {
            get { return _DeputyCommunicationAnomaly; }
            set
            {
                // Transition guard for the auxiliary communication-fault flag.
                if (_DeputyCommunicationAnomaly != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyCommunicationAnomaly"))
                        {
                            // Code "A123".
                            ImportantAlarm.Add("DeputyCommunicationAnomaly", "A123");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyCommunicationAnomaly"))
                        {
                            ImportantAlarm.Remove("DeputyCommunicationAnomaly");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind, group 2, code "A123".
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 2, value, "A123", null);
                    }
                    _DeputyCommunicationAnomaly = value;

                }
            }
        }
        /// <summary>
        /// 配料副料仓-中转斗动马达超载报警
        /// </summary>
        public bool DeputyMiddleBucketMotionMotorOverload
        {
            get { return _DeputyMiddleBucketMotionMotorOverload; }
            set
            {
                // Transition guard for the auxiliary transfer-bucket motor flag.
                if (_DeputyMiddleBucketMotionMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMiddleBucketMotionMotorOverload"))
                        {
                            // Code "A124".
                            ImportantAlarm.Add("DeputyMiddleBucketMotionMotorOverload", "A124");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMiddleBucketMotionMotorOverload"))
                        {
                            ImportantAlarm.Remove("DeputyMiddleBucketMotionMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 2, code "A124".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 2, value, "A124", null);
                    }
                    _DeputyMiddleBucketMotionMotorOverload = value;

                }
            }
        }
        /// <summary>
        /// 配料副料仓-电机超载报警
        /// </summary>
        public bool DeputyMotorOverload
        {
            get { return _DeputyMotorOverload; }
            set
            {
                // Transition guard for the auxiliary motor-overload flag.
                if (_DeputyMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyMotorOverload"))
                        {
                            // Code "A125".
                            ImportantAlarm.Add("DeputyMotorOverload", "A125");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyMotorOverload"))
                        {
                            ImportantAlarm.Remove("DeputyMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 2, code "A125".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 2, value, "A125", null);
                    }
                    _DeputyMotorOverload = value;
                }
            }
        }
        /// <summary>
        /// 配料副料仓-料斗热报警
        /// </summary>
        public bool DeputyScrap
        {
            get { return _DeputyScrap; }
            set
            {
                // Transition guard for DeputyScrap.
                if (_DeputyScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyScrap"))
                        {
                            // Code "A126".
                            ImportantAlarm.Add("DeputyScrap", "A126");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyScrap"))
                        {
                            ImportantAlarm.Remove("DeputyScrap");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 2, code "A126".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 2, value, "A126", null);
                    }
                    _DeputyScrap = value;

                }
            }
        }
        /// <summary>
        /// 配料副料仓-中转料斗热报警
        /// </summary>
        public bool DeputymiddleBucketScrap
        {
            get { return _DeputymiddleBucketScrap; }
            set
            {
                // Transition guard for the auxiliary transfer-hopper flag.
                if (_DeputymiddleBucketScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputymiddleBucketScrap"))
                        {
                            // Code "A127".
                            ImportantAlarm.Add("DeputymiddleBucketScrap", "A127");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputymiddleBucketScrap"))
                        {
                            ImportantAlarm.Remove("DeputymiddleBucketScrap");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Sent as Overload with group 2, code "A127"; the main-bin counterpart
                        // HostmiddleBucketScrap uses OtherAlarm, so listeners that filter by kind
                        // treat the two differently.
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 2, value, "A127", null);
                    }
                    _DeputymiddleBucketScrap = value;

                }
            }
        }

        /// <summary>
        /// 配料副料仓-储存斗振动马达超载报警
        /// </summary>
        public bool DeputyStorageBucketVibrationMotorOverload
        {
            get { return _DeputyStorageBucketVibrationMotorOverload; }
            set
            {
                // Transition guard for the auxiliary storage-bucket vibration-motor flag.
                if (_DeputyStorageBucketVibrationMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DeputyStorageBucketVibrationMotorOverload"))
                        {
                            // Code "A566", the auxiliary counterpart of the main bin's "A565".
                            ImportantAlarm.Add("DeputyStorageBucketVibrationMotorOverload", "A566");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DeputyStorageBucketVibrationMotorOverload"))
                        {
                            ImportantAlarm.Remove("DeputyStorageBucketVibrationMotorOverload");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 2, code "A566".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 2, value, "A566", null);
                    }
                    _DeputyStorageBucketVibrationMotorOverload = value;
                }
            }
        }
        /// <summary>
        /// 配料液体仓
        /// </summary>
        /// <summary>
        /// 配料液体仓-超时报警
        /// </summary>
        public bool LiquidTimeout
        {
            get { return _LiquidTimeout; }
            set
            {
                // Liquid-bin timeout flag; the liquid setters pass group 3, except StressShortage
                // and EmergencyStop.
                if (_LiquidTimeout != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidTimeout"))
                        {
                            // Code "A153".
                            ImportantAlarm.Add("LiquidTimeout", "A153");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidTimeout"))
                        {
                            ImportantAlarm.Remove("LiquidTimeout");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // TimeOut kind, group 3, code "A153".
                        ScaleAlarmEvent(AlarmEnum.TimeOut, 0, 3, value, "A153", null);
                    }
                    _LiquidTimeout = value;
                }
            }
        }

        /// <summary>
        /// 配料液体仓-电机超载报警
        /// </summary>
        public bool LiquidMotorOverload
        {
            get { return _LiquidMotorOverload; }
            set
            {
                // Transition guard for the liquid motor-overload flag.
                if (_LiquidMotorOverload != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidMotorOverload"))
                        {
                            // Code "A154".
                            ImportantAlarm.Add("LiquidMotorOverload", "A154");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidMotorOverload"))
                        {
                            ImportantAlarm.Remove("LiquidMotorOverload");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Overload kind, group 3, code "A154".
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 3, value, "A154", null);
                    }
                    _LiquidMotorOverload = value;

                }
            }
        }
        /// <summary>
        /// 配料液体仓-气压不足报警
        /// </summary>
        public bool StressShortage
        {
            get { return _StressShortage; }
            set
            {
                // Transition guard for StressShortage; the key has no bin prefix, unlike the other
                // entries.
                if (_StressShortage != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("StressShortage"))
                        {
                            // Code "A155".
                            ImportantAlarm.Add("StressShortage", "A155");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("StressShortage"))
                        {
                            ImportantAlarm.Remove("StressShortage");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Passes 100 as the group argument instead of the liquid bin's 3, so a
                        // listener keyed on group 3 does not receive this alarm under that group.
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 100, value, "A155", null);
                    }
                    _StressShortage = value;

                }
            }
        }
        /// <summary>
        /// 配料液体仓-实际读取值超出量程
        /// </summary>
        public bool LiquidSaidReadValueOverRange
        {
            get { return _LiquidSaidReadValueOverRange; }
            set
            {
                // Transition guard for the liquid over-range flag.
                if (_LiquidSaidReadValueOverRange != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidSaidReadValueOverRange"))
                        {
                            // Code "A156".
                            ImportantAlarm.Add("LiquidSaidReadValueOverRange", "A156");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidSaidReadValueOverRange"))
                        {
                            ImportantAlarm.Remove("LiquidSaidReadValueOverRange");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Reported as AlarmEnum.Overload with group 3, while the main and
                        // auxiliary over-range setters use OtherAlarm.
                        ScaleAlarmEvent(AlarmEnum.Overload, 0, 3, value, "A156", null);
                    }
                    _LiquidSaidReadValueOverRange = value;
                }
            }
        }

        /// <summary>
        /// 配料液体仓-通讯异常
        /// </summary>
        public bool LiquidCommunicationAnomaly
        {
            get { return _LiquidCommunicationAnomaly; }
            set
            {
                // Transition guard for the liquid communication-fault flag.
                if (_LiquidCommunicationAnomaly != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidCommunicationAnomaly"))
                        {
                            // Code "A157".
                            ImportantAlarm.Add("LiquidCommunicationAnomaly", "A157");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidCommunicationAnomaly"))
                        {
                            ImportantAlarm.Remove("LiquidCommunicationAnomaly");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind, group 3, code "A157".
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 3, value, "A157", null);
                    }
                    _LiquidCommunicationAnomaly = value;
                }
            }
        }

        /// <summary>
        /// 配料液体仓-紧急停止
        /// </summary>
        public bool EmergencyStop
        {
            get { return _EmergencyStop; }
            set
            {
                // Transition guard for EmergencyStop, whose key has no bin prefix.
                if (_EmergencyStop != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            // Code "A158".
                            ImportantAlarm.Add("EmergencyStop", "A158");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("EmergencyStop"))
                        {
                            ImportantAlarm.Remove("EmergencyStop");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind with group 100, like StressShortage, rather than group
                        // 3.
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 100, value, "A158", null);
                    }
                    _EmergencyStop = value;

                }
            }
        }

        /// <summary>
        /// 配料液体仓-料斗热报警
        /// </summary>
        public bool LiquidScrap
        {
            get { return _LiquidScrap; }
            set
            {
                // Transition guard for LiquidScrap.
                if (_LiquidScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidScrap"))
                        {
                            // Code "A159".
                            ImportantAlarm.Add("LiquidScrap", "A159");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidScrap"))
                        {
                            ImportantAlarm.Remove("LiquidScrap");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind, group 3, code "A159".
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 3, value, "A159", null);
                    }
                    _LiquidScrap = value;
                }
            }
        }
        /// <summary>
        /// 配料液体仓-中转料斗热报警
        /// </summary>
        public bool LiquidmiddleBucketScrap
        {
            get { return _LiquidmiddleBucketScrap; }
            set
            {
                // Transition guard for the liquid transfer-hopper flag.
                if (_LiquidmiddleBucketScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("LiquidmiddleBucketScrap"))
                        {
                            // Code "A160", the last of the liquid run A153–A160.
                            ImportantAlarm.Add("LiquidmiddleBucketScrap", "A160");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("LiquidmiddleBucketScrap"))
                        {
                            ImportantAlarm.Remove("LiquidmiddleBucketScrap");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // OtherAlarm kind, group 3, code "A160".
                        ScaleAlarmEvent(AlarmEnum.OtherAlarm, 0, 3, value, "A160", null);
                    }
                    _LiquidmiddleBucketScrap = value;
                }
            }
        }

        /// <summary>
        /// 配料主料仓-超计量过多报警
        /// </summary>
        public bool HostMeteringOverproof_NO_1
        {
            // One of five numbered main-bin over-metering flags; NO_1 through NO_5 share the same
            // summary and differ only in key suffix and code, A095 through A099.
            get { return _HostMeteringOverproof_NO_1; }
            set
            {
                // Transition guard; each numbered flag keeps its own key, so several can be active
                // in ImportantAlarm at once.
                if (_HostMeteringOverproof_NO_1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_1"))
                        {
                            // Code "A095" for NO_1; it falls between A093 and the storage-bucket
                            // A565 in the main-bin set.
                            ImportantAlarm.Add("HostMeteringOverproof_NO_1", "A095");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_1"))
                        {
                            ImportantAlarm.Remove("HostMeteringOverproof_NO_1");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // Uses AlarmEnum.MeasuringSurplus, a kind used only by these five setters
                        // in this file, with group 1.
                        ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 1, value, "A095", null);
                    }
                    _HostMeteringOverproof_NO_1 = value;
                }
            }
        }

        /// <summary>
        /// 配料主料仓-超计量过多报警
        /// </summary>
        public bool HostMeteringOverproof_NO_2
        {
            get { return _HostMeteringOverproof_NO_2; }
            set
            {
                // Transition guard for NO_2.
                if (_HostMeteringOverproof_NO_2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_2"))
                        {
                            // Code "A096".
                            ImportantAlarm.Add("HostMeteringOverproof_NO_2", "A096");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_2"))
                        {
                            ImportantAlarm.Remove("HostMeteringOverproof_NO_2");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // MeasuringSurplus kind, group 1, code "A096".
                        ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 1, value, "A096", null);
                    }
                    _HostMeteringOverproof_NO_2 = value;
                }
            }
        }
        /// <summary>
        /// 配料主料仓-超计量过多报警
        /// </summary>
        public bool HostMeteringOverproof_NO_3
        {
            get { return _HostMeteringOverproof_NO_3; }
            set
            {
                // Transition guard for NO_3.
                if (_HostMeteringOverproof_NO_3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_3"))
                        {
                            // Code "A097".
                            ImportantAlarm.Add("HostMeteringOverproof_NO_3", "A097");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_3"))
                        {
                            ImportantAlarm.Remove("HostMeteringOverproof_NO_3");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // MeasuringSurplus kind, group 1, code "A097".
                        ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 1, value, "A097", null);
                    }
                    _HostMeteringOverproof_NO_3 = value;
                }
            }
        }
        /// <summary>
        /// 配料主料仓-超计量过多报警
        /// </summary>
        public bool HostMeteringOverproof_NO_4
        {
            get { return _HostMeteringOverproof_NO_4; }
            set
            {
                // Transition guard for NO_4.
                if (_HostMeteringOverproof_NO_4 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_4"))
                        {
                            // Code "A098".
                            ImportantAlarm.Add("HostMeteringOverproof_NO_4", "A098");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_4"))
                        {
                            ImportantAlarm.Remove("HostMeteringOverproof_NO_4");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // MeasuringSurplus kind, group 1, code "A098".
                        ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 1, value, "A098", null);
                    }
                    _HostMeteringOverproof_NO_4 = value;
                }
            }
        }
        /// <summary>
        /// 配料主料仓-超计量过多报警
        /// </summary>
        public bool HostMeteringOverproof_NO_5
        {
            get { return _HostMeteringOverproof_NO_5; }
            set
            {
                // Transition guard for NO_5.
                if (_HostMeteringOverproof_NO_5 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_5"))
                        {
                            // Code "A099", which closes the numbered run begun at A095 for NO_1.
                            ImportantAlarm.Add("HostMeteringOverproof_NO_5", "A099");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("HostMeteringOverproof_NO_5"))
                        {
                            ImportantAlarm.Remove("HostMeteringOverproof_NO_5");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // MeasuringSurplus kind, group 1, code "A099"; as in every setter, the
                        // flag is stored only after this call.
                        ScaleAlarmEvent(AlarmEnum.MeasuringSurplus, 0, 1, value, "A099", null);
                    }
                    _HostMeteringOverproof_NO_5 = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Raised by every alarm setter above, once per real transition, with the kind, 0, group,
        /// new state, code and null arguments; a handler reading the changed property during the
        /// call still sees the old value.
        /// </summary>
        public event ScaleAlarmEventArgs ScaleAlarmEvent;
        /// <summary>
        /// Declared with its own delegate type; none of the alarm setters above raise it, since
        /// they notify only through ScaleAlarmEvent.
        /// </summary>
        public event ScaleStateEventArgs ScaleStateEvent;
    }
}
