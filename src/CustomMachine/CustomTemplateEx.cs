/*
 * Provides a WPF templated control for an automatic weighing machine. It exposes the running state
 * through a start button and holds the scale, device-channel, PLC handshake, signal-light,
 * countdown and settings-form references that the rest of the partial class works with. When the
 * template is applied, the control finds the button part, hooks its click handler and binds its
 * text, colors, enabled flag and font size to RunButtonAttribute. After that, setting MState or
 * resizing the control only changes RunButtonAttribute, and the bindings carry those changes to
 * the button. MState can only restyle the button once OnApplyTemplate has found it.
 */
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using PCManualScale.Common.DeviceService;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using Melvirix.AutoWeighingSystem.Business.SystemConfig;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    [TemplatePart(Name = "PART_ButtonStart", Type = typeof(Button))]
    public partial class CustomTemplateEx : Control
    {
        /// <summary>
        /// Stays null until OnApplyTemplate finds a Button named PART_ButtonStart in the template,
        /// and MState checks it before touching button attributes.
        /// </summary>
        private Button btnStart;

        /// <summary>
        /// Parameter models and scale objects come in three pairs, Host, Deputy and Liquid; the
        /// parameter fields start as null.
        /// </summary>
        private ScaleGroupParamModel HostScaleParam = null;
        protected AutomaticScalesEx HostScale;

        private ScaleGroupParamModel DeputyScaleParam = null;
        protected AutomaticScalesEx DeputyScale;

        private ScaleGroupParamModel LiquidScaleParam = null;
        protected AutomaticScalesEx LiquidScale;

        protected ISubServer ISubServer;
        protected Channel<Group<Item>> IDeviceChannel;

        private IMonitorDevice IMonitorDeviceRunning;

        private ISubGroup ISubGroupLightsSignal;

        /// <summary>
        /// Light-signal objects in four sets (LSA ON, LSA OFF, LSB ON, LSB OFF), each with
        /// called-material, measurement, discharge-ready and discharge entries.
        /// </summary>
        private LightsSignalEx LSACalledMaterialON;
        private LightsSignalEx LSAMeasurementlON;
        private LightsSignalEx LSADischargeReadyON;
        private LightsSignalEx LSADischargeON;

        private LightsSignalEx LSACalledMaterialOFF;
        private LightsSignalEx LSAMeasurementlOFF;
        private LightsSignalEx LSADischargeReadyOFF;
        private LightsSignalEx LSADischargeOFF;

        private LightsSignalEx LSBCalledMaterialON;
        private LightsSignalEx LSBMeasurementlON;
        private LightsSignalEx LSBDischargeReadyON;
        private LightsSignalEx LSBDischargeON;

        private LightsSignalEx LSBCalledMaterialOFF;
        private LightsSignalEx LSBMeasurementlOFF;
        private LightsSignalEx LSBDischargeReadyOFF;
        private LightsSignalEx LSBDischargeOFF;

        public IPLCRepuestHandshake IPLCRepuestHandshakeACall;
        public IPLCRepuestHandshake IPLCRepuestHandshakeBCall;

        private ISubGroup ISubGroupAlarm = null;

        private ISubGroup ISubGroupPLCControlPoint = null;

        private ISubGroup ISubGroupMeasuringFlag = null;
        /// <summary>
        /// PC-side request handshakes, kept apart from the PLC-side IPLCRepuestHandshake fields
        /// above.
        /// </summary>
        private IPCRequestHandshake IPCRequestHandshakeADischargeComplete;
        private IPCRequestHandshake IPCRequestHandshakeBDischargeComplete;
        private IPCRequestHandshake IPCRequestHandshakeSystemReset;
        protected IPCRequestHandshake IPCRequestHandshakeSmallDischangeStart;

        private Dountdown DountdownPCControlReset;

        private ISubGroup ISubGroupPCControlReset;

        private IPCRequestHandshake IPCRequestHandshakeMeteringStop;

        private ISubGroup ISubGroupPause;

        private ISubGroup ISubGroupPCReady;

        /// <summary>
        /// Item group kept next to the sub-groups for connection state, auto/manual mode and scale
        /// value.
        /// </summary>
        private Group<Item> GroupState;

        private ISubGroup ISubGroupPLCConnectionState;

        private ISubGroup ISubGroupAuto_Manual;

        private ISubGroup ISubGroupScaleValue;

        public IPLCRepuestHandshake IPLCRepuestHandshakeAutoCheck;

        private Dountdown DountdownPCAlarm;

        private ISubGroup ISubGroupPCAlarm = null;

        private ISubGroup ISubGroupBSMaterialBuckets;

        private Dountdown DountdownBucketCoverClosed;

        private ISubGroup ISubGroupBSMaterialBucketsLock = null;

        private ISubGroup ISubGroupBSBucketError = null;

        private SystemFormSetting SystemFactorySetting;

        private FactoryFormSetting factoryFormSetting;

        private Calibration Calibration;

        private CustomScale.ManualValve ManualValveOP;

        private AutoCalibration AutoCalibration;

        private BaseManualTemp BaseMT;
        private BaseManual BaseM;

        private frm_SystemConfig systemConfig;
        private frm_FactoryConfig factoryConfig;
        private frm_SystemConfig2 systemConfig2;
        private frm_CalibrationForMelvirix CalibrationForMelvirix;
        private frm_FactoryScrewConfig factoryScrewConfig;

        protected ArrayList arrLog;
        protected SystemSetting SystemSetting;

        protected string[] strLineNo;

        protected DeviceService DeviceService;

        protected Line Line;

        private BarcodeScanning BarcodeScanning;

        /// <summary>
        /// Overrides the default style key so WPF looks for a theme style keyed on
        /// CustomTemplateEx. That style's template must supply PART_ButtonStart, or OnApplyTemplate
        /// finds no button and the control has no run button.
        /// </summary>
        static CustomTemplateEx()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTemplateEx), new FrameworkPropertyMetadata(typeof(CustomTemplateEx)));
        }

        /// <summary>
        /// Runs each time WPF applies the control template, so the button wiring depends on the
        /// template actually being applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                // A missing part gives null and wiring is skipped. A part of another type makes
                // this cast throw, which the catch below logs, leaving btnStart null.
                btnStart = (Button)GetTemplateChild("PART_ButtonStart");
                if (btnStart != null)
                {
                    btnStart.Click += new RoutedEventHandler(btnStart_Click);
                    // Each binding uses the RunButtonAttribute instance held at this moment as its
                    // Source. Later state and size changes must set properties on that same object
                    // to reach the button.
                    BindingOperations.SetBinding(btnStart, ContentControl.ContentProperty, new Binding("TitleName") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, BackgroundProperty, new Binding("Background") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, ForegroundProperty, new Binding("Foreground") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, IsEnabledProperty, new Binding("Enable") { Source = RunButtonAttribute });
                    BindingOperations.SetBinding(btnStart, FontSizeProperty, new Binding("FontSize") { Source = RunButtonAttribute });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
            }
        }

        /// <summary>
        /// Keeps the button text sized to the control. A zero or negative size is ignored, so the
        /// font size never becomes zero or negative.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            try
            {
                double dWidth = sizeInfo.NewSize.Width;
                double dHeight = sizeInfo.NewSize.Height;
                if (dWidth <= 0 || dHeight <= 0)
                    return;

                //修正按鍵變小時，字體出現捲軸
                RunButtonAttribute.FontSize = (dHeight) / 2.5;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.PLC);
            }
        }

        /// <summary>
        /// Changing the running state restyles the start button from the matching resource string
        /// and color pair.
        /// </summary>
        public SystemEnum.RunningState MState
        {
            get
            {
                return _MState;
            }
            set
            {
                // The backing field is stored first and unconditionally. If btnStart is still
                // null, or a later step throws, the state changes but the button keeps its old
                // look.
                _MState = value;
                if (btnStart != null)
                {
                    try
                    {
                        // Only IDLE, Ready, RUNNING, Pause and MANUAL are handled; any other value
                        // leaves RunButtonAttribute and runningState unchanged. Every handled case
                        // sets Enable to true.
                        switch (value)
                        {
                            case SystemEnum.RunningState.IDLE:
                                // FindResource throws when the key is missing from the application
                                // resources. The catch then logs the error after _MState has
                                // already changed, before runningState is updated.
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0510").ToString();
                                RunButtonAttribute.Background = IDLEBackgroundColor;
                                RunButtonAttribute.Foreground = IDLEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                // runningState mirrors the state value only for the five handled
                                // cases.
                                runningState = SystemEnum.RunningState.IDLE;
                                break;

                            case SystemEnum.RunningState.Ready:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0511").ToString();
                                RunButtonAttribute.Background = READYBackgroundColor;
                                RunButtonAttribute.Foreground = READYForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.Ready;
                                break;

                            case SystemEnum.RunningState.RUNNING:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0512").ToString();
                                RunButtonAttribute.Background = RUNNINGBackgroundColor;
                                RunButtonAttribute.Foreground = RUNNINGForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.RUNNING;
                                break;

                            case SystemEnum.RunningState.Pause:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0513").ToString();
                                RunButtonAttribute.Background = PAUSEBackgroundColor;
                                RunButtonAttribute.Foreground = PAUSEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.Pause;
                                break;

                            case SystemEnum.RunningState.MANUAL:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0515").ToString();
                                RunButtonAttribute.Background = MANUALBackgroundColor;
                                RunButtonAttribute.Foreground = MANUALForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = SystemEnum.RunningState.MANUAL;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.FILE);
                    }
                }
            }
        }

        public TanksNotify TanksRealTime { get; set; }

        /// <summary>
        /// Authority models are supplied from outside through the setter; this control never builds
        /// the list itself.
        /// </summary>
        public List<UserAuthority.Model.AuthModel> listAuthModel { get; set; }

        /// <summary>
        /// 工單變換事件
        /// </summary>
        public event WorkOrderChangeEventArgs WorkOrderChange;

        /// <summary>
        /// Like the other events, this is null until a handler subscribes, so code that raises it
        /// must check for null first.
        /// </summary>
        public event WorkBatchEventArgs WorkBatchChange;

        /// <summary>
        /// 膠料變換事件
        /// </summary>
        public event MaterialMeterChangeEventArgs RubberMaterialChange;

        /// <summary>
        /// 炭黑變換事件
        /// </summary>
        public event MaterialMeterChangeEventArgs HostMaterialChange;

        /// <summary>
        /// Uses CustomActionEventArgs as its delegate type, unlike the work-order and material
        /// events above.
        /// </summary>
        public event CustomActionEventArgs LicenseEvent;
    }
}
