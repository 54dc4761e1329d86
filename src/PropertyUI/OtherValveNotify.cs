/*
 * Holds on/off states for the air machine, the main and intermediate tank blowdown valves, the
 * liquid-line air blowing valve, and four feed valves (powder A and B, liquid A and B). Each
 * property setter stores the value and raises PropertyChanged with the property name on every
 * assignment.
 */
using System;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 其它阀组信号类
    /// </summary>
    public class OtherValveNotify : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler is attached; otherwise handlers run before the
            // setter returns.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                                     new System.ComponentModel.PropertyChangedEventArgs(
                                     propertyName));
        }
        /// <summary>
        /// 气机
        /// </summary>
        public bool _AirMachine = false;
        /// <summary>
        /// The backing field _AirMachine is public, like every backing field in this class. Code
        /// that writes it directly changes the state without any PropertyChanged; only assignments
        /// through the property notify.
        /// </summary>
        public bool AirMachine
        {
            get
            {
                return _AirMachine;

            }
            set
            {
                // There is no equality check. Writing true while the value is already true still
                // raises PropertyChanged, so subscribers can see repeated events for the same
                // state.
                _AirMachine = value;
                this.OnPropertyChanged("AirMachine");
            }
        }

        /// <summary>
        /// 主罐放泄阀
        /// </summary>
        public bool _BlowdownValve = false;
        public bool BlowdownValve
        {
            get
            {
                return _BlowdownValve;

            }
            set
            {
                _BlowdownValve = value;
                this.OnPropertyChanged("BlowdownValve");
            }
        }

        /// <summary>
        /// 中间罐放泄阀
        /// </summary>
        public bool _RelayTankBlowdownValve = false;
        public bool RelayTankBlowdownValve
        {
            get
            {
                return _RelayTankBlowdownValve;

            }
            set
            {
                _RelayTankBlowdownValve = value;
                this.OnPropertyChanged("RelayTankBlowdownValve");
            }
        }

        /// <summary>
        /// 液体管道压缩空气吹扫阀
        /// </summary>
        public bool _AirBlowingValveForLiquid = false;
        public bool AirBlowingValveForLiquid
        {
            get
            {
                return _AirBlowingValveForLiquid;

            }
            set
            {
                _AirBlowingValveForLiquid = value;
                this.OnPropertyChanged("AirBlowingValveForLiquid");
            }
        }

        /// <summary>
        /// 粉末A输送到主机阀
        /// </summary>
        public bool _ValveToA_P = false;
        /// <summary>
        /// The four feed valves are independent flags. Opening ValveToA_P changes neither the B
        /// valve nor either liquid valve.
        /// </summary>
        public bool ValveToA_P
        {
            get
            {
                return _ValveToA_P;

            }
            set
            {
                _ValveToA_P = value;
                this.OnPropertyChanged("ValveToA_P");
            }
        }

        /// <summary>
        /// 粉末B输送到主机阀
        /// </summary>
        public bool _ValveToB_P = false;
        public bool ValveToB_P
        {
            get
            {
                return _ValveToB_P;

            }
            set
            {
                _ValveToB_P = value;
                this.OnPropertyChanged("ValveToB_P");
            }
        }

        /// <summary>
        /// 液体A输送到主机阀
        /// </summary>
        public bool _ValveToA_L = false;
        public bool ValveToA_L
        {
            get
            {
                return _ValveToA_L;

            }
            set
            {
                _ValveToA_L = value;
                this.OnPropertyChanged("ValveToA_L");
            }
        }

        /// <summary>
        /// 液体B输送到主机阀
        /// </summary>
        public bool _ValveToB_L = false;
        public bool ValveToB_L
        {
            get
            {
                return _ValveToB_L;

            }
            set
            {
                _ValveToB_L = value;
                this.OnPropertyChanged("ValveToB_L");
            }
        }

        /// <summary>
        /// Dispose is empty; valve states and subscribers remain after it is called.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
