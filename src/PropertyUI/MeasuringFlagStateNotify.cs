/*
 * Holds twelve boolean flags for one scale and turns each real change into two notifications:
 * PropertyChanged for bindings, and MeasuringFlagChangeEvent carrying the flag's channel number.
 * Each setter compares the value with its backing field, stores it, then calls OnPropertyChanged
 * and OnMeasuringFlagChange in that order. The only other state is the ScaleType fixed by the
 * constructor.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 磅秤计量标志: the twelve metering flags of one scale, as the PLC reports them. Setting flag
    /// NN to a different value raises PropertyChanged and then MeasuringFlagChangeEvent with
    /// ChannelNo NN, the scale type given to the constructor and this instance. Writing the same
    /// value again raises nothing, so a repeated PLC poll does not repeat the ON or OFF.
    /// Every flag starts false, so a first write of false raises nothing.
    /// </summary>
    public class MeasuringFlagStateNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// 磅秤计量标志改变
        /// </summary>
        /// <param name="MeasuringFlag">新的计量标志</param>
        /// <param name="ScaleType">磅秤类型</param>
        /// <param name="ChannelNo">通道 (1-12)</param>
        /// <param name="obj">the MeasuringFlagStateNotify that changed</param>
        public delegate void MeasuringFlagChangeEventHandler(bool MeasuringFlag, SystemEnum.ScaleType ScaleType, int ChannelNo, object obj);

        /// <summary>
        /// Raised synchronously on the thread that runs the setter.
        /// </summary>
        public event MeasuringFlagChangeEventHandler MeasuringFlagChangeEvent;

        /// <summary>
        /// This event is raised before MeasuringFlagChangeEvent for the same change, so bindings
        /// update before channel handlers run.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Adds the constructor's ScaleType and this instance, so one handler can serve several
        /// instances and tell them apart by obj and ScaleType.
        /// </summary>
        private void OnMeasuringFlagChange(bool MeasuringFlag, int ChannelNo)
        {
            if (MeasuringFlagChangeEvent != null)
                MeasuringFlagChangeEvent(MeasuringFlag, ScaleType, ChannelNo, this);
        }

        /// <summary>
        /// 磅秤类型, fixed at construction.
        /// </summary>
        private readonly SystemEnum.ScaleType ScaleType;

        public MeasuringFlagStateNotify(SystemEnum.ScaleType scaleType)
        {
            ScaleType = scaleType;
        }

        private bool _MeasuringFlag_NO_01 = false;
        public bool MeasuringFlag_NO_01
        {
            get { return _MeasuringFlag_NO_01; }
            set
            {
                // Trace: from false, setting true stores true, raises
                // PropertyChanged("MeasuringFlag_NO_01"), then raises
                // MeasuringFlagChangeEvent(true, ScaleType, 1, this); setting true again fails
                // this test and raises nothing.
                if (_MeasuringFlag_NO_01 != value)
                {
                    // The field is stored before either event, so handlers that read
                    // MeasuringFlag_NO_01 see the new value.
                    _MeasuringFlag_NO_01 = value;
                    // No handler call is guarded: if a PropertyChanged handler throws, the
                    // exception leaves the setter, the field keeps its new value and
                    // MeasuringFlagChangeEvent is skipped.
                    OnPropertyChanged("MeasuringFlag_NO_01");
                    // The channel literal must match the property's number; it is the only link
                    // between the flag and ChannelNo.
                    OnMeasuringFlagChange(value, 1);
                }
            }
        }

        private bool _MeasuringFlag_NO_02 = false;
        public bool MeasuringFlag_NO_02
        {
            get { return _MeasuringFlag_NO_02; }
            set
            {
                // Same compare, store and notify order as flag 1, here for channel 2.
                if (_MeasuringFlag_NO_02 != value)
                {
                    _MeasuringFlag_NO_02 = value;
                    OnPropertyChanged("MeasuringFlag_NO_02");
                    OnMeasuringFlagChange(value, 2);
                }
            }
        }

        private bool _MeasuringFlag_NO_03 = false;
        public bool MeasuringFlag_NO_03
        {
            get { return _MeasuringFlag_NO_03; }
            set
            {
                if (_MeasuringFlag_NO_03 != value)
                {
                    _MeasuringFlag_NO_03 = value;
                    OnPropertyChanged("MeasuringFlag_NO_03");
                    // The name string must equal the property name exactly, or bindings to channel
                    // 3 never refresh.
                    OnMeasuringFlagChange(value, 3);
                }
            }
        }

        private bool _MeasuringFlag_NO_04 = false;
        public bool MeasuringFlag_NO_04
        {
            get { return _MeasuringFlag_NO_04; }
            set
            {
                // Writing false while the flag is already false raises nothing, so an OFF is
                // reported only after an ON.
                if (_MeasuringFlag_NO_04 != value)
                {
                    _MeasuringFlag_NO_04 = value;
                    OnPropertyChanged("MeasuringFlag_NO_04");
                    OnMeasuringFlagChange(value, 4);
                }
            }
        }

        private bool _MeasuringFlag_NO_05 = false;
        public bool MeasuringFlag_NO_05
        {
            get { return _MeasuringFlag_NO_05; }
            set
            {
                if (_MeasuringFlag_NO_05 != value)
                {
                    _MeasuringFlag_NO_05 = value;
                    OnPropertyChanged("MeasuringFlag_NO_05");
                    OnMeasuringFlagChange(value, 5);
                }
            }
        }

        private bool _MeasuringFlag_NO_06 = false;
        public bool MeasuringFlag_NO_06
        {
            get { return _MeasuringFlag_NO_06; }
            set
            {
                if (_MeasuringFlag_NO_06 != value)
                {
                    _MeasuringFlag_NO_06 = value;
                    OnPropertyChanged("MeasuringFlag_NO_06");
                    // Channel 6 is reported with the same ScaleType and instance as every other
                    // channel of this object.
                    OnMeasuringFlagChange(value, 6);
                }
            }
        }

        private bool _MeasuringFlag_NO_07 = false;
        public bool MeasuringFlag_NO_07
        {
            get { return _MeasuringFlag_NO_07; }
            set
            {
                if (_MeasuringFlag_NO_07 != value)
                {
                    _MeasuringFlag_NO_07 = value;
                    OnPropertyChanged("MeasuringFlag_NO_07");
                    OnMeasuringFlagChange(value, 7);
                }
            }
        }

        private bool _MeasuringFlag_NO_08 = false;
        public bool MeasuringFlag_NO_08
        {
            get { return _MeasuringFlag_NO_08; }
            set
            {
                if (_MeasuringFlag_NO_08 != value)
                {
                    _MeasuringFlag_NO_08 = value;
                    OnPropertyChanged("MeasuringFlag_NO_08");
                    // If a handler sets another flag during this call, that flag's events are
                    // raised before this setter returns.
                    OnMeasuringFlagChange(value, 8);
                }
            }
        }

        private bool _MeasuringFlag_NO_09 = false;
        public bool MeasuringFlag_NO_09
        {
            get { return _MeasuringFlag_NO_09; }
            set
            {
                if (_MeasuringFlag_NO_09 != value)
                {
                    _MeasuringFlag_NO_09 = value;
                    OnPropertyChanged("MeasuringFlag_NO_09");
                    OnMeasuringFlagChange(value, 9);
                }
            }
        }

        private bool _MeasuringFlag_NO_10 = false;
        public bool MeasuringFlag_NO_10
        {
            get { return _MeasuringFlag_NO_10; }
            set
            {
                if (_MeasuringFlag_NO_10 != value)
                {
                    _MeasuringFlag_NO_10 = value;
                    OnPropertyChanged("MeasuringFlag_NO_10");
                    // Handlers receive the number 10, not the property name.
                    OnMeasuringFlagChange(value, 10);
                }
            }
        }

        private bool _MeasuringFlag_NO_11 = false;
        public bool MeasuringFlag_NO_11
        {
            get { return _MeasuringFlag_NO_11; }
            set
            {
                if (_MeasuringFlag_NO_11 != value)
                {
                    _MeasuringFlag_NO_11 = value;
                    OnPropertyChanged("MeasuringFlag_NO_11");
                    OnMeasuringFlagChange(value, 11);
                }
            }
        }

        private bool _MeasuringFlag_NO_12 = false;
        public bool MeasuringFlag_NO_12
        {
            get { return _MeasuringFlag_NO_12; }
            set
            {
                if (_MeasuringFlag_NO_12 != value)
                {
                    _MeasuringFlag_NO_12 = value;
                    OnPropertyChanged("MeasuringFlag_NO_12");
                    // 12 is the highest literal in this class, so ChannelNo always lies between 1
                    // and 12.
                    OnMeasuringFlagChange(value, 12);
                }
            }
        }
    }
}
