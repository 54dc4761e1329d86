/*
 * Runs a weighing station with a host scale and a deputy scale. It moves each scale's formula
 * sections through metering, discharge and completion, and exchanges handshake flags and results
 * with a separate small-material system over MQTT. A background control loop polls the current
 * work order every 4 seconds and switches the metering, ready and discharging lamps. Call signals
 * promote the single section in Discharge to Discharging and start that scale. PLC completion
 * callbacks then mark sections complete, advance batches and update the work-order state.
 * Handshake values are shared between two objects per handshake: remote copies are set from
 * messages on icmqttHashTableR, and local state is published every 500 ms by WriteThread whenever
 * it differs from the remote copy.
 */
using AutoScale.Model;
using AutoScale.Model.AWS;
using DriverServiceEx;
using ICMQTT;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.CustomModel;
using MQTTClass;
using MQTTnet.Protocol;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using LogType = global::Common.Log.LogType;
using SystemEnum = Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using WorkOrderModel = Melvirix.AutoWeighingSystem.Business.CustomModel.WorkOrderModel;

namespace Melvirix.AutoWeighingSystem.Business.CustomMachine
{
    /// <summary>
    /// 非称量工位
    /// </summary>
    public class SP_MSL_Machine : SP_ML_Machine
    {
        /// <summary>
        /// Publishing client: WriteThread sends every outgoing key set through it on the
        /// "HashtableW" topic. Messages arriving on it carry WeighingRecord and SmallSystem
        /// payloads, which HashtableW_MessageReceived applies to SmallWorkOrder and
        /// SmallSystemState.
        /// </summary>
        ICClient icmqttHashTableW;
        /// <summary>
        /// Receiving client whose messages fill the remote copies of both handshakes (Ready_1..4
        /// and DischargeComplete_1..4). Its connect and disconnect events alone drive the MQTT
        /// connection lamp.
        /// </summary>
        ICClient icmqttHashTableR;
        /// <summary>
        /// Serializes OnDischargeComplete so that completion callbacks for the host and deputy
        /// scales cannot interleave their batch increments, section resets and last-batch checks.
        /// </summary>
        object lockDischargeComplete = new object();
        /// <summary>
        /// Serializes MeteringCompleteJudge. It can be reached from OnScaleMeteringComplete,
        /// SmallMetering and the small-suction completion callback, possibly on different threads
        /// at once.
        /// </summary>
        object lockMeteringComplete = new object();

        /// <summary>
        /// Remote copy of the discharge-complete handshake, written from DischargeComplete_1..4
        /// keys in icmqttHashTableR messages. Its handlers react to those remote transitions.
        /// </summary>
        Handshake HandshakeDischareComplete;
        /// <summary>
        /// Local side of the discharge-complete handshake. WriteThread publishes its Start and
        /// Request as DischargeComplete_1 and _2 until the remote copy reports the same values.
        /// </summary>
        HandshakeState HandshakeStateDischareComplete;

        /// <summary>
        /// Remote copy of the small-material ready handshake, written from Ready_1..4 keys. The
        /// handlers below start and stop the wait for the small work order.
        /// </summary>
        Handshake SmallReadyHandshake;
        /// <summary>
        /// Local side of the ready handshake. Only Receive and Complete are published, as Ready_3
        /// and Ready_4, so the remote side owns Start and Request.
        /// </summary>
        HandshakeState SmallReadyHandshakeState;

        /// <summary>
        /// Loops forever at 500 ms, publishing handshake differences and small-order data.
        /// </summary>
        Thread threadwrite;
        /// <summary>
        /// Loops forever at 4 s, refreshing the six lamp states from the current work order.
        /// </summary>
        Thread threadControl;

        static SP_MSL_Machine()
        {
            // Points WPF's default style lookup for this control type at the CustomTemplateEx
            // style, so the station renders with that shared template instead of one keyed to this
            // class.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SP_MSL_Machine), new FrameworkPropertyMetadata(typeof(CustomTemplateEx)));
        }

        /// <summary>
        /// Builds both MQTT clients with fresh GUID client ids, so the broker sees two independent
        /// sessions from the same station. Both handshakes and their state objects are created
        /// before the two threads start, because WriteThread reads them on its first pass. Both
        /// threads are background threads, so they do not keep the process alive on shutdown.
        /// </summary>
        public SP_MSL_Machine(SystemSetting systemSetting)
            : base(systemSetting)
        {

            // Connection settings come from DeviceService; only the client id differs from the
            // reading client.
            icmqttHashTableW = new ICClient(new ClientOptions()
            {
                clientId = Guid.NewGuid().ToString(),
                IP = DeviceService.IP,
                port = DeviceService.port,
                pwd = DeviceService.pwd,
                uid = DeviceService.uid,
            }, "HashtableW");
            // Inbound messages on this client go to HashtableW_MessageReceived; its connect events
            // have empty handlers.
            icmqttHashTableW.MessageReceived += HashtableW_MessageReceived;
            icmqttHashTableW.Disconnected += HashtableW_Disconnected;
            icmqttHashTableW.Connected += HashtableW_Connected;

            // Receiving client with the same broker settings; it feeds the handshake remote
            // copies.
            icmqttHashTableR = new ICClient(new ClientOptions()
            {
                clientId = Guid.NewGuid().ToString(),
                IP = DeviceService.IP,
                port = DeviceService.port,
                pwd = DeviceService.pwd,
                uid = DeviceService.uid,
            }, "HashtableR");
            icmqttHashTableR.MessageReceived += IcmqttHashTableR_MessageReceived;
            icmqttHashTableR.Disconnected += IcmqttHashTableR_Disconnected;
            icmqttHashTableR.Connected += IcmqttHashTableR_Connected;

            // Which Start/Request/Receive/Complete change raises which event is decided inside
            // Handshake. These handlers only react by adjusting the local
            // HandshakeStateDischareComplete.
            HandshakeDischareComplete = new Handshake();
            HandshakeDischareComplete.HandshakeComplete += HandshakeDischareComplete_HandshakeComplete;
            HandshakeDischareComplete.HandshakeStart += HandshakeDischareComplete_HandshakeStart;
            HandshakeDischareComplete.HandshakeRequest += HandshakeDischareComplete_HandshakeRequest;
            HandshakeDischareComplete.HandshakeReceive += HandshakeDischareComplete_HandshakeReceive;

            HandshakeStateDischareComplete = new HandshakeState();

            // The ready handshake's handlers wait for the small work order to complete, then
            // publish Receive/Complete and start small suction.
            SmallReadyHandshake = new Handshake();
            SmallReadyHandshake.HandshakeComplete += SmallReadyHandshake_HandshakeComplete;
            SmallReadyHandshake.HandshakeStart += SmallReadyHandshake_HandshakeStart;
            SmallReadyHandshake.HandshakeRequest += SmallReadyHandshake_HandshakeRequest;
            SmallReadyHandshake.HandshakeReceive += SmallReadyHandshake_HandshakeReceive;

            SmallReadyHandshakeState = new HandshakeState();  

            // Started last so that every field the loop touches already exists.
            this.threadwrite = new Thread(WriteThread);
            this.threadwrite.IsBackground = true;
            this.threadwrite.Start();

            this.threadControl = new Thread(ControlThread);
            this.threadControl.IsBackground = true;
            this.threadControl.Start();
        }
        /// <summary>
        /// Loads the base PLC items first, then creates the last-batch flag group and its
        /// countdown, which use ISubServer and IDeviceChannel.
        /// </summary>
        protected override void InitLoadPlC()
        {
            base.InitLoadPlC();
            InitLoadDischargeStart();
        }

        /// <summary>
        /// Recomputes all six lamps each pass from section states. Each Flag method only signals on
        /// a change, so repeating a pass with the same states sends nothing. An exception is logged
        /// and the loop continues after the sleep, so lamp updates can lag up to about 4 seconds
        /// behind section changes.
        /// </summary>
        private void ControlThread(object obj)
        {
            while (true)
            {
                try
                {
                    // Same guard used throughout: a missing order, missing formula list or empty
                    // list counts as "nothing running".
                    if (CurrentWorkOrder != null && CurrentWorkOrder.listScaleFormulas != null && CurrentWorkOrder.listScaleFormulas.Count > 0)
                    {
                        //主磅称量区
                        bool MeteringFlag = MeteringLight(ScaleType.HostScale);
                        ScaleMeteringFlag(MeteringFlag);
                        bool BMeteringFlag = MeteringLight(ScaleType.DeputyScale);
                        BScaleMeteringFlag(BMeteringFlag);
                        //判断备妥
                        //主排料备妥
                        bool DischargeReady = ButtonDischargeJudge(ScaleType.HostScale, false);
                        ScaleDischargeReadyFlag(DischargeReady);
                        //副排料备妥
                        bool BDischargeReady = ButtonDischargeJudge(ScaleType.DeputyScale, false);
                        BScaleDischargeReadyFlag(BDischargeReady);
                        //主排料区
                        bool DischargeFlag = DischargeLight(ScaleType.HostScale);
                        ScaleDischargeFlag(DischargeFlag);
                        //副排料区
                        bool BDischargeFlag = DischargeLight(ScaleType.DeputyScale);
                        BScaleDischargeFlag(BDischargeFlag);

                    }
                    else
                    {
                        // With no order, every lamp is driven off. Because the Flag methods
                        // compare with LightsNotify first, lamps that are already off produce no
                        // signal or log.
                        ScaleMeteringFlag(false);
                        BScaleMeteringFlag(false);
                        ScaleDischargeReadyFlag(false);
                        BScaleDischargeReadyFlag(false);
                        ScaleDischargeFlag(false);
                        BScaleDischargeFlag(false);
                    }
                }
                catch (Exception ex)
                {
                    global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                }
                // Fixed poll period for the lamp loop.
                Thread.Sleep(4000);
            }
        }

       
        /// <summary>
        /// B线计量灯号
        /// </summary>
        /// <param name="Metering">计量状态</param>
        protected void BScaleMeteringFlag(bool Metering)
        {
            try
            {
                if (Metering)
                {
                    if (!LightsNotify.BMetering)
                    {
                       LightsSignal(LightsSignalEnum.BMeasurement, true);
                       arrLog = new ArrayList();
                       arrLog.Add("B线计量中灯号ON");
                       global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    }
                }
                else
                {
                    if (LightsNotify.BMetering)
                    {
                        LightsSignal(LightsSignalEnum.BMeasurement, false);
                        arrLog = new ArrayList();
                        arrLog.Add("B线计量中灯号OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// B线排料灯号
        /// </summary>
        /// <param name="Discharge">排料状态</param>
        protected void BScaleDischargeFlag(bool Discharge)
        {
            try
            {
                if (Discharge)
                {
                    if (!LightsNotify.BDischarge)
                    {
                        LightsSignal(LightsSignalEnum.BDischarge, true);
                        arrLog = new ArrayList();
                        arrLog.Add("B线排料中灯号ON");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    }
                }
                else
                {
                    if (LightsNotify.BDischarge)
                    {
                        LightsSignal(LightsSignalEnum.BDischarge, false);
                        arrLog = new ArrayList();
                        arrLog.Add("B线排料中灯号OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// B线备妥灯号
        /// </summary>
        /// <param name="DischargeReady">备妥状态</param>
        protected void BScaleDischargeReadyFlag(bool DischargeReady)
        {
            try
            {
                if (DischargeReady)
                {
                    if (!LightsNotify.BDischargeReady)
                    {
                        LightsSignal(LightsSignalEnum.BDischargeReady, true);
                        arrLog = new ArrayList();
                        arrLog.Add("B线备妥中灯号ON");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    }
                }
                else
                {
                    if (LightsNotify.BDischargeReady)
                    {
                        LightsSignal(LightsSignalEnum.BDischargeReady, false);
                        arrLog = new ArrayList();
                        arrLog.Add("B线备妥中灯号OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

       #region 叫料信号处理

        /// <summary>
        /// Local and remote call signals for line A take the same path. The source only shows up in
        /// OnCallA's log lines, which record the local and remote machine flags.
        /// </summary>
        protected override void OnLocalCallA()
        {
            OnCallA();
        }

        protected override void OnRemoteCallA()
        {
            OnCallA();
        }

        /// <summary>
        /// Local and remote call signals for line B both go to OnCallB.
        /// </summary>
        protected override void OnLocalCallB()
        {
            OnCallB();
        }

        protected override void OnRemoteCallB()
        {
            OnCallB();
        }
      
        /// <summary>
        /// 处理A叫料信号
        /// </summary>
        private void OnCallA()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("A 叫料信号 执行判断");
                arrLog.Add(string.Format("机台本地{0}",MachineParametersNotify.Loacl));
                arrLog.Add(string.Format("机台远端{0}",MachineParametersNotify.Remote));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "ACALL");
                //称量中
                if (MachineParametersNotify.Measurement)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("A,执行排料判断");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "ACALL");
                    //判断A 是否可以排料
                    bool DischargeFlag = ButtonDischargeJudge(ScaleType.HostScale,true);
                    if (DischargeFlag)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("可以排料,执行排料");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "ACALL");
                        //执行排料
                        DischargeRun(ScaleType.HostScale);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("A 不可以排料");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "ACALL");
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex,LogType.Exception);
            }
        }

        /// <summary>
        /// 处理B叫料信号
        /// </summary>
        private void OnCallB()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("B 叫料信号 执行判断");
                arrLog.Add(string.Format("机台本地{0}", MachineParametersNotify.Loacl));
                arrLog.Add(string.Format("机台远端{0}", MachineParametersNotify.Remote));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BCALL");
                //称量中
                if (MachineParametersNotify.Measurement)
                { 
                    arrLog = new ArrayList();
                    arrLog.Add("B,执行排料判断");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BCALL");
                    //判断B 是否可以排料
                    bool DischargeFlag = ButtonDischargeJudge(ScaleType.DeputyScale,true);
                    if (DischargeFlag)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("可以排料,执行排料");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BCALL");
                        //执行排料
                        DischargeRun(ScaleType.DeputyScale);
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("不可以排料");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BCALL");
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex,LogType.Exception);
            }
        }

        #endregion

        #region 通用方法
        /// <summary>
        /// 排料备妥按钮判断 主副磅均排完料，等待叫料信号，排料备妥灯亮
        /// </summary>
        /// <param name="ScaleType"></param>
        /// <returns></returns>
        protected bool ButtonDischargeJudge(ScaleType ScaleType,bool IsDischarge=true)
        {
            try
            {
                bool IsButtonDischarge = false;
                if (CurrentWorkOrder != null && CurrentWorkOrder.listScaleFormulas != null && CurrentWorkOrder.listScaleFormulas.Count > 0)
                {
                    if (IsDischarge)
                    {
                        #region 排料备妥按钮
                        //获取当前排料磅秤实体
                        ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType).FirstOrDefault();
                        // Deputy rule: it may not reach the host's current batch while the host is
                        // still metering.
                        if (ScaleType == ScaleType.DeputyScale)
                        {
                            if (CurrentWorkOrder.listScaleFormulas.Count(s => s.ScaleType == ScaleType.HostScale) > 0)
                            {
                                var HostScaleFormula = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType.HostScale).FirstOrDefault();
                                // Example: the host is at batch 3 with MeteringEnd false. A deputy
                                // at batch 3 is blocked, and a deputy at batch 2 goes on to the
                                // section check. Once the host has ended metering, the deputy may
                                // discharge at any batch.
                                if ((scaleFormulaModel.CurrentBatch >= HostScaleFormula.CurrentBatch) && (!HostScaleFormula.MeteringEnd))
                                {
                                    IsButtonDischarge = false;
                                }
                                else
                                {
                                    if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                    {
                                         // Exactly one section must be waiting; a scale with two
                                         // sections both in Discharge is not allowed to start.
                                         if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                        {
                                            IsButtonDischarge = true;
                                        }
                                    }
                                    else
                                    {
                                        IsButtonDischarge = false;
                                    }
                                }
                            }
                            else
                            {
                                if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                {
                                    if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                    {
                                        IsButtonDischarge = true;
                                    }
                                }
                                else
                                {
                                    IsButtonDischarge = false;
                                }
                            }
                        }
                        else
                        {
                            // Host rule: the host may be at most one batch ahead of the deputy.
                            if (CurrentWorkOrder.listScaleFormulas.Count(s => s.ScaleType == ScaleType.DeputyScale) > 0)
                            {
                                var DScaleFormula = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType.DeputyScale).FirstOrDefault();
                                // Example: deputy at batch 3. A host at batch 4 gives 4 > 4 false
                                // and may discharge; a host at batch 5 gives 5 > 4 true and waits
                                // for the deputy.
                                if ((scaleFormulaModel.CurrentBatch > (DScaleFormula.CurrentBatch) + 1))
                                {
                                    IsButtonDischarge = false;
                                }
                                else
                                {
                                    if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                    {
                                        if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                        {
                                            IsButtonDischarge = true;
                                        }
                                    }
                                    else
                                    {
                                        IsButtonDischarge = false;
                                    }
                                }
                            }
                            else
                            {
                                if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                {
                                    if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                    {
                                        IsButtonDischarge = true;
                                    }
                                }
                                else
                                {
                                    IsButtonDischarge = false;
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 计量按钮

                        //获取当前排料磅秤实体
                        ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType).FirstOrDefault();
                        if (ScaleType == ScaleType.DeputyScale)
                        {
                            if (CurrentWorkOrder.listScaleFormulas.Count(s => s.ScaleType == ScaleType.HostScale) > 0)
                            {
                                var HostScaleFormula = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType.HostScale).FirstOrDefault();
                                if ((scaleFormulaModel.CurrentBatch >= HostScaleFormula.CurrentBatch) && (!HostScaleFormula.MeteringEnd))
                                {
                                    IsButtonDischarge = false;
                                }
                                else
                                {
                                    if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                    {
                                        if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                        {
                                            IsButtonDischarge = true;
                                        }
                                    }
                                    else
                                    {
                                        IsButtonDischarge = false;
                                    }
                                }
                            }
                            else
                            {
                                if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                {
                                    if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                    {
                                        IsButtonDischarge = true;
                                    }
                                }
                                else
                                {
                                    IsButtonDischarge = false;
                                }
                            }
                        }
                        else
                        {
                            if (CurrentWorkOrder.listScaleFormulas.Count(s => s.ScaleType == ScaleType.DeputyScale) > 0)
                            {
                                var DScaleFormula = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType.DeputyScale).FirstOrDefault();
                                // Same one-batch lead limit for the host as in the discharge
                                // branch.
                                if ((scaleFormulaModel.CurrentBatch > (DScaleFormula.CurrentBatch) + 1))
                                {
                                    IsButtonDischarge = false;
                                }
                                else
                                {
                                    if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                    {
                                        if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                        {
                                            IsButtonDischarge = true;
                                        }
                                    }
                                    else
                                    {
                                        IsButtonDischarge = false;
                                    }
                                }
                            }
                            else
                            {
                                if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                                {
                                    if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                                    {
                                        IsButtonDischarge = true;
                                    }
                                }
                                else
                                {
                                    IsButtonDischarge = false;
                                }
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    // No running order means nothing can be ready or discharged.
                    IsButtonDischarge = false;
                }
                return IsButtonDischarge;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// 计量称量区灯号
        /// </summary>
        /// <param name="ScaleType">磅秤类型</param>
        protected bool MeteringLight(SystemEnum.ScaleType ScaleType)
        {
            bool flag = false;
            try
            {

                if (CurrentWorkOrder != null && CurrentWorkOrder.listScaleFormulas != null && CurrentWorkOrder.listScaleFormulas.Count > 0)
                {
                    ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType).FirstOrDefault();
                    if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                    {
                        if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Metering) > 0)
                        {
                            flag = true;
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                return flag;
            }
        }

        /// <summary>
        /// 排料区控制函数
        /// </summary>
        /// <param name="ScaleType">磅秤类型</param>
        protected bool DischargeLight(SystemEnum.ScaleType ScaleType)
        {
            bool flag = false;
            try
            {
                if (CurrentWorkOrder != null && CurrentWorkOrder.listScaleFormulas != null && CurrentWorkOrder.listScaleFormulas.Count > 0)
                {
                    ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType).FirstOrDefault();
                    if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                    {
                        if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharging) > 0)
                        {
                            flag = true;
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                return flag;
            }
        }

        /// <summary>
        /// DischargeRun
        /// </summary>
        protected void DischargeRun(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add(string.Format("{0}磅开始排料", ScaleType.ToString()));
                if (CurrentWorkOrder != null && CurrentWorkOrder.listScaleFormulas != null && CurrentWorkOrder.listScaleFormulas.Count > 0)
                {
                    ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType).FirstOrDefault();
                    if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                    {
                        if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge) == 1)
                        {
                            SectionFormulaModel SectionFormulaModel = scaleFormulaModel.listSectionFormulas.Where(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharge).FirstOrDefault();
                            if (SectionFormulaModel != null)
                            {
                                // This state change is what OnDischargeComplete later looks for
                                // when the PLC reports completion.
                                SectionFormulaModel.sectionFormulaState = SectionFormulaEnum.Discharging;
                                arrLog.Add(string.Format("工单号{0},批次{1}，排料段{2}", CurrentWorkOrder.WorkOrderNo, scaleFormulaModel.CurrentBatch, SectionFormulaModel.Section));
                                arrLog.Add(string.Format("排料磅秤{0}", ScaleType.ToString()));
                                arrLog.Add("修改为正在排料");
                                switch (ScaleType)
                                {
                                    case SystemEnum.ScaleType.RubberScale:
                                        break;
                                    case SystemEnum.ScaleType.HostScale:
                                        // Host and deputy each have their own scale object; only
                                        // these two receive a discharge command here.
                                        HostScale.DischargeRun();
                                        break;
                                    case SystemEnum.ScaleType.DeputyScale:
                                        DeputyScale.DischargeRun();
                                        break;
                                    case SystemEnum.ScaleType.LiquidScale:
                                        break;
                                }                         
                            }
                        }
                    }
                }
                // The log is written whether or not a section was started.
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "Station");
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 处理排料完成
        /// </summary>
        private void OnDischargeComplete(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                lock (lockDischargeComplete)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("计量磅秤排料完成");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station,ScaleType.ToString());
                    if (CurrentWorkOrder != null && CurrentWorkOrder.listScaleFormulas != null && CurrentWorkOrder.listScaleFormulas.Count > 0)
                    {
                        ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType).FirstOrDefault();
                        if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                        {
                            //修改 排料段完成状态
                            SectionFormulaModel SectionFormulaModel = scaleFormulaModel.listSectionFormulas.Where(kr => kr.sectionFormulaState == SectionFormulaEnum.Discharging).FirstOrDefault();
                            if (SectionFormulaModel != null)
                            {
                                SectionFormulaModel.sectionFormulaState = SectionFormulaEnum.DischargeComplete;
                            }
                            // The batch advances only when every section, not just this one, has
                            // finished discharging.
                            if (scaleFormulaModel.listSectionFormulas.Count(scs => scs.sectionFormulaState == SectionFormulaEnum.DischargeComplete) == scaleFormulaModel.listSectionFormulas.Count)
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("所有段计量完成,并排料结束");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                // Example: Batch 5 with CurrentBatch 3 moves to 4, and every
                                // section returns to DownloadFormula. At CurrentBatch 5 there is
                                // no next batch, so MeteringEnd is set instead.
                                if (scaleFormulaModel.CurrentBatch < scaleFormulaModel.Batch)
                                {
                                    scaleFormulaModel.CurrentBatch = scaleFormulaModel.CurrentBatch + 1;
                                    arrLog = new ArrayList();
                                    arrLog.Add(string.Format("磅秤批次加 1 ,当前批次{0}", scaleFormulaModel.CurrentBatch));
                                    arrLog.Add("段计量状态修改为等待计量中");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                    // Resetting to DownloadFormula is what makes the check below
                                    // restart metering for the new batch.
                                    scaleFormulaModel.listSectionFormulas.ForEach(scs =>scs.sectionFormulaState = SectionFormulaEnum.DownloadFormula);
                                    // The work order's CurrentBatch tracks the furthest batch
                                    // reached by any scale, so it never moves backwards when the
                                    // slower scale advances.
                                    if (scaleFormulaModel.CurrentBatch > CurrentWorkOrder.CurrentBatch)
                                    {
                                        CurrentWorkOrder.CurrentBatch = scaleFormulaModel.CurrentBatch;
                                    }
                                    //修改当前批次用于mqtt 传送
                                    if (ScaleType == SystemEnum.ScaleType.HostScale)
                                    {
                                        // The real-time values are what is sent over MQTT; the
                                        // small-material order follows the host scale's batch
                                        // number.
                                        HostRealTimeValue.CurrentBatch = scaleFormulaModel.CurrentBatch;
                                        //修改小料当前批次
                                        if ((SmallWorkOrder != null)&&(!string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo)))
                                        {
                                            SmallWorkOrder.Batch = scaleFormulaModel.CurrentBatch;
                                        }
                                    }
                                    else if (ScaleType == SystemEnum.ScaleType.DeputyScale)
                                    {
                                        DeputyRealTimeValue.CurrentBatch = scaleFormulaModel.CurrentBatch;
                                    }
                                }
                                else
                                {
                                    arrLog = new ArrayList();
                                    arrLog.Add("连续计量，磅秤计量已结束");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                    scaleFormulaModel.MeteringEnd = true;

                                    if (ScaleType == SystemEnum.ScaleType.HostScale)
                                    {
                                        // Zero marks the scale as having no active batch in the
                                        // real-time data.
                                        HostRealTimeValue.CurrentBatch = 0;
                                    }
                                    else if (ScaleType == SystemEnum.ScaleType.DeputyScale)
                                    {
                                        DeputyRealTimeValue.CurrentBatch = 0;
                                    }
                                }
                            }
                            // Any section back in DownloadFormula means a new batch is ready.
                            // MeasurementStart(1) starts metering. Only the host path sets
                            // Metering, which lets WriteThread send the small-order data again.
                            if (scaleFormulaModel.listSectionFormulas.Count(scs => scs.sectionFormulaState == SectionFormulaEnum.DownloadFormula) > 0)
                            {
                                arrLog = new ArrayList();
                                arrLog.Add("有待计量的段，执行写入计量旗标");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                switch (ScaleType)
                                {
                                    case SystemEnum.ScaleType.RubberScale:
                                        break;
                                    case SystemEnum.ScaleType.HostScale:
                                        HostScale.MeasurementStart(1);
                                        Metering = true;
                                        break;
                                    case SystemEnum.ScaleType.DeputyScale:
                                        DeputyScale.MeasurementStart(1);
                                        break;
                                    case SystemEnum.ScaleType.LiquidScale:
                                        break;
                                }
                               
                            }
                        }
                        //主磅 排料完成
                        if (scaleFormulaModel.ScaleType == SystemEnum.ScaleType.HostScale)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add(string.Format("{0}排料完成", scaleFormulaModel.ScaleType.ToString()));
                            arrLog.Add(string.Format("主磅完成状态{0}", scaleFormulaModel.MeteringEnd));
                            ScaleFormulaModel DeputyFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == SystemEnum.ScaleType.DeputyScale).FirstOrDefault();
                            if (DeputyFormulaModel != null)
                            {
                                arrLog.Add(string.Format("副磅当前批次{0},副磅目标批次{1}", DeputyFormulaModel.CurrentBatch, DeputyFormulaModel.Batch));
                            }
                            //排料完成 判断主磅是否计量完成
                            //如果主磅计量完成，判断副磅 是否已经达到主磅目标批次
                            if (scaleFormulaModel.MeteringEnd)
                            {
                                //如果主磅计量已经完成，且副磅都已到达目标批次，通知PLC主磅排料完成
                                if (DeputyFormulaModel != null)
                                {
                                    // The deputy passes when CurrentBatch + 1 is not below Batch.
                                    // Example with Batch 5: a deputy at 4 gives 5 < 5 false and
                                    // the flag is written; a deputy at 3 gives 4 < 5 true and the
                                    // host waits for the deputy's own completion. Without a deputy
                                    // formula nothing is written here.
                                    if (!(DeputyFormulaModel.CurrentBatch + 1 < DeputyFormulaModel.Batch))
                                    {
                                        // DischargeFlag(1) writes the last-batch flag
                                        // asynchronously. PCReset then clears queues, the order
                                        // list and handshake state.
                                        DischargeFlag(1);
                                        PCReset(false);
                                    }
                                }
                            }
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "Station");
                        }
                        //副磅 排料完成
                        else if (scaleFormulaModel.ScaleType == SystemEnum.ScaleType.DeputyScale)
                        {
                            ScaleFormulaModel HostFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == SystemEnum.ScaleType.HostScale).FirstOrDefault();
                            arrLog = new ArrayList();
                            if (HostFormulaModel != null)
                            {
                                arrLog.Add(string.Format("{0}排料完成", HostFormulaModel.ScaleType.ToString()));
                            }
                            arrLog.Add(string.Format("副磅当前批次{0},副磅目标批次{1}", scaleFormulaModel.CurrentBatch, scaleFormulaModel.Batch));
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "Station");
                            //如果主磅计量已经完成，且副磅都已到达目标批次，通知PLC主磅排料完成
                            if (HostFormulaModel != null && HostFormulaModel.MeteringEnd && scaleFormulaModel.CurrentBatch == scaleFormulaModel.Batch)
                            {
                                DischargeFlag(1);
                                PCReset(false);
                            }
                        }
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("未查询到当前磅秤信息或正在计量的工单  OnDischargeComplete");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 手动复归开关
        /// </summary>
        /// <param name="value"></param>
        public void PCReset(bool value)
        {
            try
            {
                //清空队列
                CallSelectQueue.Clear();
                FeedingSelectQueue.Clear();
                RubberFeedingQueue.Clear();
                listWorkOrders.Clear();
          
                MixerRealTimeValueNotify.CurrentProcessConfig.Dispose();

                UpdateWorkOrderResetState();        
                base.OnSystemReset(true);


                // Clearing the local ready flags makes WriteThread publish Ready_3 and Ready_4 as
                // 0 while the remote side still reports 1.
                SmallReadyHandshakeState.Receive = false;
                SmallReadyHandshakeState.Complete = false;
                // These are remote copies; the next DischargeComplete_3 or _4 message on
                // icmqttHashTableR overwrites them.
                HandshakeDischareComplete.Receive = false;
                HandshakeDischareComplete.Complete = false;

                PCReady(false);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        #endregion       

        #region 计量工艺
        /// <summary>
        /// 段配方计量完成方式(老工艺)
        /// </summary>
        /// <param name="ScaleType">配方类型</param>
        protected void OnScaleMeteringCompleteBak(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                // 获取主磅Scale
                int Scale = 0;
                switch (ScaleType)
                {
                    case SystemEnum.ScaleType.RubberScale:
                        break;
                    case SystemEnum.ScaleType.HostScale:
                        Scale = 0;
                        break;                  
                    case SystemEnum.ScaleType.DeputyScale:
                        Scale = 1;
                        break;
                    case SystemEnum.ScaleType.LiquidScale:
                        Scale = 2;
                        break;
                }
                if (Scale == 0)
                {
                    //小料称量
                    if ((SmallWorkOrder == null)||(string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo)))
                    {
                        ScaleMeteringFlag(false);
                    }
                }
                else
                {
                    // Guards the index: a setting shorter than the index skips all handling.
                    if (SystemSetting.ScaleType.Count() > Scale)
                    {
                        // An "L" entry with liquidMSection enabled means this scale discharges
                        // through a middle bucket.
                        if ((SystemSetting.ScaleType[Scale].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                        {

                            ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType).FirstOrDefault();
                            if (scaleFormulaModel != null)
                            {
                                // While a section is still in MiddleDischarge the bucket holds
                                // material, so the scale only logs and waits.
                                SectionFormulaModel MiddleFormulas = scaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                                if (MiddleFormulas != null)
                                {
                                    //中间桶排料中，等待
                                    arrLog = new ArrayList();
                                    arrLog.Add(ScaleType + "中间桶有料,磅秤等待下料");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                }
                                else
                                {
                                    // With the bucket empty, writing DischargeFlag(0) tells the
                                    // PLC to empty the scale into the bucket.
                                    switch (ScaleType)
                                    {
                                        case SystemEnum.ScaleType.HostScale:
                                            arrLog = new ArrayList();
                                            arrLog.Add(string.Format("多段主磅开始通知PLC排料旗标"));
                                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                            HostScale.DischargeFlag(0);
                                            break;
                                        case SystemEnum.ScaleType.DeputyScale:
                                            arrLog = new ArrayList();
                                            arrLog.Add(string.Format("多段副磅开始通知PLC排料旗标"));
                                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                            DeputyScale.DischargeFlag(0);
                                            break;
                                        case SystemEnum.ScaleType.LiquidScale:
                                            arrLog = new ArrayList();
                                            arrLog.Add(string.Format("多段液磅开始通知PLC排料旗标"));
                                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                            LiquidScale.DischargeFlag(0);
                                            break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //执行 判断配方磅秤所有配方是否已完成，完成则执行下料
                            MeteringCompleteDischargeJudge();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 段配方计量完成方式
        /// </summary>
        /// <param name="ScaleType">配方类型</param>
        protected override void OnScaleMeteringComplete(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                // 获取主磅Scale
                int Scale = 0;
                switch (ScaleType)
                {
                    case SystemEnum.ScaleType.RubberScale:
                        break;
                    case SystemEnum.ScaleType.HostScale:
                        Scale = 0;
                        break;
                    case SystemEnum.ScaleType.DeputyScale:
                        Scale = 1;
                        break;
                    case SystemEnum.ScaleType.LiquidScale:
                        Scale = 2;
                        break;
                }
                if (Scale == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("主磅计量完成");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                    //小料称量
                    if ((SmallWorkOrder == null)||(string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo)))
                    {
                        ScaleMeteringFlag(false);
                    }
                    
                    //写入计量旗标
                    SmallMetering();
                   
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("副磅计量完成");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
         
                    MeteringCompleteJudge(ScaleType);

                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 计量完成判断
        /// </summary>
        /// <param name="ScaleType"></param>
        protected void MeteringCompleteJudge(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                lock (lockMeteringComplete)
                {

                    arrLog = new ArrayList();
                    arrLog.Add(string.Format("{0}计量完成", ScaleType.ToString()));
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                    if (CurrentWorkOrder != null && CurrentWorkOrder.listScaleFormulas != null && CurrentWorkOrder.listScaleFormulas.Count > 0)
                    {
                        ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType == ScaleType).FirstOrDefault();
                        // The first formula with a different scale type. In a host/deputy order
                        // this is the other scale.
                        ScaleFormulaModel scaleFormulaModelAnother = CurrentWorkOrder.listScaleFormulas.Where(s => s.ScaleType != ScaleType).FirstOrDefault();
                        if (scaleFormulaModel != null && scaleFormulaModel.listSectionFormulas != null)
                        {
                            //修改计量完成 的段配方称量标识
                            if (scaleFormulaModel.listSectionFormulas.Count(kr => kr.sectionFormulaState == SectionFormulaEnum.MeteringComplete) == 1)
                            {
                                SectionFormulaModel SectionFormulaModel = scaleFormulaModel.listSectionFormulas.Where(kr => kr.sectionFormulaState == SectionFormulaEnum.MeteringComplete).FirstOrDefault();
                                if (SectionFormulaModel != null)
                                {
                                    SectionFormulaModel.sectionFormulaState = SectionFormulaEnum.Discharge;

                                    arrLog.Add(string.Format("工单号{0},批次{1}，排料段{2}", CurrentWorkOrder.WorkOrderNo, scaleFormulaModel.CurrentBatch, SectionFormulaModel.Section));
                                    arrLog.Add(string.Format("排料磅秤{0}", ScaleType.ToString()));
                                    arrLog.Add("修改为计量完成待排料");
                                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                }
                            }
                            // Compares by enum order: a count of zero means no section is in any
                            // state ordered before MeteringComplete. The scale's current batch is
                            // then fully metered.
                            if (scaleFormulaModel.listSectionFormulas.Count(s => s.sectionFormulaState < SectionFormulaEnum.MeteringComplete) == 0)
                            {
                                if (scaleFormulaModelAnother != null)
                                {

                                    //当前计量批次小于 另一磅秤当前批次，
                                    if (scaleFormulaModel.CurrentBatch < (scaleFormulaModelAnother.CurrentBatch))
                                    {
                                        //检查是否是最后一次计量，是的话，批次修改为工单完成批次
                                        if ((scaleFormulaModel.Batch >= scaleFormulaModel.FinishBatch))
                                        {
                                            WorkOrderCompletionModel workOrderCompletionModel = new WorkOrderCompletionModel();
                                            workOrderCompletionModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                                            workOrderCompletionModel.Batch = scaleFormulaModel.CurrentBatch;
                                            AddWorkOrderCompletion(workOrderCompletionModel);
                                            //修改数据库完成批次字段
                                            bool IsUpdateWorkOrderFinishBatch = b_WorkOrder.UpdateWorkOrderFinishBatch(new WorkOrderModel() { FinishBatchNum = workOrderCompletionModel.Batch, WorkOrderNo = CurrentWorkOrder.WorkOrderNo });
                                        }
                                        //当前批次不小于工单完成批次，修改工单完成状态
                                        if ((scaleFormulaModel.CurrentBatch >= CurrentWorkOrder.FinishBatch))
                                        {
                                            // OrderState is Completion when FinishBatch has
                                            // reached Batch or the order is flagged isComplete,
                                            // and Stop otherwise.
                                            OnUpdateWorkOrderState(new WorkOrderModel() { OrderState = (CurrentWorkOrder.FinishBatch >= CurrentWorkOrder.Batch) ? (int)OrderState.Completion : (CurrentWorkOrder.isComplete ? (int)OrderState.Completion : (int)OrderState.Stop), WorkOrderNo = CurrentWorkOrder.WorkOrderNo });
                                        }
                                    }
                                    //当前计量批次等于 另一磅秤当前批次，
                                    else if (scaleFormulaModel.CurrentBatch == scaleFormulaModelAnother.CurrentBatch)
                                    {
                                        if (scaleFormulaModelAnother.listSectionFormulas != null && scaleFormulaModelAnother.listSectionFormulas.Count(s => s.sectionFormulaState < SectionFormulaEnum.MeteringComplete) == 0)
                                        {
                                            if (scaleFormulaModel.Batch >= scaleFormulaModel.FinishBatch)
                                            {
                                                WorkOrderCompletionModel workOrderCompletionModel = new WorkOrderCompletionModel();
                                                workOrderCompletionModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                                                workOrderCompletionModel.Batch = scaleFormulaModel.CurrentBatch;
                                                AddWorkOrderCompletion(workOrderCompletionModel);
                                                //修改数据库完成批次字段
                                                bool IsUpdateWorkOrderFinishBatch = b_WorkOrder.UpdateWorkOrderFinishBatch(new WorkOrderModel() { FinishBatchNum = workOrderCompletionModel.Batch, WorkOrderNo = CurrentWorkOrder.WorkOrderNo });
                                            }
                                            //当前批次不小于工单完成批次，修改工单完成状态
                                            if (scaleFormulaModel.CurrentBatch >= CurrentWorkOrder.FinishBatch)
                                            {
                                                OnUpdateWorkOrderState(new WorkOrderModel() { OrderState = (CurrentWorkOrder.FinishBatch >= CurrentWorkOrder.Batch) ? (int)OrderState.Completion : (CurrentWorkOrder.isComplete ? (int)OrderState.Completion : (int)OrderState.Stop), WorkOrderNo = CurrentWorkOrder.WorkOrderNo });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if ((scaleFormulaModel.Batch >= scaleFormulaModel.FinishBatch))
                                    {
                                        WorkOrderCompletionModel workOrderCompletionModel = new WorkOrderCompletionModel();
                                        workOrderCompletionModel.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                                        workOrderCompletionModel.Batch = scaleFormulaModel.CurrentBatch;
                                        AddWorkOrderCompletion(workOrderCompletionModel);
                                        //修改数据库完成批次字段
                                        bool IsUpdateWorkOrderFinishBatch = b_WorkOrder.UpdateWorkOrderFinishBatch(new WorkOrderModel() { FinishBatchNum = workOrderCompletionModel.Batch, WorkOrderNo = CurrentWorkOrder.WorkOrderNo });
                                    }
                                    //当前批次不小于工单完成批次，修改工单完成状态
                                    if (scaleFormulaModel.CurrentBatch >= CurrentWorkOrder.FinishBatch)
                                    {
                                        OnUpdateWorkOrderState(new WorkOrderModel() { OrderState = (CurrentWorkOrder.FinishBatch >= CurrentWorkOrder.Batch) ? (int)OrderState.Completion : (CurrentWorkOrder.isComplete ? (int)OrderState.Completion : (int)OrderState.Stop), WorkOrderNo = CurrentWorkOrder.WorkOrderNo });
                                    }
                                }

                                // This log is written for any fully metered scale, even when the
                                // other scale made the completion wait.
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("{0}磅秤所有段计量完成", scaleFormulaModel.ScaleType.ToString()));
                                arrLog.Add(string.Format("工单号{0},批次{1}", CurrentWorkOrder.WorkOrderNo, scaleFormulaModel.CurrentBatch));
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }
        #endregion 计量工艺

        #region 排料工艺
        /// <summary>
        /// Starts discharge of section Step on every AutoDischarge scale that has that section.
        /// Each scale gets a BackgroundWorker that waits the section's Interval in seconds, then
        /// either starts the middle bucket or writes the scale's discharge flag. The method returns
        /// right after queuing the workers and lights the discharging lamp without waiting for
        /// them.
        /// </summary>
        protected override void MainSacleDischarge(int Step)
        {
            try
            {
                //清空
                FeedingSelectQueue.Clear();

                if (LightsNotify.ADischargeReady)
                {
                    ScaleDischargeReadyFlag(false);
                }
                // itemSf is declared inside the loop, so each worker's delegate captures its own
                // scale's section, not the last one in the loop.
                foreach (ScaleFormulaModel itemsft in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                {
                    if (itemsft.listSectionFormulas != null)
                    {
                        SectionFormulaModel itemSf = itemsft.listSectionFormulas.Where(sec => sec.Section == Step).FirstOrDefault();
                        if (itemSf != null)
                        {
                            switch (itemsft.ScaleType)
                            {
                                case SystemEnum.ScaleType.HostScale:
                                    using (BackgroundWorker bw = new BackgroundWorker())
                                    {
                                        bw.DoWork += delegate (object send, DoWorkEventArgs args)
                                        {
                                            // Example: Interval 3 holds the worker for 3000 ms
                                            // before any flag is written. Interval 0 writes
                                            // immediately on the worker thread.
                                            Thread.Sleep(itemSf.Interval * 1000);
                                            //主磅排料
                                            arrLog = new ArrayList();
                                            // Guards index 0 of SystemSetting.ScaleType before
                                            // reading the host's scale letter.
                                            if (SystemSetting.ScaleType.Count() > 0)
                                            {
                                                // 中间桶液体下料方式，回写主副磅中间桶排料旗标
                                                if ((SystemSetting.ScaleType[0].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                                                {
                                                    arrLog.Add("单段排料，液体中间桶启动");
                                                    HostScale.MiddleDischargeStart();
                                                }
                                                else
                                                {

                                                    // If the host's middle bucket is already
                                                    // discharging, no discharge flag is written for this
                                                    // step.
                                                    if (!HostRealTimeValue.isMiddleDischarge)
                                                    {
                                                        arrLog.Add("主磅排料启动,开始写入排料旗标");
                                                        HostScale.DischargeFlag(0);
                                                    }
                                                }
                                            }
                                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, itemsft.ScaleType.ToString());
                                            args.Result = 0;
                                        };

                                        bw.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                                        {
                                            bw.Dispose();
                                        };

                                        bw.RunWorkerAsync();
                                    }
                                    break;
                                case SystemEnum.ScaleType.DeputyScale:
                                    using (BackgroundWorker bw = new BackgroundWorker())
                                    {
                                        bw.DoWork += delegate (object send, DoWorkEventArgs args)
                                        {
                                            Thread.Sleep(itemSf.Interval * 1000);
                                            //副磅排料
                                            arrLog = new ArrayList();
                                            // Index 1 holds the deputy scale's letter.
                                            if (SystemSetting.ScaleType.Count() > 1)
                                            {
                                                if ((SystemSetting.ScaleType[1].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                                                {
                                                    arrLog.Add("单段排料，液体中间桶启动");
                                                    DeputyScale.MiddleDischargeStart();
                                                }
                                                else
                                                {

                                                    if (!DeputyRealTimeValue.isMiddleDischarge)
                                                    {
                                                        arrLog.Add("副磅排料启动,开始写入排料旗标");
                                                        DeputyScale.DischargeFlag(0);
                                                    }
                                                }
                                            }
                                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, itemsft.ScaleType.ToString());
                                            args.Result = 0;
                                        };

                                        bw.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                                        {
                                            bw.Dispose();
                                        };

                                        bw.RunWorkerAsync();
                                    }
                                    break;
                                case SystemEnum.ScaleType.LiquidScale:
                                    using (BackgroundWorker bw = new BackgroundWorker())
                                    {
                                        bw.DoWork += delegate (object send, DoWorkEventArgs args)
                                        {
                                            Thread.Sleep(itemSf.Interval * 1000);
                                            //液体排料
                                            arrLog = new ArrayList();
                                            // Index 2 holds the liquid scale's letter.
                                            if (SystemSetting.ScaleType.Count() > 2)
                                            {
                                                if ((SystemSetting.ScaleType[2].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                                                {
                                                    arrLog.Add("单段排料，液体中间桶启动");
                                                    LiquidScale.MiddleDischargeStart();
                                                }
                                                else
                                                {
                                                    if (!LiquidRealTimeValue.isMiddleDischarge)
                                                    {
                                                        arrLog.Add("液磅排料启动,开始写入排料旗标");
                                                        LiquidScale.DischargeFlag(0);
                                                    }
                                                }
                                            }
                                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, itemsft.ScaleType.ToString());
                                            args.Result = 0;
                                        };

                                        bw.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                                        {
                                            bw.Dispose();
                                        };

                                        bw.RunWorkerAsync();
                                    }
                                    break;
                            }
                        }
                    }
                }

                //排料中灯号
                if (!LightsNotify.ADischarge)
                {
                    ScaleDischargeFlag(true);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }
        #endregion 排料工艺判断

        /// <summary>
        /// 计量完成，排料判断
        /// </summary>
        /// <param name="Step">段</param>
        /// <returns></returns>
        protected override bool SingleDischargeJudge(out int Step)
        {
            //如果计量完成，则判断 磅秤下段配方是否是排料段配方
            bool flag = true;

            int mSection = 0;
            // True until the first candidate section is found; after that, later scales can only
            // lower mSection.
            bool mSectionFlag = true;
            try
            {
                //选择配方单，获取启动排料的段
                mSectionFlag = true;
                // First pass: find the smallest unfinished section number over all AutoDischarge
                // scales.
                foreach (ScaleFormulaModel itemsft in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                {
                    int itemTyep = 0;
                    switch (itemsft.ScaleType)
                    {
                        case SystemEnum.ScaleType.HostScale:
                            itemTyep = 0;
                            break;
                       
                        case SystemEnum.ScaleType.DeputyScale:
                            itemTyep = 1;
                            break;
                        case SystemEnum.ScaleType.LiquidScale:
                            itemTyep = 2;
                            break;
                    }
                    if (SystemSetting.ScaleType.Count() > itemTyep)
                    {
                        if ((SystemSetting.ScaleType[itemTyep].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                        {
                            if (itemsft.listSectionFormulas != null)
                            {
                                if (mSectionFlag)
                                {
                                    // For middle-bucket scales a section counts as finished only
                                    // in MiddleDischargeComplete.
                                    if (itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Count() > 0)
                                    {
                                        mSection = itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Min(s => s.Section);
                                       mSectionFlag = false;
                                    }
                                }
                                else
                                {
                                    if (itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Count() > 0)
                                    {
                                        int minSection = itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Min(s => s.Section);
                                        if (minSection < mSection)
                                        {
                                            mSection = minSection;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (itemsft.listSectionFormulas != null)
                            {
                                if (mSectionFlag)
                                {
                                    // For direct scales a section counts as finished only in
                                    // DischargeComplete.
                                    if (itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.DischargeComplete).Count() > 0)
                                    {
                                        mSection = itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.DischargeComplete).Min(s => s.Section);
                                        mSectionFlag = false;
                                    }
                                }
                                else
                                {
                                    if (itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.DischargeComplete).Count() > 0)
                                    {
                                        int minSection = itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.DischargeComplete).Min(s => s.Section);
                                        if (minSection < mSection)
                                        {
                                            mSection = minSection;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //排料旗标

                if (!mSectionFlag)
                {
                    foreach (ScaleFormulaModel itemsft in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                    {
                        int itemTyep = 0;
                        switch (itemsft.ScaleType)
                        {
                            case SystemEnum.ScaleType.HostScale:
                                itemTyep = 0;
                                break;
                            case SystemEnum.ScaleType.DeputyScale:
                                itemTyep = 1;
                                break;
                            case SystemEnum.ScaleType.LiquidScale:
                                itemTyep = 2;
                                break;
                        }
                        if (SystemSetting.ScaleType.Count() > itemTyep)
                        {
                            if ((SystemSetting.ScaleType[itemTyep].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                            {

                                if (itemsft.listSectionFormulas != null)
                                {
                                    // 判断该磅秤称量所有配方是否完成  = mSection
                                    SectionFormulaModel SectionFormulaModel = itemsft.listSectionFormulas.Where(sec => sec.Section == mSection).FirstOrDefault();
                                    if (SectionFormulaModel != null)
                                    {
                                        if (SectionFormulaModel.sectionFormulaState != SectionFormulaEnum.MiddleDischarge)
                                        {
                                            flag = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (itemsft.listSectionFormulas != null)
                                {
                                    // 判断该磅秤称量所有配方是否完成  = mSection
                                    SectionFormulaModel SectionFormulaModel = itemsft.listSectionFormulas.Where(sec => sec.Section == mSection).FirstOrDefault();
                                    if (SectionFormulaModel != null)
                                    {
                                        if (SectionFormulaModel.sectionFormulaState != SectionFormulaEnum.Discharge)
                                        {
                                            flag = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //排料段次等于0，作为判断不可排料 条件
                if (mSection == 0)
                {
                    flag = false;
                }
                Step = mSection;
                return flag;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                Step = mSection;
                return false;
            }
        }
        /// <summary>
        /// 称量转动领料单是否完成
        /// </summary>
        protected bool MeteringComplete()
        {
            bool flag = false;
            try
            {
                foreach (ScaleFormulaModel itemsft in CurrentWorkOrder.listScaleFormulas.Where(fts => fts.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                {
                    if (itemsft.listSectionFormulas != null && itemsft.ScaleType == SystemEnum.ScaleType.HostScale)
                    {
                        if (itemsft.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MeteringComplete).Count() > 0)
                        {
                            flag = true;
                        }
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                return false;
            }
        }

       
        #region 排料完成交握
        /// <summary>
        /// PLC 回传排料完成
        /// </summary>
        /// <param name="ScaleType"></param>
        protected override void OnScaleDischargeComplete(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                OnDischargeComplete(ScaleType);
            }     
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// PLC 回传排料完成 老工艺
        /// </summary>
        /// <param name="ScaleType"></param>
        protected void OnScaleDischargeCompletebak(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                try
                {
                    //修改 当前段排料完成
                    int ScaleType1 = 0;
                    switch (ScaleType)
                    {
                        case SystemEnum.ScaleType.HostScale:
                            ScaleType1 = 0;
                            break;
                        case SystemEnum.ScaleType.DeputyScale:
                            ScaleType1 = 1;
                            break;
                        case SystemEnum.ScaleType.LiquidScale:
                            ScaleType1 = 2;
                            break;
                    }
                    ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType).FirstOrDefault();
                    if (scaleFormulaModel != null)
                    {
                        //获取排料中的配方段
                        SectionFormulaModel DischargeFormulas = scaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).FirstOrDefault();
                        if (DischargeFormulas != null)
                        {
                            arrLog = new ArrayList();
                            arrLog.Add("单段排料完成");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                            // Uses the same index mapping as the other handlers: host 0, deputy 1,
                            // liquid 2; rubber keeps 0.
                            if (SystemSetting.ScaleType.Count() > ScaleType1)
                            {
                                if ((SystemSetting.ScaleType[ScaleType1].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                                {
                                    //中间桶校磅状态
                                    DischargeFormulas.sectionFormulaState = SectionFormulaEnum.MiddleChecking;
                                }
                                else
                                {
                                    DischargeFormulas.sectionFormulaState = SectionFormulaEnum.DischargeComplete;
                                }
                            }
                        }
                    }
                    arrLog = new ArrayList();
                    arrLog.Add("排料讯号执行完成");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                    //获取配方磅秤是否支持中间桶排料
                    if (SystemSetting.ScaleType.Count() > ScaleType1)
                    {
                        if ((SystemSetting.ScaleType[ScaleType1].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                        {
                            try
                            {
                                switch (ScaleType)
                                {
                                    case SystemEnum.ScaleType.HostScale:
                                        arrLog = new ArrayList();
                                        arrLog.Add("主磅开始校磅，获取中间桶以及中间桶允差值");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                        HostScale.MiddleCheckStart();
                                        break;
                                    case SystemEnum.ScaleType.DeputyScale:
                                        arrLog = new ArrayList();
                                        arrLog.Add("副磅开始校磅，获取中间桶以及中间桶允差值");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                        DeputyScale.MiddleCheckStart();
                                        break;
                                    case SystemEnum.ScaleType.LiquidScale:
                                        arrLog = new ArrayList();
                                        arrLog.Add("液磅开始校磅，获取中间桶以及中间桶允差值");
                                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                                        LiquidScale.MiddleCheckStart();
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                            }
                        }
                        else
                        {
                            ScaleDischargeCompleteJudge(ScaleType);
                        }
                    }
                    // Runs even when no Discharge section was found or the index was out of range.
                    ScaleDischargeCompleteNextMetering(ScaleType);
                }
                catch (Exception ex)
                {
                    global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// PLC 回传中间桶 校磅完成  
        /// 获取用料量  计算允收值
        /// </summary>
        /// <param name="ScaleType"></param>
        protected override void OnScaleMiddleCheckComplete(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                MeteringCompleteDischargeJudge();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// PLC 回传 中间桶阀门 排料完成
        /// </summary>
        protected override void OnScaleMiddleDischargeComplete(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                //修改段配方状态
                ScaleFormulaModel scaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType).FirstOrDefault();
                ScaleFormulaModel currentScaleFormulaModel;
                if (scaleFormulaModel != null)
                {
                    SectionFormulaModel SectionFormulaModels = scaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.MiddleDischarge).FirstOrDefault();
                    if (SectionFormulaModels != null)
                    {
                        //中间桶排料完成，修改状态
                        SectionFormulaModels.sectionFormulaState = SectionFormulaEnum.MiddleDischargeComplete;   
                        arrLog = new ArrayList();
                        arrLog.Add("液磅中间桶排料完成");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                    }
                }
                
                //排料，磅秤等待
                currentScaleFormulaModel = CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleType == ScaleType).FirstOrDefault();
                if (currentScaleFormulaModel != null)
                {
                    SectionFormulaModel SectionFormulaModelDis = currentScaleFormulaModel.listSectionFormulas.Where(sms => sms.sectionFormulaState == SectionFormulaEnum.Discharge).FirstOrDefault();
                    if (SectionFormulaModelDis != null)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("中间桶排料完成,磅秤有料等待下料，启动磅秤向中间桶排料");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, ScaleType.ToString());
                        // Re-entering OnScaleMeteringComplete for the host goes through
                        // SmallMetering, and for other scales through MeteringCompleteJudge.
                        OnScaleMeteringComplete(ScaleType);
                    }
                }

                ScaleDischargeCompleteJudge(ScaleType);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 排料完成判判断
        /// </summary>
        protected override void ScaleDischargeCompleteJudge(SystemEnum.ScaleType ScaleType)
        {
            try
            {
                //排料完成判断  当前段是否有未排料完成
                bool flag = true;
                foreach (ScaleFormulaModel itemsft in CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                {
                    int ScaleType1 = 0;
                    switch (itemsft.ScaleType)
                    {
                        case SystemEnum.ScaleType.HostScale:
                            ScaleType1 = 0;
                            break;
                        case SystemEnum.ScaleType.DeputyScale:
                            ScaleType1 = 1;
                            break;
                        case SystemEnum.ScaleType.LiquidScale:
                            ScaleType1 = 2;
                            break;
                    }
                    //获取配方磅秤是否支持中间桶排料
                    if (SystemSetting.ScaleType.Count() > ScaleType1)
                    {
                        if ((SystemSetting.ScaleType[ScaleType1].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                        {
                            //判断中间桶是否排料完成
                            if (itemsft.listSectionFormulas.Where(sms => (sms.Section == AutoScaleStep) && (sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete)).Count() > 0)
                            {
                                flag = false;
                                break;
                            }
                        }
                        else
                        {

                            if (itemsft.listSectionFormulas.Where(sms => (sms.Section == AutoScaleStep) && (sms.sectionFormulaState != SectionFormulaEnum.DischargeComplete)).Count() > 0)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                if (flag)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("一段排料完成");
                    arrLog.Add("执行排料完成交握讯号");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    ADischargeCompleteRun();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 排料交握完成
        /// </summary>
        protected override void OnADischargeComplete()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("本地排料完成交握讯号完成，执行下一个工艺");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                OnALLScaleDischargeComplete();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 所有磅秤排料完成
        /// </summary>
        protected override void OnALLScaleDischargeComplete()
        {
            try
            {
                decimal SingleMaterialAmount = 0;

                bool BatchDischarge = true;
                //本批次 完成状态 为true
                foreach (ScaleFormulaModel items in CurrentWorkOrder.listScaleFormulas.Where(ft => ft.ScaleFormulaType == SystemEnum.FormulaType.AutoDischarge))
                {
                    int ScaleType1 = 0;
                    switch (items.ScaleType)
                    {
                        case SystemEnum.ScaleType.HostScale:
                            ScaleType1 = 0;
                            break;
                        case SystemEnum.ScaleType.DeputyScale:
                            ScaleType1 = 1;
                            break;
                        case SystemEnum.ScaleType.LiquidScale:
                            ScaleType1 = 2;
                            break;
                    }
                    //获取配方磅秤是否支持中间桶排料
                    if (SystemSetting.ScaleType.Count() > ScaleType1)
                    {
                        if ((SystemSetting.ScaleType[ScaleType1].ToString().ToUpper() == "L") && (SystemSetting.liquidMSection))
                        {
                            if (items.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.MiddleDischargeComplete).Count() > 0)
                            {
                                // The first unfinished scale ends the loop, so scales after it are
                                // not examined.
                                BatchDischarge = false;
                                break;
                            }
                            foreach (SectionFormulaModel item in items.listSectionFormulas)
                            {
                                //实际投料量
                                SingleMaterialAmount = SingleMaterialAmount + item.listFormulaDetails.Sum(av => av.ActualValue);
                            }
                        }
                        else
                        {
                            if (items.listSectionFormulas.Where(sms => sms.sectionFormulaState != SectionFormulaEnum.DischargeComplete).Count() > 0)
                            {
                                BatchDischarge = false;
                                break;
                            }
                            foreach (SectionFormulaModel item in items.listSectionFormulas)
                            {
                                //实际投料量
                                SingleMaterialAmount = SingleMaterialAmount + item.listFormulaDetails.Sum(av => av.ActualValue);
                            }
                        }
                    }
                }
                OnMainDischargingCompleteNextProcess();
                if (BatchDischarge)
                {
                    // Example: FinishBatch 10 and CurrentBatch 7 load the next batch; at
                    // CurrentBatch 10 nothing more is loaded.
                    if (CurrentWorkOrder.FinishBatch > CurrentWorkOrder.CurrentBatch)
                    {
                        if (listWorkOrders.Count > 0)
                        {
                            // The batch comes from the line number of the first queued work order;
                            // an empty queue skips the update.
                            bool IsBatchUp = OnUpdateCurrentBatchFormula(listWorkOrders[0].LineNo);
                            if (IsBatchUp)
                            {
                                OnLed_ProBatchUpt();
                                BatchStartMetering();
                            }
                        }
                    }

                }
                if (LightsNotify.ADischarge)
                {
                    ScaleDischargeFlag(false);
                }
                MeteringCompleteDischargeJudge();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        #endregion

        #region 系统复归清除参数表
        /// <summary>
        /// 系统复归动作执行
        /// </summary>
        protected override void OnSystemReset(bool isReset)
        {
            base.OnSystemReset(isReset);
            CurrentWorkOrder.Dispose();
            SmallReadyHandshakeState.Receive = false;
            SmallReadyHandshakeState.Complete = false;
            HandshakeDischareComplete.Receive = false;
            HandshakeDischareComplete.Complete = false;

            isDischargeFlag = true;
        }
        #endregion

        #region MQTT 方法
        /// <summary>
        /// The MQTT lamp follows only the reading client; the writing client's connect events do
        /// nothing.
        /// </summary>
        private void IcmqttHashTableR_Connected()
        {
            LightsNotify.MQTTConnect = true;
        }

        private void IcmqttHashTableR_Disconnected()
        {
            LightsNotify.MQTTConnect = false;
        }

        /// <summary>
        /// Expects JSON shaped as line name → key/value table, e.g.
        /// {"Line":{"Ready_1":"1","DischargeComplete_3":"0"}}. Only the entry whose key equals
        /// Line.Name is applied; other lines and unknown keys are ignored. A value counts as true
        /// only when its text is "1". A JSON null body gives a null map, and the resulting
        /// exception is logged.
        /// </summary>
        private void IcmqttHashTableR_MessageReceived(string SubMsg)
        {
            try
            {
                JsonSerializer serialize = new JsonSerializer();
                // 3.从字符串中读取数据
                StringReader sr = new StringReader(SubMsg);
                Dictionary<string, Hashtable> SubMq = serialize.Deserialize(new JsonTextReader(sr), typeof(Dictionary<string, Hashtable>)) as Dictionary<string, Hashtable>;

                foreach (string item in SubMq.Keys)
                {
                    //判断工艺是否相同
                    if (Line != null && Line.Name == item)
                    {
                        foreach (string key in SubMq[item].Keys)
                        {
                            switch (key)
                            {
                                case "Ready_1":
                                    SmallReadyHandshake.Start = (SubMq[item][key].ToString() == "1");
                                    break;
                                case "Ready_2":
                                    SmallReadyHandshake.Request = (SubMq[item][key].ToString() == "1");
                                    break;
                                case "Ready_3": 
                                    SmallReadyHandshake.Receive = (SubMq[item][key].ToString() == "1");
                                    break;
                                case "Ready_4":
                                    SmallReadyHandshake.Complete = (SubMq[item][key].ToString() == "1");
                                    break;
                                case "DischargeComplete_1":
                                    HandshakeDischareComplete.Start = (SubMq[item][key].ToString() == "1");
                                    break;
                                case "DischargeComplete_2":
                                    HandshakeDischareComplete.Request = (SubMq[item][key].ToString() == "1");
                                    break;
                                case "DischargeComplete_3":
                                    HandshakeDischareComplete.Receive = (SubMq[item][key].ToString() == "1");
                                    break;
                                case "DischargeComplete_4":
                                    HandshakeDischareComplete.Complete = (SubMq[item][key].ToString() == "1");
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// Nothing depends on the writing client's connection state here.
        /// </summary>
        private void HashtableW_Connected()
        {
        
        }
        private void HashtableW_Disconnected()
        {
          
        }
        /// <summary>
        /// Applies two payloads for this line. WeighingRecord copies actual values and timings from
        /// the small system into SmallWorkOrder and marks it Complete. SmallSystem mirrors the
        /// small system's run flags into SmallSystemState. Each value is itself a JSON string and
        /// is deserialized a second time.
        /// </summary>
        private void HashtableW_MessageReceived(string SubMsg)
        {
            try
            {
                JsonSerializer serialize = new JsonSerializer();
                // 3.从字符串中读取数据
                StringReader sr = new StringReader(SubMsg);
                Dictionary<string, Hashtable> SubMq = serialize.Deserialize(new JsonTextReader(sr), typeof(Dictionary<string, Hashtable>)) as Dictionary<string, Hashtable>;

                foreach (string item in SubMq.Keys)
                {
                    //判断工艺是否相同
                    if (item == Line.Name)
                    {
                        foreach (string key in SubMq[item].Keys)
                        {
                            switch (key)
                            {
                                case "WeighingRecord":

                                    // Results are ignored when no small order is loaded.
                                    if ((SmallWorkOrder != null) && (!string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo)))
                                    {
                                        StringReader workOrderReader = new StringReader(SubMq[item][key].ToString());
                                        MWorkOrder findFormula = serialize.Deserialize(new JsonTextReader(workOrderReader), typeof(MWorkOrder)) as MWorkOrder;
                                        if (findFormula != null)
                                        {
                                            // A result applies only to the same line, order number
                                            // and batch. A reply for batch 2 arriving after the
                                            // order moved to batch 3 is dropped.
                                            if ((findFormula.LineNo == SmallWorkOrder.LineNo) && (findFormula.WorkOrderNo == SmallWorkOrder.WorkOrderNo) && (findFormula.Batch == SmallWorkOrder.Batch))
                                            {
                                                //修改计量数据
                                                if (SmallWorkOrder.ListScales != null && findFormula.ListScales != null)
                                                {
                                                    foreach (var sOrder in SmallWorkOrder.ListScales)
                                                    {
                                                        foreach (var fOrder in findFormula.ListScales)
                                                        {
                                                            if ((sOrder.ScaleNo == fOrder.ScaleNo) && (sOrder.ListFormulaDetails != null) && (fOrder.ListFormulaDetails != null))
                                                            {
                                                                foreach (var sDetails in sOrder.ListFormulaDetails)
                                                                {
                                                                    foreach (var fDetails in fOrder.ListFormulaDetails)
                                                                    {
                                                                        // Details are matched by scale number and then
                                                                        // material number. If a material appears twice in
                                                                        // the reply, the later entry's values are the ones
                                                                        // kept.
                                                                        if (sDetails.MaterialNo == fDetails.MaterialNo)
                                                                        {
                                                                            //实际计量，带时间
                                                                            sDetails.ActualValue = fDetails.ActualValue;
                                                                            sDetails.StartTime = fDetails.StartTime;
                                                                            sDetails.HighSpeedTime = fDetails.HighSpeedTime;
                                                                            sDetails.LowSpeedTime = fDetails.LowSpeedTime;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // 完成
                                                SmallWorkOrder.WoState = WorkOrderStateEnum.Complete;
                                            }
                                        }
                                    }

                                    break;
                                // WriteThread reads these flags through GetSmallSystem to decide
                                // whether to send the small order.
                                case "SmallSystem":
                                    StringReader stateReader = new StringReader(SubMq[item][key].ToString());
                                    SystemParams smallSystemParams = serialize.Deserialize(new JsonTextReader(stateReader), typeof(SystemParams)) as SystemParams;
                                    if (smallSystemParams != null)
                                    {
                                        SmallSystemState.Auto = smallSystemParams.Auto;
                                        SmallSystemState.Manual = smallSystemParams.Manual;
                                        SmallSystemState.Measurement = smallSystemParams.Measurement;
                                        SmallSystemState.Pause = smallSystemParams.Pause;
                                        SmallSystemState.PLCError = smallSystemParams.PLCError;
                                        SmallSystemState.Ready = smallSystemParams.Ready;
                                    }

                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }
        #endregion

        #region 自定义 交握方式
        /// <summary>
        /// 手动接受二次配料单完成
        /// 小料mqtt通讯
        /// </summary>
        private void SmallReadyHandshake_HandshakeStart()
        {
            Metering = false;
            using (BackgroundWorker bw = new BackgroundWorker())
            {
                bw.DoWork += delegate (object send, DoWorkEventArgs args)
                {
                    while (SmallWorkOrder.WoState != WorkOrderStateEnum.Complete)
                    {
                        if (bw.CancellationPending)
                        {
                            args.Cancel = true;
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo))
                        {
                            return;
                        }
                        Thread.Sleep(20);
                    }
                };

                bw.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                {
                    SmallReadyHandshakeState.Receive = true;
                    SmallReadyHandshakeState.Complete = true;
                    bw.Dispose();
                };

                bw.RunWorkerAsync();
            }

        }

        /// <summary>
        /// 已接受二次配料单  启动小料 排料
        /// </summary>
        private void SmallReadyHandshake_HandshakeComplete()
        {
            //开始称量启动
            if ((SmallWorkOrder != null) && (!string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo)) && (SmallWorkOrder.WoState == WorkOrderStateEnum.Complete))
            {
                SmallMetering();
            }

        }

        /// <summary>
        /// A new request clears local Receive and Complete, so WriteThread reports 0 for Ready_3
        /// and Ready_4 until the next wait finishes.
        /// </summary>
        private void SmallReadyHandshake_HandshakeRequest()
        {
            try
            {
                SmallReadyHandshakeState.Receive = false;
                SmallReadyHandshakeState.Complete = false;

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }

        }


        private void SmallReadyHandshake_HandshakeReceive()
        {
        }

        private void HandshakeDischareComplete_HandshakeStart()
        {

        }

        /// <summary>
        /// Once the remote side reports the handshake complete, the local Request is dropped and
        /// published as 0.
        /// </summary>
        private void HandshakeDischareComplete_HandshakeComplete()
        {
            HandshakeStateDischareComplete.Request = false;
        }
        /// <summary>
        /// On the remote's receive, the local Start and Request set by the suction completion are
        /// cleared, so DischargeComplete_1 and _2 go back to 0.
        /// </summary>
        private void HandshakeDischareComplete_HandshakeReceive()
        {
            HandshakeStateDischareComplete.Start = false;
            HandshakeStateDischareComplete.Request = false;
        }

        private void HandshakeDischareComplete_HandshakeRequest()
        {
        }

        #endregion

        /// <summary>
        /// Every 500 ms it builds a table containing only the local handshake values that differ
        /// from the remote copies. It keeps resending them until the remote side echoes them back.
        /// Example: local Start true and remote Start false send "DischargeComplete_1":"1" each
        /// pass until a message sets the remote Start. When metering and the small system is
        /// measuring, it also adds the small order under "AWSF". Nothing is published when the
        /// table is empty.
        /// </summary>
        private void WriteThread(object obj)
        {
            while (true)
            {
                try
                {
                    Dictionary<string, Hashtable> SendValue = new Dictionary<string, Hashtable>();
                    Hashtable HashT = new Hashtable();
                    //排料放馈
                    if (HandshakeStateDischareComplete.Start != HandshakeDischareComplete.Start)
                    {
                        HashT.Add("DischargeComplete_1", HandshakeStateDischareComplete.Start ? "1" : "0");
                    }
                    if (HandshakeStateDischareComplete.Request != HandshakeDischareComplete.Request)
                    {
                        HashT.Add("DischargeComplete_2", HandshakeStateDischareComplete.Request ? "1" : "0");
                    }
                    if (SmallReadyHandshakeState.Receive != SmallReadyHandshake.Receive)
                    {
                        HashT.Add("Ready_3", SmallReadyHandshakeState.Receive ? "1" : "0");
                    }
                    if (SmallReadyHandshakeState.Complete != SmallReadyHandshake.Complete)
                    {
                        HashT.Add("Ready_4", SmallReadyHandshakeState.Complete ? "1" : "0");
                    }

                    //回传小料实际投料量
                    if(Metering && (SmallSystemState.GetSmallSystem() == SRunEnum.Measurement))
                    { 
                        if ((SmallWorkOrder != null) && (!string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo))&&(SmallWorkOrder.ListScales != null)&&(SmallSystemState.GetSmallSystem() == SRunEnum.Measurement))
                        {
                            //执行小料结果数据回传
                            SmallWorkOrder.WoState = WorkOrderStateEnum.Running;
                            MWorkOrder mWorkOrders = new MWorkOrder();
                            mWorkOrders.Batch = SmallWorkOrder.Batch;
                            mWorkOrders.LineNo = SmallWorkOrder.LineNo;
                            mWorkOrders.WorkOrderNo = SmallWorkOrder.WorkOrderNo;
                            mWorkOrders.WoState = WorkOrderStateEnum.Inital;
                            mWorkOrders.ListScales = new List<MScale>();
                            foreach (var order in SmallWorkOrder.ListScales)
                            {
                                MScale mScale = new MScale();
                                mScale.ScaleNo = order.ScaleNo;
                                mScale.ScaleState = ScaleStateEnum.None;
                                mScale.ListFormulaDetails = new List<MFormulaDetail>();

                                foreach (var forDetails in order.ListFormulaDetails)
                                {

                                    MFormulaDetail mFormulaDetail = new MFormulaDetail();
                                    mFormulaDetail.MaterialNo = forDetails.MaterialNo;
                                    mFormulaDetail.MaterialType = forDetails.MaterialType;
                                    mFormulaDetail.SetValue = forDetails.SetValue;
                                    mFormulaDetail.AreaNo = forDetails.AreaNo;
                                    mFormulaDetail.BarrelNo = forDetails.BarrelNo;
                                    mFormulaDetail.Batch = forDetails.Batch;
                                    mFormulaDetail.ConduitNo = forDetails.ConduitNo;
                                    mFormulaDetail.ConduitNoSort = forDetails.ConduitNoSort;
                                    mFormulaDetail.CurrentBatch = forDetails.CurrentBatch;
                                    mFormulaDetail.Drop = forDetails.Drop;
                                    mFormulaDetail.FormulaType = forDetails.FormulaType;
                                    mFormulaDetail.LineNo = forDetails.LineNo;
                                    mFormulaDetail.OverproofDown = forDetails.OverproofDown;
                                    mFormulaDetail.OverproofUp = forDetails.OverproofUp;
                                    mFormulaDetail.Section = forDetails.Section;
                                    mFormulaDetail.Speed = forDetails.Speed;
                                    mFormulaDetail.StopValue = forDetails.StopValue;
                                    mFormulaDetail.Inch = forDetails.Inch;
                                    mFormulaDetail.WorkOrderNo = forDetails.WorkOrderNo;
                                    mFormulaDetail.Sequence = forDetails.Sequence;
                                    mFormulaDetail.BucketNo = forDetails.BucketNo;
                                    mFormulaDetail.BucketGroupNo = forDetails.BucketGroupNo;

                                    // Timings are sent blank; the real ones come back in the
                                    // WeighingRecord payload.
                                    mFormulaDetail.StartTime = "";
                                    mFormulaDetail.HighSpeedTime = 0 ;
                                    mFormulaDetail.LowSpeedTime = 0 ;


                                    mScale.ListFormulaDetails.Add(mFormulaDetail);


                                }

                                mWorkOrders.ListScales.Add(mScale);
                            }

                            // The shared formula details are passed by reference to the outgoing
                            // object, not copied field by field like the scale details.
                            mWorkOrders.FormualDetails = SmallWorkOrder.FormualDetails;

                            var data = JsonConvert.SerializeObject(mWorkOrders);
                            HashT.Add("AWSF", data);

                        }
                    }
                    if (HashT.Count > 0)
                    {
                        // Keyed by this line's name so that receivers on the same topic can filter
                        // by line.
                        SendValue.Add(Line.Name, HashT);
                    }
                    if (SendValue.Count > 0)
                    {
                        //将键值对转换成json格式的数据并发送到指定的topic
                        string topic = JsonConvert.SerializeObject(SendValue);
                        // QoS AtMostOnce has no delivery acknowledgement. A lost handshake message
                        // is covered by the next pass, because the difference is still present.
                        icmqttHashTableW.Publish("HashtableW", topic, MqttQualityOfServiceLevel.AtMostOnce);
                    }
                }
                catch (Exception ex)
                {
                    global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 小料写启动旗标
        /// </summary>
        private void SmallMetering()
        {
            try
            {
                //小料称量
               
                if ((SmallWorkOrder != null) && (!string.IsNullOrWhiteSpace(SmallWorkOrder.WorkOrderNo)) && (MeteringComplete()))
                {
                    if (SmallWorkOrder.WoState == WorkOrderStateEnum.Complete)
                    {
                        // The real-time values show the small order number in place of a material
                        // number while suction runs.
                        HostRealTimeValue.isSuction = true;
                        HostRealTimeValue.BucketNo = "小料";
                        HostRealTimeValue.MaterialNo = SmallWorkOrder.WorkOrderNo;
                        //主磅备料
                        HostRealTimeValue.isSuction = true;
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("启动吸小料,工单{0}，批次{1}", SmallWorkOrder.WorkOrderNo, SmallWorkOrder.Batch));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "Small");
                        SmallDischargeRun();                       

                    }
                }
                else
                {
                    //直接执行主料处理
                    MeteringCompleteJudge(SystemEnum.ScaleType.HostScale);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 小料取料区排料启动
        /// </summary>
        public void SmallDischargeRun()
        {
            try
            {
                if (IPCRequestHandshakeSmallDischangeStart != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("启动吸小料");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                    IPCRequestHandshakeSmallDischangeStart.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// 接受计量回传的 取小料完成
        /// </summary>
        protected override void IPCRequestHandshakeSmallDischangeStart_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                //小料吸完成
                arrLog = new ArrayList();
                arrLog.Add("小料吸完成");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station);
                arrLog = new ArrayList();
                arrLog.Add(string.Format("吸小料完成,工单{0}，批次{1}", SmallWorkOrder.WorkOrderNo, SmallWorkOrder.Batch));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "Small");
                //修改小料工单
                SmallWorkOrder.WoState = WorkOrderStateEnum.Finish;
                //握手
                HandshakeStateDischareComplete.Start = true;
                HandshakeStateDischareComplete.Request = true;
                HostRealTimeValue.isSuction = false;
                //关闭称量区
                ScaleMeteringFlag(false);
                MeteringCompleteJudge(SystemEnum.ScaleType.HostScale);

                //小料记录
                var WeighingRecords = new List<WeighingRecordModel>();
                {
                    foreach (var order in SmallWorkOrder.ListScales)
                    {
                        foreach (var item in order.ListFormulaDetails)
                        {
                            // Details with zero or negative actual value produce no record; if
                            // none qualify, AddWeighingRecord is not called.
                            if (item.ActualValue > 0)
                            {
                                WeighingRecordModel WeighingRecord = new WeighingRecordModel();
                                WeighingRecord.WorkOrderNo = item.WorkOrderNo;
                                WeighingRecord.WeighingValue = item.ActualValue;
                                WeighingRecord.AreaNo = item.AreaNo + 1;
                                WeighingRecord.Batch = SmallWorkOrder.Batch;
                                WeighingRecord.BucketNo = item.BarrelNo;
                                WeighingRecord.ChannelNo = item.ConduitNoSort;
                                WeighingRecord.MaterialNo = item.MaterialNo;
                                WeighingRecord.ScaleNo = order.ScaleNo.ToString();
                                WeighingRecord.StepNo = 1;
                                //小料时间
                                WeighingRecord.StartTime = item.StartTime;
                                WeighingRecord.HighSpeedTime = item.HighSpeedTime;
                                WeighingRecord.LowSpeedTime = item.LowSpeedTime;
                                WeighingRecords.Add(WeighingRecord);
                            }
                        }
                    }
                    if (WeighingRecords.Count() > 0)
                    {
                        AddWeighingRecord(WeighingRecords);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }
        #region 最后批次排料交握

        //旗标
        bool isDischargeFlag = true;
        /// <summary>
        /// Device group named "BatchFlag" whose items all receive the same last-batch value.
        /// </summary>
        ISubGroup ISubGroupDischargeFlag;
        /// <summary>
        /// Started with each write; if it elapses before the write completes, the write is
        /// repeated.
        /// </summary>
        Dountdown DountdownDischargeFlag;

        /// <summary>
        /// 初始化加载下料交握
        /// </summary>
        private void InitLoadDischargeStart()
        {
            try
            {
                this.ISubGroupDischargeFlag = this.ISubServer.CreateGroup(IDeviceChannel, "BatchFlag");
                this.ISubGroupDischargeFlag.AsyncWriteComplete += this.ISubGroupDischargeFlag_AsyncWriteComplete;

                this.DountdownDischargeFlag = new Dountdown(90);
                this.DountdownDischargeFlag.TimeElapsedComplete += DountdownDischargeFlag_TimeElapsedComplete;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }


        //交握方式
        #region 最后批次下料

        /// <summary>
        /// 手动完成信号 PC=1 写入PLC 最后批次排料信号
        /// 
        /// </summary>
        public void DischargeFlag(int value)
        {
            try
            {
                if (!isDischargeFlag)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("写入最后批次旗标过程中........");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BatchDischarge");
                    return;
                }
                // Created and started separately, so the write runs on the thread pool and the
                // caller returns at once.
                Task TaskDischargeFlag = new Task((() =>
                {
                    try
                    {
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 开始写入最后批次旗标值{0}", value));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BatchDischarge");
                        // All items get the same value before the asynchronous write is issued.
                        this.ISubGroupDischargeFlag.DeviceGroup.ListItems.ForEach(v => v.Value = value);
                        //标志为 false
                        isDischargeFlag = false;
                        //启动计时器功能
                        this.DountdownDischargeFlag.Start(value);
                        //异步写入  
                        this.ISubGroupDischargeFlag.AsyncWrite(this.ISubGroupDischargeFlag.DeviceGroup.ListItems.ToArray(), this.ISubGroupDischargeFlag.DeviceGroup.TransactionID + value);
                        arrLog = new ArrayList();
                        arrLog.Add(string.Format("PC 写入排料旗标值{0}结束", value));
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BatchDischarge");
                    }
                    catch (Exception ex)
                    {
                        isDischargeFlag = true;
                        global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
                    }

                }));
                TaskDischargeFlag.Start();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        /// <summary>
        /// Re-enables writing and stops the countdown. If any item reports a failed result, it
        /// subtracts TransactionID from the handle to recover the value and calls DischargeFlag
        /// again. Example: handle 101 minus TransactionID 100 gives 1. A null item array only
        /// resets the state.
        /// </summary>
        private void ISubGroupDischargeFlag_AsyncWriteComplete(DriverServiceEx.Device.Item[] ItemValues, object requestHandle)
        {
            try
            {
                //写入成功，可以任意 写DischargeFlag
                this.isDischargeFlag = true;
                // 停止计时器
                this.DountdownDischargeFlag.Stop();
                if (ItemValues != null)
                {
                    // Success needs every item's ResultID to be true; an empty array also counts
                    // as success.
                    if (ItemValues.Count(b => !b.ResultID) == 0)
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入最后批次旗标 成功");

                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BatchDischarge");

                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("PC 写入最后批次旗标 失败,重新写入");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.Station, "BatchDischarge");
                        int transaction;

                        int.TryParse(requestHandle.ToString(), out transaction);
                        DischargeFlag(transaction - this.ISubGroupDischargeFlag.DeviceGroup.TransactionID);

                    }

                }

            }
            catch (Exception ex)
            {

                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }


        /// <summary>
        /// 写入计时器
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void DountdownDischargeFlag_TimeElapsedComplete(object[] ActionEventArgs)
        {
            try
            {
                //写入超时，可以重新 写DischargeFlag
                this.isDischargeFlag = true;
                if (ActionEventArgs != null && ActionEventArgs.Count() > 0)
                {
                    int value;

                    int.TryParse(ActionEventArgs[0].ToString(), out value);

                    DischargeFlag(value);

                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.Exception);
            }
        }

        #endregion

        #endregion
    }
}
