/*
 * Holds bucket state for display that bindings can observe. BucketRealValueNotify creates twelve
 * BucketRealTimeValueNotify objects in its constructor, numbered 1 to 12, and each carries feed
 * and valve flags plus PLC bucket and area numbers. FlagStateNotify wraps a single PLC flag. In
 * both notifying classes, each property backed by a private field raises PropertyChanged on every
 * assignment, even when the value does not change. Dispose resets flags through those setters, so
 * listeners see the reset.
 */
using System.ComponentModel;
namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// 料桶层级数据显示使用
    /// </summary>
    public class BucketRealValueNotify
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// 1号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_01 { get; set; }
        /// <summary>
        /// 2号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_02 { get; set; }
        /// <summary>
        /// 3号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_03 { get; set; }
        /// <summary>
        /// 4号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_04 { get; set; }
        /// <summary>
        /// 5号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_05 { get; set; }
        /// <summary>
        /// 6号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_06 { get; set; }
        /// <summary>
        /// 7号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_07 { get; set; }
        /// <summary>
        /// 8号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_08 { get; set; }
        /// <summary>
        /// 9号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_09 { get; set; }
        /// <summary>
        /// 10号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_10 { get; set; }
        /// <summary>
        /// 11号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_11 { get; set; }
        /// <summary>
        /// 12号料
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_12 { get; set; }
        /// <summary>
        /// Builds all twelve entries up front, so NO_01 to NO_12 are non-null after construction
        /// unless a caller replaces them; the number passed in becomes each entry's BucketNo.
        /// </summary>
        public BucketRealValueNotify()
        {
            BucketRealTimeValueNotify_NO_01 = new BucketRealTimeValueNotify(1);
            BucketRealTimeValueNotify_NO_02 = new BucketRealTimeValueNotify(2);
            BucketRealTimeValueNotify_NO_03 = new BucketRealTimeValueNotify(3);
            BucketRealTimeValueNotify_NO_04 = new BucketRealTimeValueNotify(4);
            BucketRealTimeValueNotify_NO_05 = new BucketRealTimeValueNotify(5);
            BucketRealTimeValueNotify_NO_06 = new BucketRealTimeValueNotify(6);
            BucketRealTimeValueNotify_NO_07 = new BucketRealTimeValueNotify(7);
            BucketRealTimeValueNotify_NO_08 = new BucketRealTimeValueNotify(8);
            BucketRealTimeValueNotify_NO_09 = new BucketRealTimeValueNotify(9);
            BucketRealTimeValueNotify_NO_10 = new BucketRealTimeValueNotify(10);
            BucketRealTimeValueNotify_NO_11 = new BucketRealTimeValueNotify(11);
            BucketRealTimeValueNotify_NO_12 = new BucketRealTimeValueNotify(12);
        }
    }
    /// <summary>
    /// 每个料桶的实时数据
    /// </summary>
    public class BucketRealTimeValueNotify : INotifyPropertyChanged, System.IDisposable
    {
        /// <summary>
        /// A new bucket starts with every flag false, PLC bucket 0 and area 0 until something sets
        /// them.
        /// </summary>
        private bool _HighSpeed = false;
        private bool _LowSpeed = false;
        private bool _Vibration = false;
        private bool _AbsorbingMaterialValve = false;
        private bool _AbsorbingMaterialValveSetting_01 = false;
        private bool _AbsorbingMaterialValveSetting_02 = false;
        private bool _AbsorbingMaterialValveSetting_03 = false;
        private int _PLCBucketNo = 0;
        private int _AreaNo = 0;

        /// <summary>
        /// Only BucketNo is set here, and nothing else in the class changes it; it has no change
        /// notification and Dispose leaves it alone.
        /// </summary>
        public BucketRealTimeValueNotify(int BucketNo)
        {
            this.BucketNo = BucketNo;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// 料桶编号，映射为画面料桶编号
        /// </summary>
        public int BucketNo { get; set; }
        /// <summary>
        /// 高速加料
        /// </summary>
        public bool HighSpeed
        {
            get { return _HighSpeed; }
            // The comparison only guards the store; the notification below runs on every set, so
            // writing the same value twice raises two PropertyChanged events. The other setters in
            // this class and in FlagStateNotify follow the same pattern.
            set
            {
                if (_HighSpeed != value)
                {
                    _HighSpeed = value;
                }
                OnPropertyChanged("HighSpeed");
            }
        }
        /// <summary>
        /// 低速加料
        /// </summary>
        public bool LowSpeed
        {
            get { return _LowSpeed; }
            set
            {
                if (_LowSpeed != value)
                {
                    _LowSpeed = value;
                }
                OnPropertyChanged("LowSpeed");
            }
        }
        /// <summary>
        /// 振动供料
        /// </summary>
        public bool Vibration
        {
            get { return _Vibration; }
            set
            {
                if (_Vibration != value)
                {
                    _Vibration = value;
                }
                OnPropertyChanged("Vibration");
            }
        }
        /// <summary>
        /// 料桶出料阀
        /// </summary>
        public bool AbsorbingMaterialValve
        {
            get { return _AbsorbingMaterialValve; }
            set
            {
                if (_AbsorbingMaterialValve != value)
                {
                    _AbsorbingMaterialValve = value;
                }
                OnPropertyChanged("AbsorbingMaterialValve");
            }
        }
        /// <summary>
        /// 投料3阀
        /// </summary>
        public bool AbsorbingMaterialValveSetting_01
        {
            get { return _AbsorbingMaterialValveSetting_01; }
            // Same store-then-always-notify pattern as the feed flags; these three valve settings
            // are not touched by Dispose.
            set
            {
                if (_AbsorbingMaterialValveSetting_01 != value)
                {
                    _AbsorbingMaterialValveSetting_01 = value;
                }
                OnPropertyChanged("AbsorbingMaterialValveSetting_01");
            }
        }
        /// <summary>
        /// 投料2阀
        /// </summary>
        public bool AbsorbingMaterialValveSetting_02
        {
            get { return _AbsorbingMaterialValveSetting_02; }
            set
            {
                if (_AbsorbingMaterialValveSetting_02 != value)
                {
                    _AbsorbingMaterialValveSetting_02 = value;
                }
                OnPropertyChanged("AbsorbingMaterialValveSetting_02");
            }
        }
        /// <summary>
        /// 投料1阀
        /// </summary>
        public bool AbsorbingMaterialValveSetting_03
        {
            get { return _AbsorbingMaterialValveSetting_03; }
            set
            {
                if (_AbsorbingMaterialValveSetting_03 != value)
                {
                    _AbsorbingMaterialValveSetting_03 = value;
                }
                OnPropertyChanged("AbsorbingMaterialValveSetting_03");
            }
        }
        /// <summary>
        /// PLC料桶编号，PLC为各区1~25
        /// </summary>
        public int PLCBucketNo
        {
            get { return _PLCBucketNo; }
            // No range check is made: any int is stored and announced, including 0, which is also
            // the starting value.
            set
            {
                if (_PLCBucketNo != value)
                {
                    _PLCBucketNo = value;
                }
                OnPropertyChanged("PLCBucketNo");
            }
        }

        /// <summary>
        /// PLC料桶所属区编号, --1区:0，2区:1，3区:2
        /// </summary>
        public int AreaNo
        {
            get { return _AreaNo; }
            // Stored as given, with no check against the three areas listed above; 0 is both the
            // starting value and a valid area, so 0 alone does not show whether an area was ever
            // assigned.
            set
            {
                if (_AreaNo != value)
                {
                    _AreaNo = value;
                }
                OnPropertyChanged("AreaNo");
            }
        }
        /// <summary>
        /// 重置料桶为未连接状态
        /// </summary>
        public void Dispose()
        {
            // Resets only the four feed and discharge flags, each through its setter so one
            // PropertyChanged fires per flag. The three valve settings, PLCBucketNo, AreaNo and
            // BucketNo keep their values, and the object stays usable afterwards.
            this.HighSpeed = false;
            this.LowSpeed = false;
            this.Vibration = false;
            this.AbsorbingMaterialValve = false;
        }
    }
    /// <summary>
    /// 此类特定用于PLC标志位
    /// </summary>
    public class FlagStateNotify : INotifyPropertyChanged, System.IDisposable
    {
        /// <summary>
        /// Starts false, so a new flag reads as off until the first assignment.
        /// </summary>
        private bool _Value = false;
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public bool Value
        {
            get { return _Value; }
            // Notifies on every assignment, not only on a change, so a repeated write still
            // reaches every listener.
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                }
                OnPropertyChanged("Value");
            }
        }
        public void Dispose()
        {
            // Goes through the property, so PropertyChanged for Value fires even if the flag was
            // already false; the instance can still be used afterwards.
            this.Value = false;
        }
    }
}
