/*
 * Holds a set of on/off mixer signals, plus one text value, as observable properties so that a
 * bound view refreshes whenever a value is written. Every property has the same shape: a private
 * backing field set to false (or an empty string), a getter that returns it, and a setter that
 * stores the value and then raises PropertyChanged with the property's name through the single
 * private OnPropertyChanged helper. The class holds no logic linking one signal to another, so
 * whatever writes the properties decides their values. Each write is reported synchronously, on
 * the thread that made it.
 */
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that data-binding clients, or any code subscribed to
    /// PropertyChanged, learn of each property write. With only the default constructor, a new
    /// instance starts with every flag false and HighLowSpeed empty.
    /// </summary>
    public class MixerStateNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// Subscribers receive the sender instance and the written property's name. While nobody
        /// subscribes, the delegate stays null and writes only update state.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter in the class goes through this helper. The name passed in must match the
        /// property name exactly, because listeners use the string to decide which property to
        /// re-read; a misspelt literal would leave that property's binding stale without any error.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Invoking a null delegate throws NullReferenceException, so skipping the raise when
            // no handler is attached lets properties be set before any view subscribes.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Backing fields start at false, which is what a fresh instance shows to a view before the
        /// first write arrives.
        /// </summary>
        private bool _FeedingDoorOpenEnough = false;
        public bool FeedingDoorOpenEnough
        {
            get
            {
                return _FeedingDoorOpenEnough;
            }
            set
            {
                // The field is stored before the notification so that a handler reading
                // FeedingDoorOpenEnough inside PropertyChanged already sees the new value.
                // Swapping the two lines would hand listeners the old one.
                _FeedingDoorOpenEnough = value;
                // The setter makes no comparison with the previous value, so writing true over
                // true still raises PropertyChanged. A caller that writes the flags repeatedly
                // triggers a notification, and a view refresh, on each write.
                OnPropertyChanged("FeedingDoorOpenEnough");
            }
        }

        private bool _FeedingDoorCloseEnough = false;
        public bool FeedingDoorCloseEnough
        {
            get
            {
                return _FeedingDoorCloseEnough;
            }
            set
            {
                _FeedingDoorCloseEnough = value;
                OnPropertyChanged("FeedingDoorCloseEnough");
            }
        }

        private bool _TopRamUpEnough = false;
        public bool TopRamUpEnough
        {
            get
            {
                return _TopRamUpEnough;
            }
            set
            {
                _TopRamUpEnough = value;
                OnPropertyChanged("TopRamUpEnough");
            }
        }

        private bool _TopRamMiddleEnough = false;
        public bool TopRamMiddleEnough
        {
            get
            {
                return _TopRamMiddleEnough;
            }
            set
            {
                _TopRamMiddleEnough = value;
                OnPropertyChanged("TopRamMiddleEnough");
            }
        }

        private bool _OpenDischargeDoorEnough = false;
        public bool OpenDischargeDoorEnough
        {
            get
            {
                return _OpenDischargeDoorEnough;
            }
            set
            {
                _OpenDischargeDoorEnough = value;
                OnPropertyChanged("OpenDischargeDoorEnough");
            }
        }

        private bool _CloseDischargeDoorEnough = false;
        public bool CloseDischargeDoorEnough
        {
            get
            {
                return _CloseDischargeDoorEnough;
            }
            set
            {
                _CloseDischargeDoorEnough = value;
                OnPropertyChanged("CloseDischargeDoorEnough");
            }
        }

        /// <summary>
        /// Mode is held as a single bool, so only two states can be represented. Which state true
        /// stands for is decided by the code that writes it.
        /// </summary>
        private bool _MixerControlMode = false;
        public bool MixerControlMode
        {
            get
            {
                return _MixerControlMode;
            }
            set
            {
                _MixerControlMode = value;
                OnPropertyChanged("MixerControlMode");
            }
        }

        private bool _DischargeDoorLockEnough = false;
        public bool DischargeDoorLockEnough
        {
            get
            {
                return _DischargeDoorLockEnough;
            }
            set
            {
                _DischargeDoorLockEnough = value;
                OnPropertyChanged("DischargeDoorLockEnough");
            }
        }

        private bool _DischargeDoorUnLockEnough = false;
        public bool DischargeDoorUnLockEnough
        {
            get
            {
                return _DischargeDoorUnLockEnough;
            }
            set
            {
                _DischargeDoorUnLockEnough = value;
                OnPropertyChanged("DischargeDoorUnLockEnough");
            }
        }

        /// <summary>
        /// HostMotorStop and HostMotorRun are separate fields with separate notifications. The
        /// class does not keep them mutually exclusive, so both may read true, or both false,
        /// depending on what was last written to each.
        /// </summary>
        private bool _HostMotorStop = false;
        public bool HostMotorStop
        {
            get
            {
                return _HostMotorStop;
            }
            set
            {
                _HostMotorStop = value;
                OnPropertyChanged("HostMotorStop");
            }
        }

        private bool _HostMotorRun = false;
        public bool HostMotorRun
        {
            get
            {
                return _HostMotorRun;
            }
            set
            {
                _HostMotorRun = value;
                OnPropertyChanged("HostMotorRun");
            }
        }

        private bool _MixerPause = false;
        public bool MixerPause
        {
            get
            {
                return _MixerPause;
            }
            set
            {
                _MixerPause = value;
                OnPropertyChanged("MixerPause");
            }
        }

        /// <summary>
        /// FeedingDoorOpen and FeedingDoorOpenEnough are stored and reported independently, and
        /// setting one never updates the other. The same holds for every similarly named pair in
        /// the class, such as TopRamUp and TopRamUpEnough or DischargeDoorLock and
        /// DischargeDoorLockEnough.
        /// </summary>
        private bool _FeedingDoorOpen = false;
        public bool FeedingDoorOpen
        {
            get
            {
                return _FeedingDoorOpen;
            }
            set
            {
                _FeedingDoorOpen = value;
                OnPropertyChanged("FeedingDoorOpen");
            }
        }

        private bool _FeedingDoorClose = false;
        public bool FeedingDoorClose
        {
            get
            {
                return _FeedingDoorClose;
            }
            set
            {
                _FeedingDoorClose = value;
                OnPropertyChanged("FeedingDoorClose");
            }
        }

        private bool _TopRamUp = false;
        public bool TopRamUp
        {
            get
            {
                return _TopRamUp;
            }
            set
            {
                _TopRamUp = value;
                OnPropertyChanged("TopRamUp");
            }
        }

        private bool _TopRamDown = false;
        public bool TopRamDown
        {
            get
            {
                return _TopRamDown;
            }
            set
            {
                _TopRamDown = value;
                OnPropertyChanged("TopRamDown");
            }
        }

        private bool _OpenDischargeDoor = false;
        public bool OpenDischargeDoor
        {
            get
            {
                return _OpenDischargeDoor;
            }
            set
            {
                _OpenDischargeDoor = value;
                OnPropertyChanged("OpenDischargeDoor");
            }
        }

        private bool _CloseDischargeDoor = false;
        public bool CloseDischargeDoor
        {
            get
            {
                return _CloseDischargeDoor;
            }
            set
            {
                _CloseDischargeDoor = value;
                OnPropertyChanged("CloseDischargeDoor");
            }
        }

        private bool _DischargeDoorLock = false;
        public bool DischargeDoorLock
        {
            get
            {
                return _DischargeDoorLock;
            }
            set
            {
                _DischargeDoorLock = value;
                OnPropertyChanged("DischargeDoorLock");
            }
        }

        private bool _DischargeDoorUnLock = false;
        public bool DischargeDoorUnLock
        {
            get
            {
                return _DischargeDoorUnLock;
            }
            set
            {
                _DischargeDoorUnLock = value;
                OnPropertyChanged("DischargeDoorUnLock");
            }
        }

        private bool _ReverseOrFallen = false;
        public bool ReverseOrFallen
        {
            get
            {
                return _ReverseOrFallen;
            }
            set
            {
                _ReverseOrFallen = value;
                OnPropertyChanged("ReverseOrFallen");
            }
        }

        private bool _ExistLatch = false;
        public bool ExistLatch
        {
            get
            {
                return _ExistLatch;
            }
            set
            {
                _ExistLatch = value;
                OnPropertyChanged("ExistLatch");
            }
        }
        #region 小料密炼机专用属性 

        ///小料投料口开到位
        private bool _HMixerFeedingDoorOpenEnough = false;
        /// <summary>
        /// The properties from here to the end of the class follow the same unconditional
        /// store-then-notify pattern as those above. The region only groups them: their values are
        /// not derived from, or linked to, earlier flags such as FeedingDoorOpenEnough or
        /// HostMotorRun.
        /// </summary>
        public bool HMixerFeedingDoorOpenEnough
        {
            get
            {
                return _HMixerFeedingDoorOpenEnough;
            }
            set
            {
                _HMixerFeedingDoorOpenEnough = value;
                OnPropertyChanged("HMixerFeedingDoorOpenEnough");
            }
        }

        /// 小料投料口关到位
        private bool _HMixerFeedingDoorCloseEnough = false;
        public bool HMixerFeedingDoorCloseEnough
        {
            get
            {
                return _HMixerFeedingDoorCloseEnough;
            }
            set
            {
                _HMixerFeedingDoorCloseEnough = value;
                OnPropertyChanged("HMixerFeedingDoorCloseEnough");
            }
        }
        /// 小排胶门打开到位
        private bool _HDischargeDoorOpenEnough = false;
        public bool HDischargeDoorOpenEnough
        {
            get
            {
                return _HDischargeDoorOpenEnough;
            }
            set
            {
                _HDischargeDoorOpenEnough = value;
                OnPropertyChanged("HDischargeDoorOpenEnough");
            }
        }

        ///小排胶门关闭到位
        private bool _HDischargeDoorCloseEnough = false;
        public bool HDischargeDoorCloseEnough
        {
            get
            {
                return _HDischargeDoorCloseEnough;
            }
            set
            {
                _HDischargeDoorCloseEnough = value;
                OnPropertyChanged("HDischargeDoorCloseEnough");
            }
        }
        /// 大排胶门打开到位
        private bool _LDischargeDoorOpenEnough = false;
        public bool LDischargeDoorOpenEnough
        {
            get
            {
                return _LDischargeDoorOpenEnough;
            }
            set
            {
                _LDischargeDoorOpenEnough = value;
                OnPropertyChanged("LDischargeDoorOpenEnough");
            }
        }
        /// 大排胶门关到位
        private bool _LDischargeDoorCloseEnough = false;
        public bool LDischargeDoorCloseEnough
        {
            get
            {
                return _LDischargeDoorCloseEnough;
            }
            set
            {
                _LDischargeDoorCloseEnough = value;
                OnPropertyChanged("LDischargeDoorCloseEnough");
            }
        }
        ///小大混合密炼机出料

        private bool _HighLowMixerDischarge = false;
        /// <summary>
        /// Like every flag here, this is only a stored value. Writing it starts nothing by itself;
        /// any effect comes from PropertyChanged listeners or from code that reads it afterwards.
        /// </summary>
        public bool HighLowMixerDischarge
        {
            get
            {
                return _HighLowMixerDischarge;
            }
            set
            {
                _HighLowMixerDischarge = value;
                OnPropertyChanged("HighLowMixerDischarge");
            }
        }
        /// 投料完成
        private bool _HandFeedingComplete = false;
        public bool HandFeedingComplete
        {
            get
            {
                return _HandFeedingComplete;
            }
            set
            {
                _HandFeedingComplete = value;
                OnPropertyChanged("HandFeedingComplete");
            }
        }

        ///混合密炼机
        /// 机器控制模式
        private bool _HighMixerControlMode = false;
        public bool HighMixerControlMode
        {
            get
            {
                return _HighMixerControlMode;
            }
            set
            {
                _HighMixerControlMode = value;
                OnPropertyChanged("HighMixerControlMode");
            }
        }
        ///密炼机电机正常运转
        private bool _HHostMotorRun = false;
        public bool HHostMotorRun
        {
            get
            {
                return _HHostMotorRun;
            }
            set
            {
                _HHostMotorRun = value;
                OnPropertyChanged("HHostMotorRun");
            }
        }

        /// 小密炼机电机运转
        private bool _LHostMotorRun = false;
        public bool LHostMotorRun
        {
            get
            {
                return _LHostMotorRun;
            }
            set
            {
                _LHostMotorRun = value;
                OnPropertyChanged("LHostMotorRun");
            }
        }
        /// 混合密炼机暂停
        private bool _HighMixerPause = false;
        public bool HighMixerPause
        {
            get
            {
                return _HighMixerPause;
            }
            set
            {
                _HighMixerPause = value;
                OnPropertyChanged("HighMixerPause");
            }
        }
        /// 小密炼机暂停
        private bool _LowMixerPause = false;
        public bool LowMixerPause
        {
            get
            {
                return _LowMixerPause;
            }
            set
            {
                _LowMixerPause = value;
                OnPropertyChanged("LowMixerPause");
            }
        }

        ///混合密炼机运行
        private bool _HighMixerRunning = false;
        /// <summary>
        /// HighMixerRunning, HighMixerPause and HHostMotorRun are independent fields, so any
        /// combination of them can be true at once if it was written that way.
        /// </summary>
        public bool HighMixerRunning
        {
            get
            {
                return _HighMixerRunning;
            }
            set
            {
                _HighMixerRunning = value;
                OnPropertyChanged("HighMixerRunning");
            }
        }
        /// 小密炼机运行
        private bool _LowMixerRunning = false;
        public bool LowMixerRunning
        {
            get
            {
                return _LowMixerRunning;
            }
            set
            {
                _LowMixerRunning = value;
                OnPropertyChanged("LowMixerRunning");
            }
        }

        ///混合密炼机高速
        private bool _HighMixerHighSpeed = false;
        /// <summary>
        /// This flag is not synchronised with the string HighLowSpeed below: writing one leaves the
        /// other unchanged, and each raises only its own notification.
        /// </summary>
        public bool HighMixerHighSpeed
        {
            get
            {
                return _HighMixerHighSpeed;
            }
            set
            {
                _HighMixerHighSpeed = value;
                OnPropertyChanged("HighMixerHighSpeed");
            }
        }

        //混合密炼机高速 低速
        private string _HighLowSpeed = "";
        /// <summary>
        /// HighLowSpeed is the only string property in the class. It starts as empty rather than
        /// null, so a bound text view shows blank until the first write. Any text, including null,
        /// is stored as given.
        /// </summary>
        public string HighLowSpeed
        {
            get
            {
                return _HighLowSpeed;
            }
            set
            {
                _HighLowSpeed = value;
                OnPropertyChanged("HighLowSpeed");
            }
        }
        #endregion


    }
}
