using System.Windows.Forms;
using Xunit;

namespace Zalvalor.Tests
{
    public class ConfigureTests
    {
        [Fact]
        public void SavedSettingsLandInTheLoggerAndAreReadBack()
        {
            using (Harness run = new Harness("ready", "tz_offset = -60"))
            {
                run.Open();
                run.WaitForLogger();

                run.Get<NumericUpDown>("chart_hh").Value = 14;
                run.Get<NumericUpDown>("chart_h").Value = 9;
                run.Get<CheckBox>("LLAlert_chk").Checked = true;
                run.Get<NumericUpDown>("chart_ll").Value = -1;
                run.Get<TextBox>("FirstRow_txtbx").Text = "Vaccines";
                run.Get<TextBox>("SecondRow_txtbx").Text = "Lot 7";
                run.Get<NumericUpDown>("startdelay_nud").Value = 30;
                // Two days over the logger's 8000 readings: 22 s, with the readings cut to fit.
                run.Get<RadioButton>("duration_radio").Checked = true;
                run.Get<NumericUpDown>("duration_dd_nud").Value = 2;
                run.Get<NumericUpDown>("duration_hh_nud").Value = 0;
                run.Get<NumericUpDown>("duration_mm_nud").Value = 0;
                Assert.Contains("Total reading points: 7855", run.Get<Label>("tripInfo_lbl").Text);
                // The alarms are shown in °F from here and saved in °C.
                run.Get<RadioButton>("deg_radio_f").Checked = true;
                Assert.Equal(57, run.Get<NumericUpDown>("chart_hh").Value);

                Harness.Click(run.Form, "send_labels_Click");
                run.AnswerWorkerMessage();
                Assert.Equal(new[] { "Settings saved successfully." }, run.Messages);
                run.WaitFor(() => run.Memory("note1") == "Vaccines");

                Assert.Equal("14", run.Memory("alarm_hh"));
                Assert.Equal("9", run.Memory("alarm_h"));
                Assert.Equal("2", run.Memory("alarm_l"));
                Assert.Equal("-1", run.Memory("alarm_ll"));
                Assert.Equal("Lot 7", run.Memory("note2"));
                Assert.Equal("1800", run.Memory("start_delay"));
                Assert.Equal("F", run.Memory("unit"));
                Assert.Equal("7855", run.Memory("measures"));
                Assert.Equal("22", run.Memory("sampling"));
                Assert.Equal("-60", run.Memory("tz_offset"));

                // Read back: LL, which the logger had off, comes from the logger now.
                run.WaitFor(() => run.Get<NumericUpDown>("chart_ll").Value == 30);
                Assert.True(run.Get<CheckBox>("LLAlert_chk").Checked);
                Assert.True(run.Get<RadioButton>("deg_radio_f").Checked);
                Assert.Equal("Lot 7", run.Get<TextBox>("SecondRow_txtbx").Text);
            }
        }

        [Fact]
        public void AFailedSaveIsShownAndNotTriedAgain()
        {
            using (Harness run = new Harness("ready"))
            {
                run.Open();
                run.WaitForLogger();
                // The logger can no longer be written to.
                run.Get<UsbHandle>("usbHandle").WriteHandleToUSBDevice.Close();

                Harness.Click(run.Form, "send_labels_Click");
                run.AnswerWorkerMessage();

                Assert.NotEqual("Settings saved successfully.", Assert.Single(run.Messages));
            }
        }

        [Theory]
        [InlineData(5, 7, "Alarm H (5) must be higher than alarm L (7).")]
        [InlineData(12, 12, "Alarm HH (12) must be higher than alarm H (12).")]
        public void AlarmsOutOfOrderAreRefused(int h, int l, string message)
        {
            using (Harness run = new Harness("ready"))
            {
                run.Open();
                run.WaitForLogger();
                run.Get<NumericUpDown>("chart_h").Value = h;
                run.Get<NumericUpDown>("chart_l").Value = l;

                Harness.Click(run.Form, "send_labels_Click");
                run.WaitFor(() => run.Messages.Count > 0);

                Assert.Equal(new[] { message }, run.Messages);
                Assert.False(Harness.Field(run.Form, "WriteSettings") is true);
            }
        }

        [Fact]
        public void HighHighNeedsHighAndLowLowNeedsLow()
        {
            using (Harness run = new Harness("ready"))
            {
                run.Open();
                run.WaitForLogger();
                CheckBox ll = run.Get<CheckBox>("LLAlert_chk");
                ll.Checked = true;
                Assert.True(run.Get<NumericUpDown>("chart_ll").Enabled);

                run.Get<CheckBox>("HAlert_chk").Checked = false;
                run.Get<CheckBox>("LAlert_chk").Checked = false;

                Assert.False(run.Get<CheckBox>("HHAlert_chk").Enabled);
                Assert.False(run.Get<NumericUpDown>("chart_hh").Enabled);
                Assert.False(ll.Enabled);
                Assert.False(run.Get<NumericUpDown>("chart_ll").Enabled);
            }
        }

        [Fact]
        public void IntervalStaysBetweenTenSecondsAnd59Minutes59()
        {
            using (Harness run = new Harness("ready"))
            {
                run.Open();
                run.WaitForLogger();
                NumericUpDown minutes = run.Get<NumericUpDown>("interval_mm_nud"), seconds = run.Get<NumericUpDown>("interval_ss_nud");
                run.Get<RadioButton>("interval_radio").Checked = true;

                minutes.Value = 0;
                seconds.Value = 5;
                Assert.Equal(10, seconds.Value);
                Assert.Contains("0 min 10 sec", run.Get<Label>("tripInfo_lbl").Text);

                minutes.Value = 60;
                Assert.Equal(59, minutes.Value);
                Assert.Equal(59, seconds.Value);
                Assert.Contains("Trip duration\r\n 333 days 5 hours 46 min", run.Get<Label>("tripInfo_lbl").Text);
            }
        }

        [Theory]
        [InlineData("ready", "battery_percent = 20", true)]
        [InlineData("stopped", "multiuse = 0", false)]
        public void SaveIsLockedForLowBatteryAndStoppedSingleUseLogger(string example, string change, bool lowBattery)
        {
            using (Harness run = new Harness(example, change))
            {
                run.Open();
                run.WaitForLogger();

                Assert.False(run.Get<Button>("save_btn").Enabled);
                Assert.Equal(lowBattery, run.Get<Label>("low_battery_lbl").Visible);
            }
        }
    }
}
