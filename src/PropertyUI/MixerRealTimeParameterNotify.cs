/*
 * Two types live here. MixerRealTimeParameterNotify stores live mixer readings (pressure, speed,
 * temperature, current, power, time) plus an order rank and its duration. MixerRealTimeValueNotify
 * groups two of those reading objects with five ProcessConfigNotify objects. The six decimal
 * properties raise PropertyChanged on every assignment, even an unchanged one, while OrderRank and
 * OrderRankTimeSpan raise nothing. MixerRealTimeValueNotify creates all seven members in its
 * constructor and disposes each in Dispose, in the same order.
 */
using System;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 主机实时数值
    /// </summary>
    public class MixerRealTimeParameterNotify : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        #region 属性

        /// <summary>
        /// 订单排产时长
        /// </summary>
        public TimeSpan OrderRankTimeSpan
        {
            // This is an auto-property with no notification, like OrderRank below. PropertyChanged
            // subscribers are never told when it changes; the new value is only seen when it is
            // read again.
            get;
            set;
        }

        /// <summary>
        /// 生产序列
        /// </summary>
        public int OrderRank
        {
            get;
            set;
        }

        /// <summary>
        /// 内压
        /// </summary>
        private decimal _Pressure = 0;

        /// <summary>
        /// 内压
        /// </summary>
        public decimal Pressure
        {
            get
            {
                return _Pressure;

            }
            set
            {
                // Unlike a guarded setter, this one stores and notifies unconditionally. Code that
                // writes the same pressure on every cycle therefore raises an event on every
                // cycle.
                _Pressure = value;
                this.OnPropertyChanged("Pressure");
            }
        }

        /// <summary>
        /// 转速
        /// </summary>
        private decimal _Speed = 0;

        /// <summary>
        ///转速
        /// </summary>
        public decimal Speed
        {
            get
            {
                return _Speed;

            }
            set
            {
                _Speed = value;
                this.OnPropertyChanged("Speed");
            }
        }

        /// <summary>
        /// 温度
        /// </summary>
        private decimal _Temperature = 0;

        /// <summary>
        ///温度
        /// </summary>
        public decimal Temperature
        {
            get
            {
                return _Temperature;

            }
            set
            {
                _Temperature = value;
                this.OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// 主机电流
        /// </summary>
        private decimal _Current = 0;

        /// <summary>
        /// 主机电流
        /// </summary>
        public decimal Current
        {
            get
            {
                return _Current;

            }
            set
            {
                _Current = value;
                this.OnPropertyChanged("Current");
            }
        }

        /// <summary>
        /// 主机功率
        /// </summary>
        private decimal _Power = 0;

        /// <summary>
        /// 主机功率
        /// </summary>
        public decimal Power
        {
            get
            {
                return _Power;

            }
            set
            {
                _Power = value;
                this.OnPropertyChanged("Power");
            }
        }

        /// <summary>
        /// 时间
        /// </summary>
        private decimal _Time = 0;

        /// <summary>
        /// 时间
        /// </summary>
        public decimal Time
        {
            get
            {
                return _Time;

            }
            set
            {
                _Time = value;
                // Time is a decimal, not a TimeSpan. This class attaches no unit to it and passes
                // the number through unchanged.
                this.OnPropertyChanged("Time");
            }
        }

        #endregion


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler is attached; otherwise handlers run synchronously
            // before the setter returns.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                                     new System.ComponentModel.PropertyChangedEventArgs(
                                     propertyName));
        }

        /// <summary>
        /// Empty: nothing is released, and handlers stay attached.
        /// </summary>
        public void Dispose()
        {

        }
    }

    /// <summary>
    /// 主机实时数值
    /// </summary>
    public class MixerRealTimeValueNotify : IDisposable
    {
        #region 属性

        /// <summary>
        /// 主机实时通知绑定对象
        /// </summary>
        public MixerRealTimeParameterNotify mixerRealTimeParameterNotify
        {
            get;
            set;
        }
        /// <summary>
        /// 当前工艺参数通知绑定对象
        /// </summary>
        public ProcessConfigNotify CurrentProcessConfig
        {
            get;
            set;
        }
        /// <summary>
        /// 上工艺参数通知绑定对象
        /// </summary>
        public ProcessConfigNotify TopProcessConfig
        {
            get;
            set;
        }
        /// <summary>
        /// 中工艺参数通知绑定对象
        /// </summary>
        public ProcessConfigNotify CenterProcessConfig
        {
            get;
            set;
        }
        /// <summary>
        /// 下工艺参数通知绑定对象
        /// </summary>
        public ProcessConfigNotify BottomProcessConfig
        {
            get;
            set;
        }
        /// <summary>
        /// 主机实时通知绑定对象
        /// </summary>
        public MixerRealTimeParameterNotify mixerLowRealTimeParameterNotify
        {
            // This is a second, separate reading object. It is created and disposed alongside the
            // first but shares no state with it.
            get;
            set;
        }
        /// <summary>
        /// 当前工艺参数通知绑定对象
        /// </summary>
        public ProcessConfigNotify CurrentLowProcessConfig
        {
            get;
            set;
        }

        #endregion


        /// <summary>
        /// Every member is created here, so right after construction none is null and Dispose can
        /// reach all seven.
        /// </summary>
        public MixerRealTimeValueNotify()
        {
            mixerRealTimeParameterNotify = new MixerRealTimeParameterNotify();
            CurrentProcessConfig = new ProcessConfigNotify();
            TopProcessConfig = new ProcessConfigNotify();
            CenterProcessConfig = new ProcessConfigNotify();
            BottomProcessConfig = new ProcessConfigNotify();
            mixerLowRealTimeParameterNotify = new MixerRealTimeParameterNotify();
            CurrentLowProcessConfig = new ProcessConfigNotify();
        }

        /// <summary>
        /// Disposes the seven members one after another. If a caller has set any of them to null
        /// through its public setter, that line throws NullReferenceException and the members after
        /// it are not disposed. An object replaced through a setter is no longer reachable from
        /// here.
        /// </summary>
        public void Dispose()
        {
            mixerRealTimeParameterNotify.Dispose();
            CurrentProcessConfig.Dispose();
            TopProcessConfig.Dispose();
            CenterProcessConfig.Dispose();
            BottomProcessConfig.Dispose();
            mixerLowRealTimeParameterNotify.Dispose();
            CurrentLowProcessConfig.Dispose();
        }
    }
}
