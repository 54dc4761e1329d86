/*
 * Turns boolean alarm flags for the rubber section, the mixer, the database and a set of fans into
 * entries in the shared ImportantAlarm collection and into outgoing notifications. Each bool
 * setter acts only when the new value differs from the stored one, and then follows one sequence.
 * It adds or removes the property's own name as key, with a fixed alarm code as value. It then
 * calls AlarmChange, raises ScaleAlarmEvent when it has subscribers (every flag except
 * DataBaseError does this), and only then writes the backing field. Because the field is written
 * last, a handler that reads the property during AlarmChange or the event still sees the previous
 * value. OPCConnectionState is the one integer member and reports through ScaleStateEvent instead,
 * without touching ImportantAlarm.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public partial class AlarmNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised as alarm code A219. Like every flag in the rubber group, it passes 0 as the third
        /// event argument, while the mixer flags pass 10 and the fan flags pass 100.
        /// </summary>
        public bool RubberEmergencyStop
        {
            get { return _RubberEmergencyStop; }
            set
            {
                // The equality gate makes repeated writes of the same value no-ops. Writing true
                // three times in a row adds the key and fires the event once, on the first write
                // only. Without it, AlarmChange and the event would run on every write.
                if (_RubberEmergencyStop != value)
                {
                    if (value)
                    {

                        // The key is the property's own name, so ImportantAlarm's key set lists
                        // exactly which flags are currently raised. The ContainsKey check keeps
                        // Add from being called with a key that is already present, for example
                        // one left there by other code that edits the same collection.
                        if (!ImportantAlarm.ContainsKey("RubberEmergencyStop"))
                        {
                            ImportantAlarm.Add("RubberEmergencyStop", "A219");
                        }
                    }
                    else
                    {

                        // Clearing removes the entry only when it exists. If the flag goes false
                        // after the key was already taken out elsewhere, nothing is removed and
                        // the sequence continues normally.
                        if (ImportantAlarm.ContainsKey("RubberEmergencyStop"))
                        {
                            ImportantAlarm.Remove("RubberEmergencyStop");
                        }
                    }

                    // AlarmChange runs after the collection edit, so it is invoked with
                    // ImportantAlarm already holding the new set of raised alarms. The backing
                    // field, however, still holds the old value at this point.
                    AlarmChange();

                    // The null check skips the call when nothing is subscribed. The collection
                    // update and AlarmChange above still happen in that case.
                    if (ScaleAlarmEvent != null)
                    {
                        // Arguments are the OtherAlarm kind, 0, 0, the new flag value and the
                        // code. The code literal must match the one stored in ImportantAlarm
                        // above, because it appears twice and changing only one would
                        // desynchronize the collection from the event.
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A219",null);
                    }

                    // The field is assigned only after notification. If AlarmChange or a handler
                    // throws, the field keeps its old value while ImportantAlarm has already
                    // changed, and the next write of the same value will run the whole sequence
                    // again.
                    _RubberEmergencyStop = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A220. Example: while the flag is false, setting it to true adds
        /// "RubberMotorOverload1" with "A220", calls AlarmChange, raises the event with
        /// (OtherAlarm, 0, 0, true, "A220", null), and then stores true.
        /// </summary>
        public bool RubberMotorOverload1
        {
            get { return _RubberMotorOverload1; }
            set
            {
                if (_RubberMotorOverload1 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RubberMotorOverload1"))
                        {
                            ImportantAlarm.Add("RubberMotorOverload1", "A220");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RubberMotorOverload1"))
                        {
                            ImportantAlarm.Remove("RubberMotorOverload1");
                        }
                    }
                    // Runs for both directions of the change, so AlarmChange sees additions and
                    // removals alike.
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A220",null);
                    }

                    _RubberMotorOverload1 = value;
                }
            }
        }
        /// <summary>
        /// Raised as code A221. The key string must stay identical in the ContainsKey, Add and
        /// Remove calls, otherwise clearing the flag would leave a stale entry behind.
        /// </summary>
        public bool RubberMotorOverload2
        {
            get { return _RubberMotorOverload2; }
            set
            {
                if (_RubberMotorOverload2 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RubberMotorOverload2"))
                        {
                            ImportantAlarm.Add("RubberMotorOverload2", "A221");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RubberMotorOverload2"))
                        {
                            ImportantAlarm.Remove("RubberMotorOverload2");
                        }
                    }
                    // By this point ImportantAlarm reflects the new value of this flag and of any
                    // other flag set earlier.
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A221",null);
                    }

                    _RubberMotorOverload2 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A222, with the same sequence and the same third event argument of 0 as
        /// the other rubber flags.
        /// </summary>
        public bool RubberMotorOverload3
        {
            get { return _RubberMotorOverload3; }
            set
            {
                if (_RubberMotorOverload3 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RubberMotorOverload3"))
                        {
                            ImportantAlarm.Add("RubberMotorOverload3", "A222");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RubberMotorOverload3"))
                        {
                            ImportantAlarm.Remove("RubberMotorOverload3");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A222",null);
                    }
                    // Written last, so during the event above the getter still returns the
                    // pre-change value.
                    _RubberMotorOverload3 = value;

                }
            }
        }

        /// <summary>
        /// Raised as code A223. Clearing it to false raises the event with false and the same code,
        /// so subscribers receive both the onset and the clearing.
        /// </summary>
        public bool RubberScrap
        {
            get { return _RubberScrap; }
            set
            {
                if (_RubberScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RubberScrap"))
                        {
                            ImportantAlarm.Add("RubberScrap", "A223");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RubberScrap"))
                        {
                            ImportantAlarm.Remove("RubberScrap");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A223",null);
                    }

                    _RubberScrap = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A224.
        /// </summary>
        public bool RubberDeliveryScrap
        {
            get { return _RubberDeliveryScrap; }
            set
            {
                if (_RubberDeliveryScrap != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RubberDeliveryScrap"))
                        {
                            ImportantAlarm.Add("RubberDeliveryScrap", "A224");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RubberDeliveryScrap"))
                        {
                            ImportantAlarm.Remove("RubberDeliveryScrap");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A224",null);
                    }

                    _RubberDeliveryScrap = value;
                }
            }
        }
        /// <summary>
        /// Raised as code A225, which ends the run A219 through A225 across the rubber flags above.
        /// </summary>
        public bool RubberMeasurementTimeout
        {
            get { return _RubberMeasurementTimeout; }
            set
            {
                if (_RubberMeasurementTimeout != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RubberMeasurementTimeout"))
                        {
                            ImportantAlarm.Add("RubberMeasurementTimeout", "A225");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RubberMeasurementTimeout"))
                        {
                            ImportantAlarm.Remove("RubberMeasurementTimeout");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A225",null);
                    }

                    _RubberMeasurementTimeout = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A206, which falls outside the A219–A225 run of the neighbouring rubber
        /// flags. The code is written once in the Add call and once in the event call, and the two
        /// must agree.
        /// </summary>
        public bool RubberCommunicationError
        {
            get { return _RubberCommunicationError; }
            set
            {
                if (_RubberCommunicationError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("RubberCommunicationError"))
                        {
                            ImportantAlarm.Add("RubberCommunicationError", "A206");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("RubberCommunicationError"))
                        {
                            ImportantAlarm.Remove("RubberCommunicationError");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 0, value, "A206",null);
                    }
                    _RubberCommunicationError = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A555. This flag only updates ImportantAlarm and calls AlarmChange; it
        /// raises no ScaleAlarmEvent, so subscribers to that event are not told when it changes.
        /// </summary>
        public bool DataBaseError
        {
            get { return _DataBaseError; }
            set
            {
                if (_DataBaseError != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("DataBaseError"))
                        {
                            ImportantAlarm.Add("DataBaseError", "A555");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("DataBaseError"))
                        {
                            ImportantAlarm.Remove("DataBaseError");
                        }
                    }

                    // AlarmChange is the only notification for this flag, and it runs before the
                    // field is written.
                    AlarmChange();

                    _DataBaseError = value;
                }
            }
        }

        /// <summary>
        /// First of the mixer flags, raised as code A300. Every mixer flag passes 10 as the third
        /// event argument instead of the rubber group's 0.
        /// </summary>
        public bool MixerRubberFeedingGateAbnormal
        {
            get { return _MixerRubberFeedingGateAbnormal; }
            set
            {
                if (_MixerRubberFeedingGateAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerRubberFeedingGateAbnormal"))
                        {
                            ImportantAlarm.Add("MixerRubberFeedingGateAbnormal", "A300");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerRubberFeedingGateAbnormal"))
                        {
                            ImportantAlarm.Remove("MixerRubberFeedingGateAbnormal");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        // The third argument is 10 here and in all following mixer flags, which
                        // sets these events apart from the rubber group's 0 and the fan group's
                        // 100.
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A300",null);
                    }

                    _MixerRubberFeedingGateAbnormal = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A301.
        /// </summary>
        public bool MixerTopRamAbnormal
        {
            get { return _MixerTopRamAbnormal; }
            set
            {
                if (_MixerTopRamAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerTopRamAbnormal"))
                        {
                            ImportantAlarm.Add("MixerTopRamAbnormal", "A301");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerTopRamAbnormal"))
                        {
                            ImportantAlarm.Remove("MixerTopRamAbnormal");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A301",null);
                    }

                    _MixerTopRamAbnormal = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A302.
        /// </summary>
        public bool MixerDischargeGateAbnormal
        {
            get { return _MixerDischargeGateAbnormal; }
            set
            {
                if (_MixerDischargeGateAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerDischargeGateAbnormal"))
                        {
                            ImportantAlarm.Add("MixerDischargeGateAbnormal", "A302");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerDischargeGateAbnormal"))
                        {
                            ImportantAlarm.Remove("MixerDischargeGateAbnormal");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A302",null);
                    }

                    _MixerDischargeGateAbnormal = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A303.
        /// </summary>
        public bool MixerDischargeGateBoltAbnormal
        {
            get { return _MixerDischargeGateBoltAbnormal; }
            set
            {
                if (_MixerDischargeGateBoltAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerDischargeGateBoltAbnormal"))
                        {
                            ImportantAlarm.Add("MixerDischargeGateBoltAbnormal", "A303");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerDischargeGateBoltAbnormal"))
                        {
                            ImportantAlarm.Remove("MixerDischargeGateBoltAbnormal");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A303",null);
                    }

                    _MixerDischargeGateBoltAbnormal = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A304.
        /// </summary>
        public bool MixerTemperatureTooHigh
        {
            get { return _MixerTemperatureTooHigh; }
            set
            {
                if (_MixerTemperatureTooHigh != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerTemperatureTooHigh"))
                        {
                            ImportantAlarm.Add("MixerTemperatureTooHigh", "A304");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerTemperatureTooHigh"))
                        {
                            ImportantAlarm.Remove("MixerTemperatureTooHigh");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A304",null);
                    }

                    _MixerTemperatureTooHigh = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A305. The blank lines before the field write leave the usual order
        /// unchanged: the collection, then AlarmChange, then the event, then the field.
        /// </summary>
        public bool MixerCurrentTooHigh
        {
            get { return _MixerCurrentTooHigh; }
            set
            {
                if (_MixerCurrentTooHigh != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerCurrentTooHigh"))
                        {
                            ImportantAlarm.Add("MixerCurrentTooHigh", "A305");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerCurrentTooHigh"))
                        {
                            ImportantAlarm.Remove("MixerCurrentTooHigh");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A305",null);
                    }


                    _MixerCurrentTooHigh = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A306.
        /// </summary>
        public bool MixerCommunicationAbnormal
        {
            get { return _MixerCommunicationAbnormal; }
            set
            {
                if (_MixerCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerCommunicationAbnormal"))
                        {
                            ImportantAlarm.Add("MixerCommunicationAbnormal", "A306");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerCommunicationAbnormal"))
                        {
                            ImportantAlarm.Remove("MixerCommunicationAbnormal");
                        }
                    }
                    AlarmChange();

                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A306",null);
                    }


                    _MixerCommunicationAbnormal = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A307.
        /// </summary>
        public bool MixerPowerTooHigh
        {
            get { return _MixerPowerTooHigh; }
            set
            {
                if (_MixerPowerTooHigh != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerPowerTooHigh"))
                        {
                            ImportantAlarm.Add("MixerPowerTooHigh", "A307");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerPowerTooHigh"))
                        {
                            ImportantAlarm.Remove("MixerPowerTooHigh");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A307",null);
                    }
                    _MixerPowerTooHigh = value;
                }
            }
        }


        /// <summary>
        /// Raised as code A308, and grouped with the mixer flags through its third event argument
        /// of 10.
        /// </summary>
        public bool ConditionsNotSatisfied
        {
            get { return _ConditionsNotSatisfied; }
            set
            {
                if (_ConditionsNotSatisfied != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("ConditionsNotSatisfied"))
                        {
                            ImportantAlarm.Add("ConditionsNotSatisfied", "A308");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("ConditionsNotSatisfied"))
                        {
                            ImportantAlarm.Remove("ConditionsNotSatisfied");
                        }
                    }

                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A308",null);
                    }
                    _ConditionsNotSatisfied = value;
                }
            }

        }

        /// <summary>
        /// Raised as code A309.
        /// </summary>
        public bool MixerHighCommunicationAbnormal
        {
            get { return _MixerHighCommunicationAbnormal; }
            set
            {
                if (_MixerHighCommunicationAbnormal != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerHighCommunicationAbnormal"))
                        {
                            ImportantAlarm.Add("MixerHighCommunicationAbnormal", "A309");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerHighCommunicationAbnormal"))
                        {
                            ImportantAlarm.Remove("MixerHighCommunicationAbnormal");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A309",null);
                    }

                    _MixerHighCommunicationAbnormal = value;
                }
            }
        }



        /// <summary>
        /// Raised as code A315. From here on, the file order does not follow code order: the next
        /// flags carry A315, A312, A311, A313, A314 and A310, so look up a code by its literal
        /// rather than by position.
        /// </summary>
        public bool MixerHostMotorStop
        {
            get { return _MixerHostMotorStop; }
            set
            {
                if (_MixerHostMotorStop != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerHostMotorStop"))
                        {
                            ImportantAlarm.Add("MixerHostMotorStop", "A315");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerHostMotorStop"))
                        {
                            ImportantAlarm.Remove("MixerHostMotorStop");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A315",null);
                    }

                    _MixerHostMotorStop = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A312.
        /// </summary>
        public bool MixerTopRamUpNoEnough
        {
            get { return _MixerTopRamUpNoEnough; }
            set
            {
                if (_MixerTopRamUpNoEnough != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerTopRamUpNoEnough"))
                        {
                            ImportantAlarm.Add("MixerTopRamUpNoEnough", "A312");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerTopRamUpNoEnough"))
                        {
                            ImportantAlarm.Remove("MixerTopRamUpNoEnough");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A312",null);
                    }

                    _MixerTopRamUpNoEnough = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A311.
        /// </summary>
        public bool MixerFeedingDoorNoOpenEnough
        {
            get { return _MixerFeedingDoorNoOpenEnough; }
            set
            {
                if (_MixerFeedingDoorNoOpenEnough != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerFeedingDoorNoOpenEnough"))
                        {
                            ImportantAlarm.Add("MixerFeedingDoorNoOpenEnough", "A311");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerFeedingDoorNoOpenEnough"))
                        {
                            ImportantAlarm.Remove("MixerFeedingDoorNoOpenEnough");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A311",null);
                    }

                    _MixerFeedingDoorNoOpenEnough = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A313. The key string keeps the property's exact casing, and it has to,
        /// because lookups on ImportantAlarm compare the key exactly as written.
        /// </summary>
        public bool MixerDischargeDoorNoOPenEnough
        {
            get { return _MixerDischargeDoorNoOPenEnough; }
            set
            {
                if (_MixerDischargeDoorNoOPenEnough != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerDischargeDoorNoOPenEnough"))
                        {
                            ImportantAlarm.Add("MixerDischargeDoorNoOPenEnough", "A313");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerDischargeDoorNoOPenEnough"))
                        {
                            ImportantAlarm.Remove("MixerDischargeDoorNoOPenEnough");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A313",null);
                    }
              

                    _MixerDischargeDoorNoOPenEnough = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A314.
        /// </summary>
        public bool MixerAdvanceNotPlace
        {
            get { return _MixerAdvanceNotPlace; }
            set
            {
                if (_MixerAdvanceNotPlace != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerAdvanceNotPlace"))
                        {
                            ImportantAlarm.Add("MixerAdvanceNotPlace", "A314");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerAdvanceNotPlace"))
                        {
                            ImportantAlarm.Remove("MixerAdvanceNotPlace");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A314",null);
                    }

                    _MixerAdvanceNotPlace = value;
                }
            }
        }


        /// <summary>
        /// Writing true adds code A310 to ImportantAlarm and raises it as an alarm, the same way as
        /// every other flag here. Writing false removes the entry.
        /// </summary>
        public bool MixerControlMode
        {
            get { return _MixerControlMode; }
            set
            {
                if (_MixerControlMode != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("MixerControlMode"))
                        {
                            ImportantAlarm.Add("MixerControlMode", "A310");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("MixerControlMode"))
                        {
                            ImportantAlarm.Remove("MixerControlMode");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 10, value, "A310",null);
                    }

                    _MixerControlMode = value;
                }
            }
        }

        /// <summary>
        /// Connection state is stored as an int rather than a flag. Any change of value, for
        /// example from 0 to 1, is reported; writing the same number again is ignored.
        /// </summary>
        public int OPCConnectionState
        {
            get
            {
                return _OPCConnectionState;
            }

            set
            {
                if (_OPCConnectionState != value)
                {

                    // Reports through ScaleStateEvent with AlarmEnum.None, message kind
                    // OPCConnectionState, 0, 100, the new number and the code "000". It never adds
                    // to ImportantAlarm and never calls AlarmChange, so a connection change does
                    // not appear among the important alarms.
                    if (ScaleStateEvent != null)
                    {
                        ScaleStateEvent(SystemEnum.AlarmEnum.None, SystemEnum.AlarmMessageEnum.OPCConnectionState, 0, 100, value, "000",null);
                    }

                    // As with the flags, the field is written after the event, so a handler
                    // reading OPCConnectionState still gets the old number.
                    _OPCConnectionState = value;
                }
            }
        }

        #region 风机报警
        /// <summary>
        /// The fan flags use codes A400 through A407 in declaration order, and each passes 100 as
        /// the third event argument. This one is raised as code A400.
        /// </summary>
        public bool TheMainFanMotorOverload_01
        {
            get { return _TheMainFanMotorOverload_01; }
            set
            {
                if (_TheMainFanMotorOverload_01 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheMainFanMotorOverload_01"))
                        {
                            ImportantAlarm.Add("TheMainFanMotorOverload_01", "A400");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainFanMotorOverload_01"))
                        {
                            ImportantAlarm.Remove("TheMainFanMotorOverload_01");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        // The third argument of 100 is the value shared by all fan flags here.
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A400",null);
                    }
                    _TheMainFanMotorOverload_01 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A401.
        /// </summary>
        public bool TheMainFanMotorOverload_02
        {
            get { return _TheMainFanMotorOverload_02; }
            set
            {
                if (_TheMainFanMotorOverload_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheMainFanMotorOverload_02"))
                        {
                            ImportantAlarm.Add("TheMainFanMotorOverload_02", "A401");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainFanMotorOverload_02"))
                        {
                            ImportantAlarm.Remove("TheMainFanMotorOverload_02");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A401",null);
                    }
                    _TheMainFanMotorOverload_02 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A402.
        /// </summary>
        public bool TheMainFanMotorOverload_03
        {
            get { return _TheMainFanMotorOverload_03; }
            set
            {
                if (_TheMainFanMotorOverload_03 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheMainFanMotorOverload_03"))
                        {
                            ImportantAlarm.Add("TheMainFanMotorOverload_03", "A402");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainFanMotorOverload_03"))
                        {
                            ImportantAlarm.Remove("TheMainFanMotorOverload_03");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A402",null);
                    }
                    _TheMainFanMotorOverload_03 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A403. It follows the same add-or-remove, AlarmChange, event and field
        /// order as the flags above it.
        /// </summary>
        public bool TheDeputyFanMotorOverload_01
        {
            get { return _TheDeputyFanMotorOverload_01; }
            set
            {
                if (_TheDeputyFanMotorOverload_01 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheDeputyFanMotorOverload_01"))
                        {
                            ImportantAlarm.Add("TheDeputyFanMotorOverload_01", "A403");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyFanMotorOverload_01"))
                        {
                            ImportantAlarm.Remove("TheDeputyFanMotorOverload_01");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A403",null);
                    }
                    _TheDeputyFanMotorOverload_01 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A404.
        /// </summary>
        public bool TheDeputyFanMotorOverload_02
        {
            get { return _TheDeputyFanMotorOverload_02; }
            set
            {
                if (_TheDeputyFanMotorOverload_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheDeputyFanMotorOverload_02"))
                        {
                            ImportantAlarm.Add("TheDeputyFanMotorOverload_02", "A404");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyFanMotorOverload_02"))
                        {
                            ImportantAlarm.Remove("TheDeputyFanMotorOverload_02");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A404",null);
                    }
                    _TheDeputyFanMotorOverload_02 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A405.
        /// </summary>
        public bool TheDeputyFanMotorOverload_03
        {
            get { return _TheDeputyFanMotorOverload_03; }
            set
            {
                if (_TheDeputyFanMotorOverload_03 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheDeputyFanMotorOverload_03"))
                        {
                            ImportantAlarm.Add("TheDeputyFanMotorOverload_03", "A405");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheDeputyFanMotorOverload_03"))
                        {
                            ImportantAlarm.Remove("TheDeputyFanMotorOverload_03");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A405",null);
                    }
                    _TheDeputyFanMotorOverload_03 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A406.
        /// </summary>
        public bool TheMainFanPressureOverload_01
        {
            get { return _TheMainFanPressureOverload_01; }
            set
            {
                if (_TheMainFanPressureOverload_01 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheMainFanPressureOverload_01"))
                        {
                            ImportantAlarm.Add("TheMainFanPressureOverload_01", "A406");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainFanPressureOverload_01"))
                        {
                            ImportantAlarm.Remove("TheMainFanPressureOverload_01");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A406",null);
                    }
                    _TheMainFanPressureOverload_01 = value;
                }
            }
        }

        /// <summary>
        /// Raised as code A407, the last fan code. Adding another fan flag means choosing an unused
        /// key and code, and writing that code in both the Add call and the event call.
        /// </summary>
        public bool TheMainFanPressureOverload_02
        {
            get { return _TheMainFanPressureOverload_02; }
            set
            {
                if (_TheMainFanPressureOverload_02 != value)
                {
                    if (value)
                    {
                        if (!ImportantAlarm.ContainsKey("TheMainFanPressureOverload_02"))
                        {
                            ImportantAlarm.Add("TheMainFanPressureOverload_02", "A407");
                        }
                    }
                    else
                    {
                        if (ImportantAlarm.ContainsKey("TheMainFanPressureOverload_02"))
                        {
                            ImportantAlarm.Remove("TheMainFanPressureOverload_02");
                        }
                    }
                    AlarmChange();
                    if (ScaleAlarmEvent != null)
                    {
                        ScaleAlarmEvent(SystemEnum.AlarmEnum.OtherAlarm, 0, 100, value, "A407",null);
                    }
                    _TheMainFanPressureOverload_02 = value;
                }
            }
        }
        #endregion

    }
}
