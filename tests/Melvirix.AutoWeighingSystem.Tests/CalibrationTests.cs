using Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemClass;
using Melvirix.AutoWeighingSystem.Business.CustomScale;
using SubVanEx;
using System.Collections.Generic;
using System.Diagnostics;
using Xunit;
using static Melvirix.AutoWeighingSystem.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.AutoWeighingSystem.Tests
{
    /// <summary>
    /// The calibration services. frm_CalibrationForMelvirix hosts a WPF control and cannot open
    /// under Mono, so its job is run through Calibration as the dialog's buttons call it.
    /// </summary>
    [Collection("Calibration and setting points")]
    public class CalibrationTests
    {
        [Fact]
        public void ACalibrateCommandReachesThePlcAndAllOffClearsTheCommandsThreeSecondsLater()
        {
            Calibration calibration = new Calibration(SubsystemSetting.ISubServer, Line.Channel, Dialogs.Setting());
            Dictionary<int, object> shown = null;
            // As CustomTemplateEx_Init.cs and CustomWindows.cs join them; there the read goes on to
            // frm_CalibrationForMelvirix.RefreshValue.
            calibration.WriteParamComplete += setting => calibration.ReadParam();
            calibration.ReadParamComplete += dicValue => shown = dicValue;
            Server.PLCWrite("CheckScale", 15, 0);

            Stopwatch clock = Stopwatch.StartNew();
            // The host scale's calibrate button with 12.50 kg on the scale (two decimals).
            calibration.WriteParam(1250, CalibrationEnum.HCalibrate);
            Assert.True(Line.WaitFor(() => Server.PLCRead("CheckScale", 15) == 1));
            Assert.Equal(1250, Server.PLCRead("CheckScale", 1));
            Assert.Null(shown);

            Assert.True(Line.WaitFor(() => shown != null));
            Assert.True(clock.ElapsedMilliseconds >= 2500);
            Assert.Equal(0, Server.PLCRead("CheckScale", 15));
            Assert.Equal(false, shown[15]);
            // ALLOff clears only the commands; the calibration weight stays.
            Assert.Equal(12.5m, shown[1]);
        }

        [Fact]
        public void AutoCalibrationWritesTheBucketWeightPulsesTheCheckSignalAndReadsTheWeight()
        {
            AutoCalibration autoCalibration = new AutoCalibration(SubsystemSetting.ISubServer, Line.Channel, Dialogs.Setting());
            Assert.True(Line.WaitFor(() => Dialogs.Field<object>(autoCalibration, "DountdownCalibrationScale") != null));
            bool written = false;
            decimal? weight = null;
            autoCalibration.BWWriteComplete += () => written = true;
            // frm_SystemConfig2.WriteFpScaleCheckOFF does this when the countdown ends.
            autoCalibration.CalibrationDountdownComplete += () => autoCalibration.CalibrationWrite(2, false);
            autoCalibration.EPCCalibrationWeightComplete += value => weight = value;
            Server.PLCWrite("AutoCheckRun", 2, 0);

            autoCalibration.BucketWeightWrite(new Dictionary<int, double> { { 1, 12.5 }, { 3, 1 } });
            Assert.True(Line.WaitFor(() => written));
            Assert.Equal(1250, Server.PLCRead("AutoCheck", 1));
            Assert.Equal(1, Server.PLCRead("AutoCheck", 3));

            autoCalibration.CalibrationWrite(2, true);
            Assert.True(Line.WaitFor(() => Server.PLCRead("AutoCheckRun", 2) == 1));
            Assert.True(Line.WaitFor(() => Server.PLCRead("AutoCheckRun", 2) == 0));

            Server.PLCWrite("AutoCheck", 2, 1234);
            autoCalibration.ReadScaleWeight();
            Assert.True(Line.WaitFor(() => weight != null));
            Assert.Equal(12.34m, weight);
        }
    }
}
