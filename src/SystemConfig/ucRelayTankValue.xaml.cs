/*
 * Shows three live scale readings side by side, fed by three separate notify objects passed in by
 * the caller.
 */
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using System.Windows;
using System.Windows.Controls;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// ucRelayTankValue.xaml 的交互逻辑
    /// </summary>
    public partial class ucRelayTankValue : UserControl
    {
        private ScaleRealTimeNotify HostRealTimeValue;
        private ScaleRealTimeNotify DeputyRealTimeValue;
        private ScaleRealTimeNotify LiquidRealTimeValue;
        public ucRelayTankValue(ScaleRealTimeNotify HostRealTimeValue, ScaleRealTimeNotify DeputyRealTimeValue, ScaleRealTimeNotify LiquidRealTimeValue)
        {
            InitializeComponent();
            this.HostRealTimeValue = HostRealTimeValue;
            this.DeputyRealTimeValue = DeputyRealTimeValue;
            this.LiquidRealTimeValue = LiquidRealTimeValue;
        }

        /// <summary>
        /// Each display binds to its own source on Loaded, after the constructor has stored all
        /// three references.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.RelayScaleValue1.DataContext = this.HostRealTimeValue;
            this.RelayScaleValue2.DataContext = this.DeputyRealTimeValue;
            this.RelayScaleValue3.DataContext = this.LiquidRealTimeValue;
        }

    }
}
