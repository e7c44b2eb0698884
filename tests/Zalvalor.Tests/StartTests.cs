/*
 * Checks start-up and shutdown of the main window. The first test takes the named mutex and then
 * opens the window with an empty download path. It expects that path to fall back to the desktop
 * folder, and both the settings and the label to show it. The quit test invokes the menu handler
 * and expects no form to be left open.
 */
using System;
using System.Windows.Forms;
using Xunit;
using Zalvalor.Properties;

namespace Zalvalor.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensOnceWithTitleIconVersionAndAutoDownloadLine()
        {
            // A second Acquire with the same name returns false while the first is still held.
            Assert.True(MutualExclusion.Acquire("manager"));
            Assert.False(MutualExclusion.Acquire("manager"));

            using (Harness run = new Harness())
            {
                Settings.Default.autodownload_path = "";
                FormManager form = run.Open();
                run.WaitFor(() => true);

                Assert.Equal("Zalvalor - Logger Manager", form.Text);
                Assert.Equal(16, form.Icon.Width);
                Assert.Equal("Version 1.0.0.0", run.Get<Label>("software_version_lbl").Text);
                Assert.Equal("not detected", run.Get<Label>("StatusBox_lbl").Text);
                string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                Assert.Equal(desktop, Settings.Default.autodownload_path);
                Assert.Equal("Download Location : " + desktop, run.Get<Label>("downloadLocation_lbl").Text);
                Assert.Equal("OFF", run.Get<Label>("autodownloadEnabled_lbl").Text);
            }
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            using (Harness run = new Harness())
            {
                run.Open();
                Harness.Click(run.Form, "quitToolStripMenuItem_Click");
                Assert.Empty(Application.OpenForms);
                // Takes the quit message that Exit posts, as Program.Main's loop does.
                Application.DoEvents();
            }
        }
    }
}
