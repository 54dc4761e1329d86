/*
 * Sets up a weighing-machine control: the constructor builds three AutomaticScalesEx instances
 * (host, deputy and liquid). All three share one server, one device channel, one settings object
 * and one CurrentWorkOrder instance, and each has its own real-time value holder. The same handler
 * methods are subscribed to every scale, so events from any of the three scales arrive at one set
 * of handlers. After that, a fixed sequence of InitLoad and Get calls runs, several setting and
 * calibration helpers are created with their completion handlers, and barcode scanning is set up
 * last. Any exception along the way is logged and swallowed, which can leave the control only
 * partly set up.
 */
using AutoScale.BLL.AWS;
using AutoScale.Common;
using AutoScale.Model;
using AutoScale.Model.AWS;
using Common;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using UserAuthority.Model;
using SystemClass = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using WorkOrderModel = Melvirix.AutoWeighingSystem.Business.CustomModel.WorkOrderModel;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    public partial class CustomTemplateEx : Control
    {
        /// <summary>
        /// Holds the run button's title, colours and enabled flag; the constructor starts it with
        /// the error brushes, the W0514 resource title and Enable set to false.
        /// </summary>
        private PropertyUI.RunButtonAttributeNotify RunButtonAttribute = new PropertyUI.RunButtonAttributeNotify();

        /// <summary>
        /// Starts as Error, in line with the run button's initial error look set in the
        /// constructor.
        /// </summary>
        private SystemEnum.RunningState runningState = SystemEnum.RunningState.Error;

        /// <summary>
        /// Starts at IDLE, unlike runningState, which starts at Error; the two states are kept in
        /// separate fields.
        /// </summary>
        private SystemEnum.RunningState _MState = SystemEnum.RunningState.IDLE;

        /// <summary>
        /// The brushes come in background/foreground pairs, one pair per state; IDLE and PAUSE
        /// share the background RGB (230, 146, 4) and differ only in foreground, white versus
        /// black.
        /// </summary>
        protected SolidColorBrush IDLEBackgroundColor = new SolidColorBrush(Color.FromRgb(230, 146, 4));

        protected SolidColorBrush IDLEForegroundColor = new SolidColorBrush(Colors.White);

        protected SolidColorBrush READYBackgroundColor = new SolidColorBrush(Color.FromRgb(0, 51, 153));

        protected SolidColorBrush READYForegroundColor = new SolidColorBrush(Colors.White);

        protected SolidColorBrush RUNNINGBackgroundColor = new SolidColorBrush(Color.FromRgb(102, 204, 0));

        protected SolidColorBrush RUNNINGForegroundColor = new SolidColorBrush(Colors.Black);

        protected SolidColorBrush PAUSEBackgroundColor = new SolidColorBrush(Color.FromRgb(230, 146, 4));

        protected SolidColorBrush PAUSEForegroundColor = new SolidColorBrush(Colors.Black);

        /// <summary>
        /// RGB (102, 204, 000) is the same colour as the RUNNING background; MANUAL differs from
        /// RUNNING only by its white foreground.
        /// </summary>
        protected SolidColorBrush MANUALBackgroundColor = new SolidColorBrush(Color.FromRgb(102, 204, 000));

        protected SolidColorBrush MANUALForegroundColor = new SolidColorBrush(Colors.White);

        /// <summary>
        /// The constructor applies this pair to the run button before any scale is created.
        /// </summary>
        protected SolidColorBrush ErrorBackgroundColor = new SolidColorBrush(Color.FromRgb(255, 0, 0));

        protected SolidColorBrush ErrorForegroundColor = new SolidColorBrush(Colors.White);

        /// <summary>
        /// This single instance is passed to all three scale constructors, so they all receive the
        /// same object; assigning a new WorkOrderModel to this field later does not change the
        /// reference the scales were given.
        /// </summary>
        public WorkOrderModel CurrentWorkOrder = new WorkOrderModel();

        public WorkOrderModel CurrentProcessWorkOrder = new WorkOrderModel();

        public WorkOrderModel CurrentRubberWorkOrder = new WorkOrderModel();

        public WorkOrderModel CurrentLowProcessWorkOrder = new WorkOrderModel();

        /// <summary>
        /// Passed to HostScale only; DeputyRealTimeValue and LiquidRealTimeValue below go to
        /// DeputyScale and LiquidScale respectively.
        /// </summary>
        public ScaleRealTimeNotify HostRealTimeValue = new ScaleRealTimeNotify();

        public ScaleRealTimeNotify DeputyRealTimeValue = new ScaleRealTimeNotify();

        public ScaleRealTimeNotify LiquidRealTimeValue = new ScaleRealTimeNotify();

        public LightsNotify LightsNotify = new LightsNotify();

        public MachineParametersNotify MachineParametersNotify = new MachineParametersNotify();

        public MachineParametersNotify MixerParametersNotify = new MachineParametersNotify();

        public MachineParametersNotify HMixerParametersNotify = new MachineParametersNotify();

        public ObservableCollection<RubberMaterialNotify> ListRubberMaterialNotifys = new ObservableCollection<RubberMaterialNotify>();

        public RubberMachineParameterNotify RubberMachineParameterNotify = new RubberMachineParameterNotify();

        public AlarmNotify AlarmNotify = new AlarmNotify();

        public MaterialStockNotify MaterialStockNotify = new MaterialStockNotify();

        public MixerStateNotify MixerStateNotify = new MixerStateNotify();

        public MixerRealTimeValueNotify MixerRealTimeValueNotify = new MixerRealTimeValueNotify();

        /// <summary>
        /// Each of the three measuring-flag notifiers is built with its own scale type, but the
        /// constructor subscribes all three to the same
        /// MeasuringFlagStateNotify_MeasuringFlagChangeEvent handler.
        /// </summary>
        public MeasuringFlagStateNotify HostMeasuringFlagStateNotify = new MeasuringFlagStateNotify(SystemEnum.ScaleType.HostScale);

        public MeasuringFlagStateNotify DeputyMeasuringFlagStateNotify = new MeasuringFlagStateNotify(SystemEnum.ScaleType.DeputyScale);

        public MeasuringFlagStateNotify LiquidMeasuringFlagStateNotify = new MeasuringFlagStateNotify(SystemEnum.ScaleType.LiquidScale);

        public ProcessConfigModel TopProcessConfig = new ProcessConfigModel();

        public ProcessConfigModel CenterProcessConfig = new ProcessConfigModel();

        public ProcessConfigModel BottomProcessConfig = new ProcessConfigModel();

        /// <summary>
        /// Twelve slots, each null until something assigns it.
        /// </summary>
        protected string[] strConduitNo = new string[12];

        protected int AutoScaleStep = 0;

        protected List<CallSelectModel> CallSelectQueue = new List<CallSelectModel>();//配方调用列队

        protected List<CallSelectModel> FeedingSelectQueue = new List<CallSelectModel>();//输送调用列队

        protected List<CallSelectModel> RubberFeedingQueue = new List<CallSelectModel>();//胶块工艺

        private List<FormulaDetailModel> listEmptyFormulaDetails = new List<FormulaDetailModel>();  //empty formula details,used for compare barcode

        protected B_WorkOrder b_WorkOrder = new B_WorkOrder();

        protected B_Process b_Process = new B_Process();

        protected ConvertHelper<FormulaDetailModel> chFormulaDetailModel = new ConvertHelper<FormulaDetailModel>();

        protected ConvertHelper<ProcessConfigModel> chProcessConfigModel = new ConvertHelper<ProcessConfigModel>();

        private B_MaterialAndTanks b_MaterialAndTanks = new B_MaterialAndTanks();

        private B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();

        private B_MainForm b_MainForm = new B_MainForm();

        protected List<WorkOrderModel> listWorkOrders = new List<WorkOrderModel>();

        protected MQTTClass.MWorkOrder SmallWorkOrder = new MQTTClass.MWorkOrder();

        protected bool Metering = false;

        public MQTTClass.SystemParams SmallSystemState = new MQTTClass.SystemParams();


        private bool isLightsSignal = true;

        private Dictionary<int, SystemEnum.LightsSignalEnum> dicLightNum = new Dictionary<int, SystemEnum.LightsSignalEnum>();
        /// <summary>
        /// PC控制PLC复位
        /// </summary>
        private bool isPCControlReset = true;


        /// <summary>
        /// trigger PLC to PAUSE
        /// </summary>
        private bool isPause = true;


        /// <summary>
        /// trigger PLC to AUTO&MANUAL
        /// </summary>
        private bool isAuto_Manual = true;

        /// <summary>
        /// PC准备就绪
        /// </summary>
        private bool isPCReady = true;

        /// <summary>
        /// Log name for barcode scanning
        /// </summary>
        private string bsLogName = "BarcodeScanning";


        private B_TanksConfig bTanksConfig = new B_TanksConfig();

        /// <summary>
        /// PC警示
        /// </summary>
        private bool isPCAlarm = true;

        private bool isBarcodeScanning = true;

        List<BarcodeScanningModel> _BarcodeScanningModelList = new List<BarcodeScanningModel>();


        /// <summary>
        /// Runs the whole setup in a fixed order: channels and device lookup, InitFunction, run
        /// button, event subscriptions, the three scales, the InitLoad sequence, helper objects and
        /// finally barcode scanning. The whole body sits in one try block, so a failure at any step
        /// skips every later step. The caller still receives an instance, with the remaining fields
        /// left at their defaults.
        /// </summary>
        public CustomTemplateEx(SystemClass.SystemSetting systemSetting)
        {
            try
            {
                // Starts as an empty list, so code reading it finds no entries rather than null.
                this.listAuthModel = new List<AuthModel>();
                TanksRealTime = new TanksNotify();
                // Subscribed right after TanksNotify is created, before any scale exists.
                TanksRealTime.BucketCoverClosed += TanksRealTime_BucketCoverClosed;
                SystemSetting = systemSetting;
                ISubServer = SubsystemSetting.ISubServer;
                // Matches on strings: MachineID 3 gives "3", which matches a LineNo of "3" but not
                // "03". With no match, FirstOrDefault yields null, and that null is passed on to
                // every scale and helper.
                IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();

                // Picks the Redis device service named "Redis01". If there is none, the result is
                // null and the next line throws a NullReferenceException, which the catch below
                // logs before skipping the rest of the setup.
                DeviceService = SystemClass.LoadDeviceXml.RedisdeviceServices.Where(n => n.Name == "Redis01").FirstOrDefault();
                // MachineID goes through ToString and int.Parse; a value that does not parse as an
                // integer throws a FormatException and ends the setup at this point. Line is null
                // if no line has that number.
                Line = DeviceService.Lines.Where(s => s.LineNO == int.Parse(systemSetting.MachineID.ToString())).FirstOrDefault();
                // Called once SystemSetting, ISubServer, IDeviceChannel, DeviceService and Line
                // are assigned, and before any scale is created.
                InitFunction();
                // Application.FindResource throws if the W0514 key is missing, and this call also
                // needs Application.Current to be set.
                RunButtonAttribute.TitleName = System.Windows.Application.Current.FindResource("W0514").ToString();
                RunButtonAttribute.Background = this.ErrorBackgroundColor;
                RunButtonAttribute.Foreground = this.ErrorForegroundColor;
                RunButtonAttribute.Enable = false;
                // All three notifiers share one handler, so that handler receives measuring-flag
                // changes from every scale.
                HostMeasuringFlagStateNotify.MeasuringFlagChangeEvent += MeasuringFlagStateNotify_MeasuringFlagChangeEvent;
                DeputyMeasuringFlagStateNotify.MeasuringFlagChangeEvent += MeasuringFlagStateNotify_MeasuringFlagChangeEvent;
                LiquidMeasuringFlagStateNotify.MeasuringFlagChangeEvent += MeasuringFlagStateNotify_MeasuringFlagChangeEvent;
                AlarmNotify.ScaleAlarmEvent += AlarmNotify_ScaleAlarmEvent;
                AlarmNotify.ScaleStateEvent += AlarmNotify_ScaleStateEvent;

                // The group names differ from the deputy and liquid ones only by the
                // Host/Deputy/Liquid prefix. IsHelix takes the first character of BlankingWay:
                // "YN" makes the host true, the deputy false, and the liquid false because the
                // length is under 3. A null or empty BlankingWay makes the host false.
                HostScaleParam = new ScaleGroupParamModel
                {
                    ConduitWeighingGroupName = "HostConduitWeighing",
                    DischargeFlagGroupName = "HostDischargeFlag",
                    DischargeStartGroupName = "HostDischargeStart",
                    FormulaGroupName = "HostFormula",
                    FormulaHandShakeGroupName = "HostFormulaDownLoad",
                    MeasurementFlagGroupName = "HostMeasurementFlag",
                    MeasurementStartGroupName = "HostMeteringStart",
                    MiddleDischargeStartGroupName = "HostMiddleDischargeStart",
                    ScaleType = SystemEnum.ScaleType.HostScale,
                    WeighingGroupName = "HostWeighing",
                    WeighingHandShakeGroupName = "HostDataUpload",
                    IsHelix = (systemSetting.BlankingWay == null || systemSetting.BlankingWay.Count() == 0) ? false : (systemSetting.BlankingWay[0] == 'Y' ? true : false),
                };
                // The handlers are attached only after the constructor returns, so any event the
                // AutomaticScalesEx constructor raised itself would reach none of them.
                HostScale = new AutomaticScalesEx(HostScaleParam, ISubServer, IDeviceChannel, systemSetting, CurrentWorkOrder, HostRealTimeValue);
                HostScale.OnMeteringStart += Scale_MeteringStart;
                HostScale.OnMeteringComplete += Scale_MeteringComplete;
                HostScale.OnDischargeStart += Scale_DischargeStart;
                HostScale.OnDischargeComplete += Scale_DischargeComplete;
                HostScale.OnMiddleCheckStart += Scale_MiddleCheckStart;
                HostScale.OnMiddleCheckComplete += Scale_MiddleCheckComplete;
                HostScale.OnMiddleDischargeStart += Scale_MiddleDischargeStart;
                HostScale.OnMiddleDischargeComplete += Scale_MiddleDischargeComplete;
                HostScale.WeighingRecord += Scale_WeighingRecord;
                HostScale.BarcodeWeighingRecord += Scale_BarcodeWeighingRecord;
                HostScale.MiddleCheckWeighingRecord += Scale_MiddleCheckWeighingRecord;
                HostScale.OnDischargeFlagComplete += this.Scale_OnDischargeFlagComplete;
                // IsHelix here reads the second character and needs at least two characters: "NY"
                // gives true, while "Y" gives false.
                DeputyScaleParam = new ScaleGroupParamModel
                {
                    ConduitWeighingGroupName = "DeputyConduitWeighing",
                    DischargeFlagGroupName = "DeputyDischargeFlag",
                    DischargeStartGroupName = "DeputyDischargeStart",
                    FormulaGroupName = "DeputyFormula",
                    FormulaHandShakeGroupName = "DeputyFormulaDownLoad",
                    MeasurementFlagGroupName = "DeputyMeasurementFlag",
                    MeasurementStartGroupName = "DeputyMeteringStart",
                    MiddleDischargeStartGroupName = "DeputyMiddleDischargeStart",
                    ScaleType = SystemEnum.ScaleType.DeputyScale,
                    WeighingGroupName = "DeputyWeighing",
                    WeighingHandShakeGroupName = "DeputyDataUpload",
                    IsHelix = (systemSetting.BlankingWay == null || systemSetting.BlankingWay.Count() < 2) ? false : (systemSetting.BlankingWay[1] == 'Y' ? true : false),
                };
                // Subscribes the same handler methods as HostScale, so each handler is invoked for
                // both scales.
                DeputyScale = new AutomaticScalesEx(DeputyScaleParam, ISubServer, IDeviceChannel, systemSetting, CurrentWorkOrder, DeputyRealTimeValue);
                DeputyScale.OnMeteringStart += Scale_MeteringStart;
                DeputyScale.OnMeteringComplete += Scale_MeteringComplete;
                DeputyScale.OnDischargeStart += Scale_DischargeStart;
                DeputyScale.OnDischargeComplete += Scale_DischargeComplete;
                DeputyScale.OnMiddleCheckStart += Scale_MiddleCheckStart;
                DeputyScale.OnMiddleCheckComplete += Scale_MiddleCheckComplete;
                DeputyScale.OnMiddleDischargeStart += Scale_MiddleDischargeStart;
                DeputyScale.OnMiddleDischargeComplete += Scale_MiddleDischargeComplete;
                DeputyScale.WeighingRecord += Scale_WeighingRecord;
                DeputyScale.BarcodeWeighingRecord += Scale_BarcodeWeighingRecord;
                DeputyScale.MiddleCheckWeighingRecord += Scale_MiddleCheckWeighingRecord;
                DeputyScale.OnDischargeFlagComplete += this.Scale_OnDischargeFlagComplete;

                // IsHelix reads the third character and needs at least three: "NNY" gives true for
                // the liquid scale only.
                LiquidScaleParam = new ScaleGroupParamModel
                {
                    ConduitWeighingGroupName = "LiquidConduitWeighing",
                    DischargeFlagGroupName = "LiquidDischargeFlag",
                    DischargeStartGroupName = "LiquidDischargeStart",
                    FormulaGroupName = "LiquidFormula",
                    FormulaHandShakeGroupName = "LiquidFormulaDownLoad",
                    MeasurementFlagGroupName = "LiquidMeasurementFlag",
                    MeasurementStartGroupName = "LiquidMeteringStart",
                    MiddleDischargeStartGroupName = "LiquidMiddleDischargeStart",
                    ScaleType = SystemEnum.ScaleType.LiquidScale,
                    WeighingGroupName = "LiquidWeighing",
                    WeighingHandShakeGroupName = "LiquidDataUpload",
                    IsHelix = (systemSetting.BlankingWay == null || systemSetting.BlankingWay.Count() < 3) ? false : (systemSetting.BlankingWay[2] == 'Y' ? true : false),
                };
                // The last of the three scales; from here on, every shared handler can receive
                // events from host, deputy and liquid.
                LiquidScale = new AutomaticScalesEx(LiquidScaleParam, ISubServer, IDeviceChannel, systemSetting, CurrentWorkOrder, LiquidRealTimeValue);
                LiquidScale.OnMeteringStart += Scale_MeteringStart;
                LiquidScale.OnMeteringComplete += Scale_MeteringComplete;
                LiquidScale.OnDischargeStart += Scale_DischargeStart;
                LiquidScale.OnDischargeComplete += Scale_DischargeComplete;
                LiquidScale.OnMiddleCheckStart += Scale_MiddleCheckStart;
                LiquidScale.OnMiddleCheckComplete += Scale_MiddleCheckComplete;
                LiquidScale.OnMiddleDischargeStart += Scale_MiddleDischargeStart;
                LiquidScale.OnMiddleDischargeComplete += Scale_MiddleDischargeComplete;
                LiquidScale.WeighingRecord += Scale_WeighingRecord;
                LiquidScale.BarcodeWeighingRecord += Scale_BarcodeWeighingRecord;
                LiquidScale.MiddleCheckWeighingRecord += Scale_MiddleCheckWeighingRecord;
                LiquidScale.OnDischargeFlagComplete += this.Scale_OnDischargeFlagComplete;
                //下位机握手点状态
                InitLoadPLCHandShake();
                // These calls run in the order written, after all three scales have their handlers
                // attached; an exception in any one of them skips the rest of the sequence as well
                // as the helper and barcode setup below.
                InitLoadPLCAlarm();
                InitLoadLightsSignal();
                InitLoadPLCControlPoint();
                InitLoadDischargeComplete();
                InitLoadPCControlReset();
                InitLoadOPCMeasuringFlag();
                InitLoadPause();
                InitLoadPCReady();
                InitLoadAuto_Maual();
                InitLoadScaleValue();
                InitLoadCalibrationScale();
                GetOPCServerState();
                GetMaterialStock();
                InitLoadPlC();
                InitLoadPLCConnectionState();
                InitLoadPCSmallDisChangeStart();

                // Each helper gets the same server, channel and settings as the scales, and its
                // ReadParamComplete and WriteParamComplete events are wired straight after
                // construction.
                SystemFactorySetting = new SystemFormSetting(ISubServer, IDeviceChannel, systemSetting);
                SystemFactorySetting.ReadParamComplete += SystemFactorySetting_ReadParamComplete;
                SystemFactorySetting.WriteParamComplete += SystemFactorySetting_WriteParamComplete;

                factoryFormSetting = new FactoryFormSetting(ISubServer, IDeviceChannel, systemSetting);
                factoryFormSetting.ReadParamComplete += factoryFormSetting_ReadParamComplete;
                factoryFormSetting.WriteParamComplete += factoryFormSetting_WriteParamComplete;

                Calibration = new Calibration(ISubServer, IDeviceChannel, systemSetting);
                Calibration.ReadParamComplete += Calibration_ReadParamComplete;
                Calibration.WriteParamComplete += Calibration_WriteParamComplete;

                ManualValveOP = new ManualValve(ISubServer, IDeviceChannel, systemSetting);
                ManualValveOP.ReadParamComplete += ManualValve_ReadParamComplete;
                ManualValveOP.WriteParamComplete += ManualValve_WriteParamComplete;

                // AutoCalibration exposes three different completion events instead of the
                // read/write pair used by the helpers above.
                AutoCalibration = new AutoCalibration(ISubServer, IDeviceChannel, systemSetting);
                AutoCalibration.BWWriteComplete += AutoCalibration_BWWriteComplete;
                AutoCalibration.CalibrationDountdownComplete += AutoCalibration_CalibrationDountdownComplete;
                AutoCalibration.EPCCalibrationWeightComplete += AutoCalibration_EPCCalibrationWeightComplete;

                // Runs last, so it is reached only if every earlier step succeeded.
                InitLoadBarcodeScan();
            }
            catch (Exception ex)
            {
                // Logged as LogType.Record and not rethrown, so a partly built control gives no
                // signal to its caller beyond this log entry.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Record);
            }
        }
    }
}
