/*
 * Holds indicator-light booleans for UI binding: an MQTT connection light and, for lines A and B,
 * call, metering, discharge and discharge-ready lights. All start false. Each setter stores the
 * value and then raises PropertyChanged with the property's name. Unlike the other notifiers, it
 * does not compare against the old value, so every assignment raises the event, including one that
 * repeats the current value.
 */
using System.ComponentModel;
using System.Windows;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 指示灯通知
    /// </summary>
    public class LightsNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for subscribers before raising, and runs the handlers synchronously on the thread
        /// that assigned the property. The name passed must match the property name exactly, or a
        /// binding to that property will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _MQTTConnect = false;
        private bool _ACall = false;
        private bool _BCall = false;
        private bool _AMetering = false;
        private bool _BMetering = false;
        private bool _ADischarge = false;
        private bool _BDischarge = false;
        private bool _ADischargeReady = false;
        private bool _BDischargeReady = false;

        /// <summary>
        /// MQTT连接状态
        /// </summary>
        public bool MQTTConnect
        {
            get { return _MQTTConnect; }
            set
            {
                // No change check: writing true to MQTTConnect on every poll raises
                // PropertyChanged("MQTTConnect") on every poll, even while the value stays true.
                _MQTTConnect = value;
                OnPropertyChanged("MQTTConnect");
            }
        }

        /// <summary>
        ///  A线呼出
        /// </summary>
        public bool ACall
        {
            get { return _ACall; }
            set
            {
                // Stored before notifying, so a handler that reads ACall already sees the new
                // value.
                _ACall = value;
                OnPropertyChanged("ACall");
            }
        }
        public bool BCall
        {
            get { return _BCall; }
            set
            {
                _BCall = value;
                OnPropertyChanged("BCall");
            }
        }

        public bool AMetering
        {
            get { return _AMetering; }
            set
            {
                _AMetering = value;
                OnPropertyChanged("AMetering");
            }
        }
        public bool BMetering
        {
            get { return _BMetering; }
            set
            {
                _BMetering = value;
                OnPropertyChanged("BMetering");
            }
        }

        public bool ADischarge
        {
            get { return _ADischarge; }
            set
            {
                // Each discharge light has its own backing field, so the A and B lights can be on
                // at the same time.
                _ADischarge = value;
                OnPropertyChanged("ADischarge");
            }
        }
        public bool BDischarge
        {
            get { return _BDischarge; }
            set
            {
                _BDischarge = value;
                OnPropertyChanged("BDischarge");
            }
        }

        public bool ADischargeReady
        {
            get { return _ADischargeReady; }
            set
            {
                // The discharge-ready lights are set separately from the discharge lights, and
                // nothing here ties the two together.
                _ADischargeReady = value;
                OnPropertyChanged("ADischargeReady");
            }
        }
        public bool BDischargeReady
        {
            get { return _BDischargeReady; }
            set
            {
                _BDischargeReady = value;
                OnPropertyChanged("BDischargeReady");
            }
        }

    }
}
