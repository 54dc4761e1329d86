/*
 * Holds identifiers, batch counters, scale readings and several on/off signals as observable
 * properties. Unlike the other notifier classes, every setter compares the new value with the
 * stored one and raises PropertyChanged only when they differ, so repeated writes of an unchanged
 * value cause no view refresh. Dispose clears part of the state through those same setters, so
 * only values that actually change are announced.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    public class RubberMachineParameterNotify : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The three string fields start as null, not empty. Dispose sets them to empty, which
        /// counts as a change and raises a notification.
        /// </summary>
        private string _WorkOrderNo;
        public string WorkOrderNo
        {
            get
            {
                return _WorkOrderNo;
            }
            set
            {
                // String inequality compares content, so assigning an equal string held in a
                // different object is ignored. Null and empty count as different values.
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                    OnPropertyChanged("WorkOrderNo");
                }
            }
        }

        private string _FormulaNo;
        public string FormulaNo
        {
            get
            {
                return _FormulaNo;
            }
            set
            {
                if (_FormulaNo != value)
                {
                    _FormulaNo = value;
                    OnPropertyChanged("FormulaNo");
                }
            }
        }

        private string _RubberBarcode;
        public string RubberBarcode
        {
            get
            {
                return _RubberBarcode;
            }
            set
            {
                if (_RubberBarcode != value)
                {
                    _RubberBarcode = value;
                    OnPropertyChanged("RubberBarcode");
                }
            }
        }
        private bool _RubberWindowOpen = false;
        public bool RubberWindowOpen
        {
            get
            {
                return _RubberWindowOpen;
            }
            set
            {
                if (_RubberWindowOpen != value)
                {
                    _RubberWindowOpen = value;
                    OnPropertyChanged("RubberWindowOpen");
                }
            }
        }
        private int _Batch;
        public int Batch
        {
            get
            {
                return _Batch;
            }
            set
            {
                if (_Batch != value)
                {
                    _Batch = value;
                    OnPropertyChanged("Batch");
                }
            }
        }

        private int _FinishBatch;
        public int FinishBatch
        {
            get
            {
                return _FinishBatch;
            }
            set
            {
                if (_FinishBatch != value)
                {
                    _FinishBatch = value;
                    OnPropertyChanged("FinishBatch");
                }
            }
        }

        private int _CurrentBatch;
        public int CurrentBatch
        {
            get
            {
                return _CurrentBatch;
            }
            set
            {
                if (_CurrentBatch != value)
                {
                    _CurrentBatch = value;
                    OnPropertyChanged("CurrentBatch");
                }
            }
        }

        private int _CurrentSection;
        public int CurrentSection
        {
            get
            {
                return _CurrentSection;
            }
            set
            {
                if (_CurrentSection != value)
                {
                    _CurrentSection = value;
                    OnPropertyChanged("CurrentSection");
                }
            }
        }

        private decimal _ScaleValue = 0.0M;
        public decimal ScaleValue
        {
            get
            {
                return _ScaleValue;
            }
            set
            {

                // Decimal comparison is by numeric value, so after 1.0M is stored, writing 1.00M
                // counts as equal: the field keeps 1.0M and nothing is raised. A view that formats
                // the value therefore keeps showing the first representation.
                if (_ScaleValue != value)
                {
                    _ScaleValue = value;
                    OnPropertyChanged("ScaleValue");
                }
            }
        }

        private decimal _ScaleTValue = 0.0M;
        public decimal ScaleTValue
        {
            get
            {
                return _ScaleTValue;
            }
            set
            {

                if (_ScaleTValue != value)
                {
                    _ScaleTValue = value;
                    OnPropertyChanged("ScaleTValue");
                }
            }
        }

        private bool _RubberLaser = false;
        public bool RubberLaser
        {
            get
            {
                return _RubberLaser;
            }
            set
            {
                if (_RubberLaser != value)
                {
                    _RubberLaser = value;
                    OnPropertyChanged("RubberLaser");
                }
            }
        }

        private bool _DeliverRubberLaser = false;
        public bool DeliverRubberLaser
        {
            get
            {
                return _DeliverRubberLaser;
            }
            set
            {
                if (_DeliverRubberLaser != value)
                {
                    _DeliverRubberLaser = value;
                    OnPropertyChanged("DeliverRubberLaser");
                }
            }
        }

        private bool _isMiddleDischarge = false;
        /// <summary>
        /// 中转仓接收料
        /// </summary>
        public bool isMiddleDischarge
        {
            get
            {
                return _isMiddleDischarge;
            }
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
        /// WeighingLightSignal starts at 99 rather than 0, and Dispose restores 99, so a reset
        /// instance reads the same here as a new one.
        /// </summary>
        private int _WeighingLightSignal = 99;
        public int WeighingLightSignal
        {
            get
            {
                return _WeighingLightSignal;
            }
            set
            {
                if (_WeighingLightSignal != value)
                {
                    _WeighingLightSignal = value;
                    OnPropertyChanged("WeighingLightSignal");
                }
            }
        }

        /// <summary>
        /// Both online flags start false, and they read false until something writes them.
        /// </summary>
        private bool _isPLCOnlineState = false;
        public bool isPLCOnlineState
        {
            get
            {
                return _isPLCOnlineState;
            }
            set
            {
                if (_isPLCOnlineState != value)
                {
                    _isPLCOnlineState = value;
                    OnPropertyChanged("isPLCOnlineState");
                }
            }
        }
        private bool _isScaleOnlineState = false;
        public bool isScaleOnlineState
        {
            get
            {
                return _isScaleOnlineState;
            }
            set
            {
                if (_isScaleOnlineState != value)
                {
                    _isScaleOnlineState = value;
                    OnPropertyChanged("isScaleOnlineState");
                }
            }
        }

        /// <summary>
        /// Sets WorkOrderNo, FormulaNo and RubberBarcode to empty, the counters to 0,
        /// WeighingLightSignal to 99, and isMiddleDischarge, isScaleOnlineState and ScaleTValue to
        /// their starting values. Because of the change guards, a property already at its reset
        /// value raises nothing. RubberWindowOpen, FinishBatch, ScaleValue, both laser flags and
        /// isPLCOnlineState keep their current values.
        /// </summary>
        public void Dispose()
        {
            WorkOrderNo = "";
            FormulaNo = "";
            RubberBarcode = "";
            Batch = 0;
            CurrentBatch = 0;
            CurrentSection = 0;
            isMiddleDischarge = false;
            WeighingLightSignal = 99;
            isScaleOnlineState = false;
            ScaleTValue = 0.0M;
        }
    }
}
