using System.Collections.Generic;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class frm_SystemConfig : frm_SystemSettingBase
    {
        /// <summary>
        /// 用户权限
        /// </summary>
        public List<UserAuthority.Model.AuthModel> listAuthModel { get; set; }

        /// <summary>
        /// Loads the controller groups HostScale, DeputyScale, LiquidScale, RubberScale and Mixer
        /// (groups "IOConfig_" + name) for this machine's line before the form is shown.
        /// </summary>
        public frm_SystemConfig(SystemSetting systemSetting)
        {
            InitializeComponent();
            dicDgvConfig.Add(SystemFactorySettingEnum.HostScale, dgvHostScale);
            dicDgvConfig.Add(SystemFactorySettingEnum.DeputyScale, dgvDeputyScale);
            dicDgvConfig.Add(SystemFactorySettingEnum.LiquidScale, dgvLiquidScale);
            dicDgvConfig.Add(SystemFactorySettingEnum.RubberScale, dgvRubberScale);
            dicDgvConfig.Add(SystemFactorySettingEnum.Mixer, dgvMixer);
            InitLoad(systemSetting);
        }
    }
}
