using AutoScale.BLL.AWS;
using AutoScale.Common;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Linq;
using Xunit;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The mixer of line 1: its process steps come from the data file, as the machine loads them.
    /// The mixer tests share the mixer's PLC points, so they run one after the other.
    /// </summary>
    internal static class MixerLine
    {
        public const string Collection = "Mixer of line 1";

        /// <summary>A work-order number no other test uses.</summary>
        public static string NewWorkOrderNo()
        {
            return "MX" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// Stores one process step of the work order (the properties of step fill the columns of
        /// WorkOrderProcess), loads it as GetWorkOrderProcess does (B_Process, ConvertHelper) and
        /// makes it the current step as UpdateCurrentProcessStep does.
        /// </summary>
        public static void LoadStep(ProcessConfigNotify current, string workOrderNo, object step)
        {
            DataFile.Add("WorkOrderProcess", step);
            var rows = new B_Process().GetWorkOrderMixerProcess(new[] { workOrderNo }).Tables[0];
            ProcessConfigModel model = new ConvertHelper<ProcessConfigModel>().ConvertToList(rows).Single();
            current.ProcessType = (SystemEnum.ProcessTypeEnum)model.Type;
            current.Condition = model.Condition;
            current.ConfigCode = model.ConfigCode;
            current.DownTime = model.DownTime;
            current.MixingTime = model.MixingTime;
            current.Pressure = model.Pressure;
            current.ProcessMassage = model.ProcessMassage;
            current.SN = model.SN;
            current.Speed = model.Speed;
            current.StepNo = model.StepNo;
            current.Temperature = model.Temperature;
            current.TippingBucketTime = model.TippingBucketTime;
            current.Type = model.Type;
            current.UpTime = model.UpTime;
            current.WorkOrderNo = workOrderNo;
        }
    }

    [CollectionDefinition(MixerLine.Collection)]
    public class MixerLineCollection
    {
    }
}
