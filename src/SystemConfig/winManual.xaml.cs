/*
 * Builds one manual-control panel per scale from the system settings. The panel type comes from
 * the scale's type character, the machine type string and, for powder, the blanking flag. Each
 * panel's WriteParam is relayed unchanged through this window's own WriteParam. RefreshValue sends
 * incoming values to the panel whose mode matches. Loaded reads values for every panel's mode, and
 * Unloaded sends ALLoff for modes 1 to the scale count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Common;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class winManual : BaseManual
    {
        public override event WriteParamHandler WriteParam;
        /// <summary>
        /// InitializeComponent must run before InitLoad, because InitLoad adds panels to spBody,
        /// which exists only after the XAML is loaded.
        /// </summary>
        public winManual(Common.SystemManage.SystemClass.SystemSetting systemSetting, ScaleRealTimeNotify[] RealTimeValue)
            : base(systemSetting, RealTimeValue)
        {
            InitializeComponent();
            this.systemSetting = systemSetting;
            this.InitLoad();
        }

        /// <summary>
        /// 初始化加载界面
        /// </summary>
        void InitLoad()
        {
            try
            {
                // Index i is the scale index into ScaleType, RealTimeValue and BlankingWay. A
                // character other than 'P' or 'L', or a MachineType other than "0" to "3", adds no
                // panel for that scale.
                for (int i = 0; i < systemSetting.ScaleType.Length; i++)
                {  
                    if (systemSetting.ScaleType[i] == 'P')     //判断是否为粉料
                    {
                        if (systemSetting.MachineType == "0")   //判断制粒机类型
                        {
                            // A scale beyond the length of RealTimeValue gets no panel, so
                            // RealTimeValue[i] below is never read out of range.
                            if (RealTimeValue.Count() > i)
                            {
                                // The scale's own BlankingWay character counts, and a missing
                                // one means no blanking scale. Blanking panels use mode
                                // i+4 and the others use i+1. For the scale at index 0 this is
                                // mode 4 with blanking and mode 1 without.
                                if (systemSetting.BlankingWay.Count() > i && systemSetting.BlankingWay[i] == 'Y')   //判断是否开启下料称
                                {
                                    ucBaseManual manualPSS = new ucManualPSS(systemSetting, RealTimeValue[i], (ManualModeType)(i + 4));
                                    manualPSS.WriteParam += ubm_WriteParam;
                                    spBody.Children.Add(manualPSS);
                                }
                                else
                                {
                                    ucBaseManual manualPS = new ucManualPS(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                    manualPS.WriteParam += ubm_WriteParam;
                                    this.spBody.Children.Add(manualPS);
                                }
                            }

                        }
                        else if (systemSetting.MachineType == "1")    //判断制粒机类型
                        {
                            if (RealTimeValue.Count() > i)
                            {
                                if (systemSetting.BlankingWay.Count() > i && systemSetting.BlankingWay[i] == 'Y')   //判断是否开启下料称
                                {
                                    ucBaseManual manualPSS = new ucManualPSS(systemSetting, RealTimeValue[i], (ManualModeType)(i + 4));
                                    manualPSS.WriteParam += ubm_WriteParam;
                                    spBody.Children.Add(manualPSS);
                                }
                                else
                                {
                                    ucBaseManual manualPS_ML = new ucManualPSML(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                    manualPS_ML.WriteParam += ubm_WriteParam;
                                    this.spBody.Children.Add(manualPS_ML);
                                }
                            }

                        }
                        else if (systemSetting.MachineType == "2"|| systemSetting.MachineType == "3")    //判断制粒机类型
                        {
                            if (RealTimeValue.Count() > i)
                            {
                                if (systemSetting.BlankingWay.Count() > i && systemSetting.BlankingWay[i] == 'Y')   //判断是否开启下料称
                                {
                                    ucBaseManual manualPSM = new ucManualPSM(systemSetting, RealTimeValue[i], (ManualModeType)(i + 4));
                                    manualPSM.WriteParam += ubm_WriteParam;
                                    spBody.Children.Add(manualPSM);
                                }
                                else
                                {
                                    ucBaseManual manual = new ucManualPM(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                    manual.WriteParam += ubm_WriteParam;
                                    this.spBody.Children.Add(manual);
                                }
                            }
                        }
                    }
                    else if (systemSetting.ScaleType[i] == 'L')       //判断是否为液料
                    {
                        if (systemSetting.MachineType == "0")   //判断制粒机类型
                        {
                            if (RealTimeValue.Count() > i)
                            {
                                // Liquid scales never check BlankingWay and always use mode i+1;
                                // the multi-section flag picks the panel type.
                                if (systemSetting.liquidMSection)  //若为液料多段
                                {
                                    ucBaseManual manualLM = new ucManualLM(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                    manualLM.WriteParam += ubm_WriteParam;
                                    this.spBody.Children.Add(manualLM);
                                }
                                else            //若为液料单段
                                {
                                    ucBaseManual manualLS = new ucManualLS(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                    manualLS.WriteParam += ubm_WriteParam;
                                    this.spBody.Children.Add(manualLS);
                                }
                            }
                        }
                        else if (systemSetting.MachineType == "1")    //判断制粒机类型
                        {
                            if (RealTimeValue.Count() > i)
                            {
                                if (systemSetting.liquidMSection)  //若为液料多段
                                {
                                    ucBaseManual manualLM = new ucManualLM(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                    manualLM.WriteParam += ubm_WriteParam;
                                    this.spBody.Children.Add(manualLM);
                                }
                                else            //若为液料单段
                                {
                                    ucBaseManual manualLSML = new ucManualLSML(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                    manualLSML.WriteParam += ubm_WriteParam;
                                    this.spBody.Children.Add(manualLSML);
                                }
                            }
                        }
                        else if (systemSetting.MachineType == "2" || systemSetting.MachineType == "3")    //判断制粒机类型
                        {
                            // For types "2" and "3", liquid scales get ucManualLM whatever
                            // liquidMSection says.
                            if (RealTimeValue.Count() > i)
                            {
                                ucBaseManual manualLM = new ucManualLM(systemSetting, RealTimeValue[i], (ManualModeType)(i + 1));
                                manualLM.WriteParam += ubm_WriteParam;
                                this.spBody.Children.Add(manualLM);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // An exception ends the loop. Panels already added stay, later scales get none,
                // and the error is only logged.
                Log.GetIns().WriteErrorLog(Ex, Log.LogType.SystemConfig);
            }
        }

        /// <summary>
        /// Relays a panel's write request with its arguments unchanged. With no subscriber the
        /// request is dropped, and an exception thrown by a subscriber is logged here instead of
        /// reaching the panel's click handler.
        /// </summary>
        private void ubm_WriteParam(Dictionary<int,object> dicValue,ManualValve ManualValve, ManualModeType ScaleType)
        {
            try
            {
                if (WriteParam != null)
                {
                    WriteParam(dicValue, ManualValve, ScaleType);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemConfig);
            }

        }

        /// <summary>
        /// 地址刷新
        /// </summary>
        public override void RefreshValue(Dictionary<int, object> dicValue, ManualModeType ScaleType)
        {
            try
            {
                // Dispatcher.Invoke runs the lookup on the UI thread and waits for it, so a caller
                // on another thread blocks until the panel has been updated.
                this.spBody.Dispatcher.Invoke(new Action(() =>
                {
                    foreach (var item in this.spBody.Children)
                    {
                        // The cast holds because InitLoad only adds ucBaseManual panels to spBody.
                        var it = (ucBaseManual)item;
                        if (it.ScaleType == ScaleType)
                        {
                            it.RefreshValue(dicValue, ScaleType);
                            // Only the first panel with the matching mode gets the values.
                            break;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemConfig);
            }
        }

        private void BaseManual_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.spBody.Children.Count > 0)
                {
                    foreach (ucBaseManual item in this.spBody.Children)
                    {
                        // Each panel's mode is read through this window's ReadParam, so the
                        // readings follow the i+1 or i+4 numbering chosen in InitLoad.
                        ReadValue(item.ScaleType);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemConfig);
            }
        }

        private void BaseManual_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sends ALLoff with no dictionary for modes i+1, one per scale index: three scale
                // characters give modes 1, 2 and 3. This happens whether or not a panel was built
                // for that index.
                for (int i = 0; i < systemSetting.ScaleType.Length; i++)
                {
                    if (WriteParam != null)
                    {
                        WriteParam(null, ManualValve.ALLoff, (ManualModeType)(i + 1));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SystemConfig);
            }
        }


    }
}
