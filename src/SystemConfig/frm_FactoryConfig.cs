/*
 * Shows a machine's factory on/off settings as check-box grids, one tab per named item group on
 * that machine's device channel. The constructor picks the channel whose LineNo matches the
 * machine ID. InitLoad then fills the lists and grids, and detaches the tabs for features the
 * settings turn off. Values are neither read nor written here: loading the form or switching tabs
 * raises ReadParam, and saving raises WriteParam with a client-handle-to-"1"/"0" dictionary.
 * Values come back in through RefreshValue, which copies them into the matching list by client
 * handle and rebinds the grid. The group name strings and tab names must match in ShowConfig,
 * SetDgvDataSource, SaveSystemParameter and the tab handlers.
 */
using AutoScale.BLL.AWS;
using AutoScale.Model.AWS;
using Common;
using DriverServiceEx.Device;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DriverServiceEx;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using AutoScale.Common;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class frm_FactoryConfig : Form
    {
        #region 变量区域
        /// <summary>
        /// Machine settings given to the constructor: MachineID chooses the channel, and
        /// UseAutomaticControl and UseHighMixerControl decide which tabs stay attached.
        /// </summary>
        SystemSetting systemSetting;

        ISubServer ISubServer;
        /// <summary>
        /// Channel for this machine. FirstOrDefault leaves it null when no LineNo matches.
        /// ShowConfig's access then throws, the error is logged, and the grids stay empty.
        /// </summary>
        Channel<Group<Item>> IDeviceChannel;
        ISubGroup ISubGroupIOConfigFactory;
        ISubGroup ISubGroupIOConfigBanburyFactory;
        ISubGroup ISubGroupIOConfigHighMixerFactory;
        /// <summary>
        /// One backing list per group. ShowConfig rebuilds each list, RefreshValue updates it in
        /// place, and SaveSystemParameter searches it by client handle.
        /// </summary>
        List<SystemConfig> listIOConfigFactory = new List<SystemConfig>();
        List<SystemConfig> listIOConfigBanburyFactory = new List<SystemConfig>();
        List<SystemConfig> listIOConfigHighMixerFactory = new List<SystemConfig>();

        //默认参数
        DataTable dtPara = new DataTable();

        #endregion 
        /// <summary>
        /// Builds only the controls. No channel is chosen and InitLoad does not run, so every grid
        /// stays empty and no tab is detached.
        /// </summary>
        public frm_FactoryConfig()
        {
            InitializeComponent();
        }

        public frm_FactoryConfig(SystemSetting systemSetting)
        {
            InitializeComponent();
            //读取子系统IO设置
            ISubServer = SubsystemSetting.ISubServer;
            // MachineID is turned into a string to compare with LineNo, so a machine ID of 3
            // matches only a channel whose LineNo is exactly "3".
            IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();
            this.systemSetting = systemSetting;
            // Must run after systemSetting is assigned, because InitLoad reads its feature flags.
            InitLoad();
        }
        /// <summary>
        /// 初始化加载
        /// </summary>
        private void InitLoad()
        {
            // Any exception is logged and the later steps are skipped, so some grids may stay
            // empty and some tabs stay attached.
            try
            {
                //获取所有默认参数
                BindDefaultParameter();

                // The factory group is loaded whatever the feature flags say, because its tab is
                // never detached.
                ShowConfig(IDeviceChannel, "IOConfig_Factory");
                ShowConfig(IDeviceChannel, "IOConfig_BanburyFactory");
                if (systemSetting.UseAutomaticControl)
                {
                    ShowConfig(IDeviceChannel, "IOConfig_BanburyFactory");
                }
                else
                {
                    // Setting Parent to null removes the page from tabControl1. Tab switching and
                    // tsmiSave_Click then never see its name, so that group is never read or
                    // saved.
                    tabPage5.Parent = null;
                }
                //是否启用高低速上投控制
                if (systemSetting.UseHighMixerControl)
                {
                    ShowConfig(IDeviceChannel, "IOConfig_HighLowMixerFactory");
                }
                else
                {
                    //隐藏高低上投配置页面
                    tabHighLowMixer.Parent = null;
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

        /// <summary>
        /// 获取所有默认参数列表
        /// </summary>
        private void BindDefaultParameter()
        {
            // A failure shows the message in a box instead of logging it, and dtPara keeps the
            // empty table it started with.
            try
            {
                B_Config bll = new B_Config();
                dtPara = bll.GetDefaultParameter();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Has the same signature as SetDgvDataSource, so the method can hand itself to
        /// Control.Invoke.
        /// </summary>
        private delegate void dgvDelegate(List<SystemConfig> listConfig, string groupName);
        /// <summary>
        /// 设置datagridview数据源
        /// </summary>
        /// <param name="listConfig"></param>
        /// <param name="groupName"></param>
        private void SetDgvDataSource(List<SystemConfig> listConfig, string groupName)
        {
            try
            {
                // The group name chooses which grid to bind; an unknown name does nothing.
                switch (groupName)
                {
                    case "IOConfig_Factory":
                        // When called off the grid's thread, the same call is marshalled with
                        // Invoke and runs again on the UI thread, where it takes the else branch.
                        if (dgvConfig.InvokeRequired)
                        {
                            dgvConfig.Invoke(new dgvDelegate(SetDgvDataSource), listConfig, groupName);
                        }
                        else
                        {
                            // Turning off auto-generation keeps only the designer columns, which
                            // bind by DataPropertyName to ItemName, ClientHandle and Value.
                            dgvConfig.AutoGenerateColumns = false;
                            // A new array is bound on each call, so the grid re-reads the values
                            // even when the same list was bound before. The array holds the list's
                            // own SystemConfig objects, so grid edits land in those objects.
                            dgvConfig.DataSource = listConfig.ToArray();
                        }
                        break;
                    case "IOConfig_BanburyFactory":
                        if (dgvAC.InvokeRequired)
                        {
                            dgvAC.Invoke(new dgvDelegate(SetDgvDataSource), listConfig, groupName);
                        }
                        else
                        {
                            dgvAC.AutoGenerateColumns = false;
                            dgvAC.DataSource = listConfig.ToArray();
                        }
                        break;
                    case "IOConfig_HighLowMixerFactory":
                        if (dgvHLMixer.InvokeRequired)
                        {
                            dgvHLMixer.Invoke(new dgvDelegate(SetDgvDataSource), listConfig, groupName);
                        }
                        else
                        {
                            dgvHLMixer.AutoGenerateColumns = false;
                            dgvHLMixer.DataSource = listConfig.ToArray();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

        /// <summary>
        /// 显示配置
        /// </summary>
        private void ShowConfig(Channel<Group<Item>> channel, string groupName)
        {
            try
            {
                //将读取的PLC数据放到list里
                Group<Item> iGroup = channel.ListItems.Where(n => n.Name == groupName).FirstOrDefault();

                // A group name not found on the channel returns early, leaving that list and grid
                // as they were.
                if (iGroup == null) return;
                SystemConfig item;
                switch (groupName)
                {
                    case "IOConfig_Factory":
                        // Clearing first makes a repeated call replace the rows instead of
                        // appending them.
                        listIOConfigFactory.Clear();
                        foreach (Item i in iGroup.ListItems)
                        {
                            item = new SystemConfig();
                            item.ItemName = i.Name;
                            item.ClientHandle = i.ClientHandle;
                            item.ServerHandle = i.ServerHandle;
                            item.ShowMassage = i.Name;
                            item.DecimalDigit = i.DecimalDigit;
                            // Every row starts unticked until RefreshValue supplies the values
                            // read for its client handle.
                            item.Value = false;
                            item.Byte = i.Byte;
                            listIOConfigFactory.Add(item);
                        }
                        SetDgvDataSource(listIOConfigFactory, groupName);
                        break;
                    case "IOConfig_BanburyFactory":
                        listIOConfigBanburyFactory.Clear();
                        foreach (Item i in iGroup.ListItems)
                        {
                            item = new SystemConfig();
                            item.ItemName = i.Name;
                            item.ClientHandle = i.ClientHandle;
                            item.ServerHandle = i.ServerHandle;
                            item.ShowMassage = i.Name;
                            item.DecimalDigit = i.DecimalDigit;
                            item.Value = false;
                            item.Byte = i.Byte;
                            listIOConfigBanburyFactory.Add(item);
                        }
                        SetDgvDataSource(listIOConfigBanburyFactory, groupName);
                        break;
                    case "IOConfig_HighLowMixerFactory":
                        listIOConfigHighMixerFactory.Clear();
                        foreach (Item i in iGroup.ListItems)
                        {
                            // Same mapping as the other two groups, so the three lists hold items
                            // of the same shape.
                            SystemConfig item1 = new SystemConfig();
                            item1.ItemName = i.Name;
                            item1.ClientHandle = i.ClientHandle;
                            item1.ServerHandle = i.ServerHandle;
                            item1.ShowMassage = i.Name;
                            item1.DecimalDigit = i.DecimalDigit;
                            item1.Value = false;
                            item1.Byte = i.Byte;
                            listIOConfigHighMixerFactory.Add(item1);
                        }
                        SetDgvDataSource(listIOConfigHighMixerFactory, groupName);
                        break;
                    default:
                        break;

                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }
    
        /// <summary>
        /// 存档按钮触发事件
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validate plus the EndEdit below commit a check box that is still being edited,
                // so a click just made is included in the saved values.
                this.Validate();
                // The selected tab's Name picks the group. Only the three designer page names are
                // handled; any other name saves nothing.
                switch (tabControl1.SelectedTab.Name)
                {
                    case "tabPage1":
                        dgvConfig.EndEdit();
                        SaveSystemParameter("IOConfig_Factory");
                        break;
                    case "tabPage5":
                        dgvAC.EndEdit();
                        SaveSystemParameter("IOConfig_BanburyFactory");
                        break;
                    case "tabHighLowMixer":
                        dgvHLMixer.EndEdit();
                        SaveSystemParameter("IOConfig_HighLowMixerFactory");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }
        /// <summary>
        /// 保存单个系统参数
        /// </summary>
        private void SaveSystemParameter(string groupName)
        {
            try
            {
                // Each key is a client handle and each value is the string "1" or "0".
                Dictionary<int, object> dicValue = new Dictionary<int, object>();

                switch (groupName)
                {
                    case "IOConfig_Factory":
                        dicValue.Clear();
                        // For each grid row, the list is searched for the item whose client handle
                        // matches the hidden ClientHandle cell. Only rows with a match are added.
                        foreach (DataGridViewRow item in dgvConfig.Rows)
                        {
                            foreach (SystemConfig config in listIOConfigFactory)
                            {
                                // The hidden cell must hold a boxed int, or the cast throws; the
                                // error is logged and nothing is saved.
                                if ((int)item.Cells["ClientHandle"].Value == config.ClientHandle)
                                {
                                    // The cell value goes through ToString and bool.Parse. For
                                    // example, handle 12 ticked gives 12 → "1", unticked gives
                                    // "0", and a null cell also gives "0". Two rows with the same
                                    // handle make Add throw, so nothing is saved.
                                    dicValue.Add(config.ClientHandle, (item.Cells["IOValue"].Value == null ? "0" : bool.Parse(item.Cells["IOValue"].Value.ToString()) ? "1" : "0"));
                                    break;
                                }
                            }
                        }
                        // Each group maps to one FactorySettingEnum value: factory →
                        // FactorySetting, the second group → MixerSetting, the third →
                        // HighMixerSetting.
                        SaveValue(dicValue, FactorySettingEnum.FactorySetting);
                        break;
                    case "IOConfig_BanburyFactory":
                        dicValue.Clear();
                        //保存自动控制参数

                        foreach (DataGridViewRow item in dgvAC.Rows)
                        {
                            foreach (SystemConfig config in listIOConfigBanburyFactory)
                            {
                                if ((int)item.Cells["ClientHandleB"].Value == config.ClientHandle)
                                {
                                    // Same conversion as the first group, reading the B-suffixed
                                    // column names of dgvAC.
                                    dicValue.Add(config.ClientHandle, (item.Cells["IOValueB"].Value == null ? "0" : bool.Parse(item.Cells["IOValueB"].Value.ToString()) ? "1" : "0"));
                                    break;
                                }
                            }
                        }
                        SaveValue(dicValue, FactorySettingEnum.MixerSetting);
                        break;
                    case "IOConfig_HighLowMixerFactory":
                        dicValue.Clear();
                        //保存高低上投机参数

                        foreach (DataGridViewRow item in dgvHLMixer.Rows)
                        {
                            foreach (SystemConfig config in listIOConfigHighMixerFactory)
                            {
                                if ((int)item.Cells["ClientHandleC"].Value == config.ClientHandle)
                                {
                                    // Same conversion, reading the C-suffixed column names of
                                    // dgvHLMixer.
                                    dicValue.Add(config.ClientHandle, (item.Cells["IOValueC"].Value == null ? "0" : bool.Parse(item.Cells["IOValueC"].Value.ToString()) ? "1" : "0"));
                                    break;
                                }
                            }
                        }

                        SaveValue(dicValue, FactorySettingEnum.HighMixerSetting);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

        private void frm_FactoryConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        #region 事件委托声明

        /// <summary>
        /// Signatures of the outgoing requests: a read request names one setting group, and a write
        /// request also carries the handle-to-value dictionary built by SaveSystemParameter.
        /// </summary>
        public delegate void ReadParamHandler(FactorySettingEnum FSetting);
        public delegate void WriteParamHandler(Dictionary<int, object> dicValue, FactorySettingEnum FSetting);

        #endregion
        #region 事件定义

        /// <summary>
        /// 系统出厂设置读取
        /// </summary>
        public event ReadParamHandler ReadParam;

        /// <summary>
        /// 系统出厂设置写入
        /// </summary>
        public event WriteParamHandler WriteParam;
        /// <summary>
        /// 将值刷新到出厂设置
        /// </summary>
        /// <param name="dicValue"></param>
        public void RefreshValue(Dictionary<int, object> dicValue, FactorySettingEnum FSetting)
        {
            // Callers pass the group's enum value and the values read for it, so only that group's
            // list and grid change.
            try
            {
                // Each setting type refreshes its own group's list and grid.
                switch (FSetting)
                {

                    case FactorySettingEnum.FactorySetting:
                        try
                        {
                            // A null dictionary skips the update and the rebind, so the grid keeps
                            // what it showed before.
                            if (dicValue != null)
                            {
                                // For each item, the keys are scanned for its client handle and
                                // the first match replaces Value with the object as given. For
                                // example, {12: true} changes only the item with handle 12; items
                                // without a key keep their old value, and keys matching no item
                                // are ignored.
                                foreach (SystemConfig item in listIOConfigFactory)
                                {
                                    foreach (int key in dicValue.Keys)
                                    {
                                        if (item.ClientHandle == key)
                                        {
                                            item.Value = dicValue[key];
                                            break;
                                        }
                                    }
                                }
                                // The rebind goes through SetDgvDataSource, which marshals to the
                                // UI thread when needed, so this method can be called from any
                                // thread.
                                SetDgvDataSource(this.listIOConfigFactory, "IOConfig_Factory");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
                        }
                        break;
                    case FactorySettingEnum.MixerSetting:
                        try
                        {
                            if (dicValue != null)
                            {
                                foreach (SystemConfig item in listIOConfigBanburyFactory)
                                {
                                    foreach (int key in dicValue.Keys)
                                    {
                                        if (item.ClientHandle == key)
                                        {
                                            item.Value = dicValue[key];
                                            break;
                                        }
                                    }
                                }
                                // Updates the second group the same way, by client handle, before
                                // rebinding dgvAC.
                                SetDgvDataSource(this.listIOConfigBanburyFactory, "IOConfig_BanburyFactory");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
                        }
                        break;
                    case FactorySettingEnum.HighMixerSetting:
                        try
                        {
                            if (dicValue != null)
                            {
                                foreach (SystemConfig item in listIOConfigHighMixerFactory)
                                {
                                    foreach (int key in dicValue.Keys)
                                    {
                                        if (item.ClientHandle == key)
                                        {
                                            item.Value = dicValue[key];
                                            break;
                                        }
                                    }
                                }
                                // Updates the third group the same way, by client handle, before
                                // rebinding dgvHLMixer.
                                SetDgvDataSource(this.listIOConfigHighMixerFactory, "IOConfig_HighLowMixerFactory");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }
        /// <summary>
        /// 存档到当前基站设置
        /// </summary>
        /// <param name="dicValue"></param>
        /// <param name="FSetting"></param>
        public void SaveValue(Dictionary<int, object> dicValue, FactorySettingEnum FSetting)
        {
            // With no WriteParam subscriber the save does nothing. Exceptions thrown by
            // subscribers are caught and logged here rather than reaching the menu handler.
            try
            {
                //刷新设置
                if (WriteParam != null)
                {
                    WriteParam(dicValue, FSetting);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }
        /// <summary>
        /// 读取参数
        /// </summary>
        public void ReadValue(FactorySettingEnum FSetting)
        {
            // With no ReadParam subscriber nothing is requested and the grids keep their current
            // values. Subscriber exceptions are logged here.
            try
            {
                //立刻读取设置
                if (ReadParam != null)
                {
                    ReadParam(FSetting);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

  
        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int index = tabControl1.SelectedIndex;
                // SelectedIndex is -1 when no tab is selected, and reading TabPages at -1 would
                // throw.
                if (index < 0)
                {
                    return;
                }
                // TabPages holds only attached pages, so a page detached in InitLoad is never
                // matched here.
                TabPage tabPage = tabControl1.TabPages[index];
                switch (tabPage.Name)
                {
                    case "tabPage1":
                        ReadValue(FactorySettingEnum.FactorySetting);
                        break;
                    case "tabPage5":
                        ReadValue(FactorySettingEnum.MixerSetting);
                        break;
                    case "tabHighLowMixer":
                        ReadValue(FactorySettingEnum.HighMixerSetting);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

        private void frm_FactoryConfig_Load(object sender, EventArgs e)
        {
            // Only the factory group is requested at load, because its tab is the one shown first.
            // The other groups are requested when their tabs are selected.
            ReadValue(FactorySettingEnum.FactorySetting);
        }

    }
}
