/*
 * Holds a material number, its planned and actual values and an integer metering state as
 * observable properties. The planned and actual values are stored as text, so any formatting or
 * parsing happens in the code that writes or reads them. Every setter stores the value and then
 * raises PropertyChanged, even when the value is unchanged. MeteringState starts at 0, and its
 * values are set by the code that writes it.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public class RubberMaterialNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _MaterialNo = "";
        public string MaterialNo
        {
            get
            {
                return _MaterialNo;
            }
            set
            {
                _MaterialNo = value;
                OnPropertyChanged("MaterialNo");
            }
        }

        private string _PlanValue = "";
        public string PlanValue
        {
            get
            {
                return _PlanValue;
            }
            set
            {
                _PlanValue = value;
                OnPropertyChanged("PlanValue");
            }
        }

        private string _ActualValue = "";
        public string ActualValue
        {
            get
            {
                return _ActualValue;
            }
            set
            {
                _ActualValue = value;
                OnPropertyChanged("ActualValue");
            }
        }

        private int _MeteringState = 0;

        public int MeteringState
        {
            get
            {
                return _MeteringState;
            }
            set
            {
                _MeteringState = value;
                OnPropertyChanged("MeteringState");
            }
        }
    }
}
