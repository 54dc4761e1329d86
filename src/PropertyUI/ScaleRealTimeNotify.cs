/*
 * Keeps one scale's live readings and the current order's values in change-notifying properties:
 * PLC weights, material and bucket text, batch and alarm, and phase flags. Every setter compares
 * the value with its backing field and raises PropertyChanged only when they differ. ScaleValue
 * also announces its two read-only aliases. Dispose resets the order and phase properties through
 * their own setters, so only values that actually change raise notifications, and the instance
 * stays usable afterwards.
 */
using System;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 磅秤实时数据: the live values of one scale (weight, current material and bucket, phase
    /// flags) that the screens bind to. Each setter raises PropertyChanged only when the value
    /// changes, on the thread that runs the setter.
    /// </summary>
    public class ScaleRealTimeNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Each name string passed below must match its property name exactly; a bound view
        /// refreshes a property only when it receives that property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 实时重量. The screens bind the live weight also under the names RealTimeWeight and
        /// Value, so a change is announced under those names too.
        /// </summary>
        private decimal _ScaleValue = 0;
        public decimal ScaleValue
        {
            get { return _ScaleValue; }
            set
            {
                // Decimal equality ignores trailing zeros: after 12.5m, writing 12.50m compares
                // equal and raises nothing, although the text would differ.
                if (_ScaleValue != value)
                {
                    _ScaleValue = value;
                    OnPropertyChanged("ScaleValue");
                    // RealTimeWeight and Value have no fields of their own, so these two
                    // notifications are the only way their views learn of a change.
                    OnPropertyChanged("RealTimeWeight");
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// 实时重量 under the binding names of ucManualPSS.xaml (RealTimeWeight) and of
        /// ucRelayTankValue.xaml / ucManualInterfaceP2Ex.xaml / P3Ex.xaml (Value).
        /// </summary>
        public decimal RealTimeWeight
        {
            // This alias has no setter, so a binding to it can only display the weight.
            get { return _ScaleValue; }
        }

        public decimal Value
        {
            // This returns the same field as ScaleValue and RealTimeWeight, so all three always
            // hold the same number.
            get { return _ScaleValue; }
        }

        /// <summary>
        /// 中间斗重量
        /// </summary>
        private decimal _MiddleScaleValue = 0;
        public decimal MiddleScaleValue
        {
            get { return _MiddleScaleValue; }
            set
            {
                // Unlike ScaleValue, this weight has no alias, so a change announces only
                // MiddleScaleValue.
                if (_MiddleScaleValue != value)
                {
                    _MiddleScaleValue = value;
                    OnPropertyChanged("MiddleScaleValue");
                }
            }
        }

        /// <summary>
        /// 复秤重量
        /// </summary>
        private decimal _ReweighingValue = 0;
        public decimal ReweighingValue
        {
            get { return _ReweighingValue; }
            set
            {
                // The field starts at 0, so writing 0 before the first reading raises nothing.
                if (_ReweighingValue != value)
                {
                    _ReweighingValue = value;
                    OnPropertyChanged("ReweighingValue");
                }
            }
        }

        /// <summary>
        /// 主料实时值 1-4
        /// </summary>
        private decimal _HRealTimeValue_1 = 0;
        public decimal HRealTimeValue_1
        {
            get { return _HRealTimeValue_1; }
            set
            {
                // Each of the four values is a separate property, so it is bound and notified by
                // its own name.
                if (_HRealTimeValue_1 != value)
                {
                    _HRealTimeValue_1 = value;
                    OnPropertyChanged("HRealTimeValue_1");
                }
            }
        }

        private decimal _HRealTimeValue_2 = 0;
        public decimal HRealTimeValue_2
        {
            get { return _HRealTimeValue_2; }
            set
            {
                if (_HRealTimeValue_2 != value)
                {
                    _HRealTimeValue_2 = value;
                    OnPropertyChanged("HRealTimeValue_2");
                }
            }
        }

        private decimal _HRealTimeValue_3 = 0;
        public decimal HRealTimeValue_3
        {
            get { return _HRealTimeValue_3; }
            set
            {
                if (_HRealTimeValue_3 != value)
                {
                    _HRealTimeValue_3 = value;
                    OnPropertyChanged("HRealTimeValue_3");
                }
            }
        }

        private decimal _HRealTimeValue_4 = 0;
        public decimal HRealTimeValue_4
        {
            get { return _HRealTimeValue_4; }
            set
            {
                if (_HRealTimeValue_4 != value)
                {
                    _HRealTimeValue_4 = value;
                    OnPropertyChanged("HRealTimeValue_4");
                }
            }
        }

        /// <summary>
        /// 当前原料设定重量
        /// </summary>
        private decimal _SetValue = 0;
        public decimal SetValue
        {
            get { return _SetValue; }
            set
            {
                if (_SetValue != value)
                {
                    _SetValue = value;
                    OnPropertyChanged("SetValue");
                }
            }
        }

        /// <summary>
        /// 累计计量重量
        /// </summary>
        private decimal _TotalMeteringValue = 0;
        public decimal TotalMeteringValue
        {
            get { return _TotalMeteringValue; }
            set
            {
                // The total is stored exactly as the caller writes it; this class does no
                // accumulation.
                if (_TotalMeteringValue != value)
                {
                    _TotalMeteringValue = value;
                    OnPropertyChanged("TotalMeteringValue");
                }
            }
        }

        /// <summary>
        /// 当前原料, 桶号, 条码 and 库存 (as text)
        /// </summary>
        private string _MaterialNo = "";
        public string MaterialNo
        {
            get { return _MaterialNo; }
            set
            {
                // String != compares ordinally and case-sensitively: changing "a" to "A" raises
                // MaterialNo, and null differs from the initial empty string, so setting null also
                // raises.
                if (_MaterialNo != value)
                {
                    _MaterialNo = value;
                    OnPropertyChanged("MaterialNo");
                }
            }
        }

        private string _BucketNo = "";
        public string BucketNo
        {
            get { return _BucketNo; }
            set
            {
                if (_BucketNo != value)
                {
                    _BucketNo = value;
                    OnPropertyChanged("BucketNo");
                }
            }
        }

        private string _MaterialBarcode = "";
        /// <summary>
        /// Any barcode text, of any length, is stored as given.
        /// </summary>
        public string MaterialBarcode
        {
            get { return _MaterialBarcode; }
            set
            {
                if (_MaterialBarcode != value)
                {
                    _MaterialBarcode = value;
                    OnPropertyChanged("MaterialBarcode");
                }
            }
        }

        /// <summary>
        /// MaterialWeight is text, not a decimal, so views show whatever format the caller writes.
        /// </summary>
        private string _MaterialWeight = "";
        public string MaterialWeight
        {
            get { return _MaterialWeight; }
            set
            {
                if (_MaterialWeight != value)
                {
                    _MaterialWeight = value;
                    OnPropertyChanged("MaterialWeight");
                }
            }
        }

        /// <summary>
        /// 上一个原料
        /// </summary>
        private string _oldMaterialNo = "";
        public string oldMaterialNo
        {
            get { return _oldMaterialNo; }
            set
            {
                // Nothing here copies the current material into the old* values; they change only
                // when the caller sets them.
                if (_oldMaterialNo != value)
                {
                    _oldMaterialNo = value;
                    OnPropertyChanged("oldMaterialNo");
                }
            }
        }

        private string _oldBucketNo = "";
        public string oldBucketNo
        {
            get { return _oldBucketNo; }
            set
            {
                if (_oldBucketNo != value)
                {
                    _oldBucketNo = value;
                    OnPropertyChanged("oldBucketNo");
                }
            }
        }

        private string _oldMaterialWeight = "";
        public string oldMaterialWeight
        {
            get { return _oldMaterialWeight; }
            set
            {
                if (_oldMaterialWeight != value)
                {
                    _oldMaterialWeight = value;
                    OnPropertyChanged("oldMaterialWeight");
                }
            }
        }

        /// <summary>
        /// 当前批次
        /// </summary>
        private int _CurrentBatch = 0;
        public int CurrentBatch
        {
            get { return _CurrentBatch; }
            set
            {
                // The batch starts at 0; Dispose sets it back to 0, which raises a notification
                // only if a batch number was set.
                if (_CurrentBatch != value)
                {
                    _CurrentBatch = value;
                    OnPropertyChanged("CurrentBatch");
                }
            }
        }

        /// <summary>
        /// 磅秤报警
        /// </summary>
        private bool _ScaleAlarm = false;
        public bool ScaleAlarm
        {
            get { return _ScaleAlarm; }
            set
            {
                // This setter only stores and notifies; the class reacts to the alarm in no other
                // way.
                if (_ScaleAlarm != value)
                {
                    _ScaleAlarm = value;
                    OnPropertyChanged("ScaleAlarm");
                }
            }
        }

        /// <summary>
        /// 吸料中, 卸料中 and 中间斗卸料中: phase flags the scale events set and clear.
        /// </summary>
        private bool _isSuction = false;
        public bool isSuction
        {
            get { return _isSuction; }
            set
            {
                // The three phase flags are independent; setting one leaves the others as they
                // are.
                if (_isSuction != value)
                {
                    _isSuction = value;
                    OnPropertyChanged("isSuction");
                }
            }
        }

        private bool _isDischarge = false;
        public bool isDischarge
        {
            get { return _isDischarge; }
            set
            {
                if (_isDischarge != value)
                {
                    _isDischarge = value;
                    OnPropertyChanged("isDischarge");
                }
            }
        }

        private bool _isMiddleDischarge = false;
        public bool isMiddleDischarge
        {
            get { return _isMiddleDischarge; }
            set
            {
                if (_isMiddleDischarge != value)
                {
                    _isMiddleDischarge = value;
                    OnPropertyChanged("isMiddleDischarge");
                }
            }
        }

        /// <summary>
        /// Releases nothing: it resets the order and phase values to their start values and keeps
        /// the instance, so bindings and the scales holding it stay attached. The weights read
        /// from the PLC (ScaleValue, MiddleScaleValue, ReweighingValue, HRealTimeValue_1-4) are
        /// kept: they describe the scale, not the order, and are only rewritten when the PLC
        /// reports a change.
        /// </summary>
        public void Dispose()
        {
            // Example: with MaterialNo "M1" and BucketNo already "", Dispose raises MaterialNo but
            // not BucketNo.
            SetValue = 0;
            TotalMeteringValue = 0;
            // Handlers run between these assignments, so a handler reacting to SetValue still sees
            // the old MaterialNo and the old phase flags.
            MaterialNo = "";
            BucketNo = "";
            MaterialBarcode = "";
            MaterialWeight = "";
            oldMaterialNo = "";
            oldBucketNo = "";
            oldMaterialWeight = "";
            CurrentBatch = 0;
            // A second Dispose with nothing set in between finds every value already reset and
            // raises nothing.
            ScaleAlarm = false;
            isSuction = false;
            isDischarge = false;
            // The phase flags are reset last, so a handler watching them sees the order values
            // already cleared.
            isMiddleDischarge = false;
        }
    }
}
