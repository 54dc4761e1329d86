/*
 * Bindable view-model for feeder settings. It holds twelve per-bucket child objects, numbered
 * fields for three feeders, and three star-sized layout lengths. Every setter stores the value and
 * then raises PropertyChanged with the literal property name, which is how WPF bindings learn of
 * the change. The bucket children are BucketSettingNotify instances with their own PropertyChanged
 * event, so a change inside a bucket notifies through the child and not through this object. Both
 * classes here implement IDisposable, but their Dispose methods are empty.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using System;
using System.ComponentModel;
using System.Windows;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class FeederSettingNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// PropertyChanged事件，上层关联
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check avoids an exception when nothing is bound. The name passed in must match
        /// the property name exactly, or bindings on that property will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// These bucket slots are plain auto-properties that raise no notification. If code
        /// replaces a whole slot after the UI has bound to it, the UI keeps showing the old
        /// instance until it rebinds.
        /// </summary>
        public BucketSettingNotify BucketSettingNotify_01 { get; set; }
        public BucketSettingNotify BucketSettingNotify_02 { get; set; }
        public BucketSettingNotify BucketSettingNotify_03 { get; set; }
        public BucketSettingNotify BucketSettingNotify_04 { get; set; }
        public BucketSettingNotify BucketSettingNotify_05 { get; set; }
        public BucketSettingNotify BucketSettingNotify_06 { get; set; }
        public BucketSettingNotify BucketSettingNotify_07 { get; set; }
        public BucketSettingNotify BucketSettingNotify_08 { get; set; }

        public BucketSettingNotify BucketSettingNotify_09 { get; set; }
        public BucketSettingNotify BucketSettingNotify_10 { get; set; }
        public BucketSettingNotify BucketSettingNotify_11 { get; set; }
        public BucketSettingNotify BucketSettingNotify_12 { get; set; }
        /// <summary>
        /// Gives each bucket slot a fresh instance, so bindings and callers start with default
        /// bucket values instead of null.
        /// </summary>
        public FeederSettingNotify()
        {
            this.BucketSettingNotify_01 = new BucketSettingNotify();
            this.BucketSettingNotify_02 = new BucketSettingNotify();
            this.BucketSettingNotify_03 = new BucketSettingNotify();
            this.BucketSettingNotify_04 = new BucketSettingNotify();
            this.BucketSettingNotify_05 = new BucketSettingNotify();
            this.BucketSettingNotify_05 = new BucketSettingNotify();
            this.BucketSettingNotify_06 = new BucketSettingNotify();
            this.BucketSettingNotify_07 = new BucketSettingNotify();
            this.BucketSettingNotify_08 = new BucketSettingNotify();

            this.BucketSettingNotify_09 = new BucketSettingNotify();
            this.BucketSettingNotify_10 = new BucketSettingNotify();
            this.BucketSettingNotify_11 = new BucketSettingNotify();
            this.BucketSettingNotify_12 = new BucketSettingNotify();
        }
        #region 属性字段
        /// <summary>
        /// The FillNo defaults follow the suffix: FillNo_1 starts at 1, FillNo_2 at 2 and FillNo_3
        /// at 3. Nothing keeps them in step after a set.
        /// </summary>
        private int _FillNo_1 = 1;
        /// <summary>
        /// 计量Tank编号 1
        /// </summary>
        public int FillNo_1
        {
            get { return _FillNo_1; }
            set { _FillNo_1 = value; OnPropertyChanged("FillNo_1"); }
        }

        /// <summary>
        /// The feeder-level BucketSetting flags start true, while BucketSettingNotify.BucketSetting
        /// starts false. Code that compares the two sees different defaults until one of them is
        /// set.
        /// </summary>
        private bool _BucketSetting_1 = true;
        /// <summary>
        /// 是否调斗 1
        /// </summary>
        public bool BucketSetting_1
        {
            get { return _BucketSetting_1; }
            set { _BucketSetting_1 = value; OnPropertyChanged("BucketSetting_1"); }
        }

        /// <summary>
        /// ClientHandle values start at 0, and the setter accepts any int without checks.
        /// </summary>
        private int _ClientHandle_1 = 0;
        /// <summary>
        /// 通讯句柄 1
        /// </summary>
        public int ClientHandle_1
        {
            get { return _ClientHandle_1; }
            set { _ClientHandle_1 = value; OnPropertyChanged("ClientHandle_1"); }
        }

        /// <summary>
        /// SuctionState is an int rather than a flag and starts at 0. This code gives no meaning to
        /// any other value.
        /// </summary>
        private int _SuctionState_1 = 0;
        /// <summary>
        /// 吸料状态 1
        /// </summary>
        public int SuctionState_1
        {
            get { return _SuctionState_1; }
            set { _SuctionState_1 = value; OnPropertyChanged("SuctionState_1"); }
        }

        /// <summary>
        /// Pause flags start false for all three feeders.
        /// </summary>
        private bool _Pause_1 = false;
        public bool Pause_1
        {
            get { return _Pause_1; }
            set { _Pause_1 = value; OnPropertyChanged("Pause_1"); }
        }

        private int _FillNo_2 = 2;
        /// <summary>
        /// 计量Tank编号  2
        /// </summary>
        public int FillNo_2
        {
            get { return _FillNo_2; }
            set { _FillNo_2 = value; OnPropertyChanged("FillNo_2"); }
        }

        private bool _BucketSetting_2 = true;
        /// <summary>
        /// 是否调斗  2
        /// </summary>
        public bool BucketSetting_2
        {
            get { return _BucketSetting_2; }
            set { _BucketSetting_2 = value; OnPropertyChanged("BucketSetting_2"); }
        }

        private int _ClientHandle_2 = 0;
        /// <summary>
        /// 通讯句柄 2
        /// </summary>
        public int ClientHandle_2
        {
            get { return _ClientHandle_2; }
            set { _ClientHandle_2 = value; OnPropertyChanged("ClientHandle_2"); }
        }

        private int _SuctionState_2 = 0;
        /// <summary>
        /// 吸料状态 2
        /// </summary>
        public int SuctionState_2
        {
            get { return _SuctionState_2; }
            set { _SuctionState_2 = value; OnPropertyChanged("SuctionState_2"); }
        }

        private bool _Pause_2 = false;
        public bool Pause_2
        {
            get { return _Pause_2; }
            set { _Pause_2 = value; OnPropertyChanged("Pause_2"); }
        }

        private int _FillNo_3 = 3;
        /// <summary>
        /// 计量Tank编号 3
        /// </summary>
        public int FillNo_3
        {
            get { return _FillNo_3; }
            set { _FillNo_3 = value; OnPropertyChanged("FillNo_3"); }
        }

        private bool _BucketSetting_3 = true;
        /// <summary>
        /// 是否调斗 3
        /// </summary>
        public bool BucketSetting_3
        {
            get { return _BucketSetting_3; }
            set { _BucketSetting_3 = value; OnPropertyChanged("BucketSetting_3"); }
        }

        private int _ClientHandle_3 = 0;
        /// <summary>
        /// 通讯句柄  3
        /// </summary>
        public int ClientHandle_3
        {
            get { return _ClientHandle_3; }
            set { _ClientHandle_3 = value; OnPropertyChanged("ClientHandle_3"); }
        }

        private int _SuctionState_3 = 0;
        /// <summary>
        /// 吸料状态 3
        /// </summary>
        public int SuctionState_3
        {
            get { return _SuctionState_3; }
            set { _SuctionState_3 = value; OnPropertyChanged("SuctionState_3"); }
        }

        private bool _Pause_3 = false;
        public bool Pause_3
        {
            get { return _Pause_3; }
            set { _Pause_3 = value; OnPropertyChanged("Pause_3"); }
        }
        #endregion


        #region 页面自适应
        /// <summary>
        /// Each of the three lengths starts at 1*, so if they share one Grid they split the space
        /// evenly. For example, setting Length01 to 2* gives it 2/(2+1+1) = half the space and the
        /// other two a quarter each. The setter raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        private GridLength _Length01 = new GridLength(1, GridUnitType.Star);
        public GridLength Length01
        {
            get
            {
                return _Length01;
            }
            set
            {
                if (_Length01 != value)
                {
                    _Length01 = value;
                }
                OnPropertyChanged("Length01");
            }
        }

        private GridLength _Length02 = new GridLength(1, GridUnitType.Star);
        public GridLength Length02
        {
            get
            {
                return _Length02;
            }
            set
            {
                if (_Length02 != value)
                {
                    _Length02 = value;
                }
                OnPropertyChanged("Length02");
            }
        }

        private GridLength _Length03 = new GridLength(1, GridUnitType.Star);
        public GridLength Length03
        {
            get
            {
                return _Length03;
            }
            set
            {
                if (_Length03 != value)
                {
                    _Length03 = value;
                }
                OnPropertyChanged("Length03");
            }
        }
        #endregion

        /// <summary>
        /// Does nothing, so disposing this object releases nothing and leaves its child buckets
        /// untouched.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 每个大斗的独立属性
    /// </summary>
    public class BucketSettingNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// PropertyChanged事件，上层关联
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each bucket raises its own PropertyChanged. A binding to
        /// BucketSettingNotify_03.MaterialNo therefore listens on that child, not on
        /// FeederSettingNotify.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region 属性字段
        /// <summary>
        /// The string properties TankNo and MaterialNo start as empty strings rather than null.
        /// Their setters accept null without a check.
        /// </summary>
        private string _TankNo = "";
        /// <summary>
        /// 物料仓编号
        /// </summary>
        public string TankNo
        {
            get { return _TankNo; }
            set { _TankNo = value; ; OnPropertyChanged("TankNo"); }
        }

        private int _BucketNo = 0;
        /// <summary>
        /// 大斗编号
        /// </summary>
        public int BucketNo
        {
            get { return _BucketNo; }
            set { _BucketNo = value; OnPropertyChanged("BucketNo"); }
        }

        /// <summary>
        /// Starts false. This differs from the feeder-level BucketSetting_1 to BucketSetting_3,
        /// which start true.
        /// </summary>
        private bool _BucketSetting = false;
        /// <summary>
        /// 是否调斗
        /// </summary>
        public bool BucketSetting
        {
            get { return _BucketSetting; }
            set { _BucketSetting = value; OnPropertyChanged("BucketSetting"); }
        }

        private int _ClientHandle = 0;
        /// <summary>
        /// 通讯句柄
        /// </summary>
        public int ClientHandle
        {
            get { return _ClientHandle; }
            set { _ClientHandle = value; OnPropertyChanged("ClientHandle"); }
        }

        /// <summary>
        /// The only bucket flag that starts true. It has to be cleared explicitly to hide the
        /// prompt.
        /// </summary>
        private bool _ShowBucket = true;
        /// <summary>
        /// 是否显示投入提示
        /// </summary>
        public bool ShowBucket
        {
            get { return _ShowBucket; }
            set { _ShowBucket = value; OnPropertyChanged("ShowBucket"); }
        }

        private string _MaterialNo = "";
        /// <summary>
        /// 物料号
        /// </summary>
        public string MaterialNo
        {
            get { return _MaterialNo; }
            set { _MaterialNo = value; OnPropertyChanged("MaterialNo"); }
        }

        /// <summary>
        /// PLCBucketNo and AreaNo both start at 0. The setters do not enforce any uniqueness or
        /// range.
        /// </summary>
        private int _PLCBucketNo = 0;
        /// <summary>
        /// PLC下发大斗编号(唯一)
        /// </summary>
        public int PLCBucketNo
        {
            get { return _PLCBucketNo; }
            set { _PLCBucketNo = value; OnPropertyChanged("PLCBucketNo"); }
        }

        private int _AreaNo = 0;
        /// <summary>
        /// 大斗区域编号(对应PLCP1114相应数值)
        /// </summary>
        public int AreaNo
        {
            get { return _AreaNo; }
            set { _AreaNo = value; OnPropertyChanged("AreaNo"); }
        }

        /// <summary>
        /// HighLevel and LowLevel are stored independently, so nothing stops both from being true,
        /// or both false, at the same time.
        /// </summary>
        private bool _HighLevel = false;
        /// <summary>
        /// 料位器高料位
        /// </summary>
        public bool HighLevel
        {
            get { return _HighLevel; }
            set { _HighLevel = value; OnPropertyChanged("HighLevel"); }
        }

        private bool _LowLevel = false;
        /// <summary>
        /// 料位器低料位
        /// </summary>
        public bool LowLevel
        {
            get { return _LowLevel; }
            set { _LowLevel = value; OnPropertyChanged("LowLevel"); }
        }
        private bool _BucketDraw = false;
        /// <summary>
        /// 任意图表颜色
        /// </summary>
        public bool BucketDraw
        {
            get { return _BucketDraw; }
            set { _BucketDraw = value; OnPropertyChanged("BucketDraw"); }
        }
        #endregion
        /// <summary>
        /// Does nothing; a bucket holds nothing for Dispose to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
