/*
 * Bindable display state for twelve tanks, built as a fixed set of TankNotify objects inside
 * ArrTankNotify. The constructor numbers the tanks 1 to 12 through IndexNo. It aligns tanks 6 and
 * 12 to the left and leaves the rest at the default Center. Each TankNotify raises PropertyChanged
 * on every set, which lets the UI track its message, tank number, the two running flags,
 * visibility and alignment. Tanks start Collapsed, so none shows until something sets ShowTank.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.ComponentModel;
using System.Windows;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class ArrTankNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged事件，上层关联
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Plain auto-properties without notification. Replacing a tank object after binding is not
        /// signalled, though changes inside a tank are.
        /// </summary>
        public TankNotify TankNotify_01 { get; set; }
        public TankNotify TankNotify_02 { get; set; }
        public TankNotify TankNotify_03 { get; set; }
        public TankNotify TankNotify_04 { get; set; }
        public TankNotify TankNotify_05 { get; set; }
        public TankNotify TankNotify_06 { get; set; }
        public TankNotify TankNotify_07 { get; set; }
        public TankNotify TankNotify_08 { get; set; }
        public TankNotify TankNotify_09 { get; set; }
        public TankNotify TankNotify_10 { get; set; }
        public TankNotify TankNotify_11 { get; set; }
        public TankNotify TankNotify_12 { get; set; }
        public ArrTankNotify()
        {
            TankNotify_01 = new TankNotify(1);
            TankNotify_02 = new TankNotify(2);
            TankNotify_03 = new TankNotify(3);
            TankNotify_04 = new TankNotify(4);
            TankNotify_05 = new TankNotify(5);
            TankNotify_06 = new TankNotify(6);
            // Only tanks 6 and 12 are switched to Left alignment. Every other tank keeps Center.
            TankNotify_06.Horizontal = HorizontalAlignment.Left;
            TankNotify_07 = new TankNotify(7);
            TankNotify_08 = new TankNotify(8);
            TankNotify_09 = new TankNotify(9);
            TankNotify_10 = new TankNotify(10);
            TankNotify_11 = new TankNotify(11);
            TankNotify_12 = new TankNotify(12);
            TankNotify_12.Horizontal = HorizontalAlignment.Left;
        }

        #region 页面自适应
        private GridLength _Length01 = new GridLength(1, GridUnitType.Star);
        public GridLength Length01 {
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
        #endregion
    }

    public class TankNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// PropertyChanged事件，上层关联
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The constructor sets IndexNo through the property, which raises PropertyChanged before
        /// any handler can be attached, so nothing is notified at that point.
        /// </summary>
        public TankNotify(int IndexNo)
        {
            this.IndexNo = IndexNo;
        }

        private int _IndexNo = 0;
        public int IndexNo
        {
            get { return _IndexNo; }
            set { _IndexNo = value; OnPropertyChanged("IndexNo"); }
        }

        private string _ShowMsg = "";
        public string ShowMsg
        {
            get { return _ShowMsg; }
            set { _ShowMsg = value; OnPropertyChanged("ShowMsg"); }
        }

        private string _TankNo = "";
        public string TankNo
        {
            get { return _TankNo; }
            set { _TankNo = value; OnPropertyChanged("TankNo"); }
        }

        /// <summary>
        /// MRuning and ARuning are separate flags with no link between them, so both can be true at
        /// once.
        /// </summary>
        private bool _MRuning = false;

        public bool MRuning
        {
            get { return _MRuning; }
            set { _MRuning = value; OnPropertyChanged("MRuning"); }
        }

        private bool _ARuning = false;
        public bool ARuning
        {
            get { return _ARuning; }
            set { _ARuning = value; OnPropertyChanged("ARuning"); }
        }

        /// <summary>
        /// Starts Collapsed. A Collapsed element takes no layout space, unlike Hidden.
        /// </summary>
        private Visibility _ShowTank = Visibility.Collapsed;
        public Visibility ShowTank
        {
            get { return _ShowTank; }
            set { _ShowTank = value; OnPropertyChanged("ShowTank"); }
        }

        /// <summary>
        /// Center is the default alignment. ArrTankNotify overrides it for tanks 6 and 12.
        /// </summary>
        private HorizontalAlignment _Horizontal = HorizontalAlignment.Center;

        public HorizontalAlignment Horizontal
        {
            get { return _Horizontal; }
            set { _Horizontal = value; OnPropertyChanged("Horizontal"); }
        }

        /// <summary>
        /// Does nothing; a tank holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
