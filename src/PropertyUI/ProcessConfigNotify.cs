/*
 * Holds a set of process values identified by WorkOrderNo, SN and StepNo. Only WorkOrderNo, SN,
 * MixingTime, Temperature, Speed, Pressure, ProcessMassage and HighLowSpeed raise PropertyChanged,
 * and they do so on every write; the rest are plain auto-properties that change silently. Dispose
 * releases nothing: it writes a neutral value into most properties so the instance can be reused,
 * and the notifying ones announce their reset to listeners.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.PropertyUI
{
    /// <summary>
    /// 加工工艺
    /// </summary>
    public class ProcessConfigNotify : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _WorkOrderNo = "";

        public string WorkOrderNo
        {
            get
            {
                return _WorkOrderNo;
            }
            set
            {
                _WorkOrderNo = value;
                OnPropertyChanged("WorkOrderNo");
            }
        }

        /// <summary>
        /// Batch, StepNo, ConfigCode and the other auto-properties raise no notification, so a view
        /// bound to them does not refresh when they change after binding.
        /// </summary>
        public int Batch { get; set; }

        private int _SN = 0;

        public int SN
        {
            get
            {
                return _SN;
            }
            set
            {
                _SN = value;
                OnPropertyChanged("SN");
            }
        }

        public int StepNo { get; set; }
        public string ConfigCode { get; set; }
        public SystemEnum.ProcessTypeEnum ProcessType { get; set; }

        public int Type { get; set; }

        decimal _MixingTime = 0.0M;

        public decimal MixingTime
        {
            get
            {
                return _MixingTime;
            }
            set
            {
                _MixingTime = value;
                OnPropertyChanged("MixingTime");
            }
        }

        decimal _Temperature = 0;

        public decimal Temperature
        {
            get
            {
                return _Temperature;
            }
            set
            {
                _Temperature = value;
                OnPropertyChanged("Temperature");
            }
        }

        public decimal _Speed = 0;

        public decimal Speed
        {
            get
            {
                return _Speed;
            }
            set
            {
                _Speed = value;
                OnPropertyChanged("Speed");
            }
        }

        decimal _Pressure = 0;

        public decimal Pressure
        {
            get
            {
                return _Pressure;
            }
            set
            {
                _Pressure = value;
                OnPropertyChanged("Pressure");
            }
        }

        public int Condition { get; set; }
        public int TippingBucketTime { get; set; }
        public decimal DownTime { get; set; }
        public decimal UpTime { get; set; }
        public decimal Current { get; set; }
        public decimal Power { get; set; }

        private string _ProcessMassage = "";
        public string ProcessMassage
        {
            get
            {
                return _ProcessMassage;
            }
            set
            {
                _ProcessMassage = value;
                OnPropertyChanged("ProcessMassage");
            }
        }

        /// <summary>
        /// HighLowSpeed here is an int starting at 0, whereas MixerStateNotify.HighLowSpeed is a
        /// string, so values moved between the two need converting.
        /// </summary>
        private int _HighLowSpeed = 0;

        public int HighLowSpeed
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

        public string WordCode { get; set; }
        public SystemEnum.ProcessExecute ProcessExecute { get; set; }

        public SystemEnum.ProcessStepStateEnum ProcessStepState { get; set; }

        /// <summary>
        /// Resets each listed property through its setter, so the eight notifying properties raise
        /// PropertyChanged even when already at their reset value. The enum properties return to
        /// ProcessContinue and Default. ConfigCode and WordCode become empty strings rather than
        /// the null a new instance starts with. Batch, Current and Power keep their values.
        /// </summary>
        public void Dispose()
        {
            Condition = 0;
            ConfigCode = "";
            DownTime = 0;
            MixingTime = 0;
            Pressure = 0;
            ProcessExecute = SystemEnum.ProcessExecute.ProcessContinue;
            ProcessMassage = "";
            ProcessStepState = SystemEnum.ProcessStepStateEnum.Default;
            ProcessType = SystemEnum.ProcessTypeEnum.Default;
            SN = 0;
            Speed = 0;
            StepNo = 0;
            Temperature = 0;
            TippingBucketTime = 0;
            Type = 0;
            UpTime = 0;
            WordCode = "";
            WorkOrderNo = "";
            HighLowSpeed = 0;
        }
    }
}
