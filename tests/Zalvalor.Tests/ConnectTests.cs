using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Zalvalor.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ReadyLoggerShowsItsIdentityStateSettingsAndRunningClock()
        {
            using (Harness run = new Harness("ready", "tz_offset = -60"))
            {
                run.Open();
                run.WaitForLogger();

                Assert.Equal(TimeSpan.FromMinutes(-60), run.Get<Device>("DataLogger").TZOffset);
                Assert.Equal("IPMT8", run.Get<Label>("StatusBox_lbl").Text);
                Assert.Equal("ID : 250312094510", run.Get<Label>("deviceId_lbl").Text);
                Assert.Equal("Serial number : 21004512", run.Get<Label>("serial_lbl").Text);
                Assert.Equal("Firmware : v2.1.0", run.Get<Label>("firmware_version_lbl").Text);
                Assert.Equal("READY", run.Get<Label>("SystemStatus_lbl").Text);
                Assert.Equal("The logger is ready to record.", run.Get<Label>("serverResponses_lbl").Text);
                Assert.Equal(76, run.Get<NewProgressBar>("battery_bar").Value);
                Assert.Equal(8, run.Get<NumericUpDown>("chart_h").Value);
                Assert.Equal(12, run.Get<NumericUpDown>("chart_hh").Value);
                Assert.Equal(2, run.Get<NumericUpDown>("chart_l").Value);
                Assert.False(run.Get<CheckBox>("LLAlert_chk").Checked);
                Assert.Equal("Pharma cold", run.Get<TextBox>("FirstRow_txtbx").Text);
                Assert.True(run.Get<Button>("save_btn").Enabled);

                // The memory file's clock is 09:00:00 UTC; the window counts on from it.
                Label clock = run.Get<Label>("devicetime_lbl");
                run.WaitFor(() => clock.Text != "");
                string first = clock.Text;
                TimeSpan late = DateTime.Parse(first.Trim('[', ']', ' ')) - new DateTime(2026, 12, 13, 9, 0, 0, DateTimeKind.Utc).ToLocalTime();
                Assert.InRange(late.TotalSeconds, 0, 60);
                run.WaitFor(() => clock.Text != first);
            }
        }

        [Fact]
        public void LoggerWithoutIdGetsOne()
        {
            using (Harness run = new Harness("ready", "id = none"))
            {
                run.Open();
                run.WaitForLogger();

                string id = run.Memory("id");
                Assert.Matches("^[0-9]{12}$", id);
                Assert.Equal("ID : " + id, run.Get<Label>("deviceId_lbl").Text);
            }
        }

        [Fact]
        public void UsbHandleOpensOnlyTheLoggerItFindsAndReportsOneItCannotOpen()
        {
            using (Harness run = new Harness())
            {
                string hid = Path.Combine(run.Folder, "hid");
                UsbHandle usb = new UsbHandle(IntPtr.Zero);
                Assert.False(usb.AttachedState);
                Assert.False(usb.AttachedButBroken);

                File.WriteAllText(Path.Combine(hid, "hid#vid_046d&pid_c52b#1"), "");
                usb.Connect();
                Assert.False(usb.AttachedState);
                Assert.False(usb.AttachedButBroken);

                // A path that can't be opened for writing.
                Directory.CreateDirectory(Path.Combine(hid, "hid#vid_1209&pid_5a4c#2"));
                usb.Connect();
                Assert.False(usb.AttachedState);
                Assert.True(usb.AttachedButBroken);

                // One that opens but doesn't answer: its id can't be read, and it is given none.
                Directory.Delete(Path.Combine(hid, "hid#vid_1209&pid_5a4c#2"));
                Process.Start(new ProcessStartInfo("ln", "-s /dev/null '" + Path.Combine(hid, "hid#vid_1209&pid_5a4c#3") + "'") { UseShellExecute = false }).WaitForExit();
                usb.Connect();
                Assert.True(usb.AttachedState);
                Assert.Null(new FirmwareCommands(usb.WriteHandleToUSBDevice, usb.ReadHandleToUSBDevice).DeviceId);
            }
            using (Harness run = new Harness("ready"))
            {
                UsbHandle usb = new UsbHandle(IntPtr.Zero);
                Assert.True(usb.AttachedState);
                Assert.False(usb.AttachedButBroken);
                Assert.NotNull(new FirmwareCommands(usb.WriteHandleToUSBDevice, usb.ReadHandleToUSBDevice).DeviceId);
            }
        }
    }
}
