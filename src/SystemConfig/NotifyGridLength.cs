/*
 * Bindable set of star-sized GridLength values for a page layout, one property per row or column
 * size. TankLength and the M and A groups start at 1*, Length00 starts at 2*, and Length01 and
 * Length02 start at 3*. Each setter stores the new length only if it differs, but raises
 * PropertyChanged on every set, so bindings refresh even when the value is unchanged. The class
 * has no other state or methods, and any layout logic that sets these values lives elsewhere.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using System.ComponentModel;
using System.Windows;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public class NotifyGridLength : INotifyPropertyChanged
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
        /// Starts at 1*. Star sizes are relative: a 1* entry next to a 2* entry in the same Grid
        /// gets one third of the space.
        /// </summary>
        private GridLength _TankLength = new GridLength(1, GridUnitType.Star);
        public GridLength TankLength
        {
            get
            {
                return _TankLength;
            }
            set
            {
                // The comparison only guards the assignment. The notification below runs
                // regardless.
                if (_TankLength != value)
                {
                    _TankLength = value;
                }
                OnPropertyChanged("TankLength");
            }
        }
        /// <summary>
        /// Starts at 2*, while Length01 and Length02 start at 3*. If all three sit in one Grid they
        /// total 8 stars, so Length00 gets 2/8 = 25% and the others 3/8 = 37.5% each.
        /// </summary>
        private GridLength _Length00 = new GridLength(2, GridUnitType.Star);
        public GridLength Length00
        {
            get
            {
                return _Length00;
            }
            set
            {
                if (_Length00 != value)
                {
                    _Length00 = value;
                }
                OnPropertyChanged("Length00");
            }
        }

        private GridLength _Length01 = new GridLength(3, GridUnitType.Star);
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

        private GridLength _Length02 = new GridLength(3, GridUnitType.Star);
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

        /// <summary>
        /// The three M lengths all start at 1*, so within one Grid they share the space in equal
        /// thirds until one of them is set.
        /// </summary>
        private GridLength _MLength_01 = new GridLength(1, GridUnitType.Star);
        public GridLength MLength_01
        {
            get
            {
                return _MLength_01;
            }
            set
            {
                if (_MLength_01 != value)
                {
                    _MLength_01 = value;
                }
                OnPropertyChanged("MLength_01");
            }
        }

        private GridLength _MLength_02 = new GridLength(1, GridUnitType.Star);
        public GridLength MLength_02
        {
            get
            {
                return _MLength_02;
            }
            set
            {
                if (_MLength_02 != value)
                {
                    _MLength_02 = value;
                }
                OnPropertyChanged("MLength_02");
            }
        }

        private GridLength _MLength_03 = new GridLength(1, GridUnitType.Star);
        public GridLength MLength_03
        {
            get
            {
                return _MLength_03;
            }
            set
            {
                if (_MLength_03 != value)
                {
                    _MLength_03 = value;
                }
                OnPropertyChanged("MLength_03");
            }
        }

        /// <summary>
        /// The three A lengths mirror the M group: each starts at 1* and uses the same
        /// always-notify setter.
        /// </summary>
        private GridLength _ALength_01 = new GridLength(1, GridUnitType.Star);
        public GridLength ALength_01
        {
            get
            {
                return _ALength_01;
            }
            set
            {
                if (_ALength_01 != value)
                {
                    _ALength_01 = value;
                }
                OnPropertyChanged("ALength_01");
            }
        }

        private GridLength _ALength_02 = new GridLength(1, GridUnitType.Star);
        public GridLength ALength_02
        {
            get
            {
                return _ALength_02;
            }
            set
            {
                if (_ALength_02 != value)
                {
                    _ALength_02 = value;
                }
                OnPropertyChanged("ALength_02");
            }
        }

        private GridLength _ALength_03 = new GridLength(1, GridUnitType.Star);
        public GridLength ALength_03
        {
            get
            {
                return _ALength_03;
            }
            set
            {
                if (_ALength_03 != value)
                {
                    _ALength_03 = value;
                }
                OnPropertyChanged("ALength_03");
            }
        }
    }
}
