/*
 * Models material buckets and related signals. TanksNotify owns twenty TankNotify objects, twelve
 * with channel type 1 and eight with type 3, and relays their bucket-lock callbacks. TankNotify
 * holds one bucket's values, ValveNotify holds twelve valve flags, and MaterialStockNotify holds
 * three bucket/stock text pairs. When a bucket's BucketLock changes to false, it calls
 * bucketCoverClosed with its channel type and number, and TanksNotify forwards this as
 * BucketCoverClosed with a null third argument. Every setter here raises PropertyChanged even when
 * the value is unchanged.
 */
using System;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// Aggregates the twenty buckets. It does not implement IDisposable, so nothing in it disposes
    /// its children.
    /// </summary>
    public class TanksNotify : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                                     new System.ComponentModel.PropertyChangedEventArgs(
                                     propertyName));
        }


        /// <summary>
        /// Delegate type for the relayed event. Its parameters are the channel type (1 or 3 for the
        /// buckets built in the constructor), the bucket number, and an object that the relay in
        /// this class always passes as null.
        /// </summary>
        public delegate void BucketCoverClosedEventArgs(int ChannelType, int BucketNO, object obj);
        /// <summary>
        /// Raised once per transition of a child bucket's lock to false. Handlers identify the
        /// bucket from the two numbers; for example, (3, 5) comes from TankNotify_N3_05.
        /// </summary>
        public event BucketCoverClosedEventArgs BucketCoverClosed;

        /// <summary>
        /// N1-1
        /// </summary>
        public TankNotify TankNotify_N1_01 { get; set; }
        /// <summary>
        /// N1-2
        /// </summary>
        public TankNotify TankNotify_N1_02 { get; set; }
        /// <summary>
        /// N1-3
        /// </summary>
        public TankNotify TankNotify_N1_03 { get; set; }
        /// <summary>
        /// N1-4
        /// </summary>
        public TankNotify TankNotify_N1_04 { get; set; }
        /// <summary>
        /// N1-5
        /// </summary>
        public TankNotify TankNotify_N1_05 { get; set; }
        /// <summary>
        /// N1-6
        /// </summary>
        public TankNotify TankNotify_N1_06 { get; set; }
        /// <summary>
        /// N1-7
        /// </summary>
        public TankNotify TankNotify_N1_07 { get; set; }
        /// <summary>
        /// N1-8
        /// </summary>
        public TankNotify TankNotify_N1_08 { get; set; }
        /// <summary>
        /// N1-9
        /// </summary>
        public TankNotify TankNotify_N1_09 { get; set; }
        /// <summary>
        /// N1-10
        /// </summary>
        public TankNotify TankNotify_N1_10 { get; set; }
        /// <summary>
        /// N1-11
        /// </summary>
        public TankNotify TankNotify_N1_11 { get; set; }
        /// <summary>
        /// N1-12
        /// </summary>
        public TankNotify TankNotify_N1_12 { get; set; }
        /// <summary>
        /// N3-1
        /// </summary>
        public TankNotify TankNotify_N3_01 { get; set; }
        /// <summary>
        /// N3-2
        /// </summary>
        public TankNotify TankNotify_N3_02 { get; set; }
        /// <summary>
        /// N3-3
        /// </summary>
        public TankNotify TankNotify_N3_03 { get; set; }
        /// <summary>
        /// N3-4
        /// </summary>
        public TankNotify TankNotify_N3_04 { get; set; }
        /// <summary>
        /// N3-5
        /// </summary>
        public TankNotify TankNotify_N3_05 { get; set; }
        /// <summary>
        /// N3-6
        /// </summary>
        public TankNotify TankNotify_N3_06 { get; set; }
        /// <summary>
        /// N3-7
        /// </summary>
        public TankNotify TankNotify_N3_07 { get; set; }
        /// <summary>
        /// N3-8
        /// </summary>
        public TankNotify TankNotify_N3_08 { get; set; }


        private bool _FoolProofingOpen = false;

        /// <summary>
        /// Builds the twenty buckets with fixed channel types and numbers, then subscribes the
        /// relay to each. The bucket properties have public setters. A TankNotify assigned later is
        /// not subscribed, so its lock callbacks never reach BucketCoverClosed, while the replaced
        /// instance stays subscribed.
        /// </summary>
        public TanksNotify()
        {
            TankNotify_N1_01 = new TankNotify(1, 1);
            TankNotify_N1_02 = new TankNotify(1, 2);
            TankNotify_N1_03 = new TankNotify(1, 3);
            TankNotify_N1_04 = new TankNotify(1, 4);
            TankNotify_N1_05 = new TankNotify(1, 5);
            TankNotify_N1_06 = new TankNotify(1, 6);
            TankNotify_N1_07 = new TankNotify(1, 7);
            TankNotify_N1_08 = new TankNotify(1, 8);
            TankNotify_N1_09 = new TankNotify(1, 9);
            TankNotify_N1_10 = new TankNotify(1, 10);
            TankNotify_N1_11 = new TankNotify(1, 11);
            TankNotify_N1_12 = new TankNotify(1, 12);
            TankNotify_N3_01 = new TankNotify(3, 1);
            TankNotify_N3_02 = new TankNotify(3, 2);
            TankNotify_N3_03 = new TankNotify(3, 3);
            TankNotify_N3_04 = new TankNotify(3, 4);
            TankNotify_N3_05 = new TankNotify(3, 5);
            TankNotify_N3_06 = new TankNotify(3, 6);
            TankNotify_N3_07 = new TankNotify(3, 7);
            TankNotify_N3_08 = new TankNotify(3, 8);


            // Each subscription follows the creation of its bucket. All twenty share one private
            // handler, and only the arguments it receives tell the buckets apart.
            TankNotify_N1_01.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_02.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_03.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_04.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_05.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_06.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_07.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_08.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_09.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_10.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_11.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N1_12.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_01.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_02.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_03.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_04.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_05.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_06.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_07.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
            TankNotify_N3_08.bucketCoverClosed += new TankNotify.BucketCoverClosed(bucketCoverClosed);
        }

        /// <summary>
        /// 料桶锁开，物料上料完成
        /// </summary>
        private void bucketCoverClosed(int ChannelType, int BucketNo)
        {
            // The catch only rethrows, keeping the original stack. An exception from a
            // BucketCoverClosed handler therefore propagates back through TankNotify.BucketLock's
            // setter, after its field has changed and before it raises PropertyChanged.
            try
            {
                // With no subscriber, the lock change is dropped here without any notice.
                if (BucketCoverClosed != null)
                    BucketCoverClosed(ChannelType, BucketNo, null);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 检修门是否开启
        /// </summary>
        public bool FoolProofingOpen
        {
            get { return _FoolProofingOpen; }
            set
            {
                // The guard only decides whether the field is written. PropertyChanged for
                // FoolProofingOpen is raised on every set, including a repeated false.
                if (_FoolProofingOpen != value)
                {
                    _FoolProofingOpen = value;
                }

                OnPropertyChanged("FoolProofingOpen");
            }
        }
    }

    /// <summary>
    /// Represents one bucket. ChannelType and BucketNo are set at construction and identify the
    /// bucket in bucketCoverClosed calls; they stay writable and are not announced through
    /// PropertyChanged.
    /// </summary>
    public class TankNotify : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Uses the nested delegate type declared at the end of this class; TanksNotify subscribes
        /// here.
        /// </summary>
        public event BucketCoverClosed bucketCoverClosed;

        public TankNotify(int ChannelType, int BucketNo)
        {
            // No range check is made, so any channel type or bucket number is accepted, including
            // 0 or a number already used by another bucket.
            this.ChannelType = ChannelType;
            this.BucketNo = BucketNo;
        }

        /// <summary>
        /// 料桶通道类型 1=N1 3=N3
        /// </summary>
        public int ChannelType { get; set; }

        /// <summary>
        /// 料桶编号
        /// </summary>
        public int BucketNo { get; set; }

        private string _MaterialNo = "";
        /// <summary>
        /// 料桶对应的物料名称
        /// </summary>
        public string MaterialNo
        {
            get { return _MaterialNo; }
            set
            {
                // Assigning null stores null, and the getter then returns null rather than the
                // initial empty string.
                if (_MaterialNo != value)
                {
                    _MaterialNo = value;
                }

                OnPropertyChanged("MaterialNo");
            }
        }

        private bool _BucketLock = false;
        /// <summary>
        /// 料桶锁开关状态
        /// </summary>
        public bool BucketLock
        {
            get { return _BucketLock; }
            set
            {
                // The callback fires only on a real change to false. For example, true to false
                // calls bucketCoverClosed(ChannelType, BucketNo) once, while false to false or any
                // change to true does not. Because the field starts false, a bucket must first be
                // set true before it can produce the callback.
                if (_BucketLock != value)
                {
                    _BucketLock = value;
                    if (value == false)
                    {
                        //料桶锁开
                        if (bucketCoverClosed != null)
                        {
                            // The callback runs before PropertyChanged below. Its handlers
                            // therefore see BucketLock already reading false before
                            // PropertyChanged subscribers hear of the change.
                            bucketCoverClosed(this.ChannelType, this.BucketNo);
                        }
                    }
                }

                // Raised for every assignment, including unchanged ones, unlike the callback
                // above.
                OnPropertyChanged("BucketLock");
            }
        }

        private string _BucketStock = "";
        /// <summary>
        /// 料桶重量
        /// </summary>
        public string BucketStock
        {
            get { return _BucketStock; }
            set
            {
                // The weight is held as text with no parsing or validation, so any string,
                // including null, is stored and announced.
                if (_BucketStock != value)
                {
                    _BucketStock = value;
                }

                OnPropertyChanged("BucketStock");
            }
        }

        private bool _LowLevel = false;
        /// <summary>
        /// 低料信号
        /// </summary>
        public bool LowLevel
        {
            get { return _LowLevel; }
            set
            {
                if (_LowLevel != value)
                {
                    _LowLevel = value;
                }

                OnPropertyChanged("LowLevel");
            }
        }

        private string _ChannelNo = "";
        /// <summary>
        /// 料桶光电传感器低高传感器状态
        /// </summary>
        public string ChannelNo
        {
            get { return _ChannelNo; }
            set
            {
                if (_ChannelNo != value)
                {
                    _ChannelNo = value;
                }

                OnPropertyChanged("ChannelNo");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                                     new System.ComponentModel.PropertyChangedEventArgs(
                                     propertyName));
        }


        /// <summary>
        /// Resets the descriptive values through their setters, so PropertyChanged is raised for
        /// MaterialNo, LowLevel, BucketStock and ChannelNo. BucketNo has no notification and
        /// silently becomes 0. ChannelType and BucketLock are left alone, so Dispose never triggers
        /// the bucketCoverClosed callback, and subscribers remain attached.
        /// </summary>
        public void Dispose()
        {
            BucketNo = 0;
            MaterialNo = "";
            LowLevel = false;
            BucketStock = "";
            ChannelNo = "";
        }

        /// <summary>
        /// The name matches TanksNotify's public event, which is why that class refers to this
        /// delegate as TankNotify.BucketCoverClosed.
        /// </summary>
        public delegate void BucketCoverClosed(int ChannelType, int BucketNo);
    }

    /// <summary>
    /// 阀组信号类
    /// </summary>
    public class ValveNotify : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// ValveNotify holds twelve independent flags, Valve_01 to Valve_12. Each setter stores the
        /// value and notifies on every assignment, with no change check and no link to the
        /// TankNotify buckets in this file.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                                     new System.ComponentModel.PropertyChangedEventArgs(
                                     propertyName));
        }
        private bool _Valve_01 = false;
        /// <summary>
        /// N1-1通道
        /// </summary>
        public bool Valve_01
        {
            get
            {
                return _Valve_01;

            }
            set
            {
                // Writing the same state twice produces two events.
                _Valve_01 = value;
                this.OnPropertyChanged("Valve_01");
            }
        }

        private bool _Valve_02 = false;
        /// <summary>
        /// N1-2通道
        /// </summary>
        public bool Valve_02
        {
            get
            {
                return _Valve_02;

            }
            set
            {
                _Valve_02 = value;
                this.OnPropertyChanged("Valve_02");
            }
        }

        private bool _Valve_03 = false;
        /// <summary>
        /// N1-3通道
        /// </summary>
        public bool Valve_03
        {
            get
            {
                return _Valve_03;

            }
            set
            {
                _Valve_03 = value;
                this.OnPropertyChanged("Valve_03");
            }
        }

        private bool _Valve_04 = false;
        /// <summary>
        /// N1-4通道
        /// </summary>
        public bool Valve_04
        {
            get
            {
                return _Valve_04;

            }
            set
            {
                _Valve_04 = value;
                this.OnPropertyChanged("Valve_04");
            }
        }

        private bool _Valve_05 = false;
        /// <summary>
        /// N1-5通道
        /// </summary>
        public bool Valve_05
        {
            get
            {
                return _Valve_05;

            }
            set
            {
                _Valve_05 = value;
                this.OnPropertyChanged("Valve_05");
            }
        }

        private bool _Valve_06 = false;
        /// <summary>
        /// N1-6通道
        /// </summary>
        public bool Valve_06
        {
            get
            {
                return _Valve_06;

            }
            set
            {
                _Valve_06 = value;
                this.OnPropertyChanged("Valve_06");
            }
        }

        private bool _Valve_07 = false;
        /// <summary>
        /// N1-7通道
        /// </summary>
        public bool Valve_07
        {
            get
            {
                return _Valve_07;

            }
            set
            {
                _Valve_07 = value;
                this.OnPropertyChanged("Valve_07");
            }
        }

        private bool _Valve_08 = false;
        /// <summary>
        /// N1-8通道
        /// </summary>
        public bool Valve_08
        {
            get
            {
                return _Valve_08;

            }
            set
            {
                _Valve_08 = value;
                this.OnPropertyChanged("Valve_08");
            }
        }

        private bool _Valve_09 = false;
        /// <summary>
        /// N1-9通道
        /// </summary>
        public bool Valve_09
        {
            get
            {
                return _Valve_09;

            }
            set
            {
                _Valve_09 = value;
                this.OnPropertyChanged("Valve_09");
            }
        }

        private bool _Valve_10 = false;
        /// <summary>
        /// N1-10通道
        /// </summary>
        public bool Valve_10
        {
            get
            {
                return _Valve_10;

            }
            set
            {
                _Valve_10 = value;
                this.OnPropertyChanged("Valve_10");
            }
        }

        private bool _Valve_11 = false;
        /// <summary>
        /// N1-11通道
        /// </summary>
        public bool Valve_11
        {
            get
            {
                return _Valve_11;

            }
            set
            {
                _Valve_11 = value;
                this.OnPropertyChanged("Valve_11");
            }
        }

        private bool _Valve_12 = false;
        /// <summary>
        /// N1-12通道
        /// </summary>
        public bool Valve_12
        {
            get
            {
                return _Valve_12;

            }
            set
            {
                _Valve_12 = value;
                this.OnPropertyChanged("Valve_12");
            }
        }

        /// <summary>
        /// Empty: valve states are not reset and handlers stay attached, unlike TankNotify.Dispose.
        /// </summary>
        public void Dispose()
        {

        }
    }

    /// <summary>
    /// 每桶材料库存
    /// </summary>
    public class MaterialStockNotify : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// MaterialStockNotify has three slots, each holding a bucket number and a stock text. The
        /// fields start null, not empty, so a fresh instance returns null from all six getters
        /// until each is assigned.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,
                                     new System.ComponentModel.PropertyChangedEventArgs(
                                     propertyName));
        }
        private string _BucketNo1;
        public string BucketNo1
        {
            get
            {
                return _BucketNo1;

            }
            set
            {
                _BucketNo1 = value;
                this.OnPropertyChanged("BucketNo1");
            }
        }
        private string _MaterialStock1;
        public string MaterialStock1
        {
            get
            {
                return _MaterialStock1;

            }
            set
            {
                _MaterialStock1 = value;
                this.OnPropertyChanged("MaterialStock1");
            }
        }

        private string _BucketNo2;
        public string BucketNo2
        {
            get
            {
                return _BucketNo2;

            }
            set
            {
                _BucketNo2 = value;
                this.OnPropertyChanged("BucketNo2");
            }
        }

        private string _MaterialStock2;
        public string MaterialStock2
        {
            get
            {
                return _MaterialStock2;

            }
            set
            {
                _MaterialStock2 = value;
                this.OnPropertyChanged("MaterialStock2");
            }
        }

        private string _BucketNo3;
        public string BucketNo3
        {
            get
            {
                return _BucketNo3;

            }
            set
            {
                _BucketNo3 = value;
                this.OnPropertyChanged("BucketNo3");
            }
        }

        private string _MaterialStock3;
        public string MaterialStock3
        {
            get
            {
                return _MaterialStock3;

            }
            set
            {
                _MaterialStock3 = value;
                this.OnPropertyChanged("MaterialStock3");
            }
        }

        /// <summary>
        /// Sets all six strings to empty through their setters, raising six PropertyChanged events
        /// in this order, bucket numbers first. Subscribers stay attached and the object remains
        /// usable.
        /// </summary>
        public void Dispose()
        {
            BucketNo1 = "";
            BucketNo2 = "";
            BucketNo3 = "";
            MaterialStock1 = "";
            MaterialStock2 = "";
            MaterialStock3 = "";
        }
    }
}
