using DriverServiceEx.Handshake;
using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using Melvirix.AutoWeighingSystem.Business.PropertyUI;
using Melvirix.AutoWeighingSystem.Business.SystemConfig;
using SubVanEx;
using System.Windows.Forms;
using Xunit;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The setting dialogs that CustomTemplateEx.ShowDialogForm opens, each joined to its parameter
    /// service as CustomTemplateEx.CustomWindows.cs and CustomTemplateEx_Init.cs join them. Those
    /// files belong to a WPF control that cannot run here, so each test makes the same joins
    /// itself. The dialogs are shown non-modally and driven through their handlers.
    /// </summary>
    [Collection("Calibration and setting points")]
    public class ConfigDialogTests
    {
        [Fact]
        public void SystemConfigWritesTheHostScaleSettingsAndShowsTheReadBack()
        {
            SystemSetting setting = Dialogs.Setting();
            SystemFormSetting service = new SystemFormSetting(SubsystemSetting.ISubServer, Line.Channel, setting);
            using (frm_SystemConfig dialog = new frm_SystemConfig(setting))
            {
                // ShowDialogForm, case SystemConfig, and InitLoad.
                dialog.WriteParam += service.WriteParam;
                dialog.ReadParam += service.ReadParam;
                service.WriteParamComplete += service.ReadParam;
                service.ReadParamComplete += dialog.RefreshValue;
                SaveAndReadBack(dialog, Dialogs.Field<DataGridView>(dialog, "dgvHostScale"), "IOConfig_HostScale");
            }
        }

        [Fact]
        public void FactoryScrewConfigShowsOnlyTheScrewsOfBlankingWayAndWritesThem()
        {
            SystemSetting setting = Dialogs.Setting();
            setting.BlankingWay = "NY";
            SystemFormSetting service = new SystemFormSetting(SubsystemSetting.ISubServer, Line.Channel, setting);
            using (frm_FactoryScrewConfig dialog = new frm_FactoryScrewConfig(setting))
            {
                // ShowDialogForm, case FactoryScrewConfig, and InitLoad.
                dialog.ReadParam += service.ReadParam;
                dialog.WriteParam += service.WriteParam;
                service.WriteParamComplete += service.ReadParam;
                service.ReadParamComplete += dialog.RefreshValue;
                Assert.Equal(new[] { "tabDeputyScrew" }, new[] { Dialogs.Field<TabControl>(dialog, "tabControl1").TabPages[0].Name });
                Assert.Single(Dialogs.Field<TabControl>(dialog, "tabControl1").TabPages);
                SaveAndReadBack(dialog, Dialogs.Field<DataGridView>(dialog, "dgvDeputyScrew"), "IOConfig_DeputyScrew");
            }
        }

        [Fact]
        public void FactoryConfigWritesTheFactoryAndHighLowMixerSettingsAndShowsTheReadBack()
        {
            SystemSetting setting = Dialogs.Setting();
            setting.UseHighMixerControl = true;
            FactoryFormSetting service = new FactoryFormSetting(SubsystemSetting.ISubServer, Line.Channel, setting);
            using (frm_FactoryConfig dialog = new frm_FactoryConfig(setting))
            {
                // ShowDialogForm, case FactoryConfig, and InitLoad.
                dialog.WriteParam += service.WriteParam;
                dialog.ReadParam += service.ReadParam;
                service.WriteParamComplete += service.ReadParam;
                service.ReadParamComplete += dialog.RefreshValue;
                SaveAndReadBack(dialog, Dialogs.Field<DataGridView>(dialog, "dgvConfig"), "IOConfig_Factory");
                SaveAndReadBack(dialog, Dialogs.Field<DataGridView>(dialog, "dgvHLMixer"), "IOConfig_HighLowMixerFactory", "tabHighLowMixer");
            }
        }

        [Fact]
        public void SystemConfig2WritesTheDischargeTypeAndRunsAnAutomaticZeroCheck()
        {
            SystemSetting setting = Dialogs.Setting();
            SystemFormSetting service = new SystemFormSetting(SubsystemSetting.ISubServer, Line.Channel, setting);
            AutoCalibration autoCalibration = new AutoCalibration(SubsystemSetting.ISubServer, Line.Channel, setting);
            IPLCRepuestHandshake handshake = SubsystemSetting.ISubServer.CreatePLCRepuestHandshake(Line.Channel, "AutoCalibration");
            // AutoCalibration makes its groups on a worker thread.
            Assert.True(Line.WaitFor(() => Dialogs.Field<object>(autoCalibration, "DountdownCalibrationScale") != null));
            Server.PLCWrite("AutoCheck", 1, 0);
            Server.PLCWrite("AutoCheckRun", 1, 0);
            using (frm_SystemConfig2 dialog = new frm_SystemConfig2(setting, new ScaleRealTimeNotify(), new ScaleRealTimeNotify(), new ScaleRealTimeNotify()))
            {
                // ShowDialogForm, case SystemConfig2, InitLoad, and InitLoadCalibrationScale
                // (CustomTemplateEx.ReadyAndCalibration.cs) for the PLC's weight-upload handshake.
                dialog.WriteParam += service.WriteParam;
                dialog.ReadParam += service.ReadParam;
                dialog.BucketWeightWrite += autoCalibration.BucketWeightWrite;
                dialog.WriteCalibration += autoCalibration.CalibrationWrite;
                dialog.CalibrationScaleRequestOFF += handshake.GetRequestOFF;
                service.WriteParamComplete += service.ReadParam;
                service.ReadParamComplete += dialog.RefreshValue;
                autoCalibration.BWWriteComplete += dialog.WriteFpScaleCheckON;
                autoCalibration.CalibrationDountdownComplete += dialog.WriteFpScaleCheckOFF;
                autoCalibration.EPCCalibrationWeightComplete += dialog.RecordCalibrationData;
                handshake.DeviceActionComplete += args => handshake.ReceiveON();
                handshake.ReceiveONComplete += args => autoCalibration.ReadScaleWeight();
                handshake.RequestOFFComplete += args => handshake.ReceiveOFF();
                handshake.ReceiveOFFComplete += args => dialog.NextAutoCalibrateJudge();
                SaveAndReadBack(dialog, Dialogs.Field<DataGridView>(dialog, "dgvConfig"), "IOConfig_Discharge");

                // The operator picks the host scale and presses btnAutoCalibrate1. Its two Yes/No
                // questions are modal message boxes, so the test starts the run where the answers
                // lead: AutoCalibrateStart(0), a zero check.
                Dialogs.Field<TabControl>(dialog, "tabControl1").SelectedTab = Dialogs.Field<TabPage>(dialog, "tabPage4");
                Dialogs.Field<CheckBox>(dialog, "cbAutoCalibrate1").Checked = true;
                Dialogs.Call(dialog, "AutoCalibrateStart", 0);
                // The set weight (20 kg, two decimals) goes out, then the scale's check signal, which
                // the countdown drops a second later.
                Assert.True(Dialogs.Pump(() => Server.PLCRead("AutoCheck", 1) == 2000 && Server.PLCRead("AutoCheckRun", 1) == 1));
                Assert.False(Dialogs.Field<Button>(dialog, "btnAutoCalibrate1").Enabled);
                Assert.True(Dialogs.Pump(() => Server.PLCRead("AutoCheckRun", 1) == 0));

                // The PLC has weighed 20.10 kg and asks for the upload (its Start/Request points,
                // which the machine's PLCControlRealTime handler feeds to the handshake).
                Server.PLCWrite("AutoCheck", 2, 2010);
                handshake.Start = true;
                handshake.Request = true;
                Assert.True(Dialogs.Pump(() => Server.PLCRead("AutoCalibration", 1) == 1));
                handshake.Request = false;
                handshake.Start = false;

                DataGridView results = Dialogs.Field<DataGridView>(dialog, "dgvAutoCalibrate");
                Assert.True(Dialogs.Pump(() => results.Rows.Count == 1 && Dialogs.Field<Button>(dialog, "btnAutoCalibrate1").Enabled));
                Assert.Equal(20.1m, (decimal)results.Rows[0].Cells["AutoCalibrateValue"].Value);
                Assert.Equal(false, results.Rows[0].Cells["IsError"].Value);
                Assert.True(Dialogs.Pump(() => Server.PLCRead("AutoCalibration", 1) == 0));
            }
        }

        [Fact]
        public void AZeroCheckReadingOutsideTheToleranceIsShownAsAnError()
        {
            SystemSetting setting = Dialogs.Setting();
            using (frm_SystemConfig2 dialog = new frm_SystemConfig2(setting, new ScaleRealTimeNotify(), new ScaleRealTimeNotify(), new ScaleRealTimeNotify()))
            {
                dialog.Show();
                Dialogs.Field<CheckBox>(dialog, "cbAutoCalibrate1").Checked = true;
                Dialogs.Call(dialog, "AutoCalibrateStart", 0);
                // 20 kg set, 0.2 kg tolerance: the PLC weighs 20.21 kg. The machine hands the weight
                // on (EPCCalibrationWeightComplete), and after the handshake asks for the next check.
                dialog.RecordCalibrationData(20.21m);
                dialog.NextAutoCalibrateJudge();

                DataGridView results = Dialogs.Field<DataGridView>(dialog, "dgvAutoCalibrate");
                Assert.True(Dialogs.Pump(() => results.Rows.Count == 1));
                Assert.Equal(true, results.Rows[0].Cells["IsError"].Value);
            }
        }

        /// <summary>
        /// The PLC holds item 2 on and item 1 off; the dialog shows that when it opens. The operator
        /// ticks 1, unticks 2 and saves: both reach the PLC, and the read-back rebinds the grid.
        /// A tab other than the first is selected, which reads its group.
        /// </summary>
        private static void SaveAndReadBack(Form dialog, DataGridView grid, string group, string tab = null)
        {
            Server.PLCWrite(group, 1, false);
            Server.PLCWrite(group, 2, true);
            dialog.Show();
            if (tab != null)
                Dialogs.Field<TabControl>(dialog, "tabControl1").SelectedTab = Dialogs.Field<TabPage>(dialog, tab);
            Assert.True(Dialogs.Pump(() => grid.Rows.Count == 2 && Dialogs.Ticked(grid, 2) && !Dialogs.Ticked(grid, 1)));

            Dialogs.Tick(grid, 1, true);
            Dialogs.Tick(grid, 2, false);
            object shown = grid.DataSource;
            Dialogs.Save(dialog);
            Assert.True(Dialogs.Pump(() => Server.PLCRead(group, 1) == 1 && Server.PLCRead(group, 2) == 0));
            Assert.True(Dialogs.Pump(() => grid.DataSource != shown));
            Assert.True(Dialogs.Ticked(grid, 1));
            Assert.False(Dialogs.Ticked(grid, 2));
        }
    }
}
