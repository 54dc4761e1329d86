/*
 * Shows the discharge-mode IO switches of one device channel in a grid and runs scale calibration
 * jobs, with all hardware traffic going out through this form's events. For the grid, ShowConfig
 * builds SystemConfig rows from the channel group "IOConfig_Discharge", Load raises ReadParam,
 * RefreshValue puts returned values into the rows, and the Save menu turns the checked cells into
 * a ClientHandle-to-"0"/"1" dictionary that WriteParam carries out. For calibration, the chosen
 * scales become AutoCalibrateScaleModel entries that move from PreCheck to Checking to Checked,
 * one scale at a time. Each call to NextAutoCalibrateJudge starts the next scale, and
 * RecordCalibrationData closes the current one. The form never calls RefreshValue,
 * WriteFpScaleCheckON, WriteFpScaleCheckOFF or RecordCalibrationData itself, so whatever owns the
 * form must call them. Display text comes from dtLang rows keyed by ControlName, and the built-in
 * text is used when no row matches.
 */
using AutoScale.BLL;
using AutoScale.BLL.AWS;
using AutoScale.Model;
using AutoScale.Model.AWS;
using Common;
using DriverServiceEx;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class frm_SystemConfig2 : Form
    {
        /// <summary>
        /// Rows behind dgvConfig. ShowConfig rebuilds them, RefreshValue overwrites their Value,
        /// and SaveSystemParameter matches them to grid rows by ClientHandle.
        /// </summary>
        List<SystemConfig> listIOConfigDischarge = new List<SystemConfig>();
        SystemSetting systemSetting;
        ISubServer ISubServer = null;
        /// <summary>
        /// The device channel whose LineNo equals the MachineID text. It is null when no channel
        /// matches or when the parameterless constructor is used; ShowConfig then throws inside its
        /// try, the error is logged and the grid stays empty.
        /// </summary>
        Channel<Group<Item>> IDeviceChannel = null;
        ISubGroup ISubGroupIOConfigDischarge = null;
        /// <summary>
        /// Language table with ControlName and ControlText columns. Every lookup here is a Select
        /// on ControlName, and an empty result falls back to the built-in text.
        /// </summary>
        DataTable dtLang = new DataTable();
        /// <summary>
        /// Overwritten by each AddListAuto call, so each queued model is stamped with the moment it
        /// was queued, not the moment its own scale starts.
        /// </summary>
        DateTime ScaleCheckStartTime;
        /// <summary>
        /// Live readings for the three scales; CalibrateCheck compares each ScaleValue with 0.5 to
        /// warn about leftover material.
        /// </summary>
        public ScaleRealTimeNotify HostRealTimeValue = new ScaleRealTimeNotify();
        public ScaleRealTimeNotify DeputyRealTimeValue = new ScaleRealTimeNotify();
        public ScaleRealTimeNotify LiquidRealTimeValue = new ScaleRealTimeNotify();
        B_WeighingRecord bWeighingRecord = new B_WeighingRecord();
        /// <summary>
        /// Blocks both calibration buttons from starting a second run. AutoCalibrateStart sets it,
        /// and it is cleared only when NextAutoCalibrateJudge finds a non-empty queue with no
        /// PreCheck entry left.
        /// </summary>
        bool IsScaleChecking = false;
        AutoCalibrateScaleModel autoCalibrateScaleModel;
        /// <summary>
        /// Calibration queue for the current run, in scale order 1, 2, 3. At most one entry is in
        /// the Checking state at a time, because NextAutoCalibrateJudge promotes a single entry per
        /// call.
        /// </summary>
        List<AutoCalibrateScaleModel> listAutoCalibrateScaleModel = new List<AutoCalibrateScaleModel>();
        #region Public Event Handle
        /// <summary>
        /// Write Parameter Request
        /// </summary>
        /// <param name="dicValue"></param>
        /// <returns></returns>
        public delegate void WriteParamHandler(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting);
        /// <summary>
        /// Read Parameter Request
        /// </summary>
        /// <returns></returns>
        public delegate void ReadParamHandler(SystemFactorySettingEnum SFSetting);
        /// <summary>
        /// Raised by ReadValue, which the Load handler calls with DischargeType; read values enter
        /// the grid through RefreshValue.
        /// </summary>
        public event ReadParamHandler ReadParam;
        /// <summary>
        /// Raised by SaveValue with keys that are ClientHandle values and values that are the
        /// strings "0" or "1".
        /// </summary>
        public event WriteParamHandler WriteParam;
        #endregion Public Event Handle
        #region WriteCalibrateParam
        /// <summary>
        /// The payload built in NextAutoCalibrateJudge uses key 1 for the set weight and key 3 for
        /// the calibration type, 0 or 1.
        /// </summary>
        public delegate void CalibrateParamWrite(Dictionary<int, double> dicValue);
        public event CalibrateParamWrite BucketWeightWrite;
        /// <summary>
        /// Raised by WriteFpScaleCheckON and WriteFpScaleCheckOFF with the number of the scale that
        /// is in the Checking state, and true or false.
        /// </summary>
        public delegate void CalibrateStartWrite(int ScaleNo, bool Value);
        public event CalibrateStartWrite WriteCalibration;
        /// <summary>
        /// Raised by UploadWeighingRequest after every RecordCalibrationData call.
        /// </summary>
        public delegate void CalibrationScaleRequest();
        public event CalibrationScaleRequest CalibrationScaleRequestOFF;
        #endregion WriteCalibrateParam

        /// <summary>
        /// Builds only the controls: systemSetting, the channel and the language table stay unset,
        /// and InitLoad is not run.
        /// </summary>
        public frm_SystemConfig2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Leaves the three real-time fields at their fresh default instances; dtLang is filled by
        /// SetLanguage inside InitLoad.
        /// </summary>
        public frm_SystemConfig2(SystemSetting systemSetting)
        {
            InitializeComponent();
            ISubServer = SubsystemSetting.ISubServer;
            // FirstOrDefault gives null when no channel has this line number.
            IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(line =>
            line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();
            this.systemSetting = systemSetting;
            InitLoad();
        }
        public frm_SystemConfig2(SystemSetting systemSetting,
            ScaleRealTimeNotify HostRealTimeValue,
            ScaleRealTimeNotify DeputyRealTimeValue,
            ScaleRealTimeNotify LiquidRealTimeValue)
        {
            InitializeComponent();
            ISubServer = SubsystemSetting.ISubServer;
            IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(line =>
            line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();
            this.systemSetting = systemSetting;
            this.HostRealTimeValue = HostRealTimeValue;
            this.DeputyRealTimeValue = DeputyRealTimeValue;
            this.LiquidRealTimeValue = LiquidRealTimeValue;
            // SetLanguage, called from InitLoad, loads this same table again.
            B_WordBank bLanguage = new B_WordBank();
            dtLang = bLanguage.GetMultiLanguageWords(this.Name);
            InitLoad();
        }

        /// <summary>
        /// SetLanguage must run before ShowConfig, because ShowConfig reads dtLang to name the grid
        /// rows.
        /// </summary>
        private void InitLoad()
        {
            try
            {
                SetLanguage();

                ShowConfig(IDeviceChannel, "IOConfig_Discharge");
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        /// <summary>
        /// Only the group name "IOConfig_Discharge" builds rows; any other name, or a group missing
        /// from the channel, leaves the list and the grid unchanged. Every row starts as false
        /// until RefreshValue supplies real values.
        /// </summary>
        private void ShowConfig(Channel<Group<Item>> channel, string groupName)
        {
            try
            {
                Group<Item> group = channel.ListItems.Where(n => n.Name == groupName).FirstOrDefault();
                if (group != null)
                {
                    switch (groupName)
                    {
                        case "IOConfig_Discharge":
                            listIOConfigDischarge.Clear();
                            SystemConfig config = null;
                            foreach (var item in group.ListItems)
                            {
                                config = new SystemConfig();
                                // Both the visible name and the message use the translated text
                                // when a row exists, and the raw item name otherwise.
                                DataRow[] dr = dtLang.Select("ControlName='" + item.Name + "'");
                                config.ItemName = dr.Length > 0 ? dr[0]["ControlText"].ToString() : item.Name;
                                config.ClientHandle = item.ClientHandle;
                                config.ServerHandle = item.ServerHandle;
                                config.ShowMassage = dr.Length > 0 ? dr[0]["ControlText"].ToString() : item.Name;
                                config.DecimalDigit = item.DecimalDigit;
                                config.Byte = item.Byte;
                                config.Value = false;
                                listIOConfigDischarge.Add(config);
                            }
                            SetDgvDataSource(listIOConfigDischarge, groupName);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        private delegate void dgvDelegate(List<SystemConfig> listConfig, string groupName);
        /// <summary>
        /// Rebinds the grid to a new array made from the list on every call, so the grid shows a
        /// snapshot and changes to the list appear only after another call. Calls from other
        /// threads are marshalled to the UI thread.
        /// </summary>
        private void SetDgvDataSource(List<SystemConfig> listConfig, string groupName)
        {
            try
            {
                switch (groupName)
                {
                    case "IOConfig_Discharge":
                        if (dgvConfig.InvokeRequired)
                        {
                            // The break keeps this thread from also touching the grid; the binding
                            // itself happens in the invoked call.
                            dgvConfig.Invoke(new dgvDelegate(SetDgvDataSource), new object[] { listConfig, groupName });
                            break;
                        }
                        // Without this, the grid would add a column for every public property; the
                        // designer columns bind through DataPropertyName.
                        dgvConfig.AutoGenerateColumns = false;
                        dgvConfig.DataSource = listConfig.ToArray();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// Reloads the language table and translates only when it has rows. Unlike the rest of the
        /// form, errors here go to a message box and are not logged.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                B_WordBank b = new B_WordBank();
                dtLang = b.GetMultiLanguageWords(this.Name);
                if (dtLang != null && dtLang.Rows.Count > 0)
                {
                    ChgLang(this, dtLang);
                    ChgLang2(dtLang);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Walks the control tree depth first. It sets the control's own Text from its Name, and
        /// handles direct children whose exact runtime type is Label, Button or DataGridView;
        /// subclasses miss those branches. It then recurses into every child, which also reaches
        /// tab pages and group boxes.
        /// </summary>
        private void ChgLang(Control ctl, DataTable dt)
        {
            string strName = string.Empty;
            strName = ctl.Name;
            DataRow[] dr = dt.Select("ControlName='" + strName + "'");
            if (dr.Length > 0)
                ctl.Text = dr[0]["ControlText"].ToString();
            foreach (Object obj in ctl.Controls)
            {
                if (obj.GetType() == typeof(Label))
                {
                    strName = ((Label)obj).Name;
                    dr = dt.Select("ControlName='" + strName + "'");
                    if (dr.Length > 0)
                    {
                        StringBuilder tempSB = new StringBuilder(dr[0]["ControlText"].ToString());
                        // The table stores line breaks as the two-character sequences backslash-r
                        // and backslash-n, and this turns them into a real carriage return and
                        // line feed.
                        tempSB.Replace("\\r\\n", "\r\n");
                        ((Label)obj).Text = tempSB.ToString();
                    }
                }
                else if (obj.GetType() == typeof(Button))
                {
                    strName = ((Button)obj).Name;
                    dr = dt.Select("ControlName='" + strName + "'");
                    if (dr.Length > 0)
                    {
                        StringBuilder tempSB = new StringBuilder(dr[0]["ControlText"].ToString());
                        tempSB.Replace("\\r\\n", "\r\n");
                        ((Button)obj).Text = tempSB.ToString();
                    }
                }
                else if (obj.GetType() == typeof(DataGridView))
                {
                    // Grid columns are not controls and would not be reached by the recursion, so
                    // each header is looked up here by column Name, for example "IOName" or
                    // "ScaleNo".
                    foreach (DataGridViewColumn col in ((DataGridView)obj).Columns)
                    {
                        strName = col.Name;
                        dr = dt.Select("ControlName='" + strName + "'");
                        if (dr.Length > 0)
                        {
                            StringBuilder tempSB = new StringBuilder(dr[0]["ControlText"].ToString());
                            tempSB.Replace("\\r\\n", "\r\n");
                            col.HeaderText = tempSB.ToString();
                        }
                    }
                }
                ChgLang((Control)obj, dt);//递归
            }
        }
        private void ChgLang2(DataTable dt)
        {
            #region MyRegion
            // Context menus are not in the Controls tree, so they are found by reflection over
            // this form's private instance fields, matched by the simple name of the field's type.
            FieldInfo[] cmsFiled = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < cmsFiled.Length; i++)
            {
                switch (cmsFiled[i].FieldType.Name)
                {
                    case "ContextMenuStrip":
                        ContextMenuStrip contextMenuStrip = (ContextMenuStrip)cmsFiled[i].GetValue(this);
                        DataRow[] dr;
                        // Each item is cast to ToolStripMenuItem; in this form cms1 holds only
                        // tsmiSave.
                        foreach (ToolStripMenuItem item in contextMenuStrip.Items)
                        {
                            dr = dt.Select("ControlName='" + item.Name + "'");
                            if (dr.Length > 0)
                            {
                                StringBuilder tempSB = new StringBuilder(dr[0]["ControlText"].ToString());
                                tempSB.Replace("\\r\\n", "\r\n");
                                item.Text = tempSB.ToString();
                            }
                        }
                        break;
                    case "StatusStrip":
                        StatusStrip statusStrip = (StatusStrip)cmsFiled[i].GetValue(this);
                        foreach (var item in statusStrip.Items)
                        {
                            if (item.GetType() == typeof(ToolStripStatusLabel))
                            {
                                ToolStripStatusLabel tssl = (ToolStripStatusLabel)item;
                                DataRow[] dr3 = dt.Select("ControlName='" + tssl.Name + "'");
                                if (dr3.Length > 0)
                                    tssl.Text = dr3[0]["ControlText"].ToString();
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            #endregion
        }
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validate and then EndEdit commit a checkbox that is still being edited, so its
                // new value is in the cell before SaveSystemParameter reads it. Saving happens
                // only while the first tab is selected.
                Validate();
                switch (tabControl1.SelectedTab.Name)
                {
                    case "tabPage1":
                        dgvConfig.EndEdit();
                        SaveSystemParameter("IOConfig_Discharge");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 写plc
        /// </summary>
        /// <param name="groupName"></param>
        private void SaveSystemParameter(string groupName)
        {
            try
            {
                // Each grid row is matched to the list entry with the same hidden ClientHandle. A
                // checked cell gives "1", and an unchecked or null cell gives "0". Example: a
                // checked row 5 and an unchecked row 6 give {5:"1", 6:"0"}. If two rows share a
                // ClientHandle, Add throws, the error is logged and nothing is written.
                Dictionary<int, object> dic = new Dictionary<int, object>();
                switch (groupName)
                {
                    case "IOConfig_Discharge":
                        dic.Clear();
                        foreach (DataGridViewRow r in dgvConfig.Rows)
                        {
                            foreach (var item in listIOConfigDischarge)
                            {
                                // The cast works only if the hidden cell holds a boxed int, which
                                // is what the ClientHandle binding supplies.
                                if ((int)r.Cells["ClientHandle"].Value == item.ClientHandle)
                                {
                                    dic.Add(item.ClientHandle, r.Cells["IOValue"].Value == null ? "0" : (bool.Parse(r.Cells["IOValue"].Value.ToString()) == true ? "1" : "0"));
                                    break;
                                }
                            }
                        }
                        SaveValue(dic, SystemFactorySettingEnum.DischargeType);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        private void frm_SystemConfig2_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        #region RefreshValue

        /// <summary>
        /// 刷新值
        /// </summary>
        /// <param name="dicValue"></param>
        public void RefreshValue(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting)
        {
            // Handles only DischargeType. Each list entry takes the string form of the value under
            // its own ClientHandle, and entries whose key is missing keep their old value. The
            // grid is rebound afterwards, so this may be called from a non-UI thread. A null
            // dictionary changes nothing.
            try
            {
                switch (SFSetting)
                {
                    case SystemFactorySettingEnum.DischargeType:
                        try
                        {
                            if (dicValue != null)
                            {
                                foreach (var item in listIOConfigDischarge)
                                {
                                    foreach (var key in dicValue.Keys)
                                    {
                                        if (item.ClientHandle == key)
                                        {
                                            item.Value = dicValue[key].ToString();
                                            break;
                                        }
                                    }
                                }
                                SetDgvDataSource(listIOConfigDischarge, "IOConfig_Discharge");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        #endregion RefreshValue
        /// <summary>
        /// Write Data To Plc
        /// </summary>
        /// <param name="dicValue">key:ClientHandle，value："0"关，"1"开</param>
        public void SaveValue(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting)
        {
            try
            {
                // With no subscriber, nothing is written and no error is reported.
                if (WriteParam != null)
                {
                    WriteParam(dicValue, SFSetting);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 发起读值请求
        /// </summary>
        public void ReadValue(SystemFactorySettingEnum SFSetting)
        {
            try
            {
                // With no subscriber, no read happens and the grid keeps its initial false values.
                if (ReadParam != null)
                {
                    ReadParam(SFSetting);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }

        private void frm_SystemConfig2_Load(object sender, EventArgs e)
        {
            // The Load handler has no try block, so an exception here stops the rest of the setup.
            ReadValue(SystemFactorySettingEnum.DischargeType);
            if (!systemSetting.isAutoCheckScale)
            {
                btnAutoCalibrate1.Visible = false;
            }
            // Scales 1 and 2 take the powder weight when their ScaleType entry is "P" (in any
            // case) and the liquid weight otherwise, and scale 3 always takes the liquid weight.
            // Example: ScaleType "PL" gives powder, liquid, liquid. Each weight must lie within
            // the control's range, which the designer leaves at the defaults of 0 to 100.
            nudAutoCalibrate1.Value = systemSetting.ScaleType.Count() > 0 && systemSetting.ScaleType[0].ToString().ToUpper() == "P" ?
                systemSetting.PowderScaleCalibrationWeight : systemSetting.LiquidScaleCalibrationWeight;
            nudAutoCalibrate2.Value = systemSetting.ScaleType.Count() > 1 && systemSetting.ScaleType[1].ToString().ToUpper() == "P" ?
                systemSetting.PowderScaleCalibrationWeight : systemSetting.LiquidScaleCalibrationWeight;
            nudAutoCalibrate3.Value = systemSetting.LiquidScaleCalibrationWeight;
            // These fields become editable only through AutoCalibrateSetValue, for the calibadmin
            // operator.
            nudAutoCalibrate1.Enabled = false;
            nudAutoCalibrate2.Enabled = false;
            nudAutoCalibrate3.Enabled = false;
            // Turns off the selection boxes of scales beyond the configured count; a count of 0 or
            // more than 3 turns off none.
            switch (systemSetting.ScaleType.Count())
            {
                case 1:
                    cbAutoCalibrate2.Enabled = false;
                    cbAutoCalibrate3.Enabled = false;
                    break;
                case 2:
                    cbAutoCalibrate3.Enabled = false;
                    break;
                case 3:
                    break;
                default:
                    break;
            }
        }
        #region 校磅
        /// <summary>
        /// Starts calibration type 0; the other button starts type 1. Both share the
        /// IsScaleChecking guard and the checks in CalibrateCheck.
        /// </summary>
        private void btnAutoCalibrate1_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsScaleChecking)
                {
                    return;
                }
                if (!CalibrateCheck())
                    return;
                AutoCalibrateStart(0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        private void btnCheckScale_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsScaleChecking)
                {
                    return;
                }
                if (!CalibrateCheck())
                    return;
                AutoCalibrateStart(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 校秤预判断
        /// </summary>
        /// <returns></returns>
        private bool CalibrateCheck()
        {
            try
            {
                // Prompts in a fixed order: no scale chosen, confirm the scales are empty, then a
                // leftover warning for each chosen scale that reads above 0.5. The first refusal
                // returns false. Example: scale 1 is chosen and the main scale reads 0.8, so one
                // extra question appears.
                DataRow[] dr1 = dtLang.Select("ControlName='W1161'");
                string msg = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "请选择磅秤";
                if (!cbAutoCalibrate1.Checked && !cbAutoCalibrate2.Checked && !cbAutoCalibrate3.Checked)
                {
                    MessageBox.Show(msg);
                    return false;
                }
                dr1 = dtLang.Select("ControlName='W1162'");
                msg = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "校秤前请将磅秤排空，确认是否排空？";
                if (MessageBox.Show(msg, ("Message"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                if (cbAutoCalibrate1.Checked && HostRealTimeValue.ScaleValue > 0.5m)
                {
                    dr1 = dtLang.Select("ControlName='W1163'");
                    msg = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "主磅有残料，是否继续？";
                    if (MessageBox.Show(msg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }
                if (cbAutoCalibrate2.Checked && DeputyRealTimeValue.ScaleValue > 0.5m)
                {
                    dr1 = dtLang.Select("ControlName='W1164'");
                    msg = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "副磅有残料，是否继续";
                    if (MessageBox.Show(msg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }
                if (cbAutoCalibrate3.Checked && LiquidRealTimeValue.ScaleValue > 0.5m)
                {
                    dr1 = dtLang.Select("ControlName='W1164'");
                    msg = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "液磅有残料，是否继续";
                    if (MessageBox.Show(msg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 从页面捞取数据
        /// </summary>
        /// <param name="CalibrateType">0.自动校秤,1.校准秤</param>
        private void AutoCalibrateScaleModelInLoad(int CalibrateType)
        {
            try
            {
                // Scales are queued in the order 1, 2, 3, and because NextAutoCalibrateJudge takes
                // the first PreCheck entry, they are calibrated in that order.
                listAutoCalibrateScaleModel.Clear();
                if (cbAutoCalibrate1.Checked)
                {
                    AddListAuto(CalibrateType, 1, nudAutoCalibrate1);
                }
                if (cbAutoCalibrate2.Checked)
                {
                    AddListAuto(CalibrateType, 2, nudAutoCalibrate2);
                }
                if (cbAutoCalibrate3.Checked)
                {
                    AddListAuto(CalibrateType, 3, nudAutoCalibrate3);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 添加list
        /// </summary>
        /// <param name="CalibrateType">0.自动校秤,1.校准秤</param>
        /// <param name="ScaleNo">磅秤序号</param>
        /// <param name="nud"></param>
        private void AddListAuto(int CalibrateType, int ScaleNo, NumericUpDown nud)
        {
            DataRow[] dr;
            // The label text depends on the type: 0 uses "W1129" and anything else uses "W0256".
            dr = dtLang.Select("ControlName='W1129'");
            string type_ = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "校秤";
            ScaleCheckStartTime = DateTime.Now;
            try
            {
                autoCalibrateScaleModel = new AutoCalibrateScaleModel();
                autoCalibrateScaleModel.CalibrateType = CalibrateType;
                if (CalibrateType == 0)
                {
                    dr = dtLang.Select("ControlName='W1129'");
                    type_ = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "校秤";
                }
                else
                {
                    dr = dtLang.Select("ControlName='W0256'");
                    type_ = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "校准";
                }
                autoCalibrateScaleModel.CalibrateTypeTxt = type_;
                // The tolerance comes from the settings when the entry is queued, and
                // RecordCalibrationData later checks the measured weight against it.
                autoCalibrateScaleModel.Tolerance = systemSetting.AutoCheckScaleTolerance;
                autoCalibrateScaleModel.CalibrateStartTime = ScaleCheckStartTime;
                autoCalibrateScaleModel.CalibrateState = CalibrateStateEnum.PreCheck;
                autoCalibrateScaleModel.ScaleNo = ScaleNo;
                autoCalibrateScaleModel.SetValue = nud.Value;
                listAutoCalibrateScaleModel.Add(autoCalibrateScaleModel);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 自动校磅开始
        /// </summary>
        private void AutoCalibrateStart(int CalibrateType)
        {
            try
            {
                // The guard flag and the disabled buttons are set before the queue is built, so a
                // second click cannot start another run while this one is pending.
                IsScaleChecking = true;
                btnAutoCalibrate1.Enabled = false;
                btnCheckScale.Enabled = false;
                AutoCalibrateScaleModelInLoad(CalibrateType);
                NextAutoCalibrateJudge();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 判读此次循环此称是否需要校秤，如需校秤则写值到plc.
        /// </summary>
        public void NextAutoCalibrateJudge()
        {
            try
            {
                // Each call advances the run by at most one scale. Example with scales 1 and 3
                // chosen: the first call sets scale 1 to Checking and sends {1: set weight, 3:
                // type}; after RecordCalibrationData marks it Checked, the next call does the same
                // for scale 3; a third call finds no PreCheck entry and finishes the run.
                if (listAutoCalibrateScaleModel != null && listAutoCalibrateScaleModel.Count > 0)
                {
                    if (listAutoCalibrateScaleModel.Where(w => w.CalibrateState == CalibrateStateEnum.PreCheck).Count() > 0)
                    {
                        AutoCalibrateScaleModel singleModel = listAutoCalibrateScaleModel
                            .Where(w => w.CalibrateState == CalibrateStateEnum.PreCheck).FirstOrDefault();
                        singleModel.CalibrateState = CalibrateStateEnum.Checking;
                        // The entry is set to Checking even when no one subscribes, and in that
                        // case nothing is sent.
                        if (BucketWeightWrite != null)
                        {
                            Dictionary<int, double> dic = new Dictionary<int, double>();
                            dic.Add(1, Convert.ToDouble(singleModel.SetValue));
                            dic.Add(3, singleModel.CalibrateType);
                            BucketWeightWrite(dic);
                        }
                    }
                    else
                    {
                        IsScaleChecking = false;
                        // Invoke lets this run from a thread other than the UI thread, which the
                        // owner's callbacks may use.
                        this.tabPage4.Invoke(new Action(() =>
                        {
                            btnAutoCalibrate1.Enabled = true;
                            btnCheckScale.Enabled = true;
                        }));
                        // All finished entries get the same end time, the moment the run ends,
                        // before they are saved.
                        listAutoCalibrateScaleModel.Where(w => w.CalibrateState == CalibrateStateEnum.Checked)
                         .ToList().ForEach(f => f.CalibrateEndTime = DateTime.Now);
                        AddAutoCalibrateRecord();
                    }
                }
                else
                {
                    // An empty queue only turns the buttons back on.
                    this.tabPage4.Invoke(new Action(() =>
                    {
                        btnAutoCalibrate1.Enabled = true;
                        btnCheckScale.Enabled = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 输出校秤信号ON
        /// </summary>
        public void WriteFpScaleCheckON()
        {
            try
            {
                // If no entry is Checking, FirstOrDefault gives null and reading ScaleNo throws;
                // the catch then shows and logs the error and no signal is sent.
                int ScaleNo = listAutoCalibrateScaleModel.Where(w => w.CalibrateState == CalibrateStateEnum.Checking)
                    .FirstOrDefault().ScaleNo;
                if (WriteCalibration != null)
                {
                    WriteCalibration(ScaleNo, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 输出校秤信号OFF
        /// </summary>
        public void WriteFpScaleCheckOFF()
        {
            try
            {
                // Same lookup as the ON signal, so both signals go to the scale currently being
                // checked.
                int ScaleNo = listAutoCalibrateScaleModel.Where(w => w.CalibrateState == CalibrateStateEnum.Checking)
                    .FirstOrDefault().ScaleNo;
                if (WriteCalibration != null)
                {
                    WriteCalibration(ScaleNo, false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 记录校秤数据
        /// </summary>
        public void RecordCalibrationData(decimal Weight)
        {
            try
            {
                if (listAutoCalibrateScaleModel != null)
                {
                    AutoCalibrateScaleModel Singlemodel = listAutoCalibrateScaleModel.Where(w => w.CalibrateState == CalibrateStateEnum.Checking)
                        .FirstOrDefault();
                    if (Singlemodel != null)
                    {
                        // An error is marked when the weight falls outside the closed band
                        // SetValue ± Tolerance. Example: with set value 20 and tolerance 0.1, 20.1
                        // passes and 20.15 is an error. The entry then becomes Checked.
                        Singlemodel.CalibrateRealValue = Weight;
                        Singlemodel.IsError = false;
                        if (Singlemodel.CalibrateRealValue > Singlemodel.SetValue + Singlemodel.Tolerance
                            || Singlemodel.CalibrateRealValue < Singlemodel.SetValue - Singlemodel.Tolerance)
                            Singlemodel.IsError = true;
                        Singlemodel.CalibrateState = CalibrateStateEnum.Checked;
                    }
                    // Runs even when no entry was Checking.
                    UploadWeighingRequest();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 通知主程序写数据到DB
        /// </summary>
        public void UploadWeighingRequest()
        {
            try
            {
                if (CalibrationScaleRequestOFF != null)
                    CalibrationScaleRequestOFF();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        /// <summary>
        /// 写数据库
        /// </summary>
        private void AddAutoCalibrateRecord()
        {
            // The database write runs on a worker thread. On completion the result grid is rebound
            // through Invoke, and each row's measured-value cell is coloured red when IsError is
            // true and black otherwise.
            using (BackgroundWorker backgroundWorker = new BackgroundWorker())
            {
                backgroundWorker.DoWork += (send, args) =>
                {
                    bWeighingRecord.AddAutoCheckScaleRecord(listAutoCalibrateScaleModel);
                };
                backgroundWorker.RunWorkerCompleted += (send, args) =>
                {
                    dgvAutoCalibrate.Invoke(new Action(() =>
                    {
                        dgvAutoCalibrate.AutoGenerateColumns = false;
                        // Setting null first makes the grid rebuild its rows from the same list
                        // instance, which would otherwise be the same DataSource value.
                        dgvAutoCalibrate.DataSource = null;
                        dgvAutoCalibrate.DataSource = listAutoCalibrateScaleModel;
                        for (int i = 0; i < dgvAutoCalibrate.Rows.Count; i++)
                        {
                            // The hidden IsError column is still bound, and its text is compared
                            // in upper case with "TRUE".
                            if (dgvAutoCalibrate.Rows[i].Cells["IsError"] != null && dgvAutoCalibrate.Rows[i].Cells["IsError"].Value.ToString().ToUpper() == "TRUE")
                            {
                                dgvAutoCalibrate.Rows[i].Cells["AutoCalibrateValue"].Style.ForeColor = Color.Red;
                            }
                            else
                            {
                                dgvAutoCalibrate.Rows[i].Cells["AutoCalibrateValue"].Style.ForeColor = Color.Black;
                            }
                        }
                        dgvAutoCalibrate.Refresh();
                    }));
                    backgroundWorker.Dispose();
                };
                backgroundWorker.RunWorkerAsync();
            }
        }
        #region AutoCalibrateSetValueUI
        /// <summary>
        /// All three checkbox handlers pass their own pair to AutoCalibrateSetValue; only this one
        /// also shows errors in a message box.
        /// </summary>
        private void cbAutoCalibrate1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AutoCalibrateSetValue(cbAutoCalibrate1, nudAutoCalibrate1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        private void cbAutoCalibrate2_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AutoCalibrateSetValue(cbAutoCalibrate2, nudAutoCalibrate2);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        private void cbAutoCalibrate3_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AutoCalibrateSetValue(cbAutoCalibrate3, nudAutoCalibrate3);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERR);
            }
        }
        private void AutoCalibrateSetValue(CheckBox cb, NumericUpDown nud)
        {
            // The operator check ignores case, and unchecking always locks the field while keeping
            // its current value.
            if (cb.Checked && systemSetting.OperatorID.ToUpper() == "calibadmin".ToUpper())
            {
                nud.Enabled = true;
            }
            else
            {
                nud.Enabled = false;
            }
        }
        #endregion AutoCalibrateSetValueUI
        #endregion 校磅
    }
}
