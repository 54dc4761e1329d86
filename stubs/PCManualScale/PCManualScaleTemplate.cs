// Stand-in for `PCManualScale.CustomScaleTemplate.PCManualScaleTemplate` of the outside manual
// scale library (not in this repository): a plain platform scale (serial scale plus IO module)
// that weighs the materials of CurrentWorkOrder one at a time. No port is opened: the device side
// is played through these public entries (a test or a try calls them as the device would):
//   DeviceScaleState(online)  the serial scale answers or stops answering: EScaleRealState.
//   DeviceIOState(online)     the IO module answers or stops answering: EPLCRealState.
//   DeviceWeight(gross)       a reading of the scale: ERealWeight with the net weight (gross less
//                             tare); while a material is weighed, the range events and the light.
//   DeviceConfirm()           the operator's confirm key: a net weight within the material's
//                             limits becomes its ActualValue, then EBatchMeasuringComplete and,
//                             when no material waits, EWorkOrderEnd. Returns whether it was taken.
// Events are raised on the calling thread.
using System;
using System.Linq;
using PCManualScale.Common;
using PCManualScale.Model;

namespace PCManualScale.CustomScaleTemplate
{
    public class PCManualScaleTemplate
    {
        private readonly object sync = new object();
        private FormulaDetailModel current;

        public event Action<bool> EScaleRealState;
        public event Action<bool> EPLCRealState;
        public event Action<decimal> ERealWeight;
        public event Action<object> EWeighingStart;
        public event Action<bool> EWeightInRange;
        public event Action<bool> EWeightOverRange;
        public event Action<bool> EWeightUnderRange;
        public event Action<WeighingLightSignalEnum> EWeighingLight;
        public event Action<object> EBatchMeasuringComplete;
        public event Action<string, int> EWOBatch;
        public event Action<object> EWorkOrderEnd;
        // The barcode events belong to the scale's own scan checks, which its only caller turns
        // off (ScanBarcodeCheck all false): the stand-in does no scanning and never raises them.
        public event Func<string, string, bool> ECheckScaleBarcode;
        public event Action<string, string> EUpdateScaleBarcode;

        /// <param name="setting">Scale port and scan checks.</param>
        /// <param name="ioService">The IO module's settings; null when there is none.</param>
        /// <remarks>No port is opened, so neither is used: the device is played through the Device* entries.</remarks>
        public PCManualScaleTemplate(SystemSetting setting, PCManualScale.Common.DeviceService.DeviceService ioService)
        {
            platformScale = new PlatformScale(this);
        }

        public WorkOrderModel CurrentWorkOrder { get; } = new WorkOrderModel();

        public PlatformScale platformScale { get; }

        /// <summary>
        /// The caller's weighing parameters. The stand-in weighs against each material's own
        /// limits, so it does not use them.
        /// </summary>
        public void OnScale_SetWeighingParam(decimal value1, decimal value2, int value3, int value4, bool value5)
        {
        }

        /// <summary>
        /// Stops weighing the current material and puts the light out.
        /// </summary>
        public void OnS_SystemRestart()
        {
            bool weighing;
            lock (sync)
            {
                weighing = current != null;
                current = null;
            }
            if (weighing)
            {
                EWeighingStart?.Invoke(false);
            }
            EWeighingLight?.Invoke(WeighingLightSignalEnum.Off);
        }

        /// <summary>
        /// Starts weighing the first waiting material of CurrentWorkOrder.
        /// </summary>
        public void OnS_WorkOrderStart()
        {
            FormulaDetailModel next;
            lock (sync)
            {
                next = CurrentWorkOrder.listFormulaDetails.FirstOrDefault(d => d.MaterialMeteringState == MaterialMeasuringEnum.WaitMeasuring);
                if (next == null)
                {
                    return;
                }
                next.MaterialMeteringState = MaterialMeasuringEnum.Measuring;
                current = next;
            }
            EWOBatch?.Invoke(CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch);
            EWeighingStart?.Invoke(true);
            Judge();
        }

        public void DeviceScaleState(bool online)
        {
            EScaleRealState?.Invoke(online);
        }

        public void DeviceIOState(bool online)
        {
            EPLCRealState?.Invoke(online);
        }

        public void DeviceWeight(decimal grossWeight)
        {
            platformScale.Read(grossWeight);
        }

        public bool DeviceConfirm()
        {
            FormulaDetailModel detail;
            bool end;
            lock (sync)
            {
                detail = current;
                decimal net = platformScale.NetWeight;
                if (detail == null || Range(detail, net) != WeighingLightSignalEnum.InRange)
                {
                    return false;
                }
                detail.ActualValue = (double)net;
                detail.MaterialMeteringState = MaterialMeasuringEnum.MeasuringComplete;
                current = null;
                end = !CurrentWorkOrder.listFormulaDetails.Any(d => d.MaterialMeteringState == MaterialMeasuringEnum.WaitMeasuring);
            }
            EWeighingStart?.Invoke(false);
            EWeighingLight?.Invoke(WeighingLightSignalEnum.Off);
            EBatchMeasuringComplete?.Invoke(CurrentWorkOrder);
            if (end)
            {
                EWorkOrderEnd?.Invoke(CurrentWorkOrder);
            }
            return true;
        }

        /// <summary>
        /// Reports a new net weight and, while a material is weighed, where it lies.
        /// </summary>
        internal void Reading()
        {
            ERealWeight?.Invoke(platformScale.NetWeight);
            Judge();
        }

        private void Judge()
        {
            FormulaDetailModel detail;
            lock (sync)
            {
                detail = current;
            }
            if (detail == null)
            {
                return;
            }
            WeighingLightSignalEnum range = Range(detail, platformScale.NetWeight);
            EWeightUnderRange?.Invoke(range == WeighingLightSignalEnum.UnderRange);
            EWeightInRange?.Invoke(range == WeighingLightSignalEnum.InRange);
            EWeightOverRange?.Invoke(range == WeighingLightSignalEnum.OverRange);
            EWeighingLight?.Invoke(range);
        }

        private static WeighingLightSignalEnum Range(FormulaDetailModel detail, decimal net)
        {
            double weight = (double)net;
            if (weight < detail.OverproofDown)
            {
                return WeighingLightSignalEnum.UnderRange;
            }
            return weight > detail.OverproofUp ? WeighingLightSignalEnum.OverRange : WeighingLightSignalEnum.InRange;
        }
    }

    /// <summary>
    /// The scale itself: the last gross reading and the tare.
    /// </summary>
    public class PlatformScale
    {
        private readonly PCManualScaleTemplate owner;
        private readonly object sync = new object();
        private decimal gross;
        private decimal tare;

        internal PlatformScale(PCManualScaleTemplate owner)
        {
            this.owner = owner;
        }

        internal decimal NetWeight
        {
            get
            {
                lock (sync)
                {
                    return gross - tare;
                }
            }
        }

        /// <summary>
        /// Tares: what lies on the scale now counts as zero.
        /// </summary>
        public void WeighingT()
        {
            lock (sync)
            {
                tare = gross;
            }
            owner.Reading();
        }

        internal void Read(decimal grossWeight)
        {
            lock (sync)
            {
                gross = grossWeight;
            }
            owner.Reading();
        }
    }
}
