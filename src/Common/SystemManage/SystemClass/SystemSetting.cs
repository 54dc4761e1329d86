using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// The settings of one line, read by the host from SystemSetting.xml.
    /// </summary>
    public class SystemSetting
    {
        /// <summary>What is checked on a rubber material, by material type.</summary>
        public class RubberCheckModel
        {
            [XmlAttribute]
            public string MaterialType { get; set; }
            /// <summary>A scan is required before weighing.</summary>
            public bool IsCheck { get; set; }
            public bool BuckleWeight { get; set; }
            public bool ExpirationDate { get; set; }
            public bool Rescan { get; set; }
        }

        /// <summary>One char per scale (host, deputy, liquid): 'P' powder, 'L' liquid.</summary>
        public string ScaleType { get; set; }
        /// <summary>One char per scale: 'Y' the scale has a screw (blanking) feeder.</summary>
        public string BlankingWay { get; set; }
        /// <summary>The line number.</summary>
        public string MachineID { get; set; }
        /// <summary>"0".."3": the panel family of the manual window.</summary>
        public string MachineType { get; set; }
        /// <summary>The liquid scale weighs in sections through a middle bucket.</summary>
        public bool liquidMSection { get; set; }
        public bool ManualScaleUse { get; set; }
        public bool RubberScaleExist { get; set; }
        /// <summary>How many rubber sections may wait in the middle bucket at once.</summary>
        public int RubberSNum { get; set; }
        /// <summary>Barcode check of the material at bucket loading.</summary>
        public bool FoolProofing { get; set; }
        public double BucketLowGaugeValue { get; set; }
        /// <summary>Seconds a bucket lock stays open after a good scan.</summary>
        public int BucketLockCloseTime { get; set; }
        /// <summary>"ip:port" of the serial-to-network barcode module.</summary>
        public string RS232ToNetIP { get; set; }
        /// <summary>Serial settings of the platform scale, comma separated.</summary>
        public string ScaleCOM { get; set; }
        /// <summary>Serial settings of the rubber barcode scanner, comma separated.</summary>
        public string ScanBarcodeCOM { get; set; }
        public bool ScanRubberBarcode { get; set; }
        /// <summary>The prefix of a general barcode.</summary>
        public string ScanGeneralBarcode { get; set; }
        public string OperatorID { get; set; }
        public bool UseAutomaticControl { get; set; }
        public bool UseHighMixerControl { get; set; }
        public bool ValveForLiquid { get; set; }
        public bool isAutoCheckScale { get; set; }
        public decimal AutoCheckScaleTolerance { get; set; }
        public decimal PowderScaleCalibrationWeight { get; set; }
        public decimal LiquidScaleCalibrationWeight { get; set; }

        /// <summary>Keyed by the material type of a formula detail.</summary>
        [XmlIgnore]
        public Dictionary<string, RubberCheckModel> rubberCheckModel { get; set; } = new Dictionary<string, RubberCheckModel>();

        /// <summary>The entries of <see cref="rubberCheckModel"/> as the settings file holds them.</summary>
        public RubberCheckModel[] RubberCheckModels
        {
            get { return rubberCheckModel.Values.ToArray(); }
            set { rubberCheckModel = value.ToDictionary(r => r.MaterialType); }
        }
    }
}
