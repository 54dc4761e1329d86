/*
 * Settings are read once here and passed to the machine control and, when a scale has a screw
 * feeder, to a HelixFillRun panel as well; every later click just forwards to that one machine
 * instance. The status blocks and panels take the machine's notify objects as their data context,
 * so their bindings follow the control with no further code. The handlers that parse a button's
 * Tag need the XAML Tag text to name an enum member exactly.
 */
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomMachine;
using Melvirix.AutoWeighingSystem.Business.SystemConfig;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using UserAuthority.Model;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem
{
    /// <summary>
    /// Reads SystemSetting.xml, creates the line's machine control and shows it, with one button for
    /// each call the control offers its host. LicenseEvent, the host's licence check, is left
    /// unanswered, so the run button does not start the line.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The single control every handler forwards to; it is created once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly SP_ML_RMachine machine;

        public MainWindow()
        {
            InitializeComponent();
            SystemSetting systemSetting;
            // A missing SystemSetting.xml next to the executable makes File.OpenRead throw, so the
            // window is never built.
            using (var reader = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemSetting.xml")))
            {
                // Deserializing fills rubberCheckModel through the RubberCheckModels setter, which
                // keys entries by MaterialType, so two entries with the same type make
                // ToDictionary throw.
                systemSetting = (SystemSetting)new XmlSerializer(typeof(SystemSetting)).Deserialize(reader);
            }
            machine = new SP_ML_RMachine(systemSetting);
            machine.listAuthModel = new List<AuthModel>();
            ccMachine.Content = machine;
            tbAlarm.DataContext = machine.AlarmNotify;
            tbHostWeight.DataContext = machine.HostRealTimeValue;
            tbDeputyWeight.DataContext = machine.DeputyRealTimeValue;
            tbLiquidWeight.DataContext = machine.LiquidRealTimeValue;
            spProcess.DataContext = machine.MixerRealTimeValueNotify;
            spStock.DataContext = machine.MaterialStockNotify;
            // Any one scale marked 'Y' is enough: "NYN" shows the tab, while "NNN" or a missing
            // attribute keeps it hidden.
            if (systemSetting.BlankingWay != null && systemSetting.BlankingWay.Contains('Y'))
            {
                tiHelix.Content = new HelixFillRun(systemSetting);
                tiHelix.Visibility = Visibility.Visible;
            }
            // The combo box offers each language code once, however many word entries share it.
            cbLanguage.ItemsSource = LoadDeviceXml.ListWordCodeModels.Select(w => w.LanguageCode).Distinct().ToList();
        }

        private void ShowDialogForm_Click(object sender, RoutedEventArgs e)
        {
            // Enum.Parse is case-sensitive and throws on an unknown name; it also takes a number,
            // so a Tag of "3" opens Calibration.
            machine.ShowDialogForm((ShowDialogEnum)Enum.Parse(typeof(ShowDialogEnum), (string)((Button)sender).Tag));
        }

        private void ShowDialogManualWin_Click(object sender, RoutedEventArgs e)
        {
            // A Tag of "LiquidScale" gives ScaleType 3.
            machine.ShowDialogManualWin((ScaleType)Enum.Parse(typeof(ScaleType), (string)((Button)sender).Tag));
        }

        private void Auto_Click(object sender, RoutedEventArgs e)
        {
            machine.AutoManual(true);
        }

        private void Manual_Click(object sender, RoutedEventArgs e)
        {
            machine.AutoManual(false);
        }

        private void MixerReset_Click(object sender, RoutedEventArgs e)
        {
            machine.OnMixerReset();
        }

        private void UpdateFormulaDetail_Click(object sender, RoutedEventArgs e)
        {
            // The box's text is passed as it stands, even when it is empty.
            machine.OnUpdateFormulaDetail(tbWorkOrderNo.Text);
        }

        private void cbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when nothing is chosen, and only a real choice is forwarded.
            if (cbLanguage.SelectedItem != null)
                machine.OnSystemLanguageChange((string)cbLanguage.SelectedItem);
        }
    }
}
