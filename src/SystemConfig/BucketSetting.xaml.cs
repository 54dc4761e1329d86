/*
 * Code-behind for a user control whose layout and bindings come from its XAML; the constructor
 * only loads that markup.
 */
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;
using System.Windows;
using System.Windows.Controls;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// BucketSetting.xaml 的交互逻辑
    /// </summary>
    public partial class BucketSetting : UserControl
    {
        public BucketSetting()
        {
            InitializeComponent();
        }
    }
}
