using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using System;

namespace Melvirix.AutoWeighingSystem.Business.CustomModel
{
    /// <summary>
    /// 加工工艺: one mixer process step of a work order. The members are those of
    /// PropertyUI.ProcessConfigNotify, without notifications. Filled from the process table by
    /// ConvertHelper, which maps columns to these properties by name.
    /// </summary>
    public class ProcessConfigModel : IDisposable
    {
        public string WorkOrderNo { get; set; } = "";

        public int Batch { get; set; }

        /// <summary>
        /// 工序序号; steps run in ascending SN.
        /// </summary>
        public int SN { get; set; }

        public int StepNo { get; set; }

        public string ConfigCode { get; set; }

        /// <summary>
        /// 工艺类型, the database code. ProcessType is this code cast to ProcessTypeEnum.
        /// </summary>
        public int Type { get; set; }

        public SystemEnum.ProcessTypeEnum ProcessType { get; set; }

        public decimal MixingTime { get; set; }

        public decimal Temperature { get; set; }

        public decimal Speed { get; set; }

        public decimal Pressure { get; set; }

        public int Condition { get; set; }

        public int TippingBucketTime { get; set; }

        public decimal DownTime { get; set; }

        public decimal UpTime { get; set; }

        public decimal Current { get; set; }

        public decimal Power { get; set; }

        public int HighLowSpeed { get; set; }

        public string ProcessMassage { get; set; } = "";

        /// <summary>
        /// Comma-separated word codes from which ProcessMassage is rebuilt in the current language.
        /// </summary>
        public string WordCode { get; set; }

        public SystemEnum.ProcessExecute ProcessExecute { get; set; }

        public SystemEnum.ProcessStepStateEnum ProcessStepState { get; set; }

        /// <summary>
        /// Releases nothing: it resets the step to its defaults so the same instance can hold the
        /// next step.
        /// </summary>
        public void Dispose()
        {
            WorkOrderNo = "";
            Batch = 0;
            SN = 0;
            StepNo = 0;
            ConfigCode = "";
            Type = 0;
            ProcessType = SystemEnum.ProcessTypeEnum.Default;
            MixingTime = 0;
            Temperature = 0;
            Speed = 0;
            Pressure = 0;
            Condition = 0;
            TippingBucketTime = 0;
            DownTime = 0;
            UpTime = 0;
            Current = 0;
            Power = 0;
            HighLowSpeed = 0;
            ProcessMassage = "";
            WordCode = "";
            ProcessExecute = SystemEnum.ProcessExecute.ProcessContinue;
            ProcessStepState = SystemEnum.ProcessStepStateEnum.Default;
        }
    }
}
