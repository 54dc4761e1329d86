/*
 * Holds calibration state for four scales. Each scale has the same seven values: three decimals
 * (simulated zero, simulated check value, check value) and four flags (read zero, read check,
 * check-weight operation, make zero). Every property setter compares the new value with its
 * private field. Only when they differ does it store the value and raise PropertyChanged with the
 * property's own name, so subscribers hear only about real changes. All state lives in instance
 * fields, and no member depends on another being called first.
 */
using System;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 校验实时数据
    /// </summary>
    public class CalibrationRealTimeNotify : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        #region 属性
        /// <summary>
        /// 主料称模拟写零
        /// </summary>
        private decimal _HostScaleZeroSimulationValue = 0;
        /// <summary>
        /// 主料称模拟校验值
        /// </summary>
        private decimal _HostScaleCheckSimulationValue = 0;
        /// <summary>
        /// 主料称校验值
        /// </summary>
        private decimal _HostScaleCheckValue = 0;
        /// <summary>
        /// 主料称读零
        /// </summary>
        private bool _HostScaleReadZero = false;
        /// <summary>
        /// 主料称读校验
        /// </summary>
        private bool _HostScaleReadCheck = false;
        /// <summary>
        /// 主料称校验砝码操作
        /// </summary>
        private bool _HostScaleCheckScale = false;
        /// <summary>
        /// 主料称归零操作
        /// </summary>
        private bool _HostScaleMakeZero = false;

        /// <summary>
        /// 副料称模拟写零
        /// </summary>
        private decimal _DeputyScaleZeroSimulationValue = 0;
        /// <summary>
        /// 副料称模拟校验值
        /// </summary>
        private decimal _DeputyScaleCheckSimulationValue = 0;
        /// <summary>
        /// 副料称校验值
        /// </summary>
        private decimal _DeputyScaleCheckValue = 0;
        /// <summary>
        /// 副料称读零
        /// </summary>
        private bool _DeputyScaleReadZero = false;
        /// <summary>
        /// 副料称读校验
        /// </summary>
        private bool _DeputyScaleReadCheck = false;
        /// <summary>
        /// 副料称校验砝码操作
        /// </summary>
        private bool _DeputyScaleCheckScale = false;
        /// <summary>
        /// 副料称归零操作
        /// </summary>
        private bool _DeputyScaleMakeZero = false;


        /// <summary>
        /// 液体添加剂称模拟写零
        /// </summary>
        private decimal _LiquidScaleZeroSimulationValue = 0;
        /// <summary>
        /// 液体添加剂称模拟校验值
        /// </summary>
        private decimal _LiquidScaleCheckSimulationValue = 0;
        /// <summary>
        /// 液体添加剂称校验值
        /// </summary>
        private decimal _LiquidScaleCheckValue = 0;
        /// <summary>
        /// 液体添加剂称读零
        /// </summary>
        private bool _LiquidScaleReadZero = false;
        /// <summary>
        /// 液体添加剂称读校验
        /// </summary>
        private bool _LiquidScaleReadCheck = false;
        /// <summary>
        /// 液体添加剂校验砝码操作
        /// </summary>
        private bool _LiquidScaleCheckScale = false;
        /// <summary>
        /// 液体添加剂称归零操作
        /// </summary>
        private bool _LiquidScaleMakeZero = false;

        /// <summary>
        /// 粉末添加剂称模拟写零
        /// </summary>
        private decimal _RubberScaleZeroSimulationValue = 0;
        /// <summary>
        /// 粉末添加剂称模拟校验值
        /// </summary>
        private decimal _RubberScaleCheckSimulationValue = 0;
        /// <summary>
        /// 粉末添加剂称校验值
        /// </summary>
        private decimal _RubberScaleCheckValue = 0;
        /// <summary>
        /// 粉末添加剂称读零
        /// </summary>
        private bool _RubberScaleReadZero = false;
        /// <summary>
        /// 粉末添加剂称读校验
        /// </summary>
        private bool _RubberScaleReadCheck = false;
        /// <summary>
        /// 粉末添加剂校验砝码操作
        /// </summary>
        private bool _RubberScaleCheckScale = false;
        /// <summary>
        /// 粉末添加剂称归零操作
        /// </summary>
        private bool _RubberScaleMakeZero = false;

        /// <summary>
        /// 主料称模拟写零
        /// </summary>
        public decimal HostScaleZeroSimulationValue
        {
            get
            {
                return _HostScaleZeroSimulationValue;
            }
            set
            {
                // The change test uses decimal equality, which ignores scale. If the field holds
                // 5.0 and 5.00 is assigned, the two compare equal, so the field keeps 5.0 and no
                // notification is raised.
                if (_HostScaleZeroSimulationValue != value)
                {
                    // The field is written before the event fires, so a handler that reads
                    // HostScaleZeroSimulationValue inside PropertyChanged already sees the new
                    // value.
                    _HostScaleZeroSimulationValue = value;
                    // The name is passed as a literal string and must match the property name
                    // exactly. Renaming the property without changing the string would leave
                    // subscribers that filter on PropertyName reacting to a name that no longer
                    // exists.
                    OnPropertyChanged("HostScaleZeroSimulationValue");
                }
            }
        }

        /// <summary>
        /// 主料称模拟校验值
        /// </summary>
        public decimal HostScaleCheckSimulationValue
        {
            get
            {
                return _HostScaleCheckSimulationValue;
            }
            set
            {
                // Assigning the same value twice, for example 20 and then 20 again, raises
                // PropertyChanged only once, because the second assignment fails this test and
                // does nothing.
                if (_HostScaleCheckSimulationValue != value)
                {
                    _HostScaleCheckSimulationValue = value;
                    OnPropertyChanged("HostScaleCheckSimulationValue");
                }
            }
        }

        /// <summary>
        /// 主料称校验值
        /// </summary>
        public decimal HostScaleCheckValue
        {
            get
            {
                return _HostScaleCheckValue;
            }
            set
            {
                // A repeated check value produces no event. A consumer that acts only on
                // notification will therefore not be triggered again by writing the same number.
                if (_HostScaleCheckValue != value)
                {
                    _HostScaleCheckValue = value;
                    OnPropertyChanged("HostScaleCheckValue");
                }
            }
        }

        /// <summary>
        /// 主料称读零
        /// </summary>
        public bool HostScaleReadZero
        {
            get
            {
                return _HostScaleReadZero;
            }
            set
            {
                // For the flag properties this guard turns assignments into edges: only false to
                // true or true to false raises PropertyChanged. To signal the same state twice, a
                // caller has to write the opposite value in between; for example, writing true,
                // false, true gives three events.
                if (_HostScaleReadZero != value)
                {
                    _HostScaleReadZero = value;
                    OnPropertyChanged("HostScaleReadZero");
                }
            }
        }

        /// <summary>
        /// 主料称读校验
        /// </summary>
        public bool HostScaleReadCheck
        {
            get
            {
                return _HostScaleReadCheck;
            }
            set
            {
                // Every flag starts false, so assigning false to a fresh instance is a no-op and
                // raises nothing.
                if (_HostScaleReadCheck != value)
                {
                    _HostScaleReadCheck = value;
                    OnPropertyChanged("HostScaleReadCheck");
                }
            }
        }

        /// <summary>
        /// 主料称校验砝码操作
        /// </summary>
        public bool HostScaleCheckScale
        {
            get
            {
                return _HostScaleCheckScale;
            }
            set
            {
                // The event carries only the property name, not the old or new value. Handlers
                // learn the state by reading HostScaleCheckScale back from the sender.
                if (_HostScaleCheckScale != value)
                {
                    _HostScaleCheckScale = value;
                    OnPropertyChanged("HostScaleCheckScale");
                }
            }
        }

        /// <summary>
        /// 主料称归零操作
        /// </summary>
        public bool HostScaleMakeZero
        {
            get
            {
                return _HostScaleMakeZero;
            }
            set
            {
                // Handlers run synchronously inside this setter, so their work finishes before the
                // assignment returns. An exception thrown by a handler propagates out of the
                // assignment after the field has already changed.
                if (_HostScaleMakeZero != value)
                {
                    _HostScaleMakeZero = value;
                    OnPropertyChanged("HostScaleMakeZero");
                }
            }
        }

        /// <summary>
        /// 副料称模拟写零
        /// </summary>
        public decimal DeputyScaleZeroSimulationValue
        {
            get
            {
                return _DeputyScaleZeroSimulationValue;
            }
            set
            {
                // The deputy scale properties repeat the host-scale pattern one to one: same
                // types, same change guard, and each raises only its own name.
                if (_DeputyScaleZeroSimulationValue != value)
                {
                    _DeputyScaleZeroSimulationValue = value;
                    OnPropertyChanged("DeputyScaleZeroSimulationValue");
                }
            }
        }

        /// <summary>
        /// 副料称模拟校验值
        /// </summary>
        public decimal DeputyScaleCheckSimulationValue
        {
            get
            {
                return _DeputyScaleCheckSimulationValue;
            }
            set
            {
                // Each of the four scales keeps its own fields. Changing a deputy value never
                // touches or notifies the host, liquid or Rubber properties.
                if (_DeputyScaleCheckSimulationValue != value)
                {
                    _DeputyScaleCheckSimulationValue = value;
                    OnPropertyChanged("DeputyScaleCheckSimulationValue");
                }
            }
        }

        /// <summary>
        /// 副料称校验值
        /// </summary>
        public decimal DeputyScaleCheckValue
        {
            get
            {
                return _DeputyScaleCheckValue;
            }
            set
            {
                if (_DeputyScaleCheckValue != value)
                {
                    _DeputyScaleCheckValue = value;
                    OnPropertyChanged("DeputyScaleCheckValue");
                }
            }
        }

        /// <summary>
        /// 副料称读零
        /// </summary>
        public bool DeputyScaleReadZero
        {
            get
            {
                return _DeputyScaleReadZero;
            }
            set
            {
                // Reading any of these properties has no side effect; only a setter whose value
                // actually changes raises an event.
                if (_DeputyScaleReadZero != value)
                {
                    _DeputyScaleReadZero = value;
                    OnPropertyChanged("DeputyScaleReadZero");
                }
            }
        }

        /// <summary>
        /// 副料称读校验
        /// </summary>
        public bool DeputyScaleReadCheck
        {
            get
            {
                return _DeputyScaleReadCheck;
            }
            set
            {
                // Setting this flag true and then back false on the same thread produces two
                // events. A subscriber that reads the property during the first event sees true.
                if (_DeputyScaleReadCheck != value)
                {
                    _DeputyScaleReadCheck = value;
                    OnPropertyChanged("DeputyScaleReadCheck");
                }
            }
        }

        /// <summary>
        /// 副料称校验砝码操作
        /// </summary>
        public bool DeputyScaleCheckScale
        {
            get
            {
                return _DeputyScaleCheckScale;
            }
            set
            {
                if (_DeputyScaleCheckScale != value)
                {
                    _DeputyScaleCheckScale = value;
                    OnPropertyChanged("DeputyScaleCheckScale");
                }
            }
        }

        /// <summary>
        /// 副料称归零操作
        /// </summary>
        public bool DeputyScaleMakeZero
        {
            get
            {
                return _DeputyScaleMakeZero;
            }
            set
            {
                // The flags are independent. Setting DeputyScaleMakeZero does not reset
                // DeputyScaleReadZero or any other flag, and this class never clears them on its
                // own.
                if (_DeputyScaleMakeZero != value)
                {
                    _DeputyScaleMakeZero = value;
                    OnPropertyChanged("DeputyScaleMakeZero");
                }
            }
        }

        /// <summary>
        /// 液体添加剂称模拟写零
        /// </summary>
        public decimal LiquidScaleZeroSimulationValue
        {
            get
            {
                return _LiquidScaleZeroSimulationValue;
            }
            set
            {
                // All decimals start at 0, so on a fresh instance assigning 0 to
                // LiquidScaleZeroSimulationValue raises nothing, while assigning 0.5 raises one
                // event.
                if (_LiquidScaleZeroSimulationValue != value)
                {
                    _LiquidScaleZeroSimulationValue = value;
                    OnPropertyChanged("LiquidScaleZeroSimulationValue");
                }
            }
        }

        /// <summary>
        /// 液体添加剂称模拟校验值
        /// </summary>
        public decimal LiquidScaleCheckSimulationValue
        {
            get
            {
                return _LiquidScaleCheckSimulationValue;
            }
            set
            {
                // No range check is applied: negative or very large decimals are stored and
                // announced exactly as given.
                if (_LiquidScaleCheckSimulationValue != value)
                {
                    _LiquidScaleCheckSimulationValue = value;
                    OnPropertyChanged("LiquidScaleCheckSimulationValue");
                }
            }
        }

        /// <summary>
        /// 液体添加剂称校验值
        /// </summary>
        public decimal LiquidScaleCheckValue
        {
            get
            {
                return _LiquidScaleCheckValue;
            }
            set
            {
                // Only the guarded path through this setter can raise the event for
                // LiquidScaleCheckValue; no other member of the class notifies on its behalf.
                if (_LiquidScaleCheckValue != value)
                {
                    _LiquidScaleCheckValue = value;
                    OnPropertyChanged("LiquidScaleCheckValue");
                }
            }
        }

        /// <summary>
        /// 液体添加剂称读零
        /// </summary>
        public bool LiquidScaleReadZero
        {
            get
            {
                return _LiquidScaleReadZero;
            }
            set
            {
                if (_LiquidScaleReadZero != value)
                {
                    _LiquidScaleReadZero = value;
                    OnPropertyChanged("LiquidScaleReadZero");
                }
            }
        }

        /// <summary>
        /// 液体添加剂称读校验
        /// </summary>
        public bool LiquidScaleReadCheck
        {
            get
            {
                return _LiquidScaleReadCheck;
            }
            set
            {
                // As with the other flags, the event fires only when the stored bool actually
                // flips.
                if (_LiquidScaleReadCheck != value)
                {
                    _LiquidScaleReadCheck = value;
                    OnPropertyChanged("LiquidScaleReadCheck");
                }
            }
        }

        /// <summary>
        /// 液体添加剂校验砝码操作
        /// </summary>
        public bool LiquidScaleCheckScale
        {
            get
            {
                return _LiquidScaleCheckScale;
            }
            set
            {
                if (_LiquidScaleCheckScale != value)
                {
                    _LiquidScaleCheckScale = value;
                    OnPropertyChanged("LiquidScaleCheckScale");
                }
            }
        }

        /// <summary>
        /// 液体添加剂称归零操作
        /// </summary>
        public bool LiquidScaleMakeZero
        {
            get
            {
                return _LiquidScaleMakeZero;
            }
            set
            {
                if (_LiquidScaleMakeZero != value)
                {
                    _LiquidScaleMakeZero = value;
                    OnPropertyChanged("LiquidScaleMakeZero");
                }
            }
        }

        /// <summary>
        /// 粉末添加剂称模拟写零
        /// </summary>
        public decimal RubberScaleZeroSimulationValue
        {
            get
            {
                return _RubberScaleZeroSimulationValue;
            }
            set
            {
                // The Rubber-prefixed group is the fourth set of seven and behaves exactly like
                // the host group. That makes 28 properties in total, all routed through the one
                // OnPropertyChanged helper.
                if (_RubberScaleZeroSimulationValue != value)
                {
                    _RubberScaleZeroSimulationValue = value;
                    OnPropertyChanged("RubberScaleZeroSimulationValue");
                }
            }
        }

        /// <summary>
        /// 粉末添加剂称模拟校验值
        /// </summary>
        public decimal RubberScaleCheckSimulationValue
        {
            get
            {
                return _RubberScaleCheckSimulationValue;
            }
            set
            {
                if (_RubberScaleCheckSimulationValue != value)
                {
                    _RubberScaleCheckSimulationValue = value;
                    OnPropertyChanged("RubberScaleCheckSimulationValue");
                }
            }
        }

        /// <summary>
        /// 粉末添加剂称校验值
        /// </summary>
        public decimal RubberScaleCheckValue
        {
            get
            {
                return _RubberScaleCheckValue;
            }
            set
            {
                // Decimal comparison is exact apart from scale: 10.01 and 10.010 are equal and
                // raise nothing, while 10.01 and 10.02 differ and raise the event.
                if (_RubberScaleCheckValue != value)
                {
                    _RubberScaleCheckValue = value;
                    OnPropertyChanged("RubberScaleCheckValue");
                }
            }
        }

        /// <summary>
        /// 粉末添加剂称读零
        /// </summary>
        public bool RubberScaleReadZero
        {
            get
            {
                return _RubberScaleReadZero;
            }
            set
            {
                if (_RubberScaleReadZero != value)
                {
                    _RubberScaleReadZero = value;
                    OnPropertyChanged("RubberScaleReadZero");
                }
            }
        }

        /// <summary>
        /// 粉末添加剂称读校验
        /// </summary>
        public bool RubberScaleReadCheck
        {
            get
            {
                return _RubberScaleReadCheck;
            }
            set
            {
                if (_RubberScaleReadCheck != value)
                {
                    _RubberScaleReadCheck = value;
                    OnPropertyChanged("RubberScaleReadCheck");
                }
            }
        }

        /// <summary>
        /// 粉末添加剂校验砝码操作
        /// </summary>
        public bool RubberScaleCheckScale
        {
            get
            {
                return _RubberScaleCheckScale;
            }
            set
            {
                if (_RubberScaleCheckScale != value)
                {
                    _RubberScaleCheckScale = value;
                    OnPropertyChanged("RubberScaleCheckScale");
                }
            }
        }

        /// <summary>
        /// 粉末添加剂称归零操作
        /// </summary>
        public bool RubberScaleMakeZero
        {
            get
            {
                return _RubberScaleMakeZero;
            }
            set
            {
                // Adding another property follows this shape: a private field, the same
                // comparison, then the field write and a matching name string.
                if (_RubberScaleMakeZero != value)
                {
                    _RubberScaleMakeZero = value;
                    OnPropertyChanged("RubberScaleMakeZero");
                }
            }
        }



        #endregion
        /// <summary>
        /// Subscribers attach here. With none attached, setters still store their values but raise
        /// nothing.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this instance as sender and a new PropertyChangedEventArgs
        /// for the given name. Handlers run synchronously, in subscription order, on the thread
        /// that called the setter.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The null check skips the call when nobody has subscribed; invoking a null event
            // would throw NullReferenceException.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                                     new System.ComponentModel.PropertyChangedEventArgs(
                                     propertyName));
        }

        /// <summary>
        /// Dispose has an empty body. It neither clears values nor detaches subscribers, so the
        /// object keeps working after the call.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
