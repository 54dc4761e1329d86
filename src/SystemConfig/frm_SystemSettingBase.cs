using Common;
using DriverServiceEx.Device;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// The grids, save and read of a setting dialog whose tabs each show one controller group
    /// "IOConfig_" + name. The derived constructor runs InitializeComponent, fills dicDgvConfig
    /// and calls InitLoad.
    /// </summary>
    public class frm_SystemSettingBase : Form
    {
        #region 变量区域
        Channel<Group<Item>> IDeviceChannel;
        /// <summary>
        /// The grid of each group shown here; its tab page is the grid's parent.
        /// </summary>
        protected Dictionary<SystemFactorySettingEnum, DataGridView> dicDgvConfig = new Dictionary<SystemFactorySettingEnum, DataGridView>();
        /// <summary>
        /// One row list per group. The grids bind to these, and RefreshValue and save match entries
        /// by ClientHandle.
        /// </summary>
        Dictionary<SystemFactorySettingEnum, List<SystemConfig>> dicListConfig = new Dictionary<SystemFactorySettingEnum, List<SystemConfig>>();
        #endregion

        /// <summary>
        /// 初始化加载
        /// </summary>
        protected void InitLoad(SystemSetting systemSetting)
        {
            // The channel is matched by MachineID as a string. With no match it stays null,
            // ShowConfig logs the error, and the grids stay empty.
            IDeviceChannel = SubsystemSetting.IDeviceService.ListItems.Where(line => line.LineNo == systemSetting.MachineID.ToString()).FirstOrDefault();
            foreach (SystemFactorySettingEnum SFSetting in dicDgvConfig.Keys)
            {
                ShowConfig(IDeviceChannel, SFSetting);
            }
        }

        /// <summary>
        /// Signature matches SetDgvDataSource so Invoke can marshal the call to the UI thread.
        /// </summary>
        private delegate void dgvDelegate(List<SystemConfig> listConfig, SystemFactorySettingEnum SFSetting);
        /// <summary>
        /// 设置datagridview数据源
        /// </summary>
        private void SetDgvDataSource(List<SystemConfig> listConfig, SystemFactorySettingEnum SFSetting)
        {
            try
            {
                DataGridView dgv = dicDgvConfig[SFSetting];
                if (dgv.InvokeRequired)
                {
                    // RefreshValue may be raised by the host off the UI thread.
                    dgv.Invoke(new dgvDelegate(SetDgvDataSource), listConfig, SFSetting);
                }
                else
                {
                    dgv.AutoGenerateColumns = false;
                    // A fresh array on each call makes the grid rebuild its rows.
                    dgv.DataSource = listConfig.ToArray();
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
        private void ShowConfig(Channel<Group<Item>> channel, SystemFactorySettingEnum SFSetting)
        {
            try
            {
                //将读取的PLC数据放到list里
                Group<Item> iGroup = channel.ListItems.Where(n => n.Name == "IOConfig_" + SFSetting).FirstOrDefault();

                // With no matching group the tab stays empty.
                if (iGroup == null) return;
                List<SystemConfig> listConfig = new List<SystemConfig>();
                foreach (Item i in iGroup.ListItems)
                {
                    SystemConfig item = new SystemConfig();
                    item.ItemName = i.Name;
                    item.ClientHandle = i.ClientHandle;
                    item.ServerHandle = i.ServerHandle;
                    item.ShowMassage = i.Name;
                    item.DecimalDigit = i.DecimalDigit;
                    // Every row starts unticked until the controller values arrive through
                    // RefreshValue.
                    item.Value = false;
                    item.Byte = i.Byte;
                    listConfig.Add(item);
                }
                dicListConfig[SFSetting] = listConfig;
                SetDgvDataSource(listConfig, SFSetting);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

        /// <summary>
        /// The group whose grid sits on the selected tab.
        /// </summary>
        private SystemFactorySettingEnum? SelectedSetting()
        {
            foreach (KeyValuePair<SystemFactorySettingEnum, DataGridView> kv in dicDgvConfig)
            {
                if (kv.Value.Parent is TabPage page && ((TabControl)page.Parent).SelectedTab == page)
                {
                    return kv.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// 存档按钮触发事件
        /// </summary>
        protected void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validate plus EndEdit push the current tick into the cell Value before it is
                // read. The selected tab decides which group is saved.
                this.Validate();
                SystemFactorySettingEnum? SFSetting = SelectedSetting();
                if (SFSetting != null)
                {
                    dicDgvConfig[SFSetting.Value].EndEdit();
                    SaveSystemParameter(SFSetting.Value);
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
        private void SaveSystemParameter(SystemFactorySettingEnum SFSetting)
        {
            try
            {
                Dictionary<int, object> dicValue = new Dictionary<int, object>();
                if (!dicListConfig.ContainsKey(SFSetting)) return;
                DataGridView dgv = dicDgvConfig[SFSetting];
                foreach (DataGridViewRow item in dgv.Rows)
                {
                    foreach (SystemConfig config in dicListConfig[SFSetting])
                    {
                        // The hidden ClientHandle column links a grid row to its list item. Each
                        // row becomes ClientHandle -> "1" or "0"; a null cell counts as unticked.
                        if ((int)CellValue(item, "ClientHandle") == config.ClientHandle)
                        {
                            object value = CellValue(item, "Value");
                            dicValue.Add(config.ClientHandle, (value == null ? "0" : bool.Parse(value.ToString()) ? "1" : "0"));
                            break;
                        }
                    }
                }
                SaveValue(dicValue, SFSetting);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

        /// <summary>
        /// The value of the row's cell bound to the given SystemConfig property.
        /// </summary>
        private object CellValue(DataGridViewRow row, string dataPropertyName)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (cell.OwningColumn.DataPropertyName == dataPropertyName)
                {
                    return cell.Value;
                }
            }
            return null;
        }

        #region 事件委托声明

        /// <summary>
        /// Handled by the host. The form only asks for a group to be read and receives the result
        /// through RefreshValue.
        /// </summary>
        public delegate void ReadParamHandler(SystemFactorySettingEnum SFSetting);
        /// <summary>
        /// dicValue maps ClientHandle to "1" or "0" for the group named by SFSetting.
        /// </summary>
        public delegate void WriteParamHandler(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting);

        #endregion
        #region 事件定义

        /// <summary>
        /// 系统参数读取
        /// </summary>
        public event ReadParamHandler ReadParam;

        /// <summary>
        /// 系统参数写入
        /// </summary>
        public event WriteParamHandler WriteParam;
        /// <summary>
        /// 将值刷新到系统参数
        /// </summary>
        public void RefreshValue(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting)
        {
            try
            {
                // A group not shown here, or a null dictionary, changes nothing. Keys with no
                // matching item are ignored, and items with no key keep their previous value.
                if (dicValue != null && dicListConfig.ContainsKey(SFSetting))
                {
                    foreach (SystemConfig item in dicListConfig[SFSetting])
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
                    SetDgvDataSource(dicListConfig[SFSetting], SFSetting);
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
        public void SaveValue(Dictionary<int, object> dicValue, SystemFactorySettingEnum SFSetting)
        {
            try
            {
                if (WriteParam != null)
                {
                    WriteParam(dicValue, SFSetting);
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
        public void ReadValue(SystemFactorySettingEnum SFSetting)
        {
            try
            {
                if (ReadParam != null)
                {
                    ReadParam(SFSetting);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.MachineInfo);
            }
        }

        #endregion

        protected void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SystemFactorySettingEnum? SFSetting = SelectedSetting();
            if (SFSetting != null)
            {
                ReadValue(SFSetting.Value);
            }
        }

        /// <summary>
        /// SelectedIndexChanged does not fire for the tab shown first, so the first read is
        /// requested here.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            tabControl1_SelectedIndexChanged(this, e);
        }
    }
}
