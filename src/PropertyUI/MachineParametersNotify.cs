/*
 * Holds machine mode and status flags, plus five PLC point flags, for UI binding. Each setter
 * raises PropertyChanged only when the value really changes. A new instance starts with Auto,
 * PLCError and rEnable true and every other flag false, so a bound view shows a PLC error until
 * something assigns false. Auto and Manual, and Loacl and Remote, are independent fields, so
 * nothing here prevents both of a pair from being true together. The class implements IDisposable
 * alongside change notification.
 */
using System;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 机器参数通知
    /// </summary>
    public class MachineParametersNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 属性更改事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged synchronously when at least one handler is attached. Callers pass
        /// the property name as a literal, which has to match the property exactly for a binding to
        /// update.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Initial values: Auto, PLCError and rEnable true, the rest false. Because setters notify
        /// only on change, assigning true to Auto on a fresh instance raises nothing.
        /// </summary>
        private bool _Auto = true;
        private bool _Manual = false;
        private bool _Ready = false;
        private bool _Pause = false;
        private bool _Measurement = false;
        private bool _PLCError = true;
        private bool _PCError = false;
        private bool _Loacl = false;
        private bool _Remote = false;
        private bool _rEnable = true;

        public bool Auto
        {
            get { return _Auto; }
            set
            {
                // Change guard: assigning false to Auto raises PropertyChanged("Auto") once, and
                // assigning false again raises nothing.
                if (_Auto != value)
                {
                    _Auto = value;
                    OnPropertyChanged("Auto");
                }
            }
        }


        public bool Manual
        {
            get { return _Manual; }
            set
            {
                // Setting Manual does not clear Auto. Callers that want the modes to be exclusive
                // have to assign both.
                if (_Manual != value)
                {
                    _Manual = value;
                    OnPropertyChanged("Manual");
                }
            }
        }

        public bool Ready
        {
            get { return _Ready; }
            set
            {
                if (_Ready != value)
                {
                    _Ready = value;
                    OnPropertyChanged("Ready");
                }
            }
        }

        public bool Pause
        {
            get { return _Pause; }
            set
            {
                if (_Pause != value)
                {
                    _Pause = value;
                    OnPropertyChanged("Pause");
                }
            }
        }

        public bool Measurement
        {
            get { return _Measurement; }
            set
            {
                if (_Measurement != value)
                {
                    _Measurement = value;
                    OnPropertyChanged("Measurement");
                }
            }
        }


        public bool PLCError
        {
            get { return _PLCError; }
            set
            {
                // PLCError starts true, so the first assignment of true raises nothing, and only
                // the first false produces a notification.
                if (_PLCError != value)
                {
                    _PLCError = value;
                    OnPropertyChanged("PLCError");
                }
            }
        }


        public bool PCError
        {
            get { return _PCError; }
            set
            {
                // PCError starts false, opposite to PLCError, so a PC error appears only after
                // true is assigned.
                if (_PCError != value)
                {
                    _PCError = value;
                    OnPropertyChanged("PCError");
                }
            }
        }
        public bool Loacl
        {
            get { return _Loacl; }
            set
            {
                if (_Loacl != value)
                {
                    // The event name is the string "Loacl", spelled exactly as the property, so
                    // that bindings to Loacl receive it.
                    _Loacl = value;
                    OnPropertyChanged("Loacl");
                }
            }
        }
        public bool Remote
        {
            get { return _Remote; }
            set
            {
                if (_Remote != value)
                {
                    _Remote = value;
                    OnPropertyChanged("Remote");
                }
            }
        }


        /// <summary>
        /// 使能
        /// </summary>
        public bool rEnable
        {
            get { return _rEnable; }
            set
            {
                // rEnable starts true, so only a change to false, and any later return to true,
                // notifies listeners.
                if (_rEnable != value)
                {
                    _rEnable = value;
                    OnPropertyChanged("rEnable");
                }
            }
        }

        /// <summary>
        /// PLC points M.1126, M.1127, M.1226, M.1227 and M.1183, as VanPointMonitoring reads
        /// them. Each starts false and raises PropertyChanged only on a change.
        /// </summary>
        private bool _M1126 = false;
        private bool _M1127 = false;
        private bool _M1226 = false;
        private bool _M1227 = false;
        private bool _M1183 = false;

        public bool M1126
        {
            get { return _M1126; }
            set
            {
                // Same change-only notification as the mode flags. A PLC poll that writes the same
                // M1126 value repeatedly raises PropertyChanged only on its edges.
                if (_M1126 != value)
                {
                    _M1126 = value;
                    OnPropertyChanged("M1126");
                }
            }
        }

        public bool M1127
        {
            get { return _M1127; }
            set
            {
                if (_M1127 != value)
                {
                    _M1127 = value;
                    OnPropertyChanged("M1127");
                }
            }
        }

        public bool M1226
        {
            get { return _M1226; }
            set
            {
                if (_M1226 != value)
                {
                    _M1226 = value;
                    OnPropertyChanged("M1226");
                }
            }
        }

        public bool M1227
        {
            get { return _M1227; }
            set
            {
                if (_M1227 != value)
                {
                    _M1227 = value;
                    OnPropertyChanged("M1227");
                }
            }
        }

        public bool M1183
        {
            get { return _M1183; }
            set
            {
                if (_M1183 != value)
                {
                    _M1183 = value;
                    OnPropertyChanged("M1183");
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
          
        }
    }
}
