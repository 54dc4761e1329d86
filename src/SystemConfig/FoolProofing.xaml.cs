/*
 * Shows a read-only window over one TanksNotify instance: the window binds to it, and reflection
 * gathers the values of its TankNotify-typed properties as the list of tanks.
 */
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System.Linq;
using System.Windows;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// 料桶防呆：逐桶显示 TanksNotify 的料桶锁、物料、重量和低料状态（只读，绑定实时值）
    /// </summary>
    public partial class FoolProofing : Window
    {
        public FoolProofing(TanksNotify TanksRealTime)
        {
            // Must run first, so that icTanks exists before its ItemsSource is set below.
            InitializeComponent();
            DataContext = TanksRealTime;
            // 每个 TankNotify 属性（N1_01..12、N3_01..08）一格，按声明顺序
            icTanks.ItemsSource = typeof(TanksNotify).GetProperties().Where(p => p.PropertyType == typeof(PropertyUI.TankNotify)).Select(p => p.GetValue(TanksRealTime, null)).ToList();
        }
    }
}
