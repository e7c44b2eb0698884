using System.IO;
using System.Windows.Forms;
using Xunit;
using Zalvalor.Properties;

namespace Zalvalor.Tests
{
    public class ExportTests
    {
        [Theory]
        [InlineData(true, "second_sensor = 0")]
        [InlineData(false, "second_sensor = 0")]
        [InlineData(false, "second_sensor = 1")]
        public void StoppedLoggerIsExportedIntoAFolderPerSerialNumber(bool autoDownload, string change)
        {
            using (Harness run = new Harness("stopped", change))
            {
                Settings.Default.autodownload_enabled = autoDownload;
                Settings.Default.autodownload_path = run.Folder;
                run.Open();
                run.WaitForLogger();
                if (!autoDownload) Harness.Click(run.Form, "export_btn_Click");

                string file = Path.Combine(run.Folder, "21004567", "21004567.csv");
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(74, lines.Length);
                Assert.StartsWith("2026-12-12 08:00:00 +00:00;", lines[2]);
                Assert.EndsWith(";8.38", lines[9]);
                Assert.Equal("File Export: OK", run.Get<Label>("exportStatus_lbl").Text);
            }
        }

        [Fact]
        public void ExportIntoAFolderThatCannotBeMadeShowsError()
        {
            using (Harness run = new Harness("stopped"))
            {
                Settings.Default.autodownload_path = Path.Combine(run.Folder, "not-a-folder");
                File.WriteAllText(Settings.Default.autodownload_path, "");
                run.Open();
                run.WaitForLogger();

                Harness.Click(run.Form, "export_btn_Click");

                Assert.Equal("File Export: ERROR", run.Get<Label>("exportStatus_lbl").Text);
            }
        }
    }
}
