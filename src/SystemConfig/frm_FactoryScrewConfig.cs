using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    public partial class frm_FactoryScrewConfig : frm_SystemSettingBase
    {
        /// <summary>
        /// Loads the controller groups HostScrew and DeputyScrew (groups "IOConfig_" + name) for
        /// this machine's line before the form is shown.
        /// </summary>
        public frm_FactoryScrewConfig(SystemSetting systemSetting)
        {
            InitializeComponent();
            // A screw tab is shown only when BlankingWay has 'Y' at its scale's place (0 host,
            // 1 deputy); a hidden tab is never selected, read or saved.
            if (systemSetting.BlankingWay.Length > 0 && systemSetting.BlankingWay[0] == 'Y')
            {
                dicDgvConfig.Add(SystemFactorySettingEnum.HostScrew, dgvHostScrew);
            }
            else
            {
                tabHostScrew.Parent = null;
            }
            if (systemSetting.BlankingWay.Length > 1 && systemSetting.BlankingWay[1] == 'Y')
            {
                dicDgvConfig.Add(SystemFactorySettingEnum.DeputyScrew, dgvDeputyScrew);
            }
            else
            {
                tabDeputyScrew.Parent = null;
            }
            InitLoad(systemSetting);
        }
    }
}
