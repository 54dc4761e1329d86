/*
 * Lets an operator calibrate three scales, shown as groups 1, 2 and 3, whose button tags carry the
 * prefixes MS, AS and LS and whose enum members start with H, D and L. Each button click becomes a
 * CalibrationEnum command plus a 16-bit value, which is handed to whoever subscribed to
 * WriteParam. ReadParam is raised once on load, so a subscriber can fetch the current values.
 * Values and status flags come back through RefreshValue, which routes them by integer key to
 * bindTextUI or bindLableUI; both move onto the UI thread first. Closing the form sends ALLOff,
 * and word-bank rows relabel the controls during construction.
 */
using AutoScale.BLL;
using AutoScale.Model;
using DriverServiceEx.Device;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Common;
using Group = DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class frm_CalibrationForMelvirix : Form
    {
        /// <summary>
        /// Stored from the constructor argument; the channel lookup in the constructor reads the
        /// argument directly rather than this field.
        /// </summary>
        private SystemSetting systemSetting;
        /// <summary>
        /// The device channel whose LineNo equals this machine's ID, found once in the constructor.
        /// It is null when no line matches, and also after the parameterless constructor. In either
        /// case every button click throws inside its handler and ends in that handler's catch
        /// block.
        /// </summary>
        private Channel<Group> IDeviceChannel;
        List<SystemConfig> listCheckScale = new List<SystemConfig>();
        /// <summary>
        /// The three realtime notifiers come from the caller and are passed straight on to the
        /// hosted ucRelayTankValue; the form never reads them itself.
        /// </summary>
        private ScaleRealTimeNotify HostRealTimeValue;
        private ScaleRealTimeNotify DeputyRealTimeValue;
        private ScaleRealTimeNotify LiquidRealTimeValue;
        private ucRelayTankValue ucRelayTankValue;

        /// <summary>
        /// 在手动模式下才允许操作此窗体
        /// </summary>
        private bool IsManualMode = false;
        /// <summary>
        /// Word-bank rows for this form, matched on ControlName with the display text in
        /// ControlText; SetLanguage fills it.
        /// </summary>
        DataTable dtLang = new DataTable();

        /// <summary>
        /// Raised without arguments by ReadValue. The form does not fetch values itself; it relies
        /// on a subscriber and on RefreshValue to receive them.
        /// </summary>
        public delegate void ReadParamHandler();
        public event ReadParamHandler ReadParam;

        /// <summary>
        /// Carries every command the form sends. The value is 0 for every command except the three
        /// Calibrate ones, and the enum names both the action and the scale.
        /// </summary>
        public delegate void WriteParamHandler(Int16 CalibrateValue, CalibrationEnum CSetting);
        public event WriteParamHandler WriteParam;

        /// <summary>
        /// Designer-only path: it sets up no channel, no notifiers and no language text, so clicks
        /// cannot send anything when the form is built this way.
        /// </summary>
        public frm_CalibrationForMelvirix()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here: InitializeComponent must run before tabControl1 is disabled and
        /// before InitLoad assigns the ElementHost child.
        /// </summary>
        public frm_CalibrationForMelvirix(SystemSetting systemSetting, bool isManualMode,
            ScaleRealTimeNotify HostRealTimeValue, ScaleRealTimeNotify DeputyRealTimeValue, ScaleRealTimeNotify LiquidRealTimeValue)
        {

            InitializeComponent();

            // The match is a string comparison, so MachineID is converted with ToString;
            // FirstOrDefault leaves the channel null when no line matches.
            IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();

            this.systemSetting = systemSetting;
            IsManualMode = isManualMode;

            this.HostRealTimeValue = HostRealTimeValue;
            this.DeputyRealTimeValue = DeputyRealTimeValue;
            this.LiquidRealTimeValue = LiquidRealTimeValue;

            // Outside manual mode the whole tab control is disabled, so no button can send a
            // command; the realtime control below is still created inside it.
            if (!IsManualMode)
            {
                tabControl1.Enabled = false;
            }
            InitLoad();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitLoad()
        {
            try
            {
                SetLanguage();
                // The notifiers go in the same host, deputy, liquid order as the constructor
                // parameters; any exception while building or attaching the control is logged, and
                // the form opens without it.
                this.ucRelayTankValue = new ucRelayTankValue(this.HostRealTimeValue, this.DeputyRealTimeValue, this.LiquidRealTimeValue);

                // ElementHost shows a WPF element only after it is assigned as Child.
                this.RealTimeControl.Child = this.ucRelayTankValue;

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }


        #region 界面处理
        /// <summary>
        /// 界面控件显示
        /// </summary>
        private delegate void dgvDelegate(int ClientHandle, bool Value);
        /// <summary>
        /// Shows a command button light green while its flag is true and restores the default
        /// control colour when false. ClientHandle is compared with CalibrationEnum members cast to
        /// int, so the enum's numbering must match the keys the subscriber reports. Keys 25 to 28,
        /// and any unlisted value, are accepted and ignored.
        /// </summary>
        private void bindLableUI(int ClientHandle, bool Value)
        {
            try
            {
                // Called on the UI thread from the click handler and possibly from another thread
                // through RefreshValue; off the UI thread, the else branch re-invokes this same
                // method through tabPage1.
                if (!this.tabPage1.InvokeRequired)
                {
                    switch (ClientHandle)
                    {
                        case (int)CalibrationEnum.HReadZeroValue:
                            this.btnReadZeroValue1.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.HReadCalibrationValue:
                            this.btnReadCalibrationValue1.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.HCalibrate:
                            this.btnCalibrate1.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.HZeroSetting:
                            this.btnZeroSetting1.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.DReadZeroValue:
                            this.btnReadZeroValue2.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.DReadCalibrationValue:
                            this.btnReadCalibrationValue2.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.DCalibrate:
                            this.btnCalibrate2.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.DZeroSetting:
                            this.btnZeroSetting2.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.LReadZeroValue:
                            this.btnReadZeroValue3.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.LReadCalibrationValue:
                            this.btnReadCalibrationValue3.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.LCalibrate:
                            this.btnCalibrate3.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case (int)CalibrationEnum.LZeroSetting:
                            this.btnZeroSetting3.BackColor = Value ? Color.LightGreen : SystemColors.Control;
                            break;
                        case 25:
                        case 26:
                        case 27:
                        case 28:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Invoke blocks the calling thread until the UI thread has run the update.
                    this.tabPage1.Invoke(new dgvDelegate(bindLableUI), new object[] { ClientHandle, Value });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }

        /// <summary>
        /// 界面文本框显示
        /// </summary>
        private delegate void dgvValueDelegate(int ClientHandle, decimal Value);
        /// <summary>
        /// Writes a number into one of nine slots. Keys 1, 4 and 7 set the weight inputs of groups
        /// 1 to 3; keys 2, 5 and 8 set the zero-value labels; keys 3, 6 and 9 set the
        /// calibration-value labels. Any other key is ignored.
        /// </summary>
        private void bindTextUI(int ClientHandle, decimal Value)
        {
            try
            {
                if (!this.tabPage1.InvokeRequired)
                {
                    switch (ClientHandle)
                    {
                        // A value outside the input's 0 to 655 range throws on assignment; the
                        // catch below logs it and the input keeps its old value.
                        case 1:
                            this.nudWeight1.Value = Value;
                            break;
                        case 2:
                            this.lblZeroValue1.Text = Value.ToString();
                            break;
                        case 3:
                            this.lblCalibrationValue1.Text = Value.ToString();
                            break;
                        case 4:
                            this.nudWeight2.Value = Value;
                            break;
                        case 5:
                            this.lblZeroValue2.Text = Value.ToString();
                            break;
                        case 6:
                            this.lblCalibrationValue2.Text = Value.ToString();
                            break;
                        case 7:
                            this.nudWeight3.Value = Value;
                            break;
                        case 8:
                            this.lblZeroValue3.Text = Value.ToString();
                            break;
                        case 9:
                            this.lblCalibrationValue3.Text = Value.ToString();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    this.tabPage1.Invoke(new dgvValueDelegate(bindTextUI), new object[] { ClientHandle, Value });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }
        #endregion

        #region 窗体操作
        /// <summary>
        /// One Click handler serves all twelve buttons, and the button's Tag string, not its name,
        /// selects the command. Each case marks the button green before sending, so the highlight
        /// appears even if sending fails. Only a later false flag arriving through RefreshValue
        /// clears it.
        /// </summary>
        private void btnReadZeroValue_Click(object sender, EventArgs e)
        {
            try
            {
                // Looked up on every click but used only by the Calibrate cases; if the channel
                // has no group named CheckScale, those cases throw a NullReferenceException, which
                // is then shown and logged.
                var mGroup = IDeviceChannel.ListItems.Where(n => n.Name == "CheckScale").FirstOrDefault();
                List<Item> listItem = new List<Item>();
                Button btn = sender as Button;
                Item mitem;
                Item deputyitem;
                Item liquiditem;
                switch (btn.Tag.ToString())
                {
                    case "MS_ReadZeroValue":
                        bindLableUI((int)CalibrationEnum.HReadZeroValue, true);
                        SaveValue(0, CalibrationEnum.HReadZeroValue);
                        break;
                    case "AS_ReadZeroValue":
                        bindLableUI((int)CalibrationEnum.DReadZeroValue, true);
                        SaveValue(0, CalibrationEnum.DReadZeroValue);
                        break;
                    case "LS_ReadZeroValue":
                        bindLableUI((int)CalibrationEnum.LReadZeroValue, true);
                        SaveValue(0, CalibrationEnum.LReadZeroValue);
                        break;
                    case "MS_ReadCalibrationValue":
                        bindLableUI((int)CalibrationEnum.HReadCalibrationValue, true);
                        SaveValue(0, CalibrationEnum.HReadCalibrationValue);
                        break;
                    case "AS_ReadCalibrationValue":
                        bindLableUI((int)CalibrationEnum.DReadCalibrationValue, true);
                        SaveValue(0, CalibrationEnum.DReadCalibrationValue);
                        break;
                    case "LS_ReadCalibrationValue":
                        bindLableUI((int)CalibrationEnum.LReadCalibrationValue, true);
                        SaveValue(0, CalibrationEnum.LReadCalibrationValue);
                        break;
                    case "MS_Calibrate":
                        bindLableUI((int)CalibrationEnum.HCalibrate, true);
                        // The item with ClientHandle 1 (4 and 7 for the other scales, the same
                        // keys bindTextUI uses for the weight inputs) supplies DecimalDigit. If
                        // that item is missing, nothing is sent, although the button stays green.
                        mitem = mGroup.ListItems.Where(n => n.ClientHandle == 1).FirstOrDefault();
                        if (mitem != null)
                        {
                            // Scales the entered weight to an integer count: 12.34 with
                            // DecimalDigit 2 gives 1234 after flooring, which parses as Int16
                            // 1234. A result above 32767, such as 400.00 with DecimalDigit 2
                            // giving 40000, makes Int16.Parse throw, so the catch shows the
                            // message and no command is sent.
                            var Value = Int16.Parse((Math.Floor(nudWeight1.Value * (decimal)Math.Pow(10, mitem.DecimalDigit))).ToString());

                            SaveValue(Value, CalibrationEnum.HCalibrate);
                        }

                        break;
                    case "AS_Calibrate":
                        bindLableUI((int)CalibrationEnum.DCalibrate, true);
                        deputyitem = mGroup.ListItems.Where(n => n.ClientHandle == 4).FirstOrDefault();
                        if (deputyitem != null)
                        {
                            var Value = Int16.Parse((Math.Floor(nudWeight2.Value * (decimal)Math.Pow(10, deputyitem.DecimalDigit))).ToString());

                            SaveValue(Value, CalibrationEnum.DCalibrate);
                        }
                        break;
                    case "LS_Calibrate":
                        bindLableUI((int)CalibrationEnum.LCalibrate, true);
                        liquiditem = mGroup.ListItems.Where(n => n.ClientHandle == 7).FirstOrDefault();
                        if (liquiditem != null)
                        {
                            var Value = Int16.Parse((Math.Floor(nudWeight3.Value * (decimal)Math.Pow(10, liquiditem.DecimalDigit))).ToString());
                            SaveValue(Value, CalibrationEnum.LCalibrate);
                        }
                        break;
                    case "MS_ZeroSetting":
                        bindLableUI((int)CalibrationEnum.HZeroSetting, true);
                        SaveValue(0, CalibrationEnum.HZeroSetting);
                        break;
                    case "AS_ZeroSetting":
                        bindLableUI((int)CalibrationEnum.DZeroSetting, true);
                        SaveValue(0, CalibrationEnum.DZeroSetting);
                        break;
                    case "LS_ZeroSetting":
                        bindLableUI((int)CalibrationEnum.LZeroSetting, true);
                        SaveValue(0, CalibrationEnum.LZeroSetting);
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // A failed click is shown to the operator as well as logged, whereas the update
                // and send methods only log.
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }

        private void frm_CalibrationForMelvirix_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }

        /// <summary>
        /// Sends a single ALLOff command with value 0 through the same WriteParam path once the
        /// form has closed; with no subscriber this does nothing.
        /// </summary>
        private void frm_CalibrationForMelvirix_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                SaveValue(0, CalibrationEnum.ALLOff);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }
        #endregion

        #region  画面多语言设置
        /// <summary>
        /// Loads the word-bank rows keyed by this form's Name. Only when at least one row exists
        /// does it relabel the control tree and any menu or status strips. Errors here are shown in
        /// a message box but not logged.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                B_WordBank _B_WordBank = new B_WordBank();
                dtLang = _B_WordBank.GetMultiLanguageWords(this.Name);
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
        /// Gives the control its row's ControlText, if a row exists, then walks the direct
        /// children. A child of exact type Label or Button gets its row's text with escaped line
        /// breaks converted; an exact DataGridView gets its column headers renamed. Every child,
        /// whatever its type, is then recursed into, so any control at any depth whose Name has a
        /// row is reached.
        /// </summary>
        private void ChgLang(Control ctl, DataTable dt)
        {
            string str = string.Empty;
            str = ctl.Name;

            // When several rows share a ControlName, only the first one is used.
            var dtrow = dt.Select("ControlName='" + str + "'");
            if (dtrow.Length > 0)
                ctl.Text = dtrow[0]["ControlText"].ToString();

            foreach (var a in ctl.Controls)
            {
                if (a.GetType() == typeof(Label))
                {
                    str = ((Label)a).Name;
                    dtrow = dt.Select("ControlName='" + str + "'");
                    if (dtrow.Length > 0)
                    {
                        StringBuilder sb = new StringBuilder(dtrow[0]["ControlText"].ToString());
                        // Turns the literal backslash-r backslash-n text stored in the table into
                        // a real line break.
                        sb.Replace("\\r\\n", "\r\n");
                        ((Label)a).Text = sb.ToString();
                    }
                }
                else if (a.GetType() == typeof(Button))
                {
                    str = ((Button)a).Name;
                    dtrow = dt.Select("ControlName='" + str + "'");
                    if (dtrow.Length > 0)
                    {
                        StringBuilder sb = new StringBuilder(dtrow[0]["ControlText"].ToString());
                        sb.Replace("\\r\\n", "\r\n");
                        ((Button)a).Text = sb.ToString();
                    }
                }
                else if (a.GetType() == typeof(DataGridView))
                {
                    foreach (DataGridViewColumn col in ((DataGridView)a).Columns)
                    {
                        str = col.Name;
                        dtrow = dt.Select("ControlName='" + str + "'");
                        if (dtrow.Length > 0)
                        {
                            StringBuilder sb = new StringBuilder(dtrow[0]["ControlText"].ToString());
                            sb.Replace("\\r\\n", "\r\n");
                            col.HeaderText = sb.ToString();
                        }
                    }
                }
                //此处使用递归
                ChgLang((Control)a, dt);
            }
        }

        private void ChgLang2(DataTable dt)
        {
            // Reflection over private instance fields finds strips declared in the designer; their
            // items are ToolStripItems, not Controls, so ChgLang's walk cannot reach them.
            System.Reflection.FieldInfo[] M_FieldsInfo = this.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            for (int k = 0; k < M_FieldsInfo.Length; k++)
            {
                // Matches on the field type's simple name only; the designer fields of this form
                // include neither type, so the loop changes nothing here.
                switch (M_FieldsInfo[k].FieldType.Name)
                {
                    case "ContextMenuStrip":
                        ContextMenuStrip ContextMenuStrip1 = (ContextMenuStrip)M_FieldsInfo[k].GetValue(this);
                        foreach (ToolStripMenuItem a in ContextMenuStrip1.Items)
                        {
                            DataRow[] dtrow = dt.Select("ControlName='" + a.Name + "'");
                            if (dtrow.Length > 0)
                            {
                                StringBuilder sb = new StringBuilder(dtrow[0]["ControlText"].ToString());
                                sb.Replace("\\r\\n", "\r\n");
                                a.Text = sb.ToString();
                            }
                        }
                        break;

                    case "StatusStrip":
                        StatusStrip StatusStrip1 = (StatusStrip)M_FieldsInfo[k].GetValue(this);
                        foreach (var a in StatusStrip1.Items)
                        {
                            if (a.GetType() == typeof(ToolStripStatusLabel))
                            {
                                var b = (ToolStripStatusLabel)a;
                                var dtrow = dt.Select("ControlName='" + b.Name + "'");
                                if (dtrow.Length > 0) b.Text = dtrow[0]["ControlText"].ToString();
                            }
                        }
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 刷新获取的值
        /// </summary>
        /// <param name="dicValue"></param>
        public void RefreshValue(Dictionary<int, object> dicValue)
        {
            try
            {
                try
                {
                    // Null input is ignored. Keys from 13 upward are treated as button flags and
                    // lower keys as numbers. For example, key 2 with value "150" sets
                    // lblZeroValue1 to 150, and a flag key with "False" restores that button's
                    // colour.
                    if (dicValue != null)
                    {
                        foreach (var key in dicValue.Keys)
                        {
                            if (key >= 13)
                            {
                                // bool.Parse accepts only true or false text. Any other value
                                // throws, and because the catch sits outside the loop, the
                                // remaining keys in the dictionary are skipped; decimal.Parse
                                // below fails the same way.
                                bindLableUI(key, bool.Parse(dicValue[key].ToString()));
                            }
                            else
                            {
                                bindTextUI(key, decimal.Parse(dicValue[key].ToString()));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }

        /// <summary>
        /// 存储数据
        /// </summary>
        public void SaveValue(Int16 CalibrateValue, CalibrationEnum CSetting)
        {
            // Every button command and the closing ALLOff pass through here. Exceptions thrown by
            // the subscriber are logged here and not rethrown, so the click handler never sees
            // them.
            try
            {
                if (WriteParam != null)
                {
                    this.WriteParam(CalibrateValue, CSetting);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }

        /// <summary>
        /// With no ReadParam subscriber, nothing is requested and the labels keep their designer
        /// text of 0.
        /// </summary>
        public void ReadValue()
        {
            try
            {
                if (ReadParam != null)
                {
                    this.ReadParam();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Hard);
            }
        }


        /// <summary>
        /// Load fires after construction, so a handler attached between the constructor and showing
        /// the form receives this single read request.
        /// </summary>
        private void frm_CalibrationForMelvirix_Load(object sender, EventArgs e)
        {
            ReadValue();
        }
    }


}
